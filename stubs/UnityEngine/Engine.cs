// Stand-in for the Unity player's run loop. Not the engine: it holds the running scene's objects
// and runs frames in Unity's order (pending Starts, triggers, Update, due coroutines and Invokes,
// LateUpdate, visibility, OnGUI, due Destroys, then a pending level load or quit), with fixed game
// time. Its public members are the small entry the start (example/) and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each frame advances game time by this fixed step times timeScale, unlike the Unity
		/// player, where a frame's delta time follows the real time the frame took.
		/// </summary>
		public const float FrameSeconds = 0.02f;
		internal static readonly List<GameObject> world = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Renderer> renderers = new List<Renderer>();
		internal static readonly List<Camera> cameras = new List<Camera>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Timed> timed = new List<Timed>();
		static List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static HashSet<long> touching = new HashSet<long>();
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static HashSet<string> clicked = new HashSet<string>();
		static List<Action> nextFrame = new List<Action>();
		static bool loading;
		static string pendingLevel;
		static bool pendingQuit;

		internal static double now;
		internal static int frameCount;
		internal static float timeScale = 1f;
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static HashSet<string> clicksNow = new HashSet<string>();

		/// <summary>Exceptions thrown by the scripts; as in Unity, a frame goes on after one.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static bool HasQuit { get; private set; }
		public static string LevelName { get; private set; } = "";

		sealed class Timed { public Component owner; public double due; public Action action; }

		// ---- the host's entry ----

		public static void Register(string scene, Action build) { scenes[scene] = build; }
		public static void AddResource(string path, Object asset) { resources[path] = asset; }

		/// <summary>Makes a built object a prefab or asset: its tree never runs, only copies of it.</summary>
		public static GameObject Prefab(GameObject go) { go.isAsset = true; return go; }

		/// <summary>Loads a scene now, as a level load at the end of a frame does.</summary>
		public static void Load(string scene) { pendingLevel = scene; FinishLevelLoad(); }

		public static void Press(KeyCode key) { pressed.Add(key); }
		public static void Click(string label) { clicked.Add(label); }
		/// <summary>Runs an action in the next frame, right after its Starts.</summary>
		public static void Next(Action action) { nextFrame.Add(action); }

		public static void Run(int frames) { for (int i = 0; i < frames && !HasQuit; i++) Frame(); }

		/// <summary>Runs frames until that much unscaled time has passed (time stands still at timeScale 0).</summary>
		public static void Wait(float seconds) { Run((int)Math.Ceiling(seconds / FrameSeconds - 1e-4)); }

		/// <summary>Every active object of the running scene, in creation order.</summary>
		public static IEnumerable<GameObject> Objects()
		{
			foreach (GameObject go in world.ToArray())
				if (go.InScene && go.activeInHierarchy) yield return go;
		}

		/// <summary>Drops every object, scene and asset, and resets time, input and the timers.</summary>
		public static void Reset()
		{
			foreach (GameObject go in world.ToArray()) Kill(go);
			world.Clear(); behaviours.Clear(); colliders.Clear(); renderers.Clear(); cameras.Clear();
			resources.Clear(); coroutines.Clear(); timed.Clear(); destroys.Clear(); pendingAwake.Clear();
			touching.Clear(); pressed.Clear(); clicked.Clear(); nextFrame.Clear(); Errors.Clear();
			keysDown.Clear(); clicksNow.Clear();
			now = 0; frameCount = 0; timeScale = 1f; pendingLevel = null; pendingQuit = false; HasQuit = false;
			LevelName = ""; AudioListener.volume = 1f;
		}

		public static void Frame()
		{
			if (HasQuit) return;
			frameCount++;
			now += FrameSeconds * timeScale;
			keysDown = pressed; pressed = new HashSet<KeyCode>();
			clicksNow = clicked; clicked = new HashSet<string>();

			RunStarts();
			List<Action> actions = nextFrame;
			nextFrame = new List<Action>();
			foreach (Action a in actions) Guard(a);

			List<MonoBehaviour> running = behaviours.FindAll(b => b.started && Runs(b));
			// No FixedUpdate call or physics step runs anywhere in this frame, unlike Unity, which
			// sends FixedUpdate on its own fixed timestep.
			Triggers();
			foreach (MonoBehaviour b in running) if (Runs(b)) Send(b, "Update");
			RunTimers();
			foreach (MonoBehaviour b in running) if (Runs(b)) Send(b, "LateUpdate");
			Visibility();
			foreach (MonoBehaviour b in running) if (Runs(b)) Send(b, "OnGUI");
			RunDestroys();
			if (pendingLevel != null) FinishLevelLoad();
			if (pendingQuit)
			{
				foreach (MonoBehaviour b in behaviours.ToArray()) Send(b, "OnApplicationQuit");
				HasQuit = true;
			}
		}

		/// <summary>Sends a message to every script, as the player does for OnApplicationPause.</summary>
		public static void Broadcast(string message, params object[] args) { foreach (MonoBehaviour b in behaviours.ToArray()) if (b.gameObject.InScene) Send(b, message, args); }

		// ---- the engine's own work ----

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.InScene && b.gameObject.activeInHierarchy; }

		static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e)
			{
				if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Errors.Add(e);
				Console.Error.WriteLine("error: " + e);
			}
		}

		internal static void RequestLevel(string name) { pendingLevel = name; }
		internal static void RequestQuit() { pendingQuit = true; }

		static void FinishLevelLoad()
		{
			string name = pendingLevel;
			pendingLevel = null;
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Console.WriteLine("scene " + name + " is not in the build");
				return;
			}
			foreach (GameObject go in world.ToArray())
				if (go.transform.parent == null && !go.isAsset && !go.keep) Kill(go);
			world.RemoveAll(g => g.destroyed);
			coroutines.RemoveAll(c => c.owner.destroyed);
			loading = true;
			try { Guard(build); }
			finally { loading = false; }
			LevelName = name;
			List<MonoBehaviour> waiting = pendingAwake;
			pendingAwake = new List<MonoBehaviour>();
			foreach (MonoBehaviour b in waiting) TryAwake(b);
			Console.WriteLine("scene " + name);
		}

		internal static void Attach(GameObject go, Component c)
		{
			c.gameObject = go;
			go.components.Add(c);
			if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
			if (c is Collider) colliders.Add((Collider)c);
			if (c is Renderer) renderers.Add((Renderer)c);
			if (c is Camera) cameras.Add((Camera)c);
		}

		internal static Component Add(GameObject go, Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (go.components.Find(c => r.type.IsInstanceOfType(c) && !c.destroyed) == null) Add(go, r.type);
			Component comp = (Component)Activator.CreateInstance(type, true);
			Attach(go, comp);
			if (comp is MonoBehaviour)
			{
				if (loading) pendingAwake.Add((MonoBehaviour)comp);
				else TryAwake((MonoBehaviour)comp);
			}
			return comp;
		}

		static void TryAwake(MonoBehaviour b)
		{
			if (b.awoken || b.destroyed || !b.gameObject.InScene || !b.gameObject.activeInHierarchy) return;
			b.awoken = true;
			Send(b, "Awake");
		}

		internal static void Activated(GameObject go)
		{
			if (loading) return;
			foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>()) TryAwake(b);
		}

		static void RunStarts()
		{
			bool again = true;
			while (again)
			{
				again = false;
				foreach (MonoBehaviour b in behaviours.ToArray())
				{
					if (b.started || !b.awoken || !Runs(b)) continue;
					b.started = true;
					again = true;
					Send(b, "Start");
				}
			}
		}

		static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name) { found = m; break; }
			methods[key] = found;
			return found;
		}

		/// <summary>Calls a script's message by name, private ones too; an IEnumerator runs as a coroutine.</summary>
		internal static void Send(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null || b.destroyed) return;
			ParameterInfo[] ps = m.GetParameters();
			object[] call = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
				call[i] = i < args.Length ? args[i] : (ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null);
			Guard(() =>
			{
				object result = m.Invoke(b, call);
				if (result is IEnumerator) StartCoroutine(b, (IEnumerator)result);
			});
		}

		internal static void SendToScripts(GameObject go, string name, params object[] args)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour) Send((MonoBehaviour)c, name, args);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more = false;
			Guard(() => more = c.routine.MoveNext());
			if (!more) { c.done = true; return; }
			WaitForSeconds w = c.routine.Current as WaitForSeconds;
			c.resumeFrame = w == null ? frameCount + 1 : 0;
			c.resumeAt = w == null ? 0 : now + w.seconds;
		}

		internal static void Schedule(Component owner, float seconds, Action action)
		{
			timed.Add(new Timed { owner = owner, due = now + seconds, action = action });
		}

		static void RunTimers()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				bool due = c.resumeFrame > 0 ? frameCount >= c.resumeFrame : now >= c.resumeAt - 1e-6;
				if (due) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (Timed t in timed.ToArray())
			{
				if (t.owner.destroyed) { timed.Remove(t); continue; }
				if (now < t.due - 1e-6) continue;
				timed.Remove(t);
				Guard(t.action);
			}
		}

		internal static void ScheduleDestroy(Object obj, float seconds) { destroys.Add(new KeyValuePair<Object, double>(obj, now + seconds)); }

		static void RunDestroys()
		{
			List<KeyValuePair<Object, double>> due = destroys.FindAll(d => now >= d.Value - 1e-6);
			if (due.Count == 0) return;
			destroys.RemoveAll(d => now >= d.Value - 1e-6);
			foreach (KeyValuePair<Object, double> d in due) Kill(d.Key);
			world.RemoveAll(g => g.destroyed);
		}

		static void Kill(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
				go.destroyed = true;
				foreach (Component c in go.components.ToArray()) Drop(c);
				if (go.transform.parent != null) go.transform.SetParentRaw(null);
				return;
			}
			if (obj is Transform) return;
			if (obj is Component) Drop((Component)obj);
			else obj.destroyed = true;
		}

		static void Drop(Component comp)
		{
			comp.destroyed = true;
			if (comp is Transform) return;
			comp.gameObject.components.Remove(comp);
			if (comp is MonoBehaviour) behaviours.Remove((MonoBehaviour)comp);
			if (comp is Collider) colliders.Remove((Collider)comp);
			if (comp is Renderer) renderers.Remove((Renderer)comp);
			if (comp is Camera) cameras.Remove((Camera)comp);
		}

		// ---- Instantiate: a deep copy of the tree, references inside it pointing at the copies ----

		internal static Object Copy(Object original)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) throw new ArgumentException("Instantiate copies a GameObject or a Component, not " + original);
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = CopyTree(src, map, pairs);
			copy.name = src.name + "(Clone)";
			foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
			foreach (KeyValuePair<Component, Component> p in pairs)
				if (p.Value is MonoBehaviour)
				{
					if (loading) pendingAwake.Add((MonoBehaviour)p.Value);
					else TryAwake((MonoBehaviour)p.Value);
				}
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject dst = new GameObject(src.name);
			dst.tag = src.tag;
			dst.active = src.active;
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			map[src] = dst;
			map[src.transform] = dst.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				Attach(dst, n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in src.transform.children)
				if (!child.destroyed) CopyTree(child.gameObject, map, pairs).transform.SetParentRaw(dst.transform);
			return dst;
		}

		/// <summary>Public and [SerializeField] fields are copied, as Unity serializes them; the rest keep their initial values.</summary>
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Array a = value as Array;
			if (a != null)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			// Dictionaries are copied into the clone here, but Unity's serializer does not keep
			// Dictionary fields, so a Unity clone would hold such a field at its initial value
			// instead.
			if (value is IDictionary)
			{
				IDictionary d = (IDictionary)Activator.CreateInstance(value.GetType());
				foreach (DictionaryEntry e in (IDictionary)value) d[e.Key] = Remap(e.Value, map);
				return d;
			}
			if (value is IList && value.GetType().IsGenericType)
			{
				IList l = (IList)Activator.CreateInstance(value.GetType());
				foreach (object e in (IList)value) l.Add(Remap(e, map));
				return l;
			}
			return value;
		}

		// ---- triggers and visibility ----

		static Rigidbody BodyOf(Collider c)
		{
			for (Transform t = c.transform; t != null; t = t.parent)
			{
				Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
				if (r != null) return r;
			}
			return null;
		}

		static bool Live(Collider c) { return c.enabled && c.gameObject.InScene && c.gameObject.activeInHierarchy; }

		/// <summary>
		/// Only new overlaps are reported, unlike Unity. No collider's isTrigger flag is checked,
		/// and OnTriggerStay and OnTriggerExit are never sent. The overlap test uses rotation-free
		/// boxes rather than the physics engine's real shapes.
		/// </summary>
		static void Triggers()
		{
			List<Collider> live = colliders.FindAll(Live);
			HashSet<long> seen = new HashSet<long>();
			List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>();
			foreach (Collider a in live)
			{
				Rigidbody ra = BodyOf(a);
				if (ra == null) continue;
				foreach (Collider b in live)
				{
					if (a == b) continue;
					Rigidbody rb = BodyOf(b);
					if (rb == ra || (rb != null && b.id < a.id)) continue;
					if (!a.Box().Overlaps(b.Box())) continue;
					long key = Math.Min(a.id, b.id) * 100000000L + Math.Max(a.id, b.id);
					seen.Add(key);
					if (!touching.Contains(key)) entered.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			}
			touching = seen;
			foreach (KeyValuePair<Collider, Collider> p in entered)
			{
				if (Live(p.Key) && Live(p.Value)) SendToScripts(p.Key.gameObject, "OnTriggerEnter", p.Value);
				if (Live(p.Key) && Live(p.Value)) SendToScripts(p.Value.gameObject, "OnTriggerEnter", p.Key);
			}
		}

		static void Visibility()
		{
			Camera cam = Camera.main;
			foreach (Renderer r in renderers.ToArray())
			{
				if (r.destroyed || !r.gameObject.InScene) continue;
				// Only the renderer's transform position is tested, and only against Camera.main,
				// unlike Unity, which tests the renderer's bounds against every camera that
				// renders it.
				bool visible = r.enabled && r.gameObject.activeInHierarchy && cam != null && cam.Sees(r.transform.position);
				if (visible == r.visible) continue;
				r.visible = visible;
				SendToScripts(r.gameObject, visible ? "OnBecameVisible" : "OnBecameInvisible");
			}
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int resumeFrame;
		internal double resumeAt;
		internal bool done;
	}
}
