/*
 * Drives a quest panel with four slots. initTaskProp fills the slots with tasks whose
 * RoleProp.PlayerTask state is 1 or 2 and stores each slot's task id in RoleProp.TaskIdNum, using
 * -1 for an empty slot. It also shows the first placed task's details. Selecting radio "item1" to
 * "item4" reads that slot's id and shows the task's name, description and reward from ConfObj.
 * ShowTaskJD adds progress lines: held versus required items for type 2, kills for type 3.
 */
using System;
using UnityEngine;
using MyNamespace;

public class TaskLogic : MonoBehaviour
{
	//程序实例
		public static TaskLogic instence{get;private set;}
	
	public SpriteText[] TaskText = new SpriteText[4];
	public UIRadioBtn[] TaskRadioBtn = new UIRadioBtn[4];
	
	public SpriteText TaskName;
	public SpriteText TaskDesc;
	public SpriteText TaskReward;

	public SpriteText[] TaskJd = new SpriteText[5];

	private bool ButtonLock;
	private string ButtonName;
	
	
	void Start()
	{
		instence = this;
	
		for(int i = 0;i< 4;i++)
		{
			// The array starts with nulls, so all four entries must already be filled in the scene
			// before Start runs.
			TaskRadioBtn[i].SetValueChangedDelegate(Button_Listen2);
		}
		
		for(int i = 0;i< 5;i++)
		{
			// Progress labels are found as "TaskJd1" to "TaskJd5" and start hidden.
			TaskJd[i] = GameObject.Find("TaskJd" + (i+1)).GetComponent<SpriteText>();
			TaskJd[i].gameObject.SetActive(false);
		}
	}

	void Update()
	{
	
	}
    void Button_Listen2(IUIObject obj)
    {
        ButtonName = obj.name;
        if (!ButtonLock)
        {
            ButtonLock = true;
            MenuSta_OPRRadio();
        }
    }
	void MenuSta_OPRRadio()
	{
		ButtonLock = false;
	
		switch (ButtonName)
		{
			case "item1":
			case "item2":	
			case "item3":
			case "item4":
				// Maps the button name to a slot index, e.g. "item3" gives 2.
				int TaskRadio = 0;
				if (ButtonName == "item1")
				{
					TaskRadio = 0;
				}
				if (ButtonName == "item2")
				{
					TaskRadio = 1;
				}
				if (ButtonName == "item3")
				{
					TaskRadio = 2;
				}
				if (ButtonName == "item4")
				{
					TaskRadio = 3;
				}
				
				if(TaskRadioBtn[TaskRadio].Value)
				{
					int useID = RoleProp.TaskIdNum[TaskRadio];
					
					for(int i = 0;i < 5;i ++)
					{
						TaskJd[i].gameObject.SetActive(false);
					}

					// -1 marks an empty slot; a state above 0 means the task has been taken.
					if(useID >= 0 && RoleProp.PlayerTask[useID].TaskState > 0)
					{
						this.TaskName.Text = ConfObj.CreateById<GameTaskObj>(useID).TaskName;
						this.TaskDesc.Text = ConfObj.CreateById<GameTaskObj>(useID).TaskDesc;
						this.TaskReward.Text = ConfObj.CreateById<GameTaskObj>(useID).TaskReward;
						ShowTaskJD(useID);
					}
					else
					{
						this.TaskName.Text = "未发现任务";
						this.TaskDesc.Text = string.Empty;
						this.TaskReward.Text = string.Empty;
					}
				}
				break;
		}
	}
	
