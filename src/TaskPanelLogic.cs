/*
 * Runs an NPC task dialog that lists up to three tasks for the NPC in NpcNum and moves each task
 * through its states. ReciveNpc clears the slots, haveTaskJudge fills them through initTaskInfo,
 * and hideTaskBut hides empty ones. Choosing a slot runs MenuSta_OPRRadio, which shows a talk
 * sequence or the description and rewards from showTask, depending on the task's TaskState.
 * Accept, finish, talk and back act in MenuSta_OPR once their press animation ends. FixedUpdate
 * slides the slot buttons, steps the white fade and re-checks item-collection tasks every tick,
 * and haveTaskId is static, so every instance shares it.
 */
using UnityEngine;
using MyNamespace;

public class TaskPanelLogic : MonoBehaviour
{
	
	public UIButton NPCTaskBack;
	public UIButton TaskAcceptBut;
	public UIButton TaskFinBut;
	public UIButton TaskTalkBut;
	public UIPanel  AllTaskPanel;
	
	public GameObject AllTaskCho;
	public GameObject AllTaskInfo;
	
	
	/// <summary>
	/// The three task slot buttons. Slot i shows the task whose id is in haveTaskId[i].
	/// </summary>
	public UIRadioBtn[] TaskCho=new UIRadioBtn[3];
	public UIRadioBtn[] TaskRawardItm=new UIRadioBtn[2];
	
	/// <summary>
	/// A slot id of -1 marks an empty slot. initTaskInfo fills slots in order, from 0 upward.
	/// </summary>
	public static int[] haveTaskId=new int[3];
	public SpriteText[] TaskNameText = new SpriteText[3];
	public SpriteText TaskText;
	public SpriteText ExpAndGoldText;
	
	public GameObject ItmPropBG;
	public SpriteText[] TaskItmNum = new SpriteText[2];
	public SpriteRenderer[] RawardItmIcon = new SpriteRenderer[2];
	public SpriteText RawardItmName;
	public SpriteText RawardItmProp;
	
	private bool ButtonLock;
	private string ButtonName;
	public bool IsChoTask;
	/// <summary>
	/// 0 leaves the slots still. 1 slides the chosen slot up and the others out to the side. 2
	/// brings all three back to the list layout.
	/// </summary>
	public int ChoMoveSta;
	/// <summary>
	/// Lerp parameter that grows by 5 per second of step time, so a slide completes once it reaches
	/// 1, which takes about 0.2 s.
	/// </summary>
	private float ChoMoveTime;
	
	private int TaskIndex;
	private int TaskItmIndex;
	
	public int NpcNum;
	public bool npcHaveTask;
	private bool inTaskTalk;
	/// <summary>
	/// The talk line shown has id StartTaskTalkNum+NowTaskTalkNum, and the sequence has
	/// AllTaskTalkNum lines.
	/// </summary>
	private int StartTaskTalkNum;
	private int NowTaskTalkNum;
	private int AllTaskTalkNum;
	
	/// <summary>
	/// Counts FixedUpdate ticks, not seconds.
	/// </summary>
	private int TurnWthiteTime;
	/// <summary>
	/// 1 fades WhiteRect in and ends at 2. 3 fades it out and ends at 4. Any other value leaves the
	/// colour alone.
	/// </summary>
	public int TurnWthiteState;
	public SpriteRenderer WhiteRect;
	/// <summary>
	/// Marks which of the five required item entries the bag already satisfies. It is reused for
	/// each task that NeedItmTaskJudge2 checks.
	/// </summary>
	public bool[] isfin=new bool[5];
	public static TaskPanelLogic instence { get; private set; }
	// Use this for initialization
	void Start ()
	{
		// instence is set only here, so it stays null until Start has run.
		instence=this;
		ChoMoveSta=0;
		// Each button is found by its object name. The same name comes back as ButtonName and
		// picks the case in MenuSta_OPR, so scene names must match those case labels.
		SetButton(ref NPCTaskBack,"NPCTaskBack",Button_Listen1);
		SetButton(ref TaskAcceptBut,"TaskAcceptBut",Button_Listen1);
		SetButton(ref TaskFinBut,"TaskFinBut",Button_Listen1);
		SetButton(ref TaskTalkBut,"TaskTalkBut",Button_Listen1);
		
		for (int i=0;i<3;i++){
			SetButton(ref TaskCho[i],"TaskCho"+i,Button_Listen2);
		}
		for (int i=0;i<2;i++){
			SetButton(ref TaskRawardItm[i],"TaskRawardItm"+i,Button_Listen2);
		}
		
		AllTaskPanel=GameObject.Find("AllTaskPanel").GetComponent<UIPanel>();
		AllTaskCho=GameObject.Find("AllTaskCho");
		AllTaskInfo=GameObject.Find("AllTaskInfo");
		inTaskTalk=false;
		
	}
	
