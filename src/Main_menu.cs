/*
 * Runs the title-screen menu as a small state machine. Start looks up panels and widgets by scene
 * name and routes every button to Button_Listen, which locks input, stores the clicked name and
 * plays a short scale animation. When that animation ends, MenuSta_OPR releases the lock and
 * passes ButtonName to the handler for the current MainSta. Handlers swap panels with BringIn and
 * Dismiss, change MainSta, read or clear save slots in PlayerPrefs, or load a game scene. Update
 * keeps the music slider and RoleProp.BgMusic in step, while FixedUpdate spins the RunFire widget
 * and fades the background after a new game starts.
 */
using UnityEngine;

public class Main_menu : MonoBehaviour
{
    private UIPanel ALLMenu;
    private UIPanel MenuLeftPanel;
    private UIPanel MenuRightPanel;
    private UIPanel SavePanel;
    private UIPanel AboutPanel;
    private UIPanel HelpPanel;
    private UIPanel RunFirePanel;
    private UIPanel SetPanel;
    private UIPanel ChatuPanel;
    public UIButton NextPage;

    private SpriteRenderer MainBackGround;
    private SpriteRenderer ChatuImg;

    private string ButtonName;
    /// <summary>
    /// Holds a MenuStaList value cast to uint; MenuSta_OPR casts it back to choose the handler, and
    /// only the handlers change it.
    /// </summary>
    private uint MainSta;
    private uint SubSta;
    /// <summary>
    /// Alpha of MainBackGround; it stays 1 until the Start button sets changeBKColor, after which
    /// FixedUpdate lowers it.
    /// </summary>
    private float nowColorNum = 1;
    private bool changeBKColor;
    /// <summary>
    /// True from a click until its animation finishes; clicks that arrive meanwhile are dropped by
    /// Button_Listen.
    /// </summary>
    private bool ButtonLock;
    /// <summary>
    /// Story page shown in ChatuPanel: 0 after Start is pressed, 1 after the first NextPage.
    /// </summary>
    private int page;
    public Sprite ChatuImg2;

    public SpriteText GameStoryText;
    public UIButton[] MyHero = new UIButton[3];
    public UIButton[] DELPlayer = new UIButton[3];
    public SpriteText[] PlayerLv = new SpriteText[3];
    /// <summary>
    /// Per-slot copy of the SV{i}HaveSavefile flag, refreshed each time the Save panel opens; 0
    /// means the slot is empty.
    /// </summary>
    private int[] HaveSaveFiles = new int[3];

    public UISlider Volume1;
    public UISlider Volume2;
    public AudioSource BgMusic;
    /// <summary>
    /// False until the first Update has loaded the stored volume into the slider.
    /// </summary>
    private bool VolueInit;
    public SpriteText HelpText;
    public SpriteText AboutText;

    /// <summary>
    /// The numeric value of each member is what MainSta stores; MenuSta_OPR has one case per
    /// member, and STA_More does nothing there.
    /// </summary>
    private enum MenuStaList
    {
        STA_MainMenu = 0,
        STA_Save, //SubMenu
        STA_More,
        STA_Quit,
        STA_About,
        STA_Help,
        STA_Set //SubMenu
    }

