// A stand-in for the Unity engine, not the engine: scene objects, components, script callbacks and
// the frame loop, only as far as this game's scripts use them. It draws nothing and plays no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's frame loop and the build's scene list.</summary>
	public static class Engine
	{
		/// <summary>The build's scenes in order: each makes that scene's objects.</summary>
		public static List<Action> scenes = new List<Action>();
		/// <summary>The labels drawn by the last OnGUI pass.</summary>
		public static List<string> screen = new List<string>();

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(MonoBehaviour owner, float due, string method, IEnumerator routine)> timers = new List<(MonoBehaviour, float, string, IEnumerator)>();
		internal static Dictionary<GameObject, float> doomed = new Dictionary<GameObject, float>();
		internal static int levelToLoad = -1;
		static double clock, fixedClock;

		/// <summary>Holds an object out of the scene, as an asset: it is only ever instantiated.</summary>
		public static GameObject Prefab(GameObject gameObject)
		{
			gameObject.asset = true;
			return gameObject;
		}

		/// <summary>Empties the scene and all engine state: time, time scale, PlayerPrefs, timers.</summary>
		public static void Reset()
		{
			objects.Clear();
			timers.Clear();
			doomed.Clear();
			scenes.Clear();
			screen.Clear();
			Physics.touching.Clear();
			levelToLoad = -1;
			clock = fixedClock = 0;
			Time.time = 0;
			Time.timeScale = 1;
			Application.loadedLevel = 0;
			Application.quit = false;
			AndroidJavaObject.installer = null;
			Random.source = new System.Random(0);
			PlayerPrefs.Clear();
		}

		/// <summary>Runs frames of 1/60 s until the time has passed or the application quits.</summary>
		public static void Run(float seconds)
		{
			for (int frame = 0; frame < Math.Round(seconds * 60) && !Application.quit; frame++)
				Step(1 / 60f);
			PlayerPrefs.Save();
		}

		/// <summary>One frame of deltaTime seconds, scaled by Time.timeScale.</summary>
		public static void Step(float deltaTime)
		{
			foreach (var b in Behaviours())
				b.Wake();
			foreach (var b in Behaviours())
				if (b.enabled && !b.started)
				{
					b.started = true;
					b.Call("Start");
				}

			float frame = deltaTime * Time.timeScale;
			clock += frame;
			fixedClock += frame;
			Time.deltaTime = Time.fixedDeltaTime;
			while (fixedClock >= Time.fixedDeltaTime)
			{
				fixedClock -= Time.fixedDeltaTime;
				Time.time = (float)(clock - fixedClock);
				Callback("FixedUpdate");
				Physics.Simulate();
			}
			Time.time = (float)clock;
			Time.deltaTime = frame;

			Callback("Update");
			foreach (var c in Live().SelectMany(o => o.components).ToList())
				c.Tick();
			// Timers due now run right after Update, so a coroutine started in Update that yields
			// anything but WaitForSeconds resumes in this same frame. Unity resumes it after the
			// next frame's Update.
			foreach (var timer in timers.Where(t => t.due <= Time.time).ToList())
			{
				timers.Remove(timer);
				if (!timer.owner)
					continue;
				if (timer.method != null)
					timer.owner.Call(timer.method);
				else
					Resume(timer.owner, timer.routine);
			}
			Callback("LateUpdate");
			screen.Clear();
			Callback("OnGUI");
			EndFrame();
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				timers.Add((owner, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0), null, routine));
		}

		internal static void Doom(GameObject gameObject, float delay)
		{
			float due = Time.time + delay;
			if (!doomed.TryGetValue(gameObject, out float was) || due < was)
				doomed[gameObject] = due;
		}

		internal static IEnumerable<GameObject> Live() => objects.Where(o => o.inScene && o.activeInHierarchy).ToList();

		static MonoBehaviour[] Behaviours() => Object.FindObjectsOfType<MonoBehaviour>();

		static void Callback(string name)
		{
			foreach (var b in Behaviours())
				if (b.enabled && b.gameObject.activeInHierarchy)
					b.Call(name);
		}

		static void EndFrame()
		{
			foreach (var pair in doomed.Where(d => d.Value <= Time.time).ToList())
			{
				doomed.Remove(pair.Key);
				Kill(pair.Key);
			}
			if (levelToLoad >= 0)
			{
				int level = levelToLoad;
				levelToLoad = -1;
				foreach (var o in objects.Where(o => o.transform.parent == null && !o.keep).ToList())
					Kill(o);
				Application.loadedLevel = level;
				scenes[level]();
			}
			objects.RemoveAll(o => o.destroyed);
			timers.RemoveAll(t => !t.owner);
		}

		static void Kill(GameObject gameObject)
		{
			gameObject.destroyed = true;
			foreach (var child in gameObject.transform.children.ToList())
				Kill(child.gameObject);
			gameObject.transform.parent = null;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		public string name { get; set; }
		internal bool destroyed;

		/// <summary>
		/// No == operator is defined here, so a destroyed object still compares unequal to null,
		/// while Unity's == reports it equal. Only the bool conversion sees destruction.
		/// </summary>
		internal virtual bool alive => !destroyed;

		/// <summary>False for a destroyed object, as in Unity.</summary>
		public static implicit operator bool(Object o) => o is not null && o.alive;

		public static void Destroy(Object obj) => DestroyObject(obj, 0);

		/// <summary>
		/// Only a GameObject can be destroyed here: a component throws InvalidCastException, while
		/// Unity removes just that component.
		/// </summary>
		public static void DestroyObject(Object obj, float t) => Engine.Doom((GameObject)obj, t);

		/// <summary>
		/// A component throws on the cast here, while Unity keeps the component's GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keep = true;

		public static T FindObjectOfType<T>() where T : Component => FindObjectsOfType<T>().FirstOrDefault();

		public static T[] FindObjectsOfType<T>() where T : Component => Engine.Live().SelectMany(o => o.components.OfType<T>()).ToArray();

		/// <summary>A copy of the object with its components and children, placed in the scene.</summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			var copy = Clone(original, null, map);
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform))
					for (var type = c.GetType(); type != typeof(Component); type = type.BaseType)
						foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!f.IsDefined(typeof(NonSerializedAttribute)))
								f.SetValue(pair.Value, Remap(f.GetValue(c), map));
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var b in map.Values.OfType<MonoBehaviour>().ToList())
				if (b.gameObject.activeInHierarchy)
					b.Wake();
			return copy;
		}

		static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.position = original.transform.position;
			copy.transform.rotation = original.transform.rotation;
			copy.transform.parent = parent;
			foreach (var c in original.components.Skip(1))
				map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
			foreach (var child in original.transform.children)
				Clone(child.gameObject, copy.transform, map);
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out var copy))
				return copy;
			if (value is Array array)
			{
				var clone = (Array)array.Clone();
				for (int i = 0; i < clone.Length; i++)
					clone.SetValue(Remap(clone.GetValue(i), map), i);
				return clone;
			}
			return value;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active = true, asset, keep;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Engine.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool inScene => !destroyed && (transform.parent == null ? !asset : transform.parent.gameObject.inScene);

		/// <summary>
		/// Only the flag changes here: no OnEnable or OnDisable is called, and a script first
		/// activated this way gets Awake at the next frame's start rather than at once, as in
		/// Unity.
		/// </summary>
		public void SetActive(bool value) => active = value;

		/// <summary>
		/// Awake runs at the next frame's start here, not inside AddComponent as in Unity, so
		/// fields set right after this call are in place when it runs.
		/// </summary>
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(required.type.IsInstanceOfType))
					AddComponent(required.type);
			var c = (Component)Activator.CreateInstance(type);
			// Unity's serializer leaves public arrays and strings empty, never null.
			foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.GetValue(c) == null && (f.FieldType.IsArray || f.FieldType == typeof(string)))
					f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : "");
			return Attach(c);
		}

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

		/// <summary>
		/// A tag that is not defined gives an empty array here, and null from
		/// FindGameObjectWithTag, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(o => o.tag == tag).ToArray();

		public void SendMessage(string methodName, object value, SendMessageOptions options) => Require(Receive(methodName, value), methodName, options);

		public void SendMessageUpwards(string methodName, SendMessageOptions options) => SendMessageUpwards(methodName, null, options);

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			for (var t = transform; t != null; t = t.parent)
				received |= t.gameObject.Receive(methodName, value);
			Require(received, methodName, options);
		}

		internal bool Receive(string methodName, object value)
		{
			bool received = false;
			foreach (var b in components.OfType<MonoBehaviour>().ToList())
				received |= value == null ? b.Call(methodName) : b.Call(methodName, value);
			return received;
		}

		static void Require(bool received, string methodName, SendMessageOptions options)
		{
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		internal override bool alive => !destroyed && gameObject.alive;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		public void SendMessage(string methodName, object value, SendMessageOptions options) => gameObject.SendMessage(methodName, value, options);

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) => gameObject.SendMessageUpwards(methodName, value, options);

		/// <summary>The engine's own work for this component each frame.</summary>
		internal virtual void Tick() { }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field: switching it calls no OnEnable or OnDisable, unlike Unity's
		/// property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		[NonSerialized] internal bool awoken, started;

		public void Invoke(string methodName, float time) => Engine.timers.Add((this, Time.time + time, methodName, null));

		/// <summary>Runs the routine to its first yield now, and on from there as it asks.</summary>
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

		internal void Wake()
		{
			if (awoken)
				return;
			awoken = true;
			Call("Awake");
		}

		/// <summary>Calls a script's method by name, private ones too; an exception is logged, as Unity does.</summary>
		internal bool Call(string name, params object[] args)
		{
			var key = (GetType(), name);
			if (!methods.TryGetValue(key, out var method))
				methods[key] = method = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(m => m.Name == name);
			if (method == null)
				return false;
			try
			{
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
			}
			catch (Exception e)
			{
				Debug.LogError(e);
			}
			return true;
		}
	}

	public class Transform : Component
	{
		Vector3 world;
		Transform up;
		internal List<Transform> children = new List<Transform>();
		/// <summary>
		/// Children follow only their parent's position: turning a parent neither turns nor moves
		/// its children, unlike Unity.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;

		/// <summary>The world position; children move with it.</summary>
		public Vector3 position
		{
			get => world;
			set
			{
				var moved = value - world;
				world = value;
				foreach (var child in children)
					child.position += moved;
			}
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
		public Vector3 forward => rotation * Vector3.forward;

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

		public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);

		public Transform GetChild(int index) => children[index];
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal Type type;

		public RequireComponent(Type requiredComponent) => type = requiredComponent;
	}

	public class HideInInspector : Attribute { }

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}
}
