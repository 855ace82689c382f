/*
 * Keeps all of the player's state in static fields: stats, stat points, equipment, three bags,
 * tasks, timed potion buffs, pet data and save slots. One MonoBehaviour instance (instence) ties
 * that state to the UI text and progress bars. Awake loads task settings. Outside the MainMenu
 * scene, Start seeds the stats once through GetBaseProp, finds the UI components, and then runs
 * ChangeProp, which recomputes derived stats in PropJudge and redraws the UI in SpriteTextJudge.
 * FixedUpdate mirrors pet and level data, counts down potion timers and drinks potions
 * automatically. Combat rolls read the derived values, and GetProp/SetProp store everything in
 * PlayerPrefs under keys prefixed "SV" plus the slot number.
 */
using UnityEngine;
using fastJSON;
using MyNamespace;

/// <summary>
/// Nearly everything is static, so other scripts read and write RoleProp fields directly without
/// holding an instance. The instance methods touch scene UI, so they depend on Start having found
/// those components.
/// </summary>
public class RoleProp : MonoBehaviour
{
    //UI中英雄属性
    private SpriteText wlgjText; 
    private SpriteText mfgjText;
    private SpriteText bjText;
    private SpriteText sbText;
    private SpriteText dkText;
    private SpriteText fyText;
    private SpriteText wmText;
    private SpriteText mmText;
    private SpriteText jzText;
    private SpriteText mzText;
    private SpriteText LvText;
    private SpriteText HpNumText;
    private SpriteText MpNumText;
    private SpriteText ExpNumText;

    /// <summary>
    /// Although public, each of these is overwritten in initsomeComp by a GameObject.Find lookup,
    /// so any Inspector assignment is replaced at Start.
    /// </summary>
    public SpriteText powerText;
    public SpriteText agilityText;
    public SpriteText att_physicalText;
    public SpriteText def_physicalText;
    public SpriteText hitText;
    public SpriteText critText;
    public SpriteText witText;
    public SpriteText toughnessText;
    public SpriteText att_magicText;
    public SpriteText def_magicText;
    public SpriteText preciseText;
    public SpriteText dodgeText;

   
    /// <summary>
    /// These bars take the ratio of current to maximum. SpriteTextJudge sets them to now/all as a
    /// float, for example 800 HP of 1125 gives about 0.711.
    /// </summary>
    public UIProgressBar HPPropRect; //UI中hp剩余程度的长条
    public UIProgressBar MPPropRect; 
    public UIProgressBar EXPPropRect;

    /// <summary>
    /// The potion branches in UseItmProp update hpBar and mpBar directly. The bars inside the
    /// character panel only change on the next SpriteTextJudge.
    /// </summary>
    public UIProgressBar expBar; //左上角exp剩余程度的长条
    public UIProgressBar hpBar; //左上角hp剩余程度的长条
    public UIProgressBar mpBar; //左上角mp剩余程度的长条

  
    /// <summary>
    /// SpriteTextJudge reads this text back with int.Parse to decide whether to redraw it, so it
    /// must always hold a plain integer, or a FormatException is thrown.
    /// </summary>
    public SpriteText PropNumText1; //UI中可分配的属性点数
    public SpriteText SkillPointNumText1;//UI中可分配的技能点数

    public SpriteText HeroExpNum;
    public SpriteText HeroLv;
    public GameObject PetHeadHP;
    public UIProgressBar PethpBar;
    public UIProgressBar PetmpBar;
    /// <summary>
    /// FixedUpdate parses this label with int.Parse every physics step while a pet exists, so its
    /// starting text in the scene must be numeric.
    /// </summary>
    public SpriteText PetHeroLv;
    
    //主角的属性参数
    public static int powerNum = 0;             //力量
    /// <summary>
    /// Primary attributes are rebuilt from scratch on every PropJudge: base constant, plus
    /// allocated points, plus worn equipment, plus potion bonuses. A value written straight into
    /// one of these fields lasts only until the next PropJudge.
    /// </summary>
    public static int agilityNum = 0;           //敏捷
    public static int att_physicalNum = 0;      //物攻
    public static int def_physicalNum = 0;      //物防
    public static int hitNum = 0;               //命中
    public static int critNum = 0;              //暴击
    public static int witNum = 0;               //智力
    public static int toughnessNum = 0;         //韧性  
    public static int att_magicNum = 0;        //魔攻
    public static int def_magicNum = 0;         //魔防
    public static int preciseNum = 0;           //精准
    public static int dodgeNum = 0;             //闪避

    //药剂使用对应的属性显示
    public static int powerNumMedicinal = 0;             
    /// <summary>
    /// Potion bonuses are set, not added, by UseItmProp. PropJudge adds them after equipment, and
    /// InitMedicinalProp clears each group when its timer slot expires.
    /// </summary>
    public static int agilityNumMedicinal = 0;           
    public static int att_physicalNumMedicinal = 0;      
    public static int def_physicalNumMedicinal = 0;      
    public static int hitNumMedicinal = 0;              
    public static int critNumMedicinal = 0;              
    public static int witNumMedicinal = 0;               
    public static int toughnessNumMedicinal = 0;        
    public static int att_magicNumMedicinal = 0;        
    public static int def_magicNumMedicinal = 0;         
    public static int preciseNumMedicinal = 0;           
    public static int dodgeNumMedicinal = 0;
    public static int RoleWLGJNumMedicinal = 0;             
    public static int RoleMFGJNumMedicinal = 0;
    /// <summary>
    /// The gold and experience multipliers are held as whole percentages: potions set them to 125
    /// or 150, and expiry in InitMedicinalProp sets them to 100. canUseMed compares them against
    /// 150.
    /// </summary>
    public static int GoldNumMedicinal = 1;
    public static int ExpNumMedicinal = 1;

    //药剂使用对应的时间
    public static int[] MedicinalTimeNum = new int[7];

    /// <summary>
    /// Gold changes through getExpAndGold. GetProp falls back to 0 when a slot has no saved value,
    /// so loading an empty slot starts with no gold.
    /// </summary>
    public static int GoldNum = 100; //主角金币数量
    public static int PropNum = 10; //主角点券数量
    /// <summary>
    /// This counter is saved and loaded with the slot, and both branches of GetBaseProp reset it to
    /// 0.
    /// </summary>
    public static int SkillALLNum = 0;  //学习了的技能的数量

    //主角的属性参数随等级变化
    public static int RoleAllHpNum;            //主角最大血量
    /// <summary>
    /// PropJudge sets the maxima: HP is power×75 plus the shield value, MP is wit×75, and the
    /// experience cap depends on level. With no additions, power 15 gives 1125 HP and wit 5 gives
    /// 375 MP. These are the denominators for every bar.
    /// </summary>
    public static int RoleAllMpNum;            //主角最大真气
    public static int RoleAllExpNum;            //主角当前等级最大经验

    /// <summary>
    /// Current values are capped at the maxima by the potion branches of UseItmProp. They are set
    /// to full on level-up and in GetBaseProp, but GetProp loads them as saved without capping.
    /// </summary>
    public static int RoleNowHpNum;            //主角当前血量
    public static int RoleNowMpNum;            //主角当前真气
    public static int RoleNowExpNum;            //主角当前经验
    //主角副属性参数
    public static int RoleWLGJNum = 150;        //主角物理攻击
    /// <summary>
    /// The starting value of 150 only lasts until the first PropJudge, which writes each derived
    /// stat twice and keeps the second formula.
    /// </summary>
    public static int RoleMFGJNum = 150;        //主角魔法攻击
    public static int RoleBJNum = 150;          //主角暴击概率
    public static int RoleSBNum = 150;          //主角闪避概率
    public static int RoleDKNum = 150;          //主角抵抗概率
    public static int RoleFYNum = 150;          //主角物防概率
    public static int RoleMZNum = 150;          //主角命中概率
    public static int RoleJZNum = 150;          //主角精准概率
    public static int RoleWMNum = 150;          //主角物理免伤
    public static int RoleMMNum = 150;          //主角魔法免伤

    /// <summary>
    /// This amount is added straight onto maximum HP in PropJudge, so a change only shows after the
    /// next ChangeProp.
    /// </summary>
    public static int HuDunNum = 0;

    //主角被加点的属性
    public static int AddpowerNum = 0;             
    /// <summary>
    /// These are points the player has placed into each attribute, drawn from PropCanAddNum. Items
    /// 514 and 515 return them all to the pool, and they are saved per slot.
    /// </summary>
    public static int AddagilityNum = 0;           
    public static int Addatt_physicalNum = 0;      
    public static int Adddef_physicalNum = 0;      
    public static int AddhitNum = 0;               
    public static int AddcritNum = 0;              
    public static int AddwitNum = 0;               
    public static int AddtoughnessNum = 0;         
    public static int Addatt_magicNum = 0;             
    public static int Adddef_magicNum = 0;             
    public static int AddpreciseNum = 0;           
    public static int AdddodgeNum = 0;             
    /// <summary>
    /// Saved, loaded and reset to 0 by GetBaseProp. No formula here reads it.
    /// </summary>
    public static int PropAllNum = 0;           

    //主角临时增加的属性
    public static int TempAddpowerNum = 0;             
    /// <summary>
    /// The temporary additions are cleared only by initTempAddProp. PropJudge does not add them
    /// into the attributes.
    /// </summary>
    public static int TempAddagilityNum = 0;           
    public static int TempAddatt_physicalNum = 0;      
    public static int TempAdddef_physicalNum = 0;      
    public static int TempAddhitNum = 0;               
    public static int TempAddcritNum = 0;              
    public static int TempAddwitNum = 0;               
    public static int TempAddtoughnessNum = 0;         
    public static int TempAddatt_magicNum = 0;         
    public static int TempAdddef_magicNum = 0;         
    public static int TempAddpreciseNum = 0;           
    public static int TempAdddodgeNum = 0;             

    /// <summary>
    /// Level drives the experience cap (level²×75+150). getExpAndGold stops adding player
    /// experience once the level reaches 60.
    /// </summary>
    public static int RoleLVNum;        //主角等级
    /// <summary>
    /// One skill point is granted per level-up in getExpAndGold, and the skill point label is
    /// updated at the same moment.
    /// </summary>
    public static int SkillCanAddNum = 0;   //可用技能点的数量
    /// <summary>
    /// Five attribute points are granted per level-up. SpriteTextJudge shows the pool in
    /// PropNumText1.
    /// </summary>
    public static int PropCanAddNum = 0;    //可用属性点的数量
    //主角的装备佩戴情况
    public static ItmInfo[] WearItm = new ItmInfo[6];

    //技能加点信息
    public static SkillTreeAdd[] SkillAddNum = new SkillTreeAdd[13];

    //包裹栏中道具的数量
    public static int HaveBagNum = 36;   
    /// <summary>
    /// HaveBagNum is the number of usable slots per bag, and AllBagNum is the array length. Slots
    /// from HaveBagNum upward hold id -2, while empty usable slots hold -1. Static initializers run
    /// in textual order, so AllBagNum must stay above the arrays it sizes, and changing it later
    /// does not resize them.
    /// </summary>
    public static int AllBagNum = 54;           
    //主角包裹中的道具
    public static ItmInfo[] strc_itminfo1 = new ItmInfo[AllBagNum];
    /// <summary>
    /// The three bags are chosen by the item's EquipObj.Type in AddItm and deleteItm: type 0 goes
    /// to strc_itminfo1 with one item per slot, type 1 goes to strc_itminfo2 as stacks (the potions
    /// live here), and type 2 goes to strc_itminfo3 as stacks.
    /// </summary>
    public static ItmInfo[] strc_itminfo2 = new ItmInfo[AllBagNum];
    public static ItmInfo[] strc_itminfo3 = new ItmInfo[AllBagNum];

    //主角任务信息
    public static int AllTaskNum = 37;           
    /// <summary>
    /// Player task progress is indexed by task id 0..AllTaskNum-1, the same index used for
    /// UseTaskProp and for ConfObj.CreateById&lt;GameTaskObj&gt;.
    /// </summary>
    public static TaskInfo[] PlayerTask = new TaskInfo[AllTaskNum];
    //主角同时进行的任务的ID
    public static int[] TaskIdNum = new int[4];

    //用到的全部的任务的属性
    public static TaskProp[] UseTaskProp = new TaskProp[AllTaskNum];

    /// <summary>
    /// SetProp writes a per-slot "HaveSavefile" key set to 1. This static field itself is not
    /// assigned anywhere in this class.
    /// </summary>
    public static int HaveSavefile = 0;         //是否有存档
    /// <summary>
    /// GetProp records which slot was loaded; SetProp takes its slot as an argument instead of
    /// reading this field.
    /// </summary>
    public static int SaveIdx = 0;              //当前游戏的存档位置
    /// <summary>
    /// The auto-potion flags are checked in FixedUpdate. Each one drinks when the current value
    /// falls below half of its maximum.
    /// </summary>
    public static bool HaveHuDun = false;       //是否有护盾
    public static bool UseHpPotion = false;     //是否自动吃新红药
    public static bool UseMpPotion = false;     //是否自动吃新蓝药

    
    /// <summary>
    /// GetAtkNum uses this flag to pick physical attack (RoleWLGJNum) or magic attack (RoleMFGJNum)
    /// as the damage base.
    /// </summary>
    public static bool isPhyAtk = false;        //现在是物理攻击还是技能攻击

