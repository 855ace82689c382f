/*
 * Runs an NPC shop screen: it builds a grid of the player's bag slots and a grid of the NPC's
 * goods, shows details of whichever slot is picked, and buys or sells a chosen quantity by editing
 * the RoleProp bag arrays and gold directly. Clicks reach it through two listeners that share a
 * one-click lock and the clicked object's name. Button_Listen2 acts at once through
 * MenuSta_OPRRadio, while Button_Listen1 plays a short scale animation first and then acts in
 * MenuSta_OPR. ItmTypeSelect picks which of the three bag arrays the bag grid shows and edits.
 * initSellItmBut must run before NPC goods can be picked, because it creates those boxes and wires
 * them.
 */
using UnityEngine;
using MyNamespace;   


public class SellAndBuyItm : MonoBehaviour 
{
	
	/// <summary>
	/// Set in Start, so other scripts can reach the shop only after this component has started.
	/// </summary>
	public static SellAndBuyItm instence{get;private set;}
	
	
	/// <summary>
	/// Set by either listener and cleared by the handler that acts on the click, so a second click
	/// during the 0.2 second animation is ignored.
	/// </summary>
	bool ButtonLock = false;
	/// <summary>
	/// Name of the clicked object, kept so the handler that runs later can tell which control was
	/// pressed.
	/// </summary>
	string ButtonName;
	
	public UIPanel AllSellItmPanel;
	public UIPanel NpcTalkPanel;
	public UIButton NPCSellBack;
	public UIButton NPCTalkBack;
	
	
	
	public GameObject OneBGButton;
	public GameObject OneBox;
	public GameObject OneBox2;
	public GameObject MyItmInSell;
	public GameObject SellItmList;
	/// <summary>
	/// Background tiles of the bag grid, one per slot up to RoleProp.AllBagNum, which must not
	/// exceed the 255 slots of these arrays.
	/// </summary>
	public GameObject[] BgObj = new GameObject[255];
	
	public UIScrollList MyItmScro;
	public UIScrollList SellItmScro;
	
	/// <summary>
	/// Bag slot boxes, named "box1_" plus the slot index; MenuSta_OPRRadio parses that index back
	/// out of the name.
	/// </summary>
	public UIRadioBtn[] AllItmBox = new UIRadioBtn[255];
	public SimpleSprite[] MyItmIcon = new SimpleSprite[255];
	public SpriteText[] MyItmNum = new SpriteText[255];
	
	
	/// <summary>
	/// Boxes for NPC goods, named "SellItm_" plus the index into the current NPC's row of
	/// ItmProp.AllSellItm.
	/// </summary>
	public UIRadioBtn[] AllSellItmBox = new UIRadioBtn[255];
	//NPC出售物品显示容器
	
	public SimpleSprite[] SellItmIcon = new SimpleSprite[255];
	/// <summary>
	/// Background tiles of the goods grid; they are created hidden.
	/// </summary>
	public GameObject[] SellButton = new GameObject[255];
	
	
	/// <summary>
	/// Tab buttons for the three bag categories; their object names are the cases in
	/// MenuSta_OPRRadio that set ItmTypeSelect to 0, 1 or 2.
	/// </summary>
	public UIRadioBtn MyItmInSellType1;
	public UIRadioBtn MyItmInSellType2;
	public UIRadioBtn MyItmInSellType3;
	
	//购买，出售
	public UIButton Buy;
	public UIButton Sell;
	
	//装备属性展开板
	public GameObject PropRect;
	//购买数量加减
	public UIButton BuyLeft;
	public UIButton BuyRight;
	
	
	public SpriteText NpcItmName;
	public SpriteText NpcItmDes1;
	public SpriteText NpcItmDes2;
	public SpriteText NpcItmNumText;
	public SpriteText BuyNumText;
	
	
	bool ceshi1 = false;
	
	/// <summary>
	/// 0, 1 or 2, choosing RoleProp.strc_itminfo1, strc_itminfo2 or strc_itminfo3; category 0 shows
	/// no stack counts.
	/// </summary>
	int ItmTypeSelect = 0;
	
	/// <summary>
	/// Last picked goods box and last picked bag slot; they are kept after deselection and used by
	/// later Buy, Sell and quantity clicks.
	/// </summary>
	int BuyItmChoIdx = 0;
	int MyItmChoIdx = 0;
	/// <summary>
	/// True after a goods box is picked (buy mode), false after a bag slot is picked (sell mode);
	/// BuyRight uses it to choose its limit.
	/// </summary>
	bool BuyOrSell = false;
	bool ShowBut = false;
	/// <summary>
	/// Row of ItmProp.AllSellItm that lists the goods of the NPC being used.
	/// </summary>
	public int UseNpcNum = 0;
	
	
	/// <summary>
	/// Quantity shared by buying and selling; it is reset to 1 on each new pick and changed by
	/// BuyLeft and BuyRight.
	/// </summary>
	public int BuyNum = 1;
	public int HaveSellItmNum = 12;//NPC物品出售数量
	
	public GameObject LockButton;
	public GameObject NobagText;
	/// <summary>
	/// Fixed steps left before the message text hides again; BuyItm sets it to 50.
	/// </summary>
	public int showNoBagTime = 0;
	
	
	// Use this for initialization
	
