/*
 * Drives the in-game pause menu. Start looks up every panel, button, slider and toggle by its
 * scene name and binds the button events; the three listeners then route each click by the clicked
 * object's name. Plain buttons play a short scale animation and act in MenuSta_OPR once it ends.
 * Radio tabs go to MenuSta_OPRRadio, which shows one page through setSysPanel and refreshes it.
 * Potion toggles write their state back to RoleProp. ButtonLock and ButtonName carry the clicked
 * name from listener to handler, and Update keeps the music slider, the background AudioSource and
 * RoleProp.BgMusic in step.
 */
using UnityEngine;
using MyNamespace;


public class MenuLoggic : MonoBehaviour
{
		private static MenuLoggic _instence;
		/// <summary>
		/// Assigned in Start, so other scripts can reach the menu through this only after that
		/// Start has run.
		/// </summary>
		public static MenuLoggic instence { get { return _instence; } private set { _instence = value; } }
		
		/// <summary>
		/// Values 0 to 5 index the menu pages in setSysPanel; the shop page has no member here and
		/// uses the literal 6 there.
		/// </summary>
		public enum  GameMenuStaList
		{
				GameMenu_System = 0,//系统
				GameMenu_Task,
				GameMenu_Itm,
				GameMenu_PatProp,
				GameMenu_Skill,
				GameMenu_RoleProp
		};
        public static int InGameMenuSta = 0;
		public struct ItmInfo
		{ 
				public int int_itmid;
				public int int_Num;
		}
        /// <summary>
        /// Shared by all three listeners. While it is true, further clicks are dropped, so
        /// ButtonName cannot be overwritten before the pending handler reads it. Each handler
        /// clears it as its first step.
        /// </summary>
        bool ButtonLock = false;
        /// <summary>
        /// Name of the clicked object, written by a listener and matched against the case labels by
        /// the handler it leads to.
        /// </summary>
        string ButtonName;
		UIPanel GameMenuPanel;
		UIPanel AllSystem;
		UIPanel AllQuest;
		UIPanel AllItmProp;
		UIPanel AllPetProp;
		UIPanel AllSkillProp;
		UIPanel AllHeroProp;
        UIPanel ShopPanel;
        
		GameObject GameMusicPanel;
		GameObject GameUsePotionPanel;
		GameObject GameHelpPanel;
		UIRadioBtn SystemBut;
		UIRadioBtn TaskBut;
		UIRadioBtn ItmBut;
		UIRadioBtn PetAtrbBut;
		UIRadioBtn SkillBut;
		UIRadioBtn HeroAtrbBut;
		UIRadioBtn ShopBut;//商店按钮

        UIButton BackToGame;
        UIButton GameMenuMusic;
        UIButton RecoverSelf;
        UIButton GameMenuHelp;
        UIButton QuitMusic;
        UIButton QuitPotionUse;
        UIButton QuitHelp;
        UIButton QuitGame;
        UIButton BackToMainMenu;
        GameObject UseItm;
        UIButton UseText;
		
		GameObject UIcamera;//场景相机
		public GameObject[] WearEqu;//装备背景图片
		UIScrollList SldRect;//特技容器
		public UISlider Volume1;
		public UISlider Volume2;
		public AudioSource BgMusic;
		public GameObject NoPetItm;
		public GameObject HavePetItm;
		public UIStateToggleBtn HpPotionUse;
		public UIStateToggleBtn MpPotionUse;
		/// <summary>
		/// False until the first Update, which copies the stored volume into the slider instead of
		/// reading the slider.
		/// </summary>
		private bool VolueInit = false;
		public SpriteText HelpText;//帮助文本

