/*
 * Turns keyboard, touch and mouse input into public static direction, attack and skill flags on
 * every physics step, and counts down two timed skills. FixedUpdate clears the flags and the
 * 13-slot DirJudge array, then, unless OperateLock is set, runs keyControl, fingerControl and
 * mouseControl in that order; each handler only sets flags to true, so their results add up.
 * mouseControl does nothing while fingerControl counted any touch. After
 * TeachStep.instence.TeachLogic runs, each slot whose pressed state changed since the previous
 * step swaps its button sprite. Start must run first, because it allocates the arrays and finds
 * the scene objects by name.
 */
using UnityEngine;

public class Controler : MonoBehaviour {
	private Vector3 mousePos ;
	private bool touchbut ;
	private bool showDir;
	private bool showAtk ;
	private GameObject UIcamera ;
	private GameObject fist ;
	public  SpriteRenderer[] DirRenderer;
	public  SpriteRenderer[] SkillIcon;
	/// <summary>
	/// Countdown labels for the skills, found as "SkillCD1" to "SkillCD4" and indexed like
	/// SkillIcon.
	/// </summary>
	private SpriteText[] SkillCD;

	/// <summary>
	/// Set when the pressed vertical input matches the role's vertical orientation: up while
	/// RoleRect.UpDownFlip is false, down while it is true.
	/// </summary>
	public  static bool UpDir = false;
	public static bool DownDir ;
	public static bool LeftDir ;
	public static bool RightDir ;
	/// <summary>
	/// 0 means no horizontal input this step. Left gives 2 and right gives 1, swapped while
	/// RoleRect.LeftRightFlip is true; for example, "a" without flip gives 2 and with flip gives 1.
	/// </summary>
	public static int nowdir;

	public static bool InAtk ;
	public static bool InSkill1 ;
	public static bool InSkill2 ;
	public static bool InSkill3 ;
	public static bool InSkill4 ;
	/// <summary>
	/// While true, FixedUpdate reads no input at all. Start sets it true, so input stays off until
	/// other code clears it.
	/// </summary>
	public static bool OperateLock;
	public static bool InTeach;

