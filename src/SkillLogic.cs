/*
 * Runs a 13-skill tree panel. Start looks up one radio button and one level-up button per skill,
 * marks every skill locked and greys its button. Each frame, Update unlocks any locked skill once
 * both prerequisites in SkillProp.strc_AllSkill have reached their required levels in
 * RoleProp.SkillAddNum. Selecting a radio button shows that skill's texts. Pressing a level-up
 * button plays a scale animation, and the animation's callback spends one point from
 * RoleProp.SkillCanAddNum. ButtonLock and ButtonName carry the pressed button from the handler to
 * that callback.
 */
using UnityEngine;

public class SkillLogic : MonoBehaviour
{
	//程序实例
		public static SkillLogic instence{get;private set;}
		
	public UIRadioBtn[] RadioSkill;
	public UIButton[] ButSkill;
	public int changeIdx = -1;
	
	void Start()
	{
		instence = this;
			
		RadioSkill = new UIRadioBtn[13];
		ButSkill = new UIButton[13];
		
		Skillname = GameObject.Find("Skillname").GetComponent<SpriteText>();
		SkillDes1 = GameObject.Find("SkillDes1").GetComponent<SpriteText>();
		SkillDes2 = GameObject.Find("SkillDes2").GetComponent<SpriteText>();
		SkillDes3 = GameObject.Find("SkillDes3").GetComponent<SpriteText>();
		SkillDes4 = GameObject.Find("SkillDes4").GetComponent<SpriteText>();

		for(int i = 0;i<13;i++)
		{
			SetButton(ref RadioSkill[i], "RadioSkill" + i, Button_Listen2);
	        SetButton(ref ButSkill[i], "ButSkill" + i, Button_Listen1);
			
			// Canadd is reset here so that Update works out each skill's unlock state again from
			// the current levels.
			RoleProp.SkillAddNum[i].Canadd = false;
			ButSkill[i].SetColor(Color.black);
		}
		
		ClearText();
	}
	void Update()
	{
		for(int i = 0;i<13;i++)
		{
			if(!RoleProp.SkillAddNum[i].Canadd)
			{
				int need1 = SkillProp.strc_AllSkill[i].needSkillId1;
				int needNum1 = SkillProp.strc_AllSkill[i].needSkillNum1;
				
				int need2 = SkillProp.strc_AllSkill[i].needSkillId2;
				int needNum2 = SkillProp.strc_AllSkill[i].needSkillNum2;
				
				// A requirement with a count of 0 is met at once, so skills 0 and 1 unlock on the
				// first frame. Skill 3 unlocks once skills 1 and 2 are both at level 2 or more.
				if(RoleProp.SkillAddNum[need1].AddNum >= needNum1 && 
					RoleProp.SkillAddNum[need2].AddNum >= needNum2)
				{
					// Canadd only ever moves from false to true here; nothing in this file locks a
					// skill again.
					RoleProp.SkillAddNum[i].Canadd = true;
					ButSkill[i].SetColor(Color.white);
				}
			}
		}
	}
	
    /// <summary>
    /// Both overloads assume an object with that exact name exists; GameObject.Find returns null
    /// otherwise and the GetComponent call then throws.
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
    /// Handles level-up presses. A name such as "ButSkill12" parses to index 12. The lock stays set
    /// until MenuSta_OPR clears it at the end of the animation.
    /// </summary>
    void Button_Listen1(IUIObject obj)
    {
        if (!ButtonLock)
        {
            ButtonLock = true;
            ButtonName = obj.name;
			
			bool okSet = true;
			//按钮等级
			if(obj.name.Length > 8 && obj.name.Substring(0,8) == "ButSkill")
			{
				int idx =  int.Parse(obj.name.Substring(8));
				if(!RoleProp.SkillAddNum[idx].Canadd)
				{
					okSet = false;
				}
			}
			
			if(okSet)
			{
            	AnimateScale.Do(obj.gameObject, EZAnimation.ANIM_MODE.By, new Vector3(0.9f, 0.9f, 1.0f), new Vector3(1.0f, 1.0f, 1.0f),
                            EZAnimation.backInOut, 0.2f, 0, null, MenuSta_OPR);
			}
			ButtonLock = okSet;//不能加点时没有动画来解锁
        }
    }

