// Stand-in for the Unity engine, which these machines lack: the host's side. A host (the example,
// the tests) registers its scenes, loads one and runs frames, setting the input that the scripts
// read. Messages reach the scripts by reflection as Unity's do. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Host-side driver with no Unity counterpart: each Frame runs Awake, Start, one FixedUpdate
	/// with a trigger check, Update, coroutines, Invoke calls, destroys and OnGUI, in that order.
	/// Unlike Unity, FixedUpdate runs exactly once per frame, and not at all when timeScale is 0.
	/// </summary>
	public static class Engine
	{
		/// <summary>Where scripts' prints, exceptions and level loads go.</summary>
		public static Action<string> Log = Console.WriteLine;
		public static bool quit;
		public static readonly List<GUIRecord> gui = new List<GUIRecord>();

		static readonly List<(string name, Action build)> levels = new List<(string, Action)>();
		internal static List<GameObject> scene = new List<GameObject>();
		static List<GameObject> assets = new List<GameObject>();
		internal static readonly List<(Object target, float time)> destroyQueue = new List<(Object, float)>();
		internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<(Component owner, IEnumerator routine)> coroutines = new List<(Component, IEnumerator)>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static GameObject hovered;
		static int pendingLevel = -1;
		internal static readonly HashSet<string> keys = new HashSet<string>(), buttons = new HashSet<string>();
		static readonly HashSet<string> nextKeys = new HashSet<string>(), nextButtons = new HashSet<string>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static string click;
		internal static float? slide;
		static string nextClick;
		static float? nextSlide;

		public static void AddLevel(string name, Action build) { levels.Add((name, build)); }
		internal static string LevelName(int index) { return levels[index].name; }
		/// <summary>The file PlayerPrefs live in.</summary>
		public static void PrefsFile(string path) { PlayerPrefs.Open(path); }

		/// <summary>Starts afresh at game time 0 and loads level 0.</summary>
		public static void Boot()
		{
			Time.time = 0;
			Time.timeScale = 1;
			quit = false;
			axes.Clear();
			nextKeys.Clear();
			nextButtons.Clear();
			nextClick = null;
			nextSlide = null;
			Load(0);
		}

		public static void Key(string name) { nextKeys.Add(name); }
		public static void Button(string name) { nextButtons.Add(name); }
		public static void Axis(string name, float value) { axes[name] = value; }
		public static void Click(string text) { nextClick = text; }
		public static void Slide(float value) { nextSlide = value; }

		/// <summary>The active objects of the loaded scene.</summary>
		public static List<GameObject> Objects() { return scene.FindAll(go => !go.destroyed && go.activeInHierarchy); }
		/// <summary>A prefab asset of the loaded scene.</summary>
		public static GameObject Prefab(string name) { return assets.Find(go => go.name == name && go.transform.parent == null); }

		/// <summary>Takes a scene object and its children out of the scene: a prefab asset.</summary>
		public static void MakePrefab(GameObject go)
		{
			go.asset = true;
			if (scene.Remove(go)) assets.Add(go);
			foreach (var child in go.transform.children) MakePrefab(child.gameObject);
		}

		public static void Frame()
		{
			Swap(keys, nextKeys);
			Swap(buttons, nextButtons);
			click = nextClick;
			slide = nextSlide;
			nextClick = null;
			nextSlide = null;
			Time.Advance();

			// Awake is deferred to the next Frame here, even for components added with
			// AddComponent; Unity calls Awake at once on an active object.
			foreach (var c in Live(false)) if (!c.awoken) { c.awoken = true; Call(c, "Awake", null); }
			foreach (var c in Live(false))
				if (c.awoken && !c.started && c.enabled) { c.started = true; Call(c, "Start", null); }
			if (Time.timeScale > 0)
			{
				Send("FixedUpdate");
				PhysicsStep(Time.deltaTime);
			}
			Send("Update");
			foreach (var co in coroutines.ToArray()) Resume(co.owner, co.routine);
			MouseOver();
			foreach (var due in invokes.FindAll(i => i.time <= Time.time))
			{
				invokes.Remove(due);
				if (!due.target.destroyed) Call(due.target, due.method, null);
			}
			foreach (var due in destroyQueue.FindAll(d => d.time <= Time.time))
			{
				destroyQueue.Remove(due);
				Remove(due.target);
			}
			gui.Clear();
			GUI.color = Color.white;
			Send("OnGUI");
			keys.Clear();
			buttons.Clear();
			if (pendingLevel >= 0) Load(pendingLevel);
		}

		static void Swap(HashSet<string> now, HashSet<string> next) { now.Clear(); now.UnionWith(next); next.Clear(); }

		internal static void LoadLevel(int index) { pendingLevel = index; }

		static void Load(int index)
		{
			pendingLevel = -1;
			foreach (var go in scene) go.destroyed = true;
			scene = new List<GameObject>();
			assets = new List<GameObject>();
			destroyQueue.Clear();
			invokes.Clear();
			coroutines.Clear();
			touching.Clear();
			hovered = null;
			Application.loadedLevel = index;
			Log("level " + index + " (" + levels[index].name + ") loaded");
			levels[index].build();
		}

		/// <summary>Behaviours on active objects of the scene; with started, those that have begun.</summary>
		static List<MonoBehaviour> Live(bool started)
		{
			var live = new List<MonoBehaviour>();
			foreach (var go in Objects())
				foreach (var c in go.components)
					if (c is MonoBehaviour mb && !c.destroyed && (!started || c.started && mb.enabled)) live.Add(mb);
			return live;
		}

		static void Send(string message)
		{
			foreach (var c in Live(true))
				if (!c.destroyed && c.enabled && c.gameObject.activeInHierarchy) Call(c, message, null);
		}

		internal static IEnumerable<Collider> Colliders()
		{
			foreach (var go in Objects())
			{
				var c = go.collider;
				if (c) yield return c;
			}
		}

		/// <summary>Calls a script's method by name, with or without its one parameter.</summary>
		internal static void Call(Component target, string name, object arg)
		{
			var type = target.GetType();
			if (!methods.TryGetValue((type, name), out var method))
			{
				for (var t = type; method == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
					foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1) { method = m; break; }
				methods[(type, name)] = method;
			}
			if (method == null) return;
			try
			{
				var result = method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { arg });
				if (result is IEnumerator routine) Resume(target, routine);
			}
			catch (TargetInvocationException e)
			{
				Report(target, e.InnerException);
			}
		}

		static void Report(Component target, Exception e)
		{
			Log(e.GetType().Name + ": " + e.Message + " (" + target.GetType().Name + ")");
		}

		/// <summary>Runs a coroutine to its next yield; each yield waits a frame.</summary>
		static void Resume(Component owner, IEnumerator routine)
		{
			int index = coroutines.FindIndex(co => co.routine == routine);
			bool more = false;
			if (!owner.destroyed)
				try { more = routine.MoveNext(); }
				catch (Exception e) { Report(owner, e); }
			if (more && index < 0) coroutines.Add((owner, routine));
			if (!more && index >= 0) coroutines.RemoveAt(index);
		}

		static void PhysicsStep(float dt)
		{
			foreach (var go in Objects())
				if (go.rigidbody) go.rigidbody.Step(dt);
			var colliders = new List<Collider>(Colliders());
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					// Unlike Unity, no Rigidbody is needed for a trigger event, and only
					// OnTriggerEnter is sent; there is no OnTriggerStay, OnTriggerExit or
					// collision message.
					if ((a.isTrigger || b.isTrigger) && a.Overlaps(b)) now.Add((a, b));
				}
			foreach (var pair in now)
				if (!touching.Contains(pair))
				{
					if (!pair.Item1.destroyed) pair.Item1.gameObject.SendMessage("OnTriggerEnter", pair.Item2);
					if (!pair.Item2.destroyed) pair.Item2.gameObject.SendMessage("OnTriggerEnter", pair.Item1);
				}
			touching.Clear();
			touching.UnionWith(now);
		}

		static void MouseOver()
		{
			var camera = Camera.main;
			GameObject over = null;
			// The ray follows the camera's forward axis, not the mouse position as in Unity, and
			// OnMouseEnter is never sent.
			if (camera && Physics.Raycast(camera.transform.position, camera.transform.forward, out var hit, Mathf.Infinity))
				over = hit.collider.gameObject;
			if (hovered && hovered != over) hovered.SendMessage("OnMouseExit", null);
			hovered = over;
			if (over) over.SendMessage("OnMouseOver", null);
		}

		static void Remove(Object target)
		{
			if (target.destroyed) return;
			target.destroyed = true;
			if (target is Component c) { c.gameObject.components.Remove(c); return; }
			var go = (GameObject)target;
			foreach (var component in go.components) component.destroyed = true;
			foreach (var child in go.transform.children.ToArray()) Remove(child.gameObject);
			if (go.transform.parent) go.transform.parent.children.Remove(go.transform);
			scene.Remove(go);
		}

		/// <summary>
		/// Copies a whole hierarchy with every component's fields; references into the original's
		/// hierarchy point into the copy's.
		/// </summary>
		internal static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(Component from, Component to)>();
			GameObject root = null;
			void Make(GameObject from)
			{
				// An asset root is cloned active even when it is inactive, whereas Unity keeps the
				// prefab's active state.
				var to = new GameObject(from.name + (root == null ? "(Clone)" : ""), false) { tag = from.tag, activeSelf = from.activeSelf || root == null && from.asset };
				if (root == null) root = to;
				map[from] = to;
				foreach (var c in from.components)
				{
					// No constructor or field initializer runs, so [NonSerialized] fields stay at
					// their type defaults; Unity would run the initializers.
					var copy = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
					copy.owner = to;
					to.components.Add(copy);
					map[c] = copy;
					pairs.Add((c, copy));
				}
				foreach (var child in from.transform.children) Make(child.gameObject);
			}
			Make(original);
			foreach (var (from, to) in pairs)
			{
				CopyFields(from, to, map);
				if (to is Behaviour b) b.enabled = ((Behaviour)from).enabled;
			}
			root.transform.Detach();
			return root;
		}

		static object Copy(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			if (map.TryGetValue(value, out var mapped)) return mapped;
			if (value is Object || value is string) return value;
			var type = value.GetType();
			if (value is Array array)
			{
				var copy = (Array)array.Clone();
				map[value] = copy;
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Copy(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && type.IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(type);
				map[value] = copy;
				foreach (var item in list) copy.Add(Copy(item, map));
				return copy;
			}
			if (!type.IsClass || !type.IsDefined(typeof(SerializableAttribute), false)) return value;
			var clone = RuntimeHelpers.GetUninitializedObject(type);
			map[value] = clone;
			CopyFields(value, clone, map);
			return clone;
		}

		/// <summary>Copies the fields a type declares, stopping at the engine's own component classes.</summary>
		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			// Private fields without [SerializeField] are copied too, while Unity's Instantiate
			// copies only serialized fields.
			for (var t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(to, Copy(f.GetValue(from), map));
		}
	}
}
