/*
 * Runs the pet panel: it builds the current pet from static state, fills the panel's stat labels
 * and HP/EXP bars, and handles the stat-point and revive buttons. Pet data such as type, level,
 * HP, EXP, spent points and refundable points sits in static fields, so other code can read it
 * without an instance. Start looks up the labels and buttons by name. A button press that arrives
 * while no press animation is running plays a short scale animation, and AddSomeProp acts on the
 * recorded button name only when that animation ends. Each stat change calls ChangeProp to have
 * the pet's NPCProp recompute and rewrite the labels, then upDateAddButton to recolor the plus and
 * minus buttons.
 */
using UnityEngine;

public class MyPet : MonoBehaviour {
    public	GameObject AllPet;
    public	GameObject OnePet;
    public	GameObject UsePet;
    /// <summary>
    /// Start builds the pet and its panel only when this is true; the pet's model, head image and
    /// labels stay unset otherwise.
    /// </summary>
    public	static bool HavePet;
    /// <summary>
    /// When false, Start hides the spawned pet, and only the RelivePat flow can turn it back on.
    /// </summary>
    public	static bool PetIsLive;
    public	static bool issummon =true;
    public  static int PetType;
    public  static int PetLv;
    public  static int PetHP;
    public  static int PetMP;
    public  static int PetEXP;
    /// <summary>
    /// Unspent stat points. initSummonProp resets them to 10, each plus press spends one and each
    /// allowed minus press refunds one.
    /// </summary>
    public  static int PetCanAddNum=10;
    /// <summary>
    /// Cost of the current revive, set to PetLv * 1000 on a RelivePat press and checked again on
    /// YesBut.
    /// </summary>
    public	int		   ReliveGoldNum;
    /// <summary>
    /// Countdown in FixedUpdate steps for the "not enough gold" message; zero means no countdown is
    /// running.
    /// </summary>
    public	int		   NoGoldTime;
    /// <summary>
    /// Total points the player has put into each stat. These persist until initSummonProp zeroes
    /// them.
    /// </summary>
    public	static int   NPCAddpowerNum;
    public	static int   NPCAddagilityNum;
    public	static int   NPCAddatt_physicalNum;
    public	static int   NPCAdddef_physicalNum;
    public	static int   NPCAddhitNum;
    public	static int   NPCAddcritNum;
    public	static int   NPCAddwitNum;
    public	static int   NPCAddtoughnessNum;
    public	static int   NPCAddatt_magicNum;
    public	static int   NPCAdddef_magicNum;
    public	static int   NPCAddpreciseNum;
    public	static int   NPCAdddodgeNum;
    /// <summary>
    /// Points added to each stat since the last initTempAddProp. A minus press is allowed only
    /// while the matching value is above zero, so only these points can be refunded.
    /// </summary>
    public	static int   TempNPCAddpowerNum=0;
    public	static int   TempNPCAddagilityNum=0;
    public	static int   TempNPCAddatt_physicalNum=0;
    public	static int   TempNPCAdddef_physicalNum=0;
    public	static int   TempNPCAddhitNum =0;
    public	static int   TempNPCAddcritNum=0;
    public	static int   TempNPCAddwitNum=0;
    public	static int   TempNPCAddtoughnessNum=0;
    public	static int   TempNPCAddatt_magicNum=0;
    public	static int   TempNPCAdddef_magicNum=0;
    public	static int   TempNPCAddpreciseNum=0;
    public	static int   TempNPCAdddodgeNum =0;

    public SpriteText	   wlgjText;
    public SpriteText	   mfgjText;
    public SpriteText	   bjText;
    public SpriteText	   sbText;
    public SpriteText	   dkText;  
    public	SpriteText     fyText;  
    public	SpriteText     wmText;  
    public	SpriteText     mmText;  
    public	SpriteText     jzText;  
    public	SpriteText     mzText; 
    public	SpriteText     LvText;
    public	SpriteText     HpNumText;
    public	SpriteText     ExpNumText;
    public SpriteText	   powerText;
    public SpriteText	   agilityText;
    public SpriteText	   att_physicalText;
    public SpriteText	   def_physicalText;
    public SpriteText	   hitText;
    public SpriteText	   critText;
    public SpriteText	   witText;
    public SpriteText	   toughnessText;
    public SpriteText	   att_magicText;
    public SpriteText	   def_magicText;
    public SpriteText	   preciseText;
    public SpriteText	   dodgeText;
    public SpriteText	   ReliveText;