    // Use this for initialization
    private void Start()
    {
        MainSta = (uint) MenuStaList.STA_MainMenu;
        SubSta = 0;
        ButtonLock = false;
        changeBKColor = false;
        // GameObject.Find returns only active objects, so every named object must exist and be
        // active when Start runs; otherwise GetComponent is called on null, Start throws, and the
        // wiring below it is never done.
        ALLMenu = GameObject.Find("ALLMenu").GetComponent<UIPanel>();
        MenuLeftPanel = GameObject.Find("MenuLeftPanel").GetComponent<UIPanel>();
        MenuRightPanel = GameObject.Find("MenuRightPanel").GetComponent<UIPanel>();
        SavePanel = GameObject.Find("SavePanel").GetComponent<UIPanel>();
        AboutPanel = GameObject.Find("AboutPanel").GetComponent<UIPanel>();
        HelpPanel = GameObject.Find("HelpPanel").GetComponent<UIPanel>();
        RunFirePanel = GameObject.Find("RunFirePanel").GetComponent<UIPanel>();
        SetPanel = GameObject.Find("SetPanel").GetComponent<UIPanel>();
        ChatuPanel = GameObject.Find("ChatuPanel").GetComponent<UIPanel>();
        MainBackGround = GameObject.Find("MainBackGround").GetComponent<SpriteRenderer>();
        ChatuImg = GameObject.Find("ChatuImg").GetComponent<SpriteRenderer>();
        Volume1 = GameObject.Find("Volume1").GetComponent<UISlider>();
        Volume2 = GameObject.Find("Volume2").GetComponent<UISlider>();
        BgMusic = GameObject.Find("BgMusic").GetComponent<AudioSource>();
        HelpText = GameObject.Find("HelpText").GetComponent<SpriteText>();
        AboutText = GameObject.Find("AboutText").GetComponent<SpriteText>();

        HelpText.Text = RoleProp.HelpStr;//init HelpStr
        AboutText.Text = RoleProp.AboutStr;//init AboutStr

        // Shows the four shared main-menu panels; each sub-menu hides them with ALL_MenuRun(false)
        // on entry and restores them with ALL_MenuRun(true) on its back button.
        ALL_MenuRun(true);

        // All buttons share one listener, and the handlers tell them apart by GameObject name, so
        // renaming a button in the scene means changing the matching case string too.
        GameObject.Find("Save").GetComponent<UIButton>().SetValueChangedDelegate(Button_Listen);
        GameObject.Find("SaveBack").GetComponent<UIButton>().SetValueChangedDelegate(Button_Listen);
        GameObject.Find("About").GetComponent<UIButton>().SetValueChangedDelegate(Button_Listen);
        GameObject.Find("AboutBack").GetComponent<UIButton>().SetValueChangedDelegate(Button_Listen);
        GameObject.Find("Help").GetComponent<UIButton>().SetValueChangedDelegate(Button_Listen);
        GameObject.Find("HelpBack").GetComponent<UIButton>().SetValueChangedDelegate(Button_Listen);
        GameObject.Find("Set").GetComponent<UIButton>().SetValueChangedDelegate(Button_Listen);
        GameObject.Find("SetBack").GetComponent<UIButton>().SetValueChangedDelegate(Button_Listen);
        GameObject.Find("More").GetComponent<UIButton>().SetValueChangedDelegate(Button_Listen);
        GameObject.Find("Out").GetComponent<UIButton>().SetValueChangedDelegate(Button_Listen);
        GameObject.Find("Start").GetComponent<UIButton>().SetValueChangedDelegate(Button_Listen);
        GameStoryText = GameObject.Find("GameStoryText").GetComponent<SpriteText>();

        SetButton(ref MyHero[0], "MyHero0", Button_Listen);
        SetButton(ref MyHero[1], "MyHero1", Button_Listen);
        SetButton(ref MyHero[2], "MyHero2", Button_Listen);
        SetButton(ref DELPlayer[0], "DELPlayer0", Button_Listen);
        SetButton(ref DELPlayer[1], "DELPlayer1", Button_Listen);
        SetButton(ref DELPlayer[2], "DELPlayer2", Button_Listen);
        SetButton(ref NextPage, "NextPage", Button_Listen);//下一页

        // PlayerLv0 to PlayerLv2 line up by index with MyHero and DELPlayer.
        for (var i = 0; i < 3; i++)
        {
            PlayerLv[i] = GameObject.Find("PlayerLv" + i).GetComponent<SpriteText>();
        }

        // Time.timeScale is static across scenes, so it is reset here so that menu animations run
        // at normal speed whatever value an earlier scene left.
        Time.timeScale = 1;
        GameStoryText.Text = "勇者大陆—原名菲兰特混乱之地，当时的这里被一名黑巫师所占领..岛上四处遍布着他的爪牙，它们暴戾、凶残..以至于平民难以在这座岛上生存，最后都选择搬离了这座岛屿..在黑巫师统治下，这座岛屿的混乱事态持续了很长一段时间..直到三名艾尼洛特冒险家的出现..他们肃清了岛上怪物，击败了黑巫师并将其封印在了岛上的一处森林深处..";
    }

