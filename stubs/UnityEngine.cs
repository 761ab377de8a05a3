// Stand-in for the Unity engine, a host program that is not rebuilt here. It holds the members that
// the game's scripts call and the engine behaviour they rely on, plus what example/ needs to build
// scenes and run frames. Nothing is rendered: positions only serve the raycasts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Example")]
[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine
{
	/// <summary>
	/// The host's loop: the current scene's objects, the scene builders, the pending Invokes and the frames.
	/// </summary>
	static class Engine
	{
		internal const float frameTime = 0.1f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<(MonoBehaviour script, string method, double due, int frame)> invokes = new List<(MonoBehaviour, string, double, int)>();
		internal static string scene, nextScene;
		internal static double time;
		internal static int frame;

		/// <summary>A new run: nothing stored, nothing pending, no scene yet.</summary>
		internal static void Reset()
		{
			foreach (var o in objects.ToList()) Object.Destroy(o);
			invokes.Clear();
			PlayerPrefs.DeleteAll();
			Time.timeScale = 1;
			QualitySettings.SetQualityLevel(0);
			scene = nextScene = null;
			time = frame = 0;
		}

		/// <summary>Destroys the current scene's objects, builds the named one, and wakes and starts its scripts.</summary>
		internal static void Load(string name)
		{
			if (!scenes.TryGetValue(name, out var build))
			{
				Console.WriteLine("No scene named \"" + name + "\" is built");
				return;
			}
			foreach (var o in objects.ToList()) Object.Destroy(o);
			scene = name;
			build();
			Wake();
		}

		static IEnumerable<MonoBehaviour> Scripts() =>
			objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		/// <summary>Awake for each script whose object has become active, then Start for each enabled one not started.</summary>
		static void Wake()
		{
			while (Scripts().FirstOrDefault(s => !s.awoken) is MonoBehaviour waking)
			{
				waking.awoken = true;
				Send(waking, "Awake");
			}
			foreach (var s in Scripts().Where(s => s.enabled && !s.started))
			{
				s.started = true;
				Send(s, "Start");
			}
		}

		/// <summary>One frame: Awake and Start where due, the Invokes whose scaled time has come, Update, then a scene load.</summary>
		internal static void Frame()
		{
			Wake();
			foreach (var i in invokes.Where(i => i.frame < frame && i.due <= time + 1e-4).ToList())
			{
				invokes.Remove(i);
				if (i.script != null) Send(i.script, i.method);
			}
			foreach (var s in Scripts().Where(s => s.enabled && s.started)) Send(s, "Update");
			if (nextScene != null)
			{
				var name = nextScene;
				nextScene = null;
				Load(name);
			}
			time += frameTime * Time.timeScale;
			frame++;
		}

		/// <summary>Calls a method by name on the first script of the current scene that has it, as a button or an animation event does.</summary>
		internal static bool Call(string method, object[] args) =>
			Scripts().Any(s => Send(s, method, args));

		/// <summary>Calls a method by name, private ones too; an exception is logged, as the engine does, and play goes on.</summary>
		static bool Send(MonoBehaviour script, string method, params object[] args)
		{
			var m = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
			if (m == null) return false;
			try { m.Invoke(script, args); }
			catch (TargetInvocationException e) { Console.WriteLine(e.InnerException.GetType().Name + " in " + script.GetType().Name + "." + method + ": " + e.InnerException.Message); }
			return true;
		}
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		/// <summary>A destroyed object compares equal to null, as in the engine.</summary>
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!Alive(a) && ReferenceEquals(b, null)) || (ReferenceEquals(a, null) && !Alive(b));
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive(this);
		public override int GetHashCode() => base.GetHashCode();

		public static Object FindObjectOfType(Type type) =>
			Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);

		public static void Destroy(Object obj)
		{
			if (obj is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			if (obj is GameObject g && !g.destroyed)
			{
				foreach (var child in g.transform.children.ToList()) Destroy(child.gameObject);
				g.transform.parent = null;
				g.destroyed = true;
				g.components.ForEach(x => x.destroyed = true);
				Engine.objects.Remove(g);
			}
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		/// <summary>A new object joins the current scene.</summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => active = value;

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public static GameObject FindGameObjectWithTag(string tag) =>
			Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>Runs the method after that much scaled time, on the next frame at the soonest.</summary>
		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time, Engine.frame));
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => ReferenceEquals(i.script, this) && i.method == methodName);
	}

	public class Transform : Component
	{
		Vector3 place;
		Transform up;
		internal readonly List<Transform> children = new List<Transform>();
		public Quaternion rotation = Quaternion.identity;

		/// <summary>Moving an object moves its children with it.</summary>
		public Vector3 position
		{
			get => place;
			set
			{
				var moved = value - place;
				place = value;
				children.ForEach(c => c.position += moved);
			}
		}

		public Vector3 forward => rotation * new Vector3(0, 0, 1);
		public Transform GetChild(int index) => children[index];

		public Transform parent
		{
			get => up;
			set
			{
				up?.children.Remove(this);
				up = value;
				up?.children.Add(this);
			}
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(float k, Vector3 a) => new Vector3(k * a.x, k * a.y, k * a.z);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public float magnitude => MathF.Sqrt(Dot(this, this));
		public Vector3 normalized => (1 / magnitude) * this;
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		/// <summary>Turns about the vertical axis, then tilts, so that the forward axis points along the direction.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			var f = forward.normalized;
			float yaw = MathF.Atan2(f.x, f.z) / 2, pitch = -MathF.Asin(f.y) / 2;
			return new Quaternion(MathF.Cos(yaw) * MathF.Sin(pitch), MathF.Sin(yaw) * MathF.Cos(pitch), -MathF.Sin(yaw) * MathF.Sin(pitch), MathF.Cos(yaw) * MathF.Cos(pitch));
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var axis = new Vector3(q.x, q.y, q.z);
			var t = 2 * Vector3.Cross(axis, v);
			return v + q.w * t + Vector3.Cross(axis, t);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Transform transform;
		public float distance;
	}

	/// <summary>A plain sphere that raycasts meet; the example puts one on each solid object.</summary>
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public static class Physics
	{
		/// <summary>The nearest collider of an active object that the ray meets within the distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			foreach (var c in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Collider>()).Where(c => c != null))
			{
				var toCentre = c.transform.position - ray.origin;
				float along = Vector3.Dot(toCentre, ray.direction), miss = Vector3.Dot(toCentre, toCentre) - along * along;
				if (miss > c.radius * c.radius) continue;
				float distance = along - MathF.Sqrt(c.radius * c.radius - miss);
				if (distance < 0 || distance > maxDistance || (hitInfo.transform != null && distance >= hitInfo.distance)) continue;
				hitInfo = new RaycastHit { transform = c.transform, distance = distance };
			}
			return hitInfo.transform != null;
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1);
		public static Color red => new Color(1, 0, 0);
	}

	public class AudioSource : Behaviour { }
	public class Animator : Behaviour { }

	public class Animation : Behaviour
	{
		internal string played;
		public bool Play(string animation)
		{
			played = animation;
			return true;
		}
	}

	/// <summary>Kept in memory for the run; a missing key reads as 0.</summary>
	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, int> ints = new SortedDictionary<string, int>();
		public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteAll() => ints.Clear();
	}

	public static class Time
	{
		public static float timeScale = 1;
	}

	public static class QualitySettings
	{
		static int level;
		public static void SetQualityLevel(int index) => level = index;
		public static int GetQualityLevel() => level;
	}

	public static class Application
	{
		public static string identifier => "com.example.game";
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
		public static void Quit() => Console.WriteLine("Application.Quit");
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The named scene replaces the current one at the end of the frame.</summary>
		public static void LoadScene(string sceneName) => Engine.nextScene = sceneName;
	}
}
