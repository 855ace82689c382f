/*
 * Drives an item improvement panel: a grid of the player's bag slots, three tabs that switch which
 * RoleProp item list the grid shows, three material boxes, and a button that raises the selected
 * equipment's level up to 5 while consuming materials. Start builds the grid once and wires every
 * control to one of two listeners that share ButtonLock and ButtonName. Plain buttons play a short
 * scale animation and act in MenuSta_OPR when it ends; radio buttons act at once in
 * MenuSta_OPRRadio. Selecting a slot on the equipment tab below the level cap calls ImproveJudge,
 * which loads the three material requirements for the current ImprovedType, counts the player's
 * materials in strc_itminfo3 and shows the improve button only when all three are met. Pressing
 * that button raises the level, deducts the materials, compacts emptied material slots with
 * ShowSomeNum and reruns ImproveJudge to refresh the panel.
 */
using System;
using UnityEngine;
using MyNamespace;

public class Improved : MonoBehaviour
{
    /// <summary>
    /// Set while a press is being handled. Both listeners ignore new presses until MenuSta_OPR or
    /// MenuSta_OPRRadio clears it, so for animated buttons input is blocked for the 0.2-second
    /// animation.
    /// </summary>
    bool ButtonLock;
    /// <summary>
    /// Name of the control that took the lock. The handlers dispatch on it, so scene object names
    /// must match the case strings and the "box2_" prefix.
    /// </summary>
    string ButtonName;

    public UIPanel AllImprovedPanel;
    public UIPanel NpcTalkPanel;

    public UIButton ImprovedBack;
    public UIButton NPCTalkBack;
    public UIButton ImprovedBut;

    public GameObject OneBGButton;
    public GameObject OneBox;
    public GameObject MyItmInSell;

    public UIRadioBtn Needbox1;
    public UIRadioBtn Needbox2;
    public UIRadioBtn Needbox3;
    public SpriteRenderer PrvIconProv;
    public SpriteRenderer PrvIcon1;
    public SpriteRenderer PrvIcon2;
    public SpriteRenderer PrvIcon3;
    public SpriteRenderer TypeName;
    public SpriteRenderer TypeText;

    public UIScrollList MyItmScro;
    public UIRadioBtn MyItmType1, MyItmType2, MyItmType3;

    /// <summary>
    /// Sized for 255 slots. Start fills the indices below RoleProp.AllBagNum, so that count must
    /// not exceed 255.
    /// </summary>
    public GameObject[] BgObj = new GameObject[255];
    public UIRadioBtn[] AllItmBox = new UIRadioBtn[255];
    public SimpleSprite[] MyItmIcon = new SimpleSprite[255];
    public SpriteText[] MyItmNum = new SpriteText[255];

    public SpriteText Need1Num;
    public SpriteText Need2Num;
    public SpriteText Need3Num;
    public SpriteText Have1Num;
    public SpriteText Have2Num;
    public SpriteText Have3Num;
    public SpriteText NpcItmName;
    public SpriteText NpcItmDes1;
    public SpriteText NpcItmNumText;
    public SpriteText ImproLvNumText;

    //改良方式 0-附魔. 1-炼化
    public int ImprovedType = 0;
    //己方所选物品类型
    int ItmTypeSelect;
    //己方待操作物品选则id
    int BuyItmChoIdx;
    /// <summary>
    /// Index of the last clicked bag slot, used both into AllItmBox and into the RoleProp item
    /// lists. It is 0 before any click.
    /// </summary>
    int MyItmChoIdx;
    //买卖方式
    bool BuyOrSell;
    bool ShowBut;

    //NPC操作所需材料标识和数量
    public int UseNpcNum;
    /// <summary>
    /// Material ids and amounts for the next upgrade. ImproveJudge writes them from the recipe
    /// tables; the Needbox handlers and the deduction in MenuSta_OPR read them.
    /// </summary>
    int UseNeedItmId1;
    int UseNeedItmId2;
    int UseNeedItmId3;
    int UseNeedItmNum1;
    int UseNeedItmNum2;
    int UseNeedItmNum3;
    /// <summary>
    /// True only when ImproveJudge found all three requirements met; it decides whether ImprovedBut
    /// is shown.
    /// </summary>
    bool canImprove;
    //购买数量
    public int BuyNum = 1;

    public GameObject LockButton;

    //接口获取
    public static Improved instence
    {
        // Assigned the running component in Start, so it is null before Start and refers to the
        // last instance started.
        get;
        private set;
    }

    //================================================================================================

