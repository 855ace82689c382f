/*
 * Drives the bag panel. Start clones one background and one radio-button slot per bag cell into a
 * nine-column grid inside a scroll list, locks the cells past the owned count, and routes every
 * slot and tab to two listeners. The tab handlers call initItmType1, 2 or 3, which set itmTypeCho
 * and redraw the slots from RoleProp's equipment, usable-item or task-item array. Selecting a slot
 * stores its index in wearEquIdx and fills the name and description labels. The action button then
 * runs MenuSta_OPR after a press animation; it equips or uses that slot's item, compacts the array
 * when a slot empties, and refreshes icons and counts.
 */
using UnityEngine;

public class AllBagInit : MonoBehaviour {
    /// <summary>
    /// Assigned in Start, so it stays null until this component has started.
    /// </summary>
    public static AllBagInit instence { get; private set; }

    public GameObject OneBGButton;
    public GameObject LockButton;
    public GameObject OneBox;
    public GameObject MyItmInSell;
    /// <summary>
    /// Both listeners set this flag and the handler they lead to clears it; while it is true,
    /// further presses are ignored.
    /// </summary>
    private bool ButtonLock;
    /// <summary>
    /// Indexed by bag slot. Start fills only the first RoleProp.AllBagNum entries, so that count
    /// must not exceed 255 or the writes go past the arrays' end.
    /// </summary>
    public GameObject[] BgObj = new GameObject[255];
    public UIRadioBtn[] AllItmBox = new UIRadioBtn[255];
    public SimpleSprite[] MyItmIcon = new SimpleSprite[255];
    public SpriteText[] MyItmNum = new SpriteText[255];
    public GameObject AllBox;
    public UIScrollList SldRect;
    /// <summary>
    /// Name of the last accepted pressed object; MenuSta_OPR and MenuSta_OPRRadio switch on it to
    /// decide what to do.
    /// </summary>
    private string ButtonName;
    /// <summary>
    /// Index of the currently selected slot in whichever tab is open; the equip, use and cancel
    /// actions all act on it.
    /// </summary>
    private int wearEquIdx;

    public UIRadioBtn ItmType1;
    public UIRadioBtn ItmType2;
    public UIRadioBtn ItmType3;
    /// <summary>
    /// 0 shows equipment from strc_itminfo1, 1 shows usable items from strc_itminfo2 and 2 shows
    /// task items from strc_itminfo3; only the initItmType methods change it.
    /// </summary>
    public int itmTypeCho = 0;
    public GameObject ItmType1But;
    public GameObject ItmType2But;
    public GameObject ItmType3But;
    public UIButton Type1ItmBut;
    public UIButton Type1CancelBut;
    public UIButton Type2ItmBut;
    public UIButton Type2CancelBut;

    private SpriteText ItmName;
    private SpriteText ItmDes1;
    private SpriteText ItmDes2;
    private SpriteText ItmDes3;
    private SpriteText ItmNumText;

    /// <summary>
    /// Frames left before the warning text is hidden again; Update lowers it by one each frame.
    /// </summary>
    private int ShowCannotuseTime;
    private GameObject CannotuseText;