    /// <summary>
    /// Looked up by name in initsomeComp; it stays null until Start has run in a gameplay scene.
    /// </summary>
    public static GameObject AllRole;
    /// <summary>
    /// Start sets this to true. The automatic HP potion requires it, while the MP potion branch
    /// does not check it.
    /// </summary>
    public static bool roleLive;          //主角是否是活着
    /// <summary>
    /// Static fields outlive scene loads, so this flag lets Start run GetBaseProp only on the first
    /// gameplay scene after it was last set to true. Later scenes keep the stats already
    /// accumulated.
    /// </summary>
    public static bool NeedInitProp = true;      //是否需要初始化属性
    public static float BgMusic = 0.1f;         //背景音乐大小
    public static string HelpStr = "帮助：\n点击方向按钮移动，跳跃。\n点击攻击按钮攻击。\n学习技能后点击技能按钮释放技能。";                    //游戏帮助的说明文字
    public static string AboutStr = "";        //游戏说明的信息  

    //道具的基本信息
    public struct ItmInfo
    {
        /// <summary>
        /// An id of -1 marks an empty slot and -2 marks a locked slot past HaveBagNum. For worn
        /// items, PropJudge treats any negative id as an empty slot.
        /// </summary>
        public int int_itmid;               //id
        public int int_Num;                 //数量
        /// <summary>
        /// Both improvement levels are used as indexes into ItmProp.AddPropNum in PropJudge. This
        /// refinement level only takes effect when it is between 1 and 5.
        /// </summary>
        public int int_ImproveNum1;         //炼化
        public int int_ImproveNum2;         //附魔
        /// <summary>
        /// This field picks which of the twelve attributes receives the enchant bonus, in the order
        /// power, agility, physical attack, physical defence, hit, crit, wit, toughness, magic
        /// attack, magic defence, precise, dodge.
        /// </summary>
        public int int_randAddType;         //武器的附魔
    }

    //技能加点基本信息
    public struct SkillTreeAdd
    {
        /// <summary>
        /// PropJudge reads entries 0, 2, 7 and 10 as percentage boosts to physical attack, dodge,
        /// hit/precise and physical defence respectively.
        /// </summary>
        public int AddNum;                  //增加几点
        public bool Canadd;                 //是否可以增加
    }

    //主角的任务状态
    public struct TaskInfo
    {
        /// <summary>
        /// GetTask sets the state to 1 when a task is accepted, and GetBaseProp resets every task
        /// to 0.
        /// </summary>
        public int TaskState;               //主角当前此任务的状态
        /// <summary>
        /// GetBaseProp fills this from the task's first needItmNum entry, but only when that entry
        /// is positive.
        /// </summary>
        public int NeedNum;                 //主角目地物品的数量
        public int HaveNum;                 //拥有的目的物品的数量
    }

    //任务的信息
    public struct TaskProp
    {
        /// <summary>
        /// initTaskProp copies every field of these task records from the GameTaskObj config with
        /// the same id, once per Awake.
        /// </summary>
        public int taskType;               //任务的类型
        public string TaskName;            //任务的名称
        public string TaskDesc;            //任务的描述
        public string TaskReward;          //任务的奖励
        public int startNpcNum;            //开始任务成员的id
        public int endNpcNum;              //结束任务成员的id
        public int needLv;                 //任务需要的等级
        public int needTaskID;             //需要完成的前置任务的id
        public int gold;                   //完成的金币奖励
        public int exp;                    //完成的经验奖励
        public int itmId1;                 //完成的奖励1的id
        public int itmNum1;                //完成的奖励1的数量
        public int itmId2;                 //完成的奖励2的id
        public int itmNum2;                //完成的奖励2的数量
        public int talkStart;              //NPC交任务时的对话
        public int talkStartLong;          //NPC交任务时的对话长度
        public int talkEnd;                //NPC收任务时的对话
        public int talkEndLong;            //NPC收任务时的对话长度
        public int AddTaskID;              //完成任务后开始任务的号数
        /// <summary>
        /// The needItmId and needItmNum arrays come straight from the config object. GetBaseProp
        /// reads element 0 of needItmNum for every task, so each configured task needs at least one
        /// element.
        /// </summary>
        public int[] needItmId;            //需要的物品的id号
        public int[] needItmNum;           //需要的物品数量
    }

    /// <summary>
    /// Awake assigns this property, so the most recently awakened RoleProp becomes the shared
    /// instance that other scripts call.
    /// </summary>
    public static RoleProp instence { get; private set; }
    /// <summary>
    /// initTaskProp has to finish before GetBaseProp, because GetBaseProp reads
    /// UseTaskProp[i].needItmNum. Awake always runs before Start, which guarantees that order.
    /// </summary>
    void Awake()
    {
        instence = this;
        Time.timeScale = 1;
        initTaskProp();
    }
	// Use this for initialization
    void Start()
    {
        roleLive = true;
        // Inside the MainMenu scene nothing below runs, so the UI fields stay unset and only the
        // static state is usable.
        if (Application.loadedLevelName != "MainMenu")
        {
            if (RoleProp.NeedInitProp == true)
            {
                // Passing false takes the preset branch of GetBaseProp (level 60 with fixed
                // allocations), not the fresh level-1 reset.
                GetBaseProp(false);
                RoleProp.NeedInitProp = false;
            }

            // This loads the floating-text prefab that GetTask and GetItm instantiate. If the
            // resource is missing, the value is null and those methods fail when they instantiate
            // it.
            UseTextObj = Resources.Load("Add/GetItmText", typeof(GameObject)) as GameObject;
            PropNumText1 = GameObject.Find("PropNumText1").GetComponent<SpriteText>();
            SkillPointNumText1 = GameObject.Find("SkillPointNumText1").GetComponent<SpriteText>();
            SkillPointNumText1.Text = RoleProp.SkillCanAddNum + "";
           

            // initsomeComp must come first, because initsomeProp calls ChangeProp, which writes to
            // every text and bar that initsomeComp finds.
            initsomeComp();
            initsomeProp();
            
        }
    }

    /// <summary>
    /// The pickup and task text prefab is shared by GetTask and GetItm. It is only set in Start,
    /// outside MainMenu.
    /// </summary>
    GameObject UseTextObj;
	// Update is called once per frame
	void Update () {
       
	}

    /// <summary>
    /// FixedUpdate runs once per physics step instead of per frame, so the potion timers count
    /// physics steps.
    /// </summary>
    void FixedUpdate()
    {
        //宠物属性
        if (MyPet.HavePet)
        {
            // The pet header is hidden by initsomeComp and shown here the first time a pet exists.
            // It is never hidden again in this method.
            if (PetHeadHP.active == false)
            {
                PetHeadHP.SetActive(true);
            }
            // Multiplying by 1.0f forces float division; for example, pet HP 30 of a maximum 120
            // gives 0.25 instead of integer 0.
            float tempNum = MyPet.PetHP * 1.0f / MyPet.instence.UsePet.GetComponent<NPCProp>().NPCAllHpNum;
            if (PethpBar.Value != tempNum)
            {
                PethpBar.Value = tempNum;
            }
            // Parsing and comparing before assigning avoids rebuilding the sprite text on every
            // physics step.
            if (int.Parse(PetHeroLv.Text) != MyPet.PetLv)
            {
                PetHeroLv.Text = "" + MyPet.PetLv;
            }
        }// if宠物属性结束

        // Comparing string forms and testing for null lets this run before or without
        // initsomeComp, and it rewrites the label only when the level has changed.
        if ((HeroLv != null) && (RoleLVNum.ToString() != HeroLv.Text))
        {
            HeroLv.Text = RoleLVNum.ToString();
        }

        if ((HeroExpNum != null) && (RoleNowExpNum.ToString() != HeroExpNum.Text))
        {
            HeroExpNum.Text = RoleNowExpNum.ToString();
        }
        //药剂时间到了后药剂的使用属性清零
        for (int i = 0; i < 7; i++)
        {
            // Each slot counts down once per physics step, so 90000 steps is about 1800 seconds at
            // Unity's default 0.02 s fixed step. A slot that reaches zero resets its own timed
            // buffs through InitMedicinalProp, and an unused slot stays at 0.
            if (MedicinalTimeNum[i] > 0)
            {
                MedicinalTimeNum[i]--;
                if (MedicinalTimeNum[i] <= 0)
                {
                    InitMedicinalProp(i);
                }
            }
        }
        //自动吃药
        if (GameUI.InMenu == false)
        {
            // Integer halving sets the threshold: a maximum of 1125 gives 562, so 561 HP or less
            // triggers. The bag is scanned in slot order and the first HP potion stack found is
            // used, one potion per physics step while the condition holds.
            if (RoleProp.UseHpPotion == true && RoleProp.roleLive == true && RoleProp.RoleNowHpNum < RoleProp.RoleAllHpNum / 2)
            {
                for (int i = 0; i < RoleProp.HaveBagNum; i++)
                {
                    // Ids 516 to 519 match the HP restoring branches of UseItmProp, which add 500,
                    // 1000, 2000 or 3500 HP.
                    if (RoleProp.strc_itminfo2[i].int_itmid == 516 || RoleProp.strc_itminfo2[i].int_itmid == 517
                        || RoleProp.strc_itminfo2[i].int_itmid == 518 || RoleProp.strc_itminfo2[i].int_itmid == 519)
                    {
                        // The effect is applied before UsePotion decrements the stack, because
                        // removing an empty stack shifts the slots and index i would then point to
                        // a different item.
                        UseItmProp(RoleProp.strc_itminfo2[i].int_itmid);
                        UsePotion(i);
                        break;
                    }
                }
            }
            // This mirrors the HP branch for MP, using ids 520 to 523, which map to the MP
            // restoring branches of UseItmProp.
            if (RoleProp.UseMpPotion == true && RoleProp.RoleNowMpNum < RoleProp.RoleAllMpNum / 2)
            {
                for (int i = 0; i < RoleProp.HaveBagNum; i++)
                {
                    if (RoleProp.strc_itminfo2[i].int_itmid == 520 || RoleProp.strc_itminfo2[i].int_itmid == 521
                        || RoleProp.strc_itminfo2[i].int_itmid == 522 || RoleProp.strc_itminfo2[i].int_itmid == 523)
                    {
                        UseItmProp(RoleProp.strc_itminfo2[i].int_itmid);
                        UsePotion(i);
                        break;
                    }
                }
            }
        }
    }

    //使用完药剂后包裹上的数量变化
    void UsePotion(int ID)
    {
        // A potion is taken from the given type-1 bag slot. When its count reaches 0, later slots
        // move left so that stacks stay contiguous. For example, emptying slot 2 with 36 usable
        // slots moves slots 3..35 into 2..34 and clears slot 35. Only the id and count are moved.
        RoleProp.strc_itminfo2[ID].int_Num--;
        if (RoleProp.strc_itminfo2[ID].int_Num == 0)
        {
            for (int i = ID; i < RoleProp.HaveBagNum - 1; i++)
            {
                RoleProp.strc_itminfo2[i].int_itmid = RoleProp.strc_itminfo2[i + 1].int_itmid;
                RoleProp.strc_itminfo2[i].int_Num = RoleProp.strc_itminfo2[i + 1].int_Num;
            }
            RoleProp.strc_itminfo2[HaveBagNum - 1].int_itmid = -1;
            RoleProp.strc_itminfo2[HaveBagNum - 1].int_Num = 0;
        }
    }

    //初始化临时增加的属性
    public void initTempAddProp()
    {
        // Zeroes all twelve temporary additions; nothing else changes, and no recomputation is
        // triggered.
        TempAddpowerNum = 0;
        TempAddagilityNum = 0;
        TempAddatt_physicalNum = 0;
        TempAdddef_physicalNum = 0;
        TempAddhitNum = 0;
        TempAddcritNum = 0;
        TempAddwitNum = 0;
        TempAddtoughnessNum = 0;
        TempAddatt_magicNum = 0;
        TempAdddef_magicNum = 0;
        TempAddpreciseNum = 0;
        TempAdddodgeNum = 0;
    }