    private void Update()
    {
        // On the first frame, the stored RoleProp.BgMusic is copied into the slider. On later
        // frames the slider becomes the source, and any change is copied to RoleProp.BgMusic and
        // the AudioSource. Without this first pass, the slider's scene default would overwrite the
        // saved volume.
        if (VolueInit)
        {
            if (Volume1.Value != RoleProp.BgMusic)
            {
                RoleProp.BgMusic = Volume1.Value;
                BgMusic.volume = Volume1.Value;
            }
        }
        else
        {
            if (Volume1.Value != RoleProp.BgMusic)
            {
                Volume1.Value = RoleProp.BgMusic;
                BgMusic.volume = Volume1.Value;
            }
            VolueInit = true;
        }
    }

    private void FixedUpdate()
    {
        // Looked up by name on every fixed step and turned 12 degrees about z each time.
        GameObject.Find("RunFire").GetComponent<UIButton>().transform.Rotate(0, 0, 12);
        // Alpha starts at 1.0 and drops by 0.02 per step until it is no longer above 0.6, which
        // takes about 20 steps; float rounding can add one more.
        if (changeBKColor && nowColorNum > 0.6f)
        {
            nowColorNum -= 0.02f;
            MainBackGround.color = new Color(1f, 1f, 1f, nowColorNum);
        }
    }

    /// <summary>
    /// 决定了当前菜单状态the state of menu
    /// </summary>
    /// <param name="anmt"></param>
    private void MenuSta_OPR(EZAnimation anmt)
    {
        // Called by AnimateScale when the click animation ends. The lock is cleared before
        // dispatch, so the next click is accepted in whatever state this handler leaves. Any
        // ButtonName the current state's handler does not list is ignored.
        ButtonLock = false;
        switch ((MenuStaList) MainSta)
        {
            case MenuStaList.STA_MainMenu:
                MainMenuLG();
                break;

            case MenuStaList.STA_Save:
                SaveLG();
                break;

            case MenuStaList.STA_More:
                break;

            case MenuStaList.STA_Quit:
                Application.Quit();
                break;

            case MenuStaList.STA_About:
                AboutLG();
                break;

            case MenuStaList.STA_Help:
                HelpLG();
                break;

            case MenuStaList.STA_Set:
                SetLG();
                break;
        }
    }