	void FixedUpdate ()
	{
		if (ChoMoveSta==1){
			// Lerp clamps t to 1, so once the slide finishes, further ticks keep the slots at
			// their targets. With the default 0.02 s step, ChoMoveTime rises 0.1 per tick and the
			// slide ends after 10 ticks.
			ChoMoveTime+=5f*Time.deltaTime;
			for (int i=0;i<3;i++){
				if (TaskIndex==i){
					// The chosen slot lerps from its current y toward 180 each tick, so it eases
					// in rather than moving at a steady rate.
					TaskCho[i].transform.localPosition=new Vector3(TaskCho[i].transform.localPosition.x,Mathf.Lerp(TaskCho[i].transform.localPosition.y,180f,ChoMoveTime),TaskCho[i].transform.localPosition.z);
				}
				else{
					// Every other slot moves on x linearly from 150 to 800, off to the side of the
					// list.
					TaskCho[i].transform.localPosition=new Vector3(Mathf.Lerp(150f,800f,ChoMoveTime),TaskCho[i].transform.localPosition.y,TaskCho[i].transform.localPosition.z);
				}
			}
		}
		else if (ChoMoveSta==2){
			ChoMoveTime+=5f*Time.deltaTime;
			for (int i=0;i<3;i++){
				// Both axes lerp from the current position, so slots 0, 1 and 2 settle at y 180,
				// 120 and 60. This is the same layout ReciveNpc sets.
				TaskCho[i].transform.localPosition=new Vector3(Mathf.Lerp(TaskCho[i].transform.localPosition.x,150f,ChoMoveTime),Mathf.Lerp(TaskCho[i].transform.localPosition.y,180-i*60,ChoMoveTime),TaskCho[i].transform.localPosition.z);
			}
		}
		TurnWhite();
		// Runs every tick, so a collection task tracks the bag as it changes. It can drop back
		// from 2 to 1 if items are lost.
		NeedItmTaskJudge2();
	}
	
	private void SetButton(ref UIButton Button,string ObjName,EZValueChangedDelegate del)
	{
		Button=GameObject.Find(ObjName).GetComponent<UIButton>();
		Button.SetValueChangedDelegate(del);
	}
	private void SetButton(ref UIRadioBtn Button,string ObjName,EZValueChangedDelegate del)
	{
		Button=GameObject.Find(ObjName).GetComponent<UIRadioBtn>();
		Button.SetValueChangedDelegate(del);
	}
	
