// Small working replacement for the iTween tweening kit: MoveTo and ScaleTo with "position" or
// "scale", "time", "delay" and "easetype"; Stop; and iTweenEvent, a named tween set up on an object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutElastic }

	bool scale;
	Vector3 from, target;
	float time = 1f, delay, elapsed;
	EaseType ease;
	bool begun;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false, "position"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, true, "scale"); }

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) t.End();
	}

	static void Launch(GameObject go, Hashtable args, bool scale, string key)
	{
		iTween t = go.AddComponent<iTween>();
		t.scale = scale;
		t.target = (Vector3)args[key];
		if (args.ContainsKey("time")) t.time = Convert.ToSingle(args["time"]);
		if (args.ContainsKey("delay")) t.delay = Convert.ToSingle(args["delay"]);
		if (args.ContainsKey("easetype")) t.ease = (EaseType)args["easetype"];
	}

	// Starts from where the object is once the delay is over, ending a running tween of its kind there,
	// and ends exactly on the target.
	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun)
		{
			begun = true; from = scale ? transform.localScale : transform.position;
			foreach (iTween o in GetComponents<iTween>()) if (o != this && o.begun && o.scale == scale) o.End();
		}
		float t = time <= 0f ? 1f : Mathf.Clamp((elapsed - delay) / time, 0f, 1f);
		Vector3 v = t >= 1f ? target : from + (target - from) * Ease(t);
		if (scale) transform.localScale = v; else transform.position = v;
		if (t >= 1f) End();
	}

	// Stops now: the component itself goes at the end of the frame.
	void End() { enabled = false; Destroy(this); }

	float Ease(float t)
	{
		if (ease == EaseType.easeOutElastic)
			return (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
		return t;
	}
}

public class iTweenEvent : MonoBehaviour
{
	public enum TweenType { MoveTo, ScaleTo }
	public string tweenName;
	public TweenType type;
	public Hashtable values = new Hashtable();

	public static iTweenEvent GetEvent(GameObject obj, string name)
	{
		foreach (iTweenEvent e in obj.GetComponents<iTweenEvent>()) if (e.tweenName == name) return e;
		throw new ArgumentException("No iTweenEvent named " + name);
	}

	public void Play()
	{
		if (type == TweenType.MoveTo) iTween.MoveTo(gameObject, values); else iTween.ScaleTo(gameObject, values);
	}
}
