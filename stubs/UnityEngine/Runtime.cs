// Stand-in for the engine's Time, Input, Application, PlayerPrefs, Resources and Debug.
// Keys and the mouse are set by the start program or a test; touches report nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Scaled time advances by timeScale/50 a frame; real time by 1/50.</summary>
        public static float timeScale = 1;
        public static float time;
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float realtimeSinceStartup;

        internal static void Reset() { timeScale = 1; time = deltaTime = realtimeSinceStartup = 0; }
        internal static void BeginFrame()
        {
            realtimeSinceStartup += Engine.FrameSeconds;
            deltaTime = Engine.FrameSeconds * timeScale;
            time += deltaTime;
        }
    }

    public enum KeyCode { None, A, D, H, S, W, Escape, Space, Return }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly HashSet<string> once = new HashSet<string>();
        static readonly HashSet<string> down = new HashSet<string>();

        /// <summary>Holds the key for the next frame only.</summary>
        public static void Tap(string key) { key = key.ToLowerInvariant(); once.Add(key); down.Add(key); }
        public static void Hold(string key) { key = key.ToLowerInvariant(); if (held.Add(key)) down.Add(key); }
        public static void Release(string key) { held.Remove(key.ToLowerInvariant()); }
        internal static void EndFrame() { down.Clear(); once.Clear(); }
        internal static void Reset() { held.Clear(); EndFrame(); SetMouse(Vector3.zero, false); }

        public static bool GetKey(string key) { key = key.ToLowerInvariant(); return held.Contains(key) || once.Contains(key); }
        public static bool GetKey(KeyCode key) { return GetKey(key.ToString()); }
        public static bool GetKeyDown(string key) { return down.Contains(key.ToLowerInvariant()); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString()); }
        static bool mouseHeld;
        static Vector3 mouseAt;
        /// <summary>Where the mouse is and whether its left button is held (the start program's
        /// mouse / click, or a test).</summary>
        public static void SetMouse(Vector3 position, bool held) { mouseAt = position; mouseHeld = held; }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static Vector3 mousePosition { get { return mouseAt; } }
        public static Touch[] touches { get { return new Touch[0]; } }
    }

    public enum RuntimePlatform { WindowsPlayer, LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static string loadedLevelName = string.Empty;
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        /// <summary>Loads at the end of the frame, through the start program's level table.</summary>
        public static void LoadLevel(string name) { Engine.pendingLevel = name; }
        public static void Quit() { Engine.QuitRequested = true; Debug.Log("Application.Quit"); }
    }

    /// <summary>Kept in a text file, one "key=type:value" a line, written at the end of each frame
    /// that changed it (and by Save).</summary>
    public static class PlayerPrefs
    {
        static string path;
        static Dictionary<string, string> values;
        static bool dirty;

        public static string FilePath
        {
            get
            {
                return path ?? Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game", "PlayerPrefs.txt");
            }
            set { path = value; values = null; dirty = false; }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        var i = line.IndexOf('=');
                        if (i > 0) values[Unescape(line.Substring(0, i))] = Unescape(line.Substring(i + 1));
                    }
                return values;
            }
        }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("=", "\\e"); }
        static string Unescape(string s) { return s.Replace("\\e", "=").Replace("\\n", "\n").Replace("\\\\", "\\"); }

        static void Set(string key, string value)
        {
            Values[key] = value;
            dirty = true;
        }
        static string Get(string key, string type)
        {
            return Values.TryGetValue(key, out var v) && v.StartsWith(type + ":") ? v.Substring(type.Length + 1) : null;
        }
        public static void SetInt(string key, int value) { Set(key, "i:" + value); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { var v = Get(key, "i"); return v == null ? defaultValue : int.Parse(v); }
        public static void Save()
        {
            if (!dirty) return;
            dirty = false;
            var dir = Path.GetDirectoryName(FilePath);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllLines(FilePath, values.Select(p => Escape(p.Key) + "=" + Escape(p.Value)));
        }
    }

    public static class Resources
    {
        /// <summary>The folder that holds the Resources tree (the build copies src/Resources beside the library).</summary>
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        /// <summary>The prefabs the start program's table writes: path → what the prefab holds.</summary>
        public static readonly Dictionary<string, Action<GameObject>> Prefabs = new Dictionary<string, Action<GameObject>>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        /// <summary>Resources/&lt;path&gt;.json|.txt is a TextAsset; a prefab the table writes is built
        /// from it; anything else is a blank placeholder (a prefab, a Sprite, a Texture) named after
        /// the path.</summary>
        public static Object Load(string path, Type type)
        {
            var key = path + "|" + type.Name;
            if (loaded.TryGetValue(key, out var o)) return o;
            foreach (var ext in new[] { ".json", ".txt" })
            {
                var file = Path.Combine(Root, path + ext);
                if (File.Exists(file) && type.IsAssignableFrom(typeof(TextAsset)))
                    return loaded[key] = new TextAsset { name = path, text = File.ReadAllText(file) };
            }
            if ((type == typeof(Object) || type == typeof(GameObject)) && Prefabs.TryGetValue(path, out var build))
            {
                var prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1), true);
                build(prefab);
                // The parts the recipe made are the prefab's too: out of the level, only cloned.
                foreach (var part in prefab.GetComponentsInChildren<Transform>(true)) { part.gameObject.prefab = true; Engine.Objects.Remove(part.gameObject); }
                o = prefab;
            }
            else if (type == typeof(Object) || type == typeof(GameObject))
                o = new GameObject(path.Substring(path.LastIndexOf('/') + 1), true) { placeholder = true };
            else if (typeof(Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type))
                o = Engine.Blank(type, path);
            return loaded[key] = o;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("error: " + message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }
}