        void Start()
        {
            // Every lookup below uses GameObject.Find, which only finds active objects. Each named
            // object must therefore be active in the scene when Start runs, or the GetComponent
            // call that follows it fails.
            instence = this;
            UIcamera = GameObject.Find("UICamera");
            SldRect = GameObject.Find("SldRect").GetComponent<UIScrollList>();
            // Slots 0 to 5 come from the objects WearEqu1 to WearEqu6 and line up with
            // RoleProp.WearItm[0..5] in setSysPanel.
            WearEqu = new GameObject[6];
            for (int i = 0; i < 6; i++)
            {
                WearEqu[i] = GameObject.Find("WearEqu" + (i + 1));
            }
            GameMenuPanel = GameObject.Find("GameMenuPanel").GetComponent<UIPanel>();
            AllSystem = GameObject.Find("AllSystem").GetComponent<UIPanel>();
            AllQuest = GameObject.Find("AllQuest").GetComponent<UIPanel>();
            AllItmProp = GameObject.Find("AllItmProp").GetComponent<UIPanel>();
            AllPetProp = GameObject.Find("AllPetProp").GetComponent<UIPanel>();
            AllSkillProp = GameObject.Find("AllSkillProp").GetComponent<UIPanel>();
            AllHeroProp = GameObject.Find("AllHeroProp").GetComponent<UIPanel>();
            ShopPanel = GameObject.Find("ShopPanel").GetComponent<UIPanel>();

            GameMusicPanel = GameObject.Find("GameMusicPanel");
            GameUsePotionPanel = GameObject.Find("GameUsePotionPanel");
            GameHelpPanel = GameObject.Find("GameHelpPanel");
            // The tab buttons report to Button_Listen2, which acts at once with no animation.
            SetButton(ref SystemBut, "SystemBut", Button_Listen2);
            SetButton(ref TaskBut, "TaskBut", Button_Listen2);
            SetButton(ref ItmBut, "ItmBut", Button_Listen2);
            SetButton(ref PetAtrbBut, "PetAtrbBut", Button_Listen2);
            SetButton(ref SkillBut, "SkillBut", Button_Listen2);
            SetButton(ref HeroAtrbBut, "HeroAtrbBut", Button_Listen2);
            SetButton(ref ShopBut, "ShopBut", Button_Listen2); 
            HelpText = GameObject.Find("HelpText").GetComponent<SpriteText>();
            HelpText.Text = RoleProp.HelpStr;

            UseItm = Resources.Load("Add/ItmUse", typeof(GameObject)) as GameObject;
            // Plain buttons report to Button_Listen1, whose action runs only after the press
            // animation ends.
            SetButton(ref BackToGame, "BackToGame", Button_Listen1);
            SetButton(ref QuitMusic, "QuitMusic", Button_Listen1);
            SetButton(ref QuitPotionUse, "QuitPotionUse", Button_Listen1);
            SetButton(ref QuitHelp, "QuitHelp", Button_Listen1);
            SetButton(ref GameMenuMusic, "GameMenuMusic", Button_Listen1);
            SetButton(ref RecoverSelf, "RecoverSelf", Button_Listen1);
            SetButton(ref GameMenuHelp, "GameMenuHelp", Button_Listen1);
            SetButton(ref QuitGame, "QuitGame", Button_Listen1);
            SetButton(ref BackToMainMenu, "BackToMainMenu", Button_Listen1);
            HpPotionUse = GameObject.Find("HpPotionUse").GetComponent<UIStateToggleBtn>();
            MpPotionUse = GameObject.Find("MpPotionUse").GetComponent<UIStateToggleBtn>();
            // Toggle state 1 means on and 0 means off, mirroring the stored potion flags.
            // MenuSta_OPRToggleBtn reads the same mapping back.
            if (RoleProp.UseHpPotion)
            {
                HpPotionUse.SetState(1);
            }
            else
            {
                HpPotionUse.SetState(0);
            }
            if (RoleProp.UseMpPotion)
            {
                MpPotionUse.SetState(1);
            }
            else
            {
                MpPotionUse.SetState(0);
            }
            // The change delegates are attached only after the initial states are set.
            HpPotionUse.SetValueChangedDelegate(Button_Listen3);
            MpPotionUse.SetValueChangedDelegate(Button_Listen3);
            Volume1 = GameObject.Find("Music").GetComponent<UISlider>();
            Volume2 = GameObject.Find("Sound").GetComponent<UISlider>();
            BgMusic = GameObject.Find("BgMusic").GetComponent<AudioSource>();
            NoPetItm = GameObject.Find("NoPetItm");
            HavePetItm = GameObject.Find("HavePetItm");

            // Index i pairs ShopItmName i, ShopItmDes i and BuyItmBut i. Each buy button's
            // trailing digit later selects the billing id in MenuSta_OPR.
            for (int i = 0; i < 5; i++)
            {
                ShopItmName[i] = GameObject.Find("ShopItmName" + i).GetComponent<SpriteText>();
                ShopItmDes[i] = GameObject.Find("ShopItmDes" + i).GetComponent<SpriteText>();
                SetButton(ref BuyItmBut[i], "BuyItmBut" + i, Button_Listen1);
                // Slot 0 is the bag expansion. It is hidden once the bag already holds 54 slots,
                // the size that purchase sets.
                if (RoleProp.HaveBagNum == 54 && i == 0)
                {
                    BuyItmBut[i].gameObject.SetActive(false);
                }
            }
            // The order of these five entries must match the billing ids that MenuSta_OPR derives,
            // "003" to "007".
            ShopItmName[0].Text = "扩展背包1元";
            ShopItmName[1].Text = "增效药剂包4元";
            ShopItmName[2].Text = "幸运药剂包6元";
            ShopItmName[3].Text = "急救药水包8元";
            ShopItmName[4].Text = "超值礼品包20元";

            ShopItmDes[0].Text = "购买后扩展18格背包位置.";
            ShopItmDes[1].Text = "购买后获得暴击药剂(大)x2、防御药剂(大)x2、符能药剂(大)x2、巨能药剂(大)x2、闪避药剂(大)x2.";
            ShopItmDes[2].Text = "购买后获得经验药剂(大)x2、幸运药剂(大)x2、洗点药剂(大)x1.";
            ShopItmDes[3].Text = "购买后获得生命药剂(超大)x20、魔力药剂(超大)x20.";
            ShopItmDes[4].Text = "购买后获得铁矿x20、铜矿x15、银矿x15、金矿x10、强化石x5、元素石x5.";

        }
		
