/*
 * Turns NPC attacks into damage on the hero. OnTriggerEnter reacts to colliders on the NpcAtkRect
 * layer and finds the attacking NPC's NPCProp. Unless the hero is already in HeroBeHit or within
 * its protection ticks, AtcNumProduce rolls for hit, defence, dodge or resist, and critical to
 * pick a prefab and an amount. InitAtkGameObj then spawns the floating text. For real damage it
 * also puts the hero into the hit state, applies reflect damage, updates HP, handles death and
 * refreshes the HP bar.
 */
using UnityEngine;

using Defs;
using MyNamespace;



/// <summary>
/// 角色受击矩形脚本
/// </summary>
 public class RoleHitRect : MonoBehaviour 
 {
     private GameObject UseAtkNum;     // 普通攻击数字框
     private GameObject BJAtkNum;      // 暴击攻击数字框
     private GameObject call;          // 呐喊特效
     private GameObject MissText;      // 躲避文字框
     private GameObject DefenseText;   // 防御文字框
     private GameObject ResistText;    // 抵抗文字框
     private GameObject injured;       // 被攻击特效动画
     private GameObject RoleDead;      // 角色死亡动画
     /// <summary>
     /// Physics ticks left during which new hits are ignored; set to 100 after damage and reduced
     /// by 1 in each FixedUpdate.
     /// </summary>
     private int protectTime;          // 角色受击保护时间
    
    // 角色初始化
    void Start()
    {
        UseAtkNum = Resources.Load("Add/BeHitText",typeof(GameObject)) as GameObject;
        BJAtkNum = Resources.Load("Add/BaojiText",typeof(GameObject)) as GameObject;
        call = Resources.Load("play/effect/call",typeof(GameObject)) as GameObject;
        MissText = Resources.Load("Add/MissText",typeof(GameObject)) as GameObject;
        DefenseText = Resources.Load("Add/DefenseText",typeof(GameObject)) as GameObject;
        ResistText = Resources.Load("Add/ResistText",typeof(GameObject)) as GameObject;
        injured = Resources.Load("play/effect/injured",typeof(GameObject)) as GameObject;
        RoleDead = Resources.Load("play/effect/RoleDead",typeof(GameObject)) as GameObject;
        
        protectTime = 0;             // 刚开始，受到保护的时间为0
    }

   void Update()
   {
       // Pins this hit box 40 units below its parent's origin every frame.
       transform.localPosition = new Vector3(0,-40,0);            
   }
    
    void FixedUpdate()
    {        
        if(protectTime > 0)              // 处于受伤保护
        {            
            protectTime--;
        }
    }

   void OnTriggerStay(Collider coll)
   {
   }

 void OnTriggerEnter(Collider coll)     // 碰撞检测函数
    {
        if(LayerMask.LayerToName(coll.gameObject.layer) == "NpcAtkRect")            // 角色进入到Npc攻击矩形中
        {  
            GameObject atkObj = coll.gameObject;               // 找到当前的攻击对象
            // Walks up the parents until one carries NPCProp, which may be the collider's own
            // object; that object is treated as the attacker.
            while(atkObj.GetComponent<NPCProp>() == null)        // 主要是为了找到Npc的属性物体
            {
                atkObj = atkObj.transform.parent.gameObject;
            }
         // For these two effect clones, a hit in EffSta3 switches the effect back to EffSta1. This
         // happens even when the hero is protected and takes no damage.
         if(atkObj.name == "Npc10ActEff(Clone)" || atkObj.name == "Npc11ActEff(Clone)")
            {
                if(atkObj.GetComponent<EffectRun>().NowState == (int)EffectRun.NpcState.EffSta3)
                {
                    atkObj.GetComponent<EffectRun>().changeAction((int)EffectRun.NpcState.EffSta1);
                }
            }
            // Hits arriving during the hit animation or the protection ticks are dropped entirely.
            if(RoleControl.NowHeroState != (int)RoleControl.HeroState.HeroBeHit && protectTime <= 0)   // 如果角色现在不正在受击动画的过程中
            {
            AtcNumProduce(atkObj);
            }
        }
    }

    // 攻击数据产生函数
    void AtcNumProduce(GameObject NpcObj)
    {       
        NPCProp npcProp = NpcObj.GetComponent<NPCProp>();         // 取得Npc的属性类
        // Checks run in order: the NPC's hit roll, then hero defence, then dodge for physical or
        // resist for magic attacks, then the NPC's critical roll. Physical damage uses RoleWMNum
        // and magic uses RoleMMNum. A critical swaps in the critical prefab and passes true to
        // GetAtkNum.
        if(npcProp.GetAtkMZ())        // 首先是攻击的命中率，角色是否可以躲避Npc的攻击
        {        
            if(RoleProp.instence.GetDef())           // 检测角色是否为防御状态、如果是防御状态则产生防御文字框
            {                
                InitAtkGameObj(false,DefenseText,0,NpcObj);                    // 初始化防御的文字框
            }            
            else if(npcProp.instence.isPhyAtk)           // 检查Npc的攻击类型，主要是物理攻击还是魔法攻击
            {
                if(RoleProp.instence.GetMiss())              // 攻击对于角色来说有一定躲避   
                {                    
                    InitAtkGameObj(false,MissText,0,NpcObj);               // 初始化Miss的文字框
                }            
                else if(npcProp.instence.GetAtkBJ())         // 检查Npc的物理攻击暴击几率                   
                {
                    int BJatkNum = npcProp.GetAtkNum(RoleProp.RoleWMNum,true);     // 物理攻击暴击的数值
                    InitAtkGameObj(true,BJAtkNum,BJatkNum,NpcObj);                  // 初始化暴击攻击文字框
                }
                else           // 如果物理攻击不暴击则产生普通的Npc攻击数字文字框
                {                    
                    int UseNum = npcProp.GetAtkNum(RoleProp.RoleWMNum,false);             // 取得普通的物理攻击数
                    InitAtkGameObj(true,UseAtkNum,UseNum,NpcObj);       // 初始化普通的Npc攻击数字框
                }                
            }
            else          // 如果攻击类型是魔法攻击
            {
                if(RoleProp.instence.GetResist())        // 角色是否有魔法抵抗
                {                    
                    InitAtkGameObj(false,ResistText,0,NpcObj);         // 初始化魔法抵抗的文字框
                }
                else if(npcProp.instence.GetAtkBJ())               // 检查Npc的攻击暴击几率    
                {                
                    int BJatkNum = npcProp.GetAtkNum(RoleProp.RoleMMNum,true);     // 魔法攻击暴击的数值
                    InitAtkGameObj(true,BJAtkNum,BJatkNum,NpcObj);                           // 暴击的攻击力文字框
                }
                else           // 如果Npc的攻击不暴击，则产生普通的数字框
                {                    
                    int UseNum = npcProp.GetAtkNum(RoleProp.RoleMMNum,false);     // 普通的魔法攻击数
                    InitAtkGameObj(true,UseAtkNum,UseNum,NpcObj);               // 初始化普通的Npc攻击数字框
                }                
            }
        }
        else       // 如果检测角色此时的Miss率大于了Npc的命中率，则角色躲避了Npc的攻击
        {
          InitAtkGameObj(false,MissText,0,NpcObj);                     // 角色躲避Npc的攻击
        }
    }

    // 产生攻击时、数值结果文字面板初始化函数
    void InitAtkGameObj(bool haveText,GameObject UseObj,int UseNum,GameObject NpcObj)
    {
        // The shield uses integer arithmetic and rounds down: 155 becomes 155 × 7 / 10 = 108. It
        // also runs for text-only outcomes, where UseNum is 0.
        if(RoleProp.HaveHuDun)     // 如果角色具有护盾
        {
            UseNum = UseNum*7/10;      // 护盾伤害减少30%
        }
        
        // With a null prefab nothing below runs, including damage.
        if(UseObj != null)                           // 如果游戏对象不为空
        {
         GameObject HitNum = Object.Instantiate(UseObj) as GameObject;                 // 克隆游戏对象，使用的游戏对象是数字框
         int Dir = UnityEngine.Random.Range(0,2);

         // Text lands between −100 and 99 units sideways and 30 to 99 units above the hero, at z
         // −10.
         HitNum.transform.position = new Vector3(transform.position.x +UnityEngine.Random.Range(-100,100),transform.position.y+30+UnityEngine.Random.Range(0,70),-10);        
         
         // Only damage numbers take this branch; miss, defence and resist prefabs are shown
         // without changing the hero.
         if(haveText)   // 如果有文字框
         {
            HitNum.GetComponent<SpriteText>().Text = UseNum + "";                        // 设置克隆出来的对象的文字数值
            RoleControl.instence.changeAction((int)RoleControl.HeroState.HeroBeHit);                         // 让角色执行受击动作
            RoleRect.instence.gameObject.rigidbody2D.velocity = new Vector2(0,0);                             // 设置角色的刚体为0
            protectTime = 100;         // 角色受击1秒保护期，受击后的速度先变为0           
            GameObject BloodObj = Object.Instantiate(injured) as GameObject;                          // 克隆一份血特效
            BloodObj.transform.position = new Vector3(transform.position.x +UnityEngine.Random.Range(-10,50),transform.position.y + 30 + UnityEngine.Random.Range(0,10),-10);    // 血特效的位置相对改变一下
            // 3 is above RoleControl's jump limit of 2, so no jump can start until the counter is
            // reset.
            RoleControl.dobleJump = 3;         // 受击后取消二连跳
            
            // Reflect returns (5 + 5 × AddNum)% of the damage taken, rounded down. Example: 200
            // damage with AddNum 2 gives 200 × 15 / 100 = 30, which is shown over the NPC and
            // subtracted from NPCHP. NPCHP is then held at no less than 1, so reflect damage alone
            // never kills.
            if(RoleProp.SkillAddNum[1].AddNum > 0)                   // 如果角色具有反伤技能
            {
              GameObject FSHitNum = Object.Instantiate(UseObj) as GameObject;      // 克隆一份反伤攻击力数字框
              FSHitNum.GetComponent<SpriteText>().Text = UseNum*(5+RoleProp.SkillAddNum[1].AddNum*5)/100 + "";  // 设置该数字框的攻击力数值
              FSHitNum.transform.position = new Vector3(NpcObj.transform.position.x +UnityEngine.Random.Range(-10,10),NpcObj.transform.position.y+30+UnityEngine.Random.Range(0,10),-10);        
              NpcObj.GetComponent<NPCProp>().NPCHP -= (UseNum*(5+RoleProp.SkillAddNum[1].AddNum *5)/100);      // 设置对方的hp数值 
              if(NpcObj.GetComponent<NPCProp>().NPCHP <= 1)                  // 不会死亡，最多为1
              {
                 NpcObj.GetComponent<NPCProp>().NPCHP = 1;
              }
             }         

               // When isOver is true, HP is restored to full instead of reduced; otherwise the
               // damage is subtracted.
               if(TeachStep.instence.isOver)   // 教学模式开启
               {
                    RoleProp.RoleNowHpNum = RoleProp.RoleAllHpNum;  // 角色受击不死，保护期
               }
               else   // 如果教学模式未开启，是真实的游戏环境
               {
                   RoleProp.RoleNowHpNum = RoleProp.RoleNowHpNum - UseNum;           // 设置角色的现在Hp数值
               }
             
               // 设置游戏中角色的Hp数值
               if(TeachStep.TeachStepNum <= 10 && RoleProp.RoleNowHpNum <= 1000)         // 如果还没有打死封印兵，则角色血量不会减少为负数
               {
               // While TeachStepNum is 10 or less, HP at or below 1000 is raised back to 1000, so
               // the death check below cannot trigger in that range.
               RoleProp.RoleNowHpNum = 1000;                              // 角色血量值低于下限则重置为1000
               }
             
               // Death hides the whole hero, clears roleLive, spawns the death animation under
               // GameUI's RoleDeadMB and shows the death panel. HP is clamped to 0 first, so the
               // bar below shows empty.
               if( RoleProp.RoleNowHpNum <= 0)                           // 角色死亡
               {                
               RoleProp.RoleNowHpNum = 0;                                    // 角色血量为0
               RoleProp.AllRole.SetActive(false);                     // 角色消失
               RoleProp.roleLive = false;                                    // 角色死亡条件为false
               GameObject RoleDeadObj = Object.Instantiate(RoleDead) as GameObject;        // 生成角色死亡的界面
               RoleDeadObj.transform.position = gameObject.transform.position;             // 放到角色死亡的位置
               RoleDeadObj.transform.parent = GameUI.instence.RoleDeadMB.gameObject.transform;    // 动画的初始位置初始化
               GameUI.instence.RoleDeadRect.SetActive(true);                           // 显示死亡界面
               }
             
              // Bar fill is the HP fraction computed in float: 750 of 1000 gives 0.75.
              RoleProp.instence.hpBar.Value = (RoleProp.RoleNowHpNum*1.0f)/RoleProp.RoleAllHpNum;        // 角色Hp值减小
         }

    }
    }
 }
