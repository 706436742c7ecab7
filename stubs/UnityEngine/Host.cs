// The stand-in engine's host API: it does the engine player's part for tests and the example
// (reset, frame loop, pointer, keys, levels). Not part of the Unity engine's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>
		/// Every frame advances time by exactly 1/60 s, unlike the Unity player, whose frame time
		/// varies.
		/// </summary>
		public const float FrameTime = 1f / 60f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		// The live objects that are active in the hierarchy, which is all the engine's lookups see.
		internal static IEnumerable<GameObject> Active { get { return objects.Where(g => !g.destroyed && g.activeInHierarchy); } }
		static readonly List<(MonoBehaviour who, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object what, double due)> destroys = new List<(Object, double)>();
		static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static string pendingLevel;
		static Action input;
		static int frame;

		public static float time { get { return (float)(frame * (double)FrameTime); } }
		public static string LevelName { get; private set; }
		public static bool HasQuit { get; internal set; }
		public static readonly List<string> OpenedUrls = new List<string>();

		// Empties the world; PlayerPrefs are read from prefsFile (a later run reads what Save wrote).
		public static void Reset(string prefsFile = "player.prefs")
		{
			foreach (GameObject g in objects) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); }
			objects.Clear(); invokes.Clear(); coroutines.Clear(); destroys.Clear(); contacts.Clear(); levels.Clear();
			pendingLevel = null; LevelName = null; input = null; frame = 0; HasQuit = false; OpenedUrls.Clear();
			Input.Reset();
			SystemInfo.supportsGyroscope = SystemInfo.supportsAccelerometer = false;
			Random.rng = new System.Random(1);
			PlayerPrefs.Load(prefsFile);
		}

		public static void RegisterLevel(string name, Action build) { levels[name] = build; }

		// The level is loaded at the end of the frame, as in the engine.
		public static void LoadLevel(string name)
		{
			if (!levels.ContainsKey(name)) throw new ArgumentException("Level not registered: " + name);
			pendingLevel = name;
		}

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / FrameTime); n > 0 && !HasQuit; n--) Frame();
		}

		// Whether a sound of that clip's name is playing anywhere.
		public static bool Playing(string clip)
		{
			return objects.SelectMany(g => g.GetComponents<AudioSource>()).Any(s => !s.destroyed && s.clip != null && s.clip.name == clip && s.isPlaying);
		}

		public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }
		public static void PressKey(KeyCode key) { input += () => Input.keys.Add(key); }

		public static void Tap(Vector2 screenPoint) { Pointer(screenPoint, null, 0, screenPoint); }
		public static void Tap(GameObject target) { Vector3 p = ToScreen(target.transform.position); Pointer(p, target, 0, p); }
		public static void Drag(Vector2 from, Vector2 to, int frames = 10) { Pointer(from, null, frames, to); }

		// Press, OnMouseDrag each frame of a drag, then release a frame later, to the nearest 3D and the
		// nearest 2D collider under the pointer; a tap also clicks the nearest of all.
		static void Pointer(Vector3 from, GameObject target, int dragFrames, Vector3 to)
		{
			GameObject[] hit = null;
			Action<string> send = m => { foreach (GameObject g in hit) Send(g, m, null); };
			input += () =>
			{
				Input.mousePosition = from; Input.down = true;
				hit = target ? new[] { target } : new[] { Under(from, true, false), Under(from, false, true) }.Where(g => g).Distinct().ToArray();
				target = target ?? Under(from, true, true);
				send("OnMouseDown");
			};
			Frame();
			for (int i = 1; i <= dragFrames; i++)
			{
				Vector3 p = from + (to - from) * (i / (float)dragFrames);
				input += () => { Input.mousePosition = p; send("OnMouseDrag"); };
				Frame();
			}
			// Unity itself sends no OnClick message; here a tap with no drag sends it to the
			// nearest collider of either kind.
			input += () => { Input.up = true; send("OnMouseUp"); if (dragFrames == 0) Send(target, "OnClick", null); };
			Frame();
		}

		public static Vector3 ToScreen(Vector3 world)
		{
			Vector3 c = Camera.main ? Camera.main.transform.position : Vector3.zero;
			return new Vector3((world.x - c.x) * Camera.PixelsPerUnit + 640f, (world.y - c.y) * Camera.PixelsPerUnit + 360f, world.z - c.z);
		}

		// The collider of the kinds asked under a screen point nearest the camera; on a tie the one made last.
		static GameObject Under(Vector3 screen, bool threeD, bool twoD)
		{
			Vector3 w = Camera.ToWorld(Camera.main ? Camera.main.transform.position : Vector3.zero, screen);
			GameObject best = null; float bestZ = float.MaxValue;
			// Hits are tested against the x and y bounds only, unlike Unity, which casts a ray
			// from the camera.
			foreach (GameObject g in Active.ToList())
				foreach (Bounds b in g.components.OfType<Collider>().Where(k => threeD && k.enabled).Select(k => k.bounds)
					.Concat(g.components.OfType<Collider2D>().Where(k => twoD && k.enabled).Select(k => k.bounds)))
					if (b.min.x <= w.x && w.x <= b.max.x && b.min.y <= w.y && w.y <= b.max.y && b.center.z <= bestZ)
					{ best = g; bestZ = b.center.z; }
			return best;
		}

		public static void Frame()
		{
			if (HasQuit) return;
			frame++;
			Action act = input; input = null; act?.Invoke();
			foreach (MonoBehaviour m in Behaviours()) if (!m.started && Live(m)) { m.started = true; Call(m, "Start", null); }
			foreach (MonoBehaviour m in Behaviours()) if (m.started && Live(m)) Call(m, "Update", null);
			foreach (var i in invokes.Where(i => i.due <= time + 1e-5).OrderBy(i => i.due).ToList())
				if (invokes.Remove(i) && !i.who.destroyed) Call(i.who, i.method, null);
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; coroutines.Remove(c); }
				else if (c.waitFor == null || c.waitFor.done) Advance(c);
			}
			// 2D physics runs once per frame, after Update and the coroutines, unlike Unity, where
			// it runs on a fixed timestep before Update.
			Physics2DStep();
			foreach (var d in destroys.Where(d => d.due <= time + 1e-5).ToList()) { destroys.Remove(d); Remove(d.what); }
			if (pendingLevel != null)
			{
				foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Remove(g);
				LevelName = pendingLevel; pendingLevel = null;
				levels[LevelName]();
			}
			Input.down = Input.up = false;
			Input.keys.Clear();
		}

		static List<MonoBehaviour> Behaviours() { return objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }
		static bool Live(MonoBehaviour m) { return !m.destroyed && m.enabled && m.gameObject.activeInHierarchy; }

		// Engine messages are found by reflection, private or public; an exception is printed and
		// the frame goes on.
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static void Call(MonoBehaviour m, string name, object arg)
		{
			if (!methods.TryGetValue((m.GetType(), name), out MethodInfo mi))
			{
				for (Type t = m.GetType(); mi == null && t != typeof(MonoBehaviour); t = t.BaseType)
					mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[(m.GetType(), name)] = mi;
			}
			if (mi == null) return;
			try { mi.Invoke(m, mi.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
		}

		internal static void Send(GameObject g, string name, object arg)
		{
			if (g) foreach (MonoBehaviour m in g.GetComponents<MonoBehaviour>()) Call(m, name, arg);
		}

		internal static void Awake(MonoBehaviour m)
		{
			if (m.awoken) return;
			m.awoken = true;
			Call(m, "Awake", null);
		}

		internal static void Wake(GameObject g)
		{
			foreach (GameObject k in Tree(g).Where(k => k.activeInHierarchy))
				foreach (MonoBehaviour m in k.GetComponents<MonoBehaviour>()) Awake(m);
		}

		internal static IEnumerable<GameObject> Tree(GameObject g)
		{
			yield return g;
			foreach (Transform c in g.transform.children.ToList())
				foreach (GameObject k in Tree(c.gameObject)) yield return k;
		}

		internal static void Invoke(MonoBehaviour m, string method, float delay) { invokes.Add((m, method, time + (double)delay)); }
		internal static void CancelInvoke(MonoBehaviour m, string method) { invokes.RemoveAll(i => i.who == m && i.method == method); }

		internal static Coroutine StartCoroutine(MonoBehaviour m, IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine, owner = m };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		// yield null waits a frame; yield a Coroutine waits for it to end.
		static void Advance(Coroutine c)
		{
			try
			{
				// Any yielded value other than a Coroutine waits one frame, unlike Unity, where
				// for example WaitForSeconds waits that long.
				if (c.routine.MoveNext()) { c.waitFor = c.routine.Current as Coroutine; return; }
			}
			catch (Exception e) { Console.WriteLine(e); }
			c.done = true;
			coroutines.Remove(c);
		}

		internal static void DestroyLater(Object o, float t) { destroys.Add((o, time + (double)t)); }

		static void Remove(Object o)
		{
			if (o is GameObject g)
			{
				foreach (GameObject k in Tree(g).ToList())
				{
					k.destroyed = true;
					k.components.ForEach(c => c.destroyed = true);
					objects.Remove(k);
				}
				g.transform.parent = null;
			}
			else if (o is Component c && !(o is Transform))
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		// A copy of the object, its children and scripts; references inside the original point at
		// the copy.
		internal static GameObject Clone(GameObject original, Vector3 position)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(original, null, map);
			root.name = original.name + "(Clone)";
			root.transform.position = position;
			// Only plain fields and Object arrays are remapped to the copy; references kept inside
			// a List still point at the original, unlike Unity's Instantiate.
			foreach (MonoBehaviour m in map.Values.OfType<MonoBehaviour>())
				for (Type t = m.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(m);
						if (v != null && map.TryGetValue(v, out object copy)) f.SetValue(m, copy);
						else if (v is Object[] arr && arr.Any(map.ContainsKey))
						{
							Array a = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
							for (int i = 0; i < arr.Length; i++) a.SetValue(arr[i] != null && map.TryGetValue(arr[i], out object e) ? e : arr[i], i);
							f.SetValue(m, a);
						}
					}
			if (root.activeInHierarchy) Wake(root);
			return root;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
			map[src] = g; map[src.transform] = g.transform;
			g.transform.parent = parent;
			g.transform.position = src.transform.position;
			g.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components.Where(c => !(c is Transform)))
			{
				Component k = (Component)c.Copy();
				k.gameObject = g;
				if (k is MonoBehaviour m) m.awoken = m.started = false;
				g.components.Add(k);
				map[c] = k;
			}
			foreach (Transform c in src.transform.children) CopyTree(c.gameObject, g.transform, map);
			return g;
		}

		// Bodies fall; overlapping 2D colliders send trigger or collision messages to both objects.
		static void Physics2DStep()
		{
			// Bodies only fall and move by their velocity; colliders that touch do not stop or
			// push them, unlike Unity's 2D physics.
			foreach (Rigidbody2D b in Active.SelectMany(g => g.GetComponents<Rigidbody2D>()).ToList())
				if (!b.isKinematic)
				{
					b.velocity.y -= 9.81f * b.gravityScale * FrameTime;
					b.transform.position += (Vector3)(b.velocity * FrameTime);
				}
			List<Collider2D> all = Active.SelectMany(g => g.GetComponents<Collider2D>()).Where(k => k.enabled && !k.destroyed).ToList();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Bounds a = all[i].bounds, b = all[j].bounds;
					if (all[i].gameObject != all[j].gameObject && a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y)
						now.Add((all[i], all[j]));
				}
			// Only trigger enter and exit and collision enter are sent; Unity also sends
			// OnTriggerStay2D, OnCollisionStay2D and OnCollisionExit2D.
			foreach (var (a, b) in contacts.Where(p => !now.Contains(p)).ToList())
			{
				contacts.Remove((a, b));
				if (a.isTrigger || b.isTrigger) { Send(a.gameObject, "OnTriggerExit2D", b); Send(b.gameObject, "OnTriggerExit2D", a); }
			}
			foreach (var (a, b) in now.Where(p => !contacts.Contains(p)).ToList())
			{
				contacts.Add((a, b));
				if (a.isTrigger || b.isTrigger) { Send(a.gameObject, "OnTriggerEnter2D", b); Send(b.gameObject, "OnTriggerEnter2D", a); }
				else
				{
					Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
					Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
				}
			}
		}
	}
}
