// Stand-in for the Unity player loop: the scene's objects, Awake/OnEnable/Start/Update calls,
// Invoke, coroutines, Destroy at the end of the frame, Instantiate by cloning, and scene loading
// through the starts that the game registers (the stand-in's own API, used by the start and host).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>The scenes' starts, by the name LoadLevel takes.</summary>
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		/// <summary>The prefabs' starts, by the path Resources.Load takes.</summary>
		public static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		public static bool quit;

		static Dictionary<string, GameObject> prefabCache = new Dictionary<string, GameObject>();
		static List<GameObject> objects = new List<GameObject>();
		static int building, prefabBuilding;
		static float fixedTime;
		static string pendingLevel;
		static List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		static List<Action> posted = new List<Action>();

		static List<GameObject> prefabObjects = new List<GameObject>();
		internal static void created(GameObject g)
		{
			if (prefabBuilding > 0) { g.isPrefab = true; prefabObjects.Add(g); return; }
			objects.Add(g);
		}
		internal static GameObject[] liveObjects() { return objects.Where(g => !g.destroyed).ToArray(); }
		static bool live(GameObject g) { return !g.isPrefab && building == 0 && prefabBuilding == 0; }

		internal static void componentAdded(Component c) { if (live(c.gameObject)) refresh(c.gameObject, false); }
		internal static void activeChanged(GameObject g) { if (live(g)) refresh(g, true); }
		internal static void enabledChanged(Behaviour b) { if (live(b.gameObject)) refresh(b); }

		static void refresh(GameObject g, bool tree)
		{
			foreach (Transform t in tree ? treeOf(g) : new[] { g.transform })
				foreach (Component c in t.gameObject.components.ToArray())
					if (c is Behaviour) refresh((Behaviour)c);
		}
		static IEnumerable<Transform> treeOf(GameObject g) { return g.transform.subtree().ToArray(); }
		static void refresh(Behaviour b)
		{
			if (b.destroyed || b.gameObject.destroyed) return;
			bool active = b.gameObject.activeInHierarchy;
			if (active && !b.awoken)
			{
				b.awoken = true;
				call(b, "Awake", null, false);
				if (b.destroyed || !b.gameObject.activeInHierarchy) return;
			}
			if (active && b.enabled && !b.onEnableCalled)
			{
				b.onEnableCalled = true;
				call(b, "OnEnable", null, false);
			}
			else if ((!active || !b.enabled) && b.onEnableCalled)
			{
				b.onEnableCalled = false;
				call(b, "OnDisable", null, false);
			}
		}

		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static MethodInfo method(Type t, string name, bool withArg)
		{
			string key = t.FullName + "." + name + withArg;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type s = t; s != null && m == null; s = s.BaseType)
			{
				MethodInfo[] all = s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).ToArray();
				m = all.FirstOrDefault(x => x.GetParameters().Length == (withArg ? 1 : 0)) ?? all.FirstOrDefault();
			}
			return methods[key] = m;
		}

		/// <summary>Calls a message on a component as Unity does: any visibility, a thrown exception is logged.</summary>
		internal static bool call(Component c, string name, object arg, bool withArg)
		{
			MethodInfo m = method(c.GetType(), name, withArg);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (r is IEnumerator && c is MonoBehaviour) startCoroutine((MonoBehaviour)c, (IEnumerator)r);
			}
			catch (TargetInvocationException e) { logException(e.InnerException); }
			return true;
		}
		internal static void logException(Exception e)
		{
			string[] frames = (e.StackTrace ?? "").Split('\n').Select(f => f.Trim()).ToArray();
			Debug.LogError(e.GetType().Name + ": " + e.Message + " " + (frames.FirstOrDefault(f => !f.StartsWith("at UnityEngine.")) ?? frames.FirstOrDefault()));
		}

		static IEnumerable<Behaviour> running()
		{
			return objects.ToArray().SelectMany(g => g.components.ToArray()).OfType<Behaviour>();
		}
		static void each(string name)
		{
			foreach (Behaviour b in running())
				if (b.started && b.onEnableCalled && !b.destroyed && method(b.GetType(), name, false) != null)
					call(b, name, null, false);
		}
		static void runStarts()
		{
			foreach (Behaviour b in running())
				if (!b.started && b.onEnableCalled && !b.destroyed)
				{
					b.started = true;
					call(b, "Start", null, false);
				}
		}

		/// <summary>Runs one frame of simulated time.</summary>
		public static void step()
		{
			Time.advance();
			foreach (Action a in posted.ToArray()) { posted.Remove(a); a(); }
			runStarts();
			fixedTime += Time.deltaTime;
			while (fixedTime >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.inFixed = true;
				each("FixedUpdate");
				Physics.step(Time.fixedDeltaTime);
				Time.inFixed = false;
			}
			each("Update");
			runInvokes();
			runCoroutines();
			each("LateUpdate");
			foreach (var d in toDestroy.ToArray())
				if (d.Value <= Time.time) { toDestroy.Remove(d); destroyNow(d.Key); }
			// PlayerPrefs are written out at the end of every frame in this stub, while Unity
			// writes them only on an explicit PlayerPrefs.Save call or when the application quits.
			PlayerPrefs.Save();
			Input.endFrame();
			if (pendingLevel != null) load();
		}

		/// <summary>The app loses or regains the focus: OnApplicationFocus to every active script.</summary>
		public static void focus(bool focused)
		{
			foreach (Behaviour b in running())
				if (b.onEnableCalled && !b.destroyed) call(b, "OnApplicationFocus", focused, true);
		}

		/// <summary>Runs an action at the start of the next frame, as a message from the Java side arrives.</summary>
		public static void post(Action a) { posted.Add(a); }

		internal static void loadLevel(string name) { pendingLevel = name; }
		static void load()
		{
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject g in liveObjects())
				if (g.transform.parent == null && !g.keep) destroyNow(g);
			toDestroy.RemoveAll(d => d.Key.destroyed);
			Time.levelLoaded();
			Action start;
			if (!scenes.TryGetValue(name, out start))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded");
				return;
			}
			int first = objects.Count;
			building++;
			start();
			for (int i = first; i < objects.Count; i++) fillInspector(objects[i]);
			building--;
			foreach (GameObject g in objects.Skip(first).ToArray())
				if (g.transform.parent == null) refresh(g, true);
		}

		/// <summary>Ends everything, DontDestroyOnLoad objects too (a new run of the player).</summary>
		public static void reset()
		{
			foreach (GameObject g in liveObjects()) if (g.transform.parent == null) destroyNow(g);
			objects.Clear();
			toDestroy.Clear();
			posted.Clear();
			invokes.Clear();
			routines.Clear();
			pendingLevel = null;
			quit = false;
		}

		internal static GameObject loadPrefab(string path)
		{
			GameObject g;
			if (prefabCache.TryGetValue(path, out g)) return g;
			Func<GameObject> start;
			if (!prefabs.TryGetValue(path, out start)) return null;
			prefabBuilding++;
			g = start();
			g.name = path.Substring(path.LastIndexOf('/') + 1);
			for (int i = 0; i < prefabObjects.Count; i++) fillInspector(prefabObjects[i]);
			prefabObjects.Clear();
			prefabBuilding--;
			return prefabCache[path] = g;
		}

		// ---- Inspector references: a blank child for each engine or NGUI reference left null.
		static bool isStub(Type t)
		{
			return t.Assembly == typeof(Object).Assembly || t.Assembly.GetName().Name == "NGUI";
		}
		static bool isReference(Type t)
		{
			return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && isStub(t));
		}
		/// <summary>
		/// A null public engine or NGUI reference field gets a new blank child object, or that
		/// child's component, assigned to it in this stub; Unity leaves an unassigned reference as
		/// null. Null arrays and strings become empty, as Unity's serializer also makes them.
		/// </summary>
		static void fillInspector(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
			{
				if (isStub(c.GetType())) continue;
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					if (f.IsDefined(typeof(HideInInspector), true) || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
					Type ft = f.FieldType;
					object v = f.GetValue(c);
					if (v == null)
					{
						if (isReference(ft)) f.SetValue(c, blank(ft, f.Name, g));
						else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
						else if (ft == typeof(string)) f.SetValue(c, "");
						else if (typeof(Object).IsAssignableFrom(ft) && isStub(ft)) f.SetValue(c, Resources.placeholder(ft));
					}
					else if (ft.IsArray && isReference(ft.GetElementType()))
					{
						Array a = (Array)v;
						for (int i = 0; i < a.Length; i++)
							if (a.GetValue(i) == null) a.SetValue(blank(ft.GetElementType(), f.Name + i, g), i);
					}
				}
			}
		}
		static object blank(Type t, string name, GameObject owner)
		{
			GameObject c = new GameObject(name);
			c.transform.SetParent(owner.transform, false);
			if (t == typeof(GameObject)) return c;
			if (t == typeof(Transform)) return c.transform;
			return c.AddComponent(t);
		}

		// ---- Instantiate: the whole hierarchy, references inside it pointing into the copy.
		internal static Object instantiate(Object original)
		{
			GameObject src = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (src == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<object, object>();
			building++;
			GameObject copy = cloneTree(src, null, map);
			foreach (var pair in map.ToArray())
				if (pair.Key is Component && !(pair.Key is Transform)) copyFields((Component)pair.Key, (Component)pair.Value, map);
			copy.name = src.name + "(Clone)";
			building--;
			if (live(copy)) refresh(copy, true);
			return (Object)map[original];
		}
		static GameObject cloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.name);
			map[src] = g;
			map[src.transform] = g.transform;
			g.tag = src.tag;
			g.layer = src.layer;
			g.selfActive = src.selfActive;
			g.transform.SetParent(parent, false);
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform t in src.transform.children.ToArray())
				if (!t.destroyed) cloneTree(t.gameObject, g.transform, map);
			return g;
		}
		static void copyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			if (src is Behaviour) ((Behaviour)dst).enabled = ((Behaviour)src).enabled;
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!isStub(t) && ((!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) || f.IsDefined(typeof(NonSerializedAttribute), false))) continue;
					f.SetValue(dst, cloneValue(f.GetValue(src), map));
				}
			dst.added();
		}
		static object cloneValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			object m;
			if (v is Object) return map.TryGetValue(v, out m) ? m : v;
			if (v is Array)
			{
				Array a = (Array)((Array)v).Clone();
				if (!a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < a.Length; i++) a.SetValue(cloneValue(a.GetValue(i), map), i);
				return a;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(t);
				foreach (object o in (IList)v) l.Add(cloneValue(o, map));
				return l;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && !isStub(t) && t.GetConstructor(Type.EmptyTypes) != null)
			{
				object n = Activator.CreateInstance(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public))
					f.SetValue(n, cloneValue(f.GetValue(v), map));
				return n;
			}
			return v;
		}

		// ---- Destroy
		internal static void destroyLater(Object o, float t) { toDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }
		internal static void destroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			if (g != null)
			{
				foreach (Transform t in treeOf(g))
					foreach (Component c in t.gameObject.components.ToArray()) destroyComponent(c);
				foreach (Transform t in treeOf(g)) { t.gameObject.destroyed = true; objects.Remove(t.gameObject); }
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			}
			else if (o is Component)
			{
				destroyComponent((Component)o);
				((Component)o).gameObject.components.Remove((Component)o);
			}
			else o.destroyed = true;
		}
		static void destroyComponent(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null && b.onEnableCalled) { b.onEnableCalled = false; call(b, "OnDisable", null, false); }
			if (b != null && b.awoken) call(b, "OnDestroy", null, false);
			c.destroyed = true;
			c.removed();
		}

		// ---- Invoke
		class Invocation { public MonoBehaviour target; public string name; public float at; }
		static List<Invocation> invokes = new List<Invocation>();
		internal static void invoke(MonoBehaviour b, string name, float time)
		{
			invokes.Add(new Invocation { target = b, name = name, at = Time.time + time });
		}
		internal static void cancelInvoke(MonoBehaviour b, string name) { invokes.RemoveAll(i => i.target == (object)b && (name == null || i.name == name)); }
		static void runInvokes()
		{
			foreach (Invocation i in invokes.OrderBy(x => x.at).ToArray())
			{
				if (i.target.destroyed) { invokes.Remove(i); continue; }
				if (i.at > Time.time || !invokes.Contains(i)) continue;
				invokes.Remove(i);
				// A name with no matching method is dropped silently here, because call just
				// returns false; Unity logs an error that the invoked method couldn't be called.
				call(i.target, i.name, null, false);
			}
		}

		// ---- Coroutines
		class Routine
		{
			public MonoBehaviour owner; public string name; public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public Coroutine handle = new Coroutine(); public float until; public object wait; public int frame;
		}
		static List<Routine> routines = new List<Routine>();
		internal static Coroutine startCoroutine(MonoBehaviour b, IEnumerator e, string name = null)
		{
			Routine r = new Routine { owner = b, name = name };
			r.stack.Push(e);
			routines.Add(r);
			advance(r);
			return r.handle;
		}
		static void finish(Routine r) { routines.Remove(r); r.handle.done = true; }
		/// <summary>Stops the owner's coroutines: those started by that name, or all with a null name.</summary>
		internal static void stopCoroutines(MonoBehaviour b, string name)
		{
			foreach (Routine r in routines.Where(r => r.owner == b && (name == null || r.name == name)).ToArray()) finish(r);
		}
		static void advance(Routine r)
		{
			while (true)
			{
				IEnumerator top = r.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { logException(e); finish(r); return; }
				if (!more)
				{
					r.stack.Pop();
					if (r.stack.Count == 0) { finish(r); return; }
					continue;
				}
				object cur = top.Current;
				if (cur is IEnumerator) { r.stack.Push((IEnumerator)cur); continue; }
				r.wait = cur;
				r.frame = Time.frameCount;
				if (cur is WaitForSeconds) r.until = Time.time + ((WaitForSeconds)cur).seconds;
				return;
			}
		}
		static void runCoroutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!routines.Contains(r)) continue;
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { finish(r); continue; }
				// Any other yielded value just resumes in the coroutine pass after Update of a
				// later frame, including WaitForEndOfFrame and WaitForFixedUpdate. Unity resumes
				// those after rendering and after the next fixed step.
				bool ready = r.wait is WaitForSeconds ? Time.time >= r.until
					: r.wait is AsyncOperation ? ((AsyncOperation)r.wait).isDone
					: r.wait is Coroutine ? ((Coroutine)r.wait).done
					: Time.frameCount > r.frame;
				if (ready) advance(r);
			}
		}
	}

	public static class Time
	{
		/// <summary>The simulated length of one frame, in seconds.</summary>
		public const float frameLength = 1f / 60f;
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		static float scaledDelta;
		internal static bool inFixed;
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : scaledDelta; } }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; private set; }
		public static int frameCount { get; private set; }
		/// <summary>
		/// Every frame lasts exactly frameLength in this stub, so deltaTime outside FixedUpdate is
		/// always frameLength times timeScale. realtimeSinceStartup adds that same fixed length
		/// instead of reading the wall clock as Unity does.
		/// </summary>
		internal static void advance()
		{
			frameCount++;
			scaledDelta = frameLength * timeScale;
			time += scaledDelta;
			timeSinceLevelLoad += scaledDelta;
			realtimeSinceStartup += frameLength;
		}
		internal static void levelLoaded() { timeSinceLevelLoad = 0; }
	}
}