	void Start () 
	{
	
		// Stores the static instance and then wires each button; the back, buy, sell and quantity
		// buttons go through the animated listener, the tabs through the immediate one.
		instence = this; 
		
		NPCSellBack.SetValueChangedDelegate(Button_Listen1);
		NPCTalkBack.SetValueChangedDelegate(Button_Listen1);
		
		MyItmInSellType1.SetValueChangedDelegate(Button_Listen2);
		MyItmInSellType2.SetValueChangedDelegate(Button_Listen2);
		MyItmInSellType3.SetValueChangedDelegate(Button_Listen2);
		
		Buy.SetValueChangedDelegate(Button_Listen1);
		Sell.SetValueChangedDelegate(Button_Listen1);
		BuyLeft.SetValueChangedDelegate(Button_Listen1);
		BuyRight.SetValueChangedDelegate(Button_Listen1);
	
		
		//玩家背包容器初始化
		MyItmInSell.AddComponent<UIListItemContainer>();
		
		// Builds one background and one box for every slot up to AllBagNum, including locked ones,
		// so unlocking a slot needs no new objects.
		for(int i=0; i<RoleProp.AllBagNum; i++)
		{
			GameObject tempObj2;
			tempObj2= Instantiate(OneBGButton) as GameObject;
			GameObject tempObj;
			tempObj= Instantiate(OneBox) as GameObject;
			tempObj2.transform.parent = MyItmInSell.transform;
			tempObj.transform.parent = MyItmInSell.transform;
			// Six columns 70 units apart and rows 60 units apart; slot 7 is column 1, row 1, at
			// (-105, -60). The box sits at z -3, one unit off its background at -2.
			tempObj2.transform.localPosition = new Vector3(-175 + (i%6)*70, 0 - (i/6)*60, -2);
			tempObj.transform.localPosition = new Vector3(-175 + (i%6)*70, 0 - (i/6)*60, -3);
			
			AllItmBox[i] = tempObj.GetComponent<UIRadioBtn>();
			AllItmBox[i].name = "box1_"+i;
			MyItmIcon[i] = AllItmBox[i].GetComponentInChildren<SimpleSprite>();
			MyItmIcon[i].name = "MyItmIcon1"+i;
			
			MyItmNum[i] = AllItmBox[i].GetComponentInChildren<SpriteText>();
			MyItmNum[i].name = "MyItmNum1"+i;
			
			// The box is renamed before this lookup by name, and it is still active here, which
			// GameObject.Find needs in order to find it.
			SetButton(ref AllItmBox[i], "box1_"+i, Button_Listen2);
			BgObj[i] = tempObj2;
			
			// Slots at or past HaveBagNum get a hidden box and a lock overlay placed one unit in
			// front of their background.
			if(i >= RoleProp.HaveBagNum)
			{
				AllItmBox[i].gameObject.SetActive(false);
				
				GameObject TempObjLockBut;
				
				TempObjLockBut= Instantiate(LockButton) as GameObject;
				TempObjLockBut.transform.parent = tempObj2.transform;
				TempObjLockBut.transform.localPosition = new Vector3(0,0,-1);
			}
		}
		
		MyItmScro.AddItem(MyItmInSell);
		
		// NobagText must be active in the scene when Start runs for GameObject.Find to return it;
		// it is then hidden until a message is shown.
		NobagText = GameObject.Find("NobagText");
		NobagText.SetActive(false);
	}
	
	//初始化NPC出售物品
	public void initSellItmBut(int UseNum, int UseNum2)
	{
		// Builds a fresh goods grid for one NPC: UseNum hidden background tiles and UseNum2 item
		// boxes. UseNum2 must not exceed UseNum, since only indices below UseNum get a box created
		// in the first loop.
		HaveSellItmNum = UseNum;
		if(SellItmList != null)
		{
			// The old list is made inactive and taken out of the scroll list first, so
			// GameObject.Find cannot return its old "SellItm_" boxes instead of the new ones.
			SellItmList.SetActive(false);
			SellItmScro.RemoveItem(0, true);
		}
		SellItmList = new GameObject();
		SellItmList.name = "SellItmList";
		SellItmList.transform.parent = SellItmScro.gameObject.transform;
		
		SellItmList.AddComponent<UIListItemContainer>();
		
		//1.初始化NPC出售物品显示容器
		for(int i=0; i<HaveSellItmNum; i++)
		{
			//生成背景
			GameObject tempObj2;
			tempObj2= Instantiate(OneBGButton) as GameObject;
			//*NPC出售物品背景按钮
			SellButton[i] = tempObj2;
			
			tempObj2.transform.parent = SellItmList.transform;
			tempObj2.transform.localPosition = new Vector3(-175 + (i%6)*70, 0 - (i/6)*60, -2);
		
			
			//背景板为不显示状态
			tempObj2.SetActive(false);
			
			// Only the first UseNum2 positions get a box; the rest of the grid keeps just its
			// hidden background tile.
			if(i < UseNum2)
			{
				GameObject tempObj;
				tempObj= Instantiate(OneBox2) as GameObject;
				
				tempObj.transform.parent = SellItmList.transform;
				tempObj.name = "SellItm_" + i;
				tempObj.transform.localPosition = new Vector3(-175 + (i%6)*70, 0 - (i/6)*60, -3);
	
				SellItmIcon[i] = tempObj.GetComponentInChildren<SimpleSprite>();
				SellItmIcon[i].name = "SellItmIcon1"+i;
	
			}
		}
		
		
		// The boxes must already be in the scene and active before the lookup loop below finds
		// them by name.
		SellItmScro.AddItem(SellItmList);
		
		//2.初始化出售物品按钮
		for(int i=0; i<UseNum2; i++)
		{
		
			AllSellItmBox[i] = null;
			UIRadioBtn tempObj3 = new UIRadioBtn();
			
			// Looks up each new box by the name given above and wires it to the immediate
			// listener; the box is then hidden until other code shows it.
			AllSellItmBox[i] = GameObject.Find("SellItm_" + i).GetComponent<UIRadioBtn>();
			AllSellItmBox[i].SetValueChangedDelegate(Button_Listen2);
			
			AllSellItmBox[i].gameObject.SetActive(false);
		}
	}
	