    // Use this for initialization
    void Start() {
        instence = this;
        ShowCannotuseTime = 0;
        // The reference is kept because the object is deactivated right after, and GameObject.Find
        // does not return inactive objects.
        CannotuseText = GameObject.Find("CannotuseText");
        CannotuseText.SetActive(false);
        // Gives the grid root the list-item container, so that SldRect can take the whole grid as
        // one list item below.
        AllBox.AddComponent<UIListItemContainer>();
        ItmName = GameObject.Find("ItmName").GetComponent<SpriteText>();
        ItmDes1 = GameObject.Find("ItmDes1").GetComponent<SpriteText>();
        ItmDes2 = GameObject.Find("ItmDes2").GetComponent<SpriteText>();
        ItmDes3 = GameObject.Find("ItmDes3").GetComponent<SpriteText>();
        ItmNumText = GameObject.Find("ItmNumText").GetComponent<SpriteText>();
        //初始化所有物品栏 最大255.
        for (int i = 0; i < RoleProp.AllBagNum; i++) {
            GameObject tempBG = Instantiate(OneBGButton) as GameObject;
            GameObject tempBox = Instantiate(OneBox) as GameObject;
            tempBG.transform.parent = AllBox.transform;
            tempBox.transform.parent = AllBox.transform;
            // Nine cells per row, 70 units apart horizontally and 60 vertically, starting at
            // (-280, 62). For example, slot 10 lands in row 1, column 1, at (-210, 2). The slot
            // sits at z -2, in front of its background at z -1.
            tempBG.transform.localPosition = new Vector3(-280 + (i % 9) * 70, 62 - (i / 9) * 60, -1);
            tempBox.transform.localPosition = new Vector3(-280 + (i % 9) * 70, 62 - (i / 9) * 60, -2);
            BgObj[i] = tempBG;
            BgObj[i].name = "BgObj_" + i;
            AllItmBox[i] = tempBox.GetComponent<UIRadioBtn>();
            AllItmBox[i].name = "box_" + i;
            MyItmIcon[i] = AllItmBox[i].GetComponentInChildren<SimpleSprite>();
            MyItmIcon[i].name = "MyItmIcon" + i;
            MyItmNum[i] = AllItmBox[i].GetComponentInChildren<SpriteText>();
            MyItmNum[i].name = "MyItmNum" + i;
            // Every slot shares Button_Listen2, which later tells the slots apart by the "box_" +
            // i name set just above.
            SetButton(ref AllItmBox[i], "box_" + i, Button_Listen2);
            BgObj[i] = tempBG;
            // Cells at or beyond the owned count have their slot hidden and a lock icon parented
            // to the background, placed just in front of it.
            if (i >= RoleProp.HaveBagNum) {
                AllItmBox[i].gameObject.SetActive(false);
                GameObject tempObj = Instantiate(LockButton) as GameObject;
                tempObj.transform.parent = tempBG.transform;
                tempObj.transform.localPosition = new Vector3(0, 0, -1);
            }
        }
        //初始化滑动组件.
        SldRect.AddItem(AllBox);
        SetButton(ref ItmType1, "ItmType1", Button_Listen2);
        SetButton(ref ItmType2, "ItmType2", Button_Listen2);
        SetButton(ref ItmType3, "ItmType3", Button_Listen2);
        ItmType1But = GameObject.Find("ItmType1But");
        ItmType2But = GameObject.Find("ItmType2But");
        // The five labels must already have been found above before this blanks them.
        ClearText();
        // The action and cancel buttons go to Button_Listen1, which plays a press animation before
        // anything happens.
        SetButton(ref Type1ItmBut, "Type1ItmBut", Button_Listen1);
        SetButton(ref Type1CancelBut, "Type1CancelBut", Button_Listen1);
        SetButton(ref Type2ItmBut, "Type2ItmBut", Button_Listen1);
        SetButton(ref Type2CancelBut, "Type2CancelBut", Button_Listen1);
    }

    void Update() {
        // Counts frames, not seconds; with the value 150 set by the handlers, the warning stays up
        // for 150 frames.
        if (ShowCannotuseTime > 0) {
            ShowCannotuseTime--;
            if (ShowCannotuseTime <= 0) {
                CannotuseText.SetActive(false);
            }
        }
    }

    //根据物体名 获得物体并且设置监听函数.
    private void SetButton(ref UIButton Button, string ObjName, EZValueChangedDelegate del) {
        // The ref parameter writes the found component back into the caller's field, so the field
        // is replaced by whatever the scene holds under that name.
        Button = GameObject.Find(ObjName).GetComponent<UIButton>();
        Button.SetValueChangedDelegate(del);
    }
    //单选按钮的设置监听函数.
    private void SetButton(ref UIRadioBtn Button, string ObjName, EZValueChangedDelegate del) {
        Button = GameObject.Find(ObjName).GetComponent<UIRadioBtn>();
        Button.SetValueChangedDelegate(del);
    }

