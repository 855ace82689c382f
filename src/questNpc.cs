/*
 * Shows a quest button over this NPC while the player's run collider overlaps it, but only if a
 * task is tied to this NPC. It also keeps a marker sprite above the NPC that shows its task
 * status. Every FixedUpdate, ShowSingJudge scans all tasks in RoleProp to pick the marker, and the
 * button follows the NPC from the main camera into UI camera space. On trigger entry, judgeHaveBut
 * recomputes TaskPanelLogic.instence.npcHaveTask. That one flag is shared by every QuestNpc, and
 * FixedUpdate hides the button whenever it is false. A press runs the same lock-and-animate
 * pattern as the upgrade NPC and then opens the task panel in choosing mode for this NpcNum.
 */
using UnityEngine;

public class QuestNpc : MonoBehaviour
{
    public UIButton QuestButton;
    public UIPanel AllTaskPanel;

    bool ButtonLock;                                                 //按钮锁定
    string ButtonName;                                               //按钮名称存储变量

    bool ShowBut;                                                    //是否显示按钮
    Transform MainCamPos;                                            //摄像机位置变量
    Transform UICamPos;                                              //正交摄像机位置变量
    public int NpcNum;
    public bool TaskCho;

    public Sprite[] HeadImgSprites = new Sprite[9];
    public Sprite[] HeadImgName = new Sprite[9];

    /// <summary>
    /// The Y offset of the button relative to the NPC is taken from the scene in Start; the X
    /// offset is fixed at 80 in FixedUpdate.
    /// </summary>
    public float ButtionYPos = 0.0f;
    /// <summary>
    /// The marker code: 0 means none, 1 means a task can be started here, 2 means a task in state 1
    /// ends here, and 3 means a task in state 2 ends here.
    /// </summary>
    public int ShowSign = 0;
    /// <summary>
    /// The previous step's marker code, compared with the new one so the sprite is swapped only
    /// when the status changes.
    /// </summary>
    public int OldShowSin = 0;
    public SpriteRenderer TaskSign;
   
    public SpriteRenderer HeadImg1;
    public SpriteRenderer HeadName1;

    void Start()
    {
        MainCamPos = GameObject.Find("Main Camera").transform;               //摄像机及UI正交摄像机初始化
        UICamPos = GameObject.Find("UICamera").transform;

        AllTaskPanel = GameObject.Find("AllTaskPanel").GetComponent<UIPanel>();

        QuestButton.SetValueChangedDelegate(Button_Listen1);             //任务按钮初始化
        QuestButton.gameObject.SetActive(false);                                //任务按钮默认
        ButtionYPos = QuestButton.transform.localPosition.y;

        ShowSign = 0;
        OldShowSin = 0;
        TaskSign.gameObject.SetActive(false);

        HeadImg1 = GameObject.Find("HeadImg1").GetComponent<SpriteRenderer>();
        HeadName1 = GameObject.Find("HeadName1").GetComponent<SpriteRenderer>();
        for (int i = 0; i < 9; i++)
        {
            HeadImgSprites[i] = Resources.Load("NPC头像/NpcHead" + i, typeof(Sprite)) as Sprite;
            HeadImgName[i] = Resources.Load("Img/npcName/" + i, typeof(Sprite)) as Sprite;
        }
    }


    void FixedUpdate()
    {
        //按钮移动逻辑
        if (ShowBut == true && TaskPanelLogic.instence.npcHaveTask == true)
        {
            float PosOffset_X = this.transform.position.x - MainCamPos.position.x;
            float PosOffset_Y = this.transform.position.y - MainCamPos.position.y;
            float UIPosX = PosOffset_X + UICamPos.position.x;
            float UIPosY = PosOffset_Y + UICamPos.position.y;
            // Unlike ImprovedNPC, the button keeps its current z.
            QuestButton.transform.position = new Vector3((UIPosX + 80.0f), (UIPosY + ButtionYPos), QuestButton.transform.position.z);
        }
        // Because npcHaveTask is shared, the button is hidden as soon as the flag turns false,
        // even while the player still overlaps this NPC.
        if (QuestButton.gameObject.active == true && TaskPanelLogic.instence.npcHaveTask == false)
        {
            QuestButton.gameObject.SetActive(false);
        }

        ShowSingJudge();
    }