	/// <summary>
	/// Created at field initialisation, because Start writes into these arrays and never allocates
	/// them.
	/// </summary>
	public UIButton[] BuyItmBut = new UIButton[5];
	public SpriteText[] ShopItmName = new SpriteText[5];
	public SpriteText[] ShopItmDes = new SpriteText[5];
	/// <summary>
	/// On the first frame the stored RoleProp.BgMusic is pushed into the slider and the
	/// AudioSource. On every later frame a moved slider is written back to both RoleProp.BgMusic
	/// and the AudioSource.
	/// </summary>
	void Update ()
	{
		if(VolueInit)
		{		
			if(Volume1.Value != RoleProp.BgMusic)
			{
				RoleProp.BgMusic = Volume1.Value;
				BgMusic.volume = Volume1.Value;
			}
		}
		else
		{
			// Without this first pass, the slider's scene default would overwrite the saved volume
			// on the first frame.
			if(Volume1.Value != RoleProp.BgMusic)
			{
				Volume1.Value = RoleProp.BgMusic;
				BgMusic.volume = Volume1.Value;
			}
			VolueInit = true;
		}
	}
	
	//*******************绑定按钮事件****************************
    private void SetButton(ref UIButton Button, string ObjName, EZValueChangedDelegate del)
    {
        // Looks up the named object, keeps its UIButton in the caller's field through ref, and
        // attaches the click handler.
        Button = GameObject.Find(ObjName).GetComponent<UIButton>();
        Button.SetValueChangedDelegate(del);
    }
    
	
    /// <summary>
    /// Same lookup and binding as above, for radio-style tab buttons.
    /// </summary>
    private void SetButton(ref UIRadioBtn Button, string ObjName, EZValueChangedDelegate del)
    {
        Button = GameObject.Find(ObjName).GetComponent<UIRadioBtn>();
        Button.SetValueChangedDelegate(del);
    }
	