    //按钮监听.
    private void Button_Listen1(IUIObject obj) {
        // ButtonName is set only when the lock is free, so a second press during the 0.2 s
        // animation does not change which case MenuSta_OPR runs when the animation ends.
        if (!ButtonLock) {
            // The lock stays set until the animation's completion callback, MenuSta_OPR, clears
            // it.
            ButtonLock = true;
            ButtonName = obj.name;
            AnimateScale.Do(obj.gameObject, EZAnimation.ANIM_MODE.By, new Vector3(0.9f, 0.9f, 1.0f), new Vector3(1.0f, 1.0f, 1.0f), EZAnimation.backInOut, 0.200f, 0, null, MenuSta_OPR);
        }
    }

    private void Button_Listen2(IUIObject obj) {
        // Radio presses act at once, with no animation, so the lock is taken and released within
        // this same call.
        if (!ButtonLock) {
            ButtonLock = true;
            ButtonName = obj.name;
            MenuSta_OPRRadio();
        }
    }

    private void MenuSta_OPR(EZAnimation anmt) {
        // Released first, so the early breaks taken for refused actions still leave the buttons
        // usable.
        ButtonLock = false;
        switch (ButtonName) {
            case "Type1CancelBut":
            case "Type2CancelBut":
                ClearText();
                // Deselects the slot that opened the action button.
                AllItmBox[wearEquIdx].GetComponent<UIRadioBtn>().Value = false;
                ItmType1But.SetActive(false);
                ItmType2But.SetActive(false);
                break;
            case "Type1ItmBut":
                // Equips the selected bag item into the worn slot given by its config's EquBoxIdx,
                // swapping it with whatever is worn there.
                int itmIdToWear = RoleProp.strc_itminfo1[wearEquIdx].int_itmid;
                MyNamespace.EquipObj itmcontent = MyNamespace.ConfObj.CreateById<MyNamespace.EquipObj>(itmIdToWear);
                // If the required level is above the role's level, a warning shows for 150 frames
                // and neither array is touched.
                if (itmcontent.NeedLv > RoleProp.RoleLVNum) {
                    ShowCannotuseTime = 150;
                    CannotuseText.SetActive(true);
                    CannotuseText.GetComponent<SpriteText>().Text = "需求主角达到" + itmcontent.NeedLv + "级!";
                    break;
                }
                // The bag entry and the worn entry are both copied to locals before either is
                // overwritten; that is what makes the swap possible.
                int wearImproveNum1 = RoleProp.strc_itminfo1[wearEquIdx].int_ImproveNum1;
                int wearImproveNum2 = RoleProp.strc_itminfo1[wearEquIdx].int_ImproveNum2;
                int wearRandAddType = RoleProp.strc_itminfo1[wearEquIdx].int_randAddType;
                int wearboxIdnum = itmcontent.EquBoxIdx;
                int wearItmid = RoleProp.WearItm[wearboxIdnum].int_itmid;
                int wearImproveNum11 = RoleProp.WearItm[wearboxIdnum].int_ImproveNum1;
                int wearImproveNum22 = RoleProp.WearItm[wearboxIdnum].int_ImproveNum2;
                int takenOffRandAddType = RoleProp.WearItm[wearboxIdnum].int_randAddType;
                RoleProp.WearItm[wearboxIdnum].int_itmid = itmIdToWear;
                RoleProp.WearItm[wearboxIdnum].int_ImproveNum1 = wearImproveNum1;
                RoleProp.WearItm[wearboxIdnum].int_ImproveNum2 = wearImproveNum2;
                RoleProp.WearItm[wearboxIdnum].int_randAddType = wearRandAddType;
                //如果卸下的不是空装备位.
                if (wearItmid >= 0) {
                    // The removed item takes the bag slot the new one left, and only that slot's
                    // icon is reloaded from its ImgId.
                    RoleProp.strc_itminfo1[wearEquIdx].int_itmid = wearItmid;
                    RoleProp.strc_itminfo1[wearEquIdx].int_ImproveNum1 = wearImproveNum11;
                    RoleProp.strc_itminfo1[wearEquIdx].int_ImproveNum2 = wearImproveNum22;
                    RoleProp.strc_itminfo1[wearEquIdx].int_randAddType = takenOffRandAddType;
                    int imgIdxNum = MyNamespace.ConfObj.CreateById<MyNamespace.EquipObj>(wearItmid).ImgId;
                    MyItmIcon[wearEquIdx].GetComponent<SimpleSprite>().renderer.material.mainTexture = ItmProp.Txtu_ItmsTex[imgIdxNum];
                }
                else {   //如果卸下的是空装备位.
                    // With nothing to put back, every later owned entry moves one slot left along
                    // with its icon, and the last owned slot gets id -1. For example, equipping
                    // slot 2 of 5 moves slots 3 and 4 into 2 and 3 and empties slot 4.
                    for (int i = wearEquIdx; i < RoleProp.HaveBagNum - 1; i++) {
                        RoleProp.strc_itminfo1[i].int_itmid = RoleProp.strc_itminfo1[i + 1].int_itmid;
                        RoleProp.strc_itminfo1[i].int_ImproveNum1 = RoleProp.strc_itminfo1[i + 1].int_ImproveNum1;
                        RoleProp.strc_itminfo1[i].int_ImproveNum2 = RoleProp.strc_itminfo1[i + 1].int_ImproveNum2;
                        RoleProp.strc_itminfo1[i].int_randAddType = RoleProp.strc_itminfo1[i + 1].int_randAddType;
                        MyItmIcon[i].renderer.material.mainTexture = MyItmIcon[i + 1].renderer.material.mainTexture;
                    }
                    RoleProp.strc_itminfo1[RoleProp.HaveBagNum - 1].int_itmid = -1;
                    MyItmIcon[RoleProp.HaveBagNum - 1].renderer.material.mainTexture = null;
                }
                ClearText();
                AllItmBox[wearEquIdx].Value = false;
                ItmType1But.SetActive(false);
                ItmType2But.SetActive(false);
                // Hides the slots that are now empty; filled slots keep their earlier active
                // state.
                for (int i = 0; i < RoleProp.HaveBagNum; i++) {
                    if (RoleProp.strc_itminfo1[i].int_itmid < 0) {
                        AllItmBox[i].gameObject.SetActive(false);
                    }
                }
                // Equipment shows no count, so the count labels of filled slots are blanked.
                for (int i = 0; i < RoleProp.HaveBagNum; i++) {
                    if (RoleProp.strc_itminfo1[i].int_itmid >= 0) {
                        MyItmNum[i].Text = string.Empty;
                    }
                }
                // Called only after the worn array has changed; a refused equip breaks out before
                // reaching it.
                RoleProp.instence.ChangeProp();
                break;
            case "Type2ItmBut":
                // Item ids 500 to 513 must first pass RoleProp.canUseMed; a refusal shows a
                // warning and breaks out before any count is spent.
                int itmIdToUse = RoleProp.strc_itminfo2[wearEquIdx].int_itmid;
                if (itmIdToUse >= 500 && itmIdToUse <= 513) {
                    bool CanUseMed = RoleProp.instence.canUseMed(itmIdToUse);
                    if (!CanUseMed) {
                        ShowCannotuseTime = 150;
                        CannotuseText.SetActive(true);
                        CannotuseText.GetComponent<SpriteText>().Text = "有一个更强大的药剂在起作用!";
                        break;
                    }
                }
                // One unit is spent before the empty check.
                RoleProp.strc_itminfo2[wearEquIdx].int_Num--;
                if (RoleProp.strc_itminfo2[wearEquIdx].int_Num <= 0) {
                    // An emptied stack shifts the later entries and icons left, as in the
                    // equipment case, then clears the last owned slot to id -1 and count 0 and
                    // drops the selection.
                    for (int i = wearEquIdx; i < RoleProp.HaveBagNum - 1; i++) {
                        RoleProp.strc_itminfo2[i].int_itmid = RoleProp.strc_itminfo2[i + 1].int_itmid;
                        RoleProp.strc_itminfo2[i].int_Num = RoleProp.strc_itminfo2[i + 1].int_Num;
                        MyItmIcon[i].renderer.material.mainTexture = MyItmIcon[i + 1].renderer.material.mainTexture;
                    }
                    RoleProp.strc_itminfo2[RoleProp.HaveBagNum - 1].int_itmid = -1;
                    RoleProp.strc_itminfo2[RoleProp.HaveBagNum - 1].int_Num = 0;
                    MyItmIcon[RoleProp.HaveBagNum - 1].renderer.material.mainTexture = null;
                    ClearText();
                    AllItmBox[wearEquIdx].Value = false;
                    ItmType1But.SetActive(false);
                    ItmType2But.SetActive(false);
                    for (int i = 0; i < RoleProp.HaveBagNum; i++) {
                        if (RoleProp.strc_itminfo2[i].int_itmid < 0) {
                            AllItmBox[i].gameObject.SetActive(false);
                        }
                    }
                }
                else {
                    // A stack that is not empty only refreshes the detail count.
                    ItmNumText.Text = "数量" + RoleProp.strc_itminfo2[wearEquIdx].int_Num;
                }
                // Rewrites the count label of every filled slot, which after a shift puts each
                // count under its moved icon.
                for (int i = 0; i < RoleProp.HaveBagNum; i++) {
                    if (RoleProp.strc_itminfo2[i].int_itmid >= 0) {
                        MyItmNum[i].Text = RoleProp.strc_itminfo2[i].int_Num.ToString();
                    }
                }
                //使用物品之后先通知一下任务系统.
                TaskPanelLogic.instence.getItmJudge = true;
                //如果使用的是召唤类的道具.
                if (itmIdToUse >= 527 && itmIdToUse <= 541) {
                    // Ids 527 to 541 give a pet whose type is the id minus 527, so id 530 gives
                    // PetType 3, starting at level 1 with no experience. MyPet's setup calls then
                    // run in this order.
                    MyPet.HavePet = true;
                    MyPet.PetIsLive = true;
                    MyPet.PetType = itmIdToUse - 527;
                    MyPet.PetLv = 1;
                    MyPet.PetEXP = 0;
                    MyPet.issummon = true;
                    MyPet.instence.initPet();
                    MyPet.instence.initSummonProp();
                    MyPet.instence.ChangeProp();
                    MyPet.instence.setActNpcAndName();
                }
                //使用物品会触发红蓝血量改变.
                RoleProp.instence.UseItmProp(itmIdToUse);
                break;
        }
    }

