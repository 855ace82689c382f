/*
 * Runs the in-game HUD. Start looks up scene objects by name, hooks buttons to two listeners and
 * makes WhiteRect opaque. FixedUpdate copies RoleProp.GoldNum into three texts and runs a
 * white-overlay fade that also sets Controler.OperateLock. Update raycasts the pointer to show an
 * equipment tooltip over the Bag slots. A button press sets ButtonLock and ButtonName and plays a
 * short scale animation, and MenuSta_OPR acts on that name when the animation completes: it opens
 * the paused menu, handles the death screen, or spends and refunds attribute points in RoleProp.
 * GetItmText makes an object float upward and then destroys it.
 */
using UnityEngine;
using MyNamespace;



public class GameUI : MonoBehaviour
{
	private UIRadioBtn SystemBut;
	private UIPanel GameMenuPanel;
	private UIPanel AllSystem;
	private UIPanel AllQuest;
	private UIPanel AllItmProp;
	private UIPanel AllPetProp;
	private UIPanel AllSkillProp;
	private UIPanel AllHeroProp;
	private UIPanel ShopPanel;
	public UIButton MenuBut;
	public UIButton[] Add;
	public UIButton[] Minus;
	private GameObject GameMusicPanel;
	private GameObject GameUsePotionPanel;
	private GameObject GameHelpPanel;

	/// <summary>
	/// Set in Start, so it is null until this component's Start has run.
	/// </summary>
	public static GameUI instence{get;private set;}
	/// <summary>
	/// Static, so it is shared across scenes. Start resets it to false, and opening the menu in
	/// MenuSta_OPR sets it to true. While it is true, presses of MenuBut are ignored.
	/// </summary>
	public static bool InMenu=false;
	/// <summary>
	/// ButtonLock is set by ButtonUse/ButtonUse2 and cleared in MenuSta_OPR. ButtonName holds the
	/// name of the pressed button until that callback reads it.
	/// </summary>
	private bool ButtonLock;
	private string  ButtonName;
	private SpriteRenderer  WhiteRect;
	public int[ ] tempPropNum=new int[12];
	public bool changeNow=true;
	public bool changeNext=false;
	/// <summary>
	/// Step counter shared by both fades in FixedUpdate; it goes back to 0 when either fade ends.
	/// </summary>
	private int changeTime=0;
	void Start()
	{
		instence=this;
		
		GameMenuPanel=GameObject.Find("GameMenuPanel").GetComponent<UIPanel>();
		AllSystem=GameObject.Find("AllSystem").GetComponent<UIPanel>();
		AllQuest=GameObject.Find("AllQuest").GetComponent<UIPanel>();
		AllItmProp=GameObject.Find("AllItmProp").GetComponent<UIPanel>();
		AllPetProp=GameObject.Find("AllPetProp").GetComponent<UIPanel>();
		AllSkillProp=GameObject.Find("AllSkillProp").GetComponent<UIPanel>();
		AllHeroProp=GameObject.Find("AllHeroProp").GetComponent<UIPanel>();
		ShopPanel=GameObject.Find("ShopPanel").GetComponent<UIPanel>();
		
		
		WhiteRect=GameObject.Find("WhiteRect").GetComponent<SpriteRenderer>();
		
		// Fully opaque white, so the fade-out in FixedUpdate starts from a covered screen.
		WhiteRect.color=new Color(1,1,1,1);
		
		SystemBut=GameObject.Find("SystemBut").GetComponent<UIRadioBtn>();
		

		GameMusicPanel=GameObject.Find("GameMusicPanel");
		
		GameUsePotionPanel=GameObject.Find("GameUsePotionPanel");
		
		GameHelpPanel=GameObject.Find("GameHelpPanel");
		
		GoldNumText1=GameObject.Find("GoldNumText1").GetComponent<SpriteText>();
		GoldNumText2=GameObject.Find("GoldNumText2").GetComponent<SpriteText>();
		GoldNumText3=GameObject.Find("GoldNumText3").GetComponent<SpriteText>();
		
		SetButton(ref MenuBut, "MenuBut", new EZValueChangedDelegate(Button_Listen));

	
		InMenu=false;

		// The fade-out runs only when task 16's state is not 2. With state 2, WhiteRect keeps the
		// opaque colour set above.
		if(RoleProp.PlayerTask[16].TaskState==2)
		   changeNow=false;
		else
		   changeNow=true;

		changeNext=false;
		changeTime=0;

		// These arrays replace any assigned in the Inspector. Slot i is bound to the object named
		// add(i+1) or minus(i+1), for example Add[0] to "add1", which matches the case labels in
		// AddSomeProp.
		Add=new UIButton[12];
		Minus=new UIButton[12];
		for(int i=0;i<12;i++)
		{
			SetButton(ref Add[i], "add"+(i+1), new EZValueChangedDelegate(Button_Listen));
			SetButton(ref Minus[i], "minus"+(i+1), new EZValueChangedDelegate(Button_Listen));
		}

		RoleDeadRect=GameObject.Find("RoleDeadRect");
		SetButton(ref RoleDeadRelive, "RoleDeadRelive", new EZValueChangedDelegate(Button_Listen));
		SetButton(ref RoleDeadBack, "RoleDeadBack", new EZValueChangedDelegate(Button_Listen));
		// Hidden only after its buttons are found, because GameObject.Find does not return
		// inactive objects.
		RoleDeadRect.SetActive(false);

		RoleDeadMB=GameObject.Find("RoleDeadMB");

		for(int i=0;i<6;i++)
		{
			// Bag is allocated in its field initializer; these slots go to Button_Listen2, not
			// Button_Listen.
			SetButton(ref Bag[i], "Bag"+(i+1), new EZValueChangedDelegate(Button_Listen2));
		}

		RoleEquUse=GameObject.Find("RoleEquUse");
		EquNameText=GameObject.Find("EquNameText").GetComponent<SpriteText>();
		EquPropText=GameObject.Find("EquPropText").GetComponent<SpriteText>();
		// As with RoleDeadRect, the tooltip texts must be found before the panel is deactivated.
		RoleEquUse.SetActive(false);

		UIcamera=GameObject.Find("UICamera");

	}