    //得到经验和金币
    public void getExpAndGold(int AddGoldNum ,int AddExpNum)
    {
        // Gold is added raw, while experience only accrues below level 60. Pet experience is still
        // granted at any player level.
        GoldNum += AddGoldNum;
        if (RoleLVNum < 60)
        {
            RoleNowExpNum += AddExpNum;
        }
        //宠物可以获得经验
        if (MyPet.HavePet && MyPet.PetIsLive)
        {
            // The pet gains the same amount of experience as the player. It can go up at most one
            // level per call, and any excess above the threshold carries over to the next call.
            MyPet.PetEXP += AddExpNum;
            // The check is a strict greater-than, so experience exactly equal to the threshold
            // does not level the pet.
            if (MyPet.PetEXP > MyPet.instence.UsePet.GetComponent<NPCProp>().NPCAllExpNum)
            {
                MyPet.PetLv++;
                MyPet.instence.UsePet.GetComponent<NPCProp>().NPCLv++;
                MyPet.PetEXP -= MyPet.instence.UsePet.GetComponent<NPCProp>().NPCAllExpNum;
                // initNPCProp runs after NPCLv is raised so that the new maximum HP exists before
                // both pet HP copies are refilled to it.
                MyPet.instence.UsePet.GetComponent<NPCProp>().initNPCProp();
                MyPet.PetHP = MyPet.instence.UsePet.GetComponent<NPCProp>().NPCAllHpNum;
                MyPet.instence.UsePet.GetComponent<NPCProp>().NPCHP = MyPet.instence.UsePet.GetComponent<NPCProp>().NPCAllHpNum;
                MyPet.PetCanAddNum += 5;
            }
            MyPet.instence.changeText();
        }//if宠物升级结束

        // Only one level is gained per call. For example, level 1 has a cap of 1×1×75+150 = 225:
        // with 200 stored and 100 gained, the total of 300 gives level 2 with 75 left over,
        // against a new cap of 450.
        if (RoleNowExpNum > RoleAllExpNum)
        {
            PropCanAddNum += 5;
            RoleLVNum++;
            SkillCanAddNum ++;
            SkillPointNumText1.Text = SkillCanAddNum.ToString();
            RoleNowExpNum -= RoleAllExpNum;
            // PropJudge runs before the refill so that the maxima, including the new level's
            // experience cap, are current when HP and MP are set to full.
            PropJudge();
            RoleNowHpNum = RoleAllHpNum;
            RoleNowMpNum = RoleAllMpNum;
        }
        // The UI is refreshed even when no level was gained, so gold and experience changes always
        // show.
        ChangeProp();
    }


    //属性的改变
    public void ChangeProp()
    {
        // The order matters: the text and bars display derived values, so PropJudge has to
        // recompute them before SpriteTextJudge draws them.
        PropJudge();
        SpriteTextJudge();
    }

    public void SpriteTextJudge()
    {
        //分配点的改变
        if (RoleProp.PropCanAddNum != int.Parse(PropNumText1.Text))
        {
            PropNumText1.Text = "" + RoleProp.PropCanAddNum;
        }

        //数值变化则改变UI
        changeJudge(ref RoleLVNum, ref LvText);
        // Each changeJudge call redraws a label only when the number's string differs from the
        // text already shown.
        changeJudge(ref powerNum, ref powerText);
        changeJudge(ref agilityNum, ref agilityText);
        changeJudge(ref att_physicalNum, ref att_physicalText);
        changeJudge(ref def_physicalNum, ref def_physicalText);
        changeJudge(ref hitNum, ref hitText);
        changeJudge(ref critNum, ref critText);
        changeJudge(ref witNum, ref witText);
        changeJudge(ref toughnessNum, ref toughnessText);
        changeJudge(ref att_magicNum, ref att_magicText);
        changeJudge(ref def_magicNum, ref def_magicText);
        changeJudge(ref preciseNum, ref preciseText);
        changeJudge(ref dodgeNum, ref dodgeText);
        changeJudge(ref RoleWLGJNum, ref wlgjText);
        changeJudge(ref RoleMFGJNum, ref mfgjText);
        changeJudge(ref RoleBJNum, ref bjText);
        changeJudge(ref RoleSBNum, ref sbText);
        changeJudge(ref RoleDKNum, ref dkText);
        changeJudge(ref RoleFYNum, ref fyText);
        changeJudge(ref RoleWMNum, ref wmText);
        changeJudge(ref RoleMMNum, ref mmText);
        changeJudge(ref RoleJZNum, ref jzText);
        changeJudge(ref RoleMZNum, ref mzText);
        // The paired labels read "current/max", for example "800/1125".
        changeJudge2(ref RoleNowHpNum,  ref RoleAllHpNum, ref HpNumText);
        changeJudge2(ref RoleNowMpNum,  ref RoleAllMpNum, ref MpNumText);
        changeJudge2(ref RoleNowExpNum,  ref RoleAllExpNum, ref ExpNumText);
        // Because these divide as floats, a maximum of 0 gives NaN or Infinity for the bar value
        // instead of throwing.
        HPPropRect.Value = RoleProp.RoleNowHpNum * 1.0f / RoleProp.RoleAllHpNum;
        MPPropRect.Value = RoleProp.RoleNowMpNum * 1.0f / RoleProp.RoleAllMpNum;
        EXPPropRect.Value = RoleProp.RoleNowExpNum * 1.0f / RoleProp.RoleAllExpNum;
        hpBar.Value = RoleProp.RoleNowHpNum * 1.0f / RoleProp.RoleAllHpNum;
        mpBar.Value = RoleProp.RoleNowMpNum * 1.0f / RoleProp.RoleAllMpNum;
        expBar.Value = RoleProp.RoleNowExpNum * 1.0f / RoleProp.RoleAllExpNum;
    }

    //根据加点和装备计算数值
    void PropJudge()
    {
        // The base constants are added to allocated points, so with nothing allocated power is 15,
        // agility 8, physical attack 12, and so on.
        powerNum = 15 + AddpowerNum;
        agilityNum = 8 + AddagilityNum;
        att_physicalNum = 12 + Addatt_physicalNum;
        def_physicalNum = 8 + Adddef_physicalNum;
        hitNum = 9 + AddhitNum;
        critNum = 7 + AddcritNum;
        witNum = 5 + AddwitNum;
        toughnessNum = 12 + AddtoughnessNum;
        att_magicNum = 5 + Addatt_magicNum;
        def_magicNum = 5 + Adddef_magicNum;
        preciseNum = 7 + AddpreciseNum;
        dodgeNum = 7 + AdddodgeNum;
       
        //装备的装备
        for (int i = 0; i < 6; i++)
        {
            // The six worn slots are read by id, and a negative id means the slot is empty and is
            // skipped.
            int ItmId = WearItm[i].int_itmid;
            if (ItmId >= 0)
            {
                // Each worn item adds all twelve of its configured attribute bonuses. CreateById
                // is called separately for every field.
                powerNum += ConfObj.CreateById<EquipObj>(ItmId).AddpowerNum;
                agilityNum += ConfObj.CreateById<EquipObj>(ItmId).AddagilityNum;
                att_physicalNum += ConfObj.CreateById<EquipObj>(ItmId).Addatt_physicalNum;
                def_physicalNum += ConfObj.CreateById<EquipObj>(ItmId).Adddef_physicalNum;
                hitNum += ConfObj.CreateById<EquipObj>(ItmId).AddhitNum;
                critNum += ConfObj.CreateById<EquipObj>(ItmId).AddcritNum;
                witNum += ConfObj.CreateById<EquipObj>(ItmId).AddwitNum;
                toughnessNum += ConfObj.CreateById<EquipObj>(ItmId).AddtoughnessNum;
                att_magicNum += ConfObj.CreateById<EquipObj>(ItmId).Addatt_magicNum;
                def_magicNum += ConfObj.CreateById<EquipObj>(ItmId).Adddef_magicNum;
                preciseNum += ConfObj.CreateById<EquipObj>(ItmId).AddpreciseNum;
                dodgeNum += ConfObj.CreateById<EquipObj>(ItmId).AdddodgeNum;
                //炼化
                int improveAddNum1 = ItmProp.AddPropNum[WearItm[i].int_ImproveNum1];
                // The refinement bonus goes to every attribute the item already raises. An item
                // that adds power and crit at refinement level k gives both of them AddPropNum[k].
                if (WearItm[i].int_ImproveNum1 > 0 && WearItm[i].int_ImproveNum1 < 6)
                {
                    if (ConfObj.CreateById<EquipObj>(ItmId).AddpowerNum > 0)
                    {
                        powerNum += improveAddNum1;
                    }
                    if (ConfObj.CreateById<EquipObj>(ItmId).AddagilityNum > 0)
                    {
                        agilityNum += improveAddNum1;
                    }
                    if (ConfObj.CreateById<EquipObj>(ItmId).Addatt_physicalNum > 0)
                    {
                        att_physicalNum += improveAddNum1;
                    }
                    if (ConfObj.CreateById<EquipObj>(ItmId).Adddef_physicalNum > 0)
                    {
                        def_physicalNum += improveAddNum1;
                    }
                    if (ConfObj.CreateById<EquipObj>(ItmId).AddhitNum > 0)
                    {
                        hitNum += improveAddNum1;
                    }
                    if (ConfObj.CreateById<EquipObj>(ItmId).AddcritNum > 0)
                    {
                        critNum += improveAddNum1;
                    }
                    if (ConfObj.CreateById<EquipObj>(ItmId).AddwitNum > 0)
                    {
                        witNum += improveAddNum1;
                    }
                    if (ConfObj.CreateById<EquipObj>(ItmId).AddtoughnessNum > 0)
                    {
                        toughnessNum += improveAddNum1;
                    }
                    if (ConfObj.CreateById<EquipObj>(ItmId).Addatt_magicNum > 0)
                    {
                        att_magicNum += improveAddNum1;
                    }
                    if (ConfObj.CreateById<EquipObj>(ItmId).Adddef_magicNum > 0)
                    {
                        def_magicNum += improveAddNum1;
                    }
                    if (ConfObj.CreateById<EquipObj>(ItmId).AddpreciseNum > 0)
                    {
                        preciseNum += improveAddNum1;
                    }
                    if (ConfObj.CreateById<EquipObj>(ItmId).AdddodgeNum > 0)
                    {
                        dodgeNum += improveAddNum1;
                    }
                }
                //附魔
                int improveAddNum2 = ItmProp.AddPropNum[WearItm[i].int_ImproveNum2];
                // The enchant bonus AddPropNum[int_ImproveNum2] goes to exactly one attribute,
                // chosen by int_randAddType 0..11. A type outside that range adds nothing.
                int type = WearItm[i].int_randAddType;
                if (type == 0)
                {
                    powerNum += improveAddNum2;
                }
                else if (type == 1)
                {
                    agilityNum += improveAddNum2;
                }
                else if (type == 2)
                {
                    att_physicalNum += improveAddNum2;
                }
                else if (type == 3)
                {
                    def_physicalNum += improveAddNum2;
                }
                else if (type == 4)
                {
                    hitNum += improveAddNum2;
                }
                else if (type == 5)
                {
                    critNum += improveAddNum2;
                }
                else if (type == 6)
                {
                    witNum += improveAddNum2;
                }
                else if (type == 7)
                {
                    toughnessNum += improveAddNum2;
                }
                else if (type == 8)
                {
                    att_magicNum += improveAddNum2;
                }
                else if (type == 9)
                {
                    def_magicNum += improveAddNum2;
                }
                else if (type == 10)
                {
                    preciseNum += improveAddNum2;
                }
                else if (type == 11)
                {
                    dodgeNum += improveAddNum2;
                }
            }
        }

        //药剂使用属性增
        powerNum += powerNumMedicinal;
        // Potion bonuses are added last, after the equipment, so they stack on top of everything
        // else.
        agilityNum += agilityNumMedicinal;
        att_physicalNum += att_physicalNumMedicinal;
        def_physicalNum += def_physicalNumMedicinal;
        hitNum += hitNumMedicinal;
        critNum += critNumMedicinal;
        witNum += witNumMedicinal;
        toughnessNum += toughnessNumMedicinal;
        att_magicNum += att_magicNumMedicinal;
        def_magicNum += def_magicNumMedicinal;
        preciseNum += preciseNumMedicinal;
        dodgeNum += dodgeNumMedicinal;
      
        //主角主要属性得到辅助属性
        RoleWLGJNum = att_physicalNum;                   //主角物理攻击
        // Every derived stat in this block is assigned again further down, so only the later
        // formulas determine the final values.
        RoleMFGJNum = att_magicNum;                       //主角魔法攻击
        RoleBJNum = critNum;                               //主角暴击概率
        RoleSBNum = dodgeNum;                               //主角闪避概率
        RoleDKNum = def_magicNum;                               //主角抵抗概率
        RoleFYNum = def_physicalNum;                           //主角物防概率
        RoleWMNum = def_physicalNum;                           //主角物理免伤
        RoleMMNum = def_magicNum;                           //主角魔法免伤
        RoleMZNum = hitNum;                               //主角命中概率
        RoleJZNum = preciseNum;                               //主角精准概率
      

        //主角主要属性得到血、魔上限
        RoleAllHpNum = powerNum * 75 + HuDunNum;                       //主角最大血量      
        // MP depends only on wit; for example, wit 5 gives 375 MP. The shield value is added only
        // to HP.
        RoleAllMpNum = witNum * 75;                                   //主角最大真气
        // The experience cap grows with the square of the level; for example, level 10 needs
        // 10×10×75+150 = 7650.
        RoleAllExpNum = RoleLVNum * RoleLVNum * 75 + 150;             //主角当前等级最大经验


        //主角辅助属性得到的进一步属性
        RoleWLGJNum = (powerNum * 15 + att_physicalNum * 40) * (100 + SkillAddNum[0].AddNum) / 100;        //主角物理攻击
        // Magic attack has no skill boost here; base wit 5 and magic attack 5 give 75+200 = 275.
        RoleMFGJNum = witNum * 15 + att_magicNum * 40;                       //主角魔法攻击
        // Crit chance in percent: base agility 8 and crit 7 give (24+84)/10 = 10, so GetAtkBJ
        // succeeds about 10% of the time.
        RoleBJNum = (agilityNum * 3 + critNum * 12) / 10;                               //主角暴击概率
        // The division by 10 happens before the skill 2 percentage, and both truncate. With base
        // values, 108/10 = 10 and then 10×100/100 = 10.
        RoleSBNum = (agilityNum * 3 + dodgeNum * 12) / 10 * (100 + SkillAddNum[2].AddNum) / 100;        //主角闪避概率
        // Block chance for GetDef comes only from toughness: base 12 gives 96/10 = 9, then skill
        // 10 scales it as a percentage.
        RoleFYNum = toughnessNum * 8 / 10 * (100 + SkillAddNum[10].AddNum) / 100;            //主角物防概率
        // Resist chance also comes from toughness instead of magic defence: base 12 gives 132/10 =
        // 13.
        RoleDKNum = toughnessNum * 11 / 10;  //主角抵抗概率
        // The skill 7 bonus and a fixed extra 5% apply to both hit and precise. Base hit 9 gives
        // 63/10 = 6, then 6×105/100 = 6.
        RoleMZNum = hitNum * 7 / 10 * (100 + SkillAddNum[7].AddNum + 5) / 100;                              //主角命中概率
        RoleJZNum = preciseNum * 9 / 10 * (100 + SkillAddNum[7].AddNum + 5) / 100;                               //主角精准概率
        // Damage reduction is half of the defence value, capped at 98 so it stays below 100. Base
        // physical defence 8 gives 4.
        RoleWMNum = def_physicalNum / 2;            //主角物理免伤
        if (RoleWMNum > 98)
        {
            RoleWMNum = 98;
        }
        RoleMMNum = def_magicNum / 2;            //主角魔法免伤
        if (RoleMMNum > 98)
        {
            RoleMMNum = 98;
        }
    }