    /// <summary>
    /// 主菜单逻辑
    /// </summary>
    private void MainMenuLG()
    {
        switch (ButtonName)
        {
            case "Save": //进入存档菜单
                ALL_MenuRun(false);
                SavePanel.BringIn();
                MainSta = (uint) MenuStaList.STA_Save;
                // For each of the 3 slots, a 0 flag (or a missing key, which defaults to 0) hides
                // that slot's load button; a slot with a save is not re-enabled here and keeps the
                // button's current active state. The level label shows RoleLVNum, or 0 when the
                // key is absent.
                for (var i = 0; i < 3; i++)
                {
                    var StrSV = "SV" + i;
                    HaveSaveFiles[i] = PlayerPrefs.GetInt(StrSV + "HaveSavefile", 0);
                    if (HaveSaveFiles[i] == 0)
                    {
                        MyHero[i].gameObject.SetActive(false);
                    }

                    var nLV = PlayerPrefs.GetInt(StrSV + "RoleLVNum", 0);
                    PlayerLv[i].Text = nLV.ToString();
                }

                break;

            case "More":
                CmBillingAndroid.Instance.ShowMoreGames();
                break;

            case "Out": //退出程序
                Application.Quit();
                break;
            
            case "About":
                ALL_MenuRun(false);
                AboutPanel.BringIn();
                MainSta = (uint) MenuStaList.STA_About;
                break;

            case "Help":
                ALL_MenuRun(false);
                HelpPanel.BringIn();
                MainSta = (uint) MenuStaList.STA_Help;
                break;

            case "Set":
                ALL_MenuRun(false);
                SetPanel.BringIn();
                MainSta = (uint) MenuStaList.STA_Set;
                break;
            case "Start": //新游戏
                // When ShopBuyItm.AlreadyBuyGame is 1, this branch only calls DoBilling and starts
                // nothing; the same check guards each MyHero case in SaveLG.
                if(ShopBuyItm.AlreadyBuyGame == 1){
					CmBillingAndroid.Instance.DoBilling(true,false,"001",string.Empty,"MainScriptObj","messgae");
				}else{
	                RoleProp.instence.GetBaseProp(false); //这个是新游戏初始化，基础属性
	                // The loop runs from 2 down to 0, and each empty slot overwrites SaveIdx, so
	                // the lowest empty index wins. With slot 0 used and slots 1 and 2 empty, i=2
	                // sets 2, then i=1 sets 1. If all three slots are used, SaveIdx keeps its
	                // previous value.
	                for (var i = 2; i >= 0; i--) //新游戏使用第一个空的存档位置
	                    if (PlayerPrefs.GetInt("SV" + i + "HaveSavefile", 0) == 0) RoleProp.SaveIdx = i;
	                // MainSta stays STA_MainMenu, so the later NextPage clicks are handled by this
	                // same method.
	                changeBKColor = true;
	                ChatuPanel.BringIn();
	                ALL_MenuRun(false);
	                page = 0;
				}
                break;
            case "NextPage":
                // Two-page story: the first click swaps in ChatuImg2 and the second text, and the
                // second click loads Stage_6.
                if (page == 0)
                {
                    page = 1;
                    ChatuImg.sprite = ChatuImg2;
                    GameStoryText.Text = "人们在得知了这个消息后，都回到了岛上重建起自己的家园，同时他们也希望能够找到三位勇士以表示感激..但离奇的是三位勇士在封印黑巫师后也相继消失了..人们为了纪念三位艾尼洛特的冒险家，便给岛屿重新命名为勇者大陆，以此致敬..但他们并不知道，在封印的黑巫师的同时，由于勇士对于大陆魔力的汲取使用，导致了另一处封印的松动..";
                }
                else if (page == 1)
                {
                    // CameraPos and Controler fields are static, so values set right after
                    // LoadLevel are still in place in the loaded scene.
                    Application.LoadLevel("Stage_6");
                    CameraPos.StageNum = 4;
                    CameraPos.AllMapNum = 4;
                    Controler.OperateLock = true;
                }
                break;
        }
    }

    /// <summary>
    /// 存档菜单
    /// </summary>
    private void SaveLG()
    {
        switch (ButtonName)
        {
            case "SaveBack": //返回 返回的时候停止一切触发有且仅接收返回到主菜单的button信息
                ALL_MenuRun(true);
                SavePanel.Dismiss();
                MainSta = (uint) MenuStaList.STA_MainMenu;
                break;

            // GetProp takes the slot index, and MyHero1 and MyHero2 repeat this with 1 and 2.
            // NeedInitProp is cleared before the scene loads, and StageNum is set to 1 for
            // Stage_0.
            case "MyHero0":
                if(ShopBuyItm.AlreadyBuyGame == 1){
					CmBillingAndroid.Instance.DoBilling(true,false,"001",string.Empty,"MainScriptObj","messgae");
				}else{
					RoleProp.instence.GetProp(0);
					RoleProp.NeedInitProp = false;
					Application.LoadLevel("Stage_0");
					CameraPos.StageNum = 1;
				}
                break;
            case "MyHero1":
			    if(ShopBuyItm.AlreadyBuyGame == 1){
					CmBillingAndroid.Instance.DoBilling(true,false,"001",string.Empty,"MainScriptObj","messgae");
				}else{
					RoleProp.instence.GetProp(1);
					RoleProp.NeedInitProp = false;
					Application.LoadLevel("Stage_0");
					CameraPos.StageNum = 1;
				}
                break;
            case "MyHero2":
			    if(ShopBuyItm.AlreadyBuyGame == 1){
					CmBillingAndroid.Instance.DoBilling(true,false,"001",string.Empty,"MainScriptObj","messgae");
				}else{
					RoleProp.instence.GetProp(2);
					RoleProp.NeedInitProp = false;
					Application.LoadLevel("Stage_0");
					CameraPos.StageNum = 1;
				}
                break;
            // Writes 0 to the same two keys the Save case reads, so reopening the panel shows this
            // slot as empty at level 0. The button and label are also updated at once without
            // leaving the panel.
            case "DELPlayer0":
                PlayerPrefs.SetInt("SV0HaveSavefile", 0);
                PlayerPrefs.SetInt("SV0RoleLVNum", 0);
                MyHero[0].gameObject.SetActive(false);
                PlayerLv[0].Text = "0";
                break;

            case "DELPlayer1":
                PlayerPrefs.SetInt("SV1HaveSavefile", 0);
                PlayerPrefs.SetInt("SV1RoleLVNum", 0);
                MyHero[1].gameObject.SetActive(false);
                PlayerLv[1].Text = "0";
                break;

            case "DELPlayer2":
                PlayerPrefs.SetInt("SV2HaveSavefile", 0);
                PlayerPrefs.SetInt("SV2RoleLVNum", 0);
                MyHero[2].gameObject.SetActive(false);
                PlayerLv[2].Text = "0";
                break;
        }
    }