	private void Button_Listen1(IUIObject obj)
	{
		// ButtonLock ignores further presses until the 0.2 s press animation calls MenuSta_OPR, so
		// each press acts once. An ignored press leaves ButtonName as it was.
		if(!ButtonLock)
		{
			ButtonLock = true;
			ButtonName = obj.name;
            AnimateScale.Do(obj.gameObject, EZAnimation.ANIM_MODE.To, 
                            new Vector3(0.9f, 0.9f, 1), new Vector3(1,1,1), 
                            EZAnimation.backInOut, 0.2f,0,
                            null, MenuSta_OPR);	
		}
	}
	private void MenuSta_OPR(EZAnimation anmt)
	{
		ButtonLock=false;
		// ButtonName was stored by Button_Listen1 when the press began, and this runs when that
		// press animation ends.
		switch (ButtonName){
		case "TaskTalkBut":
			int ID=haveTaskId[TaskIndex];
			// Example with AllTaskTalkNum 3: the first two presses show lines start+1 and start+2,
			// and the third press ends the talk.
			if (NowTaskTalkNum+1<AllTaskTalkNum){
				NowTaskTalkNum++;
				TaskText.Text=ConfObj.CreateById<GameTalkObj>(StartTaskTalkNum+NowTaskTalkNum).TalkText;
			}
			else{
				// An in-progress task becomes complete (state 2) when its end talk finishes. The
				// talk then gives way to the task description.
				if (RoleProp.PlayerTask[haveTaskId[TaskIndex]].TaskState==1){
					RoleProp.PlayerTask[haveTaskId[TaskIndex]].TaskState=2;
					TaskNameText[TaskIndex].Text=ConfObj.CreateById<GameTaskObj>(ID).TaskName+"(完成)";
					TaskNameText[TaskIndex].SetColor(Color.green);
				}
				showTask();
			}
			break;
		case "TaskAcceptBut":	
			int id=haveTaskId[TaskIndex];
				// A negative id means the chosen slot is empty, so nothing happens.
				if (id>=0){
					RoleProp.PlayerTask[haveTaskId[TaskIndex]].TaskState=1;
					// Checks the bag at once, so a collection task whose items are already held
					// shows as complete as soon as it is accepted.
					NeedItmTaskJudge2();
					if (RoleProp.PlayerTask[haveTaskId[TaskIndex]].TaskState==1){
						TaskNameText[TaskIndex].Text=ConfObj.CreateById<GameTaskObj>(id).TaskName+"(进行中)";
						TaskNameText[TaskIndex].SetColor(Color.white);
					}
					else if (RoleProp.PlayerTask[haveTaskId[TaskIndex]].TaskState==2){
						TaskNameText[TaskIndex].Text=ConfObj.CreateById<GameTaskObj>(id).TaskName+"(完成)";
						TaskNameText[TaskIndex].SetColor(Color.green);
					}
					// Clears the selection and rebuilds the slot list. If the NPC has nothing
					// left, the panel closes and Controler.OperateLock is released.
					IsChoTask=true;
					AllTaskInfo.SetActive(false);
					for (int i=0;i<3;i++){
						TaskCho[i].Value=false;
					}
					ReciveNpc();
					if (!npcHaveTask){
						AllTaskPanel.Dismiss();
						Controler.OperateLock=false;
						TaskAcceptBut.gameObject.SetActive(false);	
					}
				}
			break;
		case "TaskFinBut":	
			if (haveTaskId[TaskIndex]>=0){
				int Id=haveTaskId[TaskIndex];
				// Only a complete task (state 2) can be turned in. It becomes 3, which also lets
				// haveTaskJudge offer tasks that name it as their prerequisite.
				if (RoleProp.PlayerTask[Id].TaskState==2){
					RoleProp.PlayerTask[Id].TaskState=3;
					
					TaskFinBut.gameObject.SetActive(false);
					
					// Gold and exp come from RoleProp.UseTaskProp, while item rewards and the
					// follow-up task come from the GameTaskObj config.
					RoleProp.instence.getExpAndGold(RoleProp.UseTaskProp[Id].gold,RoleProp.UseTaskProp[Id].exp);
					if (Id==6){
						TeachStep.TeachStepNum=20;
					}
					// An AddTaskID above 0 moves the follow-up task straight to state 1, accepted,
					// without going through the offer step.
					if (ConfObj.CreateById<GameTaskObj>(Id).AddTaskID>0){
						int TaskId=ConfObj.CreateById<GameTaskObj>(Id).AddTaskID;
						RoleProp.PlayerTask[TaskId].TaskState=1;
					}
					if (ConfObj.CreateById<GameTaskObj>(Id).itmId1>0){
						int ItmId=ConfObj.CreateById<GameTaskObj>(Id).itmId1;
						int ItmNum=ConfObj.CreateById<GameTaskObj>(Id).itmNum1;
						RoleProp.instence.AddItm(ItmId,ItmNum);
					}
					if (ConfObj.CreateById<GameTaskObj>(Id).itmId2>0){
						int ItmId=ConfObj.CreateById<GameTaskObj>(Id).itmId2;
						int ItmNum=ConfObj.CreateById<GameTaskObj>(Id).itmNum2;
						RoleProp.instence.AddItm(ItmId,ItmNum);
					}
					// For a collection task (taskType 2), each required item entry with an id
					// above 0 is passed to deleteItm.
					if (ConfObj.CreateById<GameTaskObj>(Id).taskType==2){
						for (int i=0;i<5;i++){
							if (ConfObj.CreateById<GameTaskObj>(Id).needItmId[i]>0){
								RoleProp.instence.deleteItm(ConfObj.CreateById<GameTaskObj>(Id).needItmId[i],0);
							}
						}
					}
					IsChoTask=true;
					AllTaskInfo.SetActive(false);
					for (int i=0;i<3;i++){
						TaskCho[i].Value=false;
					}
					ReciveNpc();
					if (!npcHaveTask){
						AllTaskPanel.Dismiss();
						Controler.OperateLock=false;
					}
				}
			}
			break;
		case "NPCTaskBack":
			// With no task opened, Back closes the panel. With a task open, it only returns to the
			// list, using slide mode 2.
			if (IsChoTask){
				AllTaskPanel.Dismiss();
				Controler.OperateLock=false;
			}
			else{
				ChoMoveSta=2;
				ChoMoveTime=0;
				IsChoTask=true;
				AllTaskInfo.SetActive(false);
				for (int i=0;i<3;i++){
					TaskCho[i].Value=false;
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Radio buttons act at once with no animation, so MenuSta_OPRRadio releases the lock in the
	/// same call.
	/// </summary>
	private void Button_Listen2(IUIObject obj)
	{
		if(!ButtonLock)
		{
			ButtonLock = true;
			ButtonName = obj.name;
			MenuSta_OPRRadio();
		}
	}
	private void MenuSta_OPRRadio()
	{
		ButtonLock=false;
		// Slot button names carry the slot index after the seven-letter prefix. For example,
		// TaskCho2 selects slot 2.
		if (ButtonName.Length>4&&(ButtonName.Substring(0,7))=="TaskCho"){
			TaskIndex=int.Parse(ButtonName.Substring(7));
			
			// Only the switch-on event opens a task. A radio button turning off does nothing.
			if (TaskCho[TaskIndex].Value){
				AllTaskTalkNum=0;
				ChoMoveSta=1;
				ChoMoveTime=0;
				IsChoTask=false;
				AllTaskInfo.SetActive(true);
				ItmPropBG.SetActive(false);
				
				TaskAcceptBut.gameObject.SetActive(false);
				TaskFinBut.gameObject.SetActive(false);
				TaskTalkBut.gameObject.SetActive(false);
				ExpAndGoldText.gameObject.SetActive(true);
				// State 0 plays the start talk if it has lines. Otherwise it goes straight to the
				// description and the accept button.
				if (RoleProp.PlayerTask[haveTaskId[TaskIndex]].TaskState==0){
					StartTaskTalkNum=ConfObj.CreateById<GameTaskObj>(haveTaskId[TaskIndex]).talkStart;
					AllTaskTalkNum=ConfObj.CreateById<GameTaskObj>(haveTaskId[TaskIndex]).talkStartLong;
					if (AllTaskTalkNum>0){
						NowTaskTalkNum=0;
						TaskRawardItm[0].gameObject.SetActive(false);
						TaskRawardItm[1].gameObject.SetActive(false);
						ExpAndGoldText.gameObject.SetActive(false);
						TaskText.Text=ConfObj.CreateById<GameTalkObj>(StartTaskTalkNum).TalkText;
						TaskTalkBut.gameObject.SetActive(true);
					}
					else{
						showTask();
					}
				}
				else if (RoleProp.PlayerTask[haveTaskId[TaskIndex]].TaskState==1){
					StartTaskTalkNum=ConfObj.CreateById<GameTaskObj>(haveTaskId[TaskIndex]).talkEnd;
					AllTaskTalkNum=ConfObj.CreateById<GameTaskObj>(haveTaskId[TaskIndex]).talkEndLong;
					// For an in-progress task, the end talk plays only when taskType is 1. Any
					// other type shows the description instead.
					if (AllTaskTalkNum>0&&ConfObj.CreateById<GameTaskObj>(haveTaskId[TaskIndex]).taskType==1){
						NowTaskTalkNum=0;
						TaskRawardItm[0].gameObject.SetActive(false);
						TaskRawardItm[1].gameObject.SetActive(false);
						ExpAndGoldText.gameObject.SetActive(false);
						TaskText.Text=ConfObj.CreateById<GameTalkObj>(StartTaskTalkNum).TalkText;
						TaskTalkBut.gameObject.SetActive(true);
					}
					else{
						showTask();
					}
				}
				// This is tested separately, but the two branches above never change TaskState, so
				// at most one of the three runs.
				if (RoleProp.PlayerTask[haveTaskId[TaskIndex]].TaskState==2){
					StartTaskTalkNum=ConfObj.CreateById<GameTaskObj>(haveTaskId[TaskIndex]).talkEnd;
					AllTaskTalkNum=ConfObj.CreateById<GameTaskObj>(haveTaskId[TaskIndex]).talkEndLong;
					if (AllTaskTalkNum>0){
						NowTaskTalkNum=0;
						TaskRawardItm[0].gameObject.SetActive(false);
						TaskRawardItm[1].gameObject.SetActive(false);
						ExpAndGoldText.gameObject.SetActive(false);
						TaskText.Text=ConfObj.CreateById<GameTalkObj>(StartTaskTalkNum).TalkText;
						TaskTalkBut.gameObject.SetActive(true);
					}
					else{
						showTask();
					}
				}
			}
		}
		else if (ButtonName.Length>13&&(ButtonName.Substring(0,13))=="TaskRawardItm"){
			TaskItmIndex=int.Parse(ButtonName.Substring(13));
			if (TaskRawardItm[TaskItmIndex].Value){
				ItmPropBG.SetActive(true);
				int ItmId=0;
				if (TaskItmIndex==0){
					ItmId=ConfObj.CreateById<GameTaskObj>(haveTaskId[TaskIndex]).itmId1;
					
				}
				else if (TaskItmIndex==1){
					ItmId=ConfObj.CreateById<GameTaskObj>(haveTaskId[TaskIndex]).itmId2;
				}
				RawardItmName.Text=ConfObj.CreateById<EquipObj>(ItmId).name;
				setNameColor(ref RawardItmName, ItmId);
				RawardItmProp.Text=ConfObj.CreateById<EquipObj>(ItmId).describe2+"\n"+ConfObj.CreateById<EquipObj>(ItmId).describe3;
			}
		}
	}
	/// <summary>
	/// Maps item quality 0 to 5 onto colours, with 0 drawn as half-transparent white. Any other
	/// quality leaves the current colour.
	/// </summary>
	private void setNameColor(ref SpriteText NameText,int ItmId)
	{
		int Quality=ConfObj.CreateById<EquipObj>(ItmId).quality;
		if (Quality==0){
			Color col=new Color(1f,1f,1f,0.5f);
			NameText.SetColor(col);
		}
		else if (Quality==1){
			NameText.SetColor(Color.white);
		}
		else if (Quality==2){
			NameText.SetColor(Color.green);
		}
		else if (Quality==3){
			NameText.SetColor(Color.blue);
		}
		else if (Quality==4){
			NameText.SetColor(Color.magenta);
		}
		else if (Quality==5){
			NameText.SetColor(Color.yellow);
		}
	}
	
	/// <summary>
	/// Fills the description and the gold and exp text, then shows or hides the reward icons. It
	/// sets accept and finish by state: state 0 shows accept, state 2 shows finish, and state 1
	/// shows neither.
	/// </summary>
	private void showTask()
	{
		string Raward=string.Empty;
		int Gold=ConfObj.CreateById<GameTaskObj>(haveTaskId[TaskIndex]).gold;
		int Exp=ConfObj.CreateById<GameTaskObj>(haveTaskId[TaskIndex]).exp;
		Raward="奖励：金币*"+Gold+"\n      经验*"+Exp;
					
					
		TaskText.gameObject.SetActive(true);
		TaskText.Text="任务描述:\n"+ConfObj.CreateById<GameTaskObj>(haveTaskId[TaskIndex]).TaskDesc;
		TaskItmNum[0].Text=string.Empty+ConfObj.CreateById<GameTaskObj>(haveTaskId[TaskIndex]).itmNum1;
		TaskItmNum[1].Text=string.Empty+ConfObj.CreateById<GameTaskObj>(haveTaskId[TaskIndex]).itmNum2;
					
		ExpAndGoldText.gameObject.SetActive(true);
		ExpAndGoldText.Text=Raward;
					
		TaskTalkBut.gameObject.SetActive(false);
					
		// A negative item id hides that reward slot. A valid id shows the icon, found through the
		// item's ImgId in ItmProp.Spr_ItmsTex.
		if (ConfObj.CreateById<GameTaskObj>(haveTaskId[TaskIndex]).itmId1>=0){
			TaskRawardItm[0].gameObject.SetActive(true);
			TaskRawardItm[0].Value=false;
			int ItmId=ConfObj.CreateById<GameTaskObj>(haveTaskId[TaskIndex]).itmId1;
			RawardItmIcon[0].sprite=ItmProp.Spr_ItmsTex[ConfObj.CreateById<EquipObj>(ItmId).ImgId];
		}
		else{
			TaskRawardItm[0].gameObject.SetActive(false);
		}
		if (ConfObj.CreateById<GameTaskObj>(haveTaskId[TaskIndex]).itmId2>=0){
			TaskRawardItm[1].gameObject.SetActive(true);
			TaskRawardItm[1].Value=false;
			int ItmId=ConfObj.CreateById<GameTaskObj>(haveTaskId[TaskIndex]).itmId2;
			RawardItmIcon[1].sprite=ItmProp.Spr_ItmsTex[ConfObj.CreateById<EquipObj>(ItmId).ImgId];
		}
		else{
			TaskRawardItm[1].gameObject.SetActive(false);
		}
					
		if (RoleProp.PlayerTask[haveTaskId[TaskIndex]].TaskState==0){
			TaskAcceptBut.gameObject.SetActive(true);
			TaskFinBut.gameObject.SetActive(false);
		}
		else if (RoleProp.PlayerTask[haveTaskId[TaskIndex]].TaskState==1){
			TaskAcceptBut.gameObject.SetActive(false);
			TaskFinBut.gameObject.SetActive(false);
		}
		else if (RoleProp.PlayerTask[haveTaskId[TaskIndex]].TaskState==2){
			TaskAcceptBut.gameObject.SetActive(false);
			TaskFinBut.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Puts ID into the first empty slot and labels it by state. If all three slots are full, the
	/// task is not shown.
	/// </summary>
	public void initTaskInfo(int ID)
	{
		for (int i=0;i<3;i++){
			if (haveTaskId[i]==-1){
				if (RoleProp.PlayerTask[ID].TaskState==0){
					TaskNameText[i].Text=ConfObj.CreateById<GameTaskObj>(ID).TaskName+"(未接受)";
					TaskNameText[i].SetColor(Color.white);
				}
				else if (RoleProp.PlayerTask[ID].TaskState==1){
					TaskNameText[i].Text=ConfObj.CreateById<GameTaskObj>(ID).TaskName+"(进行中)";
					TaskNameText[i].SetColor(Color.white);
				}
				else if (RoleProp.PlayerTask[ID].TaskState==2){
					TaskNameText[i].Text=ConfObj.CreateById<GameTaskObj>(ID).TaskName+"(完成)";
					TaskNameText[i].SetColor(Color.green);
				}
				haveTaskId[i]=ID;
				break;
			}
		}
		AllTaskInfo.SetActive(false);
		
	}
	public void hideTaskBut()
	{
		for (int i=0;i<3;i++){
			if (haveTaskId[i]==-1){
				TaskCho[i].gameObject.SetActive(false);
			}
			else{
				TaskCho[i].gameObject.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Called with an enemy id. Each in-progress taskType 3 task whose first required id matches
	/// gains one kill. For example, with needItmNum[0] of 5, the fifth kill makes it complete.
	/// </summary>
	public void KillEnimyJudge(int EmyId)
	{
		for (int i=0;i<RoleProp.AllTaskNum;i++){
			if (RoleProp.PlayerTask[i].TaskState==1){
				if (RoleProp.UseTaskProp[i].taskType==3&&RoleProp.UseTaskProp[i].needItmId[0]==EmyId){
					RoleProp.PlayerTask[i].HaveNum++;
					if (RoleProp.PlayerTask[i].HaveNum>=RoleProp.UseTaskProp[i].needItmNum[0]){
						RoleProp.PlayerTask[i].TaskState=2;
					}
				}
			}
		}
	}
	
	public bool getItmJudge;
	/// <summary>
	/// Checks every collection task in state 1 or 2 against its five required entries. A negative
	/// id counts as met. Types 1 and 2 are looked up in strc_itminfo2 and strc_itminfo3, and any
	/// other type is never met. The task becomes 2 only when all five are met and goes back to 1
	/// otherwise.
	/// </summary>
	public void NeedItmTaskJudge2()
	{
		getItmJudge=false;
		for (int i=0;i<RoleProp.AllTaskNum;i++){
			if (RoleProp.UseTaskProp[i].taskType==2){
				if (RoleProp.PlayerTask[i].TaskState==1||RoleProp.PlayerTask[i].TaskState==2){
					for (int j=0;j<5;j++){
						isfin[j]=false;
						int item=RoleProp.UseTaskProp[i].needItmId[j];
						int num=RoleProp.UseTaskProp[i].needItmNum[j];
						if (item<0){
							isfin[j]=true;
							continue;
						}
						else if (ConfObj.CreateById<EquipObj>(item).Type==1){
							for (int k=0;k<RoleProp.HaveBagNum;k++){
								if(RoleProp.strc_itminfo2[k].int_itmid==item)//找到对应ItemId
								{
									if (RoleProp.strc_itminfo2[k].int_Num>=num){
										isfin[j]=true;
									}
								}
							}
						}
						else if (ConfObj.CreateById<EquipObj>(item).Type==2){
							for (int k=0;k<RoleProp.HaveBagNum;k++){
								if(RoleProp.strc_itminfo3[k].int_itmid==item)//找到对应ItemId
								{
									if (RoleProp.strc_itminfo3[k].int_Num>=num){
										isfin[j]=true;
									}
								}
							}
						}
					}
					if (isfin[0]&&isfin[1]&&isfin[2]&&isfin[3]&&isfin[4]){
						RoleProp.PlayerTask[i].TaskState=2;
					}
					else{
						RoleProp.PlayerTask[i].TaskState=1;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// The first pass offers untaken tasks that start at NpcNum, once the level and prerequisite
	/// are met. The second pass lists accepted or complete tasks that end at NpcNum. Since only
	/// three slots exist, lower task indices and offers take priority.
	/// </summary>
	public void haveTaskJudge()
	{
		for (int i=0;i<3;i++){
			haveTaskId[i]=-1;
		}
		for (int i=0;i<RoleProp.AllTaskNum;i++){
			if (RoleProp.RoleLVNum>=RoleProp.UseTaskProp[i].needLv&&RoleProp.PlayerTask[i].TaskState==0){
				// A needTaskID of -1 means the task has no prerequisite. Otherwise the
				// prerequisite must have been turned in, state 3 or higher.
				if (RoleProp.UseTaskProp[i].needTaskID==-1||RoleProp.PlayerTask[RoleProp.UseTaskProp[i].needTaskID].TaskState>=3){
					int npcId=RoleProp.UseTaskProp[i].startNpcNum;
					if (npcId==NpcNum){
						npcHaveTask=true;
						initTaskInfo(i);
					}
				}
			}
			
		}
		for (int i=0;i<RoleProp.AllTaskNum;i++){
			if (RoleProp.PlayerTask[i].TaskState>=1&&RoleProp.PlayerTask[i].TaskState<=2){
				int npcId=RoleProp.UseTaskProp[i].endNpcNum;
				if (npcId==NpcNum){
					npcHaveTask=true;
					initTaskInfo(i);
				}
			}
		}
	}
	/// <summary>
	/// Resets npcHaveTask, the slide, the slot ids, positions and selection before haveTaskJudge
	/// and hideTaskBut run. Without the reset, stale ids would fill the slots and new tasks would
	/// find no room.
	/// </summary>
	public void ReciveNpc()
	{
		npcHaveTask=false;
		ChoMoveSta=0;
		for (int i=0;i<3;i++){
			haveTaskId[i]=-1;
			TaskCho[i].transform.localPosition=new Vector3(150f,180-i*60,TaskCho[i].transform.localPosition.z);
			TaskCho[i].Value=false;
		}
		haveTaskJudge();
		hideTaskBut();
		
	}
	/// <summary>
	/// Restarts the tick counter, so 1 or 3 begins a full 50-tick fade.
	/// </summary>
	public void setWhiteRectState(int state)
	{
		TurnWthiteState=state;
		TurnWthiteTime=0;
	}
	private void TurnWhite()
	{
		if (TurnWthiteState==1){
			TurnWthiteTime++;
			// Alpha rises by 0.02 each tick and reaches 1.0 at tick 50, which takes one second at
			// a 50 Hz step.
			WhiteRect.color=new Color(1f,1f,1f,0.02f*TurnWthiteTime);
			if (TurnWthiteTime>=50){
				TurnWthiteState=2;
			}
		}
		else if (TurnWthiteState==3){
			TurnWthiteTime++;
			WhiteRect.color=new Color(1f,1f,1f,1.0f-0.02f*TurnWthiteTime);
			if (TurnWthiteTime>=50){
				TurnWthiteState=4;
			}
		}
	}
}
