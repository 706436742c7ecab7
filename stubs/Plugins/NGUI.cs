// Small working replacement for the NGUI user-interface kit: widgets, sprites, labels, panels,
// sprite animation, buttons, tweens and the few helper scripts that src/ calls.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int depth;
	public float alpha = 1f;
	public int width = 100, height = 100;
	public void SetDimensions(int w, int h) { width = w; height = h; }
}

public class UIAtlas : MonoBehaviour
{
	public List<string> spriteNames = new List<string>();
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}

public class UILabel : UIWidget
{
	public string text = "";

	// One line of fixed-width characters (height / 2 pixels each), its left end at the label's
	// position and its middle on the label's y.
	public string GetWordAtPosition(Vector3 worldPos)
	{
		// Character widths here come from a fixed cell of height / 2, not from the font's glyphs
		// as in NGUI.
		float cell = height / 2f / Camera.PixelsPerUnit;
		Vector3 p = transform.position;
		if (worldPos.y < p.y - cell || worldPos.y > p.y + cell || worldPos.x < p.x) return null;
		int i = (int)((worldPos.x - p.x) / cell);
		if (i >= text.Length || text[i] == ' ') return null;
		int s = text.LastIndexOf(' ', i) + 1, e = text.IndexOf(' ', i);
		return text.Substring(s, (e < 0 ? text.Length : e) - s);
	}
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
	public int depth;
}

// Frames are the atlas's sprites that start with namePrefix, in name order.
public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public bool loop = true;
	string mPrefix = "";
	List<string> frames = new List<string>();
	int index;
	int step = 1;
	float delta;
	bool playing = true;

	public string namePrefix { get { return mPrefix; } set { mPrefix = value; RebuildSpriteList(); } }
	public bool isPlaying { get { return playing; } }

	void Start() { RebuildSpriteList(); }

	public void RebuildSpriteList()
	{
		UISprite s = GetComponent<UISprite>();
		frames = s && s.atlas ? s.atlas.spriteNames.Where(n => n.StartsWith(mPrefix, StringComparison.Ordinal)).OrderBy(n => n, StringComparer.Ordinal).ToList() : new List<string>();
		if (index >= frames.Count) index = 0;
	}

	public void Play() { playing = true; step = 1; }
	public void Pause() { playing = false; }
	public void Reverse() { playing = true; step = -1; if (index < 0) index = frames.Count - 1; }
	public void ResetToBeginning()
	{
		playing = true; step = 1; index = 0; delta = 0f;
		Show();
	}

	void Update()
	{
		if (!playing || frames.Count == 0 || framesPerSecond <= 0) return;
		for (delta += Time.deltaTime; delta >= 1f / framesPerSecond && playing; delta -= 1f / framesPerSecond)
		{
			int next = index + step;
			if (next < 0 || next >= frames.Count)
			{
				if (loop) next = step > 0 ? 0 : frames.Count - 1;
				// A one-shot stops on its end frame; going forward, its counter wraps so Play starts it over.
				else { playing = false; if (step > 0) index = -1; continue; }
			}
			index = next;
			Show();
		}
	}

	void Show() { if (index < frames.Count) GetComponent<UISprite>().spriteName = frames[index]; }
}

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }
	State mState;
	public State state { get { return mState; } set { mState = value; Refresh(); } }
	protected virtual void Refresh() { }
}

// Shows the sprite of its state on its UISprite (normalSprite when normal or disabled).
public class UIButton : UIButtonColor
{
	string mNormal, mHover, mPressed;
	public string normalSprite { get { return mNormal; } set { mNormal = value; Refresh(); } }
	public string hoverSprite { get { return mHover; } set { mHover = value; Refresh(); } }
	public string pressedSprite { get { return mPressed; } set { mPressed = value; Refresh(); } }

	protected override void Refresh()
	{
		UISprite s = GetComponent<UISprite>();
		string n = state == State.Hover ? mHover : state == State.Pressed ? mPressed : mNormal;
		if (s && n != null) s.spriteName = n;
	}
}

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }
	public Style style;
	public float delay;
	public float duration = 1f;
	float elapsed;

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = (elapsed - delay) / duration;
		if (t < 0f) return;
		if (style == Style.Once && t >= 1f) { Apply(1f); elapsed = 0f; enabled = false; }
		else if (style == Style.Loop) Apply(t % 1f);
		else if (style == Style.PingPong) Apply(t % 2f < 1f ? t % 1f : 1f - t % 1f);
		else Apply(t);
	}

	protected abstract void Apply(float factor);
}

// Applies to the widget's alpha, else the panel's.
public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	float mValue = 1f;

	public float value
	{
		get { UIWidget w = GetComponent<UIWidget>(); UIPanel p = GetComponent<UIPanel>(); return w ? w.alpha : p ? p.alpha : mValue; }
		set { UIWidget w = GetComponent<UIWidget>(); UIPanel p = GetComponent<UIPanel>(); if (w) w.alpha = value; else if (p) p.alpha = value; mValue = value; }
	}

	protected override void Apply(float f) { value = f >= 1f ? to : Mathf.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Apply(float f) { transform.localScale = f >= 1f ? to : from + (to - from) * f; }
}

public class UIScrollView : MonoBehaviour { }

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
	public void forceDrag(Vector2 delta) { scrollView.transform.Translate(delta); }
}

public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;
	/// <summary>
	/// Here the clip plays on every click at full volume; NGUI's UIPlaySound also has trigger,
	/// volume and pitch settings.
	/// </summary>
	void OnClick() { AudioSource.PlayClipAtPoint(audioClip, transform.position); }
}

public class LoadLevelOnClick : MonoBehaviour
{
	public string levelName;
	void OnClick() { Host.LoadLevel(levelName); }
}

public static class NGUITools
{
	// The first enabled camera whose culling mask holds the layer.
	public static Camera FindCameraForLayer(int layer)
	{
		return Host.Active.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled && (c.cullingMask & (1 << layer)) != 0);
	}
}