	void Update () 
	{
		
		
	}
	
	/// <summary>
	/// Counts the message timer down each fixed step and hides the text when it reaches zero; with
	/// the value 50 set by BuyItm the text hides on the 50th step.
	/// </summary>
	void FixedUpdate()
	{
		if(showNoBagTime > 0)
		{
		}
		
		showNoBagTime--;
		
		if(showNoBagTime == 0)
		{
			NobagText.SetActive(false);
		} 
	}
	
	/// <summary>
	/// Finds a scene object by name, stores its button component through the ref argument and wires
	/// the given listener; the object must be active to be found.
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
	
	
	/// <summary>
	/// Takes the lock, remembers the name and plays a 0.2 second scale animation whose end calls
	/// MenuSta_OPR, so the action happens only after the animation.
	/// </summary>
	void Button_Listen1( IUIObject obj )
	{
		bool bScale = true;
	
		//判断按钮重复点击（按钮锁）
		if (ButtonLock == false)
		{	
			ButtonLock = true;
			ButtonName = obj.name;
			
			AnimateScale.Do( 
				obj.gameObject,
				EZAnimation.ANIM_MODE.To,
				new Vector3( 0.9f, 0.9f, 1f ),
				new Vector3( 1f,1f,1f ),
				EZAnimation.backInOut,
				0.2f,
				0.0f,
				null,
				MenuSta_OPR
			);
		}
	}
	
	/// <summary>
	/// Same lock as Button_Listen1, but acts at once with no animation; used by the radio buttons
	/// for tabs, bag slots and goods.
	/// </summary>
	void Button_Listen2( IUIObject obj )
	{
		//判断按钮重复点击（按钮锁）
		if (ButtonLock == false)
		{	
			ButtonLock = true;
			ButtonName = obj.name;
		
			MenuSta_OPRRadio();
		}
	}
		