    /**
     *  初始化基本属性
     */
    void initsomeProp()
    {
       
        //初始化人物属性
        ChangeProp();
    }


    /**
     *  更新文字显示  
     */
    void changeJudge(ref int newNum, ref SpriteText cText)
    {
        // The comparison against the current text avoids reassigning the sprite text, and
        // rebuilding it, every time ChangeProp runs.
        string tempStr = newNum.ToString();
        if (tempStr != cText.Text)
        {
            cText.Text = tempStr;
        }
    }
    
    void changeJudge2(ref int newNum1, ref int newNum2, ref SpriteText cText)
    {
        // Builds the "current/max" label, such as "375/375", and writes it only when it differs.
        string tempStr = newNum1.ToString() + "/" + newNum2.ToString();
        if (cText.Text != tempStr)
        {
            cText.Text = tempStr;
        }
    }

    /**
     *  初始化各个组件
     */
    void initsomeComp()
    {
        // GameObject.Find returns only active objects, and a failed lookup makes GetComponent
        // throw. The whole AllHeroProp tree must therefore exist and be active when Start runs.
        wlgjText = GameObject.Find("AllHeroProp/Prop1/wlgj/wlgjText").GetComponent<SpriteText>();
        mfgjText = GameObject.Find("AllHeroProp/Prop1/mfgj/mfgjText").GetComponent<SpriteText>();
        bjText = GameObject.Find("AllHeroProp/Prop1/bj/bjText").GetComponent<SpriteText>();
        sbText = GameObject.Find("AllHeroProp/Prop1/sb/sbText").GetComponent<SpriteText>();
        dkText = GameObject.Find("AllHeroProp/Prop1/dk/dkText").GetComponent<SpriteText>();
        fyText = GameObject.Find("AllHeroProp/Prop1/fy/fyText").GetComponent<SpriteText>();
        mzText = GameObject.Find("AllHeroProp/Prop1/mz/mzText").GetComponent<SpriteText>();
        jzText = GameObject.Find("AllHeroProp/Prop1/jz/jzText").GetComponent<SpriteText>();
        wmText = GameObject.Find("AllHeroProp/Prop1/wm/wmText").GetComponent<SpriteText>();
        mmText = GameObject.Find("AllHeroProp/Prop1/mm/mmText").GetComponent<SpriteText>();
        LvText = GameObject.Find("AllHeroProp/Prop3/text_lv/LvText").GetComponent<SpriteText>();
        HpNumText = GameObject.Find("AllHeroProp/Prop3/text_hp/HpNumText").GetComponent<SpriteText>();
        MpNumText = GameObject.Find("AllHeroProp/Prop3/text_mp/MpNumText").GetComponent<SpriteText>();
        ExpNumText = GameObject.Find("AllHeroProp/Prop3/text_exp/ExpNumText").GetComponent<SpriteText>();

        powerText = GameObject.Find("AllHeroProp/Prop2/icon_power/UseNum").GetComponent<SpriteText>();
        agilityText = GameObject.Find("AllHeroProp/Prop2/icon_agility/UseNum").GetComponent<SpriteText>();
        att_physicalText = GameObject.Find("AllHeroProp/Prop2/icon_att_physical/UseNum").GetComponent<SpriteText>();
        def_physicalText = GameObject.Find("AllHeroProp/Prop2/icon_def_physical/UseNum").GetComponent<SpriteText>();
        hitText = GameObject.Find("AllHeroProp/Prop2/icon_hit/UseNum").GetComponent<SpriteText>();
        critText = GameObject.Find("AllHeroProp/Prop2/icon_crit/UseNum").GetComponent<SpriteText>();
        witText = GameObject.Find("AllHeroProp/Prop2/icon_wit/UseNum").GetComponent<SpriteText>();
        toughnessText = GameObject.Find("AllHeroProp/Prop2/icon_toughness/UseNum").GetComponent<SpriteText>();
        att_magicText = GameObject.Find("AllHeroProp/Prop2/icon_att_magic/UseNum").GetComponent<SpriteText>();
        def_magicText = GameObject.Find("AllHeroProp/Prop2/icon_def_magic/UseNum").GetComponent<SpriteText>();
        preciseText = GameObject.Find("AllHeroProp/Prop2/icon_precise/UseNum").GetComponent<SpriteText>();
        dodgeText = GameObject.Find("AllHeroProp/Prop2/icon_dodge/UseNum").GetComponent<SpriteText>();

        HPPropRect = GameObject.Find("AllHeroProp/Prop3/text_hp/HPPropRect").GetComponent<UIProgressBar>();
        MPPropRect = GameObject.Find("AllHeroProp/Prop3/text_mp/MPPropRect").GetComponent<UIProgressBar>();
        EXPPropRect = GameObject.Find("AllHeroProp/Prop3/text_exp/EXPPropRect").GetComponent<UIProgressBar>();
        hpBar = GameObject.Find("hpBar").GetComponent<UIProgressBar>();
        mpBar = GameObject.Find("mpBar").GetComponent<UIProgressBar>();
        expBar = GameObject.Find("expBar").GetComponent<UIProgressBar>();
        HeroLv = GameObject.Find("HeroLv").GetComponent<SpriteText>();
        HeroExpNum = GameObject.Find("HeroExpNum").GetComponent<SpriteText>();

        AllRole = GameObject.Find("AllRole");
        PetHeadHP = GameObject.Find("PetHeadHP");
        PethpBar = GameObject.Find("PethpBar").GetComponent<UIProgressBar>();
        PetmpBar = GameObject.Find("PetmpBar").GetComponent<UIProgressBar>();
        PetHeroLv = GameObject.Find("PetHeroLv").GetComponent<SpriteText>();
        // The pet bars start full and the pet header is hidden. This happens after the Find calls,
        // because an inactive object could no longer be found.
        PethpBar.Value =1f;
        PetmpBar.Value = 1f;
        PetHeadHP.SetActive(false);
    }

    /**
     *  判断是否抵抗成功
     */
    public  bool GetResist()
    {
        // Random.Range with integer arguments returns 0..99, so success means a roll below
        // RoleDKNum, for example a 13% chance when RoleDKNum is 13.
        if (Random.Range(0, 100) >= RoleDKNum)
        {
            return false;
        }
        return true;
    }
    /**
     *  判断是否躲闪成功
     */
    public bool GetMiss()
    {
        // The dodge chance used here is capped at 30%, however high RoleSBNum grows.
        int missNum = RoleSBNum;
        if (missNum > 30)
        {
            missNum = 30;
        }
        if (Random.Range(0, 100) >= missNum)
        {
            return false;
        }
        return true;
    }
    /**
     *  判断是否防御对方的攻击
     */
    public bool GetDef()
    {
        // Rolls against RoleFYNum as a percentage; a value of 100 or more always blocks.
        if (Random.Range(0, 100) >= RoleFYNum)
        {
            return false;
        }
        return true;
    }
    /**
     *  判断是否命中敌方
     */
    public bool GetAtkMZ()
    {
        // Hit chance has a flat 80 added, so RoleMZNum 6 gives 86%, and any value of 20 or more
        // always hits.
        if (Random.Range(0, 100) >= RoleMZNum + 80)
        {
            return false;
        }
        return true;
    }
    /**
     *  判断是否对敌方暴击
     */
    public bool GetAtkBJ()
    {
        // Rolls against RoleBJNum as a percentage. The caller passes the result to GetAtkNum as
        // its BJ flag.
        if (Random.Range(0, 100) >= RoleBJNum)
        {
            return false;
        }
        return true;
    }
    /**
     *  得到攻击的数值（加入随机作用）
     */
    public int GetAtkNum(int defense, bool BJ)
    {
        // Defence reduces damage by a percentage, so 100 gives 0. For example, attack 705 against
        // defence 20 gives 564, a crit raises it to 846, and the random factor of 85..114 percent
        // then gives 719..964.
        int wl;
        if (isPhyAtk)
        {
            wl = RoleWLGJNum * (100 - defense) / 100;
        }
        else
        {
            wl = RoleMFGJNum * (100 - defense) / 100;
        }
        if (BJ)
        {
            wl = wl * 3 / 2;
        }
        wl = wl * Random.Range(85, 115) / 100;
        return wl;
    }

  

    /**
     *  初始化全部的任务属性
     */
    void initTaskProp()
    {
        // For each task id 0..AllTaskNum-1, the config row with the same id is copied into
        // UseTaskProp. This runs from Awake on every scene load.
        for (int i = 0; i < AllTaskNum; i++)
        {
            UseTaskProp[i].taskType = ConfObj.CreateById<GameTaskObj>(i).taskType;
            UseTaskProp[i].TaskName = ConfObj.CreateById<GameTaskObj>(i).TaskName;
            UseTaskProp[i].TaskDesc = ConfObj.CreateById<GameTaskObj>(i).TaskDesc;
            UseTaskProp[i].TaskReward =ConfObj.CreateById<GameTaskObj>(i).TaskReward;
            UseTaskProp[i].startNpcNum = ConfObj.CreateById<GameTaskObj>(i).startNpcNum;
            UseTaskProp[i].endNpcNum = ConfObj.CreateById<GameTaskObj>(i).endNpcNum;
            UseTaskProp[i].needLv = ConfObj.CreateById<GameTaskObj>(i).needLv;
            UseTaskProp[i].needTaskID = ConfObj.CreateById<GameTaskObj>(i).needTaskID;
            UseTaskProp[i].gold = ConfObj.CreateById<GameTaskObj>(i).gold;
            UseTaskProp[i].exp = ConfObj.CreateById<GameTaskObj>(i).exp;
            UseTaskProp[i].itmId1 = ConfObj.CreateById<GameTaskObj>(i).itmId1;
            UseTaskProp[i].itmNum1 = ConfObj.CreateById<GameTaskObj>(i).itmNum1;
            UseTaskProp[i].itmId2 = ConfObj.CreateById<GameTaskObj>(i).itmId2;
            UseTaskProp[i].itmNum2 = ConfObj.CreateById<GameTaskObj>(i).itmNum2;
            UseTaskProp[i].talkStart = ConfObj.CreateById<GameTaskObj>(i).talkStart;
            UseTaskProp[i].talkStartLong = ConfObj.CreateById<GameTaskObj>(i).talkStartLong;
            UseTaskProp[i].talkEnd = ConfObj.CreateById<GameTaskObj>(i).talkEnd;
            UseTaskProp[i].talkEndLong = ConfObj.CreateById<GameTaskObj>(i).talkEndLong;
            UseTaskProp[i].AddTaskID = ConfObj.CreateById<GameTaskObj>(i).AddTaskID;
            UseTaskProp[i].needItmId = ConfObj.CreateById<GameTaskObj>(i).needItmId;
            UseTaskProp[i].needItmNum = ConfObj.CreateById<GameTaskObj>(i).needItmNum;
        }
    }


