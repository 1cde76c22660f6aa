// Stand-in for the Unity engine (UnityEngine): not Unity, only the members Diey's scripts call and what host/ needs
// to play Unity's part. The world is boxes that do not turn; the camera looks straight down (-y); the phone's
// screen is 480x800 pixels; PlayerPrefs live in PlayerPrefs.txt beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static readonly Vector3 zero = new Vector3(0, 0, 0), one = new Vector3(1, 1, 1), up = new Vector3(0, 1, 0), down = new Vector3(0, -1, 0),
			forward = new Vector3(0, 0, 1), back = new Vector3(0, 0, -1), right = new Vector3(1, 0, 0), left = new Vector3(-1, 0, 0);
		public float this[int i]
		{
			// An index other than 0, 1 or 2 gives z here, unlike Unity, which throws.
			get { return i == 0 ? x : i == 1 ? y : z; }
			set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
		}
		public float sqrMagnitude => x * x + y * y + z * z;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion { public static Quaternion identity; }

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static readonly Color white = new Color(1, 1, 1), gray = new Color(0.5f, 0.5f, 0.5f), black = new Color(0, 0, 0);
		public override string ToString() => $"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})";
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public override string ToString() => $"({x:F0}, {y:F0}, {width:F0}x{height:F0})";
	}

	// Only the scale that the scripts' GUI.matrix uses.
	public struct Matrix4x4
	{
		public Vector3 scale;
		public static readonly Matrix4x4 identity = new Matrix4x4 { scale = Vector3.one };
		public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale) => new Matrix4x4 { scale = scale };
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		/// <summary>
		/// The result is always below max here, unlike Unity's float Range, which may return max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Time
	{
		/// <summary>
		/// Each frame advances by a fixed 1/60 s here, unlike Unity, where deltaTime varies with
		/// the real frame time.
		/// </summary>
		public static float deltaTime = 1 / 60f, time;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Screen
	{
		/// <summary>
		/// The screen is always 480x800 here, unlike Unity, which reports the device's real size.
		/// </summary>
		public static int width = 480, height = 800, sleepTimeout;
	}

	public enum TouchPhase { Began }
	public enum KeyCode { Escape }
	public enum ForceMode { Force, Acceleration }
	public enum RigidbodyConstraints { None, FreezeAll = 126 }

	public struct Touch
	{
		public Vector3 position;
		public TouchPhase phase;
	}

	// The host sets what the phone reads: touches and keys for one frame, the accelerometer until it changes.
	public static class Input
	{
		public static Vector3 acceleration;
		public static List<Touch> touches = new List<Touch>();
		public static KeyCode? key;
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKeyDown(KeyCode k) => key == k;
	}

	public static class Application
	{
		public static int loadedLevel, levelToLoad = -1;
		public static bool quit;
		public static void LoadLevel(int index) => levelToLoad = index;
		public static void Quit() => quit = true;
	}

	public static class PlayerPrefs
	{
		static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static readonly Dictionary<string, string> keys = File.Exists(path)
			? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		static string Get(string key) => keys.TryGetValue(key, out var v) ? v : "";
		public static bool HasKey(string key) => keys.ContainsKey(key);
		public static int GetInt(string key) => int.TryParse(Get(key), out var i) ? i : 0;
		public static float GetFloat(string key) => float.TryParse(Get(key), out var f) ? f : 0;
		public static string GetString(string key) => Get(key);
		public static void SetInt(string key, int value) => keys[key] = value.ToString();
		public static void SetFloat(string key, float value) => keys[key] = value.ToString();
		public static void SetString(string key, string value) => keys[key] = value;
		public static void DeleteAll() => keys.Clear();
		public static void Save() => File.WriteAllLines(path, keys.Select(p => p.Key + "=" + p.Value));
	}

	public class Object
	{
		public virtual string name { get; set; }
		public override string ToString() => name;

		/// <summary>
		/// Only a GameObject can be copied here, and the rotation is ignored, unlike Unity, which
		/// also clones components and applies the rotation.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var g = ((GameObject)original).Clone(null);
			g.name += "(Clone)";
			g.transform.position = position;
			return g;
		}
		/// <summary>
		/// The object leaves the scene at once and a component passed in is ignored, unlike Unity,
		/// which destroys at the end of the frame and can remove single components.
		/// </summary>
		public static void Destroy(Object obj) => (obj as GameObject)?.Leave();
		public static void DestroyImmediate(Object obj) => Destroy(obj);
	}

	public class Texture : Object { }
	public class AudioClip : Object { }
	public class GUISkin : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
	}

	// Prefabs: the host puts them here, outside the scene.
	public static class Resources
	{
		public static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		/// <summary>
		/// A path that is not registered throws KeyNotFoundException here, unlike Unity, which
		/// returns null.
		/// </summary>
		public static Object Load(string path) => assets[path];
	}

	public class GameObject : Object
	{
		public static List<GameObject> scene = new List<GameObject>();
		public string tag = "Untagged";
		public readonly Transform transform = new Transform();
		public readonly List<Component> components = new List<Component>();
		public readonly List<GameObject> children = new List<GameObject>();

		public GameObject(string name, GameObject parent = null)
		{
			this.name = name;
			transform.gameObject = this;
			scene.Add(this);
			if (parent != null)
			{
				transform.parent = parent.transform;
				parent.children.Add(this);
			}
		}
		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public static GameObject Find(string name) => scene.Find(g => g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => scene.Find(g => g.tag == tag);

		// Takes this object and its children out of the scene (Destroy, and prefabs).
		public void Leave()
		{
			// Scripts on the removed objects get no OnDisable or OnDestroy here, unlike Unity,
			// which sends both.
			scene.Remove(this);
			children.ForEach(c => c.Leave());
		}
		internal GameObject Clone(GameObject parent)
		{
			var g = new GameObject(name, parent) { tag = tag };
			g.transform.localPosition = transform.localPosition;
			g.transform.localScale = transform.localScale;
			foreach (var c in components)
				g.components.Add(c.CopyTo(g));
			children.ForEach(c => c.Clone(g));
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag => gameObject.tag;
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public virtual Component CopyTo(GameObject g)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = g;
			return c;
		}
	}

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition, localScale = Vector3.one;
		public Vector3 position
		{
			// Only the parent's position is added here, unlike Unity, which also applies the
			// parent's rotation and scale.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
		public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);
		public void Translate(Vector3 translation) => position += translation;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
		public override Component CopyTo(GameObject g)
		{
			var r = (Renderer)base.CopyTo(g);
			r.material = new Material { mainTexture = material.mainTexture, color = material.color };
			return r;
		}
	}

	// Mass 1; a force or torque acts for one physics step of 0.02 s.
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public RigidbodyConstraints constraints;
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += force * 0.02f;
		public void AddTorque(Vector3 torque) => angularVelocity += torque * 0.02f;
	}

	// A box of this size, scaled by the transform, centred on it.
	public class Collider : Component
	{
		public Vector3 size = Vector3.one;
		public Vector3 Half => new Vector3(size.x * transform.localScale.x, size.y * transform.localScale.y, size.z * transform.localScale.z) * 0.5f;
	}

	public class Collision { public GameObject gameObject; }

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit { public Collider collider; }

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders() => GameObject.scene.Select(g => g.collider).Where(c => c != null).ToList();

		static bool Overlap(Collider a, Collider b, float tolerance)
		{
			Vector3 d = a.transform.position - b.transform.position, e = a.Half + b.Half;
			return Math.Abs(d.x) < e.x + tolerance && Math.Abs(d.y) < e.y + tolerance && Math.Abs(d.z) < e.z + tolerance;
		}

		// Straight down only: the nearest collider below the ray's origin.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (var c in Colliders())
			{
				Vector3 p = c.transform.position, h = c.Half, o = ray.origin;
				if (Math.Abs(o.x - p.x) > h.x || Math.Abs(o.z - p.z) > h.z || p.y + h.y > o.y || o.y - p.y - h.y >= nearest)
					continue;
				nearest = o.y - p.y - h.y;
				hit.collider = c;
			}
			return hit.collider != null;
		}

		// Moves the bodies under gravity and drag, puts each back out of what it ran into on the side it came
		// from, then tells both sides' scripts (disabled ones too) of each touch that has just begun.
		public static void Step(float dt)
		{
			var colliders = Colliders();
			foreach (var c in colliders)
			{
				var b = c.rigidbody;
				if (b == null)
					continue;
				if (b.constraints == RigidbodyConstraints.FreezeAll)
				{
					b.velocity = b.angularVelocity = Vector3.zero;
					continue;
				}
				b.velocity = (b.velocity + gravity * dt) * (1 - dt);
				b.angularVelocity = b.angularVelocity * (1 - dt);
				var from = c.transform.position;
				c.transform.position = from + b.velocity * dt;
				foreach (var o in colliders)
				{
					if (o == c || !Overlap(c, o, 0))
						continue;
					Vector3 d = o.transform.position - from, e = c.Half + o.Half, p = c.transform.position, v = b.velocity;
					int k = 0;
					for (int i = 1; i < 3; i++)
						if (Math.Abs(d[i]) - e[i] > Math.Abs(d[k]) - e[k])
							k = i;
					p[k] = o.transform.position[k] - (d[k] >= 0 ? e[k] : -e[k]);
					v[k] = 0;
					c.transform.position = p;
					b.velocity = v;
				}
			}
			var touching = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if ((a.rigidbody != null || b.rigidbody != null) && Overlap(a, b, 0.01f) && touching.Add((a, b)) && !contacts.Contains((a, b)))
					{
						Tell(a, b);
						Tell(b, a);
					}
				}
			contacts = touching;
		}

		static void Tell(Collider c, Collider other)
		{
			foreach (var m in c.gameObject.components.OfType<MonoBehaviour>().ToList())
				m.Send("OnCollisionEnter", new Collision { gameObject = other.gameObject });
		}
	}

	// Orthographic, looking straight down; orthographicSize is half the screen's height in world units.
	public class Camera : Component
	{
		public float orthographicSize = 32;
		/// <summary>
		/// The first camera in the scene is returned whatever its tag, unlike Unity, which returns
		/// the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => GameObject.scene.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
		float Unit => 2 * orthographicSize / Screen.height;
		public Ray ScreenPointToRay(Vector3 p) =>
			new Ray(transform.position + new Vector3((p.x - Screen.width / 2f) * Unit, 0, (p.y - Screen.height / 2f) * Unit), Vector3.down);
		public Vector3 WorldToScreenPoint(Vector3 w) =>
			new Vector3((w.x - transform.position.x) / Unit + Screen.width / 2f, (w.z - transform.position.z) / Unit + Screen.height / 2f, 0);
	}

	public static class AudioListener { public static float volume = 1; }

	public static class AudioSource
	{
		/// <summary>
		/// The clip's name is printed and no sound plays, unlike Unity, which plays the clip at
		/// that position.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("sound: " + clip);
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		public static List<(MonoBehaviour script, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		public bool awake, started;

		public static void print(object message) => Debug.Log(message);
		public void Invoke(string methodName, float time) => invokes.Add((this, methodName, Time.time + time));

		// Unity's messages: calls the script's method of that name, if it has one; what it throws is logged.
		public void Send(string message, params object[] args)
		{
			try
			{
				GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
			}
		}
	}

	// IMGUI, one click at a time: a control is hit when the host's click (screen pixels, top-left origin) falls
	// in its rect, measured through GUI.matrix and BeginGroup. Each pass lists what it drew in drawn.
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static bool changed;
		public static Color contentColor;
		public static Vector3? click;
		public static List<string> drawn = new List<string>();
		static readonly Stack<Rect> groups = new Stack<Rect>();

		static bool Hit(string control, Rect r, object value, out float u, out float v)
		{
			Vector3 s = matrix.scale;
			var screen = new Rect((groups.Sum(g => g.x) + r.x) * s.x, (groups.Sum(g => g.y) + r.y) * s.y, r.width * s.x, r.height * s.y);
			drawn.Add($"{control} \"{value}\" at {screen}");
			u = click == null ? -1 : (click.Value.x - screen.x) / screen.width;
			v = click == null ? -1 : (click.Value.y - screen.y) / screen.height;
			return u >= 0 && u < 1 && v >= 0 && v < 1;
		}
		public static void BeginGroup(Rect position) => groups.Push(position);
		public static void EndGroup() => groups.Pop();
		public static void Box(Rect position, string text) => Hit("Box", position, text, out _, out _);
		public static void Label(Rect position, string text) => Hit("Label", position, text, out _, out _);
		public static bool Button(Rect position, string text) => Hit("Button", position, text, out _, out _);
		public static string TextField(Rect position, string text, int maxLength)
		{
			Hit("TextField", position, text, out _, out _);
			// The text is always returned unchanged, so typing never edits the field, unlike
			// Unity, which returns the edited string.
			return text;
		}
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			if (!Hit("HorizontalSlider", position, value, out var u, out _))
				return value;
			changed = true;
			return leftValue + u * (rightValue - leftValue);
		}
		public static int SelectionGrid(Rect position, int selected, Texture[] images, int xCount)
		{
			int rows = (images.Length + xCount - 1) / xCount;
			if (!Hit("SelectionGrid", position, selected, out var u, out var v) || (int)(v * rows) * xCount + (int)(u * xCount) >= images.Length)
				return selected;
			changed = true;
			return (int)(v * rows) * xCount + (int)(u * xCount);
		}
	}
}