	/// <summary>
	/// Handles a bag slot pick, a goods pick or a tab change, chosen by the prefix of the stored
	/// name.
	/// </summary>
	void MenuSta_OPRRadio()
	{
		// The lock is released before any work, so this handler never leaves it taken.
		ButtonLock = false;
		
		// "box1_12" has the 5-character prefix and parses to slot 12; nothing is done unless the
		// box is now checked.
		if(ButtonName.Length > 5 && ButtonName.Substring(0, 5) == "box1_")
		{
			MyItmChoIdx = int.Parse(ButtonName.Substring(5));
			if(AllItmBox[MyItmChoIdx].Value)
			{
				BuyOrSell = false;
				// Unchecks the goods box picked earlier, so only one side has a selection.
				AllSellItmBox[BuyItmChoIdx].Value = false;
				
				Buy.gameObject.SetActive(false);
				Sell.gameObject.SetActive(true);
				
				// Equipment hides the property panel and adds its improvement lines; the two stack
				// categories show the panel.
				if(ItmTypeSelect == 0)
				{
					PropRect.gameObject.SetActive(false);
					
					int tempID1 = RoleProp.strc_itminfo1[MyItmChoIdx].int_itmid;
					NpcItmName.Text = ConfObj.CreateById<MyNamespace.EquipObj>(tempID1).name;
					setNameColor(ref NpcItmName, tempID1);
					
					NpcItmDes1.Text = ConfObj.CreateById<MyNamespace.EquipObj>(tempID1).describe1 + "\n出售价格：" + ConfObj.CreateById<MyNamespace.EquipObj>(tempID1).sellcharge + "\n" +
							ConfObj.CreateById<MyNamespace.EquipObj>(tempID1).describe2;
					
					// Arguments are passed as Num1 = int_ImproveNum2 and Num2 = int_ImproveNum1,
					// matching the parameter use inside InitEquImproveText.
					InitEquImproveText(ref NpcItmDes1, RoleProp.strc_itminfo1[MyItmChoIdx].int_ImproveNum2, RoleProp.strc_itminfo1[MyItmChoIdx].int_ImproveNum1, RoleProp.strc_itminfo1[MyItmChoIdx].int_randAddType);
					NpcItmNumText.Text = string.Empty;
				}
				else if(ItmTypeSelect == 1)
				{
					PropRect.gameObject.SetActive(true);
					
					int tempID2 = RoleProp.strc_itminfo2[MyItmChoIdx].int_itmid;
					NpcItmName.Text = ConfObj.CreateById<MyNamespace.EquipObj>(tempID2).name;
					setNameColor(ref NpcItmName, tempID2);
					
					NpcItmDes1.Text = ConfObj.CreateById<MyNamespace.EquipObj>(tempID2).describe1 + "\n出售价格：" + ConfObj.CreateById<MyNamespace.EquipObj>(tempID2).sellcharge + "\n" +
							ConfObj.CreateById<MyNamespace.EquipObj>(tempID2).describe2;
					NpcItmNumText.Text = string.Empty;
				}
				else if(ItmTypeSelect == 2)
				{
					PropRect.gameObject.SetActive(true);
					
					int tempID3 = RoleProp.strc_itminfo3[MyItmChoIdx].int_itmid;
					NpcItmName.Text = ConfObj.CreateById<MyNamespace.EquipObj>(tempID3).name;
					setNameColor(ref NpcItmName, tempID3);
					NpcItmDes1.Text = ConfObj.CreateById<MyNamespace.EquipObj>(tempID3).describe1 + "\n出售价格：" + ConfObj.CreateById<MyNamespace.EquipObj>(tempID3).sellcharge + "\n" +
						ConfObj.CreateById<MyNamespace.EquipObj>(tempID3).describe2;
					NpcItmNumText.Text = string.Empty;
				}
				// A new pick always starts at quantity 1.
				BuyNum = 1;
				BuyNumText.Text = "1";
				
				
			}
		}
		else if(ButtonName.Length > 8 && ButtonName.Substring(0, 8) == "SellItm_")
		{
			// "SellItm_3" has the 8-character prefix and parses to index 3 of the current NPC's
			// row.
			BuyItmChoIdx = int.Parse(ButtonName.Substring(8));
			
			if(AllSellItmBox[BuyItmChoIdx].Value)
			{
				BuyOrSell = true;
				AllItmBox[MyItmChoIdx].Value = false;
				
				Buy.gameObject.SetActive(true);
				Sell.gameObject.SetActive(false);
				
				// Looks up the item id of the picked goods in the NPC row chosen by UseNpcNum.
				int sellItmId = ItmProp.AllSellItm[UseNpcNum][BuyItmChoIdx];
				
				//*1.更新物品文字属性
				NpcItmName.Text = ConfObj.CreateById<MyNamespace.EquipObj>(sellItmId).name;
				setNameColor(ref NpcItmName, sellItmId);
				NpcItmDes1.Text = ConfObj.CreateById<MyNamespace.EquipObj>(sellItmId).describe1 + "\n单价：" + ConfObj.CreateById<MyNamespace.EquipObj>(sellItmId).buycharge + "\n" +
						ConfObj.CreateById<MyNamespace.EquipObj>(sellItmId).describe2;
				NpcItmNumText.Text = string.Empty;
				
				BuyNum = 1;
				BuyNumText.Text = "1";
				
				//1.根据物品类型，显示对应属性板，材料类不显示属性板
				if(ConfObj.CreateById<MyNamespace.EquipObj>(sellItmId).Type == 0)
				{
					// Type 0 items hide the property panel; any other type shows it.
					PropRect.gameObject.SetActive(false);
				}
				else
				{
					PropRect.gameObject.SetActive(true);
				}
			}
		}
		
		// Tab changes: each case runs only when its radio button is now checked, clears the detail
		// panel and redraws the bag for the new category.
		switch(ButtonName)
		{
		case "MyItmInSellType1":
			
			if(MyItmInSellType1.Value)
			{
				ClearSpriteText();
				ItmTypeSelect = 0;
				// Every slot up to AllBagNum with an id of 0 or more is shown with the icon at its
				// ImgId and unchecked; a negative id marks an empty slot, whose box is hidden.
				for(int i=0; i<RoleProp.AllBagNum; i++)
				{
					if(RoleProp.strc_itminfo1[i].int_itmid >=0 )
					{
						AllItmBox[i].gameObject.SetActive(true);
						int tempIdx = ConfObj.CreateById<MyNamespace.EquipObj>(RoleProp.strc_itminfo1[i].int_itmid).ImgId;
						MyItmIcon[i].renderer.material.mainTexture = ItmProp.Txtu_ItmsTex[tempIdx];
						AllItmBox[i].Value = false;
					}
					else
					{
						AllItmBox[i].gameObject.SetActive(false);
					}
				}
				// Equipment shows no counts, so owned equipment slots get blank count text.
				for(int i=0; i<RoleProp.HaveBagNum; i++)
				{
					if(RoleProp.strc_itminfo1[i].int_itmid >=0 )
					{
						MyItmNum[i].Text = string.Empty;
					}
				}
			}
			
			break;
		case "MyItmInSellType2":
		
			if(MyItmInSellType2.Value)
			{
				ClearSpriteText();
				ItmTypeSelect = 1;
				for(int i=0; i<RoleProp.AllBagNum; i++)
				{
					if(RoleProp.strc_itminfo2[i].int_itmid >=0 )
					{
						AllItmBox[i].gameObject.SetActive(true);
						int tempIdx = ConfObj.CreateById<MyNamespace.EquipObj>(RoleProp.strc_itminfo2[i].int_itmid).ImgId;
						MyItmIcon[i].renderer.material.mainTexture = ItmProp.Txtu_ItmsTex[tempIdx];
						AllItmBox[i].Value = false;
					}
					else
					{
						AllItmBox[i].gameObject.SetActive(false);
					}
				}
				// Stack categories show each owned slot's stack size under the icon.
				for(int i=0; i<RoleProp.HaveBagNum; i++)
				{
					if(RoleProp.strc_itminfo2[i].int_itmid >=0 )
					{
						MyItmNum[i].Text = RoleProp.strc_itminfo2[i].int_Num.ToString();
					}
				}
				
				
			}
			
			break;	
		case "MyItmInSellType3":
		
			if(MyItmInSellType3.Value)
			{
				ClearSpriteText();
				ItmTypeSelect = 2;
				for(int i=0; i<RoleProp.AllBagNum; i++)
				{
					if(RoleProp.strc_itminfo3[i].int_itmid >=0 )
					{
						AllItmBox[i].gameObject.SetActive(true);
						int tempIdx = ConfObj.CreateById<MyNamespace.EquipObj>(RoleProp.strc_itminfo3[i].int_itmid).ImgId;
						MyItmIcon[i].renderer.material.mainTexture = ItmProp.Txtu_ItmsTex[tempIdx];
						AllItmBox[i].Value = false;
					}
					else
					{
						AllItmBox[i].gameObject.SetActive(false);
					}
				}
				for(int i=0; i<RoleProp.HaveBagNum; i++)
				{
					if(RoleProp.strc_itminfo3[i].int_itmid >=0 )
					{
						MyItmNum[i].Text = RoleProp.strc_itminfo3[i].int_Num.ToString();
					}
				}
				
			}
			
			break;
		}
	}
	
