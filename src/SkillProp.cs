/*
 * Holds the static definition table for the 13 skills, filled in Start. Each entry gives a maximum
 * level, two prerequisite pairs (skill index and required level), and four display strings: name,
 * kind, condition and description. SkillLogic reads the table by index to decide unlocks, level
 * caps and panel text.
 */
using UnityEngine;

public class SkillProp : MonoBehaviour
{
	//程序实例
	public static SkillProp instence{get;private set;}
	
	///技能结构体
	public struct AllSkillProp
	{
		//技能编号
		public int int_id;
		//技能等级总数
		public int int_AllLv;
		
		//需要先学的技能
		public int needSkillId1;
		/// <summary>
		/// The level that needSkillId1 must have reached. 0 is met by any level, so a pair with
		/// count 0 imposes nothing.
		/// </summary>
		public int needSkillNum1;
		
		public int needSkillId2;
		public int needSkillNum2;
	
		public string str_name;
		public string str_describe1;
		public string str_describe2;
		public string str_describe3;
	}	
	//总技能共计13个
	public static AllSkillProp[] strc_AllSkill = new AllSkillProp[13];
	
	void Start () 
	{
		instence = this;
		// Both prerequisite pairs are (0,0), so skills 0 and 1 have no real requirement.
		this.initOneSkillProp(ref strc_AllSkill[0],0,5,
					0,0,
					0,0,
					"剑术训练:","被动","学习条件:无","技能描述:不断的精进剑术,获得更高的攻击能力,每提升1级提高1%物理攻击力.");
		
		this.initOneSkillProp(ref strc_AllSkill[1],1,5,
					0,0,
					0,0,
					"意识训练:","被动","学习条件:无","技能描述:战斗意识训练,当被怪物攻击时,反射其攻击伤害的10%,每提升1级提高5%反射伤害.");

		// Skill 2 needs skill 0 at level 2; its second pair (0,0) is always met.
		this.initOneSkillProp(ref strc_AllSkill[2],2,5,
					0,2,
					0,0,
					"格斗训练:","被动","学习条件:剑术训练2/5","技能描述:通过格斗不断提升战斗经验,每提升1级提高1%闪避概率");

		// Skill 3 needs skills 1 and 2 each at level 2.
		this.initOneSkillProp(ref strc_AllSkill[3],3,5,
					1,2,
					2,2,
					"裂空斩:","主动","学习条件:格斗训练2/5  意识训练2/5","技能描述:利用剑气撕裂空间,对周边一定范围内的所有敌人造成30%的物理攻击力.每提升1级提高5%伤害");

		this.initOneSkillProp(ref strc_AllSkill[4],4,5,
					5,1,
					0,0,
					"忠诚守卫:","被动","学习条件:召唤灵兽1/4","技能描述:通过灵兽引导宠物对主角进行援护,当人物被攻击时,宠物将分担承受最大伤害的10%,每提升1级增加5%.");

		this.initOneSkillProp(ref strc_AllSkill[5],5,5,
					3,1,
					0,0,
					"召唤灵兽:","主动","学习条件:裂空斩2/4","技能描述:召唤一只灵魂兽,持续时间40秒.冷却时间1分钟.当灵魂兽存在时提升主角1000点生命值,每提升1级增加500点生命值.");

		this.initOneSkillProp(ref strc_AllSkill[6],6,5,
					4,1,
					0,0,
					"防御同步:","被动","学习条件:忠诚守卫2/5","技能描述:与宠物达成一致的防御意识,每提升1级提高1%抵抗概率.");

		this.initOneSkillProp(ref strc_AllSkill[7],7,5,
					5,1,
					0,0,
					"战斗同步:","被动","学习条件:召唤宠物2/4","技能描述:与宠物达成一致的作战意识,提升5%命中和5%精准几率.每提升1级增加1%.");
		
		this.initOneSkillProp(ref strc_AllSkill[8],8,5,
					6,1,
					0,0,
					"防御护罩:","主动","学习条件: 防御同步2/5","技能描述:施放法力,形成一个包裹自身的法力护盾.持续时间30秒,冷却时间1分钟.当防御护罩存在时,自身受到伤害减少30%,每提升1级增加5秒持续时间.");

		// The second pair names skill 8 with count 0, so only skill 7 at level 1 actually gates
		// this skill.
		this.initOneSkillProp(ref strc_AllSkill[9],9,5,
					7,1,
					8,0,
					"灵魂同步:","被动","学习条件:战斗同步2/5","技能描述:当使用药品进行恢复时,宠物也享受30%药物恢复效果.每提升1级增加10%恢复效果.");

		this.initOneSkillProp(ref strc_AllSkill[10],10,5,
					8,1,
					0,0,
					"影舞剑:","被动","学习条件:防御护罩2/5","技能描述:防御系剑术,凭借自人战斗经验对敌人的攻击进行招架,每提升1级增加1%防御概率.");
		
		this.initOneSkillProp(ref strc_AllSkill[11],11,5,
					9,1,
					0,0,
					"残相剑:","被动","学习条件:灵魂同步2/4","技能描述:防御系剑术,凭借自人战斗经验对敌人的攻击进行招架,每提升1级增加1%防御概率.");

		this.initOneSkillProp(ref strc_AllSkill[12],12,5,
					10,1,
					0,0,
					"旋风斩:","主动","学习条件:影舞剑2/4","技能描述:原地挥动武器旋转对周围怪物进行砍击.每次砍击可造成100%物理攻击力伤害.每提升1级增加10%伤害值.");
	}
	void Update()
	{
	}

	//初始化技能
	private void initOneSkillProp(ref AllSkillProp UseSkill,int int_id,int int_AllLv,
					int needSkillId1,int needSkillNum1,
					int needSkillId2,int needSkillNum2,
					string str_name,string str_describe1,
					string str_describe2,string str_describe3)
	{
		UseSkill.int_id = int_id;
		UseSkill.int_AllLv = int_AllLv;
		UseSkill.needSkillId1 = needSkillId1;
		UseSkill.needSkillNum1 = needSkillNum1;
		UseSkill.needSkillId2 = needSkillId2;
		UseSkill.needSkillNum2 = needSkillNum2;
		UseSkill.str_name = str_name;
		UseSkill.str_describe1 = str_describe1;
		UseSkill.str_describe2 = str_describe2;
		UseSkill.str_describe3 = str_describe3;
	}

}
