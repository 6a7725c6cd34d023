// Stand-in for the Unity engine: the player's own part - scenes, the frame loop, the object registry, blank
// assets and input set from outside. The start and the tests drive the game only through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static float frameTime = 0.02f; // unscaled seconds per frame
		public static bool quitRequested;
		public static int loadedLevel;
		public static Action<string> log = Console.WriteLine;
		public static Action<int> onLevelLoaded;
		/// <summary>The last exception a game method threw (logged, and the frame went on).</summary>
		public static Exception lastException;

		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static List<Touch> touches = new List<Touch>();

		internal class Invocation { internal MonoBehaviour owner; internal string method; internal float due; }

		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly List<GameObject> all = new List<GameObject>();      // live objects, creation order
		static readonly List<Component> comps = new List<Component>();      // their components, creation order
		static Component[] snapshot;
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly Dictionary<string, Type> scriptTypes = new Dictionary<string, Type>();
		internal static int defer;   // > 0: Awake/OnEnable wait (scene build, blank objects)
		internal static int prefab;  // > 0: new GameObjects are prefabs, not in the scene
		internal static int pendingLevel = -1;
		static float fixedTime;
		static double scaledTime, realTime; // summed in double so long runs keep whole-frame times
		const float Epsilon = 1e-4f;        // float sums of frame times may fall just short of a due time
		static int blankCell;

		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
		internal static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		// ---- scenes and frames ----

		public static void RegisterScene(int index, Action build) { scenes[index] = build; }

		/// <summary>Loads now: destroys what is not DontDestroyOnLoad, builds the scene, then wakes its objects in creation order.</summary>
		public static void LoadLevel(int index)
		{
			foreach (GameObject g in all.ToArray())
				if ((object)g.transform.p == null && !g.dontDestroy) DestroyNow(g);
			ProcessDestroys();
			Action build;
			if (!scenes.TryGetValue(index, out build)) { Debug.LogError("Level " + index + " is not registered"); return; }
			defer++;
			try { build(); }
			catch (Exception e) { Report(e); }
			finally { defer--; }
			loadedLevel = index;
			if (defer == 0) foreach (Component c in Snapshot()) Refresh(c);
			if (onLevelLoaded != null) onLevelLoaded(index);
		}

		public static void Frame()
		{
			Time.frameCount++;
			float dt = frameTime * Time.timeScale;
			Time.deltaTime = dt;
			scaledTime += dt;
			realTime += frameTime;
			Time.time = (float)scaledTime;
			Time.realtimeSinceStartup = (float)realTime;
			keys.UnionWith(keysNext);
			keysNext.Clear();

			for (bool any = true; any; )
			{
				any = false;
				foreach (Component c in Snapshot())
				{
					var mb = c as MonoBehaviour;
					if (mb == null || !mb.on || mb.started) continue;
					mb.started = any = true;
					var r = Call(mb, "Start", null) as IEnumerator;
					if (r != null) mb.StartCoroutine(r);
				}
			}
			fixedTime += dt;
			while (Time.fixedDeltaTime > 0f && fixedTime >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
				Physics.Simulate(Time.fixedDeltaTime);
			}
			Time.deltaTime = dt;
			Each("Update");
			foreach (Invocation inv in invokes.ToArray())
			{
				if (inv.due > Time.time + Epsilon || !invokes.Remove(inv)) continue;
				MethodInfo m = Method(inv.owner.GetType(), inv.method);
				if (m == null) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
				else Run(inv.owner, m, null);
			}
			foreach (Coroutine co in routines.ToArray())
				if (!co.done && co.frame != Time.frameCount && (co.wait == null || co.wait.done) && Time.time + Epsilon >= co.until) Step(co);
			routines.RemoveAll(co => co.done);
			Animation.Advance(dt);
			Each("LateUpdate");
			Camera.UpdateVisibility();
			Each("OnGUI");
			keys.Clear();
			Array.Clear(mouseDown, 0, 3);
			Array.Clear(mouseUp, 0, 3);
			ProcessDestroys();
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				LoadLevel(level);
			}
		}

		/// <summary>Frames for that many unscaled seconds; stops early when quit is requested.</summary>
		public static void Run(float seconds)
		{
			int n = (int)Math.Ceiling(seconds / frameTime - 1e-4);
			for (int i = 0; i < n && !quitRequested; i++) Frame();
		}

		/// <summary>For tests: destroys every object (DontDestroyOnLoad too) and resets time, input and quit; scenes stay registered.</summary>
		public static void Reset()
		{
			foreach (GameObject g in all.ToArray())
				if ((object)g.transform.p == null) DestroyNow(g);
			ProcessDestroys();
			toDestroy.Clear();
			routines.Clear();
			invokes.Clear();
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = fixedTime = 0f;
			scaledTime = realTime = 0;
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
			Time.frameCount = 0;
			keys.Clear();
			keysNext.Clear();
			Array.Clear(mouseHeld, 0, 3);
			Array.Clear(mouseDown, 0, 3);
			Array.Clear(mouseUp, 0, 3);
			axes.Clear();
			touches = new List<Touch>();
			mousePosition = acceleration = Vector3.zero;
			quitRequested = false;
			pendingLevel = -1;
			loadedLevel = 0;
			lastException = null;
			blankCell = 0;
			defer = prefab = 0;
		}

		// ---- objects ----

		public static IEnumerable<GameObject> objects { get { return all.ToArray(); } }

		/// <summary>The first live object of that name that is active in the hierarchy, else the first of that name.</summary>
		public static GameObject Find(string name)
		{
			GameObject first = null;
			foreach (GameObject g in all)
			{
				if (g.name != name) continue;
				if (g.activeInHierarchy) return g;
				if (first == null) first = g;
			}
			return first;
		}

		public static void RegisterResource(string name, Object asset) { resources[name] = asset; }

		internal static void MakeLive(GameObject go)
		{
			go.live = true;
			all.Add(go);
			foreach (Component c in go.components) Register(c);
			foreach (Transform t in go.transform.children) MakeLive(t.go);
		}

		internal static void Register(Component c) { comps.Add(c); snapshot = null; }

		static Component[] Snapshot() { return snapshot ?? (snapshot = comps.ToArray()); }

		/// <summary>Components of type T on objects active in the hierarchy, creation order.</summary>
		internal static IEnumerable<T> Live<T>() where T : Component
		{
			foreach (Component c in Snapshot())
				if (c is T && !c.destroyed && c.go.activeInHierarchy) yield return (T)c;
		}

		internal static void QueueDestroy(Object o)
		{
			if (o != null && !toDestroy.Contains(o)) toDestroy.Add(o);
		}

		static void ProcessDestroys()
		{
			while (toDestroy.Count > 0)
			{
				Object o = toDestroy[0];
				toDestroy.RemoveAt(0);
				DestroyNow(o);
			}
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			var go = o as GameObject;
			if (go != null)
			{
				var tree = new List<GameObject>();
				Collect(go, tree);
				foreach (GameObject g in tree) foreach (Component c in g.components.ToArray()) Disable(c as MonoBehaviour);
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && !c.destroyed) Call((MonoBehaviour)c, "OnDestroy", null);
				if ((object)go.transform.p != null) go.transform.p.children.RemoveAll(t => ReferenceEquals(t, go.transform));
				foreach (GameObject g in tree)
				{
					g.destroyed = true;
					foreach (Component c in g.components) Kill(c);
				}
			}
			else if (o is Component && !(o is Transform))
			{
				var c = (Component)o;
				var mb = c as MonoBehaviour;
				Disable(mb);
				if (mb != null && mb.awoken) Call(mb, "OnDestroy", null);
				c.go.components.RemoveAll(x => ReferenceEquals(x, c));
				Kill(c);
			}
			else if (!(o is Transform)) o.destroyed = true;
			all.RemoveAll(g => g.destroyed);
			comps.RemoveAll(c => c.destroyed);
			snapshot = null;
		}

		static void Collect(GameObject g, List<GameObject> into)
		{
			into.Add(g);
			foreach (Transform t in g.transform.children) Collect(t.go, into);
		}

		static void Disable(MonoBehaviour mb)
		{
			if (mb == null || !mb.on) return;
			mb.on = false;
			Call(mb, "OnDisable", null);
		}

		static void Kill(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour) StopRoutines((MonoBehaviour)c, true);
		}

		// ---- life cycle and messages ----

		/// <summary>Brings a script up to date with its object's state: Awake on first activity, OnEnable/OnDisable on change.</summary>
		internal static void Refresh(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb == null || defer > 0 && !mb.awoken) return;
			if (!mb.awoken && Active(mb))
			{
				mb.awoken = true;
				Call(mb, "Awake", null);
			}
			bool active = Active(mb), on = active && mb.awoken && mb.isEnabled;
			if (on != mb.on)
			{
				mb.on = on;
				Call(mb, on ? "OnEnable" : "OnDisable", null);
			}
			if (!active) StopRoutines(mb, true);
		}

		static bool Active(MonoBehaviour mb) { return mb.go.live && !mb.destroyed && mb.go.activeInHierarchy; }

		internal static void RefreshTree(GameObject go)
		{
			if (!go.live) return;
			foreach (Component c in go.components.ToArray()) Refresh(c);
			foreach (Transform t in go.transform.children.ToArray()) RefreshTree(t.go);
		}

		/// <summary>Wakes a new object's scripts, unless a scene build defers them.</summary>
		internal static void Wake(GameObject go) { if (defer == 0) RefreshTree(go); }

		static void Each(string message)
		{
			foreach (Component c in Snapshot())
			{
				var mb = c as MonoBehaviour;
				if (mb != null && mb.on && mb.started) Call(mb, message, null);
			}
		}

		/// <summary>Calls the message on each enabled script of the object, passing arg if the method takes one.</summary>
		internal static void Send(GameObject go, string message, object arg)
		{
			foreach (Component c in go.components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb != null && mb.on) Call(mb, message, arg);
			}
		}

		static object Call(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = Method(mb.GetType(), name);
			return m == null ? null : Run(mb, m, arg);
		}

		// The most-derived declaration of that name (any access level) taking at most one argument.
		static MethodInfo Method(Type type, string name)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) { found = m; break; }
			methods[(type, name)] = found;
			return found;
		}

		static object Run(MonoBehaviour mb, MethodInfo m, object arg)
		{
			try { return m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { Report(e.InnerException, mb); }
			catch (ArgumentException e) { Report(e, mb); }
			return null;
		}

		static void Report(Exception e, Object context = null)
		{
			lastException = e;
			string[] stack = (e.StackTrace ?? "").Split('\n');
			string text = e.GetType().Name + ": " + e.Message + (context != null ? " (" + context.name + ")" : "");
			int shown = 0;
			foreach (string line in stack)
				if (shown < 3 && !line.Contains("System.Reflection.") && !line.Contains("InvokeStub_")) { text += "\n" + line.TrimEnd(); shown++; }
			if (log != null) log(text);
		}

		// ---- coroutines ----

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, routine = routine };
			routines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.frame = Time.frameCount;
			co.wait = null;
			co.until = 0f;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more) co.done = true;
			if (co.done) return;
			object y = co.routine.Current;
			if (y is WaitForSeconds) co.until = Time.time + ((WaitForSeconds)y).seconds;
			else if (y is Coroutine) co.wait = (Coroutine)y;
			else if (y is IEnumerator) co.wait = co.owner.StartCoroutine((IEnumerator)y);
		}

		/// <summary>Stops the script's coroutines, and with invokes also its pending Invokes.</summary>
		internal static void StopRoutines(MonoBehaviour mb, bool withInvokes)
		{
			foreach (Coroutine co in routines) if (ReferenceEquals(co.owner, mb)) co.done = true;
			if (withInvokes) invokes.RemoveAll(i => ReferenceEquals(i.owner, mb));
		}

		// ---- blank objects ----

		/// <summary>A live scene object with those components and blank content.</summary>
		public static GameObject CreateBlank(string name, params Type[] components)
		{
			GameObject go;
			defer++;
			try
			{
				go = new GameObject(name);
				foreach (Type t in components) go.AddComponent(t);
				foreach (Component c in go.components.ToArray()) Fill(c, go, 0);
			}
			finally { defer--; }
			Wake(go);
			return go;
		}

		internal static GameObject BlankPrefab(string name, Type script)
		{
			prefab++;
			try
			{
				var go = new GameObject(name);
				if (script != null) Fill(go.AddComponent(script), go, 0);
				return go;
			}
			finally { prefab--; }
		}

		/// <summary>A MonoBehaviour class of that name in a loaded assembly, or null.</summary>
		internal static Type ScriptType(string name)
		{
			Type found;
			if (scriptTypes.TryGetValue(name, out found)) return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = null;
				try { t = a.GetType(name, false); } catch (Exception) { }
				if (t != null && typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract) return scriptTypes[name] = t;
			}
			return null;
		}

		// Null public fields get blank values: a scene singleton or a blank child for objects and components
		// (to a depth of 3), empty arrays and lists, "" for strings, new [Serializable] class instances.
		static void Fill(object target, GameObject owner, int depth)
		{
			foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (f.IsInitOnly || f.IsNotSerialized || f.DeclaringType.Assembly == typeof(Host).Assembly || f.GetValue(target) != null) continue;
				Type t = f.FieldType;
				object v = null;
				if (t == typeof(string)) v = "";
				else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
				else if (depth >= 3) continue;
				else if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
				{
					v = Singleton(t);
					if (v == null)
					{
						var child = new GameObject(f.Name);
						child.transform.SetParent(owner.transform, false);
						if (t == typeof(GameObject)) v = child;
						else if (t == typeof(Transform)) v = child.transform;
						else
						{
							Component c = child.AddComponent(t);
							foreach (Component e in child.components) if (e is GUITexture) BlankRect((GUITexture)e);
							Fill(c, child, depth + 1);
							v = c;
						}
					}
				}
				else if (t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !Object.IsSystem(t.Assembly))
				{
					v = Object.NewPlain(t);
					Fill(v, owner, depth + 1);
				}
				if (v != null) f.SetValue(target, v);
			}
		}

		static Component Singleton(Type t)
		{
			if (!typeof(MonoBehaviour).IsAssignableFrom(t)) return null;
			// Only the game's singletons (a static "instance", as MonoInstance<T> has) are shared.
			if (t.GetField("instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy) == null) return null;
			foreach (Component c in comps) if (c.GetType() == t && !c.destroyed) return c;
			return null;
		}

		// A unique 16x16 pixel cell of a grid over the screen, so a tap reaches this element alone.
		static void BlankRect(GUITexture g)
		{
			int cell = blankCell++ % ((960 / 16) * (640 / 16));
			g.transform.localScale = Vector3.zero;
			g.pixelInset = new Rect(cell % (960 / 16) * 16, cell / (960 / 16) * 16, 16, 16);
		}

		// ---- input ----

		public static void SetMouseButton(int button, bool down)
		{
			if (mouseHeld[button] == down) return;
			mouseHeld[button] = down;
			if (down) mouseDown[button] = true; else mouseUp[button] = true;
		}

		/// <summary>Down during the next frame (GetKeyDown and GetKey), released after it.</summary>
		public static void PressKey(KeyCode key) { keysNext.Add(key); }

		public static void SetAxis(string axis, float value) { axes[axis] = value; }
	}
}
