/*
 * Puts an upgrade or merchant button on screen above this NPC while the player's run collider
 * overlaps its trigger, and opens the matching panel when the button is pressed. The trigger
 * callbacks set ShowBut, and FixedUpdate then moves the button each physics step. A press locks
 * input and plays a short scale animation. When the animation ends, MenuSta_OPR releases the lock
 * and branches on the stored button name. It fills either the upgrade panel through ImproveItmInit
 * or the sell panel from this NPC's NpcNum, and sets Controler.OperateLock in both cases.
 */
using UnityEngine;

/// <summary>
/// Shows a floating upgrade button while the player's run collider overlaps this NPC, and opens the
/// equipment-upgrade panel set up for ImprovedType when it is pressed; a merchant's button
/// (NPCSellBut) opens the goods of its NpcNum instead.
/// </summary>
public class ImprovedNPC : MonoBehaviour
{

    public int ImprovedType;
    public UIButton ImprovedBut;

    Transform MainCamPos;                                             //摄像机位置变量
    Transform UICamPos;                                              //正交摄像机位置变量

    bool ButtonLock;                                                 //按钮锁定
    string ButtonName;                                               //按钮名称存储变量

    bool ShowBut;                                                    //是否显示按钮
    public UIPanel AllImprovedPanel;                                        //装备强化主界面

    public Sprite[] HeadImgSprites = new Sprite[9];
    public Sprite[] HeadImgName = new Sprite[9];
    /// <summary>
    /// Set once in Start from the button's local position and added as an offset every frame, so
    /// the offset placed in the scene is kept.
    /// </summary>
    float ButPosX;                                                           //按钮与NPC的相对位置
    float ButPosY;
    public int NpcNum;
    public SpriteRenderer HeadImg3;
    public SpriteRenderer HeadName3;

    void Start()
    {
        MainCamPos = GameObject.Find("Main Camera").transform;
        UICamPos = GameObject.Find("UICamera").transform;

        ImprovedBut.SetValueChangedDelegate(Button_Listen1);
        ImprovedBut.gameObject.SetActive(false);                                //强化按钮默认隐藏

        AllImprovedPanel = GameObject.Find("AllImprovedPanel").GetComponent<UIPanel>();
        ButPosX = ImprovedBut.transform.localPosition.x;
        ButPosY = ImprovedBut.transform.localPosition.y;

        HeadImg3 = GameObject.Find("HeadImg3").GetComponent<SpriteRenderer>();
        HeadName3 = GameObject.Find("HeadName3").GetComponent<SpriteRenderer>();
        for (int i = 0; i < 9; i++)
        {
            // Nine portraits and names are loaded, so NpcNum must be between 0 and 8 for the
            // lookups in MenuSta_OPR.
            HeadImgSprites[i] = Resources.Load("NPC头像/NpcHead" + i, typeof(Sprite)) as Sprite;
            HeadImgName[i] = Resources.Load("Img/npcName/" + i, typeof(Sprite)) as Sprite;
        }
    }


    void FixedUpdate()
    {
        if (ShowBut == true)
        {
            // The NPC's offset from the main camera is carried over one to one onto the UI camera.
            // For example, with the NPC at x=12, the main camera at x=10, the UI camera at x=0 and
            // ButPosX=1, the button lands at x=3.
            float PosOffset_X = this.transform.position.x - MainCamPos.position.x;
            float PosOffset_Y = this.transform.position.y - MainCamPos.position.y;
            float UIPosX = PosOffset_X + UICamPos.position.x;
            float UIPosY = PosOffset_Y + UICamPos.position.y;

            // The z value is pinned at -1 rather than kept from the button.
            ImprovedBut.transform.position = new Vector3((UIPosX + ButPosX), (UIPosY + ButPosY), -1.0f);
        }
    }

    void OnTriggerEnter(Collider coll)                                              //碰撞体感应事件
    {
        // Only colliders on the RoleBeHitRect layer whose parent is named RoleRectRun count. The
        // check reads the parent's name, so colliders on that layer need a parent transform.
        if (LayerMask.LayerToName(coll.gameObject.layer) == "RoleBeHitRect" && coll.transform.parent.name == "RoleRectRun")
        {
            ImprovedBut.gameObject.SetActive(true);
            ShowBut = true;
        }
    }

    void OnTriggerExit(Collider coll)                                              //碰撞体感应事件
    {
        if (LayerMask.LayerToName(coll.gameObject.layer) == "RoleBeHitRect" && coll.transform.parent.name == "RoleRectRun")
        {
            ImprovedBut.gameObject.SetActive(false);
            ShowBut = false;
        }
    }

    /// <summary>
    /// Looks up the named object and attaches the handler. Because the button is passed by ref, the
    /// caller's variable is replaced with the found component.
    /// </summary>
    void SetButton(ref UIButton Button, string ObjName, EZValueChangedDelegate del)
    {
        Button = GameObject.Find(ObjName).GetComponent<UIButton>();
        Button.SetValueChangedDelegate(del);
    }

    void SetButton(ref UIRadioBtn Button, string ObjName, EZValueChangedDelegate del)
    {
        Button = GameObject.Find(ObjName).GetComponent<UIRadioBtn>();
        Button.SetValueChangedDelegate(del);
    }

