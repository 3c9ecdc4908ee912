// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour, coroutines, attributes
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objName;
		public virtual string name { get { return objName; } set { objName = value; } }
		internal Object Copy () { return (Object)MemberwiseClone(); }
		static bool Dead (Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool (Object o) { return !Dead(o); }
		public static bool operator == (Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return (o == null || o is Object) && this == (Object)o; }
		public override int GetHashCode () { return base.GetHashCode(); }
		public override string ToString () { return destroyed ? "null" : name + " (" + GetType().FullName + ")"; }
		public static Object Instantiate (Object original) { return Host.Clone(original, null, null); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Host.Clone(original, position, rotation); }
		public static void Destroy (Object obj) { Host.Destroy(obj, false); }
		public static void DestroyImmediate (Object obj) { Host.Destroy(obj, true); }
		public static void DontDestroyOnLoad (Object target) {}
		public static Object[] FindObjectsOfType (Type type) { return Host.FindAll(type).ToArray(); }
		public static Object FindObjectOfType (Type type) { var l = Host.FindAll(type); return l.Count > 0 ? l[0] : null; }
		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType(typeof(T)); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object {
		internal List<Component> comps = new List<Component>();
		internal bool self = true, asset;
		Transform tr;
		public string tag { get; set; }
		public int layer { get; set; }
		public GameObject () : this("New Game Object") {}
		public GameObject (string name) {
			this.name = name; tag = "Untagged";
			tr = new Transform(); tr.go = this; comps.Add(tr);
			Host.objects.Add(this);
		}
		public GameObject (string name, params Type[] components) : this(name) { foreach (Type t in components) AddComponent(t); }
		internal void SetTransform (Transform t) { tr = t; }
		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		internal bool IsAsset { get { return tr.root.gameObject.asset; } }
		internal bool Live { get { return !destroyed && activeInHierarchy && !IsAsset; } }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive (bool value) { var was = Host.LiveStates(this); self = value; Host.Changed(was); }
		public void SetActiveRecursively (bool state) {
			var was = Host.LiveStates(this);
			foreach (var p in was) p.Key.self = state;
			Host.Changed(was);
		}
		public bool CompareTag (string tag) { return this.tag == tag; }
		public Component AddComponent (Type componentType) {
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this; comps.Add(c);
			var b = c as MonoBehaviour;
			if (b != null) { Host.Defaults(b, 0); Host.scripts.Add(b); Host.Wake(b); }
			return c;
		}
		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }
		public Component GetComponent (Type type) { foreach (var c in comps) if (type.IsInstanceOfType(c)) return c; return null; }
		public T GetComponent<T> () where T : Component { return (T)GetComponent(typeof(T)); }
		public Component[] GetComponents (Type type) { return comps.FindAll(c => type.IsInstanceOfType(c)).ToArray(); }
		public T[] GetComponents<T> () where T : Component { return comps.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray(); }
		public Component GetComponentInChildren (Type type) {
			if (!activeInHierarchy) return null;
			var c = GetComponent(type);
			if (c != null) return c;
			foreach (Transform k in tr) if ((c = k.gameObject.GetComponentInChildren(type)) != null) return c;
			return null;
		}
		public T GetComponentInChildren<T> () where T : Component { return (T)GetComponentInChildren(typeof(T)); }
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) where T : Component {
			var l = new List<T>();
			if (includeInactive || activeInHierarchy) {
				l.AddRange(GetComponents<T>());
				foreach (Transform k in tr) l.AddRange(k.gameObject.GetComponentsInChildren<T>(includeInactive));
			}
			return l.ToArray();
		}
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public void SendMessage (string methodName) { Host.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, object value) { Host.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, object value, SendMessageOptions options) { Host.Send(this, methodName, value, true, options); }
		public void SendMessage (string methodName, SendMessageOptions options) { Host.Send(this, methodName, null, false, options); }
		public static GameObject Find (string name) { return Host.objects.Find(g => g.name == name && g.Live); }
	}

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag (string tag) { return go.tag == tag; }
		internal virtual void Cloned () {}
		public Renderer renderer { get { return go.renderer; } }
		public AudioSource audio { get { return go.audio; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Collider collider { get { return go.collider; } }
		public Animation animation { get { return go.animation; } }
		public ParticleSystem particleSystem { get { return go.particleSystem; } }
		public Camera camera { get { return go.camera; } }
		public Component GetComponent (Type type) { return go.GetComponent(type); }
		public T GetComponent<T> () where T : Component { return go.GetComponent<T>(); }
		public Component[] GetComponents (Type type) { return go.GetComponents(type); }
		public T[] GetComponents<T> () where T : Component { return go.GetComponents<T>(); }
		public Component GetComponentInChildren (Type type) { return go.GetComponentInChildren(type); }
		public T GetComponentInChildren<T> () where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) where T : Component { return go.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage (string methodName) { go.SendMessage(methodName); }
		public void SendMessage (string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage (string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
		public void SendMessage (string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
	}

	public class Behaviour : Component {
		bool on = true;
		public bool enabled {
			get { return on; }
			set {
				if (on == value) return;
				on = value;
				var b = this as MonoBehaviour;
				if (b != null) { if (value) Host.Wake(b); else Host.Sleep(b); }
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started, enableCalled;
		public Coroutine StartCoroutine (IEnumerator routine) { return Host.StartRoutine(this, routine); }
		public Coroutine StartCoroutine (string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine (string methodName, object value) {
			var m = Host.Find(GetType(), methodName, value == null ? 0 : 1) ?? Host.Find(GetType(), methodName, 1);
			return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
		}
		public void Invoke (string methodName, float time) { Host.timers.Add(new Host.Timer { owner = this, name = methodName, due = Host.time + time }); }
		public void CancelInvoke () { Host.timers.RemoveAll(t => (object)t.owner == this); }
		public void CancelInvoke (string methodName) { Host.timers.RemoveAll(t => (object)t.owner == this && t.name == methodName); }
		public bool IsInvoking (string methodName) { return Host.timers.Exists(t => (object)t.owner == this && t.name == methodName); }
		public static void print (object message) { Debug.Log(message); }
	}

	public class YieldInstruction {}
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator it;
		internal object wait;
		internal double until;
		internal int frame;
		internal bool done;
	}
	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute {}
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute {}
}