	/// <summary>
	/// Maps quality 0 to half-transparent white and 1 to 5 to white, green, blue, magenta and
	/// yellow; any other value leaves the text color as it was.
	/// </summary>
	void setNameColor(ref SpriteText NameText, int ItmId)
	{
		int color = ConfObj.CreateById<MyNamespace.EquipObj>(ItmId).quality;
		
		if(color == 0)
		{
			Color tempCol = new Color (1,1,1,0.5f);
			NameText.SetColor(tempCol);
		}
		else if(color == 1)
		{
			NameText.SetColor(Color.white);
		}
		else if(color == 2)
		{
			NameText.SetColor(Color.green);
		}
		else if(color == 3)
		{
			NameText.SetColor(Color.blue);
		}
		else if(color == 4)
		{
			NameText.SetColor(Color.magenta);
		}
		else if(color == 5)
		{
			NameText.SetColor(Color.yellow);
		}
	}
	
	
	/// <summary>
	/// Runs when the button animation ends; the lock is released first, then the stored name picks
	/// the action.
	/// </summary>
	void MenuSta_OPR(EZAnimation anmt)
	{
		ButtonLock = false;
		//动画结束后处理按钮，播放资源，
		
		switch(ButtonName)
		{
		// Both back buttons close their panel and clear the controller's operate lock.
		case "NPCSellBack":
			AllSellItmPanel.Dismiss();
			 Controler.OperateLock = false;
			break;
		
		case "NPCTalkBack":
			NpcTalkPanel.Dismiss();
			 Controler.OperateLock = false;
			break;
		
		case "BuyLeft":
			// Lowers the quantity but never below 1.
			BuyNum --;
			if(BuyNum <= 1) 
			{
				BuyNum = 1;
			}
			
			BuyNumText.Text = BuyNum.ToString();
			break;
		case "BuyRight":
			
			// In buy mode the next count must stay affordable and at most 10; in sell mode it is
			// capped by the picked stack's size.
			if(BuyOrSell)
			{
				int sellItmId = ItmProp.AllSellItm[UseNpcNum][BuyItmChoIdx];
				// The next quantity must still be affordable and stay at most 10. Example: with
				// buycharge 30, BuyNum 3 and 100 gold, 30*4 = 120 is more than 100, so the count
				// stays at 3. Equipment (type 0) is bought one piece at a time, so its count stays 1.
				if(RoleProp.GoldNum >= ConfObj.CreateById<MyNamespace.EquipObj>(sellItmId).buycharge*(BuyNum+1) && BuyNum < 10 && ConfObj.CreateById<MyNamespace.EquipObj>(sellItmId).Type != 0)
				{
					BuyNum ++;
				}
			}
			else
			{
				// Sell mode for stacks: with a stack of 5 the count can rise to 5 and no further.
				// Equipment has no case here, so its count stays 1.
				if(ItmTypeSelect == 1)
				{
					if(BuyNum < RoleProp.strc_itminfo2[MyItmChoIdx].int_Num)
					{
						BuyNum++;
					}
				}
				else if(ItmTypeSelect == 2)
				{
					if(BuyNum < RoleProp.strc_itminfo3[MyItmChoIdx].int_Num)
					{
						BuyNum++;
					}
				}
			}
			BuyNumText.Text = BuyNum.ToString();
			break;
			
		// Buy and Sell set a flag on TaskPanelLogic after the trade.
		case "Buy":
		
			BuyItm(BuyNum);
			TaskPanelLogic.instence.getItmJudge = true;
			
			break;
			
		case "Sell":
		
			SellItm(BuyNum);
			TaskPanelLogic.instence.getItmJudge = true;
			break;
			
		// These two names have no action.
		case "YesBuyGoldBut":
			
			break;
		case "NoBuyGoldBut":
			break;
		}
	}
	
	
	//除 可点击的装备
	void ClearSpriteText()
	{
		// Clears the detail panel and hides Buy, Sell and the property panel, but only when the
		// bag slot picked last is still checked.
		if(AllItmBox[MyItmChoIdx].Value)
		{
		
		Buy.gameObject.SetActive(false);
		Sell.gameObject.SetActive(false);
		PropRect.gameObject.SetActive(false);
		
		NpcItmName.Text = string.Empty;
		NpcItmDes1.Text = string.Empty;
		NpcItmDes2.Text = string.Empty;
		NpcItmNumText.Text = string.Empty;
		
		BuyNumText.Text = "1";
			BuyNum = 1;
		}
	}
	