    /// <summary>
    /// Handles skill selection. There is no animation here, so the lock is taken and released
    /// within the same call.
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
	/// Runs as the animation's completion callback. Example: with AddNum 4, int_AllLv 5 and 2 free
	/// points, AddNum becomes 5 and points drop to 1. A further press changes nothing because the
	/// cap is reached.
	/// </summary>
	void MenuSta_OPR(EZAnimation anmt)
	{
		ButtonLock = false;

		//按钮等级
		if(ButtonName.Length > 8 && ButtonName.Substring(0,8) == "ButSkill")
		{
			int idx =  int.Parse(ButtonName.Substring(8));
			//先判断这个技能可不可以加点，可记得才能加点
			if(RoleProp.SkillAddNum[idx].Canadd)
			{
				//判断可加最高加到那个等级
				int AllLv = SkillProp.strc_AllSkill[idx].int_AllLv;
				//如果玩家技能还需要加点，而且有可分配技能点
				if(RoleProp.SkillAddNum[idx].AddNum < AllLv && 
					RoleProp.SkillCanAddNum > 0)
				{
					//减少一个技能点
					RoleProp.SkillCanAddNum--;
					//加这个技能点
					RoleProp.SkillAddNum[idx].AddNum++;
					//更新文本
					SkillDes4.Text = "技能等级：" + RoleProp.SkillAddNum[idx].AddNum + " / " + AllLv;
					RoleProp.instence.SkillPointNumText1.Text = RoleProp.SkillCanAddNum.ToString();

					//给快捷键添加技能
					if(idx == 3)
					{
						Controler.instence.SkillIcon[0].gameObject.SetActive(true);
					}
					else if(idx == 5)
					{
						Controler.instence.SkillIcon[1].gameObject.SetActive(true);
					}
					else if(idx == 8)
					{
						Controler.instence.SkillIcon[2].gameObject.SetActive(true);
					}
					else if(idx == 12)
					{
						Controler.instence.SkillIcon[3].gameObject.SetActive(true);
					}
				}
			}
		}
		
		switch (ButtonName)
		{
			case "BAAAA":
					break;
		}
	}
	
	/// <summary>
	/// "RadioSkill7" parses to index 7. Only the selecting change acts, because Value is false when
	/// the radio is deselected.
	/// </summary>
	void MenuSta_OPRRadio()
	{
		ButtonLock = false;
		
		//按钮等级
		if(ButtonName.Length > 10 && ButtonName.Substring(0,10) == "RadioSkill")
		{
			int idx =  int.Parse(ButtonName.Substring(10));
			if(RadioSkill[idx].Value)
			{
				changeIdx = idx;
				//取消所有技能
				for(int i = 0;i < 13;i++)
				{
					// Every level-up button goes back to z 1, then the selected one goes to -2,
					// but only if it is unlocked; a locked selection leaves all buttons at 1.
					this.ButSkill[i].transform.localPosition = new Vector3(this.ButSkill[i].transform.localPosition.x,
							this.ButSkill[i].transform.localPosition.y, 1f);
				}
				//设置被选中技能
				if(RoleProp.SkillAddNum[this.changeIdx].Canadd)
				this.ButSkill[this.changeIdx].transform.localPosition = new Vector3(this.ButSkill[idx].transform.localPosition.x,
						this.ButSkill[idx].transform.localPosition.y, -2f);
				
				
				Skillname.Text = SkillProp.strc_AllSkill[this.changeIdx].str_name;
				SkillDes1.Text = SkillProp.strc_AllSkill[this.changeIdx].str_describe1;
				SkillDes2.Text = SkillProp.strc_AllSkill[this.changeIdx].str_describe2;
				SkillDes3.Text = SkillProp.strc_AllSkill[this.changeIdx].str_describe3;
				int AllLv = SkillProp.strc_AllSkill[this.changeIdx].int_AllLv;
				SkillDes4.Text = "技能等级：" + RoleProp.SkillAddNum[this.changeIdx].AddNum + " / " + AllLv;
			}
		}
	}
	
	/// <summary>
	/// Public reset: it deselects all radios, puts the buttons back to z 1 and blanks the five text
	/// fields. changeIdx keeps its last value.
	/// </summary>
	public void ClearText()
	{
		//取消所有技能
		for(int i = 0;i < 13;i++)
		{
			this.ButSkill[i].transform.localPosition = new Vector3(this.ButSkill[i].transform.localPosition.x,
					this.ButSkill[i].transform.localPosition.y, 1f);
			RadioSkill[i].Value = false;
		}
		
		Skillname.Text = string.Empty;
		SkillDes1.Text = string.Empty;
		SkillDes2.Text = string.Empty;
		SkillDes3.Text = string.Empty;
		SkillDes4.Text = string.Empty;
	}

	
	/// <summary>
	/// Set by both button handlers and cleared by MenuSta_OPR or MenuSta_OPRRadio, so only one
	/// press is handled at a time.
	/// </summary>
	private bool ButtonLock;
    private string ButtonName;
	
	private SpriteText Skillname;
	private SpriteText SkillDes1;
	private SpriteText SkillDes2;
	private SpriteText SkillDes3;
	private SpriteText SkillDes4;
	
}
