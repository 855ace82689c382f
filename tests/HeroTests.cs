/*
 * Drives the hero's levels through simulated keys, frames and collider touches, then checks the
 * scripts' static state, the hero's rigidbody and the objects the level holds. Most tests begin
 * with Play, which loads a level and waits out the fade-in before any input is given. Combat
 * results are steered by putting a Rolls generator into UnityEngine.Random.Source before each
 * Physics2D.Touch, so the hit consumes the queued values in order. Every test ends with NoErrors,
 * so an error logged by any script during the run fails the test as well.
 */
using UnityEngine;
using Xunit;

/// <summary>Hero control, combat, camera, stage change, level parts and effects (H1-H9).</summary>
public class HeroTests : GameTest
{
    /// <summary>
    /// Start already runs one frame; the 52 more are the wait the stage tests show releasing the
    /// input lock after the fade-in.
    /// </summary>
    static void Play(string level = "Stage_1")
    {
        Start(level);
        Frames(52);
    }

    /// <summary>
    /// Looked up on every use, because Obj prefers whichever object of that name is active at the
    /// moment of the call.
    /// </summary>
    static Transform Hero { get { return Obj("RoleRectRun").transform; } }

    [Fact]
    public void HoldingAOrDRunsThatWayAndReleasingStands()
    {
        Play();
        Assert.True(RoleRect.Grounded);
        // A held key stays down across frames until Release; three frames are enough to reach the
        // run state at a horizontal speed of 300.
        Input.Hold("d");
        Frames(3);
        Assert.Equal((int)RoleControl.HeroState.HeroRun, RoleControl.NowHeroState);
        Assert.Equal(300, Get<Rigidbody2D>("RoleRectRun").velocity.x);
        Assert.True(Hero.position.x > 0);
        Input.Release("d");
        // Releasing d first leaves only a held, so the facing turns to -1 and the Role object is
        // mirrored through a negative x scale.
        Input.Hold("a");
        Frames(2);
        Assert.Equal(-1, RoleControl.FaceDir);
        Assert.True(Obj("Role").transform.localScale.x < 0);
        Assert.Equal(-300, Get<Rigidbody2D>("RoleRectRun").velocity.x);
        Input.Release("a");
        Frames(2);
        Assert.Equal((int)RoleControl.HeroState.HeroStay, RoleControl.NowHeroState);
        // The stand state comes two frames after release, but the horizontal speed only reaches
        // zero after these 40 more frames.
        Frames(40);
        Assert.Equal(0, Get<Rigidbody2D>("RoleRectRun").velocity.x);
        Assert.NotNull(Get<SpriteRenderer>("Left1").sprite);
        // A tap lasts one frame, and the Down1 button must show the controller's pressed sprite
        // within that frame.
        Input.Tap("s");
        Frames(1);
        Assert.Same(Controler.instence.Dir1Press, Get<SpriteRenderer>("Down1").sprite);
        NoErrors();
    }

    [Fact]
    public void JumpLandsAgainOneMoreJumpOnTheWayDownThenNoneAndWaterSwims()
    {
        Play();
        // One tap gives state 2, a jump count of 1 and an upward speed above 450.
        Input.Tap("w");
        Frames(1);
        Assert.Equal(2, RoleControl.NowHeroState);
        Assert.Equal(1, RoleControl.dobleJump);
        Assert.True(Get<Rigidbody2D>("RoleRectRun").velocity.y > 450);
        // Thirty frames later the hero is in state 4, where a second tap still jumps and raises
        // the count to 2.
        Frames(30);
        Assert.Equal(4, RoleControl.NowHeroState);
        Input.Tap("w");
        Frames(1);
        Assert.Equal(2, RoleControl.dobleJump);
        Assert.True(Get<Rigidbody2D>("RoleRectRun").velocity.y > 450);
        Frames(30);
        // A third tap after two jumps adds no upward speed, so the hero keeps falling until it
        // lands.
        Input.Tap("w");
        Frames(1);
        Assert.True(Get<Rigidbody2D>("RoleRectRun").velocity.y < 0);
        Frames(60);
        Assert.True(RoleRect.Grounded);
        Assert.Equal(0, RoleControl.NowHeroState);
        // Landing leaves the hero's y at -0.5, compared to one decimal place.
        Assert.Equal(-0.5f, Hero.position.y, 1);

        // At x 2700 the hero is in the level's water, where drag is 10 and the fall stays slower
        // than -100.
        Hero.position = new Vector3(2700, 100, 0);
        Frames(50);
        Assert.True(RoleRect.InWater);
        Assert.Equal(10, Get<Rigidbody2D>("RoleRectRun").drag);
        Assert.True(Get<Rigidbody2D>("RoleRectRun").velocity.y > -100);
        // A tap in water swims upward without counting as a jump, so the count stays 0.
        Input.Tap("w");
        Frames(1);
        Assert.Equal(0, RoleControl.dobleJump);
        Assert.True(Get<Rigidbody2D>("RoleRectRun").velocity.y > 100);
        NoErrors();
    }

