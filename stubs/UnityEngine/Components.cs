// Stand-in for the Unity engine: rendering, audio, animation, physics bodies, camera, Android bridge (state only)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Texture : Object {
		public int width { get; protected set; }
		public int height { get; protected set; }
	}
	public sealed class Texture2D : Texture {
		public Texture2D (int width, int height) { this.width = width; this.height = height; }
		public bool LoadImage (byte[] data) {
			if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}

	public sealed class Shader : Object {
		public static Shader Find (string name) { return new Shader { name = name }; }
	}

	public class Material : Object {
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
		public Color color { get; set; }
		public Material (Shader shader) { this.shader = shader; color = Color.white; }
		public Material (Material source) {
			name = source.name; shader = source.shader; mainTexture = source.mainTexture; color = source.color;
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 GetTextureOffset (string propertyName) { Vector2 v; offsets.TryGetValue(propertyName, out v); return v; }
		public void SetTextureOffset (string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
	}

	public class Renderer : Component {
		Material mat;
		bool own;
		public bool enabled { get; set; }
		public Renderer () { enabled = true; }
		// like Unity: the first read of material makes this renderer's own copy of the shared one
		public Material material {
			get {
				if (!own) { mat = mat == null ? new Material((Shader)null) : new Material(mat) { name = mat.name + " (Instance)" }; own = true; }
				return mat;
			}
			set { mat = value; own = true; }
		}
		public Material sharedMaterial { get { return mat; } set { mat = value; own = false; } }
		internal override void Cloned () { own = false; }
	}
	public class MeshRenderer : Renderer {}

	public sealed class AudioClip : Object {
		public float length { get; set; }
	}
	public sealed class AudioSource : Behaviour {
		public AudioClip clip { get; set; }
		public float volume { get; set; }
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool isPlaying { get; private set; }
		public AudioSource () { volume = 1; }
		public void Play () { isPlaying = clip != null; }
		public void Stop () { isPlaying = false; }
		public void Pause () { isPlaying = false; }
		public void PlayOneShot (AudioClip clip) {}
		public void PlayOneShot (AudioClip clip, float volumeScale) {}
	}

	public enum WrapMode { Once = 1, Loop = 2, Default = 0, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public sealed class AnimationClip : Object {
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
	}
	public sealed class AnimationState {
		internal double start;
		public string name { get; set; }
		public AnimationClip clip { get; internal set; }
		public bool enabled { get; set; }
		public float speed { get; set; }
		public int layer { get; set; }
		public float weight { get; set; }
		public WrapMode wrapMode { get; set; }
		public float length { get { return clip == null ? 0 : clip.length; } }
		public float time { get { return enabled ? (float)(Host.time - start) * speed : 0; } set { start = Host.time - value / (speed == 0 ? 1 : speed); } }
		public float normalizedTime { get { return length > 0 ? time / length : 1; } set { time = value * length; } }
		internal bool Playing { get { return enabled && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever || time <= length); } }
	}
	public sealed class Animation : Behaviour, IEnumerable {
		List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip { get; set; }
		public WrapMode wrapMode { get; set; }
		public bool playAutomatically { get; set; }
		public AnimationState this[string name] {
			get {
				var s = states.Find(x => x.name == name);
				if (s == null) {
					var c = name == (clip == null ? null : clip.name) ? clip : null;
					states.Add(s = new AnimationState { name = name, clip = c, speed = 1, weight = 1, wrapMode = c == null ? wrapMode : c.wrapMode });
				}
				return s;
			}
		}
		public void AddClip (AnimationClip clip, string newName) { this[newName].clip = clip; }
		public bool Play () { return clip != null && Play(clip.name); }
		public bool Play (string animation) { return CrossFade(animation); }
		public bool CrossFade (string animation) { return CrossFade(animation, 0.3f); }
		public bool CrossFade (string animation, float fadeLength, PlayMode mode = PlayMode.StopSameLayer) {
			var s = this[animation];
			foreach (var o in states) if (mode == PlayMode.StopAll || o.layer == s.layer) o.enabled = false;
			s.enabled = true; s.time = 0;
			return true;
		}
		public bool IsPlaying (string name) { var s = states.Find(x => x.name == name); return s != null && s.Playing; }
		public bool isPlaying { get { return states.Any(s => s.Playing); } }
		public void Stop () { states.ForEach(s => s.enabled = false); }
		public IEnumerator GetEnumerator () { return states.GetEnumerator(); }
		internal override void Cloned () { states = states.Select(s => new AnimationState { name = s.name, clip = s.clip, speed = s.speed, layer = s.layer, weight = s.weight, wrapMode = s.wrapMode }).ToList(); }
	}

	public sealed class ParticleSystem : Component {
		public bool enableEmission { get; set; }
		public bool isPlaying { get; private set; }
		public ParticleSystem () { enableEmission = isPlaying = true; }
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	[Flags]
	public enum RigidbodyConstraints {
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}
	public sealed class Rigidbody : Component {
		public Vector3 velocity { get; set; }
		public float mass { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		public Rigidbody () { mass = 1; useGravity = true; }
		public void MovePosition (Vector3 position) { transform.position = position; }
		public void AddForce (Vector3 force) { velocity += force / mass; }
		// no simulation: the push is kept as a velocity change away from the explosion
		public void AddExplosionForce (float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier) {
			Vector3 d = transform.position - explosionPosition;
			if (d.magnitude <= explosionRadius) AddForce(d.normalized * explosionForce);
		}
	}

	public class Collider : Component {
		public bool enabled { get; set; }
		public bool isTrigger { get; set; }
		public Collider () { enabled = true; }
		public Rigidbody attachedRigidbody {
			get { for (var t = transform; t != null; t = t.parent) if (t.rigidbody != null) return t.rigidbody; return null; }
		}
	}
	public sealed class BoxCollider : Collider {
		public Vector3 center { get; set; }
		public Vector3 size { get; set; }
	}
	public sealed class SphereCollider : Collider {
		public Vector3 center { get; set; }
		public float radius { get; set; }
	}
	public class Collision {
		public Collider collider { get; set; }
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public sealed class Camera : Behaviour {
		public float fieldOfView { get; set; }
		static List<Camera> cameras = new List<Camera>();
		public Camera () { fieldOfView = 60; cameras.Add(this); }
		internal override void Cloned () { cameras.Add(this); }
		public static Camera main {
			get {
				cameras.RemoveAll(c => c.destroyed);
				return cameras.Find(c => c.enabled && c.gameObject.Live && c.CompareTag("MainCamera")) ?? cameras.Find(c => c.enabled && c.gameObject.Live && c.name == "Main Camera");
			}
		}
		public Ray ScreenPointToRay (Vector3 position) { return new Ray(transform.position, transform.forward); }
	}

	public class AndroidJavaObject : IDisposable {
		public AndroidJavaObject (string className, params object[] args) {}
		public T CallStatic<T> (string methodName, params object[] args) { return default(T); }
		public void CallStatic (string methodName, params object[] args) {}
		public void Dispose () {}
	}
	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base(className) {}
	}
}