	/// <summary>
	/// Assigned in Start, so it is null until the first Controler has started.
	/// </summary>
	public static Controler instence { get; private set; }

	
	public  Sprite Dir1Nomal ;
	public  Sprite Dir1Press ;
	public  Sprite Dir2Nomal ;
	public  Sprite Dir2Press ;
	/// <summary>
	/// Pressed flags for this step: 0 up, 1 down, 2 left, 3 right, 4 to 7 the diagonals in
	/// DirRenderer order, 8 attack, 9 to 12 skills 1 to 4. OldDirJudge holds the previous step's
	/// copy.
	/// </summary>
	public bool[] DirJudge;
	public bool[] OldDirJudge;
	private GameObject AllDirBut ;
	private GameObject AllATKBut ;
	 private int fingerCount ;
	/// <summary>
	/// Both counters are in FixedUpdate steps, and 0 means the skill can be cast again. A cast sets
	/// 3000, and the label shows the count divided by 50.
	/// </summary>
	public static int HuDunTime;
	public static int SummonTime;
	public GameObject SoulbeastObj;
	public GameObject HudunObj;
	public SmoothMoves.BoneAnimation SolebeastAni;
	/// <summary>
	/// 0 while clip 0 of the summon animation plays, 1 once FixedUpdate has switched to clip 1.
	/// </summary>
	public int NowbeastSta;
	/// <summary>
	/// While true, every direction input is ignored; attack and skill input still work.
	/// </summary>
	public bool BeIntervolution ;
	// Use this for initialization
	void  Start () {
		instence = this;
		OperateLock = true;
		// The array sizes match the slot layout above; any arrays assigned in the inspector are
		// replaced here.
		DirJudge = new bool[13];
		OldDirJudge = new bool[13];
		DirRenderer = new SpriteRenderer[8];
		SkillIcon = new SpriteRenderer[4];
		SkillCD = new SpriteText[4];
		for(int i =0;i<13;i++){
			DirJudge[i]=false;
			OldDirJudge[i]=false;
		}
		// Must follow the allocations above because it fills DirRenderer, SkillIcon and SkillCD.
		inititm();

		// In Stage_0 the attack panel starts hidden, and both input handlers refuse to show it
		// there.
		if(Application.loadedLevelName=="Stage_0"){
			AllATKBut.SetActive(false);
		}
	}
	private void inititm(){

		UIcamera = GameObject.Find("UICamera");
		fist = GameObject.Find("fist");
		AllDirBut = GameObject.Find("AllDirBut");
		AllATKBut = GameObject.Find("AllATKBut");
		// Indexes match DirJudge slots 0 to 7, so Down1 goes to index 1 even though it is assigned
		// later.
		DirRenderer[0] = GameObject.Find("Up1").GetComponent<SpriteRenderer>();
		DirRenderer[2] = GameObject.Find("Left1").GetComponent<SpriteRenderer>();
		DirRenderer[3] = GameObject.Find("Right1").GetComponent<SpriteRenderer>();
		DirRenderer[4] = GameObject.Find("UpLeft1").GetComponent<SpriteRenderer>();
		DirRenderer[5] = GameObject.Find("UpRight1").GetComponent<SpriteRenderer>();
		DirRenderer[1] = GameObject.Find("Down1").GetComponent<SpriteRenderer>();
		DirRenderer[6] = GameObject.Find("DownLeft1").GetComponent<SpriteRenderer>();
		DirRenderer[7] = GameObject.Find("DownRight1").GetComponent<SpriteRenderer>();
		// Every icon is hidden first; each one is shown again only if its skill entry in
		// RoleProp.SkillAddNum (3, 5, 8, 12) is above zero.
		for(int i =0;i<4;i++){
			SkillIcon[i] = GameObject.Find("SkillIcon"+(i+1)).GetComponent<SpriteRenderer>();
			SkillCD[i] = GameObject.Find("SkillCD"+(i+1)).GetComponent<SpriteText>();
			SkillIcon[i].gameObject.SetActive(false);
		}
		if(RoleProp.SkillAddNum[3].AddNum>0){
			SkillIcon[0].gameObject.SetActive(true);
		}
		if(RoleProp.SkillAddNum[5].AddNum>0){
			SkillIcon[1].gameObject.SetActive(true);
		}
		if(RoleProp.SkillAddNum[8].AddNum>0){
			SkillIcon[2].gameObject.SetActive(true);
		}
		if(RoleProp.SkillAddNum[12].AddNum>0){
			SkillIcon[3].gameObject.SetActive(true);
		}
		HudunObj = GameObject.Find("defense");
		SoulbeastObj = GameObject.Find("soul_beast");
		// GameObject.Find does not return inactive objects, so these lookups have to happen before
		// the objects are deactivated.
		HudunObj.SetActive(false);
		SoulbeastObj.SetActive(false);
		SolebeastAni = SoulbeastObj.GetComponent<SmoothMoves.BoneAnimation>();

	}