	/// <summary>
	/// Recolours the 12 add and 12 minus buttons from RoleProp counters. White marks an allowed
	/// step and black a refused one, using the same tests that AddSomeProp applies.
	/// </summary>
	public void upDateAddButton()
	{

		// With no points left, every add button is black. Otherwise all start white, and the
		// per-stat caps below can blacken individual buttons.
		if(RoleProp.PropCanAddNum<=0)
		{
			for(int i=0;i<12;i++)
			{
				Add[i].SetColor(Color.black);
			}

		}else
		{
			for(int i=0;i<12;i++)
			{
				Add[i].SetColor(Color.white);
			}	

		}

		// The per-stat cap is (RoleLVNum-1)*3. For example, at level 5 the cap is 12, so add1
		// turns black once AddpowerNum reaches 12. At level 1 the cap is 0, so every add button is
		// black.
		if(RoleProp.AddpowerNum>=(RoleProp.RoleLVNum-1)*3)
		{
			Add[0].SetColor(Color.black);
		}
		if(RoleProp.AddagilityNum>=(RoleProp.RoleLVNum-1)*3)
		{
			Add[1].SetColor(Color.black);
		}
		if(RoleProp.Addatt_physicalNum>=(RoleProp.RoleLVNum-1)*3)
		{
			Add[2].SetColor(Color.black);
		}
		if(RoleProp.Adddef_physicalNum>=(RoleProp.RoleLVNum-1)*3)
		{
			Add[3].SetColor(Color.black);
		}
		if(RoleProp.AddhitNum>=(RoleProp.RoleLVNum-1)*3)
		{
			Add[4].SetColor(Color.black);
		}
		if(RoleProp.AddcritNum>=(RoleProp.RoleLVNum-1)*3)
		{
			Add[5].SetColor(Color.black);
		}
		if(RoleProp.AddwitNum>=(RoleProp.RoleLVNum-1)*3)
		{
			Add[6].SetColor(Color.black);
		}
		if(RoleProp.AddtoughnessNum>=(RoleProp.RoleLVNum-1)*3)
		{
			Add[7].SetColor(Color.black);
		}
		if(RoleProp.Addatt_magicNum>=(RoleProp.RoleLVNum-1)*3)
		{
			Add[8].SetColor(Color.black);
		}
		if(RoleProp.Adddef_magicNum>=(RoleProp.RoleLVNum-1)*3)
		{
			Add[9].SetColor(Color.black);
		}
		if(RoleProp.AddpreciseNum>=(RoleProp.RoleLVNum-1)*3)
		{
			Add[10].SetColor(Color.black);
		}
		if(RoleProp.AdddodgeNum>=(RoleProp.RoleLVNum-1)*3)
		{
			Add[11].SetColor(Color.black);
		}

		// A minus button is white only while its Temp counter is above 0, that is, while points
		// that can be taken back have been added to that stat.
		if(RoleProp.TempAddpowerNum>0)
		{
			Minus[0].SetColor(Color.white);
		}else
			Minus[0].SetColor(Color.black);
		if(RoleProp.TempAddagilityNum>0)
		{
			Minus[1].SetColor(Color.white);
		}else
			Minus[1].SetColor(Color.black);
		if(RoleProp.TempAddatt_physicalNum>0)
		{
			Minus[2].SetColor(Color.white);
		}else
			Minus[2].SetColor(Color.black);
		if(RoleProp.TempAdddef_physicalNum>0)
		{
			Minus[3].SetColor(Color.white);
		}else
			Minus[3].SetColor(Color.black);
		if(RoleProp.TempAddhitNum>0)
		{
			Minus[4].SetColor(Color.white);
		}else
			Minus[4].SetColor(Color.black);
		if(RoleProp.TempAddcritNum>0)
		{
			Minus[5].SetColor(Color.white);
		}else
			Minus[5].SetColor(Color.black);
		if(RoleProp.TempAddwitNum>0)
		{
			Minus[6].SetColor(Color.white);
		}else
			Minus[6].SetColor(Color.black);
		if(RoleProp.TempAddtoughnessNum>0)
		{
			Minus[7].SetColor(Color.white);
		}else
			Minus[7].SetColor(Color.black);
		if(RoleProp.TempAddatt_magicNum>0)
		{
			Minus[8].SetColor(Color.white);
		}else
			Minus[8].SetColor(Color.black);
		if(RoleProp.TempAdddef_magicNum>0)
		{
			Minus[9].SetColor(Color.white);
		}else
			Minus[9].SetColor(Color.black);
		if(RoleProp.TempAddpreciseNum>0)
		{
			Minus[10].SetColor(Color.white);
		}else
			Minus[10].SetColor(Color.black);
		if(RoleProp.TempAdddodgeNum>0)
		{
			Minus[11].SetColor(Color.white);
		}else
			Minus[11].SetColor(Color.black);	
	}
	/// <summary>
	/// Runs per fixed step. Each gold text is rewritten only when its parsed value differs from
	/// GoldNum, so unchanged frames cost no text update.
	/// </summary>
	void FixedUpdate()
	{
		// int.Parse throws if a text is empty or not an integer, so each gold text must already
		// hold a number before the first fixed step.
		if(RoleProp.GoldNum!=int.Parse(GoldNumText1.Text))
		{
			GoldNumText1.Text=""+RoleProp.GoldNum;
		}
		
		if(RoleProp.GoldNum!=int.Parse(GoldNumText2.Text))
		{
			GoldNumText2.Text=""+RoleProp.GoldNum;
		}
		
		if(RoleProp.GoldNum!=int.Parse(GoldNumText3.Text))
		{
			GoldNumText3.Text=""+RoleProp.GoldNum;
		}
		
		// Fade-out: alpha drops 0.02 per step, for example to 0.5 at step 25 and 0 at step 50. The
		// fade stops at step 51 and releases OperateLock.
		if(changeNow)
		{
			changeTime++;
			WhiteRect.color=new Color(1,1,1,1-changeTime*0.02f);
			if(changeTime>50)
			{
				changeNow=false;
				changeTime=0;
				Controler.OperateLock=false;
			}
		}else if(changeNext)
		{
			changeTime++;
			WhiteRect.color=new Color(1,1,1,changeTime*0.02f);
			if(changeTime>50)
			{
				changeNext=false;
				changeTime=0;
				Controler.OperateLock=true;
			}
		}

	}
	
