// Stand-in for the Unity engine: Time, Input, Screen, Physics, PlayerPrefs, Application, Debug, Resources, WWW, GUI
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {
	public static class Time {
		public static float timeScale { get; set; } = 1;
		/// <summary>
		/// This is a fixed step of timeScale/30 seconds (1/30 at scale 1), unlike Unity, which
		/// measures the real time of the last frame.
		/// </summary>
		public static float deltaTime { get { return timeScale / 30f; } }
		public static float time { get { return (float)Host.time; } }
	}

	public enum KeyCode {
		Escape = 27, R = 114
	}

	public struct Touch {
		public Vector2 position { get; set; }
	}

	public static class Input {
		public static bool GetKeyDown (KeyCode key) { return Host.keys.Contains(key); }
		public static bool GetMouseButtonDown (int button) { return button == 0 && Host.tapped != null; }
		/// <summary>
		/// This is true only on the tap's frame, unlike Unity, where GetMouseButton stays true for
		/// as long as the button is held.
		/// </summary>
		public static bool GetMouseButton (int button) { return GetMouseButtonDown(button); }
		/// <summary>
		/// This is always the screen centre (480, 320), unlike Unity, which reports the pointer's
		/// real position; touchCount below is likewise always 0.
		/// </summary>
		public static Vector3 mousePosition { get { return new Vector3(Screen.width / 2, Screen.height / 2, 0); } }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch (int index) { throw new ArgumentException("Index out of bounds."); }
	}

	public static class Screen {
		/// <summary>
		/// The size is fixed here, unlike Unity, which reports the real window or display size.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}

	public static class Physics {
		public const int DefaultRaycastLayers = -5;
		// a tap hits the tapped object's collider, during the tap's frame only
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
			// The ray, distance and scene geometry are ignored here, unlike Unity, which casts the
			// ray against colliders.
			hitInfo = new RaycastHit();
			var g = Host.tapped;
			if (g == null || !g.activeInHierarchy) return false;
			var c = (Collider)g.GetComponentInChildren(typeof(Collider));
			if (c == null || (layerMask & 1 << c.gameObject.layer) == 0) return false;
			hitInfo.collider = c;
			hitInfo.point = c.transform.position;
			return true;
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, object> prefs;
		static string loadedFrom;
		static Dictionary<string, object> P { get { if (prefs == null || loadedFrom != Host.PlayerPrefsPath) Load(); return prefs; } }
		internal static void Load () {
			prefs = new Dictionary<string, object>();
			loadedFrom = Host.PlayerPrefsPath;
			if (!File.Exists(loadedFrom)) return;
			foreach (var line in File.ReadAllLines(loadedFrom)) {
				var f = line.Split('\t');
				if (f.Length != 3) continue;
				string k = Unescape(f[1]), v = Unescape(f[2]);
				prefs[k] = f[0] == "i" ? int.Parse(v) : f[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
			}
		}
		public static void Save () {
			File.WriteAllLines(Host.PlayerPrefsPath, P.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Escape(p.Key) + "\t"
				+ Escape(p.Value is float ? ((float)p.Value).ToString("R", CultureInfo.InvariantCulture) : p.Value.ToString())));
		}
		static string Escape (string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape (string s) {
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) { c = s[++i]; c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c; }
				b.Append(c);
			}
			return b.ToString();
		}
		static T Get<T> (string key, T defaultValue) { object v; return P.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }
		public static int GetInt (string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat (string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString (string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt (string key, int value) { P[key] = value; }
		public static void SetFloat (string key, float value) { P[key] = value; }
		public static void SetString (string key, string value) { P[key] = value; }
		public static bool HasKey (string key) { return P.ContainsKey(key); }
		public static void DeleteAll () { P.Clear(); }
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum SystemLanguage { English = 10 }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork = 2 }

	public static class Application {
		public static RuntimePlatform platform { get { return Host.Platform; } }
		public static bool isEditor { get { return platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor; } }
		/// <summary>
		/// Both values are fixed here, unlike Unity, which reads them from the device.
		/// </summary>
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		/// <summary>
		/// The URL is only logged, unlike Unity, which opens it in the system browser.
		/// </summary>
		public static void OpenURL (string url) { Debug.Log("OpenURL: " + url); }
		public static void Quit () { Host.QuitRequested = true; }
	}

	public static class Debug {
		static void Write (string prefix, object message) {
			string line = prefix + (message == null ? "Null" : message.ToString());
			Console.WriteLine(line);
			Host.Log.Add(line);
		}
		public static void Log (object message) { Write("", message); }
		public static void LogWarning (object message) { Write("Warning: ", message); }
		public static void LogError (object message) { Write("Error: ", message); }
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	public static class Resources {
		public static Object Load (string path) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path), dir = Path.GetDirectoryName(file);
			if (!Directory.Exists(dir)) return null;
			foreach (var f in Directory.GetFiles(dir, Path.GetFileName(file) + ".*")) {
				string ext = Path.GetExtension(f).ToLowerInvariant();
				Object o = null;
				if (ext == ".txt") o = new TextAsset { text = File.ReadAllText(f) };
				else if (ext == ".png" || ext == ".jpg" || ext == ".jpeg") { var t = new Texture2D(2, 2); t.LoadImage(File.ReadAllBytes(f)); o = t; }
				if (o != null) { o.name = Path.GetFileNameWithoutExtension(f); return o; }
			}
			return null;
		}
	}

	public sealed class WWW {
		static readonly HttpClient client = new HttpClient();
		byte[] data;
		Task task;
		public string error { get; private set; }
		public WWW (string url) {
			if (url.StartsWith("http://") || url.StartsWith("https://"))
				task = Task.Run(async () => { try { data = await client.GetByteArrayAsync(url); } catch (Exception e) { error = e.Message; } });
			else try { data = File.ReadAllBytes(new Uri(url).LocalPath); } catch (Exception e) { error = e.Message; }
		}
		public bool isDone { get { return task == null || task.IsCompleted; } }
		public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(data ?? new byte[0]); return t; } }
	}

	public enum TextAnchor { MiddleCenter = 4 }
	public class GUIStyle {
		public TextAnchor alignment { get; set; }
	}
	public sealed class GUISkin : Object {
		Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();
		public GUIStyle GetStyle (string styleName) {
			GUIStyle s;
			return styles.TryGetValue(styleName, out s) ? s : styles[styleName] = new GUIStyle();
		}
	}
	public static class GUI {
		public static GUISkin skin = new GUISkin();
		/// <summary>
		/// The label is only recorded in Host and nothing is drawn, unlike Unity, which draws it on
		/// screen.
		/// </summary>
		public static void Label (Rect position, string text, GUIStyle style) { Host.LastGUILabel = text; }
	}
}
