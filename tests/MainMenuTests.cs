/*
 * Drives the main menu through its controls, then checks which UIPanels are shown, what
 * PlayerPrefs hold and which level is loaded. Save slots are prepared by writing SV-prefixed keys
 * before Start, into the new prefs file each test gets. Press waits 30 frames by default, so each
 * press animation has finished before the next check; where a test needs the middle of an
 * animation it presses directly or passes fewer frames.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
    [Fact]
    public void AboutAndHelpBringInTheirPanelsAfterThePressAnimationAndBackReturns()
    {
        Start("MainMenu");
        // Pressed directly with only 5 frames: the menu is still shown during the press animation
        // and gives way to the About panel 25 frames later.
        Assert.True(AutoSpriteControlBase.PressControl("About"));
        Frames(5);
        Assert.True(Get<UIPanel>("ALLMenu").shown);
        Frames(25);
        Assert.False(Get<UIPanel>("ALLMenu").shown);
        Assert.True(Get<UIPanel>("AboutPanel").shown);
        Assert.Equal(RoleProp.AboutStr, Text("AboutText"));
        // Back hides About and shows the menu again; Help works the same way, and its back button
        // also shows MenuLeftPanel.
        Press("AboutBack");
        Assert.False(Get<UIPanel>("AboutPanel").shown);
        Assert.True(Get<UIPanel>("ALLMenu").shown);
        Press("Help");
        Assert.Equal(RoleProp.HelpStr, Text("HelpText"));
        Press("HelpBack");
        Assert.False(Get<UIPanel>("HelpPanel").shown);
        Assert.True(Get<UIPanel>("MenuLeftPanel").shown);
        NoErrors();
    }

    [Fact]
    public void VolumeSliderStartsAtTheStoredVolumeThenDrivesItAndTheMusic()
    {
        Start("MainMenu");
        Press("Set");
        Assert.True(Get<UIPanel>("SetPanel").shown);
        // The slider opens at the stored BgMusic value; one frame after a change the new value is
        // in both RoleProp.BgMusic and the BgMusic source's volume.
        Assert.Equal(RoleProp.BgMusic, Get<UISlider>("Volume1").Value);
        Get<UISlider>("Volume1").Value = 0.25f;
        Frames(1);
        Assert.Equal(0.25f, RoleProp.BgMusic);
        Assert.Equal(0.25f, Get<AudioSource>("BgMusic").volume);
        Press("SetBack");
        Assert.False(Get<UIPanel>("SetPanel").shown);
    }

    [Fact]
    public void SaveListHidesEmptySlotsAndShowsTheSavedLevel()
    {
        PlayerPrefs.SetInt("SV1HaveSavefile", 1);
        PlayerPrefs.SetInt("SV1RoleLVNum", 7);
        Start("MainMenu");
        // About is pressed only 5 frames after Save and must not open its panel over the save
        // list.
        Press("Save", 5);
        Press("About");
        Assert.True(Get<UIPanel>("SavePanel").shown);
        Assert.False(Get<UIPanel>("AboutPanel").shown);
        // An empty slot's entry is hidden and its level text reads 0, while slot 1 shows its
        // stored level 7.
        Assert.False(Obj("MyHero0").activeSelf);
        Assert.True(Obj("MyHero1").activeSelf);
        Assert.Equal("7", Text("PlayerLv1"));
        Assert.Equal("0", Text("PlayerLv0"));
        Press("SaveBack");
        Assert.False(Get<UIPanel>("SavePanel").shown);
    }

    [Fact]
    public void DeletingASlotClearsItsKeysAndALaterRunListsItEmpty()
    {
        PlayerPrefs.SetInt("SV2HaveSavefile", 1);
        PlayerPrefs.SetInt("SV2RoleLVNum", 9);
        Start("MainMenu");
        Press("Save");
        Press("DELPlayer2");
        // A default of 1 shows both keys were written as 0 and not just removed.
        Assert.Equal(0, PlayerPrefs.GetInt("SV2HaveSavefile", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("SV2RoleLVNum", 1));
        Assert.False(Obj("MyHero2").activeSelf);
        Assert.Equal("0", Text("PlayerLv2"));

        PlayerPrefs.FilePath = PlayerPrefs.FilePath; // a new run reads the file again
        Start("MainMenu");
        Press("Save");
        Assert.False(Obj("MyHero2").activeSelf);
        Assert.Equal("0", Text("PlayerLv2"));
    }

    [Fact]
    public void ContinueLoadsTheSlotsStatsAndStage0()
    {
        PlayerPrefs.SetInt("SV1HaveSavefile", 1);
        PlayerPrefs.SetInt("SV1RoleLVNum", 12);
        PlayerPrefs.SetInt("SV1GoldNum", 345);
        Start("MainMenu");
        Press("Save");
        Press("MyHero1");
        // Choosing slot 1 loads Stage_0 at stage 1 with the slot's level and gold, and clears
        // NeedInitProp.
        Assert.Equal("Stage_0", Application.loadedLevelName);
        Assert.Equal(12, RoleProp.RoleLVNum);
        Assert.Equal(345, RoleProp.GoldNum);
        Assert.False(RoleProp.NeedInitProp);
        Assert.Equal(1, CameraPos.StageNum);
        Frames(10);
        NoErrors();
    }

    [Fact]
    public void NewGameShowsTwoIntroPagesThenLoadsStage6()
    {
        Start("MainMenu");
        // Before Start the intro page control is not active, so it cannot be pressed.
        Assert.False(AutoSpriteControlBase.PressControl("NextPage"));
        Press("Start");
        // Start sets a new hero at level 60 with full HP and shows the first intro page in place
        // of the menu.
        Assert.Equal(60, RoleProp.RoleLVNum);
        Assert.Equal(RoleProp.RoleAllHpNum, RoleProp.RoleNowHpNum);
        Assert.True(Get<UIPanel>("ChatuPanel").shown);
        Assert.False(Get<UIPanel>("ALLMenu").shown);
        var firstText = Text("GameStoryText");
        Press("NextPage");
        Assert.NotEqual(firstText, Text("GameStoryText"));
        Assert.Same(Get<Main_menu>("MainScriptObj").ChatuImg2, Get<SpriteRenderer>("ChatuImg").sprite);
        // The first NextPage only changes text and picture; the second loads Stage_6 at stage 4
        // with input locked.
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Press("NextPage");
        Assert.Equal("Stage_6", Application.loadedLevelName);
        Assert.Equal(4, CameraPos.StageNum);
        Assert.True(Controler.OperateLock);
        NoErrors();
    }

    [Fact]
    public void MoreShowsTheBillingGamesAndOutQuits()
    {
        Start("MainMenu");
        Press("More");
        // More keeps the menu shown and asks for no quit; Out sets Engine.QuitRequested.
        Assert.False(Engine.QuitRequested);
        Assert.True(Get<UIPanel>("ALLMenu").shown);
        Press("Out");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void TrialEndsAfter9000StepsAndUnpaidBillingKeepsTheGameLocked()
    {
        PlayerPrefs.SetInt("SV0HaveSavefile", 1);
        PlayerPrefs.SetInt("SV0RoleLVNum", 5);
        Start("MainMenu");
        // Start's one frame plus these 8999 make 9000 frames with the flag still 0; two more set
        // it to 1 and rebuild the menu as a new MainScriptObj.
        Frames(8999);
        Assert.Equal(0, ShopBuyItm.AlreadyBuyGame);
        var menu = Obj("MainScriptObj");
        Frames(2);
        Assert.Equal(1, ShopBuyItm.AlreadyBuyGame);
        Assert.NotSame(menu, Obj("MainScriptObj"));
        Assert.Equal("MainMenu", Application.loadedLevelName);

        menu = Obj("MainScriptObj");
        // While locked, Start rebuilds the menu instead of starting a game, leaving level 0 and no
        // intro page, and choosing a slot stays on MainMenu.
        Press("Start");
        Assert.NotSame(menu, Obj("MainScriptObj"));
        Assert.Equal(0, RoleProp.RoleLVNum);
        Assert.False(AutoSpriteControlBase.PressControl("NextPage"));
        Press("Save");
        Press("MyHero0");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        // Even a direct request to load Stage_0 is back on MainMenu within 200 frames, and the
        // lock is not written to PlayerPrefs.
        Player.Program.Run("level Stage_0");
        Frames(200);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(0, RoleProp.RoleLVNum);
        Assert.Equal(1, ShopBuyItm.AlreadyBuyGame);
        Assert.Equal(0, PlayerPrefs.GetInt("AlreadyBuyGame"));
        NoErrors();
    }

    [Fact]
    public void OnlyAPaidAnswerUnlocksTheGameForGood()
    {
        Start("MainMenu");
        ShopBuyItm.PlayTime = 9000;
        // A paid answer at 9000 played frames sets the flag to 2 in memory and in PlayerPrefs
        // without reloading the menu; six frames on, the counter reads 9001.
        CmBillingAndroid.Instance.AnswerPaidOnce();
        Frames(1);
        Assert.Equal(2, ShopBuyItm.AlreadyBuyGame);
        Assert.Equal(2, PlayerPrefs.GetInt("AlreadyBuyGame"));
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Frames(5);
        Assert.Equal(9001, ShopBuyItm.PlayTime);
    }
}