	//Buy
	public void BuyItmById(int BuyItmId, int num)
	{
		// Adds num of an item to the stack categories with no gold change and no grid refresh;
		// type 0 and any other type have no case and change nothing.
		switch(ConfObj.CreateById<MyNamespace.EquipObj>(BuyItmId).Type)
		{
			case 1:
				bool Have2 = false;
				bool Fu2 = false;
				// Adds num to each slot already holding this id.
				for(int y=0; y<RoleProp.HaveBagNum; y++)
				{
					if(RoleProp.strc_itminfo2[y].int_itmid == BuyItmId)
					{
						RoleProp.strc_itminfo2[y].int_Num += num;
						Fu2 = true;
						Have2 = true;
					}
				}
				// Otherwise the first empty slot (negative id) takes the item; with no empty slot
				// nothing is added.
				if(!Have2)
				{
					for(int y=0; y<RoleProp.HaveBagNum; y++)
					{
						if(RoleProp.strc_itminfo2[y].int_itmid < 0)
						{
							RoleProp.strc_itminfo2[y].int_itmid = BuyItmId;
							RoleProp.strc_itminfo2[y].int_Num = num;
							Fu2 = true;
							Have2 = true;
							break;
						}
					}
				}
				break;
			case 2:
				bool Have3 = false;
				bool Fu3 = false;
				
				for(int y=0; y<RoleProp.HaveBagNum; y++)
				{
					if(RoleProp.strc_itminfo3[y].int_itmid == BuyItmId)
					{
						RoleProp.strc_itminfo3[y].int_Num += num;
						Fu3 = true;
						Have3 = true;
					}
				}
				if(!Have3)
				{
					for(int y=0; y<RoleProp.HaveBagNum; y++)
					{
						if(RoleProp.strc_itminfo3[y].int_itmid < 0)
						{
							RoleProp.strc_itminfo3[y].int_itmid = BuyItmId;
							RoleProp.strc_itminfo3[y].int_Num = num;
							Fu3 = true;
							Have3 = true;
							break;
						}
					}
				}
				break;
		}
	}
	
