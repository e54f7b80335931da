// Stand-in for UnityEngine.SceneManagement: a scene is loaded from its layout in src/Scenes/<name>.txt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        readonly int m_handle;
        internal Scene(int handle) { m_handle = handle; }
        public int handle { get { return m_handle; } }
        public string name { get { return SceneManager.NameOf(m_handle); } }
        /// <summary>
        /// Built from the name, unlike Unity, which gives the scene asset's real path.
        /// </summary>
        public string path { get { return "Assets/Scenes/" + name + ".unity"; } }
        public bool isLoaded { get { return SceneManager.IsLoaded(m_handle); } }
        public bool IsValid() { return m_handle != 0; }
        public int buildIndex { get { return SceneManager.BuildIndex(name); } }
        public int rootCount { get { return GetRootGameObjects().Length; } }
        public GameObject[] GetRootGameObjects()
        {
            int h = m_handle;
            return Engine.Roots().Where(g => (g.m_dontDestroy ? -1 : g.m_scene) == h).ToArray();
        }
        public static bool operator ==(Scene a, Scene b) { return a.m_handle == b.m_handle; }
        public static bool operator !=(Scene a, Scene b) { return a.m_handle != b.m_handle; }
        public override bool Equals(object o) { return o is Scene s && s.m_handle == m_handle; }
        public override int GetHashCode() { return m_handle; }
    }

    public static class SceneManager
    {
        internal static int s_activeHandle;
        static int s_nextHandle = 1;
        static readonly Dictionary<int, string> s_loaded = new Dictionary<int, string>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        internal static void Reset() { s_loaded.Clear(); s_activeHandle = 0; }
        internal static string NameOf(int h) { return h == -1 ? "DontDestroyOnLoad" : s_loaded.TryGetValue(h, out var n) ? n : ""; }
        internal static bool IsLoaded(int h) { return s_loaded.ContainsKey(h); }
        static string Folder { get { return Path.Combine(Application.ProjectRoot, "src", "Scenes"); } }
        /// <summary>
        /// Build indices follow the layout file names sorted ordinally, not a Build Settings list
        /// as in Unity.
        /// </summary>
        static string[] BuildScenes { get { return Directory.Exists(Folder) ? Directory.GetFiles(Folder, "*.txt").Select(Path.GetFileNameWithoutExtension).OrderBy(x => x, StringComparer.Ordinal).ToArray() : new string[0]; } }
        internal static int BuildIndex(string name) { return Array.IndexOf(BuildScenes, name); }

        public static int sceneCount { get { return s_loaded.Count; } }
        public static int sceneCountInBuildSettings { get { return BuildScenes.Length; } }
        public static Scene GetActiveScene() { return new Scene(s_activeHandle); }
        public static bool SetActiveScene(Scene s) { if (!s_loaded.ContainsKey(s.handle)) return false; var old = GetActiveScene(); s_activeHandle = s.handle; activeSceneChanged?.Invoke(old, s); return true; }
        public static Scene GetSceneAt(int i) { return new Scene(s_loaded.Keys.ElementAt(i)); }
        public static Scene GetSceneByName(string name) { foreach (var kv in s_loaded) if (kv.Value == name) return new Scene(kv.Key); return new Scene(0); }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(int index) { LoadScene(BuildScenes[index], LoadSceneMode.Single); }
        /// <summary>As in Unity, the load happens at the end of the current frame.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            // A scene without a layout file throws here, where Unity logs an error and loads
            // nothing.
            Check(sceneName);
            Engine.s_sceneWork += () => LoadNow(sceneName, mode);
        }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(int index) { return LoadSceneAsync(BuildScenes[index], LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            Check(sceneName);
            var op = new AsyncOperation();
            Action tick = null;
            tick = () =>
            {
                // Progress is simulated, rising 0.3 per timer tick up to 0.9, instead of following
                // real loading as in Unity.
                if (op.m_progress < 0.9f) op.m_progress = Math.Min(0.9f, op.m_progress + 0.3f);
                if (op.m_progress >= 0.9f && op.allowSceneActivation)
                {
                    Engine.s_sceneWork += () => { LoadNow(sceneName, mode); op.Complete(); };
                    return;
                }
                Engine.AddTimer(0, tick);
            };
            Engine.AddTimer(0, tick);
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            var s = GetSceneByName(sceneName);
            Engine.s_sceneWork += () => { Unload(s.handle); op.Complete(); };
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(Scene s) { return UnloadSceneAsync(s.name); }

        static void Check(string name)
        {
            if (!File.Exists(Path.Combine(Folder, name + ".txt")))
                throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has no layout in src/Scenes.");
        }
        static void Unload(int handle)
        {
            foreach (var r in Engine.Roots().Where(g => !g.m_dontDestroy && g.m_scene == handle).ToArray()) Engine.DestroyNow(r);
            if (s_loaded.Remove(handle)) sceneUnloaded?.Invoke(new Scene(handle));
        }

        /// <summary>Destroys the old scene's objects (Single), builds the layout, then wakes it.</summary>
        internal static void LoadNow(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (var h in s_loaded.Keys.ToArray()) Unload(h);
            int handle = s_nextHandle++;
            s_loaded[handle] = name;
            var old = GetActiveScene();
            if (mode == LoadSceneMode.Single || s_activeHandle == 0) s_activeHandle = handle;
            var roots = Layout.LoadScene(Path.Combine(Folder, name + ".txt"), handle);
            foreach (var r in roots) Engine.AddRoot(r);
            Time.LevelLoaded();
            foreach (var r in roots) Engine.Activate(r);
            if (old.handle != s_activeHandle) activeSceneChanged?.Invoke(old, GetActiveScene());
            sceneLoaded?.Invoke(new Scene(handle), mode);
        }
    }
}