    [Fact]
    public void HoldingHChainsTheFourAttacksAsEachClipEnds()
    {
        Play();
        // Each attack clip lasts 27 frames: 20 frames in, the hero is still in the previous state
        // and not on its last frame, and 7 frames later the next state begins, giving 6, 7, 8 and
        // 9 in turn.
        Input.Hold("h");
        Frames(1);
        Assert.Equal(6, RoleControl.NowHeroState);
        Assert.True(RoleProp.isPhyAtk);
        foreach (var state in new[] { 7, 8, 9 })
        {
            Frames(20);
            Assert.Equal(state - 1, RoleControl.NowHeroState);
            Assert.False(Get<RoleControl>("Role").isLastFrame());
            Frames(7);
            Assert.Equal(state, RoleControl.NowHeroState);
        }
        // After release the last attack finishes and the hero is back in state 0 within 30 frames.
        Input.Release("h");
        Frames(30);
        Assert.Equal(0, RoleControl.NowHeroState);
        NoErrors();
    }

    [Fact]
    public void EnemyHitsRollMissDefenceResistCritAndDamageWithProtectionAfterAHit()
    {
        Play();
        TeachStep.TeachStepNum = 30;
        var hp = RoleProp.RoleNowHpNum;
        var npc = Get<NPCProp>("Npc");
        GameObject attack = Obj("NpcAtkRect"), hitBox = Obj("RoleHitRect");

        // A Rolls queue feeds the hit's rolls in order, repeating its last value: a single 90 must
        // end in a miss, and 50 then 5 in a defence that leaves HP unchanged.
        UnityEngine.Random.Source = new Rolls(90);
        Physics2D.Touch(attack, hitBox);
        Assert.NotNull(Obj("MissText(Clone)"));
        UnityEngine.Random.Source = new Rolls(50, 5);
        Physics2D.Touch(attack, hitBox);
        Assert.NotNull(Obj("DefenseText(Clone)"));
        Assert.Equal(hp, RoleProp.RoleNowHpNum);

        // With the rolls 50, 50, 50, 0, 100, 0 the hit is a critical for 10 damage and puts the
        // hero into state 5.
        UnityEngine.Random.Source = new Rolls(50, 50, 50, 0, 100, 0);
        Physics2D.Touch(attack, hitBox);
        Assert.Equal("10", Text("BaojiText(Clone)"));
        Assert.Equal(hp - 10, RoleProp.RoleNowHpNum);
        Assert.Equal(5, RoleControl.NowHeroState);

        // An equal hit straight after does nothing, because the protection after a hit is still
        // running.
        UnityEngine.Random.Source = new Rolls(50, 50, 50, 50, 100, 0);
        Physics2D.Touch(attack, hitBox);
        Assert.Equal(hp - 10, RoleProp.RoleNowHpNum);

        // The 101 frames outlast that protection; clearing isPhyAtk makes the next hit one that a
        // third roll of 5 resists.
        Frames(101);
        npc.isPhyAtk = false;
        UnityEngine.Random.Source = new Rolls(50, 50, 5);
        Physics2D.Touch(attack, hitBox);
        Assert.NotNull(Obj("ResistText(Clone)"));
        // Unresisted, this hit deals 6, so the total loss is 10 + 6 = 16.
        UnityEngine.Random.Source = new Rolls(50, 50, 50, 50, 100, 0);
        Physics2D.Touch(attack, hitBox);
        Assert.Equal("6", Text("BeHitText(Clone)"));
        Assert.Equal(hp - 16, RoleProp.RoleNowHpNum);
        // The number is kept so its scale can be seen still differing from one at 40 frames, and
        // every Text(Clone) gone two frames later.
        var number = Obj("BeHitText(Clone)").transform;
        Frames(40);
        Assert.NotEqual(Vector3.zero, number.localScale - Vector3.one);
        Frames(2);
        Assert.DoesNotContain(Engine.Objects, g => g.name.EndsWith("Text(Clone)"));
        NoErrors();
    }