    private void MenuSta_OPRRadio() {
        ButtonLock = false;
        // Names longer than four characters that start with "box_" are slots, so "box_12" parses
        // to slot 12.
        if (ButtonName.Length > 4 && ButtonName.Substring(0, 4) == "box_") {
            int idx = int.Parse(ButtonName.Substring(4));
            // Only a press that leaves the slot selected fills the details; a press that deselects
            // it does nothing here.
            if (AllItmBox[idx].Value == true) {
                wearEquIdx = idx;
                int itmId = 0;
                // The equipment and usable tabs move their action button onto the pressed slot;
                // the task tab shows details only, with no action button.
                if (itmTypeCho == 0) {
                    itmId = RoleProp.strc_itminfo1[idx].int_itmid;
                    ItmType1But.SetActive(true);
                    ItmType1But.transform.position = AllItmBox[idx].transform.position;

                }
                else if (itmTypeCho == 1) {
                    itmId = RoleProp.strc_itminfo2[idx].int_itmid;
                    ItmType2But.SetActive(true);
                    ItmType2But.transform.position = AllItmBox[idx].transform.position;
                }
                else if (itmTypeCho == 2) {
                    itmId = RoleProp.strc_itminfo3[idx].int_itmid;
                }
                // The name and the descriptions all come from the config entry for the item id,
                // which is created again by id on each line.
                ItmName.Text = MyNamespace.ConfObj.CreateById<MyNamespace.EquipObj>(itmId).name;
                setNameColor(ref ItmName, itmId);
                ItmDes1.Text = MyNamespace.ConfObj.CreateById<MyNamespace.EquipObj>(itmId).describe1;
                ItmDes2.Text = MyNamespace.ConfObj.CreateById<MyNamespace.EquipObj>(itmId).describe2;
                if (itmTypeCho == 0) {
                    // Appends the enchant and refine lines to the second description. ImproveNum2
                    // is passed as the enchant amount and ImproveNum1 as the refine amount.
                    InitEquImproveText(ref ItmDes2, RoleProp.strc_itminfo1[idx].int_ImproveNum2, //附魔.
                        RoleProp.strc_itminfo1[idx].int_ImproveNum1,     //炼化.
                        RoleProp.strc_itminfo1[idx].int_randAddType);    //属性类型.
                }
                ItmDes3.Text = MyNamespace.ConfObj.CreateById<MyNamespace.EquipObj>(itmId).describe3;
                // Only the usable and task tabs show a count; equipment shows none.
                if (itmTypeCho == 1) {
                    ItmNumText.Text = "数量" + RoleProp.strc_itminfo2[wearEquIdx].int_Num;
                }
                else if (itmTypeCho == 2) {
                    ItmNumText.Text = "数量" + RoleProp.strc_itminfo3[wearEquIdx].int_Num;
                }
            }
        }
        // Tab buttons reach this switch too, and they redraw only when the press left them
        // selected. Slot names match no case, so nothing more happens for slots.
        switch (ButtonName) {
            case "ItmType1":
                if (ItmType1.Value == true)
                    initItmType1();
                break;
            case "ItmType2":
                if (ItmType2.Value == true)
                    initItmType2();
                break;
            case "ItmType3":
                if (ItmType3.Value == true)
                    initItmType3();
                break;
        }
    }