    /**
     *  得到任务提示
     */
    public  void GetTask(int Tasknum)
    {
        // A floating notice is created from the prefab and the task is marked as accepted (state
        // 1). UseTextObj must already be loaded by Start.
        GameObject ObjTemp = Instantiate(UseTextObj) as GameObject;
        SpriteText myText = ObjTemp.GetComponent<SpriteText>();
        myText.Text = "接受任务“" + ConfObj.CreateById<GameTaskObj>(Tasknum).TaskName + "”";
        PlayerTask[Tasknum].TaskState = 1;
    }
    /**
     *  得到物品提示
     */
    public void GetItm(int ItmId)
    {
        // This only shows a pickup notice with the item's config name; the bag is not changed
        // here.
        GameObject ObjTemp = Instantiate(UseTextObj) as GameObject;
        SpriteText myText = ObjTemp.GetComponent<SpriteText>();
        myText.Text = "拾取物品“" + ConfObj.CreateById<EquipObj>(ItmId).name + "”";
    }

    /**
     *  初始属性
     */
    public void GetBaseProp(bool isZeroInit )
    {
        // Both branches reset the bag and equipment and finish with PropJudge, but neither calls
        // SpriteTextJudge, so labels update on the next ChangeProp.
        Time.timeScale = 1;
        // The true branch starts a fresh level-1 character with no points, skills or items and
        // sets the tutorial step counter.
        if (isZeroInit)   //属性从0开始
        {
            RoleLVNum = 1;
            SkillALLNum = 0;
            SkillCanAddNum = 0;
            PropAllNum = 0;
            PropCanAddNum = 0;
            AddpowerNum = 0;
            AddagilityNum = 0;
            Addatt_physicalNum = 0;
            Adddef_physicalNum = 0;
            AddhitNum = 0;
            AddcritNum = 0;
            AddwitNum = 0;
            AddtoughnessNum = 0;
            Addatt_magicNum = 0;
            Adddef_magicNum = 0;
            AddpreciseNum = 0;
            AdddodgeNum = 0;
            for (int i = 0; i < 6; i ++)
            {
                // A worn id of -1 leaves the slot empty, so PropJudge skips it.
                WearItm[i].int_itmid = -1;
            }
            // Slots below HaveBagNum become empty (-1) and the rest become locked (-2), in all
            // three bags.
            for (int i = 0; i < AllBagNum; i++)
            {
                if (i < HaveBagNum)
                {
                    strc_itminfo1[i].int_itmid = -1;
                    strc_itminfo1[i].int_Num = 0;
                    strc_itminfo1[i].int_ImproveNum1 = 0;
                    strc_itminfo1[i].int_ImproveNum2 = 0;
                    strc_itminfo2[i].int_itmid = -1;
                    strc_itminfo2[i].int_Num = 0;
                    strc_itminfo3[i].int_itmid = -1;
                    strc_itminfo3[i].int_Num = 0;
                }
                else
                {
                    strc_itminfo1[i].int_itmid = -2;
                    strc_itminfo1[i].int_Num = 0;
                    strc_itminfo1[i].int_ImproveNum1 = 0;
                    strc_itminfo1[i].int_ImproveNum2 = 0;
                    strc_itminfo2[i].int_itmid = -2;
                    strc_itminfo2[i].int_Num = 0;
                    strc_itminfo3[i].int_itmid = -2;
                    strc_itminfo3[i].int_Num = 0;
                }
            }
            // The maxima have to be computed before the current HP and MP are set to them on the
            // next lines.
            PropJudge();
           
            RoleNowHpNum = RoleAllHpNum;
            RoleNowMpNum = RoleAllMpNum;
            RoleNowExpNum = 0;

            for (int i = 0; i < AllTaskNum; i++)
            {
                PlayerTask[i].TaskState = 0;
                // NeedNum is only overwritten when the config needs a positive count; otherwise it
                // keeps its previous value.
                if (UseTaskProp[i].needItmNum[0] > 0)
                {
                    PlayerTask[i].NeedNum = UseTaskProp[i].needItmNum[0];
                }
            }
            // All four concurrent task slots are set to -1, meaning no task.
            for (int i = 0; i < 4; i ++)
            {
                TaskIdNum[i] = -1;
            }
            for (int i = 0; i < 13; i++)
            {
                SkillAddNum[i].AddNum = 0;
            }

            TeachStep.TeachStepNum = 17;//18 -1
        }//if初始化属性结束
        else
        {
            // The preset branch gives level 60 with 10 free points and large allocations. For
            // example, power 15+300 = 315 gives 315×75 = 23625 maximum HP before equipment.
            RoleLVNum = 60;
            SkillALLNum = 0;
            SkillCanAddNum = 0;
            PropAllNum = 0;
            PropCanAddNum = 10;
            AddpowerNum = 300;
            AddagilityNum = 0;
            Addatt_physicalNum = 300;
            Adddef_physicalNum = 200;
            AddhitNum = 200;
            AddcritNum = 0;
            AddwitNum = 200;
            AddtoughnessNum = 0;
            Addatt_magicNum = 200;
            Adddef_magicNum = 200;
            AddpreciseNum = 200;
            AdddodgeNum = 0;
            for (int i = 0; i < 6; i++)
            {
                WearItm[i].int_itmid = -1;
            }
            for (int i = 0; i < AllBagNum; i++)
            {
                if (i < HaveBagNum)
                {
                    strc_itminfo1[i].int_itmid = -1;
                    strc_itminfo1[i].int_Num = 0;
                    strc_itminfo1[i].int_ImproveNum1 = 0;
                    strc_itminfo1[i].int_ImproveNum2 = 0;
                    strc_itminfo2[i].int_itmid = -1;
                    strc_itminfo2[i].int_Num = 0;
                    strc_itminfo3[i].int_itmid = -1;
                    strc_itminfo3[i].int_Num = 0;
                }
                else
                {
                    strc_itminfo1[i].int_itmid = -2;
                    strc_itminfo1[i].int_Num = 0;
                    strc_itminfo1[i].int_ImproveNum1 = 0;
                    strc_itminfo1[i].int_ImproveNum2 = 0;
                    strc_itminfo2[i].int_itmid = -2;
                    strc_itminfo2[i].int_Num = 0;
                    strc_itminfo3[i].int_itmid = -2;
                    strc_itminfo3[i].int_Num = 0;
                }
            }
            PropJudge();

            RoleNowHpNum = RoleAllHpNum;
            RoleNowMpNum = RoleAllMpNum;
            RoleNowExpNum = 0;
          
            // Unlike the fresh branch, the tutorial step counter is set to 0 here.
            TeachStep.TeachStepNum = 0;
            for (int i = 0; i < AllTaskNum; i++)
            {
                PlayerTask[i].TaskState = 0;
                if (UseTaskProp[i].needItmNum[0] > 0)
                {
                    PlayerTask[i].NeedNum = UseTaskProp[i].needItmNum[0];
                }
            }
            for (int i = 0; i < 4; i++)
            {
                TaskIdNum[i] = -1;
            }
            //技能全初始化为1点
            for (int i = 0; i < 13; i++)
            {
                // Every skill entry starts at 1, which adds 1% to the skill-boosted formulas in
                // PropJudge.
                SkillAddNum[i].AddNum = 1;
            }
        }
    }


    /**
     *  得到存储的角色属性
     */
    public void GetProp(int Idx)
    {
        // Keys are the slot prefix plus a field name, for example "SV2RoleLVNum" for slot 2.
        // Missing keys return the listed defaults. Derived stats are not recomputed here, so
        // ChangeProp is needed afterwards.
        SaveIdx = Idx;
        string FileName = "SV" + Idx;
        RoleLVNum = PlayerPrefs.GetInt(FileName + "RoleLVNum", 1);
        SkillALLNum = PlayerPrefs.GetInt(FileName + "SkillALLNum", 0);
        SkillCanAddNum = PlayerPrefs.GetInt(FileName + "SkillCanAddNum", 0);
        PropAllNum = PlayerPrefs.GetInt(FileName + "PropAllNum", 0);
        PropCanAddNum = PlayerPrefs.GetInt(FileName + "PropCanAddNum", 0);
        AddpowerNum = PlayerPrefs.GetInt(FileName + "AddpowerNum", 0);
        AddagilityNum = PlayerPrefs.GetInt(FileName + "AddagilityNum", 0);
        Addatt_physicalNum = PlayerPrefs.GetInt(FileName + "Addatt_physicalNum", 0);
        Adddef_physicalNum = PlayerPrefs.GetInt(FileName + "Adddef_physicalNum", 0);
        AddhitNum = PlayerPrefs.GetInt(FileName + "AddhitNum", 0);
        AddcritNum = PlayerPrefs.GetInt(FileName + "AddcritNum", 0);
        AddwitNum = PlayerPrefs.GetInt(FileName + "AddwitNum", 0);
        AddtoughnessNum = PlayerPrefs.GetInt(FileName + "AddtoughnessNum", 0);
        Addatt_magicNum = PlayerPrefs.GetInt(FileName + "Addatt_magicNum", 0);
        Adddef_magicNum = PlayerPrefs.GetInt(FileName + "Adddef_magicNum", 0);
        AddpreciseNum = PlayerPrefs.GetInt(FileName + "AddpreciseNum", 0);
        AdddodgeNum = PlayerPrefs.GetInt(FileName + "AdddodgeNum", 0);
        RoleNowHpNum = PlayerPrefs.GetInt(FileName + "RoleNowHpNum", 0);
        RoleNowMpNum = PlayerPrefs.GetInt(FileName + "RoleNowMpNum", 0);
        RoleNowExpNum = PlayerPrefs.GetInt(FileName + "RoleNowExpNum", 0);

        // If this key is missing, HaveBagNum falls back to 0, which leaves no usable bag slots for
        // the bag loops.
        HaveBagNum = PlayerPrefs.GetInt(FileName + "HaveBagNum", 0);
        GoldNum = PlayerPrefs.GetInt(FileName + "GoldNum", 0);
        PropNum = PlayerPrefs.GetInt(FileName + "PropNum", 0);
        TeachStep.TeachStepNum =PlayerPrefs.GetInt(FileName + "TeachStepNum", 0);

        // Worn items default to -1, meaning empty, and their count is always 1.
        for (int i = 0; i < 6; i++)
        {
            WearItm[i].int_itmid = PlayerPrefs.GetInt(FileName + "WearItmId" + i,-1);
            WearItm[i].int_Num = 1;
            WearItm[i].int_ImproveNum1 = PlayerPrefs.GetInt(FileName + "WearItmImproveNum1" + i, 0);
            WearItm[i].int_ImproveNum2 = PlayerPrefs.GetInt(FileName + "WearItmImproveNum2" + i, 0);
            WearItm[i].int_randAddType = PlayerPrefs.GetInt(FileName + "WearItmrandAddType" + i, 0);
        }
        // All AllBagNum slots are loaded, including the locked ones, using the same key names that
        // SetProp writes.
        for (int i = 0; i < AllBagNum; i++)
        {
            strc_itminfo1[i].int_itmid = PlayerPrefs.GetInt(FileName + "strc_itminfo1id" + i,0);
            strc_itminfo1[i].int_Num = PlayerPrefs.GetInt(FileName + "strc_itminfo1Num" + i,0);
            strc_itminfo1[i].int_ImproveNum1 = PlayerPrefs.GetInt(FileName + "strc_itminfo1ImproveNum1" + i, 0);
            strc_itminfo1[i].int_ImproveNum2 = PlayerPrefs.GetInt(FileName + "strc_itminfo1ImproveNum2" + i, 0);
            strc_itminfo1[i].int_randAddType = PlayerPrefs.GetInt(FileName + "strc_itminfo1randAddType" + i, 0);
            strc_itminfo2[i].int_itmid = PlayerPrefs.GetInt(FileName + "strc_itminfo2id" + i,0);
            strc_itminfo2[i].int_Num = PlayerPrefs.GetInt(FileName + "strc_itminfo2Num" + i);
            strc_itminfo2[i].int_ImproveNum1 = PlayerPrefs.GetInt(FileName + "strc_itminfo2ImproveNum1" + i, 0);
            strc_itminfo2[i].int_ImproveNum2 = PlayerPrefs.GetInt(FileName + "strc_itminfo2ImproveNum2" + i, 0);
            strc_itminfo2[i].int_randAddType = PlayerPrefs.GetInt(FileName + "strc_itminfo2randAddType" + i, 0);
            strc_itminfo3[i].int_itmid = PlayerPrefs.GetInt(FileName + "strc_itminfo3id" + i,0);
            strc_itminfo3[i].int_Num = PlayerPrefs.GetInt(FileName + "strc_itminfo3Num" + i,0);
            strc_itminfo3[i].int_ImproveNum1 = PlayerPrefs.GetInt(FileName + "strc_itminfo3ImproveNum1" + i, 0);
            strc_itminfo3[i].int_ImproveNum2 = PlayerPrefs.GetInt(FileName + "strc_itminfo3ImproveNum2" + i, 0);
            strc_itminfo3[i].int_randAddType = PlayerPrefs.GetInt(FileName + "strc_itminfo3randAddType" + i, 0);
        }
        // Skill levels are loaded per index 0..12; a slot with no saved value falls back to 0 for
        // each.
        for (int i = 0; i < 13; i++)
        {
            SkillAddNum[i].AddNum = PlayerPrefs.GetInt(FileName + "SkillAddNumAddNum" + i,0);
        }
        for (int i = 0; i < AllTaskNum; i++)
        {
            PlayerTask[i].HaveNum = PlayerPrefs.GetInt(FileName + "PlayerTask_HaveNum" + i,0);
            PlayerTask[i].NeedNum = PlayerPrefs.GetInt(FileName + "PlayerTask_NeedNum" + i,0);
            PlayerTask[i].TaskState = PlayerPrefs.GetInt(FileName + "PlayerTask_TaskState" + i,0);
        }
        
        for (int i = 0; i < 4; i++)
        {
            TaskIdNum[i] = PlayerPrefs.GetInt(FileName + "TaskIdNum" + i,0);
        }
        // PlayerPrefs has no boolean type, so pet flags are stored as 1 or 0 integers.
        if (PlayerPrefs.GetInt(FileName + "HavePet", 0) == 1)
        {
            MyPet.HavePet = true;
        }
        else
        {
            MyPet.HavePet = false;
        }
        if (PlayerPrefs.GetInt(FileName + "PetIsLive",0) == 1)
        {
            MyPet.PetIsLive = true;
        }
        else
        {
            MyPet.PetIsLive = false;
        }
        MyPet.PetType = PlayerPrefs.GetInt(FileName + "PetType",0);
        MyPet.PetLv = PlayerPrefs.GetInt(FileName + "PetLv",0);
        MyPet.PetHP = PlayerPrefs.GetInt(FileName + "PetHP",0);
        MyPet.PetMP = PlayerPrefs.GetInt(FileName + "PetMP",0);
        MyPet.PetEXP = PlayerPrefs.GetInt(FileName + "PetEXP",0);
        MyPet.PetCanAddNum = PlayerPrefs.GetInt(FileName + "PetCanAddNum",0);
        MyPet.NPCAddpowerNum = PlayerPrefs.GetInt(FileName + "NPCAddpowerNum",0);
        MyPet.NPCAddagilityNum = PlayerPrefs.GetInt(FileName + "NPCAddagilityNum",0);
        MyPet.NPCAddatt_physicalNum = PlayerPrefs.GetInt(FileName + "NPCAddatt_physicalNum",0);
        MyPet.NPCAdddef_physicalNum = PlayerPrefs.GetInt(FileName + "NPCAdddef_physicalNum",0);
        MyPet.NPCAddhitNum = PlayerPrefs.GetInt(FileName + "NPCAddhitNum",0);
        MyPet.NPCAddcritNum = PlayerPrefs.GetInt(FileName + "NPCAddcritNum",0);
        MyPet.NPCAddwitNum = PlayerPrefs.GetInt(FileName + "NPCAddwitNum",0);
        MyPet.NPCAddtoughnessNum = PlayerPrefs.GetInt(FileName + "NPCAddtoughnessNum",0);
        MyPet.NPCAddatt_magicNum = PlayerPrefs.GetInt(FileName + "NPCAddatt_magicNum",0);
        MyPet.NPCAdddef_magicNum = PlayerPrefs.GetInt(FileName + "NPCAdddef_magicNum",0);
        MyPet.NPCAddpreciseNum = PlayerPrefs.GetInt(FileName + "NPCAddpreciseNum",0);
        MyPet.NPCAdddodgeNum = PlayerPrefs.GetInt(FileName + "NPCAdddodgeNum",0);
        MyPet.TempNPCAddpowerNum = PlayerPrefs.GetInt(FileName + "TempNPCAddpowerNum",0);
        MyPet.TempNPCAddagilityNum = PlayerPrefs.GetInt(FileName + "TempNPCAddagilityNum",0);
        MyPet.TempNPCAddatt_physicalNum = PlayerPrefs.GetInt(FileName + "TempNPCAddatt_physicalNum",0);
        MyPet.TempNPCAdddef_physicalNum = PlayerPrefs.GetInt(FileName + "TempNPCAdddef_physicalNum",0);
        MyPet.TempNPCAddhitNum = PlayerPrefs.GetInt(FileName + "TempNPCAddhitNum",0);
        MyPet.TempNPCAddcritNum = PlayerPrefs.GetInt(FileName + "TempNPCAddcritNum",0);
        MyPet.TempNPCAddwitNum = PlayerPrefs.GetInt(FileName + "TempNPCAddwitNum",0);
        MyPet.TempNPCAddtoughnessNum = PlayerPrefs.GetInt(FileName + "TempNPCAddtoughnessNum",0);
        MyPet.TempNPCAddatt_magicNum = PlayerPrefs.GetInt(FileName + "TempNPCAddatt_magicNum",0);
        MyPet.TempNPCAdddef_magicNum = PlayerPrefs.GetInt(FileName + "TempNPCAdddef_magicNum",0);
        MyPet.TempNPCAddpreciseNum = PlayerPrefs.GetInt(FileName + "TempNPCAddpreciseNum",0);
        MyPet.TempNPCAdddodgeNum = PlayerPrefs.GetInt(FileName + "TempNPCAdddodgeNum",0);
    }

