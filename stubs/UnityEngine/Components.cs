// Stand-in for the Unity engine: rendering, audio, animation, physics bodies, camera, Android bridge (state only)
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Keeps just the state the game reads back from these engine classes: texture sizes, material
	/// texture offsets, per-renderer material copies, audio and animation flags, rigidbody velocity
	/// and the main camera lookup.
	/// </summary>
	public class Texture : Object {
		public int width { get; protected set; }
		public int height { get; protected set; }
	}
	public sealed class Texture2D : Texture {
		public Texture2D (int width, int height) { this.width = width; this.height = height; }
		public bool LoadImage (byte[] data) {
			// Accepts only PNG data and reads just its width and height, unlike Unity, whose
			// LoadImage also decodes the pixels and takes JPG.
			if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}

	public sealed class Shader : Object {}

	public class Material : Object {
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Texture mainTexture { get; set; }
		public Material (Shader shader) {}
		public Material (Material source) {
			name = source.name; mainTexture = source.mainTexture;
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}
		public Vector2 GetTextureOffset (string propertyName) { Vector2 v; offsets.TryGetValue(propertyName, out v); return v; }
		public void SetTextureOffset (string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
	}

	public class Renderer : Component {
		Material mat;
		bool own;
		// like Unity: the first read of material makes this renderer's own copy of the shared one
		public Material material {
			get {
				if (!own) { mat = mat == null ? new Material((Shader)null) : new Material(mat) { name = mat.name + " (Instance)" }; own = true; }
				return mat;
			}
			set { mat = value; own = true; }
		}
		internal override void Cloned () { own = false; }
	}
	public class MeshRenderer : Renderer {}

	public sealed class AudioClip : Object {}
	public sealed class AudioSource : Behaviour {
		public AudioClip clip { get; set; }
		public float volume { get; set; }
		public bool isPlaying { get; private set; }
		public AudioSource () { volume = 1; }
		/// <summary>
		/// isPlaying stays true after Play with a clip, unlike Unity, where it turns false when the
		/// clip ends.
		/// </summary>
		public void Play () { isPlaying = clip != null; }
		public void PlayOneShot (AudioClip clip) {}
	}

	public enum WrapMode { Once = 1, Loop = 2 }

	public sealed class AnimationClip : Object {}
	public sealed class AnimationState {
		internal double start;
		public string name { get; set; }
		public bool enabled { get; set; }
		public float speed { get; set; }
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		public float time { get { return enabled ? (float)(Host.time - start) * speed : 0; } set { start = Host.time - value / (speed == 0 ? 1 : speed); } }
		// no clip has a length here: a clip that does not loop plays for the frame it starts in
		internal bool Playing { get { return enabled && (wrapMode == WrapMode.Loop || time <= 0); } }
	}
	public sealed class Animation : Behaviour {
		List<AnimationState> states = new List<AnimationState>();
		public AnimationState this[string name] {
			get {
				var s = states.Find(x => x.name == name);
				if (s == null) states.Add(s = new AnimationState { name = name, speed = 1 });
				return s;
			}
		}
		public bool CrossFade (string animation) {
			var s = this[animation];
			foreach (var o in states) if (o.layer == s.layer) o.enabled = false;
			s.enabled = true; s.time = 0;
			return true;
		}
		public bool IsPlaying (string name) { var s = states.Find(x => x.name == name); return s != null && s.Playing; }
		internal override void Cloned () { states = states.Select(s => new AnimationState { name = s.name, speed = s.speed, layer = s.layer, wrapMode = s.wrapMode }).ToList(); }
	}

	public sealed class ParticleSystem : Component {}

	[Flags]
	public enum RigidbodyConstraints {
		None = 0, FreezePositionX = 2
	}
	public sealed class Rigidbody : Component {
		public Vector3 velocity { get; set; }
		public bool isKinematic { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		public void MovePosition (Vector3 position) { transform.position = position; }
		// no simulation: the push is kept as a velocity change away from the explosion
		public void AddExplosionForce (float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier) {
			Vector3 d = transform.position - explosionPosition;
			if (d.magnitude <= explosionRadius) velocity += d.normalized * explosionForce;
		}
	}

	public class Collider : Component {
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody {
			get { for (var t = transform; t != null; t = t.parent) if (t.rigidbody != null) return t.rigidbody; return null; }
		}
	}
	public sealed class BoxCollider : Collider {}
	public class Collision {
		public GameObject gameObject { get; }
	}

	public sealed class Camera : Behaviour {
		public float fieldOfView { get; set; }
		static List<Camera> cameras = new List<Camera>();
		public Camera () { fieldOfView = 60; cameras.Add(this); }
		internal override void Cloned () { cameras.Add(this); }
		public static Camera main {
			get {
				cameras.RemoveAll(c => c.destroyed);
				// Finds the camera by the name Main Camera, unlike Unity, which looks for an
				// enabled camera tagged MainCamera.
				return cameras.Find(c => c.enabled && c.gameObject.Live && c.name == "Main Camera");
			}
		}
		public Ray ScreenPointToRay (Vector3 position) { return new Ray(); }
	}

	public class AndroidJavaObject {
		public AndroidJavaObject (string className, params object[] args) {}
		public T CallStatic<T> (string methodName, params object[] args) { return default(T); }
	}
	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base(className) {}
	}
}
