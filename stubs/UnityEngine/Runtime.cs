// Stand-in for Unity's runtime services: Time (virtual), Debug (to standard output), PlayerPrefs (a file), Application, Input, Screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        static float s_time, s_unscaled, s_delta = 1f / 30f, s_scale = 1f;
        static int s_frame;
        static float s_levelLoad;
        /// <summary>Virtual seconds per frame.</summary>
        internal static float Step = 1f / 30f;
        internal static void Reset() { s_time = s_unscaled = 0; s_frame = 0; s_levelLoad = 0; }
        /// <summary>
        /// Each frame advances by the fixed virtual Step, scaled by timeScale. Unity instead
        /// measures real elapsed time and caps deltaTime at maximumDeltaTime, which is never
        /// applied here.
        /// </summary>
        internal static void Advance()
        {
            s_frame++;
            s_delta = Step * s_scale;
            s_time += s_delta;
            s_unscaled += Step;
        }
        internal static void LevelLoaded() { s_levelLoad = s_time; }
        public static float time { get { return s_time; } }
        public static float deltaTime { get { return s_delta; } }
        /// <summary>
        /// No smoothing in this stub: it equals deltaTime, while Unity averages recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return s_delta; } }
        public static float unscaledDeltaTime { get { return Step; } }
        public static float unscaledTime { get { return s_unscaled; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>
        /// Returns the frame time rather than stepping by fixedDeltaTime as Unity does.
        /// </summary>
        public static float fixedTime { get { return s_time; } }
        public static float fixedUnscaledDeltaTime { get { return Step; } }
        public static float timeScale { get { return s_scale; } set { s_scale = Math.Max(0, value); } }
        /// <summary>
        /// Virtual unscaled seconds here, not wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return s_unscaled; } }
        public static float timeSinceLevelLoad { get { return s_time - s_levelLoad; } }
        public static int frameCount { get { return s_frame; } }
        public static float maximumDeltaTime { get; set; } = 0.333f;
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        /// <summary>Every line logged, for the player and for tests.</summary>
        internal static event Action<LogType, string> Logged;
        public static bool isDebugBuild { get { return true; } }
        public static ILogger unityLogger { get; } = new Logger();
        /// <summary>
        /// Lines go to standard output and to Logged. The context arguments of the overloads below
        /// are ignored, where Unity uses them to highlight the object in the Editor.
        /// </summary>
        static void Write(LogType t, string s)
        {
            string prefix = t == LogType.Log ? "" : "[" + t + "] ";
            lock (typeof(Debug)) Console.Out.WriteLine(prefix + s);
            Logged?.Invoke(t, s);
        }
        static string S(object o) { return o == null ? "Null" : Convert.ToString(o, CultureInfo.InvariantCulture); }
        public static void Log(object message) { Write(LogType.Log, S(message)); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, S(message)); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogError(object message) { Write(LogType.Error, S(message)); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogException(Exception e) { Write(LogType.Exception, e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
        public static void LogException(Exception e, Object context) { LogException(e); }
        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, S(message)); }
        /// <summary>
        /// The draw and break calls do nothing here; in Unity they draw in the Scene view or pause
        /// the Editor.
        /// </summary>
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c, float d) { }
        public static void DrawRay(Vector3 a, Vector3 d) { }
        public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
        public static void DrawRay(Vector3 a, Vector3 d, Color c, float t) { }
        public static void Break() { }
    }
    public interface ILogger { bool logEnabled { get; set; } void Log(object message); }
    class Logger : ILogger { public bool logEnabled { get; set; } = true; public void Log(object m) { if (logEnabled) Debug.Log(m); } }

    /// <summary>Kept in a file under the data folder, written through on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_values;
        static string FilePath { get { return Path.Combine(Application.DataFolder, "PlayerPrefs.txt"); } }
        internal static void Unload() { s_values = null; }
        static Dictionary<string, object> Values
        {
            get
            {
                if (s_values != null) return s_values;
                s_values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath, Encoding.UTF8))
                    {
                        var p = line.Split('\t');
                        if (p.Length < 3) continue;
                        string key = Unescape(p[1]), val = Unescape(p[2]);
                        if (p[0] == "i") s_values[key] = int.Parse(val, CultureInfo.InvariantCulture);
                        else if (p[0] == "f") s_values[key] = float.Parse(val, CultureInfo.InvariantCulture);
                        else s_values[key] = val;
                    }
                return s_values;
            }
        }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            var lines = Values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Escape(kv.Key) + "\t"
                + Escape(Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
            File.WriteAllLines(FilePath, lines, Encoding.UTF8);
        }
        /// <summary>
        /// Each set rewrites the whole file, unlike Unity, which writes PlayerPrefs to disk on Save
        /// or on quit.
        /// </summary>
        static void Set(string key, object v) { Values[key] = v; Save(); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0); }
        public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }

    public static class Application
    {
        static string s_root, s_data;
        /// <summary>The project root (the folder holding src/), found upward from the working folder or the program's folder.</summary>
        internal static string ProjectRoot
        {
            get
            {
                if (s_root != null) return s_root;
                foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                    for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                        if (Directory.Exists(Path.Combine(d.FullName, "src", "Resources")) || File.Exists(Path.Combine(d.FullName, "Game.csproj")))
                            return s_root = d.FullName;
                return s_root = Directory.GetCurrentDirectory();
            }
            set { s_root = value; }
        }
        /// <summary>The player's data folder (PlayerPrefs, persistent files); set by the player's command line or a test.</summary>
        internal static string DataFolder
        {
            get { return s_data ?? (s_data = Path.Combine(ProjectRoot, ".playerdata")); }
            set { s_data = value; PlayerPrefs.Unload(); }
        }
        internal static bool QuitRequested;
        public static string dataPath { get { return Path.Combine(ProjectRoot, "src"); } }
        public static string persistentDataPath { get { var p = Path.Combine(DataFolder, "persistent"); Directory.CreateDirectory(p); return p; } }
        public static string temporaryCachePath { get { var p = Path.Combine(DataFolder, "cache"); Directory.CreateDirectory(p); return p; } }
        public static string streamingAssetsPath { get { return Path.Combine(ProjectRoot, "src", "StreamingAssets"); } }
        /// <summary>
        /// These values are fixed: never the Editor, always a mobile Android player.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return true; } }
        public static bool isFocused { get { return true; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string version { get { return "1.0"; } }
        public static string unityVersion { get { return "2018.4.0f1"; } }
        public static string identifier { get { return "com.standin.game"; } }
        public static string productName { get { return "Game"; } }
        public static string companyName { get { return "Game"; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static int targetFrameRate { get; set; } = 30;
        public static bool runInBackground { get; set; }
        /// <summary>
        /// Only sets QuitRequested, whereas Unity closes the application.
        /// </summary>
        public static void Quit() { QuitRequested = true; }
        /// <summary>
        /// Logs the URL instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("[Application] OpenURL " + url); }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return "standin-device-0001"; } }
        public static string deviceModel { get { return "StandIn"; } }
        public static string deviceName { get { return "StandIn"; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static int systemMemorySize { get { return 4096; } }
        public static int graphicsMemorySize { get { return 1024; } }
        public static bool supportsVibration { get { return true; } }
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }
    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
        public static float dpi { get { return 160f; } }
        public static int sleepTimeout { get; set; }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool fullScreen { get; set; } = true;
        /// <summary>
        /// The fullscreen argument is ignored, while Unity applies it to fullScreen.
        /// </summary>
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; }
    }

    public static class Handheld
    {
        public static void Vibrate() { Debug.Log("[Handheld] Vibrate"); }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    /// <summary>Touch and mouse state, set by the player for the frame it runs in.</summary>
    public static class Input
    {
        static readonly List<Touch> s_touches = new List<Touch>();
        static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>(), s_held = new HashSet<KeyCode>();
        static readonly HashSet<string> s_buttons = new HashSet<string>();
        static bool s_mouseHeld, s_mouseDown, s_mouseUp;
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool touchSupported { get { return true; } }
        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get { return s_touches.Count; } }
        public static Touch[] touches { get { return s_touches.ToArray(); } }
        public static Touch GetTouch(int i) { return s_touches[i]; }
        /// <summary>
        /// Only button 0 is tracked; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int b) { return b == 0 && s_mouseHeld; }
        public static bool GetMouseButtonDown(int b) { return b == 0 && s_mouseDown; }
        public static bool GetMouseButtonUp(int b) { return b == 0 && s_mouseUp; }
        public static bool GetKeyDown(KeyCode k) { return s_down.Contains(k); }
        public static bool GetKey(KeyCode k) { return s_held.Contains(k); }
        /// <summary>
        /// Key-up, string-key, button-up and axis queries always report nothing here, unlike Unity,
        /// which reads real input.
        /// </summary>
        public static bool GetKeyUp(KeyCode k) { return false; }
        public static bool GetKeyDown(string k) { return false; }
        public static bool GetButtonDown(string name) { return s_buttons.Contains(name); }
        /// <summary>
        /// Reads the same set as GetButtonDown, which EndFrame clears. A button therefore counts as
        /// held only on the frame it is pressed, whereas Unity reports it for as long as it is
        /// down.
        /// </summary>
        public static bool GetButton(string name) { return s_buttons.Contains(name); }
        public static bool GetButtonUp(string name) { return false; }
        public static float GetAxis(string name) { return 0; }
        public static float GetAxisRaw(string name) { return 0; }
        public static bool anyKey { get { return s_held.Count > 0 || s_mouseHeld; } }
        public static bool anyKeyDown { get { return s_down.Count > 0 || s_mouseDown; } }

        /// <summary>A finger (and the mouse) at a screen point for the coming frame.</summary>
        internal static void SetPointer(Vector2 p, TouchPhase phase)
        {
            s_touches.Clear();
            // There is a single finger with id 0, no deltaPosition and tapCount fixed at 1.
            s_touches.Add(new Touch { fingerId = 0, position = p, rawPosition = p, phase = phase, tapCount = 1, deltaTime = Time.deltaTime });
            mousePosition = new Vector3(p.x, p.y, 0);
            s_mouseDown = phase == TouchPhase.Began;
            s_mouseUp = phase == TouchPhase.Ended;
            s_mouseHeld = phase != TouchPhase.Ended && phase != TouchPhase.Canceled;
        }
        internal static void PressKey(KeyCode k) { s_down.Add(k); }
        internal static void PressButton(string name) { s_buttons.Add(name); }
        internal static void EndFrame()
        {
            s_down.Clear(); s_buttons.Clear();
            if (s_touches.Count > 0 && (s_touches[0].phase == TouchPhase.Ended || s_touches[0].phase == TouchPhase.Canceled)) s_touches.Clear();
            s_mouseDown = s_mouseUp = false;
        }
    }

    public struct LayerMask
    {
        int m_Mask;
        public int value { get { return m_Mask; } set { m_Mask = value; } }
        /// <summary>
        /// A fixed layer table; Unity takes layer names from the project's settings.
        /// </summary>
        static readonly string[] s_names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Player" };
        public static string LayerToName(int layer) { return layer >= 0 && layer < s_names.Length ? s_names[layer] : ""; }
        public static int NameToLayer(string name) { return Array.IndexOf(s_names, name); }
        public static int GetMask(params string[] names)
        {
            int m = 0;
            foreach (var n in names) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
        public static implicit operator int(LayerMask m) { return m.m_Mask; }
        public static implicit operator LayerMask(int i) { return new LayerMask { m_Mask = i }; }
    }
}