	private GameObject UIcamera;
	/// <summary>
	/// Shows RoleEquUse while the pointer rests on a filled Bag slot and hides it otherwise.
	/// </summary>
	void Update()
	{
		RaycastHit hit;
		Ray ray=UIcamera.camera.ScreenPointToRay(Input.mousePosition);



		// Hits only colliders on the NewUI layer within 100 units of the UI camera.
		bool IsCollider2 = Physics.Raycast(ray,out hit,100,1<<LayerMask.NameToLayer("NewUI"));
		bool IsEquShow=false;
		// Names must be longer than "Bag" and start with it; any other hit leaves IsEquShow false.
		if(IsCollider2&&hit.transform.name.Length>3&&hit.transform.name.Substring(0,3)=="Bag")
		{
			// The text after "Bag" is a 1-based slot number. For example, "Bag3" gives index 2
			// into RoleProp.WearItm.
			int GetBagNum=int.Parse(hit.transform.name.Substring(3))-1;
			int itmId=RoleProp.WearItm[GetBagNum].int_itmid;
			// A negative item id counts as an empty slot, so no tooltip is shown.
			if(itmId>=0)
			{
				IsEquShow=true;
				
				// Name, colour and description are filled only when the panel is switched on or
				// the pointer reaches another item, not on every frame it stays visible.
				if(!RoleEquUse.active||EquNameText.Text!=ConfObj.CreateById<EquipObj>(itmId).name)
				{
					RoleEquUse.SetActive(true);
					EquNameText.Text=ConfObj.CreateById<EquipObj>(RoleProp.WearItm[GetBagNum].int_itmid).name;

					setNameColor(ref EquNameText,RoleProp.WearItm[GetBagNum].int_itmid);

					EquPropText.Text=ConfObj.CreateById<EquipObj>(itmId   ).describe1+"\n"+
						ConfObj.CreateById<EquipObj>(itmId).describe2;
				}
					

			}



		}

		// Hides the tooltip when the ray misses, hits a non-Bag object, or lands on an empty slot.
		if(!IsEquShow)
		{
			if(RoleEquUse.active)
				RoleEquUse.SetActive(false);
		}
	}