	// Update is called once per frame
	void Update () {
	}
	void FixedUpdate(){
		// While a menu is open or the role is dead the whole step is skipped: the flags keep their
		// last values and both timers pause.
		if(!GameUI.InMenu&&RoleProp.roleLive){

			// Copy first, then clear, so the sprite loop below can compare this step with the last
			// one.
			for(int i=0;i<13;i++){
				OldDirJudge[i] = DirJudge[i];
				DirJudge[i]=false;
			}
			nowdir = 0;
			UpDir = false;
			InAtk =false;
			InSkill1 = false;
			InSkill2 = false;
			InSkill3 = false;
			InSkill4 = false;
			if(!OperateLock){
				keyControl();
				fingerControl();
				mouseControl();
			}

			// Runs after the input handlers, so it sees this step's flags, and it runs even while
			// OperateLock is set.
			TeachStep.instence.TeachLogic();
			// Only changes of state swap sprites. Slots 0 to 3 use the Dir1 sprites and slots 4 to
			// 7 the Dir2 sprites; slots 8 and above change nothing here.
			for(int i =0;i<13;i++){
				if(OldDirJudge[i]!=DirJudge[i]){
					if(DirJudge[i]){
						if(i<4){
							DirRenderer[i].sprite = Dir1Press;
						}else if(i<8){
							DirRenderer[i].sprite = Dir2Press;
						}else if(i==8){
						}
					}else{
						if(i<4){
							DirRenderer[i].sprite = Dir1Nomal;
						}else if(i<8){
							DirRenderer[i].sprite = Dir2Nomal;
						}else if(i==8){
						}
					}
				}
			}


			// A cast starts at 3000, so the first label is "60", updated every 50 steps. When the
			// count reaches 1000 (after 2000 steps) the beast hides; the last 1000 steps are
			// cooldown, and at 0 the icon turns white and the label clears.
			if(SummonTime>0){
				// Switches to clip 1 once, after clip 0 has finished playing.
				if(NowbeastSta==0&&!SolebeastAni.isPlaying){
					NowbeastSta = 1;
					SolebeastAni.Play(1);
				}
				// Mirrors the beast by RoleControl.FaceDir and places it 50 units behind the role.
				SoulbeastObj.transform.localScale=new Vector3(RoleControl.FaceDir,1,1);
				SoulbeastObj.transform.localPosition=new Vector3(RoleControl.FaceDir*-50,0,0);
				if(SummonTime%50==0){
					SkillCD[1].Text=(SummonTime/50).ToString();
				}
				SummonTime--;
				if(SummonTime==1000){
					SoulbeastObj.SetActive(false);
				}else if(SummonTime ==0){
					SkillIcon[1].color = Color.white;
					SkillCD[1].Text =string.Empty;
				}else{
				}
			}
			// The shield ends when the count equals 1500 - (level-1)*250. Level 1 gives 1500, so
			// the shield lasts 1500 steps; level 3 gives 1000, so it lasts 2000. The icon resets
			// at 0.
			if(HuDunTime>0){
				HudunObj.transform.localScale=new Vector3(RoleControl.FaceDir,1,1);
				if(HuDunTime%50==0){
					SkillCD[2].Text=(HuDunTime/50).ToString();
				}
				HuDunTime--;
				if(HuDunTime == (1500- (RoleProp.SkillAddNum[8].AddNum-1)*5*50) ){
					RoleProp.HuDunNum=0;
					RoleProp.HaveHuDun=false;
					RoleProp.instence.ChangeProp();
					HudunObj.SetActive(false);
				}else if(HuDunTime ==0){
					SkillIcon[2].color = Color.white;
					SkillCD[2].Text =string.Empty;
				}else{
				}
			}
		}
	}
	/// <summary>
	/// H sets only InAtk, not DirJudge[8], so the attack button sprite does not react to the key.
	/// A, D, W and S act like the Left1, Right1, Up1 and Down1 buttons.
	/// </summary>
	private void keyControl(){
		if(Input.GetKey("h")){
			InAtk = true;				
		}
		if(Input.GetKey("a")&&!BeIntervolution){
			if(RoleRect.LeftRightFlip){
				nowdir = 1;
			}else{
				nowdir = 2;
			}
			if(!DirJudge[2]){
				DirJudge[2]=true;
			}
		}
		// With A and D held together, this later check wins, so nowdir follows D.
		if(Input.GetKey("d")&&!BeIntervolution){
			if(RoleRect.LeftRightFlip){
				nowdir = 2;
			}else{
				nowdir = 1;
			}
			if(!DirJudge[3]){
				DirJudge[3]=true;
			}
		}
		if(Input.GetKey("w")&&!BeIntervolution){
			if(!RoleRect.UpDownFlip){
				UpDir = true;
			}
			if(!DirJudge[0]){
				DirJudge[0]=true;
			}
		}
		if(Input.GetKey("s")&&!BeIntervolution){
			if(RoleRect.UpDownFlip){
				UpDir = true;
			}
			if(!DirJudge[1]){
				DirJudge[1]=true;
			}
		}
	}
	