    /// <summary>
    /// Runs every physics step. A task can start when the player level reaches needLv, its state is
    /// 0, and its prerequisite is -1 or a task in state 3 or higher. needTaskID indexes PlayerTask
    /// directly, so it must be -1 or a valid task index.
    /// </summary>
    void ShowSingJudge()                                             //任务表示值打开函数，从第一任务开始遍历任务，找到可执行的任务并记录表示值
    {
        OldShowSin = ShowSign;
        ShowSign = 0;

        for (int i = 0; i < RoleProp.AllTaskNum; i++)
        {
            if ((ShowSign == 0) && (RoleProp.RoleLVNum >= RoleProp.UseTaskProp[i].needLv) && (RoleProp.PlayerTask[i].TaskState == 0))//开始条件检查
            {
                if (RoleProp.UseTaskProp[i].needTaskID == -1 || RoleProp.PlayerTask[RoleProp.UseTaskProp[i].needTaskID].TaskState >= 3) //前置任务直接读取或读取判断
                {
                    int StartNpcSignNum = RoleProp.UseTaskProp[i].startNpcNum;
                    if (StartNpcSignNum == NpcNum)
                    {
                        ShowSign = 1;
                        break;
                    }
                }
            }
        }

        // Ending markers are checked only if no startable task was found. If task 0 ends here in
        // state 1 and task 3 can start here, the marker is 1, not 2.
        if (ShowSign == 0)
        {
            // Tasks are scanned in index order, and the first in-progress task that ends at this
            // NPC decides between 2 and 3.
            for (int i = 0; i < RoleProp.AllTaskNum; i++)
            {
                if (ShowSign == 0)
                {
                    if (RoleProp.PlayerTask[i].TaskState == 1)
                    {
                        int EndNpcSignNum = RoleProp.UseTaskProp[i].endNpcNum;
                        if (EndNpcSignNum == NpcNum)
                        {
                            ShowSign = 2;
                            break;
                        }
                    }
                    else if (RoleProp.PlayerTask[i].TaskState == 2)
                    {
                        int EndNpcSignNum = RoleProp.UseTaskProp[i].endNpcNum;
                        if (EndNpcSignNum == NpcNum)
                        {
                            ShowSign = 3;
                            break;
                        }
                    }
                }
            }
        }


        // Resources.Load runs only on a change, not on every physics step.
        if (OldShowSin != ShowSign)
        {
            if (ShowSign == 0)
            {
                TaskSign.gameObject.SetActive(false);
            }
            else if (ShowSign == 1)
            {
                TaskSign.gameObject.SetActive(true);
                TaskSign.sprite = Resources.Load("Img/NPC对话/主线任务提示", typeof(Sprite)) as Sprite;
            }
            else if (ShowSign == 2)
            {
                TaskSign.gameObject.SetActive(true);
                TaskSign.sprite = Resources.Load("Img/NPC对话/支线完成提示", typeof(Sprite)) as Sprite;
            }
            else if (ShowSign == 3)
            {
                TaskSign.gameObject.SetActive(true);
                TaskSign.sprite = Resources.Load("Img/NPC对话/主线完成提示", typeof(Sprite)) as Sprite;
            }
        }

    }






    /// <summary>
    /// The lock keeps the first pressed name until the animation callback. Presses made during the
    /// 0.2 second animation are ignored.
    /// </summary>
    void Button_Listen1(IUIObject obj)
    {
        if (ButtonLock == false)
        {
            ButtonLock = true;
            ButtonName = obj.name;
            AnimateScale.Do(obj.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(0.9f, 0.9f, 1.0f), new Vector3(1.0f, 1.0f, 1.0f), EZAnimation.backInOut, 0.2f, 0f, null, MenuSta_OPR);
        }
    }