    public	UIProgressBar   HPPropRect;
    public	UIProgressBar   EXPPropRect;
    public	SpriteText 		PetPropNumText1;
 
    /// <summary>
    /// Index i of each array belongs to the scene button "Petadd"/"Petminus" + (i + 1), in the stat
    /// order power, agility, physical attack, physical defense, hit, crit, wit, toughness, magic
    /// attack, magic defense, precise, dodge.
    /// </summary>
    public	UIButton[]   PetAdd;
	public	UIButton[]   PetMinus;
	public	UIButton	 RelivePat;
	public	UIButton 	 YesBut;
	public	UIButton 	 NoBut;
	/// <summary>
	/// Set when a press animation starts and cleared when it ends; Button_Listen ignores presses
	/// while it is set.
	/// </summary>
	private bool ButtonLock;
	public  string ButtonName;

	public	GameObject  NpcHeadImg;
	public  GameObject  UseNpcPreb;
	public	SpriteRenderer	  NpcHeadImgName;
	public	int[]		tempPropNum=new int[12];
	public  GameObject	RelivePetRect;
	public	GameObject 	NogoldRelivePetText;

	/// <summary>
	/// Static handle to the most recently started panel, assigned first thing in Start.
	/// </summary>
	public static MyPet instence{
		get;
		private set;
	}
  	 
