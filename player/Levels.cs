using System;
using System.Collections.Generic;
using SmoothMoves;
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
            { "Stage_0", () => { Stage(); Town(); } }, { "Stage_1", Stage }, { "Stage_2", Stage }, { "Stage_3", Stage },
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

        /// <summary>Sets a script's scene reference, dropping the blank placeholder the engine put there.</summary>
        static void Link<T>(ref T field, T value) where T : UnityEngine.Object
        {
            var old = field as GameObject ?? (field as Component)?.gameObject;
            if (old != null) UnityEngine.Object.Destroy(old);
            field = value;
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

        /// <summary>A stage: the scripts of the game screen, the camera and the hero.</summary>
        static void Stage()
        {
            // Labels whose text the scripts read back as a number.
            foreach (var label in new[] { "GoldNumText1", "GoldNumText2", "GoldNumText3", "PropNumText1", "PetHeroLv" })
                Make(label).AddComponent<SpriteText>().Text = "0";

            var main = Make("MainScriptObj");
            main.AddComponent<ShopBuyItm>();
            main.AddComponent<ItmProp>();
            main.AddComponent<RoleProp>();
            main.AddComponent<TeachStep>();
            main.AddComponent<GameUI>();
            main.AddComponent<MenuLoggic>();
            main.AddComponent<Controler>();
            main.AddComponent<StageChange>();
            main.AddComponent<SkillProp>();
            main.AddComponent<SkillLogic>();
            main.AddComponent<AllBagInit>();
            var sell = main.AddComponent<SellAndBuyItm>();
            main.AddComponent<Improved>();
            main.AddComponent<TaskPanelLogic>();
            main.AddComponent<TaskLogic>();
            var pet = main.AddComponent<MyPet>();
            // Fields the scene leaves empty: the scripts make these objects themselves.
            Link(ref sell.SellItmList, null);
            Link(ref pet.UsePet, null);

            var camera = Make("Main Camera");
            camera.AddComponent<Camera>();
            camera.AddComponent<CameraPos>();

            var all = Make("AllRole");
            var body = Make("RoleRectRun", all.transform, "Role", "Role");
            body.AddComponent<Rigidbody2D>();
            body.AddComponent<BoxCollider2D>();
            Make("GroundCheck", body.transform).transform.localPosition = new Vector3(0, -50, 0);
            Make("GroundCheckLeft", body.transform).transform.localPosition = new Vector3(-20, -50, 0);
            Make("GroundCheckRight", body.transform).transform.localPosition = new Vector3(20, -50, 0);
            body.AddComponent<RoleRect>();
            var hit = Make("RoleHitRect", body.transform, null, "RoleBeHitRect");
            hit.AddComponent<BoxCollider>().isTrigger = true;
            hit.AddComponent<RoleHitRect>();
            Make("RoleGetItmRect", body.transform).AddComponent<BoxCollider2D>().isTrigger = true;
            var role = Make("Role", body.transform);
            role.AddComponent<BoneAnimation>();
            role.AddComponent<RoleControl>();

            // An enemy with its attack box.
            var npc = Make("Npc", null, null, "Npc");
            npc.transform.position = new Vector3(300, 0, 0);
            npc.AddComponent<NPCProp>();
            Make("NpcAtkRect", npc.transform, null, "NpcAtkRect").AddComponent<BoxCollider>().isTrigger = true;
        }

        /// <summary>Stage_0, the town: the merchant, the two smiths and a drop on the ground.</summary>
        static void Town()
        {
            NpcWithButton("SellNpc", "NPCSellBut", 0, 1, 600);
            NpcWithButton("ImprovedNpc1", "ImprovedBut1", 0, 1, 900);
            NpcWithButton("ImprovedNpc2", "ImprovedBut2", 1, 2, 1200);

            var drop = Make("DropItm", Make("AllItmDrop").transform);
            drop.transform.position = new Vector3(150, 0, -5);
            drop.AddComponent<Rigidbody2D>();
            var item = Make("RoleGetItm", drop.transform);
            item.AddComponent<SpriteRenderer>();
            item.AddComponent<BoxCollider2D>().isTrigger = true;
            item.AddComponent<RoleGetItm>().itmId = 516;
        }

        /// <summary>An NPC that shows its button while the hero stands at it (ImprovedNPC).</summary>
        static void NpcWithButton(string name, string button, int type, int npcNum, float x)
        {
            var go = Make(name, null, null, "Npc");
            go.transform.position = new Vector3(x, 0, 0);
            go.AddComponent<BoxCollider>().isTrigger = true;
            var npc = go.AddComponent<ImprovedNPC>();
            npc.ImprovedType = type;
            npc.NpcNum = npcNum;
            Link(ref npc.ImprovedBut, Make(button).AddComponent<UIButton>());
        }
    }
}
