// Stand-in for the Unity engine's runtime services: Time, Input, SystemInfo, Debug, Application
// and PlayerPrefs. Devices are values the Host sets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return Host.FrameTime; } }
		public static float time { get { return Host.time; } }
	}

	public enum KeyCode { None, Escape, Space, Return }

	public sealed class Gyroscope
	{
		public bool enabled;
		public Quaternion attitude = Quaternion.identity;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static Gyroscope gyro = new Gyroscope();
		internal static bool down, up;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		/// <summary>
		/// Only button 0 is modelled here. Every other button reads false, while Unity reports
		/// buttons 1 and 2 as well.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		/// <summary>
		/// An unknown axis reads 0 in this stub, while Unity throws for an axis not set up in its
		/// input settings.
		/// </summary>
		public static float GetAxisRaw(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }

		internal static void Reset()
		{
			mousePosition = acceleration = Vector3.zero;
			gyro = new Gyroscope();
			down = up = false;
			keys.Clear(); axes.Clear();
		}
	}

	public static class SystemInfo
	{
		public static bool supportsGyroscope;
		public static bool supportsAccelerometer;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		// No browser here: the address is recorded and printed.
		public static void OpenURL(string url)
		{
			Host.OpenedUrls.Add(url);
			Console.WriteLine("OpenURL: " + url);
		}

		public static void Quit() { Host.HasQuit = true; PlayerPrefs.Save(); }
	}

	// Values last for the run; Save, or quitting, writes them to the file named at Host.Reset.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		internal static void Load(string path)
		{
			file = path;
			values.Clear();
			if (File.Exists(path) && new FileInfo(path).Length > 0)
				foreach (var p in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))) values[p.Key] = p.Value;
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static int GetInt(string key) { return values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0; }
		public static void SetInt(string key, int value) { values[key] = value.ToString(); }
		public static string GetString(string key) { return values.TryGetValue(key, out string v) ? v : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(values)); }
	}
}
