// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour, coroutines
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
		/// <summary>
		/// This does nothing, unlike Unity, which keeps the target alive across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) {}
		public static Object[] FindObjectsOfType (Type type) { return Host.FindAll(type).ToArray(); }
		public static T FindObjectOfType<T> () where T : Object { var l = Host.FindAll(typeof(T)); return l.Count > 0 ? (T)l[0] : null; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object {
		internal List<Component> comps = new List<Component>();
		internal bool self = true, asset;
		Transform tr;
		/// <summary>
		/// Any int is accepted, unlike Unity, which logs an error for a layer outside 0 to 31.
		/// </summary>
		public int layer { get; set; }
		public GameObject (string name) {
			this.name = name;
			tr = new Transform(); tr.go = this; comps.Add(tr);
			Host.objects.Add(this);
		}
		internal void SetTransform (Transform t) { tr = t; }
		public Transform transform { get { return tr; } }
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
		public Component GetComponentInChildren (Type type) {
			if (!activeInHierarchy) return null;
			var c = GetComponent(type);
			if (c != null) return c;
			foreach (Transform k in tr) if ((c = k.gameObject.GetComponentInChildren(type)) != null) return c;
			return null;
		}
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public void SendMessage (string methodName, object value) { Host.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, object value, SendMessageOptions options) { Host.Send(this, methodName, value, true, options); }
		public void SendMessage (string methodName, SendMessageOptions options) { Host.Send(this, methodName, null, false, options); }
		/// <summary>
		/// The whole name is compared as one string, unlike Unity, which treats a name containing
		/// '/' as a path down the hierarchy.
		/// </summary>
		public static GameObject Find (string name) { return Host.objects.Find(g => g.name == name && g.Live); }
	}

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		internal virtual void Cloned () {}
		public Renderer renderer { get { return go.renderer; } }
		public AudioSource audio { get { return go.audio; } }
		public Rigidbody rigidbody { get { return go.GetComponent<Rigidbody>(); } }
		public Component GetComponent (Type type) { return go.GetComponent(type); }
		public T GetComponent<T> () where T : Component { return go.GetComponent<T>(); }
		public Component GetComponentInChildren (Type type) { return go.GetComponentInChildren(type); }
		public T GetComponentInChildren<T> () where T : Component { return (T)go.GetComponentInChildren(typeof(T)); }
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
		public void Invoke (string methodName, float time) { Host.timers.Add(new Host.Timer { owner = this, name = methodName, due = Host.time + time }); }
		public void CancelInvoke (string methodName) { Host.timers.RemoveAll(t => (object)t.owner == this && t.name == methodName); }
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator it;
		internal object wait;
		internal double until;
		internal int frame;
		internal bool done;
	}
	public sealed class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
}