	void Start () {
        instence = this;
		NpcHeadImgName = GameObject.Find("NpcHeadImgName").GetComponent<SpriteRenderer>();

		if(!HavePet){
		}
		// The labels and buttons must be looked up before ChangeProp below, because changeText and
		// initPetBar write to them.
		initsomeComp();
        if (HavePet)
        {
            initPet();
            // A dead pet is still spawned, so its NPCProp can supply stats and max HP. Only its
            // object is hidden until it is revived.
            if (!PetIsLive)
            {
                UsePet.SetActive(false);
            }
            ChangeProp();
            setActNpcAndName();
        }
	}
	/// <summary>
	/// Zeroes only the refundable per-stat counters. The NPCAdd totals and PetCanAddNum stay
	/// unchanged, so points added before this call can no longer be taken back with minus buttons.
	/// </summary>
	public void initTempAddProp(){
		TempNPCAddpowerNum=0;
		TempNPCAddagilityNum=0;
		TempNPCAddatt_physicalNum=0;
		TempNPCAdddef_physicalNum=0;
		TempNPCAddhitNum =0;
		TempNPCAddcritNum=0;
		TempNPCAddwitNum=0;
		TempNPCAddtoughnessNum=0;
		TempNPCAddatt_magicNum=0;
		TempNPCAdddef_magicNum=0;
		TempNPCAddpreciseNum=0;
		TempNPCAdddodgeNum =0;
	}
    public void upDateAddButton()
    {
        // Plus buttons are shown black when no points remain and white otherwise. The color only
        // signals state, because the Petadd cases check PetCanAddNum themselves.
        if (PetCanAddNum <= 0)
        {
            for (int i = 0; i < 12; i++)
            {
                PetAdd[i].SetColor(Color.black);
            }
        }
        else
        {
            for (int i = 0; i < 12; i++)
            {
                PetAdd[i].SetColor(Color.white);
            }
        }
        
        // Each minus button is white only while its stat has refundable points; for example,
        // TempNPCAddpowerNum = 2 lights PetMinus[0], and 0 darkens it.
        if (TempNPCAddpowerNum > 0)
        {
            PetMinus[0].SetColor(Color.white);
        }
        else
        {
            PetMinus[0].SetColor(Color.black);
        }

        if (TempNPCAddagilityNum > 0)
        {
            PetMinus[1].SetColor(Color.white);
        }
        else
        {
            PetMinus[1].SetColor(Color.black);
        }

        if (TempNPCAddatt_physicalNum > 0)
        {
            PetMinus[2].SetColor(Color.white);
        }
        else
        {
            PetMinus[2].SetColor(Color.black);
        }

        if (TempNPCAdddef_physicalNum > 0)
        {
            PetMinus[3].SetColor(Color.white);
        }
        else
        {
            PetMinus[3].SetColor(Color.black);
        }

        if (TempNPCAddhitNum > 0)
        {
            PetMinus[4].SetColor(Color.white);
        }
        else
        {
            PetMinus[4].SetColor(Color.black);
        }
        
        if (TempNPCAddcritNum > 0)
        {
            PetMinus[5].SetColor(Color.white);
        }
        else
        {
            PetMinus[5].SetColor(Color.black);
        }
        if (TempNPCAddwitNum > 0)
        {
            PetMinus[6].SetColor(Color.white);
        }
        else
        {
            PetMinus[6].SetColor(Color.black);
        }

        if (TempNPCAddtoughnessNum > 0)
        {
            PetMinus[7].SetColor(Color.white);
        }
        else
        {
            PetMinus[7].SetColor(Color.black);
        }
        if (TempNPCAddatt_magicNum > 0)
        {
            PetMinus[8].SetColor(Color.white);
        }
        else
        {
            PetMinus[8].SetColor(Color.black);
        }
        if (TempNPCAdddef_magicNum > 0)
        {
            PetMinus[9].SetColor(Color.white);
        }
        else
        {
            PetMinus[9].SetColor(Color.black);
        }

        if (TempNPCAddpreciseNum > 0)
        {
            PetMinus[10].SetColor(Color.white);
        }
        else
        {
            PetMinus[10].SetColor(Color.black);
        }

        if (TempNPCAdddodgeNum > 0)
        {
            PetMinus[11].SetColor(Color.white);
        }
        else
        {
            PetMinus[11].SetColor(Color.black);
        }
    }
	/// <summary>
	/// Starts a fresh allocation with 10 free points and all stat totals at zero. The Temp counters
	/// are left as they are.
	/// </summary>
	public void initSummonProp(){
        PetCanAddNum = 10;
        NPCAddpowerNum = 0;
        NPCAddagilityNum = 0;
        NPCAddatt_physicalNum = 0;
        NPCAdddef_physicalNum = 0;
        NPCAddhitNum = 0;
        NPCAddcritNum = 0;
        NPCAddwitNum = 0;
        NPCAddtoughnessNum = 0;
        NPCAddatt_magicNum = 0;
        NPCAdddef_magicNum = 0;
        NPCAddpreciseNum = 0;
        NPCAdddodgeNum = 0;
	}
    /// <summary>
    /// 生成宠物
    /// </summary>
	public void initPet(){
        // Removes the first existing child, if any, so the newly loaded pet takes its place under
        // AllPet.
        if (AllPet.transform.childCount > 0)
        {      
            Destroy(AllPet.transform.GetChild(0).gameObject);
        }

        // The prefab path is built from PetType; for example, PetType 2 loads
        // "NewPetNpc/AllPetNpc2".
        OnePet = Resources.Load("NewPetNpc/AllPetNpc" + PetType, typeof(GameObject)) as GameObject;

        UsePet = Instantiate(OnePet) as GameObject;
        UsePet.transform.parent = AllPet.transform;
        // Places the pet at the role's x and y with z fixed at 0. This needs RoleRect.instence to
        // be set before initPet runs.
        UsePet.transform.position = new Vector3(RoleRect.instence.transform.position.x, RoleRect.instence.transform.position.y, 0);
	}

	void FixedUpdate(){
		// Counts down once per fixed step and hides the message when it reaches zero; for example,
		// 50 set by a failed revive hides it after 50 steps.
		if(NoGoldTime>0){
			NoGoldTime--;
			if(NoGoldTime==0){
				NogoldRelivePetText.SetActive(false);
			}
		}
	}
	 