	/// <summary>
	/// Colours an item name by its EquipObj.quality: 0 is half-transparent white, 1 white, 2 green,
	/// 3 blue, 4 magenta and 5 yellow. Any other value leaves the previous colour in place.
	/// </summary>
	private void setNameColor(ref SpriteText NameText,int ItmId)
	{
		int QuaLevel=ConfObj.CreateById<EquipObj>(ItmId).quality;
		if(QuaLevel==0){
			Color itemColor=new Color(1,1,1,0.5f);
			NameText.SetColor(itemColor);
		}else if(QuaLevel==1){
			NameText.SetColor(Color.white);
		}else if(QuaLevel==2){
			NameText.SetColor(Color.green);
		}else if(QuaLevel==3){
			NameText.SetColor(Color.blue);
		}else if(QuaLevel==4){
			NameText.SetColor(Color.magenta);
		}else if(QuaLevel==5){
			NameText.SetColor(Color.yellow);
		}
	}

	/// <summary>
	/// Passed by ref so that the result is stored straight into the caller's field or array slot. A
	/// missing object or component throws a NullReferenceException here.
	/// </summary>
	private void SetButton(ref UIButton Button, string ObjName, EZValueChangedDelegate del)
	{
		Button=GameObject.Find(ObjName).GetComponent<UIButton>();
		Button.SetValueChangedDelegate(del);
	}

