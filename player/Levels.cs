using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// The level table: for each level, the objects that carry the scripts no other code creates,
    /// with the names, tags, layers and parents the code looks for. The rest of a scene is not
    /// written; GameObject.Find makes placeholders for it.
    /// </summary>
    public static class Levels
    {
        static readonly Dictionary<string, Action> table = new Dictionary<string, Action>
        {
            { "MainMenu", MainMenu },
            { "Stage_0", Stage }, { "Stage_1", Stage }, { "Stage_2", Stage }, { "Stage_3", Stage },
            { "Stage_4", Stage }, { "Stage_5", Stage }, { "Stage_6", Stage },
        };

        public static IEnumerable<string> Names { get { return table.Keys; } }

        public static void Build(string level)
        {
            Action build;
            if (table.TryGetValue(level, out build)) build();
            else Debug.LogError("level table: no level " + level);
        }

        /// <summary>Starts the game: the engine builds levels from this table, then loads the first.</summary>
        public static void Start(string level = "MainMenu")
        {
            Engine.LevelBuilder = Build;
            Engine.Reset(level);
        }

        static GameObject Make(string name, Transform parent = null, string tag = null, string layer = null)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent);
            if (tag != null) go.tag = tag;
            if (layer != null) go.layer = LayerMask.NameToLayer(layer);
            return go;
        }

        static void MainMenu()
        {
            var main = Make("MainScriptObj");
            main.AddComponent<ShopBuyItm>();
            main.AddComponent<RoleProp>();
            main.AddComponent<Main_menu>();
            // The small test scripts, each on its own object.
            Make("TestJson").AddComponent<TestJson>();
            var anim = Make("TestAnim");
            anim.AddComponent<Animator>();
            anim.AddComponent<TestAnim>();
            Make("listText").AddComponent<listText>();
            var text = Make("TextInput");
            text.AddComponent<SpriteText>();
            text.AddComponent<TextInput>();
            Make("SclistTest1").AddComponent<SclistTest1>();
            Make("Controler111").AddComponent<Controler111>();
        }

        static void Stage()
        {
        }
    }
}