	/// <summary>
	/// Finds each widget by its scene path. GameObject.Find only returns active objects, so these
	/// objects must be active when this runs.
	/// </summary>
	void	initsomeComp(){
		wlgjText	  = GameObject.Find ("AllPetProp/HavePetItm/Prop1/wlgj/wlgjText").GetComponent<SpriteText>();
		mfgjText	  = GameObject.Find ("AllPetProp/HavePetItm/Prop1/mfgj/mfgjText").GetComponent<SpriteText>();
		bjText		  = GameObject.Find ("AllPetProp/HavePetItm/Prop1/bj/bjText").GetComponent<SpriteText>();
		sbText		  = GameObject.Find ("AllPetProp/HavePetItm/Prop1/sb/sbText").GetComponent<SpriteText>();
		dkText		  = GameObject.Find ("AllPetProp/HavePetItm/Prop1/dk/dkText").GetComponent<SpriteText>();
		fyText		  = GameObject.Find ("AllPetProp/HavePetItm/Prop1/fy/fyText").GetComponent<SpriteText>();
		mzText		  = GameObject.Find ("AllPetProp/HavePetItm/Prop1/mz/mzText").GetComponent<SpriteText>();
		jzText		  = GameObject.Find ("AllPetProp/HavePetItm/Prop1/jz/jzText").GetComponent<SpriteText>();
		wmText		  = GameObject.Find ("AllPetProp/HavePetItm/Prop1/wm/wmText").GetComponent<SpriteText>();
		mmText		  = GameObject.Find ("AllPetProp/HavePetItm/Prop1/mm/mmText").GetComponent<SpriteText>();
		LvText		  = GameObject.Find ("AllPetProp/HavePetItm/Prop3/text_lv/LvText").GetComponent<SpriteText>();
		HpNumText	  = GameObject.Find ("AllPetProp/HavePetItm/Prop3/text_hp/HpNumText").GetComponent<SpriteText>();
		ExpNumText	  = GameObject.Find ("AllPetProp/HavePetItm/Prop3/text_exp/ExpNumText").GetComponent<SpriteText>();

		powerText	  = GameObject.Find ("AllPetProp/HavePetItm/Prop2/icon_power/UseNum").GetComponent<SpriteText>();
		agilityText	  = GameObject.Find ("AllPetProp/HavePetItm/Prop2/icon_agility/UseNum").GetComponent<SpriteText>();
		att_physicalText= GameObject.Find ("AllPetProp/HavePetItm/Prop2/icon_att_physical/UseNum").GetComponent<SpriteText>();
		def_physicalText= GameObject.Find ("AllPetProp/HavePetItm/Prop2/icon_def_physical/UseNum").GetComponent<SpriteText>();
		hitText		  = GameObject.Find ("AllPetProp/HavePetItm/Prop2/icon_hit/UseNum").GetComponent<SpriteText>();
		critText	  = GameObject.Find ("AllPetProp/HavePetItm/Prop2/icon_crit/UseNum").GetComponent<SpriteText>();
		witText		  = GameObject.Find ("AllPetProp/HavePetItm/Prop2/icon_wit/UseNum").GetComponent<SpriteText>();
		toughnessText= GameObject.Find ("AllPetProp/HavePetItm/Prop2/icon_toughness/UseNum").GetComponent<SpriteText>();
		att_magicText= GameObject.Find ("AllPetProp/HavePetItm/Prop2/icon_att_magic/UseNum").GetComponent<SpriteText>();
		def_magicText= GameObject.Find ("AllPetProp/HavePetItm/Prop2/icon_def_magic/UseNum").GetComponent<SpriteText>();
		preciseText	  = GameObject.Find ("AllPetProp/HavePetItm/Prop2/icon_precise/UseNum").GetComponent<SpriteText>();
		dodgeText	  = GameObject.Find ("AllPetProp/HavePetItm/Prop2/icon_dodge/UseNum").GetComponent<SpriteText>();


		HPPropRect = GameObject.Find ("AllPetProp/HavePetItm/Prop3/text_hp/HPPropRect").GetComponent<UIProgressBar> ();
		EXPPropRect = GameObject.Find ("AllPetProp/HavePetItm/Prop3/text_exp/EXPPropRect").GetComponent<UIProgressBar> ();

		NpcHeadImg							= GameObject.Find ("NpcHeadImg");

		PetPropNumText1				= GameObject.Find ("PetPropNumText1").GetComponent<SpriteText>();
		NogoldRelivePetText			= GameObject.Find ("NogoldRelivePetText");
		// The message is found first and only then hidden; once inactive, GameObject.Find would no
		// longer locate it.
		NogoldRelivePetText.SetActive(false);

		PetAdd=new UIButton[12];
		PetMinus=new UIButton[12];
		// All 24 stat buttons, like the revive and dialog buttons below, report to Button_Listen,
		// which tells them apart by object name.
		for(int i=0;i<12;i++){
			SetButton(ref PetAdd[i], "Petadd"+(i+1),Button_Listen);
			SetButton(ref PetMinus[i], "Petminus"+(i+1),Button_Listen);
		}
        SetButton(ref RelivePat, "RelivePat",Button_Listen);
		RelivePetRect	= GameObject.Find("RelivePetRect");
		ReliveText	= GameObject.Find("ReliveText").GetComponent<SpriteText>();		
		SetButton(ref YesBut, "YesBut",Button_Listen);
		SetButton(ref NoBut, "NoBut",Button_Listen);
		// The revive dialog is hidden only after its buttons and text have been found, for the
		// same GameObject.Find reason.
		RelivePetRect.gameObject.SetActive(false);
	}
    /// <summary>
    /// 生成宠物名称和头像
    /// </summary>
	public void setActNpcAndName(){
        if (NpcHeadImg.transform.childCount > 0 )
        {
			Destroy(NpcHeadImg.transform.GetChild(0).gameObject);
		}

		// The head animation and name sprite are both picked by PetType, from "NpcAct/Npc" +
		// PetType and "NpcName/" + PetType.
		UseNpcPreb=Resources.Load("NpcAct/Npc"+PetType,typeof(GameObject))as GameObject;
		NpcHeadImgName.sprite=Resources.Load("NpcName/"+PetType,typeof(Sprite))as Sprite;


		GameObject	 TempLoadPreb1=Instantiate(UseNpcPreb)as GameObject;
		TempLoadPreb1.transform.parent=NpcHeadImg.transform;
		// The head prefab sits 40 units below the holder and one unit toward the camera side on z,
		// relative to NpcHeadImg.
		TempLoadPreb1.transform.localPosition=new Vector3(0,-40,-1);
  	}

