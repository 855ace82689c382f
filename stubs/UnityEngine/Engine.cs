// Stand-in for the engine's player loop: frames, the scripts' messages by reflection, coroutines,
// destruction at the end of the frame and level loading through the start program's level table.
// Generic: it holds no game knowledge.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Marks the scripts of the stand-in libraries (GUI, animation), which a scene fills in.</summary>
    public interface ILibraryType { }

    public static class Engine
    {
        public const float FrameSeconds = 1f / 50f;
        /// <summary>Every object of the loaded level.</summary>
        public static readonly List<GameObject> Objects = new List<GameObject>();
        /// <summary>The start program's level table: builds the objects of the named level.</summary>
        public static Action<string> LevelBuilder;
        /// <summary>Called once a frame, after Update, with real time (GUI animations).</summary>
        public static event Action RealtimeTick;
        public static bool QuitRequested;
        /// <summary>Names (or paths) the loaded level does not hold: Find gives null for them instead
        /// of a placeholder. The level table fills it; each load empties it.</summary>
        public static readonly HashSet<string> Absent = new HashSet<string>();
        /// <summary>The exceptions the scripts' messages threw (each also logged).</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        internal static string pendingLevel;
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly HashSet<Component> awoken = new HashSet<Component>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static float fixedDebt;

        /// <summary>Empties the scene and the clocks, then builds the level (as a fresh start).</summary>
        public static void Reset(string level)
        {
            foreach (var g in Objects.ToList()) Kill(g);
            Objects.Clear();
            awoken.Clear();
            started.Clear();
            toDestroy.Clear();
            pendingLevel = null;
            QuitRequested = false;
            Errors.Clear();
            fixedDebt = 0;
            Physics2D.Clear();
            Time.Reset();
            Input.Reset();
            LoadNow(level);
        }

        public static void RunFrames(int n)
        {
            for (var i = 0; i < n && !QuitRequested; i++) Frame();
        }

        public static void Frame()
        {
            Time.BeginFrame();
            foreach (var c in Live()) if (!started.Contains(c) && Enabled(c)) { started.Add(c); Call(c, "Start"); }
            fixedDebt += FrameSeconds * Time.timeScale;
            while (fixedDebt >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedDebt -= Time.fixedDeltaTime;
                foreach (var c in Live()) if (Enabled(c)) Call(c, "FixedUpdate");
                Physics2D.Simulate(Time.fixedDeltaTime);
            }
            foreach (var c in Live()) if (Enabled(c)) Call(c, "Update");
            foreach (var m in Live().OfType<MonoBehaviour>()) m.RunTimers();
            RealtimeTick?.Invoke();
            EndFrame();
            Input.EndFrame();
        }

        static void EndFrame()
        {
            var now = toDestroy.ToList();
            toDestroy.Clear();
            foreach (var o in now)
            {
                if (o is GameObject g) Kill(g);
                else if (o is Component c && !c.destroyed)
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
            if (pendingLevel != null)
            {
                var level = pendingLevel;
                pendingLevel = null;
                foreach (var g in Objects.ToList()) Kill(g);
                LoadNow(level);
            }
            PlayerPrefs.Save();
        }

        static void LoadNow(string level)
        {
            Absent.Clear();
            Application.loadedLevelName = level;
            if (LevelBuilder != null) LevelBuilder(level);
        }

        static void Kill(GameObject g)
        {
            if (g.destroyed) return;
            foreach (Transform child in g.transform) Kill(child.gameObject);
            foreach (var c in g.components) c.destroyed = true;
            g.destroyed = true;
            g.transform.SetParentQuiet(null);
            Objects.Remove(g);
        }

        internal static void DestroyLater(Object o) { toDestroy.Add(o); }

        static List<Component> Live()
        {
            return Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToList()).Where(c => !c.destroyed).ToList();
        }
        static bool Enabled(Component c) { return !c.destroyed && c.gameObject.activeInHierarchy && !(c is Behaviour b && !b.enabled); }

        internal static void Added(Component c)
        {
            if (awoken.Add(c)) Call(c, "Awake");
        }
        /// <summary>Awake for the scripts of an object (and its children) that has become active.</summary>
        internal static void Activated(GameObject g)
        {
            foreach (var c in g.components.ToList()) Added(c);
            foreach (Transform child in g.transform)
                if (child.gameObject.selfActive) Activated(child.gameObject);
        }

        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        static MethodInfo[] Find(Type t, string name)
        {
            if (!methods.TryGetValue((t, name), out var found))
            {
                var list = new List<MethodInfo>();
                for (var x = t; x != null && x != typeof(Object); x = x.BaseType)
                    list.AddRange(x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name));
                methods[(t, name)] = found = list.ToArray();
            }
            return found;
        }

        /// <summary>Runs a script's callback as the engine does: an exception is logged and the game goes on.</summary>
        public static void Guard(Action callback)
        {
            try { callback(); }
            catch (Exception ex)
            {
                Errors.Add(ex);
                Debug.LogError(ex);
            }
        }

        /// <summary>Calls the message on one component, when it defines it (private too).</summary>
        public static bool Call(Component c, string name, object arg = null)
        {
            foreach (var m in Find(c.GetType(), name))
            {
                var ps = m.GetParameters();
                object[] args;
                if (ps.Length == 0) args = null;
                else if (ps.Length == 1 && (arg == null || ps[0].ParameterType.IsInstanceOfType(arg))) args = new[] { arg };
                else continue;
                try
                {
                    var r = m.Invoke(c, args);
                    if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
                }
                catch (TargetInvocationException ex)
                {
                    // As the engine does: the script's message stops, the error is logged, the game goes on.
                    Errors.Add(ex.InnerException);
                    Debug.LogError(ex.InnerException);
                }
                return true;
            }
            return false;
        }

        /// <summary>SendMessage: every script on the object that defines the method.</summary>
        public static void Send(GameObject g, string name, object arg)
        {
            foreach (var c in g.components.ToList()) if (!c.destroyed) Call(c, name, arg);
        }

        /// <summary>Fills a new script's null public fields of object types, as a scene would: with
        /// the level's object of the field's name when there is one (not another script's blank),
        /// else (and for the null elements
        /// of such arrays, named "Field[i]") with blank placeholders named after the field.</summary>
        internal static void FillFields(Component c)
        {
            if (!(c is MonoBehaviour)) return;
            foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.FieldType.IsArray && Fillable(f.FieldType.GetElementType()) && f.GetValue(c) is Array arr)
                {
                    for (var i = 0; i < arr.Length; i++)
                        if (arr.GetValue(i) == null) arr.SetValue(Blank(f.FieldType.GetElementType(), f.Name + "[" + i + "]"), i);
                }
                else if (Fillable(f.FieldType) && f.GetValue(c) == null)
                    f.SetValue(c, Existing(f.FieldType, f.Name) ?? Blank(f.FieldType, f.Name));
            }
        }
        static bool Fillable(Type t)
        {
            return typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && (!typeof(MonoBehaviour).IsAssignableFrom(t) || typeof(ILibraryType).IsAssignableFrom(t));
        }
        static Object Existing(Type t, string name)
        {
            var g = Objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name && !o.blank);
            if (g == null) return null;
            return t == typeof(GameObject) ? g : typeof(Component).IsAssignableFrom(t) ? g.GetComponent(t) : null;
        }
        /// <summary>A blank object of the type: an asset, a placeholder object, or a component on one.</summary>
        public static Object Blank(Type t, string name)
        {
            if (t == typeof(GameObject)) return new GameObject(name) { placeholder = true, blank = true };
            if (typeof(Component).IsAssignableFrom(t)) return new GameObject(name) { placeholder = true, blank = true }.GetComponent(t);
            var o = (Object)Activator.CreateInstance(t, true);
            o.name = name;
            return o;
        }

        internal static Component CopyFields(Component c)
        {
            var copy = (Component)Activator.CreateInstance(c.GetType());
            for (var t = c.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.Name != "go") f.SetValue(copy, f.GetValue(c));
            return copy;
        }
        internal static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.Name != "go" && f.GetValue(c) is Object o && map.TryGetValue(o, out var n)) f.SetValue(c, n);
        }
    }
}
