// Stand-in for Unity's application services: Debug, Application, Screen, Input, PlayerPrefs, Physics, Android calls, and the enums they use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>Where log lines go (default Console.Error); null silences them.</summary>
		public static TextWriter Writer { get; set; } = Console.Error;
		/// <summary>
		/// Always true here, whereas Unity returns true only in the Editor and in builds made with
		/// the Development Build option.
		/// </summary>
		public static bool isDebugBuild => true;
		static void Write(string kind, object message) { var w = Writer; if (w != null) lock (w) w.WriteLine(kind + (message ?? "Null")); }
		public static void Log(object message) => Write("", message);
		public static void Log(object message, Object context) => Write("", message);
		public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));
		public static void LogWarning(object message) => Write("[warning] ", message);
		public static void LogWarning(object message, Object context) => Write("[warning] ", message);
		public static void LogWarningFormat(string format, params object[] args) => Write("[warning] ", string.Format(format, args));
		public static void LogError(object message) => Write("[error] ", message);
		public static void LogError(object message, Object context) => Write("[error] ", message);
		public static void LogErrorFormat(string format, params object[] args) => Write("[error] ", string.Format(format, args));
		public static void LogException(Exception exception) => Write("[exception] ", exception);
		public static void LogException(Exception exception, Object context) => Write("[exception] ", exception);
		public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
		public static void Assert(bool condition, object message) { if (!condition) LogError(message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
		/// <summary>
		/// Does nothing here, whereas Unity pauses the Editor when it reaches this call.
		/// </summary>
		public static void Break() { }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { Chinese = 6, English = 10, French = 14, German = 15, Japanese = 22, Korean = 23, Russian = 30, Spanish = 34, Unknown = 42 }

	public static class Application
	{
		public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);
		static string dataRoot;
		/// <summary>Folder holding persistentDataPath, temporaryCachePath and dataPath: $UNITY_DATA_PATH, else LocalApplicationData/billiards.</summary>
		public static string DataRoot
		{
			get
			{
				if (dataRoot == null)
				{
					var env = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
					var local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify);
					dataRoot = !string.IsNullOrEmpty(env) ? env : Path.Combine(string.IsNullOrEmpty(local) ? Path.GetTempPath() : local, "billiards");
				}
				return dataRoot;
			}
			set { dataRoot = value; PlayerPrefs.Unload(); }
		}
		static string Dir(string sub) { var d = Path.Combine(DataRoot, sub); Directory.CreateDirectory(d); return d; }
		public static string persistentDataPath => Dir("files");
		public static string temporaryCachePath => Dir("cache");
		public static string dataPath => Dir("data");
		public static string streamingAssetsPath => Dir("streaming");
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static bool isPlaying => true;
		public static bool isEditor => false;
		public static bool isMobilePlatform => true;
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;
		public static string bundleIdentifier => identifier;
		public static string identifier { get; set; } = "com.lannodex.billiardsgod";
		public static string version { get; set; } = "1.0";
		public static string unityVersion => "5.6.0f3";
		public static string productName { get; set; } = "Billiards";
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Korean;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel => 0;
		public static bool isLoadingLevel => Engine.pendingLevel != null;
		/// <summary>Set by Quit(): the host reads it (the process is not ended).</summary>
		public static bool HostQuitRequested { get; internal set; }
		/// <summary>URLs passed to OpenURL, in order (nothing is opened).</summary>
		public static readonly List<string> OpenedUrls = new List<string>();
		public static void LoadLevel(string name) => Engine.LoadLevel(name);
		public static AsyncOperation LoadLevelAsync(string name) { Engine.LoadLevel(name); return new AsyncOperation(); }
		public static void Quit() { HostQuitRequested = true; PlayerPrefs.Save(); Debug.Log("Application.Quit"); }
		public static void OpenURL(string url) { OpenedUrls.Add(url); Debug.Log("Application.OpenURL " + url); }
		/// <summary>
		/// Always returns false and never calls the callback, whereas Unity, on a platform that
		/// supports advertising identifiers, returns true and reports the identifier through the
		/// callback.
		/// </summary>
		public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod) => false;
	}

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, Landscape = 3, LandscapeRight = 4, AutoRotation = 5 }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }
	public struct Resolution { public int width, height, refreshRate; }

	public static class Screen
	{
		public static int width { get; set; } = 1024;
		public static int height { get; set; } = 768;
		public static float dpi { get; set; } = 160f;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool fullScreen { get; set; } = true;
		public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
		/// <summary>
		/// Width, height and fullScreen change as soon as this is called, whereas Unity applies a
		/// resolution change only at the end of the current frame.
		/// </summary>
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2
	}
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch { public int fingerId { get; set; } public Vector2 position { get; set; } public Vector2 deltaPosition { get; set; } public TouchPhase phase { get; set; } public int tapCount { get; set; } }

	public static class Input
	{
		// A key pressed by the host is down (and held) for one frame and up the frame after.
		static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static void Press(KeyCode k) { lock (queued) queued.Add(k); }
		internal static void BeginFrame() { up.Clear(); up.UnionWith(down); down.Clear(); lock (queued) { down.UnionWith(queued); queued.Clear(); } }
		internal static void Reset() { down.Clear(); up.Clear(); lock (queued) queued.Clear(); }
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static bool GetKey(KeyCode key) => down.Contains(key);
		/// <summary>
		/// A name that is not a KeyCode member only gives false here, whereas Unity throws an
		/// ArgumentException for an unknown key name. Names are also matched against the enum
		/// member names, ignoring case, and not against Unity's own key names such as "left shift".
		/// </summary>
		public static bool GetKeyDown(string name) => Enum.TryParse(name, true, out KeyCode k) && GetKeyDown(k);
		public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonUp(int button) => up.Contains(KeyCode.Mouse0 + button);
		public static bool GetMouseButton(int button) => down.Contains(KeyCode.Mouse0 + button);
		/// <summary>
		/// Both return fixed values and ignore the name, whereas Unity reads the named button or
		/// axis from the Input Manager and throws for a name that is not defined there.
		/// </summary>
		public static bool GetButtonDown(string name) => false;
		public static float GetAxis(string name) => 0f;
		public static Vector3 mousePosition { get; set; }
		public static bool anyKeyDown => down.Count > 0;
		public static bool multiTouchEnabled { get; set; } = true;
		public static int touchCount => 0;
		/// <summary>
		/// Returns an empty Touch for any index, whereas Unity throws for an index outside 0 to
		/// touchCount - 1.
		/// </summary>
		public static Touch GetTouch(int index) => new Touch();
		public static Touch[] touches => new Touch[0];
		public static DeviceOrientation deviceOrientation { get; set; } = DeviceOrientation.LandscapeLeft;
		public static Vector3 acceleration { get; set; }
	}

	/// <summary>PlayerPrefs kept in persistentDataPath/playerprefs.json: read on first use, written by Save (and Quit).</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string[]> prefs;
		static readonly object gate = new object();
		static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");
		internal static void Unload() { lock (gate) prefs = null; }
		static Dictionary<string, string[]> P
		{
			get
			{
				if (prefs == null)
				{
					try { prefs = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath)) : null; }
					catch (Exception e) { Debug.LogWarning("PlayerPrefs: unreadable file: " + e.Message); }
					if (prefs == null) prefs = new Dictionary<string, string[]>();
				}
				return prefs;
			}
		}
		static void Set(string key, string type, string value) { lock (gate) P[key] = new[] { type, value }; }
		static string Get(string key, string type) { lock (gate) return P.TryGetValue(key, out var v) && v.Length == 2 && v[0] == type ? v[1] : null; }
		static readonly IFormatProvider Inv = System.Globalization.CultureInfo.InvariantCulture;
		public static void SetInt(string key, int value) => Set(key, "int", value.ToString(Inv));
		public static void SetFloat(string key, float value) => Set(key, "float", value.ToString("R", Inv));
		public static void SetString(string key, string value) => Set(key, "string", value ?? "");
		public static int GetInt(string key, int defaultValue = 0) { var s = Get(key, "int"); return s != null ? int.Parse(s, Inv) : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { var s = Get(key, "float"); return s != null ? float.Parse(s, Inv) : defaultValue; }
		public static string GetString(string key, string defaultValue = "") => Get(key, "string") ?? defaultValue;
		public static bool HasKey(string key) { lock (gate) return P.ContainsKey(key); }
		public static void DeleteKey(string key) { lock (gate) P.Remove(key); }
		public static void DeleteAll() { lock (gate) P.Clear(); }
		public static void Save()
		{
			lock (gate)
			{
				if (prefs == null) return;
				File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs, new JsonSerializerOptions { WriteIndented = true }));
			}
		}
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
		public static float bounceThreshold { get; set; } = 2f;
		public static float sleepThreshold { get; set; } = 0.005f;
		public static float defaultContactOffset { get; set; } = 0.01f;
		public static int defaultSolverIterations { get; set; } = 6;
		public const int DefaultRaycastLayers = -5, AllLayers = -1;
		// No physics world in the stand-in: a sphere cast hits the shown sphere colliders (the balls) and unrotated box colliders
		// (the cushions), passing by one it starts in as Unity does; other casts hit nothing.
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			Vector3 o = ray.origin, d = ray.direction;
			foreach (var c in Object.FindObjectsOfType<SphereCollider>())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 p = c.transform.TransformPoint(c.center), s = c.transform.lossyScale, m = o - p;
				float r = radius + c.radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
				float b = Vector3.Dot(m, d), q = Vector3.Dot(m, m) - r * r, disc = b * b - q;
				if (q <= 0 || b >= 0 || disc < 0) continue;
				float t = -b - Mathf.Sqrt(disc);
				if (t > maxDistance || (hitInfo.collider != null && t >= hitInfo.distance)) continue;
				Vector3 n = (o + d * t - p).normalized;
				hitInfo = new RaycastHit { point = p + n * (r - radius), normal = n, distance = t, collider = c };
			}
			// a box: the ray into the box grown by the radius, through the face of the axis it enters last
			foreach (var c in Object.FindObjectsOfType<BoxCollider>())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 m = o - c.transform.TransformPoint(c.center), h = Vector3.Scale(c.size, c.transform.lossyScale) * 0.5f;
				float t = float.NegativeInfinity, t1 = float.PositiveInfinity;
				int k = 0;
				for (int i = 0; i < 3; i++)
				{
					float e = Mathf.Abs(h[i]) + radius;
					if (d[i] == 0) { if (Mathf.Abs(m[i]) >= e) t1 = -1; continue; }
					float a = (-e - m[i]) / d[i], b = (e - m[i]) / d[i];
					if (Mathf.Min(a, b) > t) { t = Mathf.Min(a, b); k = i; }
					t1 = Mathf.Min(t1, Mathf.Max(a, b));
				}
				if (t <= 0 || t > t1 || t > maxDistance || (hitInfo.collider != null && t >= hitInfo.distance)) continue;
				Vector3 n = Vector3.zero;
				n[k] = -Mathf.Sign(d[k]);
				hitInfo = new RaycastHit { point = o + d * t - n * radius, normal = n, distance = t, collider = c };
			}
			return hitInfo.collider != null;
		}
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance) => SphereCast(ray, radius, out hitInfo, maxDistance, DefaultRaycastLayers);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -5) { hitInfo = default(RaycastHit); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = -5) => false;
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = -5) => new RaycastHit[0];
	}

	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { ClassName = className; }
		public string ClassName { get; }
		// No Java side: calls do nothing and return defaults (billing answers, AndroidBilling); a Java object asked for (e.g. currentActivity) is such an object.
		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) => Default<T>(methodName);
		public void CallStatic(string methodName, params object[] args) => AndroidBilling.CallStatic(methodName, args);
		public T CallStatic<T>(string methodName, params object[] args) => Default<T>(methodName);
		public T Get<T>(string fieldName) => Default<T>(fieldName);
		public T GetStatic<T>(string fieldName) => Default<T>(fieldName);
		static T Default<T>(string name) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name) : default(T);
		public void Set<T>(string fieldName, T val) { }
		public void SetStatic<T>(string fieldName, T val) { }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
	public class AndroidJavaProxy { public AndroidJavaProxy(string javaInterface) { } }

	public static class Handheld
	{
		public static int VibrateCount { get; private set; }
		/// <summary>
		/// Only counts the calls here, whereas Unity vibrates the device.
		/// </summary>
		public static void Vibrate() => VibrateCount++;
		public static void SetActivityIndicatorStyle(int style) { }
		public static void StartActivityIndicator() { }
		public static void StopActivityIndicator() { }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get; set; } = "00000000-0000-0000-0000-000000000000";
		public static string deviceModel { get; set; } = "Stand-in Device";
		public static string deviceName { get; set; } = "stand-in";
		public static string operatingSystem { get; set; } = "Android OS 7.0 / API-24";
		public static int systemMemorySize { get; set; } = 4096;
		public static int graphicsMemorySize { get; set; } = 1024;
		public static int processorCount => Environment.ProcessorCount;
	}
}