	/// <summary>
	/// Passed by ref so the found button is written straight into the caller's field or array slot.
	/// </summary>
	void SetButton(ref UIButton Button, string ObjName, EZValueChangedDelegate del) {
		Button = GameObject.Find (ObjName).GetComponent<UIButton> ();
		Button.SetValueChangedDelegate (del);
	}
	/// <summary>
	/// ButtonName is recorded with the press that starts an animation. A new press animation starts
	/// only when no other press is in progress, and the lock is released in MenuSta_OPR.
	/// </summary>
	void Button_Listen(IUIObject obj){
		if(	!ButtonLock){
			ButtonName=obj.name;
			ButtonUse(obj.gameObject);
		}
	}
	private	void	ButtonUse( GameObject ButObj){
		ButtonLock=true;
		// Ping-pongs the button's scale between 0.9 and 1 over 0.2 s with no delay; MenuSta_OPR is
		// the end callback, so the button's action runs only after the animation.
		AnimateScale.Do(	ButObj, EZAnimation.ANIM_MODE.PingPong, new Vector3(0.9f,0.9f,1), new Vector3(1f,1f,1f), EZAnimation.backInOut, 0.2f, 0f, null, MenuSta_OPR);
	}
	void MenuSta_OPR(EZAnimation anmt){
		// The lock is cleared before the action runs, so the next press is accepted once this one
		// has been applied.
		ButtonLock=false;
		AddSomeProp();
	}
	void AddSomeProp(){
		// Switches on the name recorded when the press started, not on the button that ended the
		// animation.
		switch(	ButtonName){
		case "RelivePat":
			// Revive is offered only for a dead pet; for example, PetLv 3 gives a cost of 3000
			// gold.
			if(!PetIsLive){
				ReliveGoldNum=PetLv*1000;
				// With enough gold, the confirm dialog opens showing the cost. Otherwise the
				// shortage message appears for 50 fixed steps, and FixedUpdate hides it.
				if(RoleProp.GoldNum>=ReliveGoldNum){
					RelivePetRect.SetActive(true);
                    ReliveText.Text="复活宠物需要花费"+ReliveGoldNum+"金币，是否复活？";
				}
				else{
					NoGoldTime=50;
					NogoldRelivePetText.SetActive(true);
                    NogoldRelivePetText.GetComponent<SpriteText>().Text = "复活宠物需要花费" + ReliveGoldNum + "金币，金币不足！";
				}
			}
			break;
		case "YesBut":
			// Both conditions are checked again at confirm time, so gold is deducted only while
			// the pet is still dead and the balance still covers ReliveGoldNum.
			if(!PetIsLive&&RoleProp.GoldNum>=ReliveGoldNum){
                PetIsLive = true;
                // Revival restores full HP from the pet's NPCProp maximum and sets the bar
                // straight to 1, without going through initPetBar.
                PetHP = UsePet.GetComponent<NPCProp>().NPCAllHpNum;
                HpNumText.Text = PetHP + "/" + PetHP;
                HPPropRect.Value = 1;
                UsePet.gameObject.SetActive(true);
                RelivePetRect.SetActive(false);
                RoleProp.GoldNum -= ReliveGoldNum;
			}else{
			}
			break;
		case "NoBut":
			if(!PetIsLive){
			RelivePetRect.SetActive(false);
			}
			break;
		// Each plus case spends one free point on its stat, raising both the lasting total and the
		// refundable counter. Then it recomputes stats and recolors the buttons; with PetCanAddNum
		// 0 nothing happens.
		case "Petadd1":
			if(PetCanAddNum>0){
				NPCAddpowerNum+=1;
				TempNPCAddpowerNum+=1;
				PetCanAddNum-=1;
				ChangeProp();
				upDateAddButton();
			}
			break;
		case "Petadd2":
			if(PetCanAddNum>0){
				NPCAddagilityNum+=1;
				TempNPCAddagilityNum+=1;
                PetCanAddNum -= 1;
				ChangeProp();
				upDateAddButton();
			}
			break;
		case "Petadd3":
			if(PetCanAddNum>0){
				NPCAddatt_physicalNum+=1;
				TempNPCAddatt_physicalNum+=1;
				PetCanAddNum-=1;
				ChangeProp();
				upDateAddButton();
			}
			break;
		case "Petadd4":
			if(PetCanAddNum>0){
				NPCAdddef_physicalNum+=1;
				TempNPCAdddef_physicalNum+=1;
                PetCanAddNum -= 1;
				ChangeProp();
				upDateAddButton();
			}
			break;
		case "Petadd5":
			if(PetCanAddNum>0){
				NPCAddhitNum+=1;
				TempNPCAddhitNum+=1;
				PetCanAddNum-=1;
				ChangeProp();
				upDateAddButton();
			}
			break;
		case "Petadd6":
			if(PetCanAddNum>0){
				NPCAddcritNum+=1;
				TempNPCAddcritNum+=1;
                PetCanAddNum -= 1;
				ChangeProp();
				upDateAddButton();
			}
			break;
		case "Petadd7":
			if(PetCanAddNum>0){
				NPCAddwitNum+=1;
				TempNPCAddwitNum+=1;
                PetCanAddNum -= 1;
				ChangeProp();
				upDateAddButton();
			}
			break;
		case "Petadd8":
			if(PetCanAddNum>0){
				NPCAddtoughnessNum+=1;
				TempNPCAddtoughnessNum+=1;
                PetCanAddNum -= 1;
				ChangeProp();
				upDateAddButton();
			}
			break;
		case "Petadd9":
			if(PetCanAddNum>0){
				NPCAddatt_magicNum+=1;
				TempNPCAddatt_magicNum+=1;
                PetCanAddNum -= 1;
				ChangeProp();
				upDateAddButton();
			}
			break;
		case "Petadd10":
			if(PetCanAddNum>0){
				NPCAdddef_magicNum+=1;
				TempNPCAdddef_magicNum+=1;
                PetCanAddNum -= 1;
				ChangeProp();
				upDateAddButton();
			}
			break;
		case "Petadd11":
			if(PetCanAddNum>0){
				NPCAddpreciseNum+=1;
				TempNPCAddpreciseNum+=1;
                PetCanAddNum -= 1;
				ChangeProp();
				upDateAddButton();
			}
			break;
		case "Petadd12":
			if(PetCanAddNum>0){
				NPCAdddodgeNum+=1;
				TempNPCAdddodgeNum+=1;
                PetCanAddNum -= 1;
				ChangeProp();
				upDateAddButton();
			}
			break;
			
			
		// Each minus case undoes one plus press on its stat. For example, after two Petadd1
		// presses from 10 points, Petminus1 leaves the power total at +1, Temp at 1 and the free
		// points at 9.
		case "Petminus1":
			if(TempNPCAddpowerNum>0){
				NPCAddpowerNum-=1;
				TempNPCAddpowerNum-=1;
                PetCanAddNum += 1;
				ChangeProp();
				upDateAddButton();
			}
			break;
		case "Petminus2":
			if(TempNPCAddagilityNum>0){
				NPCAddagilityNum-=1;
				TempNPCAddagilityNum-=1;
                PetCanAddNum += 1;
				ChangeProp();
				upDateAddButton();
			}
			break;
		case "Petminus3":
			if(TempNPCAddatt_physicalNum>0){
				NPCAddatt_physicalNum-=1;
				TempNPCAddatt_physicalNum-=1;
                PetCanAddNum += 1;
				ChangeProp();
				upDateAddButton();
			}
			break;
		case "Petminus4":
			if(TempNPCAdddef_physicalNum>0){
				NPCAdddef_physicalNum-=1;
				TempNPCAdddef_physicalNum-=1;
                PetCanAddNum += 1;
				ChangeProp();
				upDateAddButton();
			}
			break;
		case "Petminus5":
			if(TempNPCAddhitNum>0){
				NPCAddhitNum-=1;
				TempNPCAddhitNum-=1;
                PetCanAddNum += 1;
				ChangeProp();
				upDateAddButton();
			}
			break;
		case "Petminus6":
			if(TempNPCAddcritNum>0){
				NPCAddcritNum-=1;
				TempNPCAddcritNum-=1;
                PetCanAddNum += 1;
				ChangeProp();
				upDateAddButton();
			}
			break;
		case "Petminus7":
			if(TempNPCAddwitNum>0){
				NPCAddwitNum-=1;
				TempNPCAddwitNum-=1;
                PetCanAddNum += 1;
				ChangeProp();
				upDateAddButton();
			}
			break;
		case "Petminus8":
			if(TempNPCAddtoughnessNum>0){
				NPCAddtoughnessNum-=1;
				TempNPCAddtoughnessNum-=1;
                PetCanAddNum += 1;
				ChangeProp();
				upDateAddButton();
			}
			break;
		case "Petminus9":
			if(TempNPCAddatt_magicNum>0){
				NPCAddatt_magicNum-=1;
				TempNPCAddatt_magicNum-=1;
                PetCanAddNum += 1;
				ChangeProp();
				upDateAddButton();
			}
			break;
		case "Petminus10":
			if(TempNPCAdddef_magicNum>0){
				NPCAdddef_magicNum-=1;
				TempNPCAdddef_magicNum-=1;
                PetCanAddNum += 1;
				ChangeProp();
				upDateAddButton();
			}
			break;
		case "Petminus11":
			if(TempNPCAddpreciseNum>0){
				NPCAddpreciseNum-=1;
				TempNPCAddpreciseNum-=1;
                PetCanAddNum += 1;
				ChangeProp();
				upDateAddButton();
			}
			break;
		case "Petminus12":
			if(TempNPCAdddodgeNum>0){
				NPCAdddodgeNum-=1;
				TempNPCAdddodgeNum-=1;
                PetCanAddNum += 1;
				ChangeProp();
				upDateAddButton();
			}
			break;
		}
	}
	public	void	ChangeProp(){
		// Without a spawned pet there are no stats to show, so neither the recompute nor the label
		// refresh runs.
		if(UsePet!=null){
			// The recompute comes before changeText because changeText reads the NPCProp fields
			// that this call updates.
			UsePet.GetComponent<NPCProp>().initNPCProp();
			changeText();
    	  }
	}
	//	文本更改
	void changeJudge(int newNum,ref SpriteText cText){
		// Writes the label only when the text differs; for example, 7 becomes "7" and is skipped
		// if the label already shows it.
		string tempStr = newNum+"";
		if(tempStr != cText.Text){
			cText.Text = tempStr;
		}
	}
	
