/*
 * Runs the tutorial and story sequences as a state machine keyed on the static counter
 * TeachStepNum. TeachLogic sends each call to a per-level method, chosen by the loaded level.
 * Those methods wait for world conditions (player position, landing, boss health, the white-rect
 * state in TaskPanelLogic) or count ticks in Teachtime to script input, fades and camera pans.
 * They then call initTalkPanelInit, which opens a dialog and pauses scaled time. Each button press
 * plays a short scale animation whose callback, MenuSta_OPR, steps through table rows StartNum +
 * NowTalkIndex. After the last row the panel closes, time resumes, TeachStepNum rises by one and
 * TeachButtonLogic applies that step's side effects before the stage method takes over again.
 */
using UnityEngine;
using MyNamespace;

public class TeachStep : MonoBehaviour
{
    /// <summary>
    /// Holds the component from the most recent Awake.
    /// </summary>
    public static TeachStep instence { get; private set; }

    /// <summary>
    /// True from a press until its scale animation finishes; presses in that window are dropped, so
    /// one tap cannot advance two lines.
    /// </summary>
    private bool ButtonLock;
    /// <summary>
    /// Name of the pressed button, saved in Button_Listen1 and read later in MenuSta_OPR.
    /// </summary>
    private string ButtonName;

    /// <summary>
    /// Static, so the tutorial position survives the Application.LoadLevel calls below; every stage
    /// method branches on it, and the end of each dialog adds one to it.
    /// </summary>
    public static int TeachStepNum;
    //对话相关
    public SpriteText talkText;
    UIPanel GameTalkPanel;
    //上下键相关
    public UIButton TalkNext;
    public UIButton TeachUp;
    public UIButton TeachLeft;
    public UIButton TeachRight;
    public UIButton TeachUpLeft;
    public UIButton TeachUpRight;
    //技能键相关
    public UIButton TeachAttack, TeachSkill1, TeachSkill2, TeachSkill3, TeachSkill4;
    //退出剧情相关
    public UIButton QuitTeach;
    public UIButton QuitTeachYes, QuitTeachNo;
    public GameObject QuitTeachRect;

    private int StartNum;//开始读取的表格行数
    private int TalkHaveNum;//读取对话的数量
    /// <summary>
    /// Runs from 0 to TalkHaveNum - 1; StartNum + NowTalkIndex is the table row on screen, e.g.
    /// initTalkPanelInit(13, 8) shows rows 13 through 20.
    /// </summary>
    private int NowTalkIndex;//当前的对话
    /// <summary>
    /// -1 never equals a valid index, so Update reloads the text on the first frame after a dialog
    /// opens, even though NowTalkIndex is back at 0.
    /// </summary>
    private int OldTalkIndex = -1;
    /// <summary>
    /// Tick counter for timed steps; stage methods add one per call and compare it with fixed
    /// thresholds, and it goes back to 0 when a step hands over or a dialog closes.
    /// </summary>
    public int Teachtime;
    /// <summary>
    /// True while a dialog opened by initTalkPanelInit is running; it blocks further
    /// initTalkPanelInit calls and is what lets the press on the last line advance TeachStepNum.
    /// </summary>
    private bool CanteachNext;

    //过场动画手指
    public GameObject OneJS;
    public GameObject BossCheck;
    SpriteRenderer WhiteRect;
    //剧情白色
    SpriteText SomeTeachText;
    public Transform NpcChangePos0, NpcChangePos1;
    
    //boss
    public GameObject BossNpc;
    public bool isOver = false;
    /// <summary>
    /// Slot index for the step-59 text sequence, which shows rows 185 to 188.
    /// </summary>
    public int Task16TalkIndex;

    // Use this for initialization
    void Awake()
    {
        instence = this;

        NowTalkIndex = 0;
        OldTalkIndex = -1;
        // GameObject.Find returns only active objects, so these named scene objects must be active
        // when Awake runs, or the chained GetComponent call throws.
        GameTalkPanel = GameObject.Find("GameTalkPanel").GetComponent<UIPanel>();

        // Each button is looked up by its scene name and wired to the same listener, which later
        // tells them apart by ButtonName.
        SetButton(ref this.TalkNext, "TalkNext", new EZValueChangedDelegate(Button_Listen1));
        SetButton(ref this.TeachUp, "TeachUp", new EZValueChangedDelegate(Button_Listen1));
        SetButton(ref this.TeachLeft, "TeachLeft", new EZValueChangedDelegate(Button_Listen1));
        SetButton(ref this.TeachRight, "TeachRight", new EZValueChangedDelegate(Button_Listen1));
        SetButton(ref this.TeachUpLeft, "TeachUpLeft", new EZValueChangedDelegate(Button_Listen1));
        SetButton(ref this.TeachUpRight, "TeachUpRight", new EZValueChangedDelegate(Button_Listen1));
        SetButton(ref this.TeachAttack, "TeachAttack", new EZValueChangedDelegate(Button_Listen1));
        SetButton(ref this.TeachSkill1, "TeachSkill1", new EZValueChangedDelegate(Button_Listen1));
        SetButton(ref this.TeachSkill2, "TeachSkill2", new EZValueChangedDelegate(Button_Listen1));
        SetButton(ref this.TeachSkill3, "TeachSkill3", new EZValueChangedDelegate(Button_Listen1));
        SetButton(ref this.TeachSkill4, "TeachSkill4", new EZValueChangedDelegate(Button_Listen1));
        SetButton(ref this.QuitTeach, "QuitTeach", new EZValueChangedDelegate(Button_Listen1));
        SetButton(ref this.QuitTeachYes, "QuitTeachYes", new EZValueChangedDelegate(Button_Listen1));
        SetButton(ref this.QuitTeachNo, "QuitTeachNo", new EZValueChangedDelegate(Button_Listen1));

        // Found before it is hidden, since Find cannot locate it once it is inactive.
        QuitTeachRect = GameObject.Find("QuitTeachRect");
        QuitTeachRect.SetActive(false);

        BossCheck = GameObject.Find("BossCheck");
        WhiteRect = GameObject.Find("WhiteRect").GetComponent<SpriteRenderer>();
        SomeTeachText = GameObject.Find("SomeTeachText").GetComponent<SpriteText>();
        BossNpc = GameObject.Find("BossNpc");

        // The prompt buttons start hidden; SetTeachButAct shows at most one of them for each
        // dialog line.
        TeachUp.gameObject.SetActive(false);
        TeachLeft.gameObject.SetActive(false);
        TeachRight.gameObject.SetActive(false);
        TeachUpLeft.gameObject.SetActive(false);
        TeachUpRight.gameObject.SetActive(false);
        TeachAttack.gameObject.SetActive(false);
        TeachSkill1.gameObject.SetActive(false);
        TeachSkill2.gameObject.SetActive(false);
        TeachSkill3.gameObject.SetActive(false);
        TeachSkill4.gameObject.SetActive(false);
        QuitTeach.gameObject.SetActive(false);

        // These two NPCs are looked up only in Stage_0; Stage0Teach moves and hides them through
        // these fields.
        if (Application.loadedLevelName == "Stage_0")
        {
            NpcChangePos0 = GameObject.Find("妮可•茉莉").GetComponent<Transform>();
            NpcChangePos1 = GameObject.Find("奥•图姆").GetComponent<Transform>();
        }

        isOver = false;
    }