    // Use this for initialization
    void Start()
    {
        instence = this;//该类对象本身才是instence
        // The three plain buttons use the animated listener; the tabs and material boxes below use
        // the immediate radio listener.
        ImprovedBack.SetValueChangedDelegate(Button_Listen1);
        NPCTalkBack.SetValueChangedDelegate(Button_Listen1);
        ImprovedBut.SetValueChangedDelegate(Button_Listen1);
        MyItmType1.SetValueChangedDelegate(Button_Listen2);
        MyItmType2.SetValueChangedDelegate(Button_Listen2);
        MyItmType3.SetValueChangedDelegate(Button_Listen2);
        Needbox1.SetValueChangedDelegate(Button_Listen2);
        Needbox2.SetValueChangedDelegate(Button_Listen2);
        Needbox3.SetValueChangedDelegate(Button_Listen2);

        //initialize something for buy items
        for (int i = 0; i < RoleProp.AllBagNum; i++)//每行6个单位
        {
            // Each bag slot gets a background and a radio box under MyItmInSell, laid out six per
            // row. Column i % 6 steps 70 units from x = -175, and row i / 6 steps 60 down. For i =
            // 8 that is column 2, row 1, so x = -35 and y = -60. The box sits at z -3, one unit
            // off its background at -2.
            GameObject tempBG = UnityEngine.Object.Instantiate(OneBGButton) as GameObject;
            GameObject tempBox = UnityEngine.Object.Instantiate(OneBox) as GameObject;
            tempBG.transform.parent = MyItmInSell.transform;
            tempBox.transform.parent = MyItmInSell.transform;
            tempBG.transform.localPosition = new Vector3(-175 + (i % 6) * 70, 0 - (i / 6) * 60, -2.0f);
            tempBox.transform.localPosition = new Vector3(-175 + (i % 6) * 70, 0 - (i / 6) * 60, -3.0f);
            AllItmBox[i] = tempBox.GetComponent<UIRadioBtn>();
            // MenuSta_OPRRadio parses the name "box2_" plus the index back into MyItmChoIdx, so
            // the name must stay unique per slot.
            AllItmBox[i].name = "box2_" + i;
            MyItmIcon[i] = AllItmBox[i].GetComponentInChildren<SimpleSprite>();
            MyItmIcon[i].name = "MyItmIcon2" + i;
            MyItmNum[i] = AllItmBox[i].GetComponentInChildren<SpriteText>();
            MyItmNum[i].name = "MyItmNum2" + i;
            // SetButton looks the box up again by name with GameObject.Find, which does not find
            // inactive objects. This call therefore has to run before locked slots are deactivated
            // below.
            SetButton(ref AllItmBox[i], "box2_" + i, Button_Listen2);
            BgObj[i] = tempBG;
            // Slots from HaveBagNum up to AllBagNum are not yet owned. Their box is hidden and a
            // LockButton copy is placed on the background, one unit in front.
            if (i >= RoleProp.HaveBagNum)
            {
                AllItmBox[i].gameObject.SetActive(false);
                GameObject lockbut = UnityEngine.Object.Instantiate(LockButton) as GameObject;
                lockbut.transform.parent = tempBG.transform;
                lockbut.transform.localPosition = new Vector3(0, 0, -1.0f);
            }
        }
        // The whole grid is wrapped as a single list item, so the scroll list moves it as one
        // block.
        MyItmInSell.AddComponent<UIListItemContainer>();
        MyItmScro.AddItem(MyItmInSell);
    }

    private void Update()
    {

    }

    //自定义按钮设置函数
    void SetButton(ref UIButton Button, string ObjName, EZValueChangedDelegate del)
    {
        // Replaces the referenced field with the component found on the active object of that
        // name, then registers the delegate. If no such object exists, Find returns null and the
        // next call throws.
        Button = GameObject.Find(ObjName).GetComponent<UIButton>();
        Button.SetValueChangedDelegate(del);
    }

    //自定义单选按钮设置函数
    void SetButton(ref UIRadioBtn Button, string ObjName, EZValueChangedDelegate del)
    {
        Button = GameObject.Find(ObjName).GetComponent<UIRadioBtn>();
        Button.SetValueChangedDelegate(del);
    }

    //自定义按钮动画监听函数
    void Button_Listen1(IUIObject obj)
    {
        // Presses that arrive during an animation are dropped. The lock is released in MenuSta_OPR
        // when the animation's end callback fires.
        if (ButtonLock == false)
        {
            ButtonLock = true;
            ButtonName = obj.name;
            // Scales the pressed control between 0.9 and 1.0 in x and y over 0.2 seconds with the
            // backInOut curve; MenuSta_OPR runs as the completion callback.
            AnimateScale.Do(obj.gameObject, EZAnimation.ANIM_MODE.To,
                    new Vector3(0.9f, 0.9f, 1.0f),
                    new Vector3(1.0f, 1.0f, 1.0f),
                    EZAnimation.backInOut,
                    0.2f,
                    0,
                    null,
                    MenuSta_OPR);
        }
    }

    //自定义单选按钮监听函数，控制单选的操作
    void Button_Listen2(IUIObject obj)
    {
        // Radio presses act at once, and MenuSta_OPRRadio releases the lock as its first step.
        // Here the lock only drops a press that arrives while an animated button is still pending.
        if (ButtonLock == false)
        {
            ButtonLock = true;
            ButtonName = obj.name;
            MenuSta_OPRRadio();
        }
    }