	void changeJudge2(int newNum1,int newNum2,ref SpriteText cText){
		// Formats "current/max"; for example, 50 and 200 become "50/200".
		string tempStr = newNum1+"/"+newNum2;
		
		if(cText.Text != tempStr ){
			cText.Text = tempStr;
		}
	}
	
	 
	public	void	changeText(){
		// The free-point counter and level come from this class's static fields; every other label
		// below reads the pet's NPCProp.
		changeJudge (PetCanAddNum,ref PetPropNumText1);
		changeJudge (PetLv,ref LvText);
		
		changeJudge (UsePet.GetComponent<NPCProp>().NPCpowerNum,ref powerText);
		changeJudge (UsePet.GetComponent<NPCProp>().NPCagilityNum,ref agilityText);
		changeJudge (UsePet.GetComponent<NPCProp>().NPCatt_physicalNum,ref att_physicalText);
		changeJudge (UsePet.GetComponent<NPCProp>().NPCdef_physicalNum,ref def_physicalText);
		changeJudge (UsePet.GetComponent<NPCProp>().NPChitNum,ref hitText);
		changeJudge (UsePet.GetComponent<NPCProp>().NPCcritNum,ref critText);
		changeJudge (UsePet.GetComponent<NPCProp>().NPCwitNum,ref witText);
		changeJudge (UsePet.GetComponent<NPCProp>().NPCtoughnessNum,ref toughnessText);
		changeJudge (UsePet.GetComponent<NPCProp>().NPCatt_magicNum,ref att_magicText);
		changeJudge (UsePet.GetComponent<NPCProp>().NPCdef_magicNum,ref def_magicText);
		changeJudge (UsePet.GetComponent<NPCProp>().NPCpreciseNum,ref preciseText);
		changeJudge (UsePet.GetComponent<NPCProp>().NPCdodgeNum,ref dodgeText);
		changeJudge (UsePet.GetComponent<NPCProp>().NPCWLGJNum, ref wlgjText);
		changeJudge (UsePet.GetComponent<NPCProp>().NPCMFGJNum, ref mfgjText);
		changeJudge (UsePet.GetComponent<NPCProp>().NPCBJNum,ref bjText);
		changeJudge (UsePet.GetComponent<NPCProp>().NPCSBNum,ref sbText);
		
		changeJudge (UsePet.GetComponent<NPCProp>().NPCDKNum, ref dkText);
		changeJudge (UsePet.GetComponent<NPCProp>().NPCFYNum,ref fyText);
		changeJudge (UsePet.GetComponent<NPCProp>().NPCWMNum,ref wmText);
		changeJudge (UsePet.GetComponent<NPCProp>().NPCMMNum,ref mmText);
		
		
		changeJudge (UsePet.GetComponent<NPCProp>().NPCJZNum,ref jzText);
		changeJudge (UsePet.GetComponent<NPCProp>().NPCMZNum,ref mzText);

  
		// The HP and EXP bars are refreshed last, as part of every label update.
		initPetBar();
	}
	public	void	initPetBar(){
		changeJudge2(PetHP,UsePet.GetComponent<NPCProp>().NPCAllHpNum,ref HpNumText);
		changeJudge2(PetEXP,UsePet.GetComponent<NPCProp>().NPCAllExpNum,ref ExpNumText);

		// Multiplying by a float before dividing keeps the fraction; for example, 50 HP of 200
		// gives 0.25, where integer division would give 0.
		HPPropRect.Value=(PetHP*1.0f)/UsePet.GetComponent<NPCProp>().NPCAllHpNum;
		EXPPropRect.Value= (PetEXP*1f)/UsePet.GetComponent<NPCProp>().NPCAllExpNum;
	}
}
