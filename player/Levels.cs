using System;
using System.Collections.Generic;
using System.Linq;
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
            // The story objects come first, so the scripts of Stage() find them when they wake.
            { "Stage_0", () => { Town(); Stage(); } }, { "Stage_1", () => { Stage(); Parts(); } }, { "Stage_2", () => { BossCheck(); Stage(); } }, { "Stage_3", () => { BossCheck(); Stage(); } },
            { "Stage_4", () => { Stage(); Effects(); } }, { "Stage_5", () => { Stage(); Guards(); } }, { "Stage_6", () => { Boss(); BossCheck(); Stage(); } },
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
            // The prefabs whose scripts the game relies on: the hit numbers and texts fly off and
            // remove themselves (BeHitNum), the pick-up notice rises and goes (GetItmText), a thrown drop
            // falls and bounces (Drop).
            foreach (var text in new[] { "BeHitText", "BaojiText", "MissText", "DefenseText", "ResistText" })
                Resources.Prefabs["Add/" + text] = go =>
                {
                    go.AddComponent<SpriteText>();
                    go.AddComponent<Rigidbody2D>().gravityScale = 0;
                    go.AddComponent<BeHitNum>();
                };
            Resources.Prefabs["Add/GetItmText"] = go =>
            {
                go.AddComponent<SpriteText>();
                go.AddComponent<GetItmText>();
            };
            Resources.Prefabs["Add/DropItm"] = go => Drop(go);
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

        /// <summary>A GUI panel of the scene, out of view unless shown, with the objects the scripts
        /// find under it.</summary>
        static GameObject Panel(string name, Transform parent, bool shown, params string[] children)
        {
            var panel = Place(name, parent, children);
            panel.AddComponent<UIPanel>().shown = shown;
            return panel;
        }

        /// <summary>A scene object that is not written out, with its children: blank, each answers
        /// the components the scripts ask it for.</summary>
        static GameObject Place(string name, Transform parent, params string[] children)
        {
            var go = new GameObject(name) { placeholder = true };
            if (parent != null) go.transform.SetParent(parent);
            foreach (var child in children) Place(child, go.transform);
            return go;
        }

        static string[] Numbered(string prefix, int first, int count)
        {
            var names = new string[count];
            for (var i = 0; i < count; i++) names[i] = prefix + (first + i);
            return names;
        }

        static void MainMenu()
        {
            // The menu's panels (Main_menu brings them in and dismisses them) with their controls.
            Panel("ALLMenu", null, false, "Start", "Save", "About", "Help", "Set", "More", "Out");
            Panel("MenuLeftPanel", null, false);
            Panel("MenuRightPanel", null, false);
            var save = Panel("SavePanel", null, false, "SaveBack");
            foreach (var slot in new[] { "MyHero", "DELPlayer", "PlayerLv" })
                foreach (var name in Numbered(slot, 0, 3)) Place(name, save.transform);
            Panel("AboutPanel", null, false, "AboutText", "AboutBack");
            Panel("HelpPanel", null, false, "HelpText", "HelpBack");
            Panel("SetPanel", null, false, "Volume1", "Volume2", "SetBack");
            Panel("ChatuPanel", null, false, "ChatuImg", "GameStoryText", "NextPage");
            Panel("RunFirePanel", null, false, "RunFire");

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

            // The game menu (MenuBut brings it in) and its pages, which the scripts switch on and off.
            var menu = Panel("GameMenuPanel", null, false, "SystemBut", "TaskBut", "ItmBut", "PetAtrbBut", "SkillBut", "HeroAtrbBut", "ShopBut", "BackToGame");
            var system = Panel("AllSystem", menu.transform, true, "GameMenuMusic", "RecoverSelf", "GameMenuHelp", "QuitGame", "BackToMainMenu");
            Place("GameMusicPanel", system.transform, "Music", "Sound", "QuitMusic");
            Place("GameUsePotionPanel", system.transform, "HpPotionUse", "MpPotionUse", "QuitPotionUse");
            Place("GameHelpPanel", system.transform, "HelpText", "QuitHelp");
            var quest = Panel("AllQuest", menu.transform, true);
            var items = Panel("AllItmProp", menu.transform, true, "ItmType1", "ItmType2", "ItmType3", "SldRect");
            Place("ItmType1But", items.transform, "Type1ItmBut", "Type1CancelBut");
            Place("ItmType2But", items.transform, "Type2ItmBut", "Type2CancelBut");
            var petPage = Panel("AllPetProp", menu.transform, true, "RelivePat");
            foreach (var name in Numbered("Petadd", 1, 12).Concat(Numbered("Petminus", 1, 12))) Place(name, petPage.transform);
            Place("RelivePetRect", petPage.transform, "YesBut", "NoBut");
            Panel("AllSkillProp", menu.transform, true, Numbered("RadioSkill", 0, 13).Concat(Numbered("ButSkill", 0, 13)).ToArray());
            var heroPage = Panel("AllHeroProp", menu.transform, true, Numbered("add", 1, 12).Concat(Numbered("minus", 1, 12)).ToArray());
            Panel("ShopPanel", menu.transform, true, Numbered("BuyItmBut", 0, 5));
            // The panels of the quest giver, the smith, the merchant and the story's dialogue.
            Panel("AllTaskPanel", null, false, new[] { "NPCTaskBack", "TaskAcceptBut", "TaskFinBut", "TaskTalkBut" }
                .Concat(Numbered("TaskCho", 0, 3)).Concat(Numbered("TaskRawardItm", 0, 2)).ToArray());
            var smith = Panel("AllImprovedPanel", null, false, "ImprovedBack", "ImprovedBut", "MyItmType1", "MyItmType2", "MyItmType3", "Needbox1", "Needbox2", "Needbox3");
            Panel("AllSellItmPanel", null, false, "NPCSellBack", "Buy", "Sell", "BuyLeft", "BuyRight",
                "MyItmInSellType1", "MyItmInSellType2", "MyItmInSellType3", "MyItmScro", "SellItmScro");
            var smithList = Place("MyItmScro", smith.transform).GetComponent<UIScrollList>();
            var talk = Panel("GameTalkPanel", null, false, "TalkNext", "TeachUp", "TeachLeft", "TeachRight", "TeachUpLeft", "TeachUpRight",
                "TeachAttack", "TeachSkill1", "TeachSkill2", "TeachSkill3", "TeachSkill4", "QuitTeach");
            Place("QuitTeachRect", talk.transform, "QuitTeachYes", "QuitTeachNo");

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
            // The merchant and the smith both name their bag list MyItmScro: each is on its panel.
            main.AddComponent<Improved>().MyItmScro = smithList;
            main.AddComponent<TaskPanelLogic>();
            var log = main.AddComponent<TaskLogic>();
            var pet = main.AddComponent<MyPet>();
            // Fields the scene leaves empty: the scripts make these objects themselves.
            Link(ref sell.SellItmList, null);
            Link(ref pet.UsePet, null);
            // The quest log's four radio slots, item1..item4, in one group.
            var slots = Make("TaskItems", quest.transform);
            for (var i = 0; i < 4; i++)
                Link(ref log.TaskRadioBtn[i], Make("item" + (i + 1), slots.transform).AddComponent<UIRadioBtn>());

            Hud(heroPage.transform);

            var camera = Make("Main Camera");
            camera.AddComponent<Camera>();
            camera.AddComponent<CameraPos>();

            var all = Make("AllRole");
            var body = Make("RoleRectRun", all.transform, "Role", "Role");
            // A jump of 500 comes back down in about a second; the box stands on its ground checks.
            body.AddComponent<Rigidbody2D>().gravityScale = 100;
            body.AddComponent<BoxCollider2D>().size = new Vector2(40, 100);
            Make("GroundCheck", body.transform).transform.localPosition = new Vector3(0, -50, 0);
            Make("GroundCheckLeft", body.transform).transform.localPosition = new Vector3(-20, -50, 0);
            Make("GroundCheckRight", body.transform).transform.localPosition = new Vector3(20, -50, 0);
            body.AddComponent<RoleRect>();
            var hit = Make("RoleHitRect", body.transform, null, "RoleBeHitRect");
            hit.AddComponent<BoxCollider>().isTrigger = true;
            hit.AddComponent<RoleHitRect>();
            var pick = Make("RoleGetItmRect", body.transform).AddComponent<BoxCollider2D>();
            pick.isTrigger = true;
            pick.size = new Vector2(40, 100);
            var role = Make("Role", body.transform);
            role.AddComponent<BoneAnimation>();
            role.AddComponent<RoleControl>();
            // The summoned companion and the shield go with the hero; Controler mirrors and hides them.
            Make("soul_beast", body.transform).AddComponent<BoneAnimation>();
            Make("defense", body.transform);

            // Four maps, each with the marks the camera keeps between and the exit the hero touches.
            for (var i = 1; i <= 4; i++)
            {
                var map = Make("Map" + i);
                Make("StarCheck", map.transform).transform.position = new Vector3(-400, 0, 0);
                var end = Make("EndCheck", map.transform);
                end.transform.position = new Vector3(3000, 0, 0);
                end.AddComponent<BoxCollider2D>().isTrigger = true;
            }
            Engine.Absent.Add("Map5");

            // The floor the hero stands on.
            var floor = Make("NomalGround", null, "Floor", "Floor");
            floor.transform.position = new Vector3(0, -100.5f, 0);
            floor.transform.localScale = new Vector3(40000, 100, 1);
            floor.AddComponent<BoxCollider2D>();
            floor.AddComponent<NomalGround>();

            // An enemy with its attack box.
            var npc = Make("Npc", null, null, "Npc");
            npc.transform.position = new Vector3(300, 0, 0);
            npc.AddComponent<NPCProp>();
            Make("NpcAtkRect", npc.transform, null, "NpcAtkRect").AddComponent<BoxCollider>().isTrigger = true;
        }

        /// <summary>The HUD under the UI camera, each box on its layer: the pointer over AllRect /
        /// AllATKRect shows the pad / the attack group, whose buttons the held left button presses
        /// (Controler); the worn items' slots Bag1..Bag6 on the hero page (GameUI).</summary>
        static void Hud(Transform heroPage)
        {
            Make("UICamera").AddComponent<Camera>();
            HudBox("AllRect", null, "ShowButUI", new Vector3(-300, -200, 0), 200);
            HudBox("AllATKRect", null, "ShowButUI", new Vector3(300, -200, 0), 200);
            var pad = Make("AllDirBut");
            pad.transform.position = new Vector3(-300, -200, 0);
            var dirs = new[] { "Up1", "Down1", "Left1", "Right1", "UpLeft1", "UpRight1", "DownLeft1", "DownRight1" };
            var at = new[] { new Vector3(0, 60, 0), new Vector3(0, -60, 0), new Vector3(-60, 0, 0), new Vector3(60, 0, 0),
                new Vector3(-60, 60, 0), new Vector3(60, 60, 0), new Vector3(-60, -60, 0), new Vector3(60, -60, 0) };
            for (var i = 0; i < dirs.Length; i++)
                HudBox(dirs[i], pad.transform, "NewUI", at[i], 50).AddComponent<SpriteRenderer>();
            var attack = Make("AllATKBut");
            attack.transform.position = new Vector3(300, -200, 0);
            HudBox("ATTACK1", attack.transform, "NewUI", Vector3.zero, 50);
            for (var i = 1; i <= 4; i++)
                HudBox("button_skill" + i, attack.transform, "NewUI", new Vector3(i * 60 - 150, 60, 0), 50);
            for (var i = 1; i <= 6; i++)
                HudBox("Bag" + i, heroPage, "NewUI", new Vector3(i * 60 - 210, 150, 0), 50).AddComponent<UIButton>();
        }

        static GameObject HudBox(string name, Transform parent, string layer, Vector3 localPosition, float size)
        {
            var go = Make(name, parent, null, layer);
            go.transform.localPosition = localPosition;
            go.transform.localScale = new Vector3(size, size, 1);
            go.AddComponent<BoxCollider>();
            return go;
        }

        /// <summary>Stage_1: one of each moving platform and level part, along the first map. The
        /// platforms are floors the hero jumps through from below and lands on (NomalGround), above
        /// the head of a hero on the ground.</summary>
        static void Parts()
        {
            // The spring pad lies across a standing hero's feet, on no layer its ground rays test.
            var spring = Make("MovePlat8");
            spring.transform.position = new Vector3(1560, -40, 0);
            spring.transform.localScale = new Vector3(80, 20, 1);
            spring.AddComponent<BoxCollider2D>().isTrigger = true;
            spring.AddComponent<MovePlat8>();
            var x = 220;
            foreach (var part in new[] { typeof(MovePlat1), typeof(MovePlat2), typeof(MovePlat3), typeof(MovePlat4), typeof(MovePlat7) })
            {
                var script = Platform(part.Name, null, new Vector3(x += 200, 65, 0), 160).AddComponent(part);
                if (script is MovePlat1 plat1) plat1.PaltMoveSpeedx = 2;
            }
            var hub = Make("MovePlat5");
            hub.transform.position = new Vector3(1900, 190, 0);
            Platform("A", hub.transform, Vector3.zero, 120).AddComponent<MovePlat5Add>().specialNum = 0;
            var lift = Make("MovePlat6");
            lift.transform.position = new Vector3(2250, 65, 0);
            lift.AddComponent<MovePlat6>();
            // The lift steps are solid floors: its script looks for them on the Floor layer.
            for (var i = 0; i < 2; i++)
            {
                var step = Platform("UpRect_" + i, lift.transform, new Vector3(2250 + i * 150, 65, 0), 120);
                step.tag = "Floor";
                step.layer = LayerMask.NameToLayer("Floor");
                step.AddComponent<MovePlat6Add>();
            }
            var water = Make("Water");
            water.transform.position = new Vector3(2700, 50, 0);
            water.transform.localScale = new Vector3(250, 200, 1);
            water.AddComponent<BoxCollider2D>().isTrigger = true;
            water.AddComponent<Water>();
            // Scenery above the way.
            var turn = Make("MapRoate");
            turn.transform.position = new Vector3(600, 600, 0);
            turn.AddComponent<MapRoate>();
            var color = Make("ColorChange");
            color.transform.position = new Vector3(900, 600, 0);
            color.AddComponent<SpriteRenderer>();
            color.AddComponent<ColorChange>();
            var shape = Make("ChangePhy");
            shape.transform.position = new Vector3(1200, 600, 0);
            shape.AddComponent<SpriteRenderer>();
            shape.AddComponent<ChangePhy>();
            Make("Luoshi").AddComponent<Luoshi>();
            Make("HeroCollision").AddComponent<HeroCollision>();
        }

        /// <summary>A platform the hero passes from below and stands on from above.</summary>
        static GameObject Platform(string name, Transform parent, Vector3 position, float width)
        {
            var go = Make(name, parent, "ThFloor", "ThFloor");
            go.transform.position = position;
            go.transform.localScale = new Vector3(width, 6, 1);
            go.AddComponent<BoxCollider2D>();
            go.AddComponent<NomalGround>();
            return go;
        }

        /// <summary>Stage_4: the effects the enemies and bosses spawn; each plays and removes itself,
        /// the enemy's death effect (DeleteEff) throwing its drops.</summary>
        static void Effects()
        {
            foreach (var effect in new[] { typeof(EffectRun), typeof(BossLeiEffRun), typeof(BossXuanfengEffRun), typeof(BossChanraoEffRun),
                typeof(BossDimianShandian), typeof(BossDishuEffRun), typeof(BossLiushuiEffRun), typeof(DeleteEff) })
            {
                var go = Make(effect.Name);
                go.transform.position = new Vector3(800, 0, 0);
                go.AddComponent<BoxCollider>().isTrigger = true;
                go.AddComponent<BoneAnimation>();
                if (!(go.AddComponent(effect) is DeleteEff death)) continue;
                // Its drops land away from where BossChanraoEffRun holds the hero, to be walked to.
                death.EffType = 100;
                go.transform.position = new Vector3(1400, 0, 0);
            }
        }

        /// <summary>Stage_5: the boss guards Mission5Logic shows one at a time.</summary>
        static void Guards()
        {
            for (var i = 0; i < 5; i++)
                Make("Boss" + i, null, null, "Npc").transform.position = new Vector3(2000, 0, 0);
            Make("Mission5Logic").AddComponent<Mission5Logic>();
        }

        /// <summary>Stage_0, the town: the merchants, the two smiths and a drop on the ground.</summary>
        static void Town()
        {
            // A merchant for each goods list ItmProp.InitProp fills (NpcNum 0 to 4), each with its own NPCSellBut.
            for (var i = 0; i < 5; i++) NpcWithButton("SellNpc" + i, "NPCSellBut", 0, i, i == 1 ? 600 : 2000 + 200 * i);
            NpcWithButton("ImprovedNpc1", "ImprovedBut1", 0, 1, 900);
            NpcWithButton("ImprovedNpc2", "ImprovedBut2", 1, 2, 1200);
            QuestGiver("QuestNpc0", 0, 300);
            QuestGiver("QuestNpc1", 1, 1500);
            // The two townsfolk the story moves (TeachStep).
            Make("妮可•茉莉", null, null, "Npc").transform.position = new Vector3(1700, 0, 0);
            Make("奥•图姆", null, null, "Npc").transform.position = new Vector3(1800, 0, 0);

            var drop = Drop(Make("DropItm", Make("AllItmDrop").transform));
            drop.transform.position = new Vector3(150, 0, -5);
            drop.GetComponentInChildren<RoleGetItm>().itmId = 516;
        }

        /// <summary>A drop (as the Add/DropItm prefab): it bounces on the floor and lets the hero pass
        /// (its layer ignores the hero's); its child RoleGetItm is picked up by RoleGetItmRect.</summary>
        static GameObject Drop(GameObject drop)
        {
            drop.layer = LayerMask.NameToLayer("Role");
            drop.AddComponent<Rigidbody2D>().gravityScale = 100;
            drop.AddComponent<BoxCollider2D>().size = new Vector2(20, 20);
            var item = Make("RoleGetItm", drop.transform);
            item.AddComponent<SpriteRenderer>();
            var box = item.AddComponent<BoxCollider2D>();
            box.isTrigger = true;
            box.size = new Vector2(20, 20);
            item.AddComponent<RoleGetItm>();
            return drop;
        }

        /// <summary>Stage_6, the tutorial: the boss and the point where its fight starts.</summary>
        static void Boss()
        {
            var boss = Make("BossNpc", null, null, "Npc");
            boss.transform.position = new Vector3(2400, 0, 0);
            boss.AddComponent<NPCProp>().NpcType = 15;
            Make("Boss", boss.transform).AddComponent<Boss>();
        }

        /// <summary>The point past which the story of Stage_2, Stage_3 and Stage_6 goes on (TeachStep).</summary>
        static void BossCheck()
        {
            Make("BossCheck").transform.position = new Vector3(2000, 0, 0);
        }

        /// <summary>A quest giver: touching it shows QuestBut when it has a quest.</summary>
        static void QuestGiver(string name, int npcNum, float x)
        {
            var go = Make(name, null, null, "Npc");
            go.transform.position = new Vector3(x, 0, 0);
            go.AddComponent<BoxCollider>().isTrigger = true;
            var npc = go.AddComponent<QuestNpc>();
            npc.NpcNum = npcNum;
            Link(ref npc.QuestButton, Make("QuestBut").AddComponent<UIButton>());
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