	/// <summary>
	/// Buys the picked goods: checks gold, places the item by type, charges, and refreshes the
	/// counts of the current tab.
	/// </summary>
	public void BuyItm(int num)
	{
			int itmId = ItmProp.AllSellItm[UseNpcNum][BuyItmChoIdx];
			
			// The total price uses the BuyNum field and not the num parameter. For type 0 BuyNum
			// stays 1, matching the one item placed.
			int allCharge = ConfObj.CreateById<MyNamespace.EquipObj>(itmId).buycharge*BuyNum;
			
			// On too little gold a message shows for 50 fixed steps and nothing is bought.
			if(RoleProp.GoldNum < allCharge)
			{
				showNoBagTime = 50;
				NobagText.SetActive(true);
				NobagText.GetComponent<SpriteText>().Text = "金币不足！";
				return;
			}
			
			switch(ConfObj.CreateById<MyNamespace.EquipObj>(itmId).Type)
			{
				case 0:
					bool Have = false;
					// Equipment never stacks: it takes the first empty slot below HaveBagNum, with
					// quantity 1 and improvement fields reset to 0.
					for(int i=0; i<RoleProp.HaveBagNum; i++)
					{
						if(RoleProp.strc_itminfo1[i].int_itmid < 0)
						{
							RoleProp.strc_itminfo1[i].int_itmid = itmId;
							RoleProp.strc_itminfo1[i].int_Num = 1;
							
							RoleProp.strc_itminfo1[i].int_ImproveNum1 = 0;
							RoleProp.strc_itminfo1[i].int_ImproveNum2 = 0;
							RoleProp.strc_itminfo1[i].int_randAddType = 0;
							
							Have = true;
							RoleProp.GoldNum = RoleProp.GoldNum - allCharge;
							//装备
							
							if(ItmTypeSelect == 0)
							{
								//如果选的是该类型，需要更新图标
								AllItmBox[i].gameObject.SetActive(true);
								MyItmIcon[i].renderer.material.mainTexture = ItmProp.Txtu_ItmsTex[ConfObj.CreateById<MyNamespace.EquipObj>(itmId).ImgId];
								AllItmBox[i].Value = false;
							}
							
							
							
							break;
						}
					}
					// Without an empty slot a bag-full message shows and no gold is taken.
					if(!Have)
					{
						showNoBagTime = 50;
						NobagText.SetActive(true);
						NobagText.GetComponent<SpriteText>().Text = "背包已经满了！";
					}
					
					break;
				case 1:
					bool Have2 = false;
					bool Fu2 = false;
					// Stack items add to the slot already holding the id, charging gold there.
					for(int y=0; y<RoleProp.HaveBagNum; y++)
					{
						if(RoleProp.strc_itminfo2[y].int_itmid == itmId)
						{
							RoleProp.strc_itminfo2[y].int_Num += num;
							Fu2 = true;
							Have2 = true;
							RoleProp.GoldNum = RoleProp.GoldNum - allCharge;
						}
					}
					// Otherwise the first empty slot takes the item and the charge; the grid icon
					// is set only if this category is on screen.
					if(!Have2)
					{
						for(int y=0; y<RoleProp.HaveBagNum; y++)
						{
							if(RoleProp.strc_itminfo2[y].int_itmid < 0)
							{
								RoleProp.strc_itminfo2[y].int_itmid = itmId;
								RoleProp.strc_itminfo2[y].int_Num = num;
								Fu2 = true;
								Have2 = true;
								RoleProp.GoldNum = RoleProp.GoldNum - allCharge;
								
								if(ItmTypeSelect == 1)
								{
									AllItmBox[y].gameObject.SetActive(true);
									MyItmIcon[y].renderer.material.mainTexture = ItmProp.Txtu_ItmsTex[ConfObj.CreateById<MyNamespace.EquipObj>(itmId).ImgId];
									AllItmBox[y].Value = false;
								}
								break;
							}
						}
					}
					break;
				case 2:
					bool Have3 = false;
					bool Fu3 = false;
					for(int y=0; y<RoleProp.HaveBagNum; y++)
					{
						if(RoleProp.strc_itminfo3[y].int_itmid == itmId)
						{
							RoleProp.strc_itminfo3[y].int_Num += num;
							Fu3 = true;
							Have3 = true;
							RoleProp.GoldNum = RoleProp.GoldNum - allCharge;
						}
					}
					if(!Have3)
					{
						for(int y=0; y<RoleProp.HaveBagNum; y++)
						{
							if(RoleProp.strc_itminfo3[y].int_itmid < 0)
							{
								RoleProp.strc_itminfo3[y].int_itmid = itmId;
								RoleProp.strc_itminfo3[y].int_Num = num;
								Fu3 = true;
								Have3 = true;
								RoleProp.GoldNum = RoleProp.GoldNum - allCharge;
								
								if(ItmTypeSelect == 2)
								{
									AllItmBox[y].gameObject.SetActive(true);
									MyItmIcon[y].renderer.material.mainTexture = ItmProp.Txtu_ItmsTex[ConfObj.CreateById<MyNamespace.EquipObj>(itmId).ImgId];
									AllItmBox[y].Value = false;
								}
								break;
							}
						}
					}
					break;
			}
			
			//更新玩家背包显示
			
			if(ItmTypeSelect == 0)
			{
				// Redraws the count text for the tab on screen, since the stack sizes may have
				// changed.
				for(int i=0; i<RoleProp.HaveBagNum; i++)
				{
					if(RoleProp.strc_itminfo1[i].int_itmid >=0 )
					{
						MyItmNum[i].Text = string.Empty;
					}
				}
			}
			else if(ItmTypeSelect == 1)
			{
				for(int i=0; i<RoleProp.HaveBagNum; i++)
				{
					if(RoleProp.strc_itminfo2[i].int_itmid >=0 )
					{
						MyItmNum[i].Text = RoleProp.strc_itminfo2[i].int_Num.ToString();
					}
				}
			}
			else if(ItmTypeSelect == 2)
			{
				for(int i=0; i<RoleProp.HaveBagNum; i++)
				{
					if(RoleProp.strc_itminfo3[i].int_itmid >=0 )
					{
						MyItmNum[i].Text = RoleProp.strc_itminfo3[i].int_Num.ToString();
					}
				}
			}
	}
	
	
	/// <summary>
	/// Sells BuyNum of the picked bag slot: reads its id from the array of the current tab and
	/// credits BuyNum times sellcharge. Selling 3 of an item with sellcharge 20 adds 60 gold.
	/// </summary>
	void SellItm(int num)
	{
		int itmId = 0;
		if(ItmTypeSelect == 0)
		{
			itmId = RoleProp.strc_itminfo1[MyItmChoIdx].int_itmid;
		}
		else if(ItmTypeSelect == 1)
		{
			itmId = RoleProp.strc_itminfo2[MyItmChoIdx].int_itmid;
		}
		else if(ItmTypeSelect == 2)
		{
			itmId = RoleProp.strc_itminfo3[MyItmChoIdx].int_itmid;
		}
		
		
		// Gold is credited before the bag is touched.
		int allCharge = BuyNum*ConfObj.CreateById<MyNamespace.EquipObj>(itmId).sellcharge;
		RoleProp.GoldNum += allCharge;
		//更新玩家背包
		switch(ItmTypeSelect)
		{
			case 0://装备
				// Equipment: the sold slot is removed and each later slot moves down one. With
				// HaveBagNum 4 and slot 1 sold, slots 2 and 3 move to 1 and 2 and slot 3 becomes
				// empty.
				if(AllItmBox[MyItmChoIdx].Value)
				{
					ClearSpriteText();
					AllItmBox[MyItmChoIdx].Value = false;
					
					// Icons move with their data, so the grid matches the array without a full
					// redraw.
					for(int b=MyItmChoIdx; b<RoleProp.HaveBagNum-1; b++)
					{
						RoleProp.strc_itminfo1[b].int_itmid = RoleProp.strc_itminfo1[b+1].int_itmid;
						
						
						RoleProp.strc_itminfo1[b].int_ImproveNum1 = RoleProp.strc_itminfo1[b+1].int_ImproveNum1;
						RoleProp.strc_itminfo1[b].int_ImproveNum2 = RoleProp.strc_itminfo1[b+1].int_ImproveNum2;
						RoleProp.strc_itminfo1[b].int_randAddType = RoleProp.strc_itminfo1[b+1].int_randAddType;
						
						
						//改变图片
						MyItmIcon[b].renderer.material.mainTexture = MyItmIcon[b+1].renderer.material.mainTexture;
					}
				
					// The last owned slot is marked empty with -1 and its icon cleared.
					RoleProp.strc_itminfo1[RoleProp.HaveBagNum-1].int_itmid = -1;
					MyItmIcon[RoleProp.HaveBagNum-1].renderer.material.mainTexture = null;
					
					// Hides the box of each empty slot after the shift.
					for(int r = 0; r<RoleProp.HaveBagNum; r++)
					{
						if(RoleProp.strc_itminfo1[r].int_itmid < 0)
						{
							AllItmBox[r].gameObject.SetActive(false);
						}
					}
					
					for(int i=0; i<RoleProp.HaveBagNum; i++)
					{
						if(RoleProp.strc_itminfo1[i].int_itmid >=0 )
						{
							MyItmNum[i].Text = string.Empty;
						}
					}
				}
				break;
			case 1:
				if(AllItmBox[MyItmChoIdx].Value)
				{
					
					// Selling the whole stack removes the slot and shifts the rest down like
					// equipment; selling part only lowers the stack count.
					if(BuyNum == RoleProp.strc_itminfo2[MyItmChoIdx].int_Num)
					{
						ClearSpriteText();
						AllItmBox[MyItmChoIdx].Value = false;
						
						for(int b=MyItmChoIdx; b<RoleProp.HaveBagNum-1; b++)
						{
					
							RoleProp.strc_itminfo2[b].int_itmid = RoleProp.strc_itminfo2[b+1].int_itmid;
							RoleProp.strc_itminfo2[b].int_Num = RoleProp.strc_itminfo2[b+1].int_Num;
							
							MyItmNum[b].Text = RoleProp.strc_itminfo2[b].int_Num.ToString();
							
							//改变图片
							MyItmIcon[b].renderer.material.mainTexture = MyItmIcon[b+1].renderer.material.mainTexture;
						}
					
						RoleProp.strc_itminfo2[RoleProp.HaveBagNum-1].int_itmid = -1;
						
						MyItmIcon[RoleProp.HaveBagNum-1].renderer.material.mainTexture = null;
					
						for(int r = 0; r<RoleProp.HaveBagNum; r++)
						{
							if(RoleProp.strc_itminfo2[r].int_itmid < 0)
							{
								AllItmBox[r].gameObject.SetActive(false);
							}
						}
						
						// Clears the last slot's icon again, through the SimpleSprite component.
						MyItmIcon[RoleProp.HaveBagNum - 1].GetComponent<SimpleSprite>().renderer.material.mainTexture = null;
					}
					else
					{
						// Partial sale: with 7 owned and BuyNum 3, 4 remain and the count text
						// shows 4.
						RoleProp.strc_itminfo2[MyItmChoIdx].int_Num -= BuyNum;
						MyItmNum[MyItmChoIdx].Text = RoleProp.strc_itminfo2[MyItmChoIdx].int_Num.ToString();
					}
				}
				break;
			case 2:
				if(AllItmBox[MyItmChoIdx].Value)
				{
					if(BuyNum == RoleProp.strc_itminfo3[MyItmChoIdx].int_Num)
					{
						ClearSpriteText();
						AllItmBox[MyItmChoIdx].Value = false;
						
						for(int b=MyItmChoIdx; b<RoleProp.HaveBagNum-1; b++)
						{
							//数据转移
							RoleProp.strc_itminfo3[b].int_itmid = RoleProp.strc_itminfo3[b+1].int_itmid;
							RoleProp.strc_itminfo3[b].int_Num = RoleProp.strc_itminfo3[b+1].int_Num;
							
							MyItmNum[b].Text = RoleProp.strc_itminfo3[b].int_Num.ToString();
							
							//改变图片
							MyItmIcon[b].renderer.material.mainTexture = MyItmIcon[b+1].renderer.material.mainTexture;
						}
						RoleProp.strc_itminfo3[RoleProp.HaveBagNum-1].int_itmid = -1;
						MyItmIcon[RoleProp.HaveBagNum-1].renderer.material.mainTexture = null;
						
						for(int r = 0; r<RoleProp.HaveBagNum; r++)
						{
							if(RoleProp.strc_itminfo3[r].int_itmid < 0)
							{
								AllItmBox[r].gameObject.SetActive(false);
							}
						}
						
						
						MyItmIcon[RoleProp.HaveBagNum - 1].GetComponent<SimpleSprite>().renderer.material.mainTexture = null;
					}
					else
					{
						RoleProp.strc_itminfo3[MyItmChoIdx].int_Num -= BuyNum;
						MyItmNum[MyItmChoIdx].Text = RoleProp.strc_itminfo3[MyItmChoIdx].int_Num.ToString();
					}
					
				}
				
				break;
		}
	}
	
	
	/// <summary>
	/// Resets the bag view to the equipment tab and sets the three tab radio states to match.
	/// </summary>
	public void InitSomeRadioBut()
	{
		ItmTypeSelect = 0;
		MyItmInSellType1.Value = true;
		MyItmInSellType2.Value = false;
		MyItmInSellType3.Value = false;
	}
	