    /// <summary>
    /// Takes the lock, remembers the name, then scales the button by 0.9 for 0.2 seconds.
    /// MenuSta_OPR is passed as the completion callback, so the lock stays held until the animation
    /// finishes.
    /// </summary>
    void Button_Listen1(IUIObject obj)
    {
        if (!ButtonLock)
        {
            ButtonLock = true;
            ButtonName = obj.name;
            AnimateScale.Do(obj.gameObject, EZAnimation.ANIM_MODE.By, new Vector3(0.9f, 0.9f, 1f), new Vector3(1f, 1f, 1f), EZAnimation.backInOut, 0.2f, 0, null, MenuSta_OPR);
        }
    }
    /// <summary>
    /// Tab clicks skip the animation and run the radio handler straight away, which releases the
    /// lock again.
    /// </summary>
    void Button_Listen2(IUIObject obj)
    {
        if (!ButtonLock)
        {
            ButtonLock = true;
            ButtonName = obj.name;
            MenuSta_OPRRadio();
        }
    }
	/// <summary>
	/// Toggle clicks likewise run their handler straight away.
	/// </summary>
	void Button_Listen3(IUIObject obj)
    {
        if (!ButtonLock)
        {
            ButtonLock = true;
            ButtonName = obj.name;
            MenuSta_OPRToggleBtn();
        }
    }
	
	
    private void MenuSta_OPR(EZAnimation anmt)
    {
        // Released before the action runs, so a handler that opens another panel does not leave
        // the menu locked.
        ButtonLock = false;
		// "BuyItmBut" is nine characters long, so the length check ensures a digit follows before
		// the suffix is parsed.
		if(ButtonName.Length>9 && ButtonName.Substring(0,9) == "BuyItmBut")
		{
			int num = int.Parse(ButtonName.Substring(9));
			// The slot number is offset by 3 and prefixed with "00". For example, BuyItmBut0 gives
			// "003" and BuyItmBut4 gives "007", which are the ids that ShopBuyItm.messgae and
			// GameBuyItmById handle. The reply goes to the method "messgae" on "MainScriptObj".
			CmBillingAndroid.Instance.DoBilling(true, true, "00"+(num+3), string.Empty
            , "MainScriptObj", "messgae"); //--单笔计费
		}
        switch (ButtonName)
        {
            case "BackToGame":
                GameMenuPanel.Dismiss();
                // Restores normal game speed and clears GameUI.InMenu when the menu closes.
                Time.timeScale = 1f;
				GameUI.InMenu = false;
                break;
            case "QuitMusic":
                GameMusicPanel.gameObject.SetActive(false);
                break;
            case "QuitPotionUse":
                 GameUsePotionPanel.gameObject.SetActive(false);
                 break;
            case "GameMenuMusic":
                 GameMusicPanel.gameObject.SetActive(true);
                 break;
            case "RecoverSelf":
                GameUsePotionPanel.gameObject.SetActive(true);
                break;
            case "QuitHelp":
                 GameHelpPanel.gameObject.SetActive(false);
                 break;   
            case "GameMenuHelp":
                 GameHelpPanel.gameObject.SetActive(true);
                 break;
			case "QuitGame":
				CmBillingAndroid.Instance.ExitWithUI();
                 break;    
            case "BackToMainMenu":
                // RoleProp.SetProp is called with the current save index before the main menu
                // level replaces this scene.
                RoleProp.instence.SetProp(RoleProp.SaveIdx);
                Application.LoadLevel("MainMenu");
                break;     
        }
    }
	/// <summary>
	/// A tab change can arrive for a button that has become deselected. Each case therefore acts
	/// only when its own button's Value is true.
	/// </summary>
	private void MenuSta_OPRRadio()
    {
        ButtonLock = false;
        switch (ButtonName)
        {
            case "SystemBut":
                if (SystemBut.Value)
                {
                    setSysPanel((int)GameMenuStaList.GameMenu_System);
                    GameMusicPanel.gameObject.SetActive(false);
                }
                break;
            case "TaskBut":
                if (TaskBut.Value)
                {
                    setSysPanel((int)GameMenuStaList.GameMenu_Task);
					TaskLogic.instence.initTaskProp();
                }
                break;
            case "ItmBut":
                if (ItmBut.Value)
                {
					setSysPanel((int)GameMenuStaList.GameMenu_Itm);
                    // Resets the item page to the first item-type filter and clears the detail
                    // text before the slots are rebuilt.
                    AllBagInit.instence.itmTypeCho = 0;
                    AllBagInit.instence.ItmType1.Value = true;
                    AllBagInit.instence.ItmType2.Value = false;
                    AllBagInit.instence.ItmType3.Value = false;
                    AllBagInit.instence.ClearText();
                    AllBagInit.instence.ItmType1But.SetActive(false);
                    AllBagInit.instence.ItmType2But.SetActive(false); 
                    // Walks only the unlocked slots, 0 to HaveBagNum - 1. A slot whose item id is
                    // 0 or more shows that item's icon; a negative id hides the slot.
                    for (int i = 0; i < RoleProp.HaveBagNum; i++)
                    {
                        AllBagInit.instence.AllItmBox[i].Value = false;//物品信息面板
                        if (RoleProp.strc_itminfo1[i].int_itmid >= 0)
                        {
                            AllBagInit.instence.AllItmBox[i].gameObject.SetActive(true);
                            // The config entry for the item id supplies ImgId, which indexes the
                            // preloaded item textures.
                            int mImgId = ConfObj.CreateById<EquipObj>(RoleProp.strc_itminfo1[i].int_itmid).ImgId;
                            AllBagInit.instence.MyItmIcon[i].renderer.material.mainTexture = ItmProp.Txtu_ItmsTex[mImgId];
                        }
						else{ AllBagInit.instence.AllItmBox[i].gameObject.SetActive(false); }
                    }
                }
                break;
            case "PetAtrbBut":
                if (PetAtrbBut.Value)
                {
                    setSysPanel((int)GameMenuStaList.GameMenu_PatProp);
                }
                break;
            case "SkillBut":
                if (SkillBut.Value)
                {
                    setSysPanel((int)GameMenuStaList.GameMenu_Skill);
                }
                break;
            case "HeroAtrbBut":
                if (HeroAtrbBut.Value)
                {
                    setSysPanel((int)GameMenuStaList.GameMenu_RoleProp);
					RoleProp.instence.SpriteTextJudge();
                }
                break;
            case "ShopBut":
                if (ShopBut.Value)
                {
                    // The shop page uses 6, which lies outside GameMenuStaList.
                    setSysPanel(6);
					RoleProp.instence.SpriteTextJudge();
                }
                break;    
        }
    }
	/// <summary>
	/// Copies the clicked toggle's state into RoleProp: 0 clears the flag and 1 sets it. Any other
	/// state leaves the flag unchanged.
	/// </summary>
	private void MenuSta_OPRToggleBtn()
    {
        ButtonLock = false;
        switch (ButtonName)
        {
            case "HpPotionUse":
				if(HpPotionUse.StateNum == 0)
				{
					RoleProp.UseHpPotion = false;
				}
				else if(HpPotionUse.StateNum == 1)
				{
					RoleProp.UseHpPotion = true;
				}
                break;
			case "MpPotionUse":
				if(MpPotionUse.StateNum == 0)
				{
					RoleProp.UseMpPotion = false;
				}
				else if(MpPotionUse.StateNum == 1)
				{
					RoleProp.UseMpPotion = true;
				}
                break;
		}
	}
	
