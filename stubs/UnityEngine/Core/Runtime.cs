// Stand-in for Unity's runtime services (no Unity here): Time, Debug, PlayerPrefs (kept in a file), Application,
// Screen, SystemInfo, Resources, Input, Cursor, inspector attributes, SceneManager.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup => unscaledTime;
        public static float timeSinceLevelLoad => time - levelLoadTime;
        static float levelLoadTime;
        static float frameDelta;
        internal static bool inFixed;
        public static float deltaTime => inFixed ? fixedDeltaTime : frameDelta * scale;
        public static float unscaledDeltaTime => frameDelta;
        /// <summary>
        /// smoothDeltaTime is simply deltaTime here, while Unity gives a smoothed value.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime => time;
        /// <summary>
        /// maximumDeltaTime is stored, but BeginFrame never clamps by it, so deltaTime can exceed
        /// it; Unity caps deltaTime at this value.
        /// </summary>
        public static float maximumDeltaTime { get; set; } = 0.3333f;
        public static int frameCount { get; private set; }
        public static float timeScale { get => scale; set { if (value < 0f) throw new ArgumentException("Time.timeScale is out of range."); scale = value; } }
        internal static void BeginFrame(float dt) { frameDelta = dt; frameCount++; time += dt * scale; unscaledTime += dt; }
        internal static void ResetClock() { time = unscaledTime = levelLoadTime = frameDelta = 0f; frameCount = 0; scale = 1f; fixedDeltaTime = 0.02f; }
        internal static void OnSceneLoaded() { levelLoadTime = time; }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        /// <summary>When false, Debug.Log lines are not printed (warnings and errors still are).</summary>
        public static bool ShowLogs = Environment.GetEnvironmentVariable("UNITY_STUB_LOGS") == "1";
        public static bool isDebugBuild => false;
        public static void Log(object m) { if (ShowLogs) Host.Out.WriteLine("[log] " + m); }
        public static void Log(object m, Object context) => Log(m);
        public static void LogFormat(string f, params object[] a) => Log(string.Format(f, a));
        /// <summary>
        /// Warnings print only when ShowLogs is set, as plain logs do; Unity logs warnings always.
        /// </summary>
        public static void LogWarning(object m) { if (ShowLogs) Host.Out.WriteLine("[warning] " + m); }
        public static void LogWarning(object m, Object context) => LogWarning(m);
        public static void LogError(object m) => Host.Out.WriteLine("[error] " + m);
        public static void LogError(object m, Object context) => LogError(m);
        /// <summary>
        /// Only the message is printed, with no exception type or stack trace as Unity gives.
        /// </summary>
        public static void LogException(Exception e) => Host.Out.WriteLine("[exception] " + e.Message);
        /// <summary>
        /// DrawLine, DrawRay and Break do nothing; Unity draws lines in the Scene view and Break
        /// pauses the Editor.
        /// </summary>
        public static void DrawLine(Vector3 a, Vector3 b, Color c = default, float d = 0f, bool depth = true) { }
        public static void DrawRay(Vector3 a, Vector3 dir, Color c = default, float d = 0f, bool depth = true) { }
        public static void Break() { }
    }

    /// <summary>Kept in a text file (key, type, value a line), so a second start sees what the first saved.
    /// The file is named by the environment variable PLAYERPREFS_FILE, else "playerprefs.txt" in the working folder.</summary>
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, object> values;
        public static string FilePath
        {
            get => file ?? (file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.GetFullPath("playerprefs.txt"));
            set { file = value; values = null; }
        }
        static Dictionary<string, object> V { get { if (values == null) Load(); return values; } }
        internal static void Reload() { values = null; }
        static void Load()
        {
            values = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            foreach (var line in File.ReadAllLines(FilePath))
            {
                var p = line.Split('\t');
                if (p.Length < 3) continue;
                string k = Unescape(p[0]), v = Unescape(p[2]);
                values[k] = p[1] == "int" ? int.Parse(v, CultureInfo.InvariantCulture) : p[1] == "float" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
            }
        }
        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in V)
            {
                string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
                string val = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(Escape(kv.Key)).Append('\t').Append(type).Append('\t').Append(Escape(val)).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString());
        }
        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
        static string Unescape(string s) => s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");
        /// <summary>
        /// Every setter, as well as DeleteKey and DeleteAll, rewrites the whole file at once, while
        /// Unity keeps changes in memory until Save or quit.
        /// </summary>
        static void Set(string k, object v) { V[k] = v; Save(); }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key, int def = 0) => V.TryGetValue(key, out var v) && v is int i ? i : def;
        public static float GetFloat(string key, float def = 0f) => V.TryGetValue(key, out var v) && v is float f ? f : def;
        public static string GetString(string key, string def = "") => V.TryGetValue(key, out var v) && v is string s ? s : def;
        public static bool HasKey(string key) => V.ContainsKey(key);
        public static void DeleteKey(string key) { if (V.Remove(key)) Save(); }
        public static void DeleteAll() { V.Clear(); Save(); }
        public static IEnumerable<KeyValuePair<string, object>> All => V.ToArray();
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum SystemLanguage { English = 10, Unknown = 43 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static string version => "1.0";
        public static string identifier => "com.game.city";
        public static string productName => "City";
        public static string persistentDataPath => Path.GetDirectoryName(PlayerPrefs.FilePath);
        public static string dataPath => persistentDataPath;
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static NetworkReachability internetReachability => NetworkReachability.NotReachable;
        public static int loadedLevel => Host.ActiveScene;
        public static string loadedLevelName => Host.SceneName(Host.ActiveScene);
        public static void LoadLevel(int index) => SceneManager.LoadScene(index);
        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
        public static void OpenURL(string url) => Host.Out.WriteLine("[open url] " + url);
        public static void Quit() { Host.Out.WriteLine("[application quit]"); Host.QuitRequested = true; }
        /// <summary>
        /// Nothing here raises this event, not even Debug.Log; Unity raises it for each log
        /// message.
        /// </summary>
        public static event Action<string, string, LogType> logMessageReceived;
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
        public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
    }
    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        public static int width { get; private set; } = 2340;
        public static int height { get; private set; } = 1080;
        public static float dpi => 400f;
        public static bool fullScreen { get; set; } = true;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
        /// <summary>
        /// Only the current resolution is listed, with a fixed 60 Hz refresh rate.
        /// </summary>
        public static Resolution[] resolutions => new[] { currentResolution };
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; Host.Out.WriteLine("[screen " + w + "x" + h + "]"); }
        public static void SetResolution(int w, int h, bool full, int hz) => SetResolution(w, h, full);
    }

    public enum DeviceType { Unknown, Handheld, Console, Desktop }
    public enum OperatingSystemFamily { Other, MacOSX, Windows, Linux }

    /// <summary>Plain device figures; systemMemorySize is settable, since the game picks camera profiles by RAM.</summary>
    public static class SystemInfo
    {
        public static int systemMemorySize { get; set; } = 4096;
        public static float batteryLevel { get; set; } = 0.8f;
        public static string deviceModel => "Stand-in Phone";
        public static string deviceName => "stand-in";
        public static DeviceType deviceType => DeviceType.Handheld;
        public static string deviceUniqueIdentifier => "stand-in-0001";
        public static int graphicsDeviceID => 1;
        public static string graphicsDeviceName => "Stand-in GPU";
        public static string graphicsDeviceVersion => "OpenGL ES 3.2";
        public static int graphicsMemorySize => 1024;
        public static string operatingSystem => "Android OS 13";
        public static OperatingSystemFamily operatingSystemFamily => OperatingSystemFamily.Linux;
        public static int processorCount => 8;
        public static int processorFrequency => 2400;
        public static string processorType => "ARM64";
        public static bool supportsGyroscope => false;
    }

    /// <summary>Resources.Load answers what the start registered under that path, else null (no asset files here).</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static void Register(string path, Object asset) => assets[path] = asset;
        public static Object Load(string path) => assets.TryGetValue(path, out var a) ? a : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
        public static Object Load(string path, Type t) { var a = Load(path); return a != null && t.IsInstanceOfType(a) ? a : null; }
        /// <summary>
        /// The path is matched as a plain key prefix, so "ui" also takes "uiExtra/x"; Unity loads
        /// what lies in that folder.
        /// </summary>
        public static Object[] LoadAll(string path) => assets.Where(kv => kv.Key.StartsWith(path)).Select(kv => kv.Value).ToArray();
        public static Object[] LoadAll(string path, Type t) => LoadAll(path).Where(t.IsInstanceOfType).ToArray();
        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path).OfType<T>().ToArray();
        /// <summary>
        /// Returns an operation that is already done and frees nothing; Unity unloads assets that
        /// nothing references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation(true);
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
        public int tapCount;
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, LeftShift = 304, LeftControl = 306, Mouse0 = 323, Mouse1
    }

    /// <summary>Keys are pressed by the start's `key K` command: down for one frame, held until released.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> downNext = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> upNext = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static void PressKey(KeyCode k) { downNext.Add(k); held.Add(k); }
        public static void ReleaseKey(KeyCode k) { held.Remove(k); upNext.Add(k); }
        /// <summary>A key pressed and released within the next frame.</summary>
        public static void TapKey(KeyCode k) { downNext.Add(k); upNext.Add(k); }
        public static void SetAxis(string name, float v) => axes[name] = v;
        internal static void Reset() { held.Clear(); downNext.Clear(); down.Clear(); up.Clear(); upNext.Clear(); axes.Clear(); touching = false; }
        // One finger, dragged by the start's `drag X Y` command: it begins on the next frame, then moves by
        // that much each frame until `drag` with no figures lifts it.
        static bool touching, lifting;
        static Touch touch;
        static Vector2 dragPerFrame;
        public static void Drag(Vector2 perFrame)
        {
            if (!touching) { touching = true; touch = new Touch { fingerId = 0, phase = TouchPhase.Began }; }
            else touch.phase = TouchPhase.Moved;
            lifting = false;
            dragPerFrame = perFrame;
        }
        public static void Lift() { if (touching) lifting = true; }
        static void StepTouch()
        {
            if (!touching) return;
            if (touch.phase == TouchPhase.Ended) { touching = false; return; }
            if (lifting) { touch.phase = TouchPhase.Ended; touch.deltaPosition = Vector2.zero; return; }
            if (touch.phase == TouchPhase.Began && touch.tapCount == 0) { touch.tapCount = 1; return; }
            touch.phase = TouchPhase.Moved;
            touch.deltaPosition = dragPerFrame;
            touch.position += dragPerFrame;
        }
        internal static void BeginFrame()
        {
            StepTouch();
            down.Clear(); down.UnionWith(downNext); downNext.Clear();
            up.Clear(); up.UnionWith(upNext); foreach (var k in upNext) held.Remove(k); upNext.Clear();
        }
        public static bool GetKey(KeyCode k) => held.Contains(k) || down.Contains(k);
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static bool GetKeyUp(KeyCode k) => up.Contains(k);
        /// <summary>
        /// Names are parsed as KeyCode enum names, ignoring case, so Unity key names such as "left
        /// shift" give false.
        /// </summary>
        public static bool GetKey(string k) => Enum.TryParse<KeyCode>(k, true, out var c) && GetKey(c);
        public static bool GetKeyDown(string k) => Enum.TryParse<KeyCode>(k, true, out var c) && GetKeyDown(c);
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0f;
        public static float GetAxisRaw(string name) => GetAxis(name);
        /// <summary>
        /// Buttons and mouse buttons always read false and the mouse stays at zero, whatever is
        /// pressed.
        /// </summary>
        public static bool GetButton(string name) => false;
        public static bool GetButtonDown(string name) => false;
        public static bool GetButtonUp(string name) => false;
        public static bool GetMouseButton(int b) => false;
        public static bool GetMouseButtonDown(int b) => false;
        public static bool GetMouseButtonUp(int b) => false;
        public static Vector3 mousePosition => Vector3.zero;
        public static int touchCount => touching ? 1 : 0;
        /// <summary>
        /// The index is ignored, and the single finger's state comes back even when touchCount is
        /// 0.
        /// </summary>
        public static Touch GetTouch(int i) => touch;
        public static Touch[] touches => touching ? new[] { touch } : new Touch[0];
        public static bool anyKey => held.Count > 0;
        public static bool anyKeyDown => down.Count > 0;
        public static bool multiTouchEnabled { get; set; }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }
    public enum CursorLockMode { None, Locked, Confined }

    // ----- inspector attributes: no effect here -----
    public class PropertyAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute() { } public TextAreaAttribute(int min, int max) { } }
    [AttributeUsage(AttributeTargets.Field)] public class MultilineAttribute : PropertyAttribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
    [AttributeUsage(AttributeTargets.Field)] public class MinAttribute : PropertyAttribute { public MinAttribute(float min) { } }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class ContextMenuItemAttribute : PropertyAttribute { public ContextMenuItemAttribute(string name, string function) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type t) { } public RequireComponent(Type t, Type t2) { } }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteAlways : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } public AddComponentMenu(string menu, int order) { } }
    [AttributeUsage(AttributeTargets.Method)] public class ContextMenu : Attribute { public ContextMenu(string name) { } }
    [AttributeUsage(AttributeTargets.Class)] public class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; public int order; }
    [AttributeUsage(AttributeTargets.Class)] public class ImageEffectOpaque : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public class RuntimeInitializeOnLoadMethodAttribute : Attribute { }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// The instance is built by its constructor only; Unity also calls Awake and OnEnable on a
        /// new ScriptableObject.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }
    public class TextAsset : Object { public string text { get; set; } = ""; public byte[] bytes => Encoding.UTF8.GetBytes(text); }
    public class UnityException : Exception { public UnityException() { } public UnityException(string m) : base(m) { } }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        readonly int index;
        internal Scene(int i) { index = i; }
        public int buildIndex => index;
        public string name => Host.SceneName(index);
        /// <summary>
        /// Only the active scene counts as loaded.
        /// </summary>
        public bool isLoaded => index == Host.ActiveScene;
        public bool IsValid() => index >= 0;
    }

    /// <summary>A load runs the builder the start registered for that index (Host.RegisterScene) at the end of the frame.</summary>
    public static class SceneManager
    {
        /// <summary>
        /// Fixed at 1, since only one scene is ever loaded here.
        /// </summary>
        public static int sceneCount => 1;
        public static int sceneCountInBuildSettings => Host.SceneCount;
        public static Scene GetActiveScene() => new Scene(Host.ActiveScene);
        public static void LoadScene(int index) => LoadScene(index, LoadSceneMode.Single);
        /// <summary>
        /// The mode is ignored, so an Additive load replaces the scene, as Single does in Unity.
        /// </summary>
        public static void LoadScene(int index, LoadSceneMode mode) => Host.RequestLoad(index, null);
        public static void LoadScene(string name) => LoadScene(Host.SceneIndex(name));
        public static void LoadScene(string name, LoadSceneMode mode) => LoadScene(Host.SceneIndex(name));
        public static AsyncOperation LoadSceneAsync(int index) { var op = new AsyncOperation(); Host.RequestLoad(index, op); return op; }
        public static AsyncOperation LoadSceneAsync(int index, LoadSceneMode mode) => LoadSceneAsync(index);
        public static AsyncOperation LoadSceneAsync(string name) => LoadSceneAsync(Host.SceneIndex(name));
        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode) => LoadSceneAsync(name);
    }
}
