/*
 * Exercises the skill tree, the HUD skill buttons, the pet panel, quests and the tutorial through
 * presses, mouse positions and collider touches. Play loads a level and waits 52 frames; the
 * tutorial tests instead start from MainMenu or Stage_6 and step through the prompts as they
 * become active. Mouse puts the pointer over an object with the button held or not for one frame,
 * then leaves it there released, so a held click lasts exactly one frame.
 */
using UnityEngine;
using Xunit;

/// <summary>Skills, casting, the pet, quests and the tutorial (K1, K2, P1, Q1, Q2, T1).</summary>
public class SkillPetQuestTests : GameTest
{
    static void Play(string level)
    {
        Start(level);
        Frames(52);
    }

    [Fact]
    public void SkillTreeShowsSkillsAndSpendsPointsOnlyWhenPrerequisitesAllow()
    {
        Play("Stage_1");
        // All 13 skill entries are replaced with new ones so that every skill starts at zero, and
        // three points are given.
        for (var i = 0; i < 13; i++) RoleProp.SkillAddNum[i] = new RoleProp.SkillTreeAdd();
        RoleProp.SkillCanAddNum = 3;
        Frames(1);
        Press("MenuBut");
        Press("SkillBut");
        Press("RadioSkill0");
        Assert.Equal("剑术训练:", Text("Skillname"));
        Assert.Equal("技能等级：0 / 5", Text("SkillDes4"));
        // Skill 2 starts locked with a black button, and pressing it spends nothing.
        Assert.False(RoleProp.SkillAddNum[2].Canadd);
        Assert.Equal(Color.black, Get<UIButton>("ButSkill2").Color);
        Press("ButSkill2");
        Assert.Equal(0, RoleProp.SkillAddNum[2].AddNum);
        // Two points go into skill 0, leaving 1; a frame later skill 2 is unlocked and its button
        // turns white.
        Press("ButSkill0", 2);
        Press("RadioSkill1");
        Press("ButSkill0");
        Assert.Equal(2, RoleProp.SkillAddNum[0].AddNum);
        Assert.Equal("1", Text("SkillPointNumText1"));
        Frames(1);
        Assert.True(RoleProp.SkillAddNum[2].Canadd);
        Assert.Equal(Color.white, Get<UIButton>("ButSkill2").Color);

        // With skills 1 and 2 at 2 points, skill 3 takes the last point and shows SkillIcon1
        // again; a further press does nothing with no points left.
        RoleProp.SkillAddNum[1].AddNum = 2;
        RoleProp.SkillAddNum[2].AddNum = 2;
        Obj("SkillIcon1").SetActive(false);
        Frames(1);
        Press("ButSkill3");
        Assert.Equal(1, RoleProp.SkillAddNum[3].AddNum);
        Assert.True(Obj("SkillIcon1").activeSelf);
        Press("ButSkill3");
        Assert.Equal(1, RoleProp.SkillAddNum[3].AddNum);
        Assert.Equal(0, RoleProp.SkillCanAddNum);
        NoErrors();
    }

    [Fact]
    public void SummonAndShieldCostMpRunTheirTimersAndChangeHpThroughTheHudButtons()
    {
        Play("Stage_1");
        Obj("RoleRectRun").transform.position = new Vector3(500, 0, 0);
        Mouse("AllATKRect", false);
        var hp = RoleProp.RoleNowHpNum;
        var mp = RoleProp.RoleNowMpNum;
        // One held click on the summon button sets its timer to 2999, adds 1000 HP and 1000 shield
        // and takes MPUseNum[1] MP; a second click takes no more MP.
        Mouse("button_skill2", true);
        Assert.Equal(2999, Controler.SummonTime);
        Assert.Equal(hp + 1000, RoleProp.RoleNowHpNum);
        Assert.Equal(1000, RoleProp.HuDunNum);
        Assert.Equal(mp - ItmProp.MPUseNum[1], RoleProp.RoleNowMpNum);
        Assert.True(Obj("soul_beast").activeSelf);
        Mouse("button_skill2", true);
        Assert.Equal(mp - ItmProp.MPUseNum[1], RoleProp.RoleNowMpNum);

        // The shield starts its own 2999 timer and a cooldown text of 60, which reads 59 after 49
        // more frames.
        Mouse("button_skill3", true);
        Assert.Equal(2999, Controler.HuDunTime);
        Assert.Equal("60", Text("SkillCD3"));
        Assert.True(RoleProp.HaveHuDun);
        Assert.True(Obj("defense").activeSelf);
        Mouse("button_skill3", false);
        // Both go with the hero, the companion 50 behind the side it faces.
        var heroX = Obj("RoleRectRun").transform.position.x;
        Assert.Equal(heroX - RoleControl.FaceDir * 50, Obj("soul_beast").transform.position.x, 1);
        Assert.Equal(heroX, Obj("defense").transform.position.x, 1);
        Frames(49);
        Assert.Equal("59", Text("SkillCD3"));
        // The shield is gone 1500 frames after its click (1 + 1 + 49 + 1449), the companion after
        // 500 more.
        Frames(1449);
        Assert.False(RoleProp.HaveHuDun);
        Assert.False(Obj("defense").activeSelf);
        Frames(500);
        Assert.False(Obj("soul_beast").activeSelf);

        var x = Obj("RoleRectRun").transform.position.x;
        // Three held clicks on the Right1 arrow move the hero right.
        for (var i = 0; i < 3; i++) Mouse("Right1", true);
        Assert.True(Obj("RoleRectRun").transform.position.x > x);
        NoErrors();
    }