    void setNameColor(ref SpriteText NameText, int ItmId)
    {
        // Maps the item's quality 0 to 5 onto a name color, with 0 as half-transparent white. Any
        // other quality leaves the current color unchanged.
        int colIdx = ConfObj.CreateById<EquipObj>(ItmId).quality;
        if (colIdx == 0)
        {
            Color lightgray = new Color(1, 1, 1, 0.5f);
            NameText.SetColor(lightgray);
        }
        else if (colIdx == 1)
        {
            NameText.SetColor(Color.white);
        }
        else if (colIdx == 2)
        {
            NameText.SetColor(Color.green);
        }
        else if (colIdx == 3)
        {
            NameText.SetColor(Color.blue);
        }
        else if (colIdx == 4)
        {
            NameText.SetColor(Color.magenta);
        }
        else if (colIdx == 5)
        {
            NameText.SetColor(Color.yellow);
        }
    }

    //单选动作监听
    void MenuSta_OPRRadio()
    {
        ButtonLock = false;
        // Bag slot names look like "box2_12". The text after the five-character prefix, here 12,
        // becomes MyItmChoIdx. The length test keeps Substring(0, 5) from throwing on a name
        // shorter than the prefix.
        if (ButtonName.Length > 5 && ButtonName.Substring(0, 5) == "box2_")
        {
            MyItmChoIdx = int.Parse(ButtonName.Substring(5));
            // Only a slot that is now on is handled; turning a slot off changes nothing here.
            if (AllItmBox[MyItmChoIdx].Value == true)
            {
                bool MaxLevel = false;
                BuyOrSell = false;
                // The level cap of 5 is read from strc_itminfo1 at this index, whichever tab is
                // shown. ImprovedType 0 checks int_ImproveNum1 and type 1 checks int_ImproveNum2.
                // At the cap, the improve button and all three material boxes are hidden.
                if (ImprovedType == 0)
                {
                    if (RoleProp.strc_itminfo1[MyItmChoIdx].int_ImproveNum1 == 5)
                    {
                        MaxLevel = true;
                        ImprovedBut.gameObject.SetActive(false);
                    }
                }
                else if (ImprovedType == 1)
                {
                    if (RoleProp.strc_itminfo1[MyItmChoIdx].int_ImproveNum2 == 5)
                    {
                        MaxLevel = true;
                        ImprovedBut.gameObject.SetActive(false);
                    }
                }
                if (MaxLevel == true)
                {
                    Needbox1.gameObject.SetActive(false);
                    Needbox2.gameObject.SetActive(false);
                    Needbox3.gameObject.SetActive(false);
                }
                else
                {
                    // Below the cap, the material boxes are shown and ChoMyItm turns them all off,
                    // so the slot's details are on screen rather than a material's.
                    Needbox1.gameObject.SetActive(true);
                    Needbox2.gameObject.SetActive(true);
                    Needbox3.gameObject.SetActive(true);
                    ChoMyItm();
                }
                //判断变量：我的盒子里选中的东西是属于哪种类型
                if (ItmTypeSelect == 0)
                {
                    // On the equipment tab the panel shows the name, quality color, description
                    // with price, improvement line and icon. ImproveJudge then loads and checks
                    // the materials for the next level.
                    int Itm1Id = RoleProp.strc_itminfo1[MyItmChoIdx].int_itmid;
                    NpcItmName.Text = ConfObj.CreateById<EquipObj>(Itm1Id).name;
                    setNameColor(ref NpcItmName, Itm1Id);
                    NpcItmDes1.Text = ConfObj.CreateById<EquipObj>(Itm1Id).describe1
                                            + "\n单价：" + ConfObj.CreateById<EquipObj>(Itm1Id).buycharge
                                            + "\n" + ConfObj.CreateById<EquipObj>(Itm1Id).describe2;
                    // int_ImproveNum2 goes in as Num1 together with the rolled int_randAddType,
                    // and int_ImproveNum1 goes in as Num2.
                    InitEquImproveText(ref NpcItmDes1, RoleProp.strc_itminfo1[MyItmChoIdx].int_ImproveNum2, RoleProp.strc_itminfo1[MyItmChoIdx].int_ImproveNum1, RoleProp.strc_itminfo1[MyItmChoIdx].int_randAddType);
                    NpcItmNumText.Text = string.Empty;
                    PrvIconProv.sprite = ItmProp.Spr_ItmsTex[ConfObj.CreateById<EquipObj>(Itm1Id).ImgId];
                    if (MaxLevel == false)
                    {
                        ImproveJudge(Itm1Id);
                    }
                }
                else if (ItmTypeSelect == 1)
                {
                    int Itm2Id = RoleProp.strc_itminfo2[MyItmChoIdx].int_itmid;
                    NpcItmName.Text = ConfObj.CreateById<EquipObj>(Itm2Id).name;
                    setNameColor(ref NpcItmName, Itm2Id);
                    NpcItmDes1.Text = ConfObj.CreateById<EquipObj>(Itm2Id).describe1
                                            + "\n单价：" + ConfObj.CreateById<EquipObj>(Itm2Id).buycharge
                                            + "\n" + ConfObj.CreateById<EquipObj>(Itm2Id).describe2;
                    NpcItmNumText.Text = "数量" + RoleProp.strc_itminfo2[MyItmChoIdx].int_Num;
                    // Items on the other two tabs show their stack count instead, and the improve
                    // button is hidden for them.
                    ImprovedBut.gameObject.SetActive(false);
                }
                else if (ItmTypeSelect == 2)
                {
                    int Itm3Id = RoleProp.strc_itminfo3[MyItmChoIdx].int_itmid;
                    NpcItmName.Text = ConfObj.CreateById<EquipObj>(Itm3Id).name;
                    setNameColor(ref NpcItmName, Itm3Id);
                    NpcItmDes1.Text = ConfObj.CreateById<EquipObj>(Itm3Id).describe1
                                            + "\n单价：" + ConfObj.CreateById<EquipObj>(Itm3Id).buycharge
                                            + "\n" + ConfObj.CreateById<EquipObj>(Itm3Id).describe2;
                    NpcItmNumText.Text = "数量" + RoleProp.strc_itminfo3[MyItmChoIdx].int_Num;
                    ImprovedBut.gameObject.SetActive(false);
                }
                // Resets the amount to 1 on each slot selection.
                BuyNum = 1;
            }
        }

        // Bag slot names match no case here, so this switch acts only for the material boxes and
        // the three tabs.
        switch (ButtonName)
        {
            case "Needbox1":
                if (Needbox1.Value == true)
                {
                    // Selecting a material box turns the bag slot off and shows that material's
                    // details, using the id ImproveJudge last stored. Before ImproveJudge has run,
                    // those ids are still 0.
                    AllItmBox[MyItmChoIdx].Value = false;
                    NpcItmName.Text = ConfObj.CreateById<EquipObj>(UseNeedItmId1).name;
                    setNameColor(ref NpcItmName, UseNeedItmId1);
                    NpcItmDes1.Text = ConfObj.CreateById<EquipObj>(UseNeedItmId1).describe1
                                            + "\n单价：" + ConfObj.CreateById<EquipObj>(UseNeedItmId1).buycharge
                                            + "\n" + ConfObj.CreateById<EquipObj>(UseNeedItmId1).describe2;
                    NpcItmNumText.Text = string.Empty;
                }
                break;
            case "Needbox2":
                if (Needbox2.Value == true)
                {
                    AllItmBox[MyItmChoIdx].Value = false;
                    NpcItmName.Text = ConfObj.CreateById<EquipObj>(UseNeedItmId2).name;
                    setNameColor(ref NpcItmName, UseNeedItmId2);
                    NpcItmDes1.Text = ConfObj.CreateById<EquipObj>(UseNeedItmId2).describe1
                                            + "\n单价：" + ConfObj.CreateById<EquipObj>(UseNeedItmId2).buycharge
                                            + "\n" + ConfObj.CreateById<EquipObj>(UseNeedItmId2).describe2;
                    NpcItmNumText.Text = string.Empty;
                }
                break;
            case "Needbox3":
                if (Needbox3.Value == true)
                {
                    AllItmBox[MyItmChoIdx].Value = false;
                    NpcItmName.Text = ConfObj.CreateById<EquipObj>(UseNeedItmId3).name;
                    setNameColor(ref NpcItmName, UseNeedItmId3);
                    NpcItmDes1.Text = ConfObj.CreateById<EquipObj>(UseNeedItmId3).describe1
                                            + "\n单价：" + ConfObj.CreateById<EquipObj>(UseNeedItmId3).buycharge
                                            + "\n" + ConfObj.CreateById<EquipObj>(UseNeedItmId3).describe2;
                    NpcItmNumText.Text = string.Empty;
                }
                break;

            case "MyItmType1":
                if (MyItmType1.Value == true)
                {
                    // ClearSpriteText reads the previous MyItmChoIdx, so the details are cleared
                    // only if that slot was still on.
                    ClearSpriteText();
                    ItmTypeSelect = 0;
                    // Refills the grid from strc_itminfo1. Owned slots with an id of 0 or above
                    // get their icon texture and are turned off; slots with a negative id are
                    // hidden. The equipment tab shows no counts, so the loop after this one blanks
                    // the labels.
                    for (int i = 0; i < RoleProp.HaveBagNum; i++)
                    {
                        if (RoleProp.strc_itminfo1[i].int_itmid >= 0)
                        {
                            AllItmBox[i].gameObject.SetActive(true);
                            int IMGID = ConfObj.CreateById<EquipObj>(RoleProp.strc_itminfo1[i].int_itmid).ImgId;
                            MyItmIcon[i].renderer.material.mainTexture = ItmProp.Txtu_ItmsTex[IMGID];
                            AllItmBox[i].Value = false;
                        }
                        else
                        {
                            AllItmBox[i].gameObject.SetActive(false);
                        }
                    }
                    for (int i = 0; i < RoleProp.HaveBagNum; i++)
                    {
                        if (RoleProp.strc_itminfo1[i].int_itmid >= 0)
                        {
                            MyItmNum[i].Text = String.Empty;
                        }
                    }
                }
                break;
            case "MyItmType2":
                if (MyItmType2.Value == true)
                {
                    ClearSpriteText();
                    ItmTypeSelect = 1;
                    for (int i = 0; i < RoleProp.HaveBagNum; i++)
                    {
                        if (RoleProp.strc_itminfo2[i].int_itmid >= 0)
                        {
                            AllItmBox[i].gameObject.SetActive(true);
                            int IMGID = ConfObj.CreateById<EquipObj>(RoleProp.strc_itminfo2[i].int_itmid).ImgId;
                            MyItmIcon[i].renderer.material.mainTexture = ItmProp.Txtu_ItmsTex[IMGID];
                            AllItmBox[i].Value = false;
                        }
                        else
                        {
                            AllItmBox[i].gameObject.SetActive(false);
                        }
                    }
                    for (int i = 0; i < RoleProp.HaveBagNum; i++)
                    {
                        if (RoleProp.strc_itminfo2[i].int_itmid >= 0)
                        {
                            // The other two tabs write each stack's int_Num into its slot label,
                            // only for slots holding an item.
                            MyItmNum[i].Text = RoleProp.strc_itminfo2[i].int_Num.ToString();
                        }
                    }
                }
                break;
            case "MyItmType3":
                if (MyItmType3.Value == true)
                {
                    ClearSpriteText();
                    ItmTypeSelect = 2;
                    for (int i = 0; i < RoleProp.HaveBagNum; i++)
                    {
                        if (RoleProp.strc_itminfo3[i].int_itmid >= 0)
                        {
                            AllItmBox[i].gameObject.SetActive(true);
                            int IMGID = ConfObj.CreateById<EquipObj>(RoleProp.strc_itminfo3[i].int_itmid).ImgId;
                            MyItmIcon[i].renderer.material.mainTexture = ItmProp.Txtu_ItmsTex[IMGID];
                            AllItmBox[i].Value = false;
                        }
                        else
                        {
                            AllItmBox[i].gameObject.SetActive(false);
                        }
                    }
                    for (int i = 0; i < RoleProp.HaveBagNum; i++)
                    {
                        if (RoleProp.strc_itminfo3[i].int_itmid >= 0)
                        {
                            MyItmNum[i].Text = RoleProp.strc_itminfo3[i].int_Num.ToString();
                        }
                    }
                }
                break;
        }
    }