    /**
     *  保存角色属性
     */
    public void SetProp(int Idx)
    {
        // The keys and prefix match GetProp exactly, so renaming a key in one method requires the
        // same change in the other. PlayerPrefs writes to disk on quit or on an explicit
        // PlayerPrefs.Save, and this method does not call Save.
        string FileName = "SV" + Idx;
        // Marks the slot as used, so other code can check whether the slot has data.
        PlayerPrefs.SetInt(FileName + "HaveSavefile", 1);
        PlayerPrefs.SetInt(FileName + "RoleLVNum", RoleLVNum);
        PlayerPrefs.SetInt(FileName + "SkillALLNum", SkillALLNum);
        PlayerPrefs.SetInt(FileName + "SkillCanAddNum", SkillCanAddNum);
        PlayerPrefs.SetInt(FileName + "PropAllNum", PropAllNum);
        PlayerPrefs.SetInt(FileName + "PropCanAddNum", PropCanAddNum);
        PlayerPrefs.SetInt(FileName + "AddpowerNum", AddpowerNum);
        PlayerPrefs.SetInt(FileName + "AddagilityNum", AddagilityNum);
        PlayerPrefs.SetInt(FileName + "Addatt_physicalNum", Addatt_physicalNum);
        PlayerPrefs.SetInt(FileName + "Adddef_physicalNum", Adddef_physicalNum);
        PlayerPrefs.SetInt(FileName + "AddhitNum", AddhitNum);
        PlayerPrefs.SetInt(FileName + "AddcritNum", AddcritNum);
        PlayerPrefs.SetInt(FileName + "AddwitNum", AddwitNum);
        PlayerPrefs.SetInt(FileName + "AddtoughnessNum", AddtoughnessNum);
        PlayerPrefs.SetInt(FileName + "Addatt_magicNum", Addatt_magicNum);
        PlayerPrefs.SetInt(FileName + "Adddef_magicNum", Adddef_magicNum);
        PlayerPrefs.SetInt(FileName + "AddpreciseNum", AddpreciseNum);
        PlayerPrefs.SetInt(FileName + "AdddodgeNum", AdddodgeNum);
        PlayerPrefs.SetInt(FileName + "RoleNowHpNum", RoleNowHpNum);
        PlayerPrefs.SetInt(FileName + "RoleNowMpNum", RoleNowMpNum);
        PlayerPrefs.SetInt(FileName + "RoleNowExpNum", RoleNowExpNum);

        // The usable bag size is saved, so a slot that was enlarged keeps its size when loaded.
        PlayerPrefs.SetInt(FileName + "HaveBagNum", HaveBagNum);
        PlayerPrefs.SetInt(FileName + "GoldNum", GoldNum);
        PlayerPrefs.SetInt(FileName + "PropNum", PropNum);
        PlayerPrefs.SetInt(FileName + "TeachStepNum", TeachStep.TeachStepNum);

        for (int i = 0; i < 6; i++)
        {
            PlayerPrefs.SetInt(FileName + "WearItmId" + i, WearItm[i].int_itmid);
            PlayerPrefs.SetInt(FileName + "WearItmImproveNum1" + i, WearItm[i].int_ImproveNum1);
            PlayerPrefs.SetInt(FileName + "WearItmImproveNum2" + i, WearItm[i].int_ImproveNum2);
            PlayerPrefs.SetInt(FileName + "WearItmrandAddType" + i, WearItm[i].int_randAddType);
        }
        for (int i = 0; i < AllBagNum; i++)
        {
            PlayerPrefs.SetInt(FileName + "strc_itminfo1id" + i, strc_itminfo1[i].int_itmid);
            PlayerPrefs.SetInt(FileName + "strc_itminfo1Num" + i, strc_itminfo1[i].int_Num);
            PlayerPrefs.SetInt(FileName + "strc_itminfo1ImproveNum1" + i, strc_itminfo1[i].int_ImproveNum1);
            PlayerPrefs.SetInt(FileName + "strc_itminfo1ImproveNum2" + i, strc_itminfo1[i].int_ImproveNum2);
            PlayerPrefs.SetInt(FileName + "strc_itminfo1randAddType" + i, strc_itminfo1[i].int_randAddType);
            PlayerPrefs.SetInt(FileName + "strc_itminfo2id" + i, strc_itminfo2[i].int_itmid);
            PlayerPrefs.SetInt(FileName + "strc_itminfo2Num" + i, strc_itminfo2[i].int_Num);
            PlayerPrefs.SetInt(FileName + "strc_itminfo2ImproveNum1" + i, strc_itminfo2[i].int_ImproveNum1);
            PlayerPrefs.SetInt(FileName + "strc_itminfo2ImproveNum2" + i, strc_itminfo2[i].int_ImproveNum2);
            PlayerPrefs.SetInt(FileName + "strc_itminfo2randAddType" + i, strc_itminfo2[i].int_randAddType);
            PlayerPrefs.SetInt(FileName + "strc_itminfo3id" + i, strc_itminfo3[i].int_itmid);
            PlayerPrefs.SetInt(FileName + "strc_itminfo3Num" + i, strc_itminfo3[i].int_Num);
            PlayerPrefs.SetInt(FileName + "strc_itminfo3ImproveNum1" + i, strc_itminfo3[i].int_ImproveNum1);
            PlayerPrefs.SetInt(FileName + "strc_itminfo3ImproveNum2" + i, strc_itminfo3[i].int_ImproveNum2);
            PlayerPrefs.SetInt(FileName + "strc_itminfo3randAddType" + i, strc_itminfo3[i].int_randAddType);
        }
        for (int i = 0; i < 13; i++)
        {
            PlayerPrefs.SetInt(FileName + "SkillAddNumAddNum" + i, SkillAddNum[i].AddNum);
        }
        for (int i = 0; i < AllTaskNum; i++)
        {
            PlayerPrefs.SetInt(FileName + "PlayerTask_HaveNum" + i, PlayerTask[i].HaveNum);
            PlayerPrefs.SetInt(FileName + "PlayerTask_NeedNum" + i, PlayerTask[i].NeedNum);
            PlayerPrefs.SetInt(FileName + "PlayerTask_TaskState" + i, PlayerTask[i].TaskState);
        }
        for (int i = 0; i < 4; i++)
        {
            PlayerPrefs.SetInt(FileName + "TaskIdNum" + i, TaskIdNum[i]);
        }
        // The pet flags are written as 1 or 0 integers, which GetProp turns back into booleans.
        if (MyPet.HavePet)
        {
            PlayerPrefs.SetInt(FileName + "HavePet", 1);
        }
        else
        {
            PlayerPrefs.SetInt(FileName + "HavePet", 0);
        }
        if (MyPet.PetIsLive)
        {
            PlayerPrefs.SetInt(FileName + "PetIsLive", 1);
        }
        else
        {
            PlayerPrefs.SetInt(FileName + "PetIsLive", 0);
        }
        PlayerPrefs.SetInt(FileName + "PetType", MyPet.PetType);
        PlayerPrefs.SetInt(FileName + "PetLv", MyPet.PetLv);
        PlayerPrefs.SetInt(FileName + "PetHP", MyPet.PetHP);
        PlayerPrefs.SetInt(FileName + "PetMP", MyPet.PetMP);
        PlayerPrefs.SetInt(FileName + "PetEXP", MyPet.PetEXP);
        PlayerPrefs.SetInt(FileName + "PetCanAddNum",MyPet.PetCanAddNum);
        PlayerPrefs.SetInt(FileName + "NPCAddpowerNum",MyPet.NPCAddpowerNum);
        PlayerPrefs.SetInt(FileName + "NPCAddagilityNum",MyPet.NPCAddagilityNum);
        PlayerPrefs.SetInt(FileName + "NPCAddatt_physicalNum",MyPet.NPCAddatt_physicalNum);
        PlayerPrefs.SetInt(FileName + "NPCAdddef_physicalNum",MyPet.NPCAdddef_physicalNum);
        PlayerPrefs.SetInt(FileName + "NPCAddhitNum",MyPet.NPCAddhitNum);
        PlayerPrefs.SetInt(FileName + "NPCAddcritNum",MyPet.NPCAddcritNum);
        PlayerPrefs.SetInt(FileName + "NPCAddwitNum",MyPet.NPCAddwitNum);
        PlayerPrefs.SetInt(FileName + "NPCAddtoughnessNum",MyPet.NPCAddtoughnessNum);
        PlayerPrefs.SetInt(FileName + "NPCAddatt_magicNum",MyPet.NPCAddatt_magicNum);
        PlayerPrefs.SetInt(FileName + "NPCAdddef_magicNum",MyPet.NPCAdddef_magicNum);
        PlayerPrefs.SetInt(FileName + "NPCAddpreciseNum",MyPet.NPCAddpreciseNum);
        PlayerPrefs.SetInt(FileName + "NPCAdddodgeNum",MyPet.NPCAdddodgeNum);
        PlayerPrefs.SetInt(FileName + "TempNPCAddpowerNum",MyPet.TempNPCAddpowerNum);
        PlayerPrefs.SetInt(FileName + "TempNPCAddagilityNum",MyPet.TempNPCAddagilityNum);
        PlayerPrefs.SetInt(FileName + "TempNPCAddatt_physicalNum",MyPet.TempNPCAddatt_physicalNum);
        PlayerPrefs.SetInt(FileName + "TempNPCAdddef_physicalNum",MyPet.TempNPCAdddef_physicalNum);
        PlayerPrefs.SetInt(FileName + "TempNPCAddhitNum",MyPet.TempNPCAddhitNum);
        PlayerPrefs.SetInt(FileName + "TempNPCAddcritNum",MyPet.TempNPCAddcritNum);
        PlayerPrefs.SetInt(FileName + "TempNPCAddwitNum",MyPet.TempNPCAddwitNum);
        PlayerPrefs.SetInt(FileName + "TempNPCAddtoughnessNum",MyPet.TempNPCAddtoughnessNum);
        PlayerPrefs.SetInt(FileName + "TempNPCAddatt_magicNum",MyPet.TempNPCAddatt_magicNum);
        PlayerPrefs.SetInt(FileName + "TempNPCAdddef_magicNum",MyPet.TempNPCAdddef_magicNum);
        PlayerPrefs.SetInt(FileName + "TempNPCAddpreciseNum",MyPet.TempNPCAddpreciseNum);
        PlayerPrefs.SetInt(FileName + "TempNPCAdddodgeNum",MyPet.TempNPCAdddodgeNum);
    }
    /**
     *  删除道具
     */
    public void deleteItm(int ItmId,int deleteNum)
    {
        // Negative ids are ignored. The item's config Type chooses the bag, and types other than
        // 0, 1 and 2 change nothing.
        if (ItmId >= 0)
        {
            switch (ConfObj.CreateById<EquipObj>(ItmId).Type)
            {
                case 0:
                    // Type-0 items occupy one slot each, so the first matching slot is removed
                    // whatever deleteNum is, and later slots move left with all their fields.
                    for (int i = 0; i < HaveBagNum; i++)
                    {
                        if (strc_itminfo1[i].int_itmid == ItmId)
                        {
                            for (int j = i; j < HaveBagNum - 1; j++)
                            {
                                strc_itminfo1[j].int_itmid = strc_itminfo1[j + 1].int_itmid;
                                strc_itminfo1[j].int_Num = strc_itminfo1[j + 1].int_Num;
                                strc_itminfo1[j].int_randAddType = strc_itminfo1[j + 1].int_randAddType;
                                strc_itminfo1[j].int_ImproveNum1 = strc_itminfo1[j + 1].int_ImproveNum1;
                                strc_itminfo1[j].int_ImproveNum2 = strc_itminfo1[j + 1].int_ImproveNum2;
                            }
                            strc_itminfo1[HaveBagNum - 1].int_itmid = -1;
                            strc_itminfo1[HaveBagNum - 1].int_Num = 0;
                            strc_itminfo1[HaveBagNum - 1].int_randAddType = 0;
                            strc_itminfo1[HaveBagNum - 1].int_ImproveNum1 = 0;
                            strc_itminfo1[HaveBagNum - 1].int_ImproveNum2 = 0;
                            break;
                        }
                    }
                    break;
                case 1:
                    for (int i = 0; i < HaveBagNum; i++)
                    {
                        if (strc_itminfo2[i].int_itmid == ItmId)
                        {
                            // A deleteNum of zero or less, or one at least as large as the stack,
                            // removes the whole stack by shifting; otherwise only that count is
                            // subtracted.
                            if (deleteNum <= 0 || deleteNum >= strc_itminfo2[i].int_Num)
                            {
                                for (int j = i; j < HaveBagNum - 1; j++)
                                {
                                    strc_itminfo2[j].int_itmid = strc_itminfo2[j + 1].int_itmid;
                                    strc_itminfo2[j].int_Num = strc_itminfo2[j + 1].int_Num;
                                    strc_itminfo2[j].int_randAddType = strc_itminfo2[j + 1].int_randAddType;
                                    strc_itminfo2[j].int_ImproveNum1 = strc_itminfo2[j + 1].int_ImproveNum1;
                                    strc_itminfo2[j].int_ImproveNum2 = strc_itminfo2[j + 1].int_ImproveNum2;
                                }
                                strc_itminfo2[HaveBagNum - 1].int_itmid = -1;
                                strc_itminfo2[HaveBagNum - 1].int_Num = 0;
                                strc_itminfo2[HaveBagNum - 1].int_randAddType = 0;
                                strc_itminfo2[HaveBagNum - 1].int_ImproveNum1 = 0;
                                strc_itminfo2[HaveBagNum - 1].int_ImproveNum2 = 0;
                                break;
                            }
                            else
                            {
                                strc_itminfo2[i].int_Num -= deleteNum;
                            }
                        }
                    }
                    break;
                case 2:
                    // Type-2 items follow the same rules as the stacked type-1 branch above, but
                    // act on the third bag.
                    for (int i = 0; i < HaveBagNum; i++)
                    {
                        if (strc_itminfo3[i].int_itmid == ItmId)
                        {
                            if (deleteNum <= 0 || deleteNum >= strc_itminfo3[i].int_Num)
                            {
                                for (int j = i; j < HaveBagNum - 1; j++)
                                {
                                    strc_itminfo3[j].int_itmid = strc_itminfo3[j + 1].int_itmid;
                                    strc_itminfo3[j].int_Num = strc_itminfo3[j + 1].int_Num;
                                    strc_itminfo3[j].int_randAddType = strc_itminfo3[j + 1].int_randAddType;
                                    strc_itminfo3[j].int_ImproveNum1 = strc_itminfo3[j + 1].int_ImproveNum1;
                                    strc_itminfo3[j].int_ImproveNum2 = strc_itminfo3[j + 1].int_ImproveNum2;
                                }
                                strc_itminfo3[HaveBagNum - 1].int_itmid = -1;
                                strc_itminfo3[HaveBagNum - 1].int_Num = 0;
                                strc_itminfo3[HaveBagNum - 1].int_randAddType = 0;
                                strc_itminfo3[HaveBagNum - 1].int_ImproveNum1 = 0;
                                strc_itminfo3[HaveBagNum - 1].int_ImproveNum2 = 0;
                                break;
                            }
                            else
                            {
                                strc_itminfo3[i].int_Num -= deleteNum;
                            }
                        }
                    }
                    break;
            }
        }
    }
    /**
     *  添加道具
     */
    public void AddItm(int ItmId,int addNum)
    {
        if (ItmId >= 0)
        {
            switch (ConfObj.CreateById<EquipObj>(ItmId).Type)
            {
                case 0:
                    // Each type-0 item takes the first empty slot with count 1 and cleared
                    // improvement fields; addNum is not used here. If the bag is full, nothing
                    // happens.
                    for (int i = 0; i < HaveBagNum; i++)
                    {
                        if (strc_itminfo1[i].int_itmid < 0)
                        {
                            strc_itminfo1[i].int_itmid = ItmId;
                            strc_itminfo1[i].int_Num = 1;
                            strc_itminfo1[i].int_ImproveNum1 = 0;
                            strc_itminfo1[i].int_ImproveNum2 = 0;
                            strc_itminfo1[i].int_randAddType = 0;
                            break;
                        }
                    }
                    break;
                case 1:
                    bool Panduan1 = false;
                    // Type-1 items are first added onto any stack with the same id. Only if none
                    // exists do they take the first empty slot. If the bag is full, the items are
                    // dropped without notice.
                    for (int i = 0; i < HaveBagNum; i++)
                    {
                        if (strc_itminfo2[i].int_itmid == ItmId)
                        {
                            strc_itminfo2[i].int_Num += addNum;
                            Panduan1 = true;
                        }
                    }
                    if (!Panduan1)
                    {
                        for (int i = 0; i < HaveBagNum; i++)
                        {
                            if (strc_itminfo2[i].int_itmid < 0)
                            {
                                strc_itminfo2[i].int_itmid = ItmId;
                                strc_itminfo2[i].int_Num = addNum;
                                Panduan1 = true;
                                break;
                            }
                        }
                    }
                    break;
                case 2:
                    bool Panduan2 = false;
                    for (int i = 0; i < HaveBagNum; i++)
                    {
                        if (strc_itminfo3[i].int_itmid == ItmId)
                        {
                            strc_itminfo3[i].int_Num += addNum;
                            Panduan2 = true;
                        }
                    }
                    if (!Panduan2)
                    {
                        for (int i = 0; i < HaveBagNum; i++)
                        {
                            if (strc_itminfo3[i].int_itmid < 0)
                            {
                                strc_itminfo3[i].int_itmid = ItmId;
                                strc_itminfo3[i].int_Num = addNum;
                                Panduan2 = true;
                                break;
                            }
                        }
                    }
                    break;
            }
        }
    }

    
    /**
     *  初始药品的属性: UseMedId 是到时的药剂时间位置, 只清除这一种药剂的属性
     */
    public void InitMedicinalProp(int UseMedId)
    {
        // Timer slots map to buff groups: 0 agility and crit, 1 both defences, 2 wit and magic
        // attack, 3 power and physical attack, 4 toughness and dodge, 5 experience and 6 gold
        // multipliers. ChangeProp is not called, so derived stats keep the buff until something
        // else recomputes them.
        switch (UseMedId)
        {
            case 0:
                agilityNumMedicinal = 0;
                critNumMedicinal = 0;
                break;
            case 1:
                def_physicalNumMedicinal = 0;
                def_magicNumMedicinal = 0;
                break;
            case 2:
                witNumMedicinal = 0;
                att_magicNumMedicinal = 0;
                break;
            case 3:
                powerNumMedicinal = 0;
                att_physicalNumMedicinal = 0;
                break;
            case 4:
                toughnessNumMedicinal = 0;
                dodgeNumMedicinal = 0;
                break;
            case 5:
                ExpNumMedicinal = 100;
                break;
            case 6:
                GoldNumMedicinal = 100;
                break;
        }
        // Hit and precise bonuses are cleared whenever any slot expires.
        hitNumMedicinal = 0;
        preciseNumMedicinal = 0;
    }