    void OnTriggerEnter(Collider coll)                                              //碰撞体感应事件
    {
        if (LayerMask.LayerToName(coll.gameObject.layer) == "RoleBeHitRect" && coll.transform.parent.name == "RoleRectRun")
        {
            ShowBut = true;
            // The flag is recomputed for this NPC before it is read, since another NPC may have
            // set it last.
            judgeHaveBut();
            if (TaskPanelLogic.instence.npcHaveTask == true)
            {
                QuestButton.gameObject.SetActive(true);
            }
            else
            {
                QuestButton.gameObject.SetActive(false);
            }

            
        }
    }

    void OnTriggerExit(Collider coll)                                              //碰撞体感应事件
    {
        if (LayerMask.LayerToName(coll.gameObject.layer) == "RoleBeHitRect" && coll.transform.parent.name == "RoleRectRun")
        {

            QuestButton.gameObject.SetActive(false);

            ShowBut = false;
        }
    }



    /// <summary>
    /// Only QuestBut is handled; any other name just releases the lock. The panel receives this
    /// NPC's number before ReciveNpc is called.
    /// </summary>
    void MenuSta_OPR(EZAnimation anmt)
    {
        ButtonLock = false;

        switch (ButtonName)
        {
            case "QuestBut":
                {
                    this.AllTaskPanel.BringIn();
                    Controler.OperateLock = true;

                    TaskPanelLogic.instence.AllTaskCho.SetActive(true);
                    TaskPanelLogic.instence.AllTaskInfo.SetActive(false);
                    TaskPanelLogic.instence.IsChoTask = true;
                    TaskPanelLogic.instence.NpcNum = this.NpcNum;
                    TaskPanelLogic.instence.ReciveNpc();


                    
                    HeadImg1.sprite = HeadImgSprites[NpcNum];
                    HeadName1.sprite = HeadImgName[NpcNum];
                }
                break;
           
        }

    }




    /// <summary>
    /// Starts with the flag false and sets it true if any task could start at this NPC or any task
    /// in state 1 or 2 ends here. Unlike ShowSingJudge, the loops do not stop at the first match
    /// and do not tell the two kinds apart.
    /// </summary>
    void judgeHaveBut()              //任务表示值打开函数，从第一个任务开始遍历，找到相关任务标记可见按钮及开始任务
    {
        TaskPanelLogic.instence.npcHaveTask = false;

        for (int i = 0; i < RoleProp.AllTaskNum; i++)
        {
            if ((RoleProp.RoleLVNum >= RoleProp.UseTaskProp[i].needLv) && (RoleProp.PlayerTask[i].TaskState == 0))//开始条件检查
            {
                if (RoleProp.UseTaskProp[i].needTaskID==-1  ||  RoleProp.PlayerTask[RoleProp.UseTaskProp[i].needTaskID].TaskState>=3)  //前置任务直接读取或读取判断
                {
                    int StartNpcSignNum = RoleProp.UseTaskProp[i].startNpcNum;
                    if (StartNpcSignNum == NpcNum)
                    {
                        TaskPanelLogic.instence.npcHaveTask = true;
                    }
                }
            }
        }


        for (int i = 0; i < RoleProp.AllTaskNum; i++)
        {
            // State 0 and states 3 and above never count here, so finished tasks alone do not show
            // the button.
            if ( (RoleProp.PlayerTask[i].TaskState >= 1) && (RoleProp.PlayerTask[i].TaskState <= 2))
            {
                int EndNpcSignNum = RoleProp.UseTaskProp[i].endNpcNum;
                if (EndNpcSignNum == NpcNum)
                {
                    TaskPanelLogic.instence.npcHaveTask = true;
                }
            }
        }
    }




}