    void Button_Listen1(IUIObject obj)
    {
        // The name is stored only when the lock is free, so a second press during the animation
        // does not change which button the callback acts on.
        if (ButtonLock == false)
        {
            ButtonLock = true;
            ButtonName = obj.name;
            AnimateScale.Do(obj.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(0.9f, 0.9f, 1.0f), new Vector3(1.0f, 1.0f, 1.0f), EZAnimation.backInOut, 0.2f, 0f, null, MenuSta_OPR);
        }
    }

    /// <summary>
    /// Same lock as Button_Listen1, but without an animation. The lock is released straight away by
    /// MenuSta_OPRRadio, and the name switch in MenuSta_OPR is not run.
    /// </summary>
    void Button_Listen2(IUIObject obj)
    {
        if (ButtonLock == false)
        {
            ButtonLock = true;
            ButtonName = obj.name;
            MenuSta_OPRRadio();
        }
    }

    void MenuSta_OPRRadio()
    {
        ButtonLock = false;
    }




    /// <summary>
    /// Called by AnimateScale when the 0.2 second press animation finishes. The lock is released
    /// first, so a name that matches no case still frees the button.
    /// </summary>
    void MenuSta_OPR(EZAnimation anmt)
    {
        ButtonLock = false;

        switch (ButtonName)
        {
            // Both upgrade button names share one branch; the NPC's behaviour comes from
            // ImprovedType, not from the button name.
            case "ImprovedBut1":
            case "ImprovedBut2":
                {
                    this.AllImprovedPanel.BringIn();
                    Controler.OperateLock = true;
                    ImproveItmInit();

                    HeadImg3.sprite = HeadImgSprites[NpcNum];
                    HeadName3.sprite = HeadImgName[NpcNum];
                }
                break;
            case "NPCSellBut":                                          //商人: 出售界面, 商品为 ItmProp.AllSellItm[NpcNum]
                {
                    SellAndBuyItm.instence.AllSellItmPanel.BringIn();
                    Controler.OperateLock = true;
                    SellAndBuyItm.instence.UseNpcNum = NpcNum;
                    // The goods list holds equipment ids. Each id is turned into an icon through
                    // its EquipObj ImgId, so the sell arrays need at least goods.Length entries.
                    int[] goods = ItmProp.AllSellItm[NpcNum];
                    SellAndBuyItm.instence.initSellItmBut(goods.Length, goods.Length);
                    SellAndBuyItm.instence.InitSomeRadioBut();
                    for (int i = 0; i < goods.Length; i++)
                    {
                        SellAndBuyItm.instence.SellButton[i].SetActive(true);
                        SellAndBuyItm.instence.AllSellItmBox[i].gameObject.SetActive(true);
                        SellAndBuyItm.instence.SellItmIcon[i].renderer.material.mainTexture = ItmProp.Txtu_ItmsTex[MyNamespace.ConfObj.CreateById<MyNamespace.EquipObj>(goods[i]).ImgId];
                    }
                }
                break;

        }

    }



    void ImproveItmInit()                                               //对话界面装备强化初始化函数
    {
        Improved.instence.InitSomeRadioBut();
        Improved.instence.ClearSpriteText2();

        // Other panel code can then read which upgrade kind this NPC offers.
        Improved.instence.ImprovedType = ImprovedType;

        Improved.instence.PrvIconProv.sprite = null;
        // Only types 0 and 1 choose title sprites. Any other value keeps whatever sprites the
        // panel showed last.
        if (ImprovedType == 0)
        {
            Improved.instence.TypeName.sprite = Resources.Load("Img/UI/Improved/5", typeof(Sprite)) as Sprite;
            Improved.instence.TypeText.sprite = Resources.Load("Img/UI/Improved/8", typeof(Sprite)) as Sprite;
        }
        else if (ImprovedType == 1)
        {
            Improved.instence.TypeName.sprite = Resources.Load("Img/UI/Improved/7", typeof(Sprite)) as Sprite;
            Improved.instence.TypeText.sprite = Resources.Load("Img/UI/Improved/9", typeof(Sprite)) as Sprite;
        }
        
        Improved.instence.ImprovedBut.gameObject.SetActive(false);

        // Goes over each bag slot up to HaveBagNum and clears its selection. A slot with an item
        // id of 0 or more gets that item's texture, and a negative id hides the slot.
        for (int i = 0; i < RoleProp.HaveBagNum; i++)
        {
            Improved.instence.AllItmBox[i].Value = false;
            if (RoleProp.strc_itminfo1[i].int_itmid >= 0)
            {
                int ImgId = MyNamespace.ConfObj.CreateById<MyNamespace.EquipObj>(RoleProp.strc_itminfo1[i].int_itmid).ImgId;
                Improved.instence.MyItmIcon[i].renderer.material.mainTexture = ItmProp.Txtu_ItmsTex[ImgId];
            }
            else
                Improved.instence.AllItmBox[i].gameObject.SetActive(false);
        }
        // The three requirement boxes start hidden each time the panel opens.
        Improved.instence.Needbox1.gameObject.SetActive(false);
        Improved.instence.Needbox2.gameObject.SetActive(false);
        Improved.instence.Needbox3.gameObject.SetActive(false);

    }








}