	void ShowTaskJD(int useId)
	{
		if(ConfObj.CreateById<GameTaskObj>(useId).taskType == 2)
		{
			//进度
			for(int i = 0;i < 5;i++)
			{	
				if(ConfObj.CreateById<GameTaskObj>(useId).needItmNum[i] > 0)
				{
					int needItmHaveNum = 0;
					int needItmID = ConfObj.CreateById<GameTaskObj>(useId).needItmId[i];
					int ItmType = ConfObj.CreateById<EquipObj>(needItmID).Type;
					int needItmNum = ConfObj.CreateById<GameTaskObj>(useId).needItmNum[i];
					
					if(ConfObj.CreateById<EquipObj>(needItmID).Type == 1)
					{
						// Type 1 items are searched in strc_itminfo2 and type 2 items in
						// strc_itminfo3, over the first HaveBagNum entries. A later match
						// overwrites an earlier one.
						for(int id = 0;id<RoleProp.HaveBagNum;id++)
						{
							if(RoleProp.strc_itminfo2[id].int_itmid == needItmID)
							{
								needItmHaveNum = RoleProp.strc_itminfo2[id].int_Num;
								// The shown count is capped at the requirement: holding 7 of 5
								// displays 5/5.
								if(needItmHaveNum > needItmNum)
								{
									needItmHaveNum = needItmNum;
								}
							}
						}
					}
					else if(ConfObj.CreateById<EquipObj>(needItmID).Type == 2)
					{
						for(int id = 0;id<RoleProp.HaveBagNum;id++)
						{
							if(RoleProp.strc_itminfo3[id].int_itmid == needItmID)
							{
								needItmHaveNum = RoleProp.strc_itminfo3[id].int_Num;
								if(needItmHaveNum > needItmNum)
								{
									needItmHaveNum = needItmNum;
								}
							}
						}	
					}
					
					string needItmName = ConfObj.CreateById<EquipObj>(needItmID).name;
					TaskJd[i].gameObject.SetActive(true);
					TaskJd[i].Text = needItmName + needItmHaveNum.ToString() + "/" + needItmNum.ToString();
				}
			}
		}
		else if(ConfObj.CreateById<GameTaskObj>(useId).taskType == 3)
		{
			//进度
			TaskJd[0].gameObject.SetActive(true);
			
			int needItmHaveNum = 0;
			// For kill tasks the first needItmNum entry is the target count and PlayerTask.HaveNum
			// is the progress.
			int needItmNum = ConfObj.CreateById<GameTaskObj>(useId).needItmNum[0];
			string needEmyName = ConfObj.CreateById<GameTaskObj>(useId).NeedEmyName;
			needItmHaveNum = RoleProp.PlayerTask[useId].HaveNum;
			TaskJd[0].Text = "消灭" + needEmyName + needItmHaveNum.ToString() + "/" + needItmNum.ToString();
		}
	}
	
	/// <summary>
	/// Called from outside to rebuild the panel; it selects the first radio and clears every slot
	/// back to the placeholder.
	/// </summary>
	public void initTaskProp()
	{
		this.TaskRadioBtn[0].Value = true;
		this.TaskName.Text = "未发现任务";
		this.TaskDesc.Text = string.Empty;
		this.TaskReward.Text = string.Empty;
		
		bool IsFirst = false;
		//初始化清空任务
		for(int i = 0 ;i < 4;i++)
		{
			TaskText[i].Text = "未发现任务";
			TaskText[i].SetColor(Color.white);
		}
		
		for(int i = 0;i < 5;i ++)
		{
			TaskJd[i].gameObject.SetActive(false);
		}

		// Tasks are taken in id order; each in-progress or finished task fills the first slot
		// still showing the placeholder. Once all four slots are used, the remaining tasks are not
		// shown.
		for(int id = 0;id < RoleProp.AllTaskNum;id++)
		{
			if(RoleProp.PlayerTask[id].TaskState == 1)
			{
				for(int i = 0 ;i < 4;i++)
				{
					if(TaskText[i].Text == "未发现任务")
					{
						TaskText[i].Text = RoleProp.UseTaskProp[id].TaskName + "(进行中)";
						TaskText[i].SetColor(Color.white);
						
						// Only the first task placed fills the detail fields, because after that
						// TaskName no longer holds the placeholder.
						if(this.TaskName.Text == "未发现任务")
						{
							this.TaskName.Text = RoleProp.UseTaskProp[id].TaskName;
							this.TaskDesc.Text = RoleProp.UseTaskProp[id].TaskDesc;
							this.TaskReward.Text = RoleProp.UseTaskProp[id].TaskReward;
						}
						
						RoleProp.TaskIdNum[i] = id;
						
						// IsFirst limits the progress display to that same first task.
						if(!IsFirst)
						{
							ShowTaskJD(id);
							IsFirst = true;
						}
						
						break;
					}
				}
			}
			if(RoleProp.PlayerTask[id].TaskState == 2)
			{
				for(int i = 0 ;i < 4;i++)
				{
					if(TaskText[i].Text == "未发现任务")
					{
						TaskText[i].Text = RoleProp.UseTaskProp[id].TaskName + "(完成)";
						TaskText[i].SetColor(Color.green);
						
						if(this.TaskName.Text == "未发现任务")
						{
							this.TaskName.Text = RoleProp.UseTaskProp[id].TaskName;
							this.TaskDesc.Text = RoleProp.UseTaskProp[id].TaskDesc;
							this.TaskReward.Text = RoleProp.UseTaskProp[id].TaskReward;
						}
						
						RoleProp.TaskIdNum[i] = id;
						
						if(!IsFirst)
						{
							ShowTaskJD(id);
							IsFirst = true;
						}
						
						break;
					}
				}
			}
		}
		//以免任务不够4个。当不够时为了保存玩家的信息安全将其设置为空
		for(int i = 0 ;i < 4;i++)
		{
			// Slots left unfilled get -1 in TaskIdNum, which MenuSta_OPRRadio treats as no task.
			if(TaskText[i].Text == "未发现任务")
			{
				RoleProp.TaskIdNum[i] = -1;
			}
		}
	}
}
