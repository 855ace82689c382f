/*
 * Drives the game through the town and Stage_4 to check the bag, equipping, the refine and enchant
 * texts, potions and pets, ground drops, the auto potion, the merchants and the smith. Each test
 * starts a level through the GameTest helpers and seeds RoleProp's static bag, wear and stat
 * fields directly. It then presses named UI objects and checks texts, slot arrays and stats. Town
 * runs 52 frames after starting Stage_0, OpenBag presses the menu button before the bag button,
 * and each test ends by calling NoErrors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The bag, item rules, loot, the merchant and the smith (B1-B5, S1, S2) in the town.</summary>
public class BagTests : GameTest
{
    static void Town()
    {
        Start("Stage_0");
        Frames(52);
    }

    static void OpenBag()
    {
        Press("MenuBut");
        Press("ItmBut");
    }

    [Fact]
    public void BagTabsShowEachKindAndTheSlotDetails()
    {
        Town();
        RoleProp.instence.AddItm(5, 1);
        RoleProp.instence.AddItm(516, 3);
        RoleProp.instence.AddItm(560, 2);
        OpenBag();
        // Three items of different kinds were added, and the first tab shows only the one
        // equipment, so box_0 is active and box_1 is not.
        Assert.True(Obj("box_0").activeSelf);
        Assert.False(Obj("box_1").activeSelf);
        Press("box_0");
        Assert.Equal("装备5", Text("ItmName"));
        Assert.Equal("装备5", Text("ItmDes1"));
        Assert.True(Obj("ItmType1But").activeSelf);
        // Switching to the second and third tabs reuses box_0 for that kind's first slot, and
        // 516's count of 3 shows in both ItmNumText and MyItmNum0.
        Press("ItmType2");
        Press("box_0");
        Assert.Equal("道具516", Text("ItmName"));
        Assert.Equal("数量3", Text("ItmNumText"));
        Assert.Equal("3", Text("MyItmNum0"));
        Press("ItmType3");
        Press("box_0");
        Assert.Equal("道具560", Text("ItmName"));
        Assert.Equal("数量2", Text("ItmNumText"));
        NoErrors();
    }

    [Fact]
    public void EquipRefusesBelowTheItemsLevelElseWearsItAndChangesStats()
    {
        Town();
        RoleProp.instence.AddItm(142, 1);
        RoleProp.RoleLVNum = 10;
        OpenBag();
        Press("box_0");
        // Item 142's text asks for level 47, so at level 10 it stays in bag slot 0 and wear slot 4
        // stays -1 (empty).
        Press("Type1ItmBut");
        Assert.Equal("需求主角达到47级!", Text("CannotuseText"));
        Assert.Equal(142, RoleProp.strc_itminfo1[0].int_itmid);
        Assert.Equal(-1, RoleProp.WearItm[4].int_itmid);

        // At level 60 the same presses move it: wear slot 4 takes 142, the bag slot empties, and
        // preciseNum rises by 13 over the value read before.
        RoleProp.RoleLVNum = 60;
        var precise = RoleProp.preciseNum;
        Press("box_0");
        Press("Type1ItmBut");
        Assert.Equal(142, RoleProp.WearItm[4].int_itmid);
        Assert.Equal(-1, RoleProp.strc_itminfo1[0].int_itmid);
        Assert.Equal(precise + 13, RoleProp.preciseNum);
        NoErrors();
    }

    [Fact]
    public void RefineAddsItsBonusOnceAndTheTextsSayRefineAndEnchantAsApplied()
    {
        Town();
        var def = RoleProp.def_physicalNum;
        // Writing the wear slot directly and calling ChangeProp recomputes the stats. The expected
        // defence is the old value plus 2 and plus 1 for ImproveNum1 = 1, counted once.
        RoleProp.WearItm[3].int_itmid = 3;
        RoleProp.WearItm[3].int_ImproveNum1 = 1;
        RoleProp.instence.ChangeProp();
        Assert.Equal(def + 2 + 1, RoleProp.def_physicalNum);

        RoleProp.instence.AddItm(3, 1);
        // ImproveNum1 = 2 shows as the refine part "+2", and ImproveNum2 = 1 with randAddType 4
        // shows as the enchant part "+1", with the enchant listed first.
        RoleProp.strc_itminfo1[0].int_ImproveNum1 = 2;
        RoleProp.strc_itminfo1[0].int_ImproveNum2 = 1;
        RoleProp.strc_itminfo1[0].int_randAddType = 4;
        OpenBag();
        Press("box_0");
        Assert.EndsWith("\n附魔：命中+1.炼化：基础属性+2.", Text("ItmDes2"));
        NoErrors();
    }

    [Fact]
    public void UsingItemsDropsTheCountAppliesPotionsRefusesAWeakerBuffAndGivesPets()
    {
        Town();
        RoleProp.instence.AddItm(516, 2);
        RoleProp.instence.AddItm(500, 1);
        RoleProp.instence.AddItm(501, 1);
        RoleProp.instence.AddItm(527, 1);
        RoleProp.RoleNowHpNum = 100;
        OpenBag();
        Press("ItmType2");
        Press("box_0");
        // Potion 516 lowers its stack from 2 to 1 and raises HP from 100 to 600, so it heals 500.
        Press("Type2ItmBut");
        Assert.Equal(1, RoleProp.strc_itminfo2[0].int_Num);
        Assert.Equal(600, RoleProp.RoleNowHpNum);
        Assert.Equal("数量1", Text("ItmNumText"));

        // Using potion 500 from box_1 empties that slot, so 501 shifts into slot 1, as the
        // assertion after it shows, and the crit buff becomes 20.
        Press("box_1");
        Press("Type2ItmBut");
        Assert.Equal(20, RoleProp.critNumMedicinal);
        Assert.Equal(501, RoleProp.strc_itminfo2[1].int_itmid);
        // Pressing box_1 again tries 501 while 500's buff is on; it is refused with the
        // stronger-potion text and stays in its slot.
        Press("box_1");
        Press("Type2ItmBut");
        Assert.Equal("有一个更强大的药剂在起作用!", Text("CannotuseText"));
        Assert.Equal(501, RoleProp.strc_itminfo2[1].int_itmid);

        // A potion's time running out ends its own buff only.
        Press("BackToGame");
        // Potion 502 adds a defence buff of 15. Setting timer 0 to 1 lets one frame run out the
        // crit buff, while the defence buff stays.
        RoleProp.instence.UseItmProp(502);
        RoleProp.MedicinalTimeNum[0] = 1;
        Frames(1);
        Assert.Equal(0, RoleProp.critNumMedicinal);
        Assert.Equal(15, RoleProp.def_physicalNumMedicinal);

        OpenBag();
        Press("ItmType2");
        Press("box_2");
        // The third slot now holds 527, which gives a pet of type 0 whose UsePet carries an
        // NPCProp.
        Press("Type2ItmBut");
        Assert.True(MyPet.HavePet);
        Assert.Equal(0, MyPet.PetType);
        Assert.NotNull(MyPet.instence.UsePet.GetComponent<NPCProp>());
        NoErrors();
    }

    [Fact]
    public void DeathEffectThrowsDropsThatLandAndWalkingOntoOneTakesItOnce()
    {
        Start("Stage_4");
        // Stage_4 has already thrown its drops when it starts, and no DeleteEff object is left in
        // the level.
        Assert.DoesNotContain(Engine.Objects, g => g.name == "DeleteEff");
        var drops = Obj("AllItmDrop").transform;
        Assert.True(drops.childCount >= 2);
        GameObject fixedDrop = null;
        foreach (Transform drop in drops)
            if (drop.GetComponentInChildren<RoleGetItm>().itmId == 542) fixedDrop = drop.gameObject;
        Assert.NotNull(fixedDrop);
        // After 60 frames the 542 drop must have landed, with y between -41 and -20.
        Frames(60);
        Assert.InRange(fixedDrop.transform.position.y, -41, -20);
        // Holding d walks the role right. The loop stops as soon as the drop compares null, after
        // at most 300 frames, and then one 542 must sit in material slot 0.
        Input.Hold("d");
        for (var i = 0; i < 300 && fixedDrop != null; i++) Frames(1);
        Assert.True(fixedDrop == null);
        Assert.Equal(542, RoleProp.strc_itminfo3[0].int_itmid);
        Assert.Equal(1, RoleProp.strc_itminfo3[0].int_Num);
        // The query is lazy, so Assert.Empty enumerates Engine.Objects again after 50 more frames:
        // exactly one pickup notice appears first, and it is gone by then.
        var notices = Engine.Objects.Where(g => g.name == "GetItmText(Clone)" && g.GetComponent<SpriteText>().Text == "拾取物品“道具542”");
        Assert.Single(notices);
        Frames(50);
        Assert.Empty(notices);
        NoErrors();
    }

    [Fact]
    public void AutoPotionDrinksBelowHalfHpOnlyWhenSwitchedOn()
    {
        Town();
        RoleProp.instence.AddItm(516, 2);
        // HP sits one below half. Two frames with UseHpPotion off drink nothing; once it is on,
        // one frame drinks one 516 (+500), e.g. with 1000 max HP, 499 becomes 999. The next frame
        // HP is above half, so the count stays 1.
        RoleProp.RoleNowHpNum = RoleProp.RoleAllHpNum / 2 - 1;
        Frames(2);
        Assert.Equal(2, RoleProp.strc_itminfo2[0].int_Num);
        RoleProp.UseHpPotion = true;
        Frames(1);
        Assert.Equal(1, RoleProp.strc_itminfo2[0].int_Num);
        Assert.Equal(RoleProp.RoleAllHpNum / 2 + 499, RoleProp.RoleNowHpNum);
        Frames(1);
        Assert.Equal(1, RoleProp.strc_itminfo2[0].int_Num);
        NoErrors();
    }

    [Fact]
    public void MerchantsSellTheirListsForGoldRefuseWithoutGoldOrRoomAndBuyBack()
    {
        Town();
        Assert.False(Obj("NPCSellBut").activeSelf);
        // The sell button stays hidden until the role's hit rect touches SellNpc1, and opening the
        // panel sets OperateLock.
        Physics2D.Touch(Obj("SellNpc1"), Obj("RoleHitRect"));
        Press("NPCSellBut");
        Assert.True(Get<UIPanel>("AllSellItmPanel").shown);
        Assert.True(Controler.OperateLock);
        Assert.True(Obj("SellItm_0").activeSelf);
        // SellItmList must hold twice as many children as merchant 1's list has items.
        Assert.Equal(ItmProp.AllSellItm[1].Length, Obj("SellItmList").transform.childCount - ItmProp.AllSellItm[1].Length);

        Press("SellItm_0");
        Assert.Equal("装备0", Text("NpcItmName"));
        RoleProp.GoldNum = 1000;
        // Equipment 0 costs 60, three times its sell price of 20. Two BuyRight presses keep the
        // count at 1, and buying leaves 940 gold with the item in slot 0 only.
        Press("BuyRight");
        Press("BuyRight");
        Assert.Equal("1", Text("BuyNumText"));
        Press("Buy");
        Assert.Equal(940, RoleProp.GoldNum);
        Assert.Equal(0, RoleProp.strc_itminfo1[0].int_itmid);
        Assert.Equal(-1, RoleProp.strc_itminfo1[1].int_itmid);
        // With 40 gold, below the price of 60, the buy is refused and no gold is taken.
        RoleProp.GoldNum = 40;
        Press("Buy");
        Assert.Equal("金币不足！", Text("NobagText"));
        Assert.Equal(40, RoleProp.GoldNum);

        RoleProp.GoldNum = 10000;
        // Filling every one of the HaveBagNum slots makes the buy fail for lack of room, again
        // without charging.
        for (var i = 0; i < RoleProp.HaveBagNum; i++) RoleProp.strc_itminfo1[i].int_itmid = 1;
        Press("Buy");
        Assert.Equal("背包已经满了！", Text("NobagText"));
        Assert.Equal(10000, RoleProp.GoldNum);

        // Selling the first equipment pays 40 and frees the last slot, so the remaining items move
        // up.
        Press("MyItmInSellType1");
        Press("box1_0");
        Press("Sell");
        Assert.Equal(10040, RoleProp.GoldNum);
        Assert.Equal(-1, RoleProp.strc_itminfo1[RoleProp.HaveBagNum - 1].int_itmid);
        Press("NPCSellBack");
        Assert.False(Get<UIPanel>("AllSellItmPanel").shown);
        Assert.False(Controler.OperateLock);

        // The potion merchant: a count up to what the gold affords, then count × price.
        Physics2D.Touch(Obj("SellNpc1"), Obj("RoleHitRect"), "Exit");
        // This merchant sells 500 at 30 a unit. With 100 gold, five BuyRight presses stop at 3 (3
        // × 30 = 90). With 1000 gold the count climbs from 3 to 8, and BuyLeft makes it 7. The buy
        // costs 210, leaving 790.
        Physics2D.Touch(Obj("SellNpc3"), Obj("RoleHitRect"));
        Press("NPCSellBut");
        Press("SellItm_0");
        Assert.Equal("道具500", Text("NpcItmName"));
        RoleProp.GoldNum = 100;
        for (var i = 0; i < 5; i++) Press("BuyRight");
        Assert.Equal("3", Text("BuyNumText"));
        RoleProp.GoldNum = 1000;
        for (var i = 0; i < 5; i++) Press("BuyRight");
        Press("BuyLeft");
        Assert.Equal("7", Text("BuyNumText"));
        Press("Buy");
        Assert.Equal(790, RoleProp.GoldNum);
        Assert.Equal(500, RoleProp.strc_itminfo2[0].int_itmid);
        Assert.Equal(7, RoleProp.strc_itminfo2[0].int_Num);
        NoErrors();
    }

    [Fact]
    public void SmithShowsMaterialsAndUpgradesByOneTakingThem()
    {
        Town();
        RoleProp.instence.AddItm(0, 1);
        RoleProp.instence.AddItm(542, 9);
        RoleProp.instence.AddItm(543, 5);
        Physics2D.Touch(Obj("ImprovedNpc1"), Obj("RoleHitRect"));
        Press("ImprovedBut1");
        Assert.True(Get<UIPanel>("AllImprovedPanel").shown);
        // The first equipment needs 8 of 542 and the player has 9, but none of the third material,
        // so the upgrade button is hidden.
        Press("box2_0");
        Assert.Equal("8", Text("Need1Num"));
        Assert.Equal("9", Text("Have1Num"));
        Assert.Equal("0", Text("Have3Num"));
        Assert.False(Obj("ImprovedBut").activeSelf);
        // A second stack of the first material does not stand in for the missing third.
        RoleProp.strc_itminfo3[2].int_itmid = 542;
        RoleProp.strc_itminfo3[2].int_Num = 9;
        Press("box2_0");
        Assert.False(Obj("ImprovedBut").activeSelf);

        // Adding one 562 supplies the third material, so the button shows.
        RoleProp.instence.AddItm(562, 1);
        Press("box2_0");
        Assert.True(Obj("ImprovedBut").activeSelf);
        // Choosing a material instead hides the button, which would upgrade that slot.
        Press("MyItmType3");
        Press("box2_1");
        Assert.False(Obj("ImprovedBut").activeSelf);
        Press("MyItmType1");
        Press("box2_0");
        // Upgrading raises ImproveNum1 to 1 and takes 8 from the first 542 stack, leaving 1. Slot
        // 1 then holds the untouched second stack of 9.
        Press("ImprovedBut");
        Assert.Equal(1, RoleProp.strc_itminfo1[0].int_ImproveNum1);
        Assert.Equal(542, RoleProp.strc_itminfo3[0].int_itmid);
        Assert.Equal(1, RoleProp.strc_itminfo3[0].int_Num);
        Assert.Equal(542, RoleProp.strc_itminfo3[1].int_itmid);
        Assert.Equal(9, RoleProp.strc_itminfo3[1].int_Num);
        Press("ImprovedBack");
        Assert.False(Get<UIPanel>("AllImprovedPanel").shown);
        NoErrors();
    }
}
