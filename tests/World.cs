using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds its scene on a fresh stand-in engine, as a level's scene would join the scripts.
public abstract class World : IDisposable
{
	protected readonly string prefs = Path.GetTempFileName();

	protected World() { Restart(); }

	// A new start of the game: the saved PlayerPrefs are read again.
	protected void Restart()
	{
		Host.Reset(prefs);
		singletonOBJ.exists = false;
		Globals.readToMe = 1;
	}

	public void Dispose() { File.Delete(prefs); }

	protected static GameObject Go(string name, float x = 0, float y = 0, string tag = "Untagged", bool active = true)
	{
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, y, 0);
		g.SetActive(active);
		return g;
	}

	protected static T Add<T>(GameObject g, Action<T> init = null) where T : Component
	{
		T c = g.AddComponent<T>();
		init?.Invoke(c);
		return c;
	}

	protected static Camera Cam()
	{
		GameObject g = Go("Camera", tag: "MainCamera");
		g.transform.position = new Vector3(0, 0, -10);
		return g.AddComponent<Camera>();
	}

	protected static AudioSource Sound(GameObject g, float length = 1f)
	{
		return Add<AudioSource>(g, s => s.clip = new AudioClip(g.name, length));
	}

	protected static UISprite Sprite(GameObject g, string name, params string[] atlas)
	{
		UIAtlas a = atlas.Length == 0 ? null : Add<UIAtlas>(Go("atlas"), x => x.spriteNames.AddRange(atlas));
		return Add<UISprite>(g, s => { s.spriteName = name; s.atlas = a; });
	}

	// What the engine prints from here on: Debug.Log, and the exceptions that messages throw.
	protected static StringWriter Printed()
	{
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		return log;
	}

	protected static Vector2 Px(float x, float y) { return Host.ToScreen(new Vector3(x, y, 0)); }
}