    /// <summary>
    /// Returns false only for the listed ids, and only when the matching buff field already holds
    /// exactly the listed value; every other id returns true.
    /// </summary>
    public bool canUseMed(int UseMedId)
    {
        if (UseMedId == 501)                //使用天眼后暴击增加20
        {
            if (critNumMedicinal == 20)
            {
                return false;
            }
        }
        else if (UseMedId == 503)            //使用金刚后魔防增加15
        {
            if (def_magicNumMedicinal == 15)
            {
                return false;
            }
        }
        else if (UseMedId == 505)            //使用大力金刚后魔攻增加10
        {
            if (att_magicNumMedicinal == 10)
            {
                return false;
            }
        }
        else if (UseMedId == 507)            //使用三分神勇后力量增加20
        {
            if (powerNumMedicinal == 20)
            {
                return false;
            }
        }
        else if (UseMedId == 509)            //使用江湖大豪杰韧性增加15
        {
            if (toughnessNumMedicinal == 15)
            {
                return false;
            }
        }
        else if (UseMedId == 511)            //使用经验增加50%
        {
            if (ExpNumMedicinal == 150)
            {
                return false;
            }
        }
        else if (UseMedId == 513)            //使用金币增加50%
        {
            if (GoldNumMedicinal == 150)
            {
                return false;
            }
        }
        return true;
    }