	private void setSysPanel(int NowActNum)
    {
        // All seven pages are hidden first, so exactly one page is visible afterwards for 0 to 6,
        // and none for any other value.
        AllSystem.gameObject.SetActive(false);
        AllQuest.gameObject.SetActive(false);
        AllItmProp.gameObject.SetActive(false);
        AllPetProp.gameObject.SetActive(false);
        AllSkillProp.gameObject.SetActive(false);
        AllHeroProp.gameObject.SetActive(false);
        ShopPanel.gameObject.SetActive(false);
        if (NowActNum == (int)GameMenuStaList.GameMenu_System)
        { 
            AllSystem.gameObject.SetActive(true);
        }
        
        if (NowActNum == (int)GameMenuStaList.GameMenu_Task)
        {
            AllQuest.gameObject.SetActive(true);
        }
        
        if (NowActNum == (int)GameMenuStaList.GameMenu_Itm)
        {
            AllItmProp.gameObject.SetActive(true);
        }
        if (NowActNum == (int)GameMenuStaList.GameMenu_PatProp)
        {
            AllPetProp.gameObject.SetActive(true);
			// Shows either the pet details or the no-pet view. When the pet is alive, the relive
			// button is also hidden.
			if(MyPet.HavePet)
			{
				HavePetItm.SetActive(true);
				NoPetItm.SetActive(false);
				if(MyPet.PetIsLive)
				{
					MyPet.instence.RelivePat.gameObject.SetActive(false);
				}
			}
			else
			{
				HavePetItm.SetActive(false);
				NoPetItm.SetActive(true);
			}
        }
        if (NowActNum == (int)GameMenuStaList.GameMenu_Skill)
        {
            AllSkillProp.gameObject.SetActive(true);
        }
        if (NowActNum == (int)GameMenuStaList.GameMenu_RoleProp)
        {
            AllHeroProp.gameObject.SetActive(true);
			// Refreshes the six equipment slots from the worn items. A negative id clears the
			// slot's sprite.
			for(int i = 0; i < 6; i++)
			{
				int ItmId = RoleProp.WearItm[i].int_itmid;
				if(ItmId >= 0)
				{
					int imgId = ConfObj.CreateById<EquipObj>(ItmId).ImgId;
					// The sprite file name is one more than ImgId, so ImgId 0 loads the file named
					// "1".
					var img = Resources.Load("8_道具图标/" + (imgId + 1), typeof(Sprite)) as Sprite;
					WearEqu[i].GetComponent<SpriteRenderer>().sprite = img;
				}
				else
				{
					WearEqu[i].GetComponent<SpriteRenderer>().sprite = null;
				}
				
			}
        }
        if (NowActNum == 6)
        {
            ShopPanel.gameObject.SetActive(true);
        }
    }
	
}
