// Stand-in for UnityEngine's scenes, Application, PlayerPrefs, Time, Input, Debug, Screen and quality/render settings (Unity is not here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal Scene(string name) { this.name = name; }
        public string name { get; }
        public bool IsValid() => !string.IsNullOrEmpty(name);
    }

    /// <summary>Scenes are built by builders the host registers by name. A load asked for during a frame happens at the start of the next one.</summary>
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> sBuilders = new Dictionary<string, Action>();
        static string sActive = "";
        static string sPending;
        static AsyncOperation sPendingOperation;

        /// <summary>Stand-in only: build() creates the scene's objects; the active scene name is set before it runs.</summary>
        public static void RegisterScene(string name, Action build) { sBuilders[name] = build; }

        public static Scene GetActiveScene() => new Scene(sActive);

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        /// <summary>
        /// The mode is ignored here: Additive also destroys the current scene's roots, unlike
        /// Unity, where an additive load keeps the scenes already loaded.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (!Known(sceneName)) return;
            sPending = sceneName;
            sPendingOperation = null;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (!Known(sceneName)) return null;
            sPending = sceneName;
            sPendingOperation = new AsyncOperation();
            return sPendingOperation;
        }

        static bool Known(string sceneName)
        {
            if (sceneName != null && sBuilders.ContainsKey(sceneName)) return true;
            Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been registered (no builder for it)");
            return false;
        }

        internal static void ApplyPending()
        {
            if (sPending == null) return;
            var operation = sPendingOperation;
            if (operation != null && operation.progress < 0.9f) { operation.progress = 0.9f; return; }
            string name = sPending;
            sPending = null;
            sPendingOperation = null;
            Load(name);
            if (operation != null) { operation.progress = 1f; operation.isDone = true; }
        }

        /// <summary>Destroys the previous scene's objects (not DontDestroyOnLoad ones or templates), then builds the new one; its Awake/OnEnable run once it is whole.</summary>
        static void Load(string name)
        {
            var roots = new List<Object>();
            foreach (var go in Engine.Objects)
                if (go.transform.parent == null && !go.dontDestroyOnLoad && go.IsLive) roots.Add(go);
            Engine.DestroyNow(roots);
            sActive = name;
            Engine.Suspend++;
            try { sBuilders[name](); }
            catch (Exception e) { Debug.LogException(e); }
            finally { Engine.Suspend--; }
            Engine.SyncAll();
        }

        internal static void ResetState() { sActive = ""; sPending = null; sPendingOperation = null; }
    }
}

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    /// <summary>A desktop player: never Android, never the editor, always online.</summary>
    public static class Application
    {
        static string sDataPath;

        public static string version => "1.0.0";
        public static string identifier => "com.example.game";
        public static string productName => "Game";
        /// <summary>
        /// Platform and reachability are fixed values here, unlike Unity, which reports the
        /// platform actually running and the device's real network state.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.WindowsPlayer;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool runInBackground { get; set; }

        /// <summary>Default: a folder "PersistentData" under the working directory; created on first use.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = sDataPath ?? Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");
                Directory.CreateDirectory(path);
                return path;
            }
            // Unity's persistentDataPath is read-only. Here it can be set, and setting it drops
            // the cached prefs so they reload from the new folder.
            set { sDataPath = string.IsNullOrEmpty(value) ? null : Path.GetFullPath(value); PlayerPrefs.ClearCache(); }
        }

        /// <summary>
        /// This only prints the address; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("[Application] OpenURL " + url);

        /// <summary>OnApplicationQuit on every live behaviour; the host then stops (PlayerLoop.QuitRequested).</summary>
        public static void Quit()
        {
            Engine.Broadcast("OnApplicationQuit");
            // Unlike Unity's player, the process keeps running after Quit. Only the flag is set,
            // and the host stops on it.
            PlayerLoop.QuitRequested = true;
        }
    }

    /// <summary>Settings kept in prefs.json inside Application.persistentDataPath, so they survive a restart.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "prefs.json";
        static Dictionary<string, object> sCache;

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (sCache == null) Load();
                return sCache;
            }
        }

        static string FilePath => Path.Combine(Application.persistentDataPath, FileName);

        static void Load()
        {
            sCache = new Dictionary<string, object>();
            string path = FilePath;
            if (!File.Exists(path)) return;
            try
            {
                using var doc = JsonDocument.Parse(File.ReadAllText(path));
                foreach (var entry in doc.RootElement.EnumerateObject())
                    foreach (var typed in entry.Value.EnumerateObject())
                        sCache[entry.Name] = typed.Name == "int" ? typed.Value.GetInt32()
                            : typed.Name == "float" ? typed.Value.GetSingle() : (object)typed.Value.GetString();
            }
            catch (Exception e) { Debug.LogError("PlayerPrefs: could not read " + path + ": " + e.Message); }
        }

        public static void Save()
        {
            using var stream = new MemoryStream();
            using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true }))
            {
                w.WriteStartObject();
                foreach (var pair in Prefs)
                {
                    w.WriteStartObject(pair.Key);
                    if (pair.Value is int i) w.WriteNumber("int", i);
                    else if (pair.Value is float f && float.IsFinite(f)) w.WriteNumber("float", f);
                    else if (pair.Value is float) w.WriteNumber("float", 0f);
                    else w.WriteString("string", (string)pair.Value);
                    w.WriteEndObject();
                }
                w.WriteEndObject();
            }
            File.WriteAllText(FilePath, Encoding.UTF8.GetString(stream.ToArray()));
        }

        /// <summary>
        /// Every Set rewrites the whole file at once, unlike Unity, which keeps changes in memory
        /// until Save or quit.
        /// </summary>
        static void Set(string key, object value) { Prefs[key] = value; Save(); }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void DeleteKey(string key) { if (Prefs.Remove(key)) Save(); }
        public static void DeleteAll() { Prefs.Clear(); Save(); }

        internal static void ClearCache() { sCache = null; }
    }

    /// <summary>Time moves by PlayerLoop.FrameTime each frame; scaled time by that times timeScale.</summary>
    public static class Time
    {
        internal static double sTime, sUnscaledTime;
        static int sFrameCount;
        static float sTimeScale = 1f;

        public static float time => (float)sTime;
        public static float deltaTime => PlayerLoop.FrameTime * sTimeScale;
        public static float unscaledTime => (float)sUnscaledTime;
        public static float unscaledDeltaTime => PlayerLoop.FrameTime;
        /// <summary>
        /// This follows simulated frame time here, not the wall-clock time Unity reports.
        /// </summary>
        public static float realtimeSinceStartup => (float)sUnscaledTime;
        public static float fixedDeltaTime => PlayerLoop.FrameTime;
        public static float timeScale { get => sTimeScale; set => sTimeScale = value < 0f ? 0f : value; }
        public static int frameCount => sFrameCount;

        internal static void Advance()
        {
            sTime += deltaTime;
            sUnscaledTime += PlayerLoop.FrameTime;
            sFrameCount++;
        }

        internal static void Reset() { sTime = 0; sUnscaledTime = 0; sFrameCount = 0; sTimeScale = 1f; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
    }

    /// <summary>Input the host sets: touches, the pointer position and key presses (a press shows in GetKeyDown during the next frame only).</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> sPressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> sDown = new HashSet<KeyCode>();

        public static int touchCount { get; set; }
        public static Vector3 mousePosition { get; set; }

        /// <summary>Stand-in only: the key goes down in the next frame.</summary>
        public static void PressKey(KeyCode key) { sPressed.Add(key); }
        public static bool GetKeyDown(KeyCode key) => sDown.Contains(key);
        /// <summary>
        /// GetKey is true only during the frame after a press, the same as GetKeyDown. In Unity it
        /// stays true for as long as the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => sDown.Contains(key);

        internal static void BeginFrame() { sDown.Clear(); sDown.UnionWith(sPressed); sPressed.Clear(); }
        internal static void EndFrame() { sDown.Clear(); }
        internal static void Reset() { sPressed.Clear(); sDown.Clear(); touchCount = 0; mousePosition = Vector3.zero; }
    }

    /// <summary>Prints to the console: Log as is, warnings with "[Warning] ", errors and exceptions with "[Error] ".</summary>
    public static class Debug
    {
        /// <summary>False unless the host sets it (its debug flag).</summary>
        public static bool isDebugBuild { get; set; }

        public static void Log(object message) => Console.WriteLine(Text(message));
        /// <summary>
        /// The context object is ignored here; Unity uses it to highlight that object in the
        /// editor.
        /// </summary>
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Console.WriteLine("[Warning] " + Text(message));
        public static void LogError(object message) => Console.WriteLine("[Error] " + Text(message));
        public static void LogException(Exception exception) => Console.WriteLine("[Error] " + exception);
        static string Text(object message) => message?.ToString() ?? "Null";
    }

    /// <summary>A portrait phone screen: 1080 x 1920 unless SetResolution changes it.</summary>
    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        public static bool fullScreen { get; set; } = true;
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
        internal static void Reset() { width = 1080; height = 1920; fullScreen = true; }
    }

    public static class QualitySettings
    {
        static int sLevel = 2;
        public static void SetQualityLevel(int index) => SetQualityLevel(index, true);
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { sLevel = index; }
        public static int GetQualityLevel() => sLevel;
    }

    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = Color.gray;
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static float fogDensity { get; set; } = 0.01f;
    }
}