	/// <summary>
	/// The menu-open guard applies only to MenuBut; other buttons still go through while InMenu or
	/// OperateLock is set.
	/// </summary>
	void Button_Listen(IUIObject obj)
	{
		if((InMenu||Controler.OperateLock)&&obj.name=="MenuBut")
			return;
		// ButtonLock stays set until the press animation finishes, so a second press cannot start
		// another action, or change the name it acts on, in the meantime.
		if(!ButtonLock)
		{
			ButtonName=obj.name;
			ButtonUse(obj.gameObject);//UIButton对象
		}
	}
	/// <summary>
	/// Same gating as Button_Listen, but it starts ButtonUse2's animation instead.
	/// </summary>
	void Button_Listen2(IUIObject obj)
	{
		if((InMenu||Controler.OperateLock)&&obj.name=="MenuBut")
			return;
		if(!ButtonLock)
		{
			ButtonName=obj.name;
			ButtonUse2(obj.gameObject);//UIButton对象
		}
	}
	/// <summary>
	/// The action itself is deferred. MenuSta_OPR runs when this 0.2-second animation completes.
	/// </summary>
	private void ButtonUse(GameObject ButObj)
	{
		ButtonLock=true;
		AnimateScale.Do(ButObj,   EZAnimation.ANIM_MODE.By,new Vector3(0.9f,0.9f,1),new Vector3(1.0f,1.0f,1.0f),new EZAnimation.Interpolator( EZAnimation.backInOut ), 0.2f,0,null, new EZAnimation.CompletionDelegate( MenuSta_OPR ) );

	}

	/// <summary>
	/// Differs from ButtonUse only in its first scale vector (1,1,1 instead of 0.9,0.9,1); it uses
	/// the same 0.2-second length and callback.
	/// </summary>
	private void ButtonUse2(GameObject ButObj)
	{
		ButtonLock=true;
		AnimateScale.Do(ButObj,   EZAnimation.ANIM_MODE.By,new Vector3(1.0f,1.0f,1.0f),new Vector3(1.0f,1.0f,1.0f),new EZAnimation.Interpolator( EZAnimation.backInOut ), 0.2f,0,null, new EZAnimation.CompletionDelegate( MenuSta_OPR ) );
		
	}
	/// <summary>
	/// Clears the lock first, then dispatches on the name saved at press time.
	/// </summary>
	private void MenuSta_OPR(EZAnimation anmt)
	{
		ButtonLock=false;
		if(ButtonName=="MenuBut")
		{
			MenuLoggic.InGameMenuSta=(int)MenuLoggic.GameMenuStaList.GameMenu_System;
			setSysPanel();
			SystemBut.SetState(0);
			InMenu=true;
			// A timeScale of 0 pauses time-scaled updates, including FixedUpdate, so the gold
			// texts and fades also stop while the menu is open.
			Time.timeScale=0;
			GameMenuPanel.BringIn();
			GameMusicPanel.SetActive(false);
			GameHelpPanel.SetActive(false);
			GameUsePotionPanel.SetActive(false);
			// initTempAddProp runs before upDateAddButton, so the button colours are computed from
			// the counters it has just prepared. The pet does the same on its own instance.
			RoleProp.instence.initTempAddProp();
			upDateAddButton();
			
			MyPet.instence.initTempAddProp();
			MyPet.instence.upDateAddButton();
		}else if(ButtonName=="RoleDeadRelive")
		{
			// This branch only starts a billing request; the revival itself is done by
			// ReliveRoleLogic.
			CmBillingAndroid.Instance.DoBilling(true, true, "002", "", "MainScriptObj", "messgae");
		}else if(ButtonName=="RoleDeadBack")
		{
			// When the current scene is already Stage_0, this press does nothing.
			if(Application.loadedLevelName!="Stage_0")
				StageChange.instence.StarteChange(true,0);
		}else 
		{
			// Every other name ends up here, including Bag1 to Bag6, which match no case in
			// AddSomeProp and so do nothing.
			AddSomeProp();
		}
		
	}

