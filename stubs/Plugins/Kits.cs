// Small working replacements for Mad Level Manager (levels and the saved profile), Energy Bar
// Toolkit (EnergyBar, FilledRenderer3D), Screen Fader (Fader) and the ScreenWipe camera cross-fade.
using System.Collections;
using System.Linq;
using UnityEngine;

namespace MadLevelManager
{
	public static class MadLevel
	{
		public static string currentLevelName { get { return Host.LevelName; } }
		public static void LoadLevelByName(string levelName) { Host.LoadLevel(levelName); }
	}

	// The completed levels, one per line, under the PlayerPrefs key "progress".
	public static class MadLevelProfile
	{
		const string Key = "progress";

		public static bool IsCompleted(string levelName) { return PlayerPrefs.GetString(Key).Split('\n').Contains(levelName); }

		public static void SetCompleted(string levelName, bool completed)
		{
			var levels = PlayerPrefs.GetString(Key).Split('\n').Where(l => l != "" && l != levelName).ToList();
			if (completed) levels.Add(levelName);
			PlayerPrefs.SetString(Key, string.Join("\n", levels));
		}

		public static void Reset() { PlayerPrefs.DeleteKey(Key); }
	}
}

namespace EnergyBarToolkit
{
	public class FilledRenderer3D : MonoBehaviour
	{
		public class Tex { public Texture2D texture; }
		public Tex[] texturesForeground = { new Tex() };
	}
}

public class EnergyBar : MonoBehaviour
{
	public int valueMin = 0, valueMax = 100;
	public int valueCurrent;
	public void SetValueCurrent(int value) { valueCurrent = value < valueMin ? valueMin : value > valueMax ? valueMax : value; }
}

// A screen cover from 0 (clear) to 1 (covered), moved frame by frame; kept across levels.
public class Fader : MonoBehaviour
{
	static Fader instance;
	public float value;
	float target, rate;

	public static Fader Instance
	{
		get
		{
			if (!instance)
			{
				instance = new GameObject("Fader").AddComponent<Fader>();
				DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}

	public void FadeIn(float seconds) { Fade(1f, seconds); }
	public void FadeOut(float seconds) { Fade(0f, seconds); }
	void Fade(float to, float seconds) { target = to; rate = seconds > 0f ? 1f / seconds : float.MaxValue; }

	void Update()
	{
		float step = rate * Time.deltaTime;
		value = value < target ? Mathf.Clamp(value + step, value, target) : Mathf.Clamp(value - step, target, value);
	}
}

// Blends from one camera to another over the given time: blend runs 0..1, frame by frame.
public class ScreenWipe : MonoBehaviour
{
	public static ScreenWipe use;
	public float blend;
	public Camera from, to;

	void Awake() { use = this; }

	public IEnumerator CrossFadePro(Camera cam1, Camera cam2, float time)
	{
		from = cam1; to = cam2;
		for (float t = 0f; t < time; t += Time.deltaTime)
		{
			blend = t / time;
			yield return null;
		}
		blend = 1f;
	}
}