    //按钮动画动作监听
    void MenuSta_OPR(EZAnimation anmt)
    {
        // Runs when the press animation ends, so the action happens after the bounce, and the lock
        // is freed first.
        ButtonLock = false;
        switch (ButtonName)
        {
            case "ImprovedBack":
                AllImprovedPanel.Dismiss();
                // Closing either panel also clears Controler.OperateLock.
                Controler.OperateLock = false;
                break;
            case "NPCTalkBack":
                NpcTalkPanel.Dismiss();
                Controler.OperateLock = false;
                break;
            case "ImprovedBut":
                // Reads the same level fields as MenuSta_OPRRadio, but tests with >= 5. This
                // branch does not test canImprove. It relies on ImproveJudge having shown the
                // button only when all three materials were available.
                bool isMax = false;
                if (ImprovedType == 0)
                {
                    if (RoleProp.strc_itminfo1[MyItmChoIdx].int_ImproveNum1 >= 5)
                    {
                        isMax = true;
                    }
                }
                else if (ImprovedType == 1)
                {
                    if (RoleProp.strc_itminfo1[MyItmChoIdx].int_ImproveNum2 >= 5)
                    {
                        isMax = true;
                    }
                }
                if (isMax == false)
                {
                    if (ImprovedType == 0)
                    {
                        // Type 0 raises int_ImproveNum1 by one. Reaching 5 marks the item as
                        // capped, so the button is hidden after the refresh.
                        RoleProp.strc_itminfo1[MyItmChoIdx].int_ImproveNum1++;
                        if (RoleProp.strc_itminfo1[MyItmChoIdx].int_ImproveNum1 >= 5)
                        {
                            isMax = true;
                        }
                    }
                    else if (ImprovedType == 1)
                    {
                        // The enchant bonus attribute is rolled only on the first enchant and then
                        // kept for later levels. Range(0, 11) with ints yields 0 to 10.
                        if (RoleProp.strc_itminfo1[MyItmChoIdx].int_ImproveNum2 == 0)
                        {
                            RoleProp.strc_itminfo1[MyItmChoIdx].int_randAddType = UnityEngine.Random.Range(0, 11);
                        }
                        RoleProp.strc_itminfo1[MyItmChoIdx].int_ImproveNum2++;
                        if (RoleProp.strc_itminfo1[MyItmChoIdx].int_ImproveNum2 >= 5)
                        {
                            isMax = true;
                        }
                    }
                    #region 材料进一步删除操作
                    // Each material slot is matched against the first required id, then the
                    // second, then the third; each requirement's amount is taken once, from the
                    // first slot holding enough of it (as ImproveJudge found), and a bit in paid
                    // marks it taken. Counts can reach zero here; ShowSomeNum then removes those
                    // slots.
                    int paid = 0;
                    for (int i = 0; i < RoleProp.HaveBagNum; i++)
                    {
                        if (RoleProp.strc_itminfo3[i].int_itmid == UseNeedItmId1 && (paid & 1) == 0 && RoleProp.strc_itminfo3[i].int_Num >= UseNeedItmNum1)
                        {
                            RoleProp.strc_itminfo3[i].int_Num -= UseNeedItmNum1;
                            paid |= 1;
                        }
                        else if (RoleProp.strc_itminfo3[i].int_itmid == UseNeedItmId2 && (paid & 2) == 0 && RoleProp.strc_itminfo3[i].int_Num >= UseNeedItmNum2)
                        {
                            RoleProp.strc_itminfo3[i].int_Num -= UseNeedItmNum2;
                            paid |= 2;
                        }
                        else if (RoleProp.strc_itminfo3[i].int_itmid == UseNeedItmId3 && (paid & 4) == 0 && RoleProp.strc_itminfo3[i].int_Num >= UseNeedItmNum3)
                        {
                            RoleProp.strc_itminfo3[i].int_Num -= UseNeedItmNum3;
                            paid |= 4;
                        }
                    }
                    // Compacts material slots whose count fell to zero or below, before
                    // ImproveJudge recounts what remains.
                    ShowSomeNum();
                    #endregion
                    // Reloads requirements and counts for the same item at its new level. This
                    // shows or hides the button again and rebuilds the description with the new
                    // level.
                    ImproveJudge(RoleProp.strc_itminfo1[MyItmChoIdx].int_itmid);
                    // Sets a flag on the task panel singleton after every upgrade.
                    TaskPanelLogic.instence.getItmJudge = true;
                }
                // At the cap the button ends up hidden even if ImproveJudge just showed it,
                // because this runs after ImproveJudge.
                if (isMax == true)
                {
                    ImprovedBut.gameObject.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// Clears the detail texts and the level text only when the slot at MyItmChoIdx is on; with
    /// nothing selected, the texts stay.
    /// </summary>
    public void ClearSpriteText()
    {
        if (AllItmBox[MyItmChoIdx].Value == true)
        {
            NpcItmName.Text = String.Empty;
            NpcItmDes1.Text = String.Empty;
            ImproLvNumText.Text = String.Empty;
            NpcItmNumText.Text = String.Empty;
            BuyNum = 1;
        }
    }

    /// <summary>
    /// Clears the same detail texts unconditionally, except ImproLvNumText, which keeps its value.
    /// </summary>
    public void ClearSpriteText2()
    {
        NpcItmName.Text = String.Empty;
        NpcItmDes1.Text = String.Empty;
        NpcItmNumText.Text = String.Empty;
        BuyNum = 1;
    }

    /// <summary>
    /// Turns off all three material boxes.
    /// </summary>
    void ChoMyItm()
    {
        Needbox1.Value = false;
        Needbox2.Value = false;
        Needbox3.Value = false;
    }

    /// <summary>
    /// Resets the tab state to the first tab: ItmTypeSelect becomes 0 and only MyItmType1 is on. It
    /// does not refill the grid itself.
    /// </summary>
    public void InitSomeRadioBut()
    {
        ItmTypeSelect = 0;
        MyItmType1.Value = true;
        MyItmType2.Value = false;
        MyItmType3.Value = false;
    }

    /// <summary>
    /// Loads the three requirements for item UseItmId from row EquBoxIdx, column 0 of AllFMItm
    /// (ImprovedType 0) or AllLHItm (ImprovedType 1). It shows them against the player's material
    /// stacks, sets canImprove and the button, then refreshes the grid counts and description. It
    /// reads the current level from strc_itminfo1 at MyItmChoIdx, so that index must point at the
    /// same item. With any other ImprovedType, the previous requirement ids and amounts are kept.
    /// </summary>
    void ImproveJudge(int UseItmId)
    {
        // One bit per requirement satisfied (1, 2, 4). All three (7) allow the upgrade.
        int metNeeds = 0;
        canImprove = false;
        if (ImprovedType == 0)
        {
            UseNeedItmId1 = ItmProp.AllFMItm[ConfObj.CreateById<EquipObj>(UseItmId).EquBoxIdx, 0].ItmId1;
            UseNeedItmNum1 = ItmProp.AllFMItm[ConfObj.CreateById<EquipObj>(UseItmId).EquBoxIdx, 0].NeedNum1;
            UseNeedItmId2 = ItmProp.AllFMItm[ConfObj.CreateById<EquipObj>(UseItmId).EquBoxIdx, 0].ItmId2;
            UseNeedItmNum2 = ItmProp.AllFMItm[ConfObj.CreateById<EquipObj>(UseItmId).EquBoxIdx, 0].NeedNum2;
            UseNeedItmId3 = ItmProp.AllFMItm[ConfObj.CreateById<EquipObj>(UseItmId).EquBoxIdx, 0].ItmId3;
            UseNeedItmNum3 = ItmProp.AllFMItm[ConfObj.CreateById<EquipObj>(UseItmId).EquBoxIdx, 0].NeedNum3;
            ImproLvNumText.Text = String.Empty + RoleProp.strc_itminfo1[MyItmChoIdx].int_ImproveNum1;
        }
        else if (ImprovedType == 1)
        {
            UseNeedItmId1 = ItmProp.AllLHItm[ConfObj.CreateById<EquipObj>(UseItmId).EquBoxIdx, 0].ItmId1;
            UseNeedItmNum1 = ItmProp.AllLHItm[ConfObj.CreateById<EquipObj>(UseItmId).EquBoxIdx, 0].NeedNum1;
            UseNeedItmId2 = ItmProp.AllLHItm[ConfObj.CreateById<EquipObj>(UseItmId).EquBoxIdx, 0].ItmId2;
            UseNeedItmNum2 = ItmProp.AllLHItm[ConfObj.CreateById<EquipObj>(UseItmId).EquBoxIdx, 0].NeedNum2;
            UseNeedItmId3 = ItmProp.AllLHItm[ConfObj.CreateById<EquipObj>(UseItmId).EquBoxIdx, 0].ItmId3;
            UseNeedItmNum3 = ItmProp.AllLHItm[ConfObj.CreateById<EquipObj>(UseItmId).EquBoxIdx, 0].NeedNum3;
            ImproLvNumText.Text = String.Empty + RoleProp.strc_itminfo1[MyItmChoIdx].int_ImproveNum2;
        }
        #region 购买材料准备
        // Each requirement starts as "have 0" in red; the scan below turns it green when a single
        // stack holds enough.
        PrvIcon1.sprite = ItmProp.Spr_ItmsTex[ConfObj.CreateById<EquipObj>(UseNeedItmId1).ImgId];
        Need1Num.Text = UseNeedItmNum1.ToString();
        PrvIcon2.sprite = ItmProp.Spr_ItmsTex[ConfObj.CreateById<EquipObj>(UseNeedItmId2).ImgId];
        Need2Num.Text = UseNeedItmNum2.ToString();
        PrvIcon3.sprite = ItmProp.Spr_ItmsTex[ConfObj.CreateById<EquipObj>(UseNeedItmId3).ImgId];
        Need3Num.Text = UseNeedItmNum3.ToString();
        Have1Num.Text = "0";
        Have2Num.Text = "0";
        Have3Num.Text = "0";
        Need1Num.SetColor(Color.red);
        Need2Num.SetColor(Color.red);
        Need3Num.SetColor(Color.red);
        // Scans the owned material slots, and stacks are not summed. If several slots hold the
        // same id, the Have label ends with the last one's count, while the bit is set if any one
        // stack reaches the amount. With stacks of 4 then 2 and a need of 3, the bit is set and
        // the label shows 2.
        for (int i = 0; i < RoleProp.HaveBagNum; i++)
        {
            if (RoleProp.strc_itminfo3[i].int_itmid == UseNeedItmId1)
            {
                Have1Num.Text = RoleProp.strc_itminfo3[i].int_Num.ToString();
                if (RoleProp.strc_itminfo3[i].int_Num >= UseNeedItmNum1)
                {
                    Need1Num.SetColor(Color.green);
                    metNeeds |= 1;
                }
            }
            if (RoleProp.strc_itminfo3[i].int_itmid == UseNeedItmId2)
            {
                Have2Num.Text = RoleProp.strc_itminfo3[i].int_Num.ToString();
                if (RoleProp.strc_itminfo3[i].int_Num >= UseNeedItmNum2)
                {
                    Need2Num.SetColor(Color.green);
                    metNeeds |= 2;
                }
            }
            if (RoleProp.strc_itminfo3[i].int_itmid == UseNeedItmId3)
            {
                Have3Num.Text = RoleProp.strc_itminfo3[i].int_Num.ToString();
                if (RoleProp.strc_itminfo3[i].int_Num >= UseNeedItmNum3)
                {
                    Need3Num.SetColor(Color.green);
                    metNeeds |= 4;
                }
            }
        }
        // Bits 1, 2 and 4 stand for the three requirements; only all three (7) enable the button.
        if (metNeeds == 7)
        {
            canImprove = true;
        }
        if (canImprove == true)
        {
            ImprovedBut.gameObject.SetActive(true);
        }
        else
        {
            ImprovedBut.gameObject.SetActive(false);
        }
        #endregion

        // Rewrites the count label of every owned slot for the current tab, including hidden empty
        // slots. This keeps labels in step with stacks changed by the deduction and compaction.
        if (ItmTypeSelect == 0)
        {
            for (int i = 0; i < RoleProp.HaveBagNum; i++)
            {
                MyItmNum[i].Text = string.Empty;
            }
        }
        else if (ItmTypeSelect == 1)
        {
            for (int i = 0; i < RoleProp.HaveBagNum; i++)
            {
                MyItmNum[i].Text = RoleProp.strc_itminfo2[i].int_Num.ToString();
            }
        }
        else if (ItmTypeSelect == 2)
        {
            for (int i = 0; i < RoleProp.HaveBagNum; i++)
            {
                MyItmNum[i].Text = RoleProp.strc_itminfo3[i].int_Num.ToString();
            }
        }

        // Rebuilds the description from scratch before appending the improvement line, so repeated
        // calls do not stack up lines.
        NpcItmDes1.Text = ConfObj.CreateById<EquipObj>(UseItmId).describe1
                                            + "\n单价：" + ConfObj.CreateById<EquipObj>(UseItmId).buycharge
                                            + "\n" + ConfObj.CreateById<EquipObj>(UseItmId).describe2;
        InitEquImproveText(ref NpcItmDes1, RoleProp.strc_itminfo1[MyItmChoIdx].int_ImproveNum2, RoleProp.strc_itminfo1[MyItmChoIdx].int_ImproveNum1, RoleProp.strc_itminfo1[MyItmChoIdx].int_randAddType);
    }

    //把用光了的道具删了
    void ShowSomeNum()
    {
        // Walks from the last owned slot down. Each slot whose count is 0 or less, empty or not,
        // is removed by shifting every later slot's id and count one place down; the last slot's
        // id then becomes -1. Going backwards means every slot moved down has already been
        // checked. With four slots of counts 3, 0, 5 and 2, index 1 is removed and the ids become
        // the first, third and fourth ids, then -1.
        for (int i = RoleProp.HaveBagNum - 1; i >= 0; i--)
        {
            if (RoleProp.strc_itminfo3[i].int_Num <= 0)
            {
                for (int j = i; j < RoleProp.HaveBagNum - 1; j++)
                {
                    RoleProp.strc_itminfo3[j].int_itmid = RoleProp.strc_itminfo3[j + 1].int_itmid;
                    RoleProp.strc_itminfo3[j].int_Num = RoleProp.strc_itminfo3[j + 1].int_Num;
                    // Icon textures move along with the data only when the material tab is on
                    // screen; otherwise the grid is showing another list.
                    if (ItmTypeSelect == 2)
                    {
                        MyItmIcon[j].renderer.material.mainTexture = MyItmIcon[j + 1].renderer.material.mainTexture;
                    }
                }
                // The freed last slot keeps its old count; only its id is set to -1.
                RoleProp.strc_itminfo3[RoleProp.HaveBagNum - 1].int_itmid = -1;
                if (ItmTypeSelect == 2)
                {
                    MyItmIcon[RoleProp.HaveBagNum - 1].renderer.material.mainTexture = null;
                }
            }
        }
        // On the material tab, boxes of slots that are now empty are hidden. ImproveJudge
        // refreshes the count labels afterwards.
        for (int i = 0; i < RoleProp.HaveBagNum; i++)
        {
            if (ItmTypeSelect == 2 && RoleProp.strc_itminfo3[i].int_itmid < 0)
            {
                AllItmBox[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Appends the improvement line to useText. First a newline; then, if Num1 is above 0, an
    /// attribute label picked by Type (0 to 11; any other value gives an empty label) followed by
    /// Num1. Then, if Num2 is above 0, a base-attribute bonus with Num2. For Num1 2, Type 3 and
    /// Num2 1 it appends "附魔：物防+2." and "炼化：基础属性+1." with no break between them.
    /// </summary>
    void InitEquImproveText(ref SpriteText useText, int Num1, int Num2, int Type)
    {
        // The newline is added even when both numbers are 0.
        useText.Text = useText.Text + "\n";
        if (Num1 > 0)
        {
            string ImproveType = string.Empty;
            if (Type == 0)
            {
                ImproveType = "力量+";
            }
            else if (Type == 1)
            {
                ImproveType = "敏捷+";
            }
            else if (Type == 2)
            {
                ImproveType = "物攻+";
            }
            else if (Type == 3)
            {
                ImproveType = "物防+";
            }
            else if (Type == 4)
            {
                ImproveType = "命中+";
            }
            else if (Type == 5)
            {
                ImproveType = "爆击+";
            }
            else if (Type == 6)
            {
                ImproveType = "智力+";
            }
            else if (Type == 7)
            {
                ImproveType = "韧性+";
            }
            else if (Type == 8)
            {
                ImproveType = "精神+";
            }
            else if (Type == 9)
            {
                ImproveType = "魔防+";
            }
            else if (Type == 10)
            {
                ImproveType = "精准+";
            }
            else if (Type == 11)
            {
                ImproveType = "闪避+";
            }
            useText.Text = useText.Text + "附魔：" + ImproveType + Num1 + ".";
        }
        if (Num2 > 0)
        {
            useText.Text = useText.Text + "炼化：基础属性+" + Num2 + ".";
        }
    }
}
