// Driver of the engine stand-in (no Unity counterpart; the start program and the tests use it): the
// object registry, the frame loop (Awake/OnEnable on add, Start, Update, coroutines and Invoke,
// LateUpdate, OnGUI, destruction at frame end, scene switches), scenes by name, and input, clicks and
// OnGUI presses for the coming frames, and the app's trips to the background. Time advances a fixed
// 1/30 s a frame (times timeScale).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class StubEngine
	{
		public const float FrameTime = 1f / 30f;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<float, KeyValuePair<MonoBehaviour, string>>> invokes = new List<KeyValuePair<float, KeyValuePair<MonoBehaviour, string>>>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<AsyncOperation> asyncOps = new List<AsyncOperation>();
		static readonly List<Component> deferred = new List<Component>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static readonly List<WWW> pendingWww = new List<WWW>();
		static string pendingLevel;
		static int deferDepth;
		static string dataPath;

		/// <summary>Every Debug.Log/LogWarning/LogError line, also printed.</summary>
		public static List<string> Log { get; } = new List<string>();
		/// <summary>Set by Application.Quit; RunFrames stops.</summary>
		public static bool QuitRequested { get; internal set; }
		public static string LoadedLevel { get; private set; } = "";
		/// <summary>When set, Debug lines are also written to the console.</summary>
		public static bool Echo { get; set; } = true;

		public static string PersistentDataPath
		{
			get
			{
				if (dataPath == null) PersistentDataPath = Path.Combine(Path.GetTempPath(), "stubengine-" + Guid.NewGuid().ToString("N"));
				return dataPath;
			}
			set
			{
				dataPath = value;
				Directory.CreateDirectory(value);
				PlayerPrefs.Reload();
			}
		}

		// ---- scenes and assets ----
		public static void RegisterScene(string name, Action setup) { scenes[name] = setup; }

		/// <summary>Runs at the start of each frame, once time has advanced (what a library's manager object does in its Update).</summary>
		public static Action EachFrame;
		/// <summary>What Resources.Load(path) returns.</summary>
		public static void RegisterResource(string path, Object asset) { resources[path] = asset; }
		internal static Object GetResource(string path) { Object o; return resources.TryGetValue(path, out o) ? o : null; }
		/// <summary>A GameObject outside the scene (a prefab) for serialized references and Instantiate.</summary>
		public static GameObject CreatePrefab(string name) { return new GameObject(name, true); }

		internal static void RequestLevel(string name) { pendingLevel = name; }
		internal static AsyncOperation RequestLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			op.level = name;
			asyncOps.Add(op);
			return op;
		}

		public static void LoadScene(string name)
		{
			Action setup;
			if (name == null || !scenes.TryGetValue(name, out setup))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parentField == null && !go.keep) DestroyTree(go);
			LoadedLevel = name;
			BeginDefer();
			try { setup(); }
			catch (Exception e) { LogException(e); }
			finally { EndDefer(); }
		}

		// ---- objects ----
		internal static void Register(GameObject go) { objects.Add(go); }
		/// <summary>The live objects, in the order they were made (the start's show reads them).</summary>
		public static List<GameObject> Objects() { return objects.ToList(); }

		public static GameObject Find(string nameOrPath)
		{
			if (string.IsNullOrEmpty(nameOrPath)) return null;
			if (nameOrPath.IndexOf('/') < 0)
				return objects.FirstOrDefault(g => g.name == nameOrPath && g.activeInHierarchy);
			string path = nameOrPath.TrimStart('/');
			GameObject exact = objects.FirstOrDefault(g => g.activeInHierarchy && g.transform.Path() == path);
			if (exact != null || nameOrPath.StartsWith("/")) return exact;
			return objects.FirstOrDefault(g => g.activeInHierarchy && g.transform.Path().EndsWith("/" + path));
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
				foreach (Type t in types)
					if ((t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t)) return t;
			}
			return null;
		}

		internal static void BeginDefer() { deferDepth++; }
		internal static void EndDefer()
		{
			if (--deferDepth > 0) return;
			deferDepth = 0;
			Component[] list = deferred.ToArray();
			deferred.Clear();
			foreach (Component c in list) Wake(c);
		}

		// Awake (once) and OnEnable of a component whose object is active; held back while a scene is
		// being set up or an object copied, so the inspector values are in place first.
		internal static void Wake(Component c)
		{
			if (c.destroyed || c.go.isAsset) return;
			if (deferDepth > 0) { if (!deferred.Contains(c)) deferred.Add(c); return; }
			if (!c.go.activeInHierarchy) return;
			if (!c.awoken)
			{
				c.awoken = true;
				Message(c, "Awake");
				if (c.destroyed || !c.go.activeInHierarchy) return;
			}
			Behaviour b = c as Behaviour;
			if (b != null && b.enabledField && !b.enableSent)
			{
				b.enableSent = true;
				Message(c, "OnEnable");
			}
		}

		static void Sleep(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null && b.enableSent) { b.enableSent = false; Message(c, "OnDisable"); }
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.enabledField) Wake(b); else Sleep(b);
		}

		internal static void ActiveChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now == wasActive || go.isAsset) return;
			if (now) Activate(go); else Deactivate(go, true);
		}

		static void Activate(GameObject go)
		{
			if (!go.activeSelfField || go.destroyed) return;
			foreach (Component c in go.components.ToArray()) Wake(c);
			foreach (Transform t in go.transform.children.ToArray()) Activate(t.gameObject);
		}

		// The engine stops an object's coroutines when it is deactivated.
		static void Deactivate(GameObject go, bool root)
		{
			if (!root && !go.activeSelfField) return;
			foreach (Component c in go.components.ToArray())
			{
				Sleep(c);
				foreach (Coroutine co in coroutines) if (co.owner == (object)c) co.done = true;
			}
			foreach (Transform t in go.transform.children.ToArray()) Deactivate(t.gameObject, false);
		}

		internal static void QueueDestroy(Object o)
		{
			if (Object.IsNull(o)) return;
			if (o is Transform) { Debug.LogError("Can't destroy Transform component of '" + o.name + "'."); return; }
			if (!destroyQueue.Contains(o)) destroyQueue.Add(o);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			Component c = o as Component;
			if (go != null)
			{
				DestroyTree(go);
				go.transform.SetParentInternal(null);
			}
			else if (c != null)
			{
				Sleep(c);
				if (c.awoken) Message(c, "OnDestroy");
				c.destroyed = true;
				c.go.components.Remove(c);
			}
			else o.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) Sleep(c);
			foreach (Transform t in go.transform.children.ToArray()) DestroyTree(t.gameObject);
			foreach (Component c in go.components.ToArray())
			{
				if (c.awoken) Message(c, "OnDestroy");
				c.destroyed = true;
			}
			go.destroyed = true;
			objects.Remove(go);
		}

		// ---- reflection ----
		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			var key = (type, name, parameters);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && t != typeof(object) && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters && !x.IsGenericMethodDefinition);
			methods[key] = m;
			return m;
		}

		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			catch (ArgumentException e) { LogException(e); }
			return null;
		}

		// Calls a message method without arguments; an IEnumerator result runs as a coroutine (e.g. Start).
		static void Message(Component c, string name)
		{
			MethodInfo m = FindMethod(c.GetType(), name, 0);
			if (m == null) return;
			object r = Call(c, m, null);
			if (r is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)r);
		}

		internal static void LogException(Exception e)
		{
			string trace = string.Join("\n", (e.StackTrace ?? "").Split('\n').Take(4).Select(s => s.TrimEnd()));
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + trace);
		}

		// ---- coroutines and Invoke ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.stack.Push(routine);
			co.Step();
			if (!co.done) coroutines.Add(co);
			return co;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
		{
			invokes.Add(new KeyValuePair<float, KeyValuePair<MonoBehaviour, string>>(Time.time + delay, new KeyValuePair<MonoBehaviour, string>(owner, method)));
		}

		static void RunInvokes()
		{
			foreach (var inv in invokes.ToArray())
			{
				if (Time.time < inv.Key) continue;
				invokes.Remove(inv);
				MonoBehaviour mb = inv.Value.Key;
				if (!mb || !mb.gameObject.activeInHierarchy) continue;
				MethodInfo m = FindMethod(mb.GetType(), inv.Value.Value, 0);
				if (m != null) Call(mb, m, null);
				else Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + inv.Value.Value + " couldn't be called.");
			}
		}

		static void StepCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (!co.owner) { co.done = true; continue; }
				if (co.Ready()) co.Step();
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- the frame loop ----
		public static void RunFrames(int n)
		{
			for (int i = 0; i < n && !QuitRequested; i++) Frame();
		}

		public static bool RunUntil(Func<bool> cond, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (cond()) return true;
				if (QuitRequested) return false;
				Frame();
			}
			return cond();
		}

		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.awoken && mb.enabledField && mb.go.activeInHierarchy; }

		static void Frame()
		{
			// A request finishes within the frame it was sent in, so runs repeat.
			foreach (WWW w in pendingWww.ToArray()) w.WaitDone();
			pendingWww.Clear();
			Time.Advance();
			EachFrame?.Invoke();
			Input.NextFrame();
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			Triggers.Step();
			foreach (MonoBehaviour mb in list)
				if (Runs(mb) && !mb.started) { mb.started = true; Message(mb, "Start"); }
			foreach (MonoBehaviour mb in list) if (Runs(mb) && mb.started) Message(mb, "Update");
			RunInvokes();
			StepCoroutines();
			foreach (MonoBehaviour mb in list) if (Runs(mb) && mb.started) Message(mb, "LateUpdate");
			GUI.BeginPass();
			foreach (MonoBehaviour mb in list) if (Runs(mb)) Message(mb, "OnGUI");
			GUI.EndPass();
			while (destroyQueue.Count > 0)
			{
				Object[] d = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in d) DestroyNow(o);
			}
			foreach (AsyncOperation op in asyncOps.ToArray())
			{
				if (op.progressValue < 0.9f) op.progressValue = Math.Min(0.9f, op.progressValue + 0.3f);
				else if (op.activate)
				{
					asyncOps.Remove(op);
					LoadScene(op.level);
					op.progressValue = 1f;
					op.doneValue = true;
				}
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
		}

		// ---- what the start does ----
		/// <summary>Destroys every object (also DontDestroyOnLoad ones) and clears all engine state.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear(); scenes.Clear(); resources.Clear(); coroutines.Clear(); invokes.Clear();
			destroyQueue.Clear(); asyncOps.Clear(); deferred.Clear(); pendingWww.Clear(); Log.Clear();
			pendingLevel = null; deferDepth = 0; QuitRequested = false; LoadedLevel = "";
			Time.Reset(); Input.Reset(); GUI.Reset(); Triggers.Reset(); QualitySettings.level = 3;
			Random.rng = new System.Random(12345);
			dataPath = null;
			PlayerPrefs.Reload();
		}

		/// <summary>An NGUI click: SendMessage("OnClick") to the active object with that name or path.</summary>
		public static bool Click(string nameOrPath)
		{
			GameObject go = Find(nameOrPath);
			if (go == null) return false;
			// NGUI reaches an object through its collider: one switched off (a disabled button) takes no click.
			Collider col = go.GetComponent<Collider>();
			if (col == null || col.enabled) go.Send("OnClick", null, false);
			return true;
		}

		/// <summary>The OnGUI button (or toolbar/grid entry) with this text returns true in the next pass.</summary>
		public static void PressButton(string text) { GUI.pressed = text; }
		/// <summary>The Nth OnGUI text field (from 0) returns this text in the next pass.</summary>
		public static void TypeText(int n, string text) { GUI.typed[n] = text; }

		/// <summary>A finger swipe ("left" or "right") over the coming frames.</summary>
		public static void Swipe(string dir)
		{
			float cx = Screen.width / 2f, cy = Screen.height / 2f, d = (dir == "left" ? -1 : 1) * Screen.width / 4f;
			Input.Queue(TouchPhase.Began, new Vector2(cx, cy), Vector2.zero);
			Input.Queue(TouchPhase.Moved, new Vector2(cx + d, cy), new Vector2(d, 0));
			Input.Queue(TouchPhase.Moved, new Vector2(cx + 2 * d, cy), new Vector2(d, 0));
			Input.Queue(TouchPhase.Ended, new Vector2(cx + 2 * d, cy), Vector2.zero);
		}

		/// <summary>A touch (and left mouse click) at screen point x, y over the coming two frames.</summary>
		public static void Tap(float x, float y)
		{
			Input.Queue(TouchPhase.Began, new Vector2(x, y), Vector2.zero);
			Input.Queue(TouchPhase.Ended, new Vector2(x, y), Vector2.zero);
		}

		/// <summary>The app goes to the background for this many seconds of real time (no frames run) and
		/// comes back: OnApplicationFocus(false) and OnApplicationPause(true) to every active script,
		/// then OnApplicationPause(false) and OnApplicationFocus(true).</summary>
		public static void Background(float seconds)
		{
			Broadcast("OnApplicationFocus", false);
			Broadcast("OnApplicationPause", true);
			Time.AddRealTime(seconds);
			Broadcast("OnApplicationPause", false);
			Broadcast("OnApplicationFocus", true);
		}

		static void Broadcast(string method, object value)
		{
			foreach (GameObject go in objects.ToArray()) go.Send(method, value, false);
		}

		/// <summary>The key goes down in the coming frame.</summary>
		public static void PressKey(KeyCode key) { Input.QueueKey(key); }

		/// <summary>The active labels/sprites (members named text or spriteName) with their paths, the
		/// last OnGUI pass's controls, and the active objects carrying the game's own scripts.</summary>
		public static string Show()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("scene: " + LoadedLevel + "  frame " + Time.frame + "  time " + Time.time.ToString("F2"));
			List<string> scripted = new List<string>();
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				bool shown = false;
				foreach (Component c in go.components.ToArray())
				{
					string v = ShownValue(c, "text") ?? ShownValue(c, "spriteName");
					if (v == null) continue;
					sb.AppendLine("  " + go.transform.Path() + " [" + c.GetType().Name + "] \"" + v.Replace("\n", "\\n") + "\"");
					shown = true;
				}
				if (shown) continue;
				string[] own = go.components.Where(c => !c.destroyed && c.GetType().Assembly != typeof(StubEngine).Assembly).Select(c => c.GetType().Name).ToArray();
				if (own.Length > 0)
					scripted.Add("  " + go.transform.Path() + " {" + string.Join(", ", own) + "} pos " + go.transform.position + " rot " + go.transform.eulerAngles + " scale " + go.transform.localScale);
			}
			foreach (string g in GUI.lastPass) sb.AppendLine("  gui " + g);
			if (scripted.Count > 0) { sb.AppendLine("objects with game scripts:"); foreach (string s in scripted) sb.AppendLine(s); }
			return sb.ToString().TrimEnd();
		}

		static string ShownValue(Component c, string member)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
			try
			{
				PropertyInfo p = c.GetType().GetProperty(member, flags);
				if (p != null && p.PropertyType == typeof(string) && p.GetIndexParameters().Length == 0) return (string)p.GetValue(c) ?? "";
				FieldInfo f = c.GetType().GetField(member, flags);
				if (f != null && f.FieldType == typeof(string)) return (string)f.GetValue(c) ?? "";
			}
			catch (Exception) { }
			return null;
		}

		// The repo root: the folder holding Game/Game.csproj, found by walking up.
		internal static string RepoRoot([System.Runtime.CompilerServices.CallerFilePath] string thisFile = "")
		{
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory, Path.GetDirectoryName(thisFile) ?? "" })
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
					if (File.Exists(Path.Combine(d.FullName, "Game", "Game.csproj"))) return d.FullName;
			return Directory.GetCurrentDirectory();
		}
	}
}