    //教学流程的按键逻辑
    void SetTeachButAct()
    {
        // Everything is hidden first so the branch below leaves one prompt visible, plus QuitTeach
        // in the TalkNext case.
        TalkNext.gameObject.SetActive(false);
        TeachUp.gameObject.SetActive(false);
        TeachLeft.gameObject.SetActive(false);
        TeachRight.gameObject.SetActive(false);
        TeachUpLeft.gameObject.SetActive(false);
        TeachUpRight.gameObject.SetActive(false);
        TeachAttack.gameObject.SetActive(false);
        TeachSkill1.gameObject.SetActive(false);
        TeachSkill2.gameObject.SetActive(false);
        TeachSkill3.gameObject.SetActive(false);
        TeachSkill4.gameObject.SetActive(false);
        QuitTeach.gameObject.SetActive(false);

        // The row on screen picks the prompt: rows 3, 4, 5, 6, 9, 21, 23, 26 and 28 require a
        // move, attack or skill button instead of TalkNext. For example, initTalkPanelInit(0, 4)
        // shows rows 0 to 3: TalkNext appears on rows 0 to 2 and TeachRight on row 3, and pressing
        // TeachRight ends that dialog. The match is on the absolute row, whatever the stage.
        if (StartNum + NowTalkIndex == 3)
        {
            TeachRight.gameObject.SetActive(true);
        }
        else if (StartNum + NowTalkIndex == 4)
        {
            TeachLeft.gameObject.SetActive(true);
        }
        else if (StartNum + NowTalkIndex == 5)
        {
            TeachUp.gameObject.SetActive(true);
        }
        else if (StartNum + NowTalkIndex == 6)
        {
            TeachUpRight.gameObject.SetActive(true);
        }
        else if (StartNum + NowTalkIndex == 9)
        {
            TeachAttack.gameObject.SetActive(true);
        }
        else if (StartNum + NowTalkIndex == 21)
        {
            TeachSkill3.gameObject.SetActive(true);
        }
        else if (StartNum + NowTalkIndex == 23)
        {
            TeachSkill4.gameObject.SetActive(true);
        }
        else if (StartNum + NowTalkIndex == 26)
        {
            TeachSkill1.gameObject.SetActive(true);
        }
        else if (StartNum + NowTalkIndex == 28)
        {
            TeachSkill2.gameObject.SetActive(true);
        }
        else
        {
            TalkNext.gameObject.SetActive(true);
            // QuitTeach is offered only before step 17, the step that QuitTeachYes and the end of
            // Stage6Teach step 15 both set.
            if(TeachStepNum < 17)//图二才有退出按钮
                QuitTeach.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Assigns through ref, so the public field ends up holding the scene's button in place of any
    /// inspector value.
    /// </summary>
    void SetButton(ref UIButton Button, string ObjName, EZValueChangedDelegate del)
    {
        Button = GameObject.Find(ObjName).GetComponent<UIButton>();
        Button.SetValueChangedDelegate(del);
    }
    // Use this for initialization
    void Start()
    {
        SomeTeachText.gameObject.SetActive(false);
        OneJS.SetActive(false);
        // Clears the static pause flag that dialogs set, so the player starts each scene free to
        // move.
        RoleRect.TeachStop = false;
        // Re-entering Stage_6 at a later step restarts from 69, the step that waits for the player
        // to pass BossCheck (e.g. 73 becomes 69).
        if(TeachStepNum > 69 && Application.loadedLevelName == "Stage_6")
        {
            TeachStepNum = 69;
        }
    }

    //公用对话框初始化
    void TalkTextInit(int Id)
    {
        // Reads the TalkText of the GameTalkObj config entry with this Id; Update passes StartNum
        // + NowTalkIndex.
        talkText.Text = ConfObj.CreateById<GameTalkObj>(Id).TalkText;
    }
    void TalkTextInit2(int Id)
    {
        // Same lookup, but into the full-screen SomeTeachText used by the fade sequences.
        SomeTeachText.Text = ConfObj.CreateById<GameTalkObj>(Id).TalkText;
    }

    // Update is called once per frame
    void Update()
    {
        // While GameUI reports a change in progress the refresh waits; OldTalkIndex still differs
        // then, so the text loads on the first frame after the change ends.
        if (!GameUI.instence.changeNow)
        {
            if (OldTalkIndex != NowTalkIndex)
            {
                TalkTextInit(StartNum + NowTalkIndex);
                OldTalkIndex = NowTalkIndex;
            }
        }
    }

    void FixedUpdate()
    {
        
    }
    void Button_Listen1(IUIObject obj)
    {
        bool act = true;
        // A press is taken only when no earlier press animation is still running.
        if (!ButtonLock)
        {
            ButtonLock = true;
            ButtonName = obj.name;
            // Shrinks the button to 0.9 scale and back over 0.2 seconds; MenuSta_OPR runs when the
            // animation ends, so the press takes effect only then.
            AnimateScale.Do(obj.gameObject, EZAnimation.ANIM_MODE.By, new Vector3(0.9f, 0.9f, 1), new Vector3(1, 1, 1),
              EZAnimation.backInOut, 0.2f, 0f, null, MenuSta_OPR);
        }
    }

    void MenuSta_OPR(EZAnimation anmt)
    {
        // Released before the switch so input is accepted again once this handler returns.
        ButtonLock = false;
        // ButtonName is read here, after the animation, and holds the name of the button whose
        // press started it.
        switch (ButtonName)
        {
            // Opens the confirmation box that QuitTeachYes and QuitTeachNo answer.
            case "QuitTeach":
                QuitTeachRect.SetActive(true);
                break;
            case "QuitTeachYes":
                // Same reset as the end of Stage6Teach step 15: task 0 is set to state 3, level
                // and power are reset, the reward is granted, Stage_0 is loaded at map 1 and the
                // step jumps to 17.
                RoleProp.PlayerTask[0].TaskState = 3;
                RoleProp.RoleLVNum = 1;
                RoleProp.AddpowerNum = 0;
                RoleProp.instence.getExpAndGold(100, 200);
                Application.LoadLevel("Stage_0");
                CameraPos.StageNum = 1;
                TeachStepNum = 17;
                RoleProp.instence.GetBaseProp(true);
                break;
            case "QuitTeachNo":
                QuitTeachRect.SetActive(false);
                break;
            case "TeachAttack":
            case "TeachSkill1":
            case "TeachSkill2":
            case "TeachSkill3":
            case "TeachSkill4":
            case "TeachUp":
            case "TeachLeft":
            case "TeachRight":
            case "TeachUpLeft":
            case "TeachUpRight":
            case "TalkNext":
                // Hides only the pressed button; SetTeachButAct below chooses what shows for the
                // next line.
                if (ButtonName == "TeachUp")
                {
                    TeachUp.gameObject.SetActive(false);
                }
                else if (ButtonName == "TeachLeft")
                {
                    TeachLeft.gameObject.SetActive(false);
                }
                else if (ButtonName == "TeachRight")
                {
                    TeachRight.gameObject.SetActive(false);
                }
                else if (ButtonName == "TeachUpLeft")
                {
                    TeachUpLeft.gameObject.SetActive(false);
                }
                else if (ButtonName == "TeachUpRight")
                {
                    TeachUpRight.gameObject.SetActive(false);
                }
                else if (ButtonName == "TeachAttack")
                {
                    TeachAttack.gameObject.SetActive(false);
                }
                else if (ButtonName == "TeachSkill1")
                {
                    TeachSkill1.gameObject.SetActive(false);
                }
                else if (ButtonName == "TeachSkill2")
                {
                    TeachSkill2.gameObject.SetActive(false);
                }
                else if (ButtonName == "TeachSkill3")
                {
                    TeachSkill3.gameObject.SetActive(false);
                }
                else if (ButtonName == "TeachSkill4")
                {
                    TeachSkill4.gameObject.SetActive(false);
                }
                else if (ButtonName == "TalkNext")
                {
                    TalkNext.gameObject.SetActive(false);
                }
                // Not yet on the last line: move to the next row, which Update loads and
                // SetTeachButAct prompts for. With TalkHaveNum 3, indexes 0 and 1 advance here and
                // index 2 takes the else branch.
                if (NowTalkIndex < TalkHaveNum - 1)
                {
                    NowTalkIndex++;
                    SetTeachButAct();
                }
                else
                {
                    // On the last line CanteachNext is true only if initTalkPanelInit opened the
                    // dialog. In that case the panel closes, timeScale goes from 0 back to 1,
                    // TeachStepNum rises by one and Teachtime is cleared for the next timed step.
                    // Otherwise the press does nothing.
                    if (CanteachNext)
                    {
                        GameTalkPanel.Dismiss();
                        Time.timeScale = 1;
                        TeachStepNum++;
                        Teachtime = 0;
                        // Runs after the increment, so it sees the new step; e.g. a dialog ending
                        // at step 24 yields 25, which TeachButtonLogic turns into 26.
                        TeachButtonLogic();
                        RoleRect.TeachStop = false;
                        // Cleared last, which lets initTalkPanelInit open the next dialog.
                        CanteachNext = false;
                    }
                }
                break;
        }
    }
    //初始化剧情参数,一个起始,一个数量
    void initTalkPanelInit(int Start, int allNum)
    {
        // Ignored while a dialog is open, so stage methods may call this every tick while their
        // condition holds (as at steps 56 and 61) and only the first call opens the panel.
        if (!CanteachNext)
        {
            GameTalkPanel.BringIn();
            StartNum = Start;
            TalkHaveNum = allNum;
            NowTalkIndex = 0;
            // Pauses scaled time for the dialog; MenuSta_OPR sets it back to 1 after the last
            // line.
            Time.timeScale = 0;
            // Forces Update to load row Start even when NowTalkIndex was already 0.
            OldTalkIndex = -1;
            RoleRect.TeachStop = true;
            CanteachNext = true;
            SetTeachButAct();
        }
    }

    //教学流程后与进度的逻辑
    void TeachButtonLogic()
    {
        // Side effects for a step reached by a dialog ending; steps set any other way skip this.
        // Steps 7, 11 and 19 give movement back to the player after the scripted parts.
        if (TeachStepNum == 7)
        {
            Controler.OperateLock = false;
            RoleProp.instence.GetTask(0);
        }
        else if (TeachStepNum == 11)
        {
            Controler.OperateLock = false;
        }
        else if (TeachStepNum == 19)
        {
            Controler.OperateLock = false;
        }
        else if (TeachStepNum == 25)
        {
            // Starts the white-rect transition and jumps over 25 to 26, where Stage0Teach waits
            // for TurnWthiteState 2.
            TaskPanelLogic.instence.setWhiteRectState(1);
            TeachStepNum = 26;
        }
        else if (TeachStepNum == 30)//0-29是强制教学 30开始是自由教学
        {
            RoleProp.PlayerTask[7].TaskState = 1;
        }
    }
    //教程逻辑
    public void TeachLogic()
    {
        if (!GameUI.instence.changeNow)
        {
            // Checked on every call before the level dispatch, whatever the level: task 15 moves
            // from state 1 to 2 once the role level reaches 15.
            if (RoleProp.PlayerTask[15].TaskState == 1 && RoleProp.RoleLVNum >= 15)
            {
                RoleProp.PlayerTask[15].TaskState = 2;
            }
            // Only these four level names drive steps. Stage6Teach branches on steps up to 15 and
            // from 69, Stage0Teach on 17 to 29 and 59 to 65, Stage2Teach on 40 to 43, and
            // Stage3Teach on 50 to 58 and 66 to 68.
            if (Application.loadedLevelName == "Stage_6") //第五章
            {
                Stage6Teach();
            }
            else if (Application.loadedLevelName == "Stage_0")//第一章
            {
                Stage0Teach();
            }
            else if (Application.loadedLevelName == "Stage_2")//第三章
            {
                Stage2Teach();
            }
            else if (Application.loadedLevelName == "Stage_3")//第四章
            {
                Stage3Teach();
            }
        }
    }
    private void Stage5Teach()
    {

    }
    private void Stage0Teach()
    {
        // Step 17 goes straight to 19, which this method has no branch for.
        if (TeachStepNum == 17)
        {
            TeachStepNum = 19;
        }
        else if (TeachStepNum == 20)
        {
            TaskPanelLogic.instence.setWhiteRectState(1);
            TeachStepNum = 21;
        }
        else if (TeachStepNum == 21)
        {
            // Steps 20 to 24 alternate between requesting a white-rect state from TaskPanelLogic
            // and waiting for the next state to be reported. At state 2 the NPC and the player are
            // moved, and the player is set to FaceDir 1 with unflipped scale before state 3 is
            // requested.
            if (TaskPanelLogic.instence.TurnWthiteState == 2)
            {
                TeachStepNum = 22;
                NpcChangePos0.localPosition = new Vector3(430, -60, 1);
                RoleRect.instence.transform.position = new Vector3(290, -32, 0);
                RoleControl.FaceDir = 1;
                RoleControl.instence.transform.localScale = new Vector3(1, 1, 1);
            }
        }
        else if (TeachStepNum == 22)
        {
            TaskPanelLogic.instence.setWhiteRectState(3);
            TeachStepNum = 23;
        }
        else if (TeachStepNum == 23)
        {
            if (TaskPanelLogic.instence.TurnWthiteState == 4)
            {
                TeachStepNum = 24;
                // The step is set to 24 before the dialog, so its end gives 25, which
                // TeachButtonLogic moves on to 26.
                initTalkPanelInit(114, 4);
            }
        }
        else if (TeachStepNum == 26)
        {
            if (TaskPanelLogic.instence.TurnWthiteState == 2)
            {
                TeachStepNum = 27;
                // Both NPCs looked up in Awake are hidden at this point.
                NpcChangePos0.gameObject.SetActive(false);
                NpcChangePos1.gameObject.SetActive(false);
            }
        }
        else if (TeachStepNum == 27)
        {
            TaskPanelLogic.instence.setWhiteRectState(3);
            TeachStepNum = 28;
        }
        else if (TeachStepNum == 28)
        {
            if (TaskPanelLogic.instence.TurnWthiteState == 4)
            {
                TeachStepNum = 29;
                // This dialog closes at step 30, where TeachButtonLogic sets task 7 to state 1.
                initTalkPanelInit(118, 4);
            }
        }
        else if (TeachStepNum == 59)
        {
            // A timed title sequence at one tick per call. Ticks 1 to 100 darken WhiteRect from
            // white, with all colour channels reaching 0 at tick 50. Rows 185 to 188 then each get
            // a 150-tick slot.
            Teachtime++;
            if (Teachtime <= 100)
            {
                if(Teachtime == 1)
                {
                    SomeTeachText.gameObject.SetActive(true);
                    TalkTextInit2(185);
                    Task16TalkIndex = 0;
                }
                WhiteRect.color = new Color(1 - 0.02f * Teachtime, 1 - 0.02f * Teachtime, 1 - 0.02f * Teachtime, 1);
            }
            else if(Teachtime > Task16TalkIndex * 150 + 100 && Teachtime <= Task16TalkIndex * 150 + 150)
            {
                // For slot i = Task16TalkIndex the text fades in over ticks 150i+1 to 150i+50 at
                // 0.02 alpha per tick, holds, then fades out over ticks 150i+101 to 150i+150. For
                // example, i = 1 at tick 275 gives alpha 0.02 * (300 - 275) = 0.5. Slot 0's
                // fade-in ticks fall inside the first branch, so only its fade-out runs here.
                SomeTeachText.Color = new Color(1, 1, 1, 0.02f * (Task16TalkIndex * 150 + 150 - Teachtime));
                if(Teachtime == (Task16TalkIndex * 150 + 150))
                {
                    // At the end of each slot the next row loads; after the fourth slot, at tick
                    // 600, the sequence hands over to step 60 with the player hidden.
                    Task16TalkIndex++;
                    if(Task16TalkIndex < 4)
                    {
                        TalkTextInit2(185 + Task16TalkIndex);
                    }
                    else
                    {
                        TeachStepNum = 60;
                        Teachtime = 0;
                        NpcChangePos0.localPosition = new Vector3(430, -60, 1);
                        RoleRect.instence.gameObject.SetActive(false);
                    }
                }
            }
            else if (Teachtime > Task16TalkIndex * 150 && Teachtime <= Task16TalkIndex * 150 + 50)
            {
                SomeTeachText.Color = new Color(1, 1, 1, 0.02f * (Teachtime - Task16TalkIndex * 150));
            }
        }
        else if (TeachStepNum == 60)
        {
            // Fades the black overlay out over 50 ticks (alpha 1 - 0.02t, 0 at tick 50), then
            // moves to 61 on tick 51.
            Teachtime++;
            if(Teachtime <= 50)
            {
                WhiteRect.color = new Color(0, 0, 0, 1 - 0.02f * Teachtime);
            }
            else
            {
                TeachStepNum = 61;
                Teachtime = 0;
            }
        }
        else if (TeachStepNum == 61)
        {
            Teachtime++;
            // Called every tick, but initTalkPanelInit ignores repeats while its dialog is open,
            // so rows 189 to 191 open once.
            initTalkPanelInit(189, 3);
            if (Teachtime == 50)
            {
                TeachStepNum = 62;
                Teachtime = 0;
            }
        }
        else if (TeachStepNum == 62)
        {
            Teachtime++;
            // The overlay comes in as it darkens: at tick 25 it is grey 0.5 with alpha 0.5, and at
            // tick 50 it is opaque black.
            WhiteRect.color = new Color(1 - 0.02f * Teachtime, 1 - 0.02f * Teachtime, 1 - 0.02f * Teachtime, 0.02f * Teachtime);
            if (Teachtime == 50)
            {
                TeachStepNum = 63;
                Teachtime = 0;
            }
        }
        else if (TeachStepNum == 63)
        {
            Teachtime++;
            SomeTeachText.Color = new Color(1, 1, 1, 1);
            // Row 192 is rewritten at full alpha every tick, and the step lasts 50 ticks.
            TalkTextInit2(192);
            if (Teachtime == 50)
            {
                TeachStepNum = 64;
                Teachtime = 0;
            }
        }
        else if(TeachStepNum == 64)
        {
            Teachtime++;
            // Lightens the opaque overlay from black to white over 50 ticks. At the end the player
            // is shown again, the text is hidden and the NPC is moved.
            WhiteRect.color = new Color(0.02f * Teachtime, 0.02f * Teachtime, 0.02f * Teachtime, 1);
            if(Teachtime == 50)
            {
                TeachStepNum = 65;
                Teachtime = 0;
                RoleRect.instence.gameObject.SetActive(true);
                SomeTeachText.Color = new Color(1, 1, 1, 0);
                NpcChangePos0.localPosition = new Vector3(1620, -85, 1);
            }
        }
        else if (TeachStepNum == 65)
        {
            Teachtime++;
            // The white fades out over 50 ticks. At the end the pause flag and input lock are
            // cleared, and step 66 is left to Stage3Teach.
            WhiteRect.color = new Color(1, 1, 1, 1 -0.02f * Teachtime);
            if (Teachtime == 50)
            {
                TeachStepNum = 66;
                Teachtime = 0;
                RoleRect.TeachStop = false;
                Controler.OperateLock = false;
            }
        }
    }
    private void Stage2Teach()
    {
        // First trigger in Stage_2: with task 11 in state 1 and the step below 40, crossing
        // BossCheck's x locks input and starts step 40. A null BossCheck skips the check for this
        // call.
        if(RoleProp.PlayerTask[11].TaskState == 1 && TeachStepNum < 40)
        {
            if (BossCheck == null)
                return;
            if (RoleRect.instence.transform.position.x > BossCheck.transform.position.x)
            {
                RoleRect.CanChangeMission = false;
                RoleRect.ChangeZeroMission = true;
                TeachStepNum = 40;
                Controler.OperateLock = true;
            }
        }
        else if(TeachStepNum == 40)
        {
            if (RoleRect.Grounded)
            {
                // Once the player has landed, the camera pans 5 units per tick for 40 ticks (200
                // units) and then the dialog opens. While the player is airborne, the pause flag
                // is set instead. Repeat calls during the dialog are ignored, and its end moves
                // the step to 41.
                if (Teachtime < 40)
                {
                    CameraPos.instence.transform.position = new Vector3(CameraPos.instence.transform.position.x + 5, CameraPos.instence.transform.position.y, CameraPos.instence.transform.position.z);
                    Teachtime++;
                }
                else
                {
                    initTalkPanelInit(145, 3);
                }
            }
            else
            {
                RoleRect.TeachStop = true;
            }
        }
        else if (TeachStepNum == 41)
        {
            RoleRect.TeachStop = false;
            Controler.OperateLock = false;
            TeachStepNum = 42;
        }
        else if (TeachStepNum == 42)
        {
            // Waits for task 11 to reach state 2 before mission changes are allowed again.
            if (RoleProp.PlayerTask[11].TaskState == 2)
            {
                RoleRect.CanChangeMission = true;
                TeachStepNum = 43;
            }
        }
        
    }
    private void Stage3Teach()
    {
        // Same pattern as Stage2Teach, using task 12 and steps 50 to 52, except that step 52 marks
        // task 12 as state 2 itself.
        if (RoleProp.PlayerTask[12].TaskState == 1 && TeachStepNum < 50)
        {
            if (BossCheck == null)
                return;
            if (RoleRect.instence.transform.position.x > BossCheck.transform.position.x)
            {
                RoleRect.CanChangeMission = false;
                RoleRect.ChangeZeroMission = true;
                TeachStepNum = 50;
                Controler.OperateLock = true;
            }
        }
        else if (TeachStepNum == 50)
        {
            if (RoleRect.Grounded)
            {
                if (Teachtime < 40)
                {
                    CameraPos.instence.transform.position = new Vector3(CameraPos.instence.transform.position.x + 5, CameraPos.instence.transform.position.y, CameraPos.instence.transform.position.z);
                    Teachtime++;
                }
                else
                {
                    initTalkPanelInit(152, 2);
                }
            }
            else
            {
                RoleRect.TeachStop = true;
            }
        }
        else if (TeachStepNum == 51)
        {
            RoleRect.TeachStop = false;
            Controler.OperateLock = false;
            TeachStepNum = 52;
        }
        else if (TeachStepNum == 52)
        {
            RoleRect.CanChangeMission = true;
            RoleProp.PlayerTask[12].TaskState = 2;
            TeachStepNum = 53;
        }
        else if(TeachStepNum == 53)
        {
            if (RoleProp.PlayerTask[16].TaskState == 1 && CameraPos.StageNum == 5)
            {
                if (BossCheck == null)
                    return;
                // Second trigger: task 16 in state 1 on map 5, with a fixed x threshold of 2600
                // instead of BossCheck's position; ChangeZeroMission stays false here.
                if (RoleRect.instence.transform.position.x > 2600)
                {
                    RoleRect.CanChangeMission = false;
                    RoleRect.ChangeZeroMission = false;
                    TeachStepNum = 54;
                    Controler.OperateLock = true;
                }
            }
        }
        else if (TeachStepNum == 54)
        {
            if (RoleRect.Grounded)
            {
                if (Teachtime < 40)
                {
                    CameraPos.instence.transform.position = new Vector3(CameraPos.instence.transform.position.x + 5, CameraPos.instence.transform.position.y, CameraPos.instence.transform.position.z);
                    Teachtime++;
                }
                else
                {
                    initTalkPanelInit(176, 8);
                }
            }
            else
            {
                RoleRect.TeachStop = true;
            }
        }
        else if (TeachStepNum == 55)
        {
            RoleRect.TeachStop = false;
            Controler.OperateLock = false;
            TeachStepNum = 56;
        }
        else if (TeachStepNum == 56)
        {
            // Opens once the boss is at or below half its total HP. TeachStepNum is not changed
            // here, so the dialog's end moves 56 to 57.
            if(BossNpc != null && BossNpc.GetComponent<NPCProp>().NPCHP <= BossNpc.GetComponent<NPCProp>().NPCAllHpNum / 2)
            {
                initTalkPanelInit(183, 2);
                RoleRect.TeachStop = true;
                RoleProp.PlayerTask[16].TaskState = 2;
            }
        }
        else if (TeachStepNum == 57)
        {
            // Step 57 starts the camera flash, and step 58 waits for CameraPos to clear StartFlash
            // before the stage change. Step 59 then runs in Stage0Teach, so only in Stage_0.
            CameraPos.instence.StartFlash = true;
            TeachStepNum = 58;
        }
        else if (TeachStepNum == 58)
        {
            if (!CameraPos.instence.StartFlash)
            {
                StageChange.instence.StarteChange(true, 0);
                TeachStepNum = 59;
            }
        }
        else if (TeachStepNum == 66)
        {
            if (CameraPos.StageNum == CameraPos.AllMapNum)
            {
                // Only on the last map (StageNum equal to AllMapNum). At a quarter HP or less the
                // dialog opens; the step is set to 67 first, so the dialog's end gives 68, and the
                // boss HP is set to 100.
                if (BossNpc != null && BossNpc.GetComponent<NPCProp>().NPCHP <= BossNpc.GetComponent<NPCProp>().NPCAllHpNum / 4)
                {
                    initTalkPanelInit(225, 9);
                    RoleRect.TeachStop = true;
                    RoleProp.PlayerTask[21].TaskState = 2;
                    TeachStepNum = 67;
                    BossNpc.GetComponent<NPCProp>().NPCHP = 100;
                }
            }
        }
        else if (TeachStepNum == 68)
        {
            // Step 69 is handled in Stage6Teach.
            TeachStepNum = 69;
        }
    }
    private void Stage6Teach()
    {

        // Runs before the step branches on every call, so the map-4 boss keeps attackTime1 at 1
        // until the tutorial passes step 13.
        if (TeachStepNum <= 13 && CameraPos.StageNum == 4)
        {
            BossNpc.GetComponentInChildren<Boss>().attackTime1 = 1;
        }
        if (TeachStepNum == 0)
        {
            // Waits for the player to land, then locks input and opens rows 0 to 3; the step is
            // already 1, so the dialog's end gives 2.
            if (RoleRect.Grounded)
            {
                RoleRect.CanChangeMission = false;
                TeachStepNum = 1;
                Controler.OperateLock = true;
                initTalkPanelInit(00, 4);
            }
        }

        else if (TeachStepNum == 2)
        {
            // Steps 2 to 6 each demonstrate one input by writing Controler's input fields
            // directly. Here direction 1 is forced and DirJudge[3] set for ticks 1 to 29. At tick
            // 45 row 4 opens, and its TeachLeft prompt ends the dialog and moves to step 3.
            if (Teachtime < 50)
            {
                Teachtime++;
                if (Teachtime < 30)
                {
                    Controler.nowdir = 1;
                    if (Controler.instence.DirJudge[3] == false)
                    {
                        Controler.instence.DirJudge[3] = true;
                    }                       
                }
                else if (Teachtime == 45)
                {
                    initTalkPanelInit(4, 1);
                }
            }
        }
        else if (TeachStepNum == 3)
        {
            if (Teachtime < 50)
            {
                Teachtime++;
                if (Teachtime < 40)
                {
                    Controler.nowdir = 2;
                    if (Controler.instence.DirJudge[2] == false)
                    {
                        Controler.instence.DirJudge[2] = true;
                    }
                }
                else if (Teachtime == 45)
                {
                    initTalkPanelInit(5, 1);
                }
            }
        }
        else if (TeachStepNum == 4)
        {
            if (Teachtime < 60)
            {
                Teachtime++;
                if (Teachtime < 50)
                {
                    // UpDir is held for ticks 1 to 49, and dobleJump is set to 10 only on tick 2.
                    Controler.UpDir = true;
                    if (Controler.instence.DirJudge[0] == false)
                    {
                        Controler.instence.DirJudge[0] = true;
                    }
                    if (Teachtime == 2)
                    {
                        RoleControl.dobleJump = 10;
                    }
                }
                else if (Teachtime == 55)
                {
                    initTalkPanelInit(6, 1);
                }
            }
        }
        else if (TeachStepNum == 5)
        {
            if (Teachtime < 100)
            {
                Teachtime++;
                if (Teachtime < 50)
                {
                    Controler.nowdir = 1;
                    Controler.UpDir = true;
                    if (Controler.instence.DirJudge[5] == false)
                    {
                        Controler.instence.DirJudge[5] = true;
                    }
                    if (Teachtime == 10)
                    {
                        RoleControl.dobleJump = 3;
                    }   
                }
                else if (Teachtime == 60)
                {
                    // OneJS is shown at tick 60; rows 7 to 9 open at tick 90, and row 9 requires
                    // TeachAttack.
                    OneJS.SetActive(true);
                }
                else if (Teachtime == 90)
                {
                    initTalkPanelInit(7, 3);
                }
            }
        }
        else if (TeachStepNum == 6)
        {
            if (Teachtime < 100)
            {
                Teachtime++;
                if (Teachtime < 90)
                {
                    // InAtk is held for ticks 1 to 89, and DirJudge[8] is set once.
                    Controler.InAtk = true;
                    if (Controler.instence.DirJudge[8] == false)
                    {
                        Controler.instence.DirJudge[8] = true;
                    } 
                }
                else if (Teachtime == 95)
                {
                    initTalkPanelInit(10, 3);
                }
            }
        }

        else if (TeachStepNum == 7)
        {
            if (BossCheck == null)
                return;
            // Step 7, which TeachButtonLogic has given back input, waits until the player reaches
            // BossCheck. It then locks input, pins x to BossCheck, pans the camera and opens rows
            // 13 to 20 as the other stages do.
            if (RoleRect.instence.transform.position.x >= BossCheck.transform.position.x)
            {
                Controler.OperateLock = true;
                RoleRect.instence.transform.position = new Vector3(BossCheck.transform.position.x, RoleRect.instence.transform.position.y, RoleRect.instence.transform.position.z);
                if (RoleRect.Grounded)
                {
                    if (Teachtime < 40)
                    {
                        CameraPos.instence.transform.position = new Vector3(CameraPos.instence.transform.position.x + 5, CameraPos.instence.transform.position.y, CameraPos.instence.transform.position.z);
                        Teachtime++;
                    }
                    else
                    {
                        initTalkPanelInit(13, 8);
                    }
                }
                else
                {
                    RoleRect.TeachStop = true;
                }
            }
        }
        else if(TeachStepNum == 8)//教你利用金色挥砍右向攻击技能
        {
            Teachtime++;
            // The boss attacks when attActSta is pulsed to 2 for one tick and back to 0; row 21
            // opens at tick 160 and prompts TeachSkill3.
            if (Teachtime == 1)
            {
                BossNpc.GetComponentInChildren<Boss>().attActSta = 2;
            }
            else if (Teachtime == 2)
            {
                BossNpc.GetComponentInChildren<Boss>().attActSta = 0;
            }
            else if (Teachtime == 160)
            {
                initTalkPanelInit(21, 1);
                Teachtime = 0;
            }
        }
        else if(TeachStepNum == 9)
        {
            Teachtime++;
            if (Teachtime == 1)
            {
                // Tick 1 forces the skill-3 state: InSkill3, a darkened icon, HuDunTime 3000,
                // HaveHuDun and the shield object. Rows 22 and 23 follow at tick 160, with row 23
                // prompting TeachSkill4.
                Controler.InSkill3 = true;
                Controler.instence.SkillIcon[2].color = Color.black;
                Controler.HuDunTime = 3000;
                RoleProp.HaveHuDun = true;
                if (Controler.instence.DirJudge[11] == false)
                {
                    Controler.instence.DirJudge[11] = true;
                }
                Controler.instence.HudunObj.SetActive(true);
            }
            else if (Teachtime == 160)
            {
                initTalkPanelInit(22, 2);
                Teachtime = 0;
            }
        }
        else if(TeachStepNum == 10)
        {
            // Steps 10 to 12 repeat the pattern for skill 4, a boss attack with attActSta 1, and
            // skill 1; rows 26 and 28 prompt TeachSkill1 and TeachSkill2.
            Teachtime++;
            if (Teachtime == 1)
            {
                Controler.InSkill4 = true;
                if (Controler.instence.DirJudge[12] == false)
                {
                    Controler.instence.DirJudge[12] = true;
                }
            }
            else if (Teachtime == 120)
            {
                initTalkPanelInit(24, 1);
            }
        }
        else if (TeachStepNum == 11)
        {
            Teachtime++;
            if (Teachtime == 1)
            {
                BossNpc.GetComponentInChildren<Boss>().attActSta = 1;
            }
            else if (Teachtime == 2)
            {
                BossNpc.GetComponentInChildren<Boss>().attActSta = 0;
            }
            else if (Teachtime == 100)
            {
                initTalkPanelInit(25, 2);
            }
        }
        else if(TeachStepNum == 12)
        {
            Teachtime++;
            if (Teachtime == 1)
            {
                Controler.InSkill1 = true;
                if (Controler.instence.DirJudge[9] == false)
                {
                    Controler.instence.DirJudge[9] = true;
                }
            }
            else if (Teachtime == 120)
            {
                initTalkPanelInit(27, 2);
            }
        }
        else if (TeachStepNum == 13)
        {
            Teachtime++;
            if (Teachtime == 1)
            {
                Controler.InSkill2 = true;
                Controler.SummonTime = 3000;
                Controler.instence.SkillIcon[1].color = Color.black;
                // The amount grows by 500 for each SkillAddNum[5] level above 1, e.g. AddNum 3
                // gives 1000 + 2 * 500 = 2000, and it is added to both HuDunNum and current HP.
                RoleProp.HuDunNum = 1000 + (RoleProp.SkillAddNum[5].AddNum - 1) * 500;
                RoleProp.RoleNowHpNum += 1000 + (RoleProp.SkillAddNum[5].AddNum - 1) * 500;
                RoleProp.instence.ChangeProp();
                if (Controler.instence.DirJudge[10] == false)
                {
                    Controler.instence.DirJudge[10] = true;
                }
                Controler.instence.SoulbeastObj.SetActive(true);
                Controler.instence.NowbeastSta = 0;
                Controler.instence.SolebeastAni.Play(0);
                // Moves to 14 on tick 1, without a dialog.
                TeachStepNum = 14;
            }
        }
        else if (TeachStepNum == 14)
        {
            // Waits for the boss to drop below half HP. Repeat calls are ignored while rows 29 and
            // 30 are open, and the dialog's end gives 15.
            if (BossNpc.GetComponent<NPCProp>().NPCHP < BossNpc.GetComponent<NPCProp>().NPCAllHpNum / 2)
            {
                Teachtime = 0;
                initTalkPanelInit(29, 2);
            }
        }
        else if(TeachStepNum == 15)
        {
            Teachtime++;
            // A 900-tick ending sequence. The overlay fades in white over 50 ticks, and at tick 50
            // the map-4 NPC children are destroyed. Rows 31 to 34 are then shown in turn, with
            // 50-tick text fades between them.
            if (Teachtime <= 50)
            {
                WhiteRect.color = new Color(1, 1, 1, 0.02f * Teachtime);
                if(Teachtime == 50)
                {
                    SomeTeachText.gameObject.SetActive(true);
                    TalkTextInit2(31);
                    GameObject OBJ = GameObject.Find("AllMap6/Map4/NPC");
                    if (OBJ.transform.childCount > 0)
                    {
                        foreach (Transform child in OBJ.transform)
                        {
                            GameObject.Destroy(child.gameObject);
                        }
                    }
                }
            }
            else if (Teachtime > 100 && Teachtime <= 150)
            {
                // Ticks 101 to 150 darken the overlay from white to black; e.g. tick 125 gives
                // grey 0.5.
                WhiteRect.color = new Color(0.02f * (150 - Teachtime), 0.02f * (150 - Teachtime), 0.02f * (150 - Teachtime), 1);
            }
            else if (Teachtime > 200 && Teachtime < 250)
            {
                SomeTeachText.Color = new Color(1, 1, 1, 0.02f * (250 - Teachtime));
            }
            else if (Teachtime == 250)
            {
                TalkTextInit2(32);
            }
            else if (Teachtime > 300 && Teachtime <= 350)
            {
                SomeTeachText.Color = new Color(1, 1, 1, 0.02f * (Teachtime - 300));
            }
            else if (Teachtime > 400 && Teachtime < 450)
            {
                SomeTeachText.Color = new Color(1, 1, 1, 0.02f * (450 - Teachtime));
            }
            else if (Teachtime == 450)
            {
                TalkTextInit2(33);
            }
            else if (Teachtime > 500 && Teachtime <= 550)
            {
                SomeTeachText.Color = new Color(1, 1, 1, 0.02f * (Teachtime - 500));
            }
            else if (Teachtime > 600 && Teachtime < 650)
            {
                SomeTeachText.Color = new Color(1, 1, 1, 0.02f * (650 - Teachtime));
            }
            else if (Teachtime == 650)
            {
                TalkTextInit2(34);
            }
            else if (Teachtime > 700 && Teachtime <= 750)
            {
                SomeTeachText.Color = new Color(1, 1, 1, 0.02f * (Teachtime - 700));
            }
            else if (Teachtime > 800 && Teachtime <= 850)
            {
                // Ticks 801 to 850 lighten the overlay back to white before the reset after tick
                // 900.
                WhiteRect.color = new Color(0.02f * (Teachtime - 800), 0.02f * (Teachtime - 800), 0.02f * (Teachtime - 800), 1);
            }
            else if(Teachtime > 900)
            {
                // Same reset as QuitTeachYes, so finishing and quitting the tutorial end in the
                // same state.
                RoleProp.PlayerTask[0].TaskState = 3;
                RoleProp.RoleLVNum = 1;
                RoleProp.AddpowerNum = 0;
                RoleProp.instence.getExpAndGold(100, 200);
                Application.LoadLevel("Stage_0");
                CameraPos.StageNum = 1;
                TeachStepNum = 17;
                RoleProp.instence.GetBaseProp(true);
            }
        }
        else if (TeachStepNum == 69)
        {
            if(RoleProp.PlayerTask[25].TaskState == 1)
            {
                if (BossCheck == null)
                    return;
                // Triggers when task 25 is in state 1 and the player passes BossCheck. The step is
                // set to 70 before the dialog, so its end gives 71, and the player is pinned to
                // BossCheck's x.
                if (RoleRect.instence.transform.position.x > BossCheck.transform.position.x)
                {
                    initTalkPanelInit(268, 6);
                    RoleRect.TeachStop = true;
                    TeachStepNum = 70;
                    RoleRect.instence.transform.position = new Vector3(BossCheck.transform.position.x, RoleRect.instence.transform.position.y, RoleRect.instence.transform.position.z);
                }
            }               
        }
        else if (TeachStepNum == 71)
        {
            if(CameraPos.StageNum == CameraPos.AllMapNum)
            {
                // On the last map at a quarter HP or less, rows 274 and 275 open and isOver is
                // set. Setting 73 first means the dialog's end gives 74.
                if (BossNpc != null && BossNpc.GetComponent<NPCProp>().NPCHP <= BossNpc.GetComponent<NPCProp>().NPCAllHpNum / 4)
                {
                    initTalkPanelInit(274, 2);
                    RoleRect.TeachStop = true;
                    TeachStepNum = 73;
                    isOver = true;
                }
            }
        }
        else if (TeachStepNum == 74)
        {
            // Hides the boss if present, then moves on in the same call.
            if (BossNpc != null)
            {
                BossNpc.SetActive(false);
            }
            TeachStepNum = 75;
        }
        else if (TeachStepNum == 75)
        {
            // Final sequence. The overlay goes from clear white to opaque black over 50 ticks, and
            // rows 276 and 277 fade out and in. The overlay then lightens over ticks 251 to 299,
            // and MainMenu loads at tick 300.
            Teachtime++;
            if (Teachtime <= 50)
            {
                WhiteRect.color = new Color(1 - 0.02f * Teachtime, 1 - 0.02f * Teachtime, 1 - 0.02f * Teachtime, 0.02f*Teachtime);
                if(Teachtime == 50)
                {
                    SomeTeachText.gameObject.SetActive(true);
                    TalkTextInit2(276);
                }
            }
            else if(Teachtime > 100 && Teachtime < 150)
            {
                SomeTeachText.Color = new Color(1, 1, 1, 1 - 0.02f * (Teachtime - 100));
            }
             else if(Teachtime == 150)
            {
                TalkTextInit2(277);
                SomeTeachText.Color = new Color(1, 1, 1, 0);
            }
             else if (Teachtime > 150 && Teachtime < 200)
            {
                SomeTeachText.Color = new Color(1, 1, 1, 0.02f * (Teachtime - 150));
            }
             else if (Teachtime > 250 && Teachtime < 300)
            {
                WhiteRect.color = new Color(0.02f * (Teachtime - 250), 0.02f * (Teachtime - 250), 0.02f * (Teachtime - 250), 1);
            }
            // A separate if outside the else-if chain, so it runs on tick 300 even though the last
            // fade branch stops at 299.
            if(Teachtime == 300)
            {
                Application.LoadLevel("MainMenu");
            }
        }
    }
}