	/// <summary>
	/// Appends a line break and then any improvement text to useText.
	/// </summary>
	private void InitEquImproveText(ref SpriteText useText, int Num1, int Num2, int Type)
	{
		useText.Text = useText.Text + "\n";
		
		// Num1 above 0 adds a part whose label is chosen by Type 0 to 11, followed by Num1 and a
		// period; a Type outside that range leaves the label empty.
		if(Num1 > 0)
		{
			string strImp = string.Empty;
			if(Type == 0)
			{
				strImp = "力量+";
			}
			else if(Type == 1)
			{
				strImp = "敏捷+";
			}
			else if(Type == 2)
			{
				strImp = "物攻+";
			}
			else if(Type == 3)
			{
				strImp = "物防+";
			}
			else if(Type == 4)
			{
				strImp = "命中+";
			}
			else if(Type == 5)
			{
				strImp = "爆击+";
			}
			else if(Type == 6)
			{
				strImp = "智力+";
			}
			else if(Type == 7)
			{
				strImp = "韧性+";
			}
			else if(Type == 8)
			{
				strImp = "精神+";
			}
			else if(Type == 9)
			{
				strImp = "魔防+";
			}
			else if(Type == 10)
			{
				strImp = "精准+";
			}
			else if(Type == 11)
			{
				strImp = "闪避+";
			}
			useText.Text = useText.Text + "附魔：" + strImp + Num1 + ".";
		}
		// Num2 above 0 adds a second part with Num2 and a period; with both numbers 0 only the
		// line break is added.
		if(Num2 > 0)
		{
			useText.Text = useText.Text + "炼化：基础属性+" + Num2 + ".";
		}
		
	}
}