	/// <summary>
	/// Restores the player after death: full HP and MP, full bars, the HeroStay action, the death
	/// screen hidden, and RoleDeadMB emptied.
	/// </summary>
	public void ReliveRoleLogic()
	{
		RoleProp.roleLive=true;
		// Turning AllRole off and back on makes its components go through OnDisable/OnEnable.
		RoleProp.AllRole.SetActive(false);
		RoleDeadRect.SetActive(false);
		RoleProp.AllRole.SetActive(true);
		RoleProp.RoleNowHpNum=RoleProp.RoleAllHpNum;
		RoleProp.RoleNowMpNum=RoleProp.RoleAllMpNum;
		RoleControl.instence.changeAction((int)RoleControl.HeroState.HeroStay);
		RoleProp.instence.HPPropRect.Value=1.0f;
		RoleProp.instence.MPPropRect.Value=1.0f;
		RoleProp.instence.hpBar.Value=1;
		RoleProp.instence.mpBar.Value=1;

		if(RoleDeadMB.transform.childCount>0)
		{
			// Destroy is deferred to the end of the frame, so deleting children while iterating
			// over the transform does not skip any.
			foreach(Transform child in RoleDeadMB.transform)
			{
				Destroy(child.gameObject);
			}
		}
	}

	/// <summary>
	/// Of the seven menu sub-panels, only AllSystem is left active.
	/// </summary>
	private void  setSysPanel()
	{
		AllSystem.gameObject.SetActive(true);
		AllQuest.gameObject.SetActive(false);
		AllItmProp.gameObject.SetActive(false);
		AllPetProp.gameObject.SetActive(false);
		AllSkillProp.gameObject.SetActive(false);
		AllHeroProp.gameObject.SetActive(false);
		ShopPanel.gameObject.SetActive(false);
	}