    /**
     *  使用道具后的属性改变
     */
    public void UseItmProp(int medicinal)
    {
        // Every buff potion sets its values instead of adding them and restarts its slot's timer
        // at 90000 steps. The strong and weak versions share a slot, so the later potion replaces
        // the earlier one.
        if (medicinal == 500)                //使用天眼后暴击增加20
        {
            agilityNumMedicinal = 10;   
            critNumMedicinal = 20;      
            MedicinalTimeNum[0] = 90000;
            // ChangeProp right away makes the buff visible in the derived stats and UI.
            ChangeProp();
        }
        else if (medicinal == 501)            //使用天眼后暴击增加10
        {
            agilityNumMedicinal = 5;        
            critNumMedicinal = 10;          
            MedicinalTimeNum[0] = 90000;
            ChangeProp();
        }
        else if (medicinal == 502)            //使用金刚后魔防增加15
        {
            def_physicalNumMedicinal = 15;  
            def_magicNumMedicinal = 15;     
            MedicinalTimeNum[1] = 90000;
            ChangeProp();
        }
        else if (medicinal == 503)            //使用金刚后魔防增加7
        {
            def_physicalNumMedicinal = 7;
            def_magicNumMedicinal = 7;  
            MedicinalTimeNum[1] = 90000;
            ChangeProp();
        }
        else if (medicinal == 504)            //使用大力金刚后魔攻增加10
        {
            witNumMedicinal = 20;           
            att_magicNumMedicinal = 10;     
            MedicinalTimeNum[2] = 90000;
            ChangeProp();
        }
        else if (medicinal == 505)            //使用大力金刚后魔攻增加5
        {
            witNumMedicinal = 10;           
            att_magicNumMedicinal = 5;
            MedicinalTimeNum[2] = 90000;
            ChangeProp();
        }
        else if (medicinal == 506)            //使用三分神勇后力量增加20
        {
            powerNumMedicinal = 20;         
            att_physicalNumMedicinal = 10;  
            MedicinalTimeNum[3] = 90000;
            ChangeProp();
        }
        else if (medicinal == 507)            //使用三分神勇后力量增加10
        {
            powerNumMedicinal = 10;         
            att_physicalNumMedicinal = 5;   
            MedicinalTimeNum[3] = 90000;
            ChangeProp();
        }
        else if (medicinal == 508)            //使用江湖大豪杰韧性增加15
        {
            toughnessNumMedicinal = 15;     
            dodgeNumMedicinal = 15;         
            MedicinalTimeNum[4] = 90000;
            ChangeProp();
        }
        else if (medicinal == 509)            //使用江湖大豪杰韧性增加7
        {
            toughnessNumMedicinal = 7;      
            dodgeNumMedicinal = 7;          
            MedicinalTimeNum[4] = 90000;
            ChangeProp();
        }
        else if (medicinal == 510)            //使用经验增加50%
        {
            // Only the multiplier and its timer are set. Gold and experience gains in
            // getExpAndGold do not read the multipliers.
            ExpNumMedicinal = 150;
            MedicinalTimeNum[5] = 90000;
            ChangeProp();
        }
        else if (medicinal == 511)            //使用经验增加25%
        {
            ExpNumMedicinal = 125;
            MedicinalTimeNum[5] = 90000;
            ChangeProp();
        }
        else if (medicinal == 512)            //使用金币增加50%
        {
            GoldNumMedicinal = 150;
            MedicinalTimeNum[6] = 90000;
            ChangeProp();
        }
        else if (medicinal == 513)           //使用金币增加25%
        {
            GoldNumMedicinal = 125;
            MedicinalTimeNum[6] = 90000;
            ChangeProp();
        }
        else if (medicinal == 514)           //重置大法
        {
            // Every allocated point goes back to the pool; for example, 10 in power and 5 in crit
            // add 15. Stats are not recomputed here, and GameUI refreshes its add buttons.
            PropCanAddNum += AddpowerNum;
            PropCanAddNum += AddagilityNum;
            PropCanAddNum += Addatt_physicalNum;
            PropCanAddNum += Adddef_physicalNum;
            PropCanAddNum += AddhitNum;
            PropCanAddNum += AddcritNum;
            PropCanAddNum += AddwitNum;
            PropCanAddNum += AddtoughnessNum;
            PropCanAddNum += Addatt_magicNum;
            PropCanAddNum += Adddef_magicNum;
            PropCanAddNum += AddpreciseNum;
            PropCanAddNum += AdddodgeNum;
            AddpowerNum = 0;
            AddagilityNum = 0;
            Addatt_physicalNum = 0;
            Adddef_physicalNum = 0;
            AddhitNum = 0;
            AddcritNum = 0;
            AddwitNum = 0;
            AddtoughnessNum = 0;
            Addatt_magicNum = 0;
            Adddef_magicNum = 0;
            AddpreciseNum = 0;
            AdddodgeNum = 0;
            GameUI.instence.upDateAddButton();
        }
        else if (medicinal == 515)           //重置小法
        {
            // The smaller reset refunds exactly like 514, also returning every allocated point.
            PropCanAddNum += AddpowerNum;
            PropCanAddNum += AddagilityNum;
            PropCanAddNum += Addatt_physicalNum;
            PropCanAddNum += Adddef_physicalNum;
            PropCanAddNum += AddhitNum;
            PropCanAddNum += AddcritNum;
            PropCanAddNum += AddwitNum;
            PropCanAddNum += AddtoughnessNum;
            PropCanAddNum += Addatt_magicNum;
            PropCanAddNum += Adddef_magicNum;
            PropCanAddNum += AddpreciseNum;
            PropCanAddNum += AdddodgeNum;
            AddpowerNum = 0;
            AddagilityNum = 0;
            Addatt_physicalNum = 0;
            Adddef_physicalNum = 0;
            AddhitNum = 0;
            AddcritNum = 0;
            AddwitNum = 0;
            AddtoughnessNum = 0;
            Addatt_magicNum = 0;
            Adddef_magicNum = 0;
            AddpreciseNum = 0;
            AdddodgeNum = 0;
            GameUI.instence.upDateAddButton();
        }
        else if (medicinal == 516)           //回血红药1
        {
            // Healing is capped at the maximum; for example, 900 of 1125 plus 500 gives 1125. Only
            // hpBar is updated, and the panel text and bar wait for SpriteTextJudge.
            RoleNowHpNum += 500;
            if (RoleNowHpNum > RoleAllHpNum)
            {
                RoleNowHpNum = RoleAllHpNum;
            }
            hpBar.Value = RoleNowHpNum * 1.0f / RoleAllHpNum;
        }
        else if (medicinal == 517)           //回血红药2
        {
            RoleNowHpNum += 1000;
            if (RoleNowHpNum > RoleAllHpNum)
            {
                RoleNowHpNum = RoleAllHpNum;
            }
            hpBar.Value = RoleNowHpNum * 1.0f / RoleAllHpNum;
        }
        else if (medicinal == 518)           //回血红药3
        {
            RoleNowHpNum += 2000;
            if (RoleNowHpNum > RoleAllHpNum)
            {
                RoleNowHpNum = RoleAllHpNum;
            }
            hpBar.Value = RoleNowHpNum * 1.0f / RoleAllHpNum;
        }
        else if (medicinal == 519)           //全血药
        {
            RoleNowHpNum += 3500;
            if (RoleNowHpNum > RoleAllHpNum)
            {
                RoleNowHpNum = RoleAllHpNum;
            }
            hpBar.Value = RoleNowHpNum * 1.0f / RoleAllHpNum;
        }
        else if (medicinal == 520)           //回蓝蓝药1
        {
            // MP restore works like the HP branches: it adds the amount, caps it at the maximum,
            // and updates only mpBar.
            RoleNowMpNum += 500;
            if (RoleNowMpNum > RoleAllMpNum)
            {
                RoleNowMpNum = RoleAllMpNum;
            }
            mpBar.Value = RoleNowMpNum * 1.0f / RoleAllMpNum;
        }
        else if (medicinal == 521)           //回蓝蓝药2
        {
            RoleNowMpNum += 1000;
            if (RoleNowMpNum > RoleAllMpNum)
            {
                RoleNowMpNum = RoleAllMpNum;
            }
            mpBar.Value = RoleNowMpNum * 1.0f / RoleAllMpNum;
        }
        else if (medicinal == 522)           //回蓝蓝药3
        {
            RoleNowMpNum += 2000;
            if (RoleNowMpNum > RoleAllMpNum)
            {
                RoleNowMpNum = RoleAllMpNum;
            }
            mpBar.Value = RoleNowMpNum * 1.0f / RoleAllMpNum;
        }
        else if (medicinal == 523)           //全蓝药
        {
            RoleNowMpNum += 3500;
            if (RoleNowMpNum > RoleAllMpNum)
            {
                RoleNowMpNum = RoleAllMpNum;
            }
            mpBar.Value = RoleNowMpNum * 1.0f / RoleAllMpNum;
        }
        else if (medicinal == 526)                //随机装备1
        {
            // Places a random equipment id from 0 to 142 into the first empty type-0 slot and
            // shows a pickup notice. If the bag is full, nothing is added and no notice appears.
            for (int i = 0; i < HaveBagNum; i++)
            {
                if (strc_itminfo1[i].int_itmid < 0)
                {
                    int randNum = Random.Range(0, 143);
                    strc_itminfo1[i].int_itmid = randNum;
                    strc_itminfo1[i].int_Num = 1;
                    strc_itminfo1[i].int_ImproveNum1 = 0;
                    strc_itminfo1[i].int_ImproveNum2 = 0;
                    strc_itminfo1[i].int_randAddType = 0;
                    GetItm(randNum);
                    break;
                }
            }
        }
        else if (medicinal == 525)           //随机材料1
        {
            bool PD = false;
            // Picks a random id from 500 to 523 and adds one to an existing type-1 stack, or else
            // to the first empty slot. In both cases it raises TaskPanelLogic's getItmJudge flag.
            int randNum = 500 + Random.Range(0, 24);
            for (int i = 0; i < HaveBagNum; i++)
            {
                if (strc_itminfo2[i].int_itmid == randNum)
                {
                    strc_itminfo2[i].int_Num++;
                    PD = true;
                    GetItm(randNum);
                    TaskPanelLogic.instence.getItmJudge = true;
                    break;
                }
            }
            if (!PD)
            {
                for (int i = 0; i < HaveBagNum; i++)
                {
                    if (strc_itminfo2[i].int_itmid < 0)
                    {
                        strc_itminfo2[i].int_itmid = randNum;
                        strc_itminfo2[i].int_Num = 1;
                        strc_itminfo2[i].int_ImproveNum1 = 0;
                        strc_itminfo2[i].int_ImproveNum2 = 0;
                        strc_itminfo2[i].int_randAddType = 0;
                        PD = true;
                        GetItm(randNum);
                        TaskPanelLogic.instence.getItmJudge = true;     
                        break;
                    }
                }
            }
            // The type-1 bag display is rebuilt even when the bag was full and nothing was added.
            AllBagInit.instence.initItmType2();
        }
        else if (medicinal == 524)           //随机任务物品1
        {
            bool PD = false;
            // Picks a random id from 542 to 561 for the type-2 bag, stacking onto a matching entry
            // first and otherwise using the first empty slot.
            int randNum = 542 + Random.Range(0, 20);
            for (int i = 0; i < HaveBagNum; i++)
            {
                if (strc_itminfo3[i].int_itmid == randNum)
                {
                    strc_itminfo3[i].int_Num++;
                    PD = true;
                    instence.GetItm(randNum);
                    break;
                }
            }
            if (!PD)
            {
                for (int i = 0; i < HaveBagNum; i++)
                {
                    if (strc_itminfo3[i].int_itmid < 0)
                    {
                        strc_itminfo3[i].int_itmid = randNum;
                        strc_itminfo3[i].int_Num = 1;
                        strc_itminfo3[i].int_ImproveNum1 = 0;
                        strc_itminfo3[i].int_ImproveNum2 = 0;
                        strc_itminfo3[i].int_randAddType = 0;
                        PD = true;
                        GetItm(randNum);
                        break;
                    }
                }
            }
        }
    }

    void InitEquImproveText(ref SpriteText useText,int Num1,int Num2,int Type)
    {
        // Appends a new line, then an enchant line when Num1 is positive and a refinement line
        // when Num2 is positive. Type uses the same 0..11 order as PropJudge, and an unknown type
        // leaves the label empty.
        useText.Text += "\n";
        if (Num1 > 0)
        {
            string str = "";
            if (Type == 0)
            {
                str = "力量+";
            }
            else if (Type == 1)
            {
                str = "敏捷+";
            }
            else if (Type == 2)
            {
                str = "物攻+";
            }
            else if (Type == 3)
            {
                str = "物防+";
            }
            else if (Type == 4)
            {
                str = "命中+";
            }
            else if (Type == 5)
            {
                str = "爆击+";
            }
            else if (Type == 6)
            {
                str = "智力+";
            }
            else if (Type == 7)
            {
                str = "韧性+";
            }
            else if (Type == 8)
            {
                str = "精神+";
            }
            else if (Type == 9)
            {
                str = "魔防+";
            }
            else if (Type == 10)
            {
                str = "精准+";
            }
            else if (Type == 11)
            {
                str = "闪避+";
            }
            useText.Text += ("附魔：" + str + Num1 + ".");
        }
        if (Num2 > 0)
        {
            useText.Text += ("炼化：基础属性+" + Num2 + ".");
        }
    }
}
