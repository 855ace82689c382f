/*
 * Checks a stage's HUD, game menu pages, stat points, sub-panels, death, shop and worn item
 * tooltips, and saving a new game into a slot. Most tests load Stage_1 through Play and drive it
 * with presses, mouse positions and direct writes to RoleProp's statics, then read panels, texts
 * and bars. The last test runs a whole new game from MainMenu to check that leaving saves it.
 */
using UnityEngine;
using Xunit;

/// <summary>The HUD and game menu of a stage (G1-G8) and saving progress (M9).</summary>
public class StageTests : GameTest
{
    /// <summary>Loads a stage as a new game would and waits for the fade-in.</summary>
    static void Play(string level = "Stage_1")
    {
        Start(level);
        Frames(52);
    }

    [Fact]
    public void HudFollowsRolePropAndTheFadeInReleasesInput()
    {
        // Start alone leaves input locked; only after the 52 frames that Play waits is it
        // released, with WhiteRect fully faded.
        Start("Stage_1");
        Assert.True(Controler.OperateLock);
        Frames(52);
        Assert.False(Controler.OperateLock);
        Assert.True(Get<SpriteRenderer>("WhiteRect").color.a <= 0);
        Assert.Equal("60", Text("HeroLv"));
        Assert.Equal("100", Text("GoldNumText1"));
        // The HUD follows one frame after ChangeProp: half HP gives an HP bar of 0.5, MP stays
        // full and the experience bar is 100 / RoleAllExpNum.
        RoleProp.RoleNowHpNum = RoleProp.RoleAllHpNum / 2;
        RoleProp.RoleNowExpNum = 100;
        RoleProp.GoldNum = 250;
        RoleProp.instence.ChangeProp();
        Frames(1);
        Assert.Equal(0.5f, Get<UIProgressBar>("hpBar").Value, 3);
        Assert.Equal(1f, Get<UIProgressBar>("mpBar").Value);
        Assert.Equal(100f / RoleProp.RoleAllExpNum, Get<UIProgressBar>("expBar").Value, 4);
        Assert.Equal("100", Text("HeroExpNum"));
        Assert.Equal("250", Text("GoldNumText3"));
        NoErrors();
    }

    [Fact]
    public void GameMenuStopsTimeSwitchesPagesAndResumes()
    {
        Play();
        Press("MenuBut");
        Assert.True(Get<UIPanel>("GameMenuPanel").shown);
        // Opening the menu stops time and sets InMenu.
        Assert.Equal(0, Time.timeScale);
        Assert.True(GameUI.InMenu);
        Assert.True(Obj("AllSystem").activeSelf);
        // Button and page in pairs: each button must leave its own page the only active one of the
        // seven.
        var pages = new[] { "TaskBut", "AllQuest", "ItmBut", "AllItmProp", "PetAtrbBut", "AllPetProp", "SkillBut", "AllSkillProp",
            "HeroAtrbBut", "AllHeroProp", "ShopBut", "ShopPanel", "SystemBut", "AllSystem" };
        for (var i = 0; i < pages.Length; i += 2)
        {
            Press(pages[i]);
            foreach (var page in new[] { "AllSystem", "AllQuest", "AllItmProp", "AllPetProp", "AllSkillProp", "AllHeroProp", "ShopPanel" })
                Assert.Equal(page == pages[i + 1], Obj(page).activeSelf);
        }
        Press("BackToGame");
        Assert.False(Get<UIPanel>("GameMenuPanel").shown);
        Assert.Equal(1, Time.timeScale);
        Assert.False(GameUI.InMenu);
        NoErrors();
    }

