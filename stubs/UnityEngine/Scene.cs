// Stand-in for the Unity engine's camera, colliders, physics, audio, textures, sprites, Animator
// and ParticleSystem. Nothing is drawn or heard: a sound "plays" for its clip's length.
using System.Linq;

namespace UnityEngine
{
	// Orthographic on a 1280 x 720 screen, 360 pixels to a world unit, centred on the camera.
	public class Camera : Behaviour
	{
		public const float PixelsPerUnit = 360f;
		public int cullingMask = -1;

		public static Camera main
		{
			get { return Host.Active.Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) { return ToWorld(transform.position, p); }

		internal static Vector3 ToWorld(Vector3 c, Vector3 p)
		{
			return new Vector3(c.x + (p.x - 640f) / PixelsPerUnit, c.y + (p.y - 360f) / PixelsPerUnit, c.z + p.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 w = ScreenToWorldPoint(p);
			return new Ray(new Vector3(w.x, w.y, transform.position.z), Vector3.forward);
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		// The ray runs along +z; the enabled BoxCollider it meets first is hit.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			// Only ray.origin is read. The ray's direction is ignored and every ray is tested
			// along +z, whereas Unity casts along ray.direction.
			foreach (BoxCollider c in Host.Active.SelectMany(g => g.GetComponents<BoxCollider>())
				.Where(c => c.enabled).OrderBy(c => c.bounds.min.z))
			{
				Bounds b = c.bounds;
				if (b.min.x <= ray.origin.x && ray.origin.x <= b.max.x && b.min.y <= ray.origin.y && ray.origin.y <= b.max.y && b.max.z >= ray.origin.z)
				{
					hit.collider = c;
					return true;
				}
			}
			return false;
		}
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public abstract Bounds bounds { get; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position + Vector3.Scale(center, s), Abs(Vector3.Scale(size, s)));
			}
		}
		internal static Vector3 Abs(Vector3 v) { return new Vector3(System.Math.Abs(v.x), System.Math.Abs(v.y), System.Math.Abs(v.z)); }
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		public abstract Bounds bounds { get; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 offset;
		public Vector2 size = new Vector2(1, 1);
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position + Vector3.Scale(offset, s), BoxCollider.Abs(Vector3.Scale(size, s)));
			}
		}
	}

	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale, p = transform.position;
				float x0 = points.Min(q => q.x * s.x), x1 = points.Max(q => q.x * s.x), y0 = points.Min(q => q.y * s.y), y1 = points.Max(q => q.y * s.y);
				return new Bounds(new Vector3(p.x + (x0 + x1) / 2, p.y + (y0 + y1) / 2, p.z), new Vector3(x1 - x0, y1 - y0, 0));
			}
		}
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public float gravityScale = 1f;
		public Vector2 velocity;
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		float start = float.NaN;

		public bool isPlaying { get { return clip != null && Host.time >= start && Host.time < start + clip.length; } }
		public void Play() { start = Host.time; }
		public void PlayDelayed(float delay) { start = Host.time + delay; }
		public void Stop() { start = float.NaN; }

		// Plays on a short-lived object, as the engine does.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			GameObject g = new GameObject("One shot audio");
			g.transform.position = position;
			AudioSource s = g.AddComponent<AudioSource>();
			s.clip = clip;
			s.Play();
			Destroy(g, clip.length);
		}
	}

	public class Texture : Object
	{
		public int width, height;
	}

	// A pixel grid; reads outside it are clamped to the edge.
	public class Texture2D : Texture
	{
		readonly Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public Color GetPixel(int x, int y) { return pixels[Clamp(y, height) * width + Clamp(x, width)]; }
		public void SetPixel(int x, int y, Color c) { pixels[y * width + x] = c; }
		static int Clamp(int v, int n) { return v < 0 ? 0 : v >= n ? n - 1 : v; }
	}

	public class Sprite : Object { }

	public class Renderer : Component { }

	public class SpriteRenderer : Renderer
	{
		public int sortingOrder;
		public Sprite sprite;
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}
}