    //初始化装备强化文字框.
    private void InitEquImproveText(ref SpriteText useText, int Num1, int Num2, int Type) {
        // Num1 is the enchant amount, and Type picks its attribute label from 0 to 11; any other
        // Type leaves the label empty but still appends the line. Example: Num1 5, Type 2 and Num2
        // 3 append "\n附魔：物攻+5.炼化：基础属性+3.".
        if (Num1 > 0) {
            string ImproveName = string.Empty;
            if (Type == 0) {
                ImproveName = "力量+";
            }
            else if (Type == 1) {
                ImproveName = "敏捷+";
            }
            else if (Type == 2) {
                ImproveName = "物攻+";
            }
            else if (Type == 3) {
                ImproveName = "物防+";
            }
            else if (Type == 4) {
                ImproveName = "命中+";
            }
            else if (Type == 5) {
                ImproveName = "爆击+";
            }
            else if (Type == 6) {
                ImproveName = "智力+";
            }
            else if (Type == 7) {
                ImproveName = "韧性+";
            }
            else if (Type == 8) {
                ImproveName = "精神+";
            }
            else if (Type == 9) {
                ImproveName = "魔防+";
            }
            else if (Type == 10) {
                ImproveName = "精准+";
            }
            else if (Type == 11) {
                ImproveName = "闪避+";
            }
            useText.Text = useText.Text + "\n附魔：" + ImproveName + Num1 + ".";
        }
        // The refine text is appended on the same line, with no newline, whether or not an enchant
        // line was added.
        if (Num2 > 0) {
            useText.Text = useText.Text + "炼化：基础属性+" + Num2 + ".";
        }
    }
    //更改说明文字为空.
    public void ClearText() {
        // Blanks the panel whenever a tab is opened, an action is cancelled or a selection ends.
        ItmName.Text = string.Empty;
        ItmDes1.Text = string.Empty;
        ItmDes2.Text = string.Empty;
        ItmDes3.Text = string.Empty;
        ItmNumText.Text = string.Empty;
    }
    //初始化装备界面.
    public void initItmType1() {
        // Each tab redraw closes both action buttons and deselects every owned slot. It then shows
        // only the slots holding an item (id 0 or more), with their icon taken from
        // ItmProp.Txtu_ItmsTex by ImgId. Slots past RoleProp.HaveBagNum stay as Start left them.
        ClearText();
        ItmType1But.SetActive(false);
        ItmType2But.SetActive(false);
        itmTypeCho = 0;
        for (int i = 0; i < RoleProp.HaveBagNum; i++) {
            AllItmBox[i].Value = false;
            if (RoleProp.strc_itminfo1[i].int_itmid >= 0) {
                AllItmBox[i].gameObject.SetActive(true);
                int imgIdxNum = MyNamespace.ConfObj.CreateById<MyNamespace.EquipObj>(RoleProp.strc_itminfo1[i].int_itmid).ImgId;
                MyItmIcon[i].renderer.material.mainTexture = ItmProp.Txtu_ItmsTex[imgIdxNum];
            }
            else {
                AllItmBox[i].gameObject.SetActive(false);
            }
        }
        // Equipment has no counts, so filled slots get an empty count label.
        for (int i = 0; i < RoleProp.HaveBagNum; i++) {
            if (RoleProp.strc_itminfo1[i].int_itmid >= 0) {
                MyItmNum[i].Text = string.Empty;
            }
        }
    }
    //初始化使用物品界面.
    public void initItmType2() {
        ClearText();
        ItmType1But.SetActive(false);
        ItmType2But.SetActive(false);
        itmTypeCho = 1;
        for (int i = 0; i < RoleProp.HaveBagNum; i++) {
            AllItmBox[i].Value = false;
            if (RoleProp.strc_itminfo2[i].int_itmid >= 0) {
                AllItmBox[i].gameObject.SetActive(true);
                int imgIdxNum = MyNamespace.ConfObj.CreateById<MyNamespace.EquipObj>(RoleProp.strc_itminfo2[i].int_itmid).ImgId;
                MyItmIcon[i].renderer.material.mainTexture = ItmProp.Txtu_ItmsTex[imgIdxNum];
            }
            else {
                AllItmBox[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < RoleProp.HaveBagNum; i++) {
            if (RoleProp.strc_itminfo2[i].int_itmid >= 0) {
                // Usable items show their stack count under the icon.
                MyItmNum[i].Text = RoleProp.strc_itminfo2[i].int_Num.ToString();
            }
        }
    }
    //初始化任务物品界面.
    public void initItmType3() {
        ClearText();
        ItmType1But.SetActive(false);
        ItmType2But.SetActive(false);
        itmTypeCho = 2;
        for (int i = 0; i < RoleProp.HaveBagNum; i++) {
            AllItmBox[i].Value = false;
            if (RoleProp.strc_itminfo3[i].int_itmid >= 0) {
                AllItmBox[i].gameObject.SetActive(true);
                int imgIdxNum = MyNamespace.ConfObj.CreateById<MyNamespace.EquipObj>(RoleProp.strc_itminfo3[i].int_itmid).ImgId;
                MyItmIcon[i].renderer.material.mainTexture = ItmProp.Txtu_ItmsTex[imgIdxNum];
            }
            else {
                AllItmBox[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < RoleProp.HaveBagNum; i++) {
            if (RoleProp.strc_itminfo3[i].int_itmid >= 0) {
                // Task items also show counts, read from strc_itminfo3.
                MyItmNum[i].Text = RoleProp.strc_itminfo3[i].int_Num.ToString();
            }
        }
    }

    //设置文字颜色.
    private void setNameColor(ref SpriteText NameText, int ItmId) {
        // Quality 0 to 5 picks the name color, with 0 shown as half-transparent white; any other
        // value keeps the label's current color.
        int quality = MyNamespace.ConfObj.CreateById<MyNamespace.EquipObj>(ItmId).quality;
        if (quality == 0) {
            Color tempColor = new Color(1.0f, 1.0f, 1.0f, 0.5f);
            NameText.SetColor(tempColor);
        }
        else if (quality == 1) {
            NameText.SetColor(Color.white);
        }
        else if (quality == 2) {
            NameText.SetColor(Color.green);
        }
        else if (quality == 3) {
            NameText.SetColor(Color.blue);
        }
        else if (quality == 4) {
            NameText.SetColor(Color.magenta);
        }
        else if (quality == 5) {
            NameText.SetColor(Color.yellow);
        }
    }
}
