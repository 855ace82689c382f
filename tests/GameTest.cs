using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh run of the game would: the scripts' statics at their first values,
/// PlayerPrefs in a new temp file, and the level built by the start program's level table.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".txt");

    protected GameTest()
    {
        PlayerPrefs.FilePath = prefs;
        UnityEngine.Random.Source = new System.Random(1);
        foreach (var pair in firstValues)
            pair.Key.SetValue(null, pair.Value is Array array ? array.Clone() : pair.Value);
    }

    /// <summary>The scripts' static fields as a new process has them, taken before any test runs.</summary>
    static readonly Dictionary<FieldInfo, object> firstValues = new Dictionary<FieldInfo, object>();

    static GameTest()
    {
        foreach (var type in typeof(RoleProp).Assembly.GetTypes())
        {
            var script = typeof(MonoBehaviour).IsAssignableFrom(type) && !typeof(ILibraryType).IsAssignableFrom(type);
            if (!script && type.Namespace != "MyNamespace" || type.ContainsGenericParameters) continue;
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly)
                {
                    var value = f.GetValue(null);
                    firstValues[f] = value is Array array ? array.Clone() : value;
                }
        }
    }

    /// <summary>A generator whose integer rolls come from a list, the last one repeating.</summary>
    protected class Rolls : System.Random
    {
        readonly Queue<int> values;
        int last;
        public Rolls(params int[] values) { this.values = new Queue<int>(values); }
        public override int Next(int min, int max) { return last = values.Count > 0 ? values.Dequeue() : last; }
    }

    protected static void Start(string level)
    {
        Levels.Start(level);
        Engine.RunFrames(1);
    }

    protected static void Frames(int n) { Engine.RunFrames(n); }

    /// <summary>Presses the control, then lets its press animation finish.</summary>
    protected static void Press(string name, int frames = 30)
    {
        Assert.True(AutoSpriteControlBase.PressControl(name), "no active control " + name);
        Engine.RunFrames(frames);
    }

    protected static GameObject Obj(string name)
    {
        // As GameObject.Find: an object the level holds before a blank made for a script's field.
        var named = Engine.Objects.Where(g => g.name == name).OrderBy(g => g.blank).ToList();
        return named.FirstOrDefault(g => g.activeInHierarchy) ?? named.First();
    }

    protected static T Get<T>(string name) where T : class { return Obj(name).GetComponents<T>().First(); }

    protected static string Text(string name) { return Get<SpriteText>(name).Text; }

    protected static void NoErrors() { Assert.Empty(Engine.Errors); }

    public void Dispose()
    {
        if (File.Exists(prefs)) File.Delete(prefs);
    }
}
