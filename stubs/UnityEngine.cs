// Stand-in for the Unity engine (4.x API), which is not on these machines and is not rebuilt.
// It holds only the members the book's scripts call, done the engine's way but simply, plus the
// few calls a host needs to drive it (Player.Frame, Player.levels, Input's setters, Prefab).
// Nothing is drawn or heard: audio, animation and Android calls print a line instead.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		static List<Object> pending = new List<Object>();

		public virtual string name { get; set; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be copied here; passing a component throws
			// InvalidCastException, where Unity copies the component's whole object.
			return ((GameObject)original).Copy(null, "(Clone)");
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		// Takes the object (with its children) or the component away at the end of the frame.
		public static void Destroy(Object obj)
		{
			if (obj != null) pending.Add(obj);
		}

		internal static void DestroyPending()
		{
			foreach (Object obj in pending.ToArray()) obj.Remove();
			pending.Clear();
		}

		internal virtual void Remove() { destroyed = true; }
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal List<GameObject> children = new List<GameObject>();
		public string tag = "Untagged";
		public Transform transform;

		// A child of an object kept out of the scene (a prefab) is kept out too.
		public GameObject(string name, GameObject parent = null)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			if (parent != null) parent.children.Add(this);
			if (parent == null || scene.Contains(parent)) scene.Add(this);
		}

		// Host: keeps this object and its children out of the scene, as a prefab.
		public GameObject Prefab()
		{
			scene.Remove(this);
			foreach (GameObject child in children) child.Prefab();
			return this;
		}

		internal GameObject Copy(GameObject parent, string suffix)
		{
			GameObject copy = new GameObject(name + suffix, parent);
			copy.tag = tag;
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			foreach (Component c in components)
				if (!(c is Transform)) copy.components.Add(c.CopyTo(copy));
			foreach (GameObject child in children) child.Copy(copy, "");
			return copy;
		}

		internal override void Remove()
		{
			base.Remove();
			scene.Remove(this);
			foreach (Component c in components) c.destroyed = true;
			foreach (GameObject child in children) child.Remove();
		}

		public static GameObject Find(string name) { return scene.Find(g => g.name == name); }
		public static GameObject FindWithTag(string tag) { return scene.Find(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return scene.FindAll(g => g.tag == tag).ToArray(); }

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T) return (T)c;
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)AddComponent(typeof(T));
		}

		Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		// Calls the method, public or private, on each MonoBehaviour of the object.
		public void SendMessage(string methodName, object value = null)
		{
			// A message that no behaviour takes is dropped silently here; Unity's SendMessage logs
			// an error by default.
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) ((MonoBehaviour)c).Call(methodName, value);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Camera camera { get { return gameObject.camera; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		internal Component CopyTo(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}

		internal override void Remove()
		{
			base.Remove();
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		// Runs the routine to its first yield at once; the frames resume it.
		public void StartCoroutine(IEnumerator routine)
		{
			Player.Routine r = new Player.Routine { owner = this, steps = routine };
			Player.routines.Add(r);
			Player.Step(r);
		}

		internal void Call(string method, object value = null)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try
			{
				m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Player.Log(e.InnerException);
			}
		}
	}

	public class Transform : Component
	{
		Vector3 at;
		public Quaternion rotation;

		// Moving an object moves its children with it.
		public Vector3 position
		{
			get { return at; }
			set
			{
				Vector3 by = value - at;
				at = value;
				foreach (GameObject child in gameObject.children) child.transform.position += by;
			}
		}

		// From the rotation's pitch (x) and yaw (y), in degrees.
		public Vector3 forward { get { return Axis(Math.Sin(Yaw) * Math.Cos(Pitch), -Math.Sin(Pitch), Math.Cos(Yaw) * Math.Cos(Pitch)); } }
		/// <summary>
		/// These axes ignore the rotation's z angle, which turns Unity's axes too.
		/// </summary>
		public Vector3 right { get { return Axis(Math.Cos(Yaw), 0, -Math.Sin(Yaw)); } }
		public Vector3 up { get { return Axis(Math.Sin(Yaw) * Math.Sin(Pitch), Math.Cos(Pitch), Math.Cos(Yaw) * Math.Sin(Pitch)); } }

		double Pitch { get { return rotation.eulerAngles.x * Math.PI / 180; } }
		double Yaw { get { return rotation.eulerAngles.y * Math.PI / 180; } }
		static Vector3 Axis(double x, double y, double z) { return new Vector3((float)x, (float)y, (float)z); }

		public void Rotate(float x, float y, float z)
		{
			// Angles add up without wrapping, so eulerAngles can leave 0..360, where Unity's stays
			// in that range.
			rotation.eulerAngles += new Vector3(x, y, z);
		}
	}

	public class Renderer : Behaviour { }

	// A box, centred on its object.
	public class Collider : Behaviour
	{
		/// <summary>
		/// Unity's Collider has no size: here every collider is a box that ignores its object's
		/// rotation.
		/// </summary>
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;

		internal bool Overlaps(Collider other)
		{
			Vector3 d = transform.position - other.transform.position;
			for (int i = 0; i < 3; i++)
				if (Math.Abs(d[i]) >= (size[i] + other.size[i]) / 2) return false;
			return true;
		}

		// Where the ray enters the box, or a negative number where it misses.
		internal float Enter(Ray ray)
		{
			// near starts at 0, so a ray that starts inside a box hits it at 0; Unity's raycasts
			// miss colliders they start in.
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float low = transform.position[i] - size[i] / 2, high = low + size[i];
				if (ray.direction[i] == 0)
				{
					if (ray.origin[i] < low || ray.origin[i] > high) return -1;
					continue;
				}
				float a = (low - ray.origin[i]) / ray.direction[i], b = (high - ray.origin[i]) / ray.direction[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			return near <= far ? near : -1;
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Every camera projects orthographically at a fixed 40 pixels per unit; Unity's default
		/// camera is perspective.
		/// </summary>
		const float pixelsPerUnit = 40;

		// The enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				GameObject g = GameObject.scene.Find(o => o.tag == "MainCamera" && o.camera != null && o.camera.enabled);
				return g == null ? null : g.camera;
			}
		}

		// A plain orthographic projection, the screen's centre on the camera's axis.
		public Ray ScreenPointToRay(Vector3 point)
		{
			Vector3 origin = transform.position + transform.right * ((point.x - Screen.width / 2f) / pixelsPerUnit)
				+ transform.up * ((point.y - Screen.height / 2f) / pixelsPerUnit);
			return new Ray(origin, transform.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			return new Vector3(Screen.width / 2f + Vector3.Dot(d, transform.right) * pixelsPerUnit,
				Screen.height / 2f + Vector3.Dot(d, transform.up) * pixelsPerUnit, Vector3.Dot(d, transform.forward));
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public enum AudioRolloffMode { Logarithmic, Linear }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		/// <summary>
		/// isPlaying changes only through Play, Pause and Stop; it stays true after the clip would
		/// have ended, unlike Unity.
		/// </summary>
		public bool loop, playOnAwake, isPlaying;
		public AudioRolloffMode rolloffMode;
		public float volume = 1;

		public void Play() { isPlaying = true; Say("play " + (clip == null ? "" : clip.name)); }
		public void Pause() { isPlaying = false; Say("pause"); }
		public void Stop() { isPlaying = false; Say("stop"); }
		public void PlayOneShot(AudioClip clip) { Say("play " + clip.name); }
		void Say(string what) { Console.WriteLine("audio " + name + ": " + what); }
	}

	public class Animation : Behaviour
	{
		public void Play(string animation) { Console.WriteLine("animation " + name + ": " + animation); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(); } }
		/// <summary>
		/// Any index but 0 or 1 gives z here; Unity throws for an index outside 0..2.
		/// </summary>
		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }

		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")"; }
	}

	// Kept as Euler angles in degrees.
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }

		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct Plane
	{
		Vector3 normal, point;

		public Plane(Vector3 inNormal, Vector3 inPoint) { normal = inNormal; point = inPoint; }

		public bool Raycast(Ray ray, out float enter)
		{
			float facing = Vector3.Dot(ray.direction, normal);
			enter = facing == 0 ? 0 : Vector3.Dot(point - ray.origin, normal) / facing;
			return enter > 0;
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		// The nearest enabled collider on the ray.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (Collider c in Colliders())
			{
				float enter = c.Enter(ray);
				if (enter >= 0 && enter < nearest)
				{
					nearest = enter;
					hit.transform = c.transform;
				}
			}
			return hit.transform != null;
		}

		// The enabled colliders of the live objects.
		internal static List<Collider> Colliders()
		{
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject g in GameObject.scene)
				if (g.collider != null && g.collider.enabled) colliders.Add(g.collider);
			return colliders;
		}
	}

	public enum KeyCode { D, E, Escape }

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool touching;
		public static List<KeyCode> keys = new List<KeyCode>();
		internal static bool down;
		internal static List<KeyCode> held = new List<KeyCode>();

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !held.Contains(key); }
		/// <summary>
		/// The button number is ignored: every button reports the one touch, unlike Unity, where 1
		/// and 2 are the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return touching; }
		public static bool GetMouseButtonDown(int button) { return down; }
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Screen
	{
		public static int width = 800, height = 480, sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum RuntimePlatform { WindowsEditor, Android }

	public static class Application
	{
		public static RuntimePlatform platform;
		internal static int loading = -1;

		// The level is loaded at the end of the frame, by the loader the host registered for it.
		public static void LoadLevel(int index) { loading = index; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// The Android activity, with its ad and dialog services: a call only prints itself.
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string name) { }

		/// <summary>
		/// Any field name gives a new object that ignores it; Unity reads the Java static field.
		/// </summary>
		public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(fieldName); }

		public void Call(string methodName, params object[] args)
		{
			Console.WriteLine("android: " + methodName + "(" + string.Join(", ", args) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	// Host: what the Unity player does each frame.
	public static class Player
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float wait;
		}

		internal static List<Routine> routines = new List<Routine>();
		public static Dictionary<int, Action> levels = new Dictionary<int, Action>();
		static bool wasTouching;
		static List<KeyValuePair<Collider, Collider>> overlaps = new List<KeyValuePair<Collider, Collider>>();

		public static void Frame()
		{
			Input.down = Input.touching && !wasTouching;
			wasTouching = Input.touching;
			Routine[] waiting = routines.ToArray();

			foreach (MonoBehaviour b in Behaviours())
				if (b.enabled && !b.started)
				{
					b.started = true;
					b.Call("Start");
				}
			foreach (MonoBehaviour b in Behaviours())
				if (b.enabled && b.started) b.Call("Update");

			// Unity sends OnMouseDown and runs triggers before Update; here both follow it.
			RaycastHit hit;
			if (Input.down && Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
				hit.transform.gameObject.SendMessage("OnMouseDown");

			foreach (Routine r in waiting)
			{
				if (!routines.Contains(r)) continue;
				if (r.owner.destroyed) routines.Remove(r);
				else if ((r.wait -= Time.deltaTime) <= 0) Step(r);
			}

			Trigger();
			Object.DestroyPending();
			Input.held = new List<KeyCode>(Input.keys);

			if (Application.loading >= 0)
			{
				foreach (GameObject g in GameObject.scene.ToArray()) g.Remove();
				int level = Application.loading;
				Application.loading = -1;
				// A level with no registered loader throws KeyNotFoundException out of Frame after
				// the scene is cleared; Unity logs an error instead.
				levels[level]();
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject g in GameObject.scene.ToArray())
				foreach (Component c in g.components)
					if (c is MonoBehaviour) all.Add((MonoBehaviour)c);
			return all;
		}

		// OnTriggerEnter to both objects when a collider starts to overlap a trigger collider.
		static void Trigger()
		{
			List<Collider> colliders = Physics.Colliders();
			List<KeyValuePair<Collider, Collider>> now = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					// Unlike Unity, no Rigidbody is needed for a trigger event, and OnTriggerStay
					// and OnTriggerExit are never sent.
					if (!(a.isTrigger || b.isTrigger) || !a.Overlaps(b)) continue;
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(a, b);
					now.Add(pair);
					if (overlaps.Contains(pair)) continue;
					a.gameObject.SendMessage("OnTriggerEnter", b);
					b.gameObject.SendMessage("OnTriggerEnter", a);
				}
			overlaps = now;
		}

		internal static void Step(Routine r)
		{
			try
			{
				if (!r.steps.MoveNext())
				{
					routines.Remove(r);
					return;
				}
			}
			catch (Exception e)
			{
				routines.Remove(r);
				Log(e);
				return;
			}
			WaitForSeconds w = r.steps.Current as WaitForSeconds;
			r.wait = w == null ? 0 : w.seconds;
		}

		// As Unity's console shows an exception: the frame goes on.
		internal static void Log(Exception e)
		{
			Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + e.StackTrace.Split('\n')[0].Trim());
		}
	}
}