    [Fact]
    public void CameraFollowsTheHeroInsideTheMapsMarks()
    {
        Play();
        // At x 1000 the camera takes the hero's x, with its y at 240.
        Hero.position = new Vector3(1000, 0, 0);
        Frames(1);
        Assert.Equal(1000, Obj("Main Camera").transform.position.x);
        Assert.Equal(240, Obj("Main Camera").transform.position.y);
        // Past the map's marks the camera stops: the hero at 2900 gives 2600, and the hero at -300
        // gives 0.
        Hero.position = new Vector3(2900, 0, 0);
        Frames(1);
        Assert.Equal(2600, Obj("Main Camera").transform.position.x);
        Hero.position = new Vector3(-300, 0, 0);
        Frames(1);
        Assert.Equal(0, Obj("Main Camera").transform.position.x);
        NoErrors();
    }

    [Fact]
    public void EndCheckFadesToTheNextMapAndAfterTheLastBackToStage0()
    {
        Play();
        Assert.True(Obj("Map1").activeSelf);
        // Touching EndCheck stops time at once; 100 frames later map 2 is shown, the hero is back
        // at x 0 and slot 0 is marked as saved.
        Hero.position = new Vector3(2990, 0, 0);
        Physics2D.Touch(Obj("RoleRectRun"), Obj("EndCheck"));
        Assert.Equal(0, Time.timeScale);
        Frames(100);
        Assert.Equal(2, CameraPos.StageNum);
        Assert.False(Obj("Map1").activeSelf);
        Assert.True(Obj("Map2").activeSelf);
        Assert.Equal(0, Hero.position.x);
        Assert.Equal(1, PlayerPrefs.GetInt("SV0HaveSavefile"));
        // A further 100 frames are needed before the operation lock is released.
        Frames(100);
        Assert.False(Controler.OperateLock);

        // With the stage number at 4 the end check loads Stage_0 and resets the stage number to 1.
        CameraPos.StageNum = 4;
        Physics2D.Touch(Obj("RoleRectRun"), Obj("EndCheck"));
        Frames(101);
        Assert.Equal("Stage_0", Application.loadedLevelName);
        Assert.Equal(1, CameraPos.StageNum);
        NoErrors();
    }

    [Fact]
    public void LevelPartsCarryMoveAndTurnAsTheirCodeSays()
    {
        Play();
        var plat = Obj("MovePlat1").transform;
        // Placed 100 above the first moving platform, the hero rides it after 20 frames: over the
        // next 10 both move by the same x, to three decimals, and the platform moves right.
        Hero.position = plat.position + new Vector3(0, 100, 0);
        Frames(20);
        var x = Hero.position.x;
        var platX = plat.position.x;
        Frames(10);
        Assert.True(RoleRect.Grounded);
        Assert.Equal(plat.position.x - platX, Hero.position.x - x, 3);
        Assert.True(plat.position.x > platX);

        // The tipping platform turns half a circle under the hero, then stops and is solid again.
        var tip = Obj("MovePlat4").transform;
        Hero.position = tip.position + new Vector3(-20, 100, 0);
        // With no speed left, the hero drops onto the tipping platform 20 left of its position.
        Get<Rigidbody2D>("RoleRectRun").velocity = Vector2.zero;
        Frames(60);
        Assert.True(Get<BoxCollider2D>("MovePlat4").enabled);
        Assert.Equal(180, tip.eulerAngles.z, 2);

        // Touching NomalGround while the hero's box is a trigger must turn it back into a solid
        // collider.
        Get<BoxCollider2D>("RoleRectRun").isTrigger = true;
        Physics2D.Touch(Obj("NomalGround"), Obj("RoleRectRun"));
        Assert.False(Get<BoxCollider2D>("RoleRectRun").isTrigger);

        // Standing on the spring pad the hero jumps; coming back down into it launches it.
        Hero.position = new Vector3(Obj("MovePlat8").transform.position.x, 0, 0);
        Get<Rigidbody2D>("RoleRectRun").velocity = Vector2.zero;
        Frames(10);
        // The tap gives an upward speed between 1 and 900; the loop then waits up to 90 frames for
        // the pad to launch the hero above 900, in jump state 2.
        Input.Tap("w");
        Frames(3);
        Assert.InRange(Get<Rigidbody2D>("RoleRectRun").velocity.y, 1, 900);
        for (var i = 0; i < 90 && Get<Rigidbody2D>("RoleRectRun").velocity.y < 900; i++) Frames(1);
        Assert.True(Get<Rigidbody2D>("RoleRectRun").velocity.y > 900);
        Assert.Equal(2, RoleControl.NowHeroState);

        // MapRoate turns 0.05 degrees per frame, and Program.Show reports the new angle to two
        // decimals.
        var angle = Obj("MapRoate").transform.eulerAngles.z;
        Frames(1);
        Assert.Equal(angle + 0.05f, Obj("MapRoate").transform.eulerAngles.z, 3);
        // ColorChange's red channel must already be below 1, and ChangePhy must carry an
        // EdgeCollider2D.
        Assert.True(Get<SpriteRenderer>("ColorChange").material.color.r < 1);
        Assert.Contains(", rotation " + (angle + 0.05f).ToString("F2"), Player.Program.Show("MapRoate"));
        Assert.Contains(", colour RGBA(", Player.Program.Show("ColorChange"));
        Assert.NotNull(Get<EdgeCollider2D>("ChangePhy"));
        NoErrors();
    }