	/// <summary>
	/// Handles add1 to add12 and minus1 to minus12, the same order of stats that upDateAddButton
	/// uses. Each successful step updates three counters, then calls ChangeProp and refreshes the
	/// button colours; a refused step changes nothing.
	/// </summary>
	private void AddSomeProp()
	{
		switch (ButtonName)
		{
		case "add1":
			// An add needs a free point and the stat to be below its cap. For example, at level 4
			// the cap is 9, so a tenth point in power is refused even when PropCanAddNum is above
			// 0.
			if(RoleProp.PropCanAddNum>0&&RoleProp.AddpowerNum<(RoleProp.RoleLVNum-1)*3)
			{
				RoleProp.AddpowerNum++;
				RoleProp.TempAddpowerNum++;
				RoleProp.PropCanAddNum--;
				
				RoleProp.instence.ChangeProp();
				upDateAddButton();
			}
			break;
		case "add2":
			if(RoleProp.PropCanAddNum>0&&RoleProp.AddagilityNum<(RoleProp.RoleLVNum-1)*3)
			{
				RoleProp.AddagilityNum++;
				RoleProp.TempAddagilityNum++;
				RoleProp.PropCanAddNum--;

				RoleProp.instence.ChangeProp();
				upDateAddButton();

			}
			break;
		case "add3":
			if(RoleProp.PropCanAddNum>0&&RoleProp.Addatt_physicalNum<(RoleProp.RoleLVNum-1)*3)
			{
			    RoleProp.Addatt_physicalNum++;
				RoleProp.TempAddatt_physicalNum++;
				RoleProp.PropCanAddNum--;

				RoleProp.instence.ChangeProp();
				upDateAddButton();
			}
			break;
		case "add4":
			if(RoleProp.PropCanAddNum>0&&RoleProp.Adddef_physicalNum<(RoleProp.RoleLVNum-1)*3)
			{
				RoleProp.Adddef_physicalNum++;
				RoleProp.TempAdddef_physicalNum++;
				RoleProp.PropCanAddNum--;

				RoleProp.instence.ChangeProp();
				upDateAddButton();

			}
			break;
		case "add5":
			if(RoleProp.PropCanAddNum>0&&RoleProp.AddhitNum<(RoleProp.RoleLVNum-1)*3)
			{
				RoleProp.AddhitNum++;
				RoleProp.TempAddhitNum++;
				RoleProp.PropCanAddNum--;
				
				RoleProp.instence.ChangeProp();
				upDateAddButton();
				
			}
			break;
		case "add6":
			if(RoleProp.PropCanAddNum>0&&RoleProp.AddcritNum<(RoleProp.RoleLVNum-1)*3)
			{
				RoleProp.AddcritNum++;
				RoleProp.TempAddcritNum++;
				RoleProp.PropCanAddNum--;

				RoleProp.instence.ChangeProp();
				upDateAddButton();
				
			}
			break;
		case "add7":
			if(RoleProp.PropCanAddNum>0&&RoleProp.AddwitNum<(RoleProp.RoleLVNum-1)*3)
			{
				RoleProp.AddwitNum++;
				RoleProp.TempAddwitNum++;
				RoleProp.PropCanAddNum--;

				RoleProp.instence.ChangeProp();
				upDateAddButton();
				
			}
			break;
		case "add8":
			if(RoleProp.PropCanAddNum>0&&RoleProp.AddtoughnessNum<(RoleProp.RoleLVNum-1)*3)
			{
				RoleProp.AddtoughnessNum++;
				RoleProp.TempAddtoughnessNum++;
				RoleProp.PropCanAddNum--;

				RoleProp.instence.ChangeProp();
				upDateAddButton();
				
			}
			break;
		case "add9":
			if(RoleProp.PropCanAddNum>0&&RoleProp.Addatt_magicNum<(RoleProp.RoleLVNum-1)*3)
			{
				RoleProp.Addatt_magicNum++;
				RoleProp.TempAddatt_magicNum++;
				RoleProp.PropCanAddNum--;

				RoleProp.instence.ChangeProp();
				upDateAddButton();
				
			}
			break;
		case "add10":
			if(RoleProp.PropCanAddNum>0&&RoleProp.Adddef_magicNum<(RoleProp.RoleLVNum-1)*3)
			{
				RoleProp.Adddef_magicNum++;
				RoleProp.TempAdddef_magicNum++;
				RoleProp.PropCanAddNum--;

				RoleProp.instence.ChangeProp();
				upDateAddButton();
				
			}
			break;
		case "add11":
			if(RoleProp.PropCanAddNum>0&&RoleProp.AddpreciseNum<(RoleProp.RoleLVNum-1)*3)
			{
				RoleProp.AddpreciseNum++;
				RoleProp.TempAddpreciseNum++;
				RoleProp.PropCanAddNum--;

				RoleProp.instence.ChangeProp();
				upDateAddButton();
				
			}
			break;
		case "add12":
			if(RoleProp.PropCanAddNum>0&&RoleProp.AdddodgeNum<(RoleProp.RoleLVNum-1)*3)
			{
				RoleProp.AdddodgeNum++;
				RoleProp.TempAdddodgeNum++;
				RoleProp.PropCanAddNum--;

				RoleProp.instence.ChangeProp();
				upDateAddButton();
				
			}
			break;


		// A minus is allowed only while the Temp counter is above 0, so a stat cannot drop below
		// its count from before the Temp counters were last prepared. Each minus returns one point
		// to PropCanAddNum.
		case "minus1":
			if(RoleProp.TempAddpowerNum>0)
			{
				RoleProp.AddpowerNum--;
				RoleProp.TempAddpowerNum--;
				RoleProp.PropCanAddNum++;
				
				RoleProp.instence.ChangeProp();
				upDateAddButton();
				
			}
			break;
		case "minus2":
			if(RoleProp.TempAddagilityNum>0)
			{
				RoleProp.AddagilityNum--;
				RoleProp.TempAddagilityNum--;
				RoleProp.PropCanAddNum++;
				
				RoleProp.instence.ChangeProp();
				upDateAddButton();
				
			}
			break;
		case "minus3":
			if(RoleProp.TempAddatt_physicalNum>0)
			{
				RoleProp.Addatt_physicalNum--;
				RoleProp.TempAddatt_physicalNum--;
				RoleProp.PropCanAddNum++;
				
				RoleProp.instence.ChangeProp();
				upDateAddButton();
				
			}
			break;
		case "minus4":
			if(RoleProp.TempAdddef_physicalNum>0)
			{
				RoleProp.Adddef_physicalNum--;
				RoleProp.TempAdddef_physicalNum--;
				RoleProp.PropCanAddNum++;
				
				RoleProp.instence.ChangeProp();
				upDateAddButton();
				
			}
			break;
		case "minus5":
			if(RoleProp.TempAddhitNum>0)
			{
				RoleProp.AddhitNum--;
				RoleProp.TempAddhitNum--;
				RoleProp.PropCanAddNum++;
				
				RoleProp.instence.ChangeProp();
				upDateAddButton();
				
			}
			break;
		case "minus6":
			if(RoleProp.TempAddcritNum>0)
			{
				RoleProp.AddcritNum--;
				RoleProp.TempAddcritNum--;
				RoleProp.PropCanAddNum++;
				
				RoleProp.instence.ChangeProp();
				upDateAddButton();
				
			}
			break;
		case "minus7":
			if(RoleProp.TempAddwitNum>0)
			{
				RoleProp.AddwitNum--;
				RoleProp.TempAddwitNum--;
				RoleProp.PropCanAddNum++;
				
				RoleProp.instence.ChangeProp();
				upDateAddButton();
				
			}
			break;
		case "minus8":
			if(RoleProp.TempAddtoughnessNum>0)
			{
				RoleProp.AddtoughnessNum--;
				RoleProp.TempAddtoughnessNum--;
				RoleProp.PropCanAddNum++;
				
				RoleProp.instence.ChangeProp();
				upDateAddButton();
				
			}
			break;
		case "minus9":
			if(RoleProp.TempAddatt_magicNum>0)
			{
				RoleProp.Addatt_magicNum--;
				RoleProp.TempAddatt_magicNum--;
				RoleProp.PropCanAddNum++;
				
				RoleProp.instence.ChangeProp();
				upDateAddButton();
				
			}
			break;
		case "minus10":
			if(RoleProp.TempAdddef_magicNum>0)
			{
				RoleProp.Adddef_magicNum--;
				RoleProp.TempAdddef_magicNum--;
				RoleProp.PropCanAddNum++;
				
				RoleProp.instence.ChangeProp();
				upDateAddButton();
				
			}
			break;
		case "minus11":
			if(RoleProp.TempAddpreciseNum>0)
			{
				RoleProp.AddpreciseNum--;
				RoleProp.TempAddpreciseNum--;
				RoleProp.PropCanAddNum++;
				
				RoleProp.instence.ChangeProp();
				upDateAddButton();
				
			}
			break;
		case "minus12":
			if(RoleProp.TempAdddodgeNum>0)
			{
				RoleProp.AdddodgeNum--;
				RoleProp.TempAdddodgeNum--;
				RoleProp.PropCanAddNum++;
				
				RoleProp.instence.ChangeProp();
				upDateAddButton();
				
			}
			break;



		}
	}

	#region 变量列表


	public SpriteText GoldNumText1;
	public SpriteText GoldNumText2;
	public SpriteText GoldNumText3;
	public GameObject RoleDeadRect;
	public UIButton RoleDeadRelive;
	public UIButton RoleDeadBack;
	public GameObject RoleDeadMB;
	public UIButton[] Bag=new UIButton[6];
	public GameObject RoleEquUse;
	public SpriteText EquNameText;
	public SpriteText EquPropText;

	#endregion

}

    #region 提示获得道具

    /// <summary>
    /// Places the object at local (-3000,-100) and moves it up 1 unit per fixed step. With Unity's
    /// default 0.02-second fixed step, it is destroyed after about one second.
    /// </summary>
    public class GetItmText : MonoBehaviour
    {
        private int _Time;

        void Start()
        {
            _Time = 0;
            transform.localPosition = new Vector3(-3000, -100f, 0);
        }

        void FixedUpdate()
        {
            // The counter is incremented before the check, so steps 1 to 49 each move the object
            // (49 units, ending at y = -51), and step 50 destroys it.
            _Time++;
            if (_Time < 50)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 1, transform.localPosition.z);
            }
            else
            {
                Destroy(transform.gameObject);
            }

        }
    }

    #endregion