    [Fact]
    public void TheTownHidesTheAttackGroupSoASkillButtonCantBeClicked()
    {
        Play("Stage_0");
        Mouse("AllATKRect", false);
        // In Stage_0 the attack button group is inactive, so the pointer over AllATKRect reaches
        // no skill button.
        Assert.False(Obj("AllATKBut").activeSelf);
        NoErrors();
    }

    /// <summary>The pointer over the object for one frame, the left button held or not.</summary>
    static void Mouse(string name, bool held)
    {
        Input.SetMouse(Obj(name).transform.position, held);
        Frames(1);
        // The second call keeps the pointer over the object but ends the click.
        Input.SetMouse(Obj(name).transform.position, false);
    }

    [Fact]
    public void PetPanelPointsLevelUpAndReviveForGold()
    {
        Play("Stage_1");
        // Item 527, used from the second item tab, becomes the pet, with power 13.
        RoleProp.instence.AddItm(527, 1);
        Press("MenuBut");
        Press("ItmBut");
        Press("ItmType2");
        Press("box_0");
        Press("Type2ItmBut");
        Assert.Equal("13", MyPet.instence.powerText.Text);
        // Three hundred experience raises the pet with the hero: level 2, power 15 and HP 15 * 75
        // = 1125.
        RoleProp.instence.getExpAndGold(0, 300);
        Assert.Equal(2, MyPet.PetLv);
        Assert.Equal(2, MyPet.instence.UsePet.GetComponent<NPCProp>().NPCLv);
        Assert.Equal("15", MyPet.instence.powerText.Text);
        Assert.Equal(15 * 75, MyPet.PetHP);

        MyPet.PetIsLive = false;
        Press("PetAtrbBut");
        Assert.True(Obj("HavePetItm").activeSelf);
        // Adding a point raises power to 16 and the points text drops to 14; taking it back
        // restores power 15 and 15 points.
        Press("Petadd1");
        Assert.Equal("16", MyPet.instence.powerText.Text);
        Assert.Equal("14", Text("PetPropNumText1"));
        Press("Petminus1");
        Assert.Equal("15", MyPet.instence.powerText.Text);
        Assert.Equal(15, MyPet.PetCanAddNum);

        // With the pet dead, 500 gold shows the no-gold text instead of the question; at 5000 the
        // revive costs 2000, leaving 3000.
        RoleProp.GoldNum = 500;
        Press("RelivePat");
        Assert.True(Obj("NogoldRelivePetText").activeSelf);
        Assert.False(Obj("RelivePetRect").activeSelf);
        RoleProp.GoldNum = 5000;
        Press("RelivePat");
        Assert.Equal("复活宠物需要花费2000金币，是否复活？", Text("ReliveText"));
        Press("YesBut");
        Assert.True(MyPet.PetIsLive);
        Assert.Equal(3000, RoleProp.GoldNum);
        NoErrors();
    }

    [Fact]
    public void QuestGiverOffersAcceptsAndPaysOutThenTheFollowUpStarts()
    {
        Play("Stage_0");
        // Touching the quest giver with the hero's hit box makes QuestBut usable; accepting the
        // offered quest sets its state to 1.
        Physics2D.Touch(Obj("QuestNpc0"), Obj("RoleHitRect"));
        Press("QuestBut");
        Assert.True(Get<UIPanel>("AllTaskPanel").shown);
        Press("TaskCho0");
        Assert.Equal("对话30", Text("TaskText"));
        Press("TaskTalkBut");
        Press("TaskAcceptBut");
        Assert.Equal(1, RoleProp.PlayerTask[0].TaskState);

        // A second talk moves the quest to state 2; finishing pays 100 gold, puts item 516 in the
        // first slot of strc_itminfo2, sets state 3 and starts quest 1.
        Physics2D.Touch(Obj("QuestNpc0"), Obj("RoleHitRect"));
        Press("QuestBut");
        Press("TaskCho0");
        Press("TaskTalkBut");
        Assert.Equal(2, RoleProp.PlayerTask[0].TaskState);
        var gold = RoleProp.GoldNum;
        Press("TaskFinBut");
        Assert.Equal(3, RoleProp.PlayerTask[0].TaskState);
        Assert.Equal(gold + 100, RoleProp.GoldNum);
        Assert.Equal(516, RoleProp.strc_itminfo2[0].int_itmid);
        Assert.Equal(1, RoleProp.PlayerTask[1].TaskState);
        NoErrors();
    }