    [Fact]
    public void Stage5GuardsShowOneAtATime()
    {
        Play("Stage_5");
        Assert.True(Obj("Boss0").activeSelf);
        Assert.False(Obj("Boss3").activeSelf);
        // Activating guard 3 hides guard 0, so only one guard is shown.
        Mission5Logic.instence.ActiveBossByid(3);
        Assert.False(Obj("Boss0").activeSelf);
        Assert.True(Obj("Boss3").activeSelf);
        // Boss3 is not found under the Mission5Logic object, neither by type nor by name.
        Assert.Null(Obj("Boss3").GetComponentInParent<Mission5Logic>());
        Assert.Null(Obj("Boss3").GetComponentInParent("Mission5Logic"));
        NoErrors();
    }

    [Fact]
    public void EffectsPlayTheirClipsAndRemoveThemselves()
    {
        // Start without Play's 52-frame wait, so the effects are seen from the level's first
        // frame.
        Start("Stage_4");
        Assert.NotNull(Obj("EffectRun"));
        Assert.DoesNotContain(Engine.Objects, g => g.name == "DeleteEff");
        Assert.True(Obj("AllItmDrop").transform.childCount > 0);
        // After 26 frames BossLeiEffRun is gone, EffectRun is in state 2 and BeIntervolution is
        // set; 100 more frames remove the other listed effects and clear the flag.
        Frames(26);
        Assert.DoesNotContain(Engine.Objects, g => g.name == "BossLeiEffRun");
        Assert.Equal(2, Get<EffectRun>("EffectRun").NowState);
        Assert.True(Controler.instence.BeIntervolution);
        Frames(100);
        Assert.DoesNotContain(Engine.Objects, g => g.name == "BossDimianShandian" || g.name == "EffectRun" || g.name == "BossChanraoEffRun");
        Assert.False(Controler.instence.BeIntervolution);
        // BossXuanfengEffRun outlasts the others and is gone only after 400 more frames.
        Frames(400);
        Assert.DoesNotContain(Engine.Objects, g => g.name == "BossXuanfengEffRun");
        NoErrors();
    }

    [Fact]
    public void ExperiencePastTheCapRaisesTheLevelAndGivesPoints()
    {
        Play();
        // ChangeProp runs after the level is set to 1 and before the stat points are read.
        RoleProp.RoleLVNum = 1;
        RoleProp.instence.ChangeProp();
        var points = RoleProp.PropCanAddNum;
        RoleProp.RoleNowHpNum = 1;
        // At level 1, 300 experience raises the level to 2 with 75 left over, adds 5 stat points
        // and 1 skill point, refills HP and turns 100 gold into 110.
        RoleProp.instence.getExpAndGold(10, 300);
        Assert.Equal(2, RoleProp.RoleLVNum);
        Assert.Equal(75, RoleProp.RoleNowExpNum);
        Assert.Equal(points + 5, RoleProp.PropCanAddNum);
        Assert.Equal(1, RoleProp.SkillCanAddNum);
        Assert.Equal("1", Text("SkillPointNumText1"));
        Assert.Equal(RoleProp.RoleAllHpNum, RoleProp.RoleNowHpNum);
        Assert.Equal(110, RoleProp.GoldNum);

        // At level 60 even 100000 experience changes neither the level nor the 75 stored before.
        RoleProp.RoleLVNum = 60;
        RoleProp.instence.getExpAndGold(0, 100000);
        Assert.Equal(60, RoleProp.RoleLVNum);
        Assert.Equal(75, RoleProp.RoleNowExpNum);
        NoErrors();
    }
}