    [Fact]
    public void StatPointsMoveWithinTheLevelCapAndOnlyUndoThisVisit()
    {
        Play();
        Press("MenuBut");
        Press("HeroAtrbBut");
        Assert.Equal(10, RoleProp.PropCanAddNum);
        // add1 finds AddpowerNum at 300 and turns black, spending nothing; the one point goes to
        // agility through add2, leaving 9.
        Press("add1");
        Assert.Equal(300, RoleProp.AddpowerNum);
        Assert.Equal(Color.black, Get<UIButton>("add1").Color);
        Press("add2");
        Assert.Equal(1, RoleProp.AddagilityNum);
        Assert.Equal(9, RoleProp.PropCanAddNum);
        Assert.Equal("9", Text("PropNumText1"));
        Assert.Equal(9, RoleProp.agilityNum);
        Assert.Equal(Color.white, Get<UIButton>("minus2").Color);
        // minus1 cannot take back power added before this visit; minus2 returns agility's point
        // once, and a second minus2 does nothing.
        Press("minus1");
        Assert.Equal(300, RoleProp.AddpowerNum);
        Press("minus2");
        Assert.Equal(0, RoleProp.AddagilityNum);
        Assert.Equal(10, RoleProp.PropCanAddNum);
        Press("minus2");
        Assert.Equal(0, RoleProp.AddagilityNum);
        // A second press during the first one's press animation changes nothing.
        Press("add6", 2);
        Press("add8");
        Assert.Equal(1, RoleProp.AddcritNum);
        Assert.Equal(0, RoleProp.AddtoughnessNum);
        NoErrors();
    }

    [Fact]
    public void MusicPotionAndHelpSubPanelsOpenCloseAndSetTheirValues()
    {
        Play();
        Press("MenuBut");
        Assert.False(Obj("GameMusicPanel").activeSelf);
        Press("GameMenuMusic");
        Assert.True(Obj("GameMusicPanel").activeSelf);
        // The music slider writes BgMusic after one frame; each potion toggle flips its flag on
        // every press.
        Get<UISlider>("Music").Value = 0.5f;
        Frames(1);
        Assert.Equal(0.5f, RoleProp.BgMusic);
        Press("QuitMusic");
        Assert.False(Obj("GameMusicPanel").activeSelf);
        Press("RecoverSelf");
        Assert.True(Obj("GameUsePotionPanel").activeSelf);
        Press("HpPotionUse");
        Assert.True(RoleProp.UseHpPotion);
        Press("MpPotionUse");
        Assert.True(RoleProp.UseMpPotion);
        Press("HpPotionUse");
        Assert.False(RoleProp.UseHpPotion);
        Press("QuitPotionUse");
        Assert.False(Obj("GameUsePotionPanel").activeSelf);
        Press("GameMenuHelp");
        Assert.True(Obj("GameHelpPanel").activeSelf);
        Assert.Equal(RoleProp.HelpStr, Text("HelpText"));
        Press("QuitHelp");
        Assert.False(Obj("GameHelpPanel").activeSelf);
        NoErrors();
    }

