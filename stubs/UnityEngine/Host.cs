// Stand-in for the Unity engine: the host (scene load with domain reload, frames, lifecycle, coroutines, Invoke,
// SendMessage, Instantiate, Destroy, input from the host)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine {
	/// <summary>
	/// Drives the imitated engine. LoadScene clears every object and queue, resets statics, runs
	/// the build callback and wakes its scripts. Each Frame starts new scripts, calls FixedUpdate
	/// and Update, steps coroutines, fires Invoke timers, calls LateUpdate and OnGUI, then destroys
	/// what was queued. Messages are called by name through reflection, and their exceptions are
	/// logged rather than thrown. Instantiate copies a hierarchy and points references inside it at
	/// the copies.
	/// </summary>
	public static class Host {
		public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
		public static string PlayerPrefsPath = "PlayerPrefs.txt";
		public static bool QuitRequested;
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static readonly List<string> Log = new List<string>();
		public static string LastGUILabel;

		internal class Timer { internal MonoBehaviour owner; internal string name; internal double due; }
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Timer> timers = new List<Timer>();
		static List<Object> doomed = new List<Object>();
		internal static double time;
		internal static int frame;
		internal static GameObject tapped;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static GameObject tapNext;
		static HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
		static bool building;
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public static void LoadScene (Action build) {
			foreach (var g in objects) { g.destroyed = true; g.comps.ForEach(c => c.destroyed = true); }
			objects.Clear(); scripts.Clear(); routines.Clear(); timers.Clear(); doomed.Clear();
			Log.Clear(); Exceptions.Clear(); keys.Clear(); keysNext.Clear();
			tapped = tapNext = null; QuitRequested = false; LastGUILabel = null;
			time = 0; frame = 0; Time.timeScale = 1;
			// Unlike Unity, where loading a scene leaves static fields as they are, this zeroes
			// every writable static field of the game assembly and runs each static constructor
			// again.
			ResetStatics();
			PlayerPrefs.Load();
			building = true;
			try { build(); } finally { building = false; }
			foreach (var g in objects.ToArray()) if (g.Live) foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour) Wake((MonoBehaviour)c);
		}

		static void ResetStatics () {
			var asm = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == "Assembly-CSharp");
			if (asm == null) return;
			var types = asm.GetTypes().Where(t => !t.ContainsGenericParameters).ToArray();
			foreach (var t in types)
				foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			foreach (var t in types.Where(t => t.TypeInitializer != null)) {
				// the runtime will not run a static constructor twice: call its body from a dynamic method
				var dm = new DynamicMethod("cctor", null, Type.EmptyTypes, t.Module, true);
				var il = dm.GetILGenerator();
				il.Emit(OpCodes.Call, t.TypeInitializer); il.Emit(OpCodes.Ret);
				try { ((Action)dm.CreateDelegate(typeof(Action)))(); } catch (Exception e) { Report(e); }
			}
		}

		public static GameObject Prefab (string name) { var g = new GameObject(name); g.asset = true; return g; }
		public static void Tap (GameObject go) { tapNext = go; }
		public static void PressKey (KeyCode key) { keysNext.Add(key); }
		public static void Pause (bool paused) { Broadcast("OnApplicationPause", paused); }
		public static void Focus (bool focused) { Broadcast("OnApplicationFocus", focused); }
		public static void SendQuit () { Broadcast("OnApplicationQuit"); PlayerPrefs.Save(); }
		public static void Run (float seconds) { for (int n = (int)Math.Round(seconds * 30); n > 0; n--) Frame(); }

		public static void Frame () {
			frame++; time += Time.deltaTime;
			tapped = tapNext; tapNext = null;
			var k = keys; keys = keysNext; keysNext = k; keysNext.Clear();
			for (bool any = true; any; ) {
				any = false;
				foreach (var b in scripts.ToArray())
					if (b.enableCalled && !b.started && !b.destroyed) { b.started = any = true; Call(b, "Start"); }
			}
			// FixedUpdate runs exactly once per frame, unlike Unity, where it runs as many times
			// as fixed timesteps fit into the elapsed time.
			Each("FixedUpdate"); Each("Update");
			foreach (var r in routines.ToArray()) {
				if (!r.done && (r.owner.destroyed || !r.owner.gameObject.Live)) r.done = true;
				if (r.done || r.frame == frame) continue;
				var w = r.wait;
				if (w is WaitForSeconds ? time >= r.until - 1e-6 : w is Coroutine ? ((Coroutine)w).done : w is WWW ? ((WWW)w).isDone : true) Step(r);
			}
			routines.RemoveAll(r => r.done);
			foreach (var t in timers.ToArray()) {
				if (t.owner.destroyed) timers.Remove(t);
				else if (time >= t.due - 1e-6 && timers.Remove(t)) {
					var m = Find(t.owner.GetType(), t.name, 0);
					if (m == null) Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.name + " couldn't be called.");
					else Invoke(t.owner, m, null);
				}
			}
			Each("LateUpdate"); Each("OnGUI");
			while (doomed.Count > 0) { var d = doomed[0]; doomed.RemoveAt(0); Kill(d); }
			tapped = null; keys.Clear();
		}

		static void Each (string name) {
			foreach (var b in scripts.ToArray()) if (b.enableCalled && b.started && !b.destroyed) Call(b, name);
		}

		static void Broadcast (string name, params object[] args) {
			foreach (var b in scripts.ToArray()) if (b.awoken && !b.destroyed && b.gameObject.Live) Call(b, name, args);
		}

		// lifecycle
		internal static void Wake (MonoBehaviour b) {
			if (building || b.destroyed || !b.gameObject.Live) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.enabled && !b.enableCalled && !b.destroyed && b.gameObject.Live) { b.enableCalled = true; Call(b, "OnEnable"); }
		}
		internal static void Sleep (MonoBehaviour b) {
			if (b.enableCalled) { b.enableCalled = false; Call(b, "OnDisable"); }
		}
		internal static List<KeyValuePair<GameObject, bool>> LiveStates (GameObject g) {
			var l = new List<KeyValuePair<GameObject, bool>> { new KeyValuePair<GameObject, bool>(g, g.Live) };
			foreach (Transform k in g.transform) l.AddRange(LiveStates(k.gameObject));
			return l;
		}
		internal static void Changed (List<KeyValuePair<GameObject, bool>> was) {
			foreach (var p in was) {
				var g = p.Key; bool now = g.Live;
				if (now == p.Value || building) continue;
				if (!now) foreach (var r in routines) if ((object)r.owner.gameObject == g) r.done = true;
				foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour) { if (now) Wake((MonoBehaviour)c); else Sleep((MonoBehaviour)c); }
			}
		}

		// calls by name, like Unity: private or public, declared on the script or its base classes
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static MethodInfo Find (Type type, string name, int argc) {
			var key = (type, name, argc);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (var t = type; m == null && t != null && t.Assembly != typeof(Host).Assembly; t = t.BaseType)
				m = t.GetMethods(All).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc);
			return methods[key] = m;
		}
		static object Call (MonoBehaviour b, string name, params object[] args) {
			var m = Find(b.GetType(), name, args.Length);
			return m == null ? null : Invoke(b, m, args);
		}
		static object Invoke (MonoBehaviour b, MethodInfo m, object[] args) {
			try {
				var r = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
				if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
				return r;
			} catch (Exception e) { Report(e); return null; }
		}
		internal static void Report (Exception e) {
			Exceptions.Add(e);
			var at = (e.StackTrace ?? "").Split('\n').Where(l => !l.Contains(" System.Reflection.") && !l.Contains(" InvokeStub_") && !l.Contains(" UnityEngine.Host."));
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + string.Join("\n", at));
		}

		internal static void Send (GameObject g, string name, object arg, bool hasArg, SendMessageOptions options) {
			bool found = false;
			if (g.activeInHierarchy && !g.destroyed)
				foreach (var c in g.comps.ToArray()) {
					var b = c as MonoBehaviour;
					if (b == null) continue;
					var m = Find(b.GetType(), name, hasArg ? 1 : 0) ?? Find(b.GetType(), name, hasArg ? 0 : 1);
					if (m == null) continue;
					found = true;
					Invoke(b, m, m.GetParameters().Length == 0 ? null : new[] { arg });
				}
			if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// coroutines
		internal static Coroutine StartRoutine (MonoBehaviour b, IEnumerator it) {
			if (!b.gameObject.Live) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
				return null;
			}
			var r = new Coroutine { owner = b, it = it };
			routines.Add(r);
			Step(r);
			return r;
		}
		static void Step (Coroutine r) {
			r.frame = frame;
			try {
				if (!r.it.MoveNext()) r.done = true;
			} catch (Exception e) { r.done = true; Report(e); }
			// like Unity, a coroutine waiting on this one goes on in the same frame
			if (r.done) { foreach (var o in routines.ToArray()) if (o.wait == r && !o.done) Step(o); return; }
			r.wait = r.it.Current;
			var w = r.wait as WaitForSeconds;
			if (w != null) r.until = time + w.seconds;
		}

		// objects
		internal static List<Object> FindAll (Type type) {
			var l = new List<Object>();
			foreach (var g in objects)
				if (g.Live) {
					if (type.IsInstanceOfType(g)) l.Add(g);
					foreach (var c in g.comps) if (type.IsInstanceOfType(c)) l.Add(c);
				}
			return l;
		}

		internal static void Destroy (Object o, bool now) {
			if (o == null) return;
			if (now) Kill(o);
			else if (!doomed.Any(d => (object)d == o)) doomed.Add(o);
		}
		static void Kill (Object o) {
			if (o.destroyed) return;
			var g = o as GameObject;
			var c = o as Component;
			if (g != null) {
				foreach (Transform k in g.transform) Kill(k.gameObject);
				foreach (var x in g.comps.ToArray()) KillComponent(x);
				var p = g.transform.parent;
				if (p != null) p.kids.RemoveAll(k => (object)k == g.transform);
				objects.RemoveAll(x => (object)x == g);
			} else if (c != null) {
				// A Transform is left in place without any message, unlike Unity, which logs an
				// error and refuses to destroy it.
				if (c is Transform) return;
				KillComponent(c);
				c.gameObject.comps.RemoveAll(x => (object)x == c);
			}
			o.destroyed = true;
		}
		static void KillComponent (Component c) {
			var b = c as MonoBehaviour;
			if (b != null) {
				Sleep(b);
				if (b.awoken) Call(b, "OnDestroy");
				scripts.RemoveAll(x => (object)x == b);
			}
			c.destroyed = true;
		}

		internal static Object Clone (Object original, Vector3? position, Quaternion? rotation) {
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (src == null) { var o = original.Copy(); o.name = original.name + "(Clone)"; return o; }
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var made = new List<GameObject>();
			var root = CopyObject(src, map, made);
			foreach (var g in made)
				foreach (var c in g.comps) {
					c.Cloned();
					for (var t = c.GetType(); t.Assembly != typeof(Host).Assembly; t = t.BaseType) Remap(c, t, map);
				}
			root.name = src.name + "(Clone)";
			root.transform.localPosition = position ?? src.transform.position;
			root.transform.localRotation = rotation ?? src.transform.rotation;
			foreach (var g in made) if (g.Live) foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour) Wake((MonoBehaviour)c);
			return (Object)map[original];
		}
		static GameObject CopyObject (GameObject g, Dictionary<object, object> map, List<GameObject> made) {
			var n = (GameObject)g.Copy();
			n.asset = false; n.comps = new List<Component>();
			map[g] = n; objects.Add(n); made.Add(n);
			foreach (var c in g.comps) {
				var k = (Component)c.Copy();
				k.go = n; n.comps.Add(k); map[c] = k;
				var b = k as MonoBehaviour;
				if (b != null) { b.awoken = b.started = b.enableCalled = false; scripts.Add(b); }
			}
			var t = (Transform)map[g.transform];
			n.SetTransform(t);
			t.up = null; t.kids = new List<Transform>();
			foreach (Transform child in g.transform) {
				var ct = CopyObject(child.gameObject, map, made).transform;
				ct.up = t; t.kids.Add(ct);
			}
			return n;
		}
		static void Remap (object o, Type t, Dictionary<object, object> map) {
			foreach (var f in t.GetFields(All)) {
				var v = f.GetValue(o);
				var n = CopyValue(v, map);
				if (!ReferenceEquals(v, n)) f.SetValue(o, n);
			}
		}
		static object CopyValue (object v, Dictionary<object, object> map) {
			object n;
			if (v == null || v is Object || v is string || v.GetType().IsValueType) return v != null && map.TryGetValue(v, out n) ? n : v;
			if (map.TryGetValue(v, out n)) return n;
			var t = v.GetType();
			if (t.IsArray) {
				var a = (Array)((Array)v).Clone();
				map[v] = a;
				for (int i = 0; i < a.Length; i++) a.SetValue(CopyValue(a.GetValue(i), map), i);
				return a;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				var l = (IList)Activator.CreateInstance(t);
				map[v] = l;
				foreach (var e in (IList)v) l.Add(CopyValue(e, map));
				return l;
			}
			if (!IsSerializable(t)) return v;
			var c = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
			map[v] = c;
			for (; t != typeof(object); t = t.BaseType) Remap(c, t, map);
			return c;
		}
		static bool IsSerializable (Type t) {
			return t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)
				&& t.Assembly != typeof(object).Assembly && !t.FullName.StartsWith("System.");
		}

		// serialized fields as Unity loads them: null strings, lists, arrays and [Serializable] classes filled in
		internal static void Defaults (object o, int depth) {
			for (var t = o.GetType(); t != typeof(object) && t.Assembly != typeof(Host).Assembly; t = t.BaseType)
				foreach (var f in t.GetFields(All)) {
					if (!f.IsPublic || (f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) continue;
					var ft = f.FieldType;
					var v = f.GetValue(o);
					if (v == null) {
						if (ft == typeof(string)) v = "";
						else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
						else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
						else if (depth < 7 && IsSerializable(ft) && !ft.IsAbstract) v = Activator.CreateInstance(ft, true);
						if (v != null) f.SetValue(o, v);
					}
					if (v != null && depth < 7 && IsSerializable(ft)) Defaults(v, depth + 1);
				}
		}
	}
}