    #region Tab标签菜单

    /// <summary>
    /// 关于菜单
    /// </summary>
    private void AboutLG()
    {
        // Only the back button is handled; any other name that reaches this state does nothing.
        switch (ButtonName)
        {
            case "AboutBack": //返回
                ALL_MenuRun(true);
                AboutPanel.Dismiss();
                MainSta = (uint) MenuStaList.STA_MainMenu;
                break;
        }
    }

    /// <summary>
    /// 帮助菜单
    /// </summary>
    private void HelpLG()
    {
        switch (ButtonName)
        {
            case "HelpBack": //返回
                ALL_MenuRun(true);
                HelpPanel.Dismiss();
                MainSta = (uint) MenuStaList.STA_MainMenu;
                break;
        }
    }

    /// <summary>
    /// 设置菜单
    /// </summary>
    private void SetLG()
    {
        // Same pattern as AboutLG; the volume slider on this panel is tracked by Update, not here.
        switch (ButtonName)
        {
            case "SetBack": //返回
                ALL_MenuRun(true);
                SetPanel.Dismiss();
                MainSta = (uint) MenuStaList.STA_MainMenu;
                break;
        }
    }

    #endregion Tab标签菜单

    /// <summary>
    /// 所有的按钮监听事件被转移了
    /// </summary>
    /// <param name="obj">接收的触发对象</param>
    private void Button_Listen(IUIObject obj)
    {
        // The name is stored only when the lock is free, so the name dispatched when the animation
        // ends is the button that started it.
        if (!ButtonLock)
        {
            ButtonLock = true;
            ButtonName = obj.name;
            // Passes 0.5 as duration and 0.0 as delay, with MenuSta_OPR as the completion
            // callback. ButtonLock stays true for that half second, so clicks on any button during
            // it are ignored.
            AnimateScale.Do(obj.gameObject, EZAnimation.ANIM_MODE.By, new Vector3(0.9f, 0.9f, 1f),
                new Vector3(1f, 1f, 1f), EZAnimation.backInOut, 0.5f, 0.0f, null, MenuSta_OPR);
        }
    }

    /// <summary>
    /// 进行对所有按钮背景画面的管理
    /// </summary>
    /// <param name="IsComeIn">是否进入画面</param>
    private void ALL_MenuRun(bool IsComeIn)
    {
        // Moves only the four shared main-menu panels; callers bring in or dismiss their own
        // sub-panel separately.
        if (IsComeIn)
        {
            ALLMenu.BringIn();
            MenuLeftPanel.BringIn();
            MenuRightPanel.BringIn();
            RunFirePanel.BringIn();
        }
        else
        {
            ALLMenu.Dismiss();
            MenuLeftPanel.Dismiss();
            MenuRightPanel.Dismiss();
            RunFirePanel.Dismiss();
        }
    }

    /// <summary>
    /// 添加监听
    /// </summary>
    /// <param name="Button">UI按钮</param>
    /// <param name="ObjName">对象名</param>
    /// <param name="del">监听事件</param>
    private void SetButton(ref UIButton Button, string ObjName, EZValueChangedDelegate del)
    {
        // Assigns through ref so the array element or field itself receives the found button; if
        // no object has that name, GetComponent is called on null and throws.
        Button = GameObject.Find(ObjName).GetComponent<UIButton>();
        Button.SetValueChangedDelegate(del);
    }
}