    [Fact]
    public void BackToMainMenuLoadsItAndQuitGameEndsTheProgram()
    {
        Play();
        Press("MenuBut");
        Press("BackToMainMenu");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        // Play loads Stage_1 again in the same test, after the main menu.
        Play();
        Press("MenuBut");
        Press("QuitGame");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void DeathShowsTheDeadPanelUnpaidReliveChangesNothingAndBackGoesToStage0()
    {
        Play();
        TeachStep.TeachStepNum = 30;
        // With 2 HP, a single roll of 50 kills: HP 0, roleLive false, the hero group hidden and
        // the dead panel shown.
        RoleProp.RoleNowHpNum = 2;
        UnityEngine.Random.Source = new Rolls(50);
        Physics2D.Touch(Obj("NpcAtkRect"), Obj("RoleHitRect"));
        Assert.Equal(0, RoleProp.RoleNowHpNum);
        Assert.False(RoleProp.roleLive);
        Assert.False(Obj("AllRole").activeSelf);
        Assert.True(Obj("RoleDeadRect").activeSelf);

        // Relive without a paid answer leaves HP at 0 and the panel up; Back, given 120 frames,
        // reaches Stage_0.
        Press("RoleDeadRelive");
        Assert.Equal(0, RoleProp.RoleNowHpNum);
        Assert.True(Obj("RoleDeadRect").activeSelf);

        Press("RoleDeadBack", 120);
        Assert.Equal("Stage_0", Application.loadedLevelName);
        NoErrors();
    }

    [Fact]
    public void ShopButtonsBillAndAnUnpaidAnswerGivesNothing()
    {
        Play();
        Press("MenuBut");
        Press("ShopBut");
        var gold = RoleProp.GoldNum;
        // The five shop buttons bill instead of spending gold: gold is unchanged, the bag size is
        // 36, and no bag slot holds an item id of 0 or more.
        for (var i = 0; i < 5; i++) Press("BuyItmBut" + i);
        Assert.Equal(36, RoleProp.HaveBagNum);
        Assert.Equal(gold, RoleProp.GoldNum);
        Assert.DoesNotContain(RoleProp.strc_itminfo2, item => item.int_itmid >= 0);
        Assert.DoesNotContain(RoleProp.strc_itminfo3, item => item.int_itmid >= 0);
        NoErrors();
    }

    [Fact]
    public void WornItemTooltipShowsWhileTheMouseIsOverItsBagSlot()
    {
        Play();
        // Worn items 5 and 6 go into slots 2 and 3, shown by Bag3 and Bag4, so bag slot n shows
        // worn slot n - 1; the tooltip stays hidden while the menu is closed.
        RoleProp.WearItm[2].int_itmid = 5;
        RoleProp.WearItm[3].int_itmid = 6;
        Input.SetMouse(Obj("Bag3").transform.position, false);
        Frames(1);
        Assert.False(Obj("RoleEquUse").activeSelf);
        Press("MenuBut");
        Press("HeroAtrbBut");
        Frames(1);
        Assert.True(Obj("RoleEquUse").activeSelf);
        Assert.Equal("装备5", Text("EquNameText"));
        Assert.Equal(Color.yellow, Get<SpriteText>("EquNameText").Color);
        Input.SetMouse(Obj("Bag4").transform.position, false);
        Frames(1);
        Assert.Equal("装备6", Text("EquNameText"));
        Input.SetMouse(Obj("Bag5").transform.position, false);
        Frames(1);
        Assert.False(Obj("RoleEquUse").activeSelf);

        // The hero page shows the worn items' icons, and none for a slot emptied since.
        Assert.NotNull(Get<SpriteRenderer>("WearEqu3").sprite);
        // The emptied slot shows only once the hero page is opened again, here by way of the shop
        // page.
        RoleProp.WearItm[2].int_itmid = -1;
        Press("ShopBut");
        Press("HeroAtrbBut");
        Assert.Null(Get<SpriteRenderer>("WearEqu3").sprite);
        NoErrors();
    }

    [Fact]
    public void NewGameSavesToTheFirstFreeSlotOnLeavingAndContinueRestoresIt()
    {
        // Slot 0 is already taken, so the new game must be saved into slot 1.
        PlayerPrefs.SetInt("SV0HaveSavefile", 1);
        Start("MainMenu");
        Press("Start");
        Press("NextPage");
        Press("NextPage");
        Frames(60);
        Press("QuitTeach");
        // Skipping the tutorial ends in Stage_0 within 150 frames; the gold and level then set are
        // what the save must keep.
        Press("QuitTeachYes", 150);
        RoleProp.GoldNum = 777;
        RoleProp.RoleLVNum = 7;
        Press("MenuBut");
        Press("BackToMainMenu");
        // Leaving for the main menu writes slot 1; after gold is zeroed, continuing the slot
        // restores 777 gold and level 7.
        Assert.Equal(1, PlayerPrefs.GetInt("SV1HaveSavefile"));
        Press("Save");
        Assert.True(Obj("MyHero1").activeSelf);
        Assert.Equal("7", Text("PlayerLv1"));
        RoleProp.GoldNum = 0;
        Press("MyHero1");
        Assert.Equal("Stage_0", Application.loadedLevelName);
        Assert.Equal(777, RoleProp.GoldNum);
        Assert.Equal(7, RoleProp.RoleLVNum);
        NoErrors();
    }
}