	/// <summary>
	/// For each touch, one raycast on the ShowButUI layer reveals hidden panels and another on the
	/// NewUI layer hits a button by name. Touches add up, so one finger can hold a direction while
	/// another attacks. fingerCount is what mouseControl checks.
	/// </summary>
	private void fingerControl(){
		// showDir and showAtk become true only when a touch newly reveals a panel this step.
		fingerCount =0;showDir = false;showAtk =false;
		foreach(var touch in Input.touches){
			fingerCount ++;
			Ray ray = UIcamera.camera.ScreenPointToRay(touch.position);
			RaycastHit hit;
			bool showdir = Physics.Raycast(ray,
			                           out hit,
			                           100,
			                           1 << LayerMask.NameToLayer("ShowButUI"));
			if(showdir){
				if(hit.transform.name =="AllRect"){
					if(!AllDirBut.activeInHierarchy){
						showDir = true;
						AllDirBut.SetActive(true);
					}
				}
				if(hit.transform.name =="AllATKRect"&&Application.loadedLevelName!="Stage_0"){
					if(!AllATKBut.activeInHierarchy){
						showAtk = true;
						AllATKBut.SetActive(true);
					}
				}
				// Touching the skill 1 area on this layer also reveals the attack panel.
				if(hit.transform.name =="button_skill1"&&Application.loadedLevelName!="Stage_0"){
					if(!AllATKBut.activeInHierarchy){
						showAtk = true;
						AllATKBut.SetActive(true);
					}
				}
			}
			RaycastHit hit2;
			touchbut = Physics.Raycast(ray,
			                           out hit2,
			                           100,
			                           1 << LayerMask.NameToLayer("NewUI"));
			if(touchbut){
				switch(hit2.transform.name){
				// The case names are the same object names as the direction renderers, and each
				// case mirrors keyControl.
				case "Up1":if(!BeIntervolution){
						if(!RoleRect.UpDownFlip){
							UpDir = true;
						}else{
						}
						if(!DirJudge[0]){
							DirJudge[0]=true;
						}
					}
					break;
				case "Down1":if(!BeIntervolution){
						if(!RoleRect.UpDownFlip){
						}else{
							UpDir = true;
						}
						if(!DirJudge[1]){
							DirJudge[1]=true;
						}
					}
					break;
				case "Left1":if(!BeIntervolution){
						if(RoleRect.LeftRightFlip){
							nowdir = 1;
						}else{
							nowdir = 2;
						}
						if(!DirJudge[2]){
							DirJudge[2]=true;
						}
					}
					break;
				case "Right1":if(!BeIntervolution){
						if(RoleRect.LeftRightFlip){
							nowdir = 2;
						}else{
							nowdir = 1;
						}
						if(!DirJudge[3]){
							DirJudge[3]=true;
						}
					}
					break;
				case "UpLeft1":if(!BeIntervolution){
						if(RoleRect.LeftRightFlip){
							nowdir = 1;
						}else{
							nowdir = 2;
						}
						if(!RoleRect.UpDownFlip){
							UpDir = true;
						}
						if(!DirJudge[4]){
							DirJudge[4]=true;
						}
					}
					break;
				case "UpRight1":if(!BeIntervolution){
						if(RoleRect.LeftRightFlip){
							nowdir = 2;
						}else{
							nowdir = 1;
						}
						if(!RoleRect.UpDownFlip){
							UpDir = true;
						}
						if(!DirJudge[5]){
							DirJudge[5]=true;
						}
					}
					break;
				case "DownLeft1":if(!BeIntervolution){
						if(RoleRect.LeftRightFlip){
							nowdir = 1;
						}else{
							nowdir = 2;
						}
						if(!RoleRect.UpDownFlip){
						}else{
							UpDir = true;
						}
						if(!DirJudge[6]){
							DirJudge[6]=true;
						}
					}
					break;
				case "DownRight1":if(!BeIntervolution){
						if(RoleRect.LeftRightFlip){
							nowdir = 2;
						}else{
							nowdir = 1;
						}
						if(!RoleRect.UpDownFlip){
						}else{
							UpDir = true;
						}
						if(!DirJudge[7]){
							DirJudge[7]=true;
						}
					}
					break;
				case "ATTACK1":InAtk = true;
					if(!DirJudge[8]){
						DirJudge[8]=true;
					}
					break;
				case "button_skill1":
					// A cast needs a skill level above zero and current MP strictly above the cost
					// in ItmProp.MPUseNum. Here the MP bar only shows the current ratio; nothing
					// is subtracted.
					if(RoleProp.SkillAddNum[3].AddNum>0&&RoleProp.RoleNowMpNum>ItmProp.MPUseNum[0]){
						RoleProp.instence.mpBar.Value = RoleProp.RoleNowMpNum*1f/RoleProp.RoleAllMpNum;
						InSkill1 = true;
						if(!DirJudge[9]){
							DirJudge[9]=true;
						}
					}
					break;
				case "button_skill2":
					// Only castable while SummonTime is 0, so at most once per 3000 steps. The
					// shield amount is 1000 + (level-1)*500; level 3 gives 2000, which is also
					// added to HP before ChangeProp.
					if(SummonTime==0&&RoleProp.SkillAddNum[5].AddNum>0&&RoleProp.RoleNowMpNum>ItmProp.MPUseNum[1]){
						RoleProp.instence.mpBar.Value = RoleProp.RoleNowMpNum*1f/RoleProp.RoleAllMpNum;
						InSkill2 = true;
						SummonTime = 3000;
						SkillIcon[1].color = Color.black;
						RoleProp.HuDunNum= 1000+ (RoleProp.SkillAddNum[5].AddNum-1)*500;
						RoleProp.RoleNowHpNum+= 1000+ (RoleProp.SkillAddNum[5].AddNum-1)*500;
						RoleProp.instence.ChangeProp();
						if(!DirJudge[10]){
							DirJudge[10]=true;
						}
						SoulbeastObj.SetActive(true);
						NowbeastSta = 0;
						SolebeastAni.Play(0);
					}
					break;
				case "button_skill3":
					// Only castable while HuDunTime is 0. HaveHuDun stays true until the threshold
					// in FixedUpdate clears it.
					if(HuDunTime==0&&RoleProp.SkillAddNum[8].AddNum>0&&RoleProp.RoleNowMpNum>ItmProp.MPUseNum[2]){
						RoleProp.instence.mpBar.Value = RoleProp.RoleNowMpNum*1f/RoleProp.RoleAllMpNum;
						InSkill3 = true;
						SkillIcon[2].color = Color.black;
						HuDunTime = 3000;
						RoleProp.HaveHuDun =true;
						if(!DirJudge[11]){
							DirJudge[11]=true;
						}
						HudunObj.SetActive(true);
					}
					break;
				case "button_skill4":
					if(RoleProp.SkillAddNum[12].AddNum>0&&RoleProp.RoleNowMpNum>ItmProp.MPUseNum[3]){
						RoleProp.instence.mpBar.Value = RoleProp.RoleNowMpNum*1f/RoleProp.RoleAllMpNum;
						InSkill4 = true;
						if(!DirJudge[12]){
							DirJudge[12]=true;
						}
					}
					break;
				default:
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Runs only when no touch was counted. Hovering is enough to reveal panels, but buttons react
	/// only while the left mouse button is held.
	/// </summary>
	private void mouseControl(){
		if(fingerCount ==0){
			Ray ray = UIcamera.camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			// Unlike in fingerControl, showDir here is true for any hit on the layer, not only for
			// a newly shown panel.
			showDir = Physics.Raycast(ray,
		                               out hit,
		                               100,
		                               1 << LayerMask.NameToLayer("ShowButUI"));
			if(showDir){
				if(hit.transform.name =="AllRect"){
					if(!AllDirBut.activeInHierarchy){
						AllDirBut.SetActive(true);
					}
				}
				if(hit.transform.name =="AllATKRect"&&Application.loadedLevelName!="Stage_0"){
					if(!AllATKBut.activeInHierarchy){
						AllATKBut.SetActive(true);
					}
				}
				if(hit.transform.name =="button_skill1"&&Application.loadedLevelName!="Stage_0"){
					if(!AllATKBut.activeInHierarchy){
						AllATKBut.SetActive(true);
					}
				}
			}else{
			}
			if(Input.GetMouseButton(0)){
			RaycastHit hit2;
			touchbut = Physics.Raycast(ray,
			                              out hit2,
			                              100,
			                              1 << LayerMask.NameToLayer("NewUI"));
				if(touchbut){
					switch(hit2.transform.name){
					case "Up1":if(!BeIntervolution){
							if(!RoleRect.UpDownFlip){
								UpDir = true;
							}else{
							}
							if(!DirJudge[0]){
								DirJudge[0]=true;
							}
						}
						break;
					case "Down1":if(!BeIntervolution){
							if(!RoleRect.UpDownFlip){
							}else{
								UpDir = true;
							}
							if(!DirJudge[1]){
								DirJudge[1]=true;
							}
						}
						break;
					case "Left1":if(!BeIntervolution){
							if(RoleRect.LeftRightFlip){
								nowdir = 1;
							}else{
								nowdir = 2;
							}
							if(!DirJudge[2]){
								DirJudge[2]=true;
							}
						}
						break;
					case "Right1":if(!BeIntervolution){
							if(RoleRect.LeftRightFlip){
								nowdir = 2;
							}else{
								nowdir = 1;
							}
							if(!DirJudge[3]){
								DirJudge[3]=true;
							}
						}
						break;
					case "UpLeft1":if(!BeIntervolution){
							if(RoleRect.LeftRightFlip){
								nowdir = 1;
							}else{
								nowdir = 2;
							}
							if(!RoleRect.UpDownFlip){
								UpDir = true;
							}else{
							}
							if(!DirJudge[4]){
								DirJudge[4]=true;
							}
						}
						break;
					case "UpRight1":if(!BeIntervolution){
							if(RoleRect.LeftRightFlip){
								nowdir = 2;
							}else{
								nowdir = 1;
							}
							if(!RoleRect.UpDownFlip){
								UpDir = true;
							}else{
							}
							if(!DirJudge[5]){
								DirJudge[5]=true;
							}
						}
						break;
					case "DownLeft1":if(!BeIntervolution){
							if(RoleRect.LeftRightFlip){
								nowdir = 1;
							}else{
								nowdir = 2;
							}
							if(!RoleRect.UpDownFlip){
							}else{
								UpDir = true;
							}
							if(!DirJudge[6]){
								DirJudge[6]=true;
							}
						}
						break;
					case "DownRight1":if(!BeIntervolution){
							if(RoleRect.LeftRightFlip){
								nowdir = 2;
							}else{
								nowdir = 1;
							}
							if(!RoleRect.UpDownFlip){
							}else{
								UpDir = true;
							}
							if(!DirJudge[7]){
								DirJudge[7]=true;
							}
						}
						break;
					case "ATTACK1":InAtk = true;
						if(!DirJudge[8]){
							DirJudge[8]=true;
						}
						break;
					case "button_skill1":
						if(RoleProp.SkillAddNum[3].AddNum>0&&RoleProp.RoleNowMpNum>ItmProp.MPUseNum[0]){
							RoleProp.instence.mpBar.Value = RoleProp.RoleNowMpNum*1f/RoleProp.RoleAllMpNum;
							InSkill1 = true;
							if(!DirJudge[9]){
								DirJudge[9]=true;
							}
						}
						break;
					case "button_skill2":
						if(SummonTime==0&&RoleProp.SkillAddNum[5].AddNum>0&&RoleProp.RoleNowMpNum>ItmProp.MPUseNum[1]){
							RoleProp.instence.mpBar.Value = RoleProp.RoleNowMpNum*1f/RoleProp.RoleAllMpNum;
							InSkill2 = true;
							SummonTime = 3000;
							SkillIcon[1].color = Color.black;
							RoleProp.HuDunNum= 1000+ (RoleProp.SkillAddNum[5].AddNum-1)*500;
							RoleProp.RoleNowHpNum+= 1000+ (RoleProp.SkillAddNum[5].AddNum-1)*500;
							RoleProp.instence.ChangeProp();
							if(!DirJudge[10]){
								DirJudge[10]=true;
							}
							SoulbeastObj.SetActive(true);
							NowbeastSta = 0;
							SolebeastAni.Play(0);
						}
						break;
					case "button_skill3":
						if(HuDunTime==0&&RoleProp.SkillAddNum[8].AddNum>0&&RoleProp.RoleNowMpNum>ItmProp.MPUseNum[2]){
							RoleProp.instence.mpBar.Value = RoleProp.RoleNowMpNum*1f/RoleProp.RoleAllMpNum;
							InSkill3 = true;
							SkillIcon[2].color = Color.black;
							HuDunTime = 3000;
							RoleProp.HaveHuDun =true;
							if(!DirJudge[11]){
								DirJudge[11]=true;
							}
							HudunObj.SetActive(true);
						}
						break;
					case "button_skill4":
						if(RoleProp.SkillAddNum[12].AddNum>0&&RoleProp.RoleNowMpNum>ItmProp.MPUseNum[3]){
							RoleProp.instence.mpBar.Value = RoleProp.RoleNowMpNum*1f/RoleProp.RoleAllMpNum;
							InSkill4 = true;
							if(!DirJudge[12]){
								DirJudge[12]=true;
							}
						}
						break;
					default:
						break;
					}
				}
			}
		}
	}

}