    [Fact]
    public void QuestLogListsQuestsInProgressAndDoneWithTheirDetails()
    {
        Play("Stage_1");
        // State 2 is listed as done in green and state 1 as in progress; an entry without a quest
        // gets the no-quest text.
        RoleProp.PlayerTask[0].TaskState = 2;
        RoleProp.PlayerTask[1].TaskState = 1;
        Press("MenuBut");
        Press("TaskBut");
        Assert.Equal("任务0(完成)", TaskLogic.instence.TaskText[0].Text);
        Assert.Equal(Color.green, TaskLogic.instence.TaskText[0].Color);
        Assert.Equal("任务1(进行中)", TaskLogic.instence.TaskText[1].Text);
        Assert.Equal("未发现任务", TaskLogic.instence.TaskText[2].Text);
        // item2 opens quest 1's details and its first progress marker; item3 opens the empty
        // entry.
        Press("item2");
        Assert.Equal("任务1", Text("TaskName"));
        Assert.Equal("任务1说明", Text("TaskDesc"));
        Assert.Equal("金币200 经验100", Text("TaskReward"));
        Assert.True(TaskLogic.instence.TaskJd[0].gameObject.activeSelf);
        Press("item3");
        Assert.Equal("未发现任务", Text("TaskName"));
        NoErrors();
    }

    [Fact]
    public void TutorialTalksTeachesMovingAndCanBeSkippedToStage0()
    {
        // Start and two NextPage load Stage_6; 60 frames later step 1 is reached with time stopped
        // and the first talk line shown.
        Start("MainMenu");
        Press("Start");
        Press("NextPage");
        Press("NextPage");
        Frames(60);
        Assert.Equal(1, TeachStep.TeachStepNum);
        Assert.True(Get<UIPanel>("GameTalkPanel").shown);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("对话0", Text("talkText"));
        Press("QuitTeach");
        Assert.True(Obj("QuitTeachRect").activeSelf);
        Press("QuitTeachNo");
        Assert.False(Obj("QuitTeachRect").activeSelf);
        for (var i = 0; i < 3; i++) Press("TalkNext");
        Assert.Equal("对话3", Text("talkText"));
        Assert.False(Obj("TalkNext").activeSelf);
        // The prompt moves to step 2 and restarts time, and the hero then walks right for 20
        // frames with no key held.
        Press("TeachRight");
        Assert.Equal(2, TeachStep.TeachStepNum);
        Assert.Equal(1, Time.timeScale);
        var x = Obj("RoleRectRun").transform.position.x;
        Frames(20);
        Assert.True(Obj("RoleRectRun").transform.position.x > x);

        Frames(40);
        Press("TeachLeft");
        Frames(60);
        Press("TeachUp");
        Frames(70);
        Press("TeachUpRight");
        Assert.Equal(5, TeachStep.TeachStepNum);
        Frames(100);
        Assert.Equal("对话7", Text("talkText"));
        Press("QuitTeach");
        // Confirming the quit loads Stage_0 with the hero at level 1 and, after 60 frames, step
        // 19.
        Press("QuitTeachYes");
        Assert.Equal("Stage_0", Application.loadedLevelName);
        Assert.Equal(1, RoleProp.RoleLVNum);
        Frames(60);
        Assert.Equal(19, TeachStep.TeachStepNum);
        NoErrors();
    }

    [Fact]
    public void TutorialHoldsTheHeroAtBossCheckAndTalksOnceItStandsThere()
    {
        Start("Stage_6");
        Frames(60);
        // Each line of the opening dialogue waits for its prompt.
        var prompts = new[] { "TalkNext", "TeachRight", "TeachLeft", "TeachUp", "TeachUpRight", "TeachAttack" };
        // At most 40 rounds: each presses whichever prompts are active, 100 frames apiece, until
        // step 7 is reached.
        for (var i = 0; i < 40 && TeachStep.TeachStepNum < 7; i++)
        {
            foreach (var prompt in prompts)
                if (AutoSpriteControlBase.PressControl(prompt)) Frames(100);
            Frames(20);
        }
        Assert.Equal(7, TeachStep.TeachStepNum);
        Input.Hold("d");
        Frames(400);
        var hero = Obj("RoleRectRun").transform.position;
        Assert.Equal(Obj("BossCheck").transform.position.x, hero.x);
        Assert.True(RoleRect.Grounded);
        Assert.True(Controler.OperateLock);
        Assert.Equal("对话13", Text("talkText"));
        NoErrors();
    }
}
