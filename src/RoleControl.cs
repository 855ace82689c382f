/*
 * Drives the hero's animation state machine and jump input. Start stores this component in the
 * static instence, plays the standing clip and registers SmoothMoves trigger callbacks. Update
 * then dispatches on the static NowHeroState to one per-state method. Each of those reads
 * Controler input and RoleRect flags and changes state only through changeAction, which stops the
 * old clip and plays the new one. FixedUpdate handles upward input on its own, setting RoleRect's
 * body velocity for swimming and for up to two jumps. State ids are passed straight to Play and
 * Stop and used as indices into _animationStates, so the enum must line up with the
 * BoneAnimation's clip order.
 */
using UnityEngine;
using SmoothMoves;

 // 角色控制类
 public class RoleControl : MonoBehaviour 
 {
    // 角色可能的动作状态
    public enum HeroState 
    {
    /// <summary>
    /// These values are cast to int and used directly as clip indices in Play, Stop and
    /// _animationStates, so renumbering or reordering them changes which clip plays. Update has no
    /// branch for the four grasp values (13–16), so in those states it does nothing.
    /// </summary>
    HeroStay=0,     // 角色站立中
    HeroRun=1,      // 角色跑动中
    HeroJump1=2,    // 角色跳跃上升阶段
    HeroJump2=3,    // 角色跳跃下落阶段
    HeroJump3=4,    // 角色落地阶段
    HeroBeHit=5,    // 角色受击
    HeroAtk1=6,    // 角色普通攻击1
    HeroAtk2=7,    // 角色普通攻击2
    HeroAtk3=8,    // 角色普通攻击3
    HeroAtk4=9,    // 角色普通攻击4
    HeroCast=10,    // 角色法术攻击1(投魔法板)
    HeroCastAtk=11,    // 角色法术攻击2(滑铲)
    HeroSkill=12,    // 角色必杀技
    HerograspUp=13,    // 角色抓绳子
    HerograspUpMove=14,    // 角色抓绳子移动
    HerograspLeft=15,    // 角色抓铁链
    HerograspLeftMove=16    // 角色抓铁链移动
    }

    /// <summary>
    /// Set in Start and used by RoleHitRect to call changeAction, so it stays null until this
    /// object's Start has run.
    /// </summary>
    public static RoleControl instence;               // 角色控制类的实例
    /// <summary>
    /// Kept as an int, so other scripts compare it against casts of HeroState. In this file, only
    /// Start and changeAction write it.
    /// </summary>
    public static int NowHeroState;                    // 角色现在的状态ID
    public BoneAnimation RolePlayer;                  // 定义骨骼动画组件
    /// <summary>
    /// Recomputed at the top of each movement and attack method. It is false only when nowdir is 1
    /// or 2, and in attack states only while airborne.
    /// </summary>
    public static bool StopRun;                       // 检测是否停止跑步 
    /// <summary>
    /// Counts jumps since the last reset, and FixedUpdate jumps only while it is below 2. Water
    /// resets it to 0, and RoleHitRect sets it to 3, which blocks jumping until it is reset again.
    /// </summary>
    public static int dobleJump = 0;                      // 检测二连跳状态

    // 角色移动速度相关参数

    public static int FaceDir = 1;                                       // 表示角色的朝向
    public static float XMaxSpeed = 400;                              // 角色横向的最大速度
    public static float YMaxSpeed = 10;                                // 角色纵向的最大速度

    // 游戏初始化时的配置
    void Start () 
    {
        instence = this;                                             // 取得该类的实例
        NowHeroState = (int)HeroState.HeroStay;                                                 // 设置精灵为站立状态
        // Fetched from this same GameObject; every later animation call in this class goes through
        // it.
        RolePlayer = (BoneAnimation)instence.GetComponent(typeof(BoneAnimation));
        RolePlayer.Play(NowHeroState);                                   // 开始骨骼动画
        RolePlayer.RegisterColliderTriggerDelegate(ColliderTrigger);     // 碰撞盒检测
        RolePlayer.RegisterUserTriggerDelegate(UserTrigger);             // 用户事件检测
    }
    
    // 每帧调用
    void Update () 
    {
        // Exactly one branch runs per frame. The three jump phases share JumpLogic, and Cast,
        // CastAtk and Skill all share SkillLogic. A state changed inside a branch is picked up by
        // the next frame's dispatch.
        if(NowHeroState == (int)HeroState.HeroStay)                             // 精灵处于站立状态中
        {
            StayLogic();                                // 根据角色队形进行精灵的相关操作            
        }
        else if(NowHeroState == (int)HeroState.HeroRun)                        // 精灵处于跑动状态中
        {
            RunLogic();                                // 根据精灵队形进行精灵的相关操作            
        }
        else if(NowHeroState == (int)HeroState.HeroJump1 || NowHeroState == (int)HeroState.HeroJump2 || NowHeroState == (int)HeroState.HeroJump3)  // 精灵处于跳跃状态中
        {
            JumpLogic();                                // 根据精灵队形进行精灵的相关操作            
        }
        else if(NowHeroState == (int)HeroState.HeroAtk1)                        // 精灵处于攻击1状态中
        {
            Atk1Logic();                                // 根据精灵队形进行精灵的相关操作            
        }
        else if(NowHeroState == (int)HeroState.HeroAtk2)
        {
            Atk2Logic();
        }
        else if(NowHeroState == (int)HeroState.HeroAtk3)
        {
            Atk3Logic();
        }
        else if(NowHeroState == (int)HeroState.HeroAtk4)
        {
            Atk4Logic();
        }
        else if(NowHeroState == (int)HeroState.HeroBeHit)                        // 精灵处于受击状态中
        {
            BehitLogic();
        }
        else if(NowHeroState == (int)HeroState.HeroCast)
        {
            SkillLogic();
        }
        else if(NowHeroState == (int)HeroState.HeroCastAtk)
        {
            SkillLogic();
        }
        else if(NowHeroState == (int)HeroState.HeroSkill)
        {
            SkillLogic();
        }
    }

    // 每个固定时间刻调用(游戏逻辑)
    void FixedUpdate()
    {
        // Snaps this object onto its parent's position every physics tick, so the animated sprite
        // follows whatever moves the parent.
        transform.position = transform.parent.position;

        // Runs every physics tick while UpDir is true, independent of Update's state dispatch.
        // Water takes priority: vertical speed is set to RoleSwimingSpeed times FlipNum1 and the
        // jump counter is cleared, whatever the current state.
        if(Controler.UpDir)                                             // 精灵执行向上方向控制(主要是跳跃相关)
        {
            if(RoleRect.InWater)                                          // 如果处在水中
            {
              dobleJump = 0;                                                // 重置二连跳状态
              RoleRect.instence.rigidbody2D.velocity = new Vector2(RoleRect.instence.rigidbody2D.velocity.x, RoleRect.RoleSwimingSpeed * RoleRect.instence.FlipNum1);     // 在水中向上加速到一定的速度  
            }
            else if(RoleControl.NowHeroState == (int)HeroState.HeroStay || RoleControl.NowHeroState == (int)HeroState.HeroRun || RoleControl.NowHeroState == (int)HeroState.HeroJump3 || RoleControl.NowHeroState == (int)HeroState.HeroAtk1 || RoleControl.NowHeroState == (int)HeroState.HeroAtk2 
            || RoleControl.NowHeroState == (int)HeroState.HeroAtk3 || RoleControl.NowHeroState == (int)HeroState.HeroAtk4)          // 在水面上或者地面上
            {
               // A jump is allowed from standing, running, landing and the four attacks. Example
               // from standing with dobleJump 0: the first tick jumps, sets dobleJump to 1 and
               // switches to HeroJump1. While the state is HeroJump1 or HeroJump2 this branch is
               // skipped. A second jump can happen only once the state becomes HeroJump3 or an
               // attack, and after it dobleJump 2 blocks further jumps.
               if(dobleJump<2)                                                               // 二连跳条件判断
               {
                    // Lifts the body by 1 × FlipNum1 units and sets vertical speed to
                    // RoleJumpSpeed × FlipNum1, keeping horizontal speed. Drag is zeroed so the
                    // rise is not damped.
                    RoleRect.instence.rigidbody2D.transform.position = new Vector3(RoleRect.instence.rigidbody2D.transform.position.x, RoleRect.instence.rigidbody2D.transform.position.y + (1 * RoleRect.instence.FlipNum1), RoleRect.instence.rigidbody2D.transform.position.z);
                    RoleRect.instence.rigidbody2D.velocity = new Vector2(RoleRect.instence.rigidbody2D.velocity.x,RoleRect.RoleJumpSpeed*RoleRect.instence.FlipNum1);
                    RoleRect.instence.rigidbody2D.drag = 0;                                       // 精灵的阻力值设为0
                    // Attack states keep their own clip while gaining jump velocity; only these
                    // three states switch to the rising jump clip.
                    if(RoleControl.NowHeroState == (int)HeroState.HeroStay || RoleControl.NowHeroState == (int)HeroState.HeroRun || RoleControl.NowHeroState == (int)HeroState.HeroJump3)              // 精灵这三个动作执行完可以执行跳跃
                    {
                    instence.changeAction((int)HeroState.HeroJump1);                                     // 让精灵执行跳跃动作
                    }
                    dobleJump++;                                                 // 执行二连跳
                    // Clearing Grounded stops JumpLogic from returning straight to HeroStay on the
                    // next Update.
                    RoleRect.FloorType = 0;
                    RoleRect.Grounded = false;
               }
            }
        }
    }
    
    /// <summary>
    /// Standing state. A held direction flips facing if needed and clears StopRun. Then at most one
    /// of water jump, drop or run is chosen. Attack and skill input checked afterwards can override
    /// that choice, because each later changeAction in this call replaces the earlier one.
    /// </summary>
    void StayLogic()                                                          // 精灵处于站立状态的处理代码
    {   
        StopRun = true;                                                         // 停止跑步
        if(Controler.nowdir == 1)                                               // 检测右键是否按下，以及是否在跑步
        {
            if(FaceDir == -1)
            {
                FaceFlip(true);                                                    // 对精灵进行水平翻转，让其看着右方
            }
            StopRun = false;
        }
        else if(Controler.nowdir == 2)                                          // 检测左键是否按下，以及是否在跑步
        {
            if(FaceDir == 1)
            {
                FaceFlip(false);                                                   // 对精灵进行水平翻转，让其看着左方
            }
            StopRun = false;
        }


        if(Controler.UpDir && RoleRect.InWater)                                 // 检测方向中的上方向是否按下，并且在水中
        {
            changeAction((int)HeroState.HeroJump1);                                  // 让精灵执行跳跃动作
        }
        else if(RoleRect.RoleDorp == true)                                      // 按下跳楼状态
        {
            changeAction((int)HeroState.HeroJump3);                              // 执行跳楼动作
        }
        else if(!StopRun)
        { 
            changeAction((int)HeroState.HeroRun);                                    // 让精灵执行跑步动作
        }
        
        if(Controler.InAtk || Input.GetKeyDown(KeyCode.H))                                        // 检测是否在或者按下攻击
        {
            changeAction((int)HeroState.HeroAtk1);                                       // 让精灵执行攻击动作
            RoleProp.isPhyAtk = true;                                               // 状态——此时是物理攻击
        }
        
        // MPUseNum entries 0–3 belong to InSkill1–InSkill4, and InSkill2 and InSkill3 both play
        // HeroCast. Each set flag subtracts its own cost, so if several are set in one call, all
        // their costs are taken and the last changeAction decides the state.
        if(Controler.InSkill1)
        {              
            RoleProp.RoleNowMpNum -= ItmProp.MPUseNum[0];                 // 减去魔法棒技能的mp
            changeAction((int)HeroState.HeroCastAtk);                                    // 让精灵执行攻击动作
            RoleProp.isPhyAtk = true;                                               // 状态——此时是物理攻击
        }
        
        if(Controler.InSkill2)
        {              
            RoleProp.RoleNowMpNum -= ItmProp.MPUseNum[1];                 // 减去火球棒技能的mp
            changeAction((int)HeroState.HeroCast);                                       // 让精灵执行攻击动作
            RoleProp.isPhyAtk = true;                                               // 状态——此时是物理攻击
        }
        
        if(Controler.InSkill3)     // 武器棒
        {              
           RoleProp.RoleNowMpNum -= ItmProp.MPUseNum[2];                 // 减去武器棒技能的mp
            changeAction((int)HeroState.HeroCast);                                       // 让精灵执行攻击动作
            RoleProp.isPhyAtk = true;                                               // 状态——此时是物理攻击
        }
        
        if(Controler.InSkill4)      // 检测是否按下必杀技技能
        {              
            RoleProp.RoleNowMpNum -= ItmProp.MPUseNum[3];                  // 减去必杀技能的mp
            changeAction((int)HeroState.HeroSkill);                                      // 让精灵执行攻击动作
            RoleProp.isPhyAtk = true;                                               // 状态——此时是物理攻击
        }
    }

    /// <summary>
    /// Running state. Unlike standing, releasing the direction returns straight to HeroStay. While
    /// a direction is held, runMove is called every frame with FaceDir (1 right, −1 left). Attack
    /// and skill input then override the state as in StayLogic, except that the H key is not
    /// checked here.
    /// </summary>
    void RunLogic()                                                           // 精灵处于跑动状态的处理代码
    {     
        StopRun = true;
        if(Controler.nowdir == 1)
        {
            if(FaceDir == -1)
            {
                FaceFlip(true);
            }
            StopRun = false;
        }
        else if(Controler.nowdir == 2)
        {
            if(FaceDir == 1)
            {
                FaceFlip(false);
            }
            StopRun = false;
        }
        
        if(StopRun)
        {       
            changeAction((int)HeroState.HeroStay);                      
        }
        else
        {
            RoleRect.instence.runMove(FaceDir);     // 调用水平移动函数
        }
        
        if(Controler.InAtk)  // 检测是否按下攻击
        {
            changeAction((int)HeroState.HeroAtk1);                       // 精灵执行攻击动作
            RoleProp.isPhyAtk = true;               // 物理攻击置为true
        }
        
       if(Controler.InSkill1)  // 检测是否按下魔法棒技能
        {              
            RoleProp.RoleNowMpNum -= ItmProp.MPUseNum[0];  // 减去魔法棒技能的mp
            changeAction((int)HeroState.HeroCastAtk);                    // 精灵执行攻击动作
            RoleProp.isPhyAtk = true;               // 物理攻击置为true
        }
        
        if(Controler.InSkill2)  // 检测是否按下火球棒技能
        {              
            RoleProp.RoleNowMpNum -= ItmProp.MPUseNum[1];    // 减去火球棒技能的mp
            changeAction((int)HeroState.HeroCast);                       // 精灵执行攻击动作
            RoleProp.isPhyAtk = true;               // 物理攻击置为true
        }
        
        if(Controler.InSkill3)  // 检测是否按下武器棒技能
        {              
            RoleProp.RoleNowMpNum -= ItmProp.MPUseNum[2];      // 减去武器棒技能的mp
            changeAction((int)HeroState.HeroCast);                       // 精灵执行攻击动作
            RoleProp.isPhyAtk = true;               // 物理攻击置为true
        }
        
        if(Controler.InSkill4)  // 检测是否按下必杀技能
        {              
            RoleProp.RoleNowMpNum -= ItmProp.MPUseNum[3];      // 减去必杀技能的mp
            changeAction((int)HeroState.HeroSkill);                      // 精灵执行攻击动作
            RoleProp.isPhyAtk = true;               // 物理攻击置为true
        }
    }

    /// <summary>
    /// Shared by all three jump phases. Nothing in this method moves HeroJump1 on to HeroJump2 or
    /// HeroJump3; its only exits are a water jump, an attack or landing.
    /// </summary>
    void JumpLogic()                  // 精灵处于跳跃状态的处理代码
    { 
        // Clears the drop flag once the landing phase is reached, so StayLogic does not send the
        // hero back into HeroJump3 after landing.
        if(NowHeroState == (int)HeroState.HeroJump3)
        {
            RoleRect.RoleDorp = false;
        }
        StopRun = true;
        if(Controler.nowdir == 1)
        {
            if(FaceDir == -1)
            {
                FaceFlip(true);
            }
            StopRun = false;
        }
        else if(Controler.nowdir == 2)
        {
            if(FaceDir == 1)
            {
                FaceFlip(false);
            }
            StopRun = false;
        }

        if(Controler.UpDir && RoleRect.InWater)    // 检测方向中的上方向是否按下，并且在水中
        {
            changeAction((int)HeroState.HeroJump1);       // 让精灵执行跳跃动作
        }
        
        // Air control: a held direction moves the hero horizontally. With no direction nothing is
        // applied, and horizontal velocity is left to the physics body.
        if(StopRun)              // 停止跑步中
        {
        }
        else
        {
            RoleRect.instence.runMove(FaceDir);     // 调用水平移动函数
        }
        
        if(Controler.InAtk)    // 检测按键中的攻击是否按下，如果按下则
        {
            changeAction((int)HeroState.HeroAtk1);      // 执行攻击动作
            RoleProp.isPhyAtk = true;              // 让物攻为true
        }

        // Checked last, so landing overrides an attack chosen above in the same call.
        if(RoleRect.Grounded)  // 检测是否在地面上
        {
            changeAction((int)HeroState.HeroStay);      // 精灵执行站立动作
        }
    }

    /// <summary>
    /// First combo hit. While the clip plays, a held direction allows movement only in the air, so
    /// grounded attacks stand still. When the clip ends, facing can flip and the next state is
    /// chosen: a held attack chains to HeroAtk2, otherwise the hero goes to HeroStay on the ground
    /// or HeroJump3 in the air. Atk2Logic to Atk4Logic repeat this pattern, each with the next hit.
    /// </summary>
    void Atk1Logic()                                       // 攻击动作1的逻辑处理
    {   
        StopRun = true;
        if(Controler.nowdir == 1)
        {
            if(RoleRect.Grounded == false)
            {
                StopRun = false;
            }
        }
        else if(Controler.nowdir == 2)
        {
            if(RoleRect.Grounded == false)
            {
                StopRun = false;
            }
        }
        
        // isPlaying turning false marks the end of the hit; the chance to chain comes on the first
        // Update after the clip stops.
        if(RolePlayer.isPlaying)                         // 检测是否在执行攻击动作
        {                
        }
        else
        {
            if(Controler.nowdir == 1)
            {
                if(FaceDir == -1)
                {
                    FaceFlip(true);
                }
                if(RoleRect.Grounded == false)
                {
                    StopRun = false;
                }
            }
            else if(Controler.nowdir == 2)
            {
                if(FaceDir == 1)
                {
                    FaceFlip(false);
                }
                if(RoleRect.Grounded == false)
                {
                    StopRun = false;

                }
            }
            
            if(Controler.InAtk)  // 检测是否按下攻击键，如果按下执行攻击
            {
                changeAction((int)HeroState.HeroAtk2);      // 精灵执行攻击动作
            }        
            else if(RoleRect.Grounded)                  // 如果不是攻击动作，则检测是否在地面上，在则执行站立动作
            {
                changeAction((int)HeroState.HeroStay);      // 精灵执行站立动作
            }
            else                                   // 均不在则执行跳跃动作
            {
                changeAction((int)HeroState.HeroJump3);     // 精灵执行跳跃动作
            }
        }
        
        // Movement runs whether or not the clip is still playing, using FaceDir as updated above.
        if(StopRun)
        {
        }
        else
        {
            RoleRect.instence.runMove(FaceDir);     // 调用水平移动函数
        }
    }

    /// <summary>
    /// Same flow as Atk1Logic, but chains to HeroAtk3.
    /// </summary>
    void Atk2Logic()                                       // 攻击动作2的逻辑处理
    {   
        StopRun = true;
        if(Controler.nowdir == 1)
        {
            if(RoleRect.Grounded == false)
            {
                StopRun = false;
            }
        }
        else if(Controler.nowdir == 2)
        {
            if(RoleRect.Grounded == false)
            {
                StopRun = false;
            }
        }
        
        if(RolePlayer.isPlaying)                         // 检测是否在执行攻击动作
        {                
        }
        else
        {
            if(Controler.nowdir == 1)
            {
                if(FaceDir == -1)
                {
                    FaceFlip(true);
                }
                if(RoleRect.Grounded == false)
                {
                    StopRun = false;
                }
            }
            else if(Controler.nowdir == 2)
            {
                if(FaceDir == 1)
                {
                    FaceFlip(false);
                }
                if(RoleRect.Grounded == false)
                {
                    StopRun = false;

                }
            }
            
            if(Controler.InAtk)  // 检测是否按下攻击键，如果按下执行攻击
            {
                changeAction((int)HeroState.HeroAtk3);      // 精灵执行攻击动作
            }        
            else if(RoleRect.Grounded)                  // 如果不是攻击动作，则检测是否在地面上，在则执行站立动作
            {
                changeAction((int)HeroState.HeroStay);      // 精灵执行站立动作
            }
            else                                   // 均不在则执行跳跃动作
            {
                changeAction((int)HeroState.HeroJump3);     // 精灵执行跳跃动作
            }
        }
        
        if(StopRun)
        {
        }
        else
        {
            RoleRect.instence.runMove(FaceDir);     // 调用水平移动函数
        }
    }

    /// <summary>
    /// Same flow, but chains to HeroAtk4.
    /// </summary>
    void Atk3Logic()                                       // 攻击动作3的逻辑处理
    {   
        StopRun = true;
        if(Controler.nowdir == 1)
        {
            if(RoleRect.Grounded == false)
            {
                StopRun = false;
            }
        }
        else if(Controler.nowdir == 2)
        {
            if(RoleRect.Grounded == false)
            {
                StopRun = false;
            }
        }
        
        if(RolePlayer.isPlaying)                         // 检测是否在执行攻击动作
        {                
        }
        else
        {
            if(Controler.nowdir == 1)
            {
                if(FaceDir == -1)
                {
                    FaceFlip(true);
                }
                if(RoleRect.Grounded == false)
                {
                    StopRun = false;
                }
            }
            else if(Controler.nowdir == 2)
            {
                if(FaceDir == 1)
                {
                    FaceFlip(false);
                }
                if(RoleRect.Grounded == false)
                {
                    StopRun = false;

                }
            }
            
            if(Controler.InAtk)  // 检测是否按下攻击键，如果按下执行攻击
            {
                changeAction((int)HeroState.HeroAtk4);      // 精灵执行攻击动作
            }        
            else if(RoleRect.Grounded)                  // 如果不是攻击动作，则检测是否在地面上，在则执行站立动作
            {
                changeAction((int)HeroState.HeroStay);      // 精灵执行站立动作
            }
            else                                   // 均不在则执行跳跃动作
            {
                changeAction((int)HeroState.HeroJump3);     // 精灵执行跳跃动作
            }
        }
        
        if(StopRun)
        {
        }
        else
        {
            RoleRect.instence.runMove(FaceDir);     // 调用水平移动函数
        }
    }

    /// <summary>
    /// Last hit. A held attack restarts the chain at HeroAtk1 and re-marks the attack as physical,
    /// which the earlier hits do not do when chaining.
    /// </summary>
    void Atk4Logic()                                       // 攻击动作4的逻辑处理
    {   
        StopRun = true;
        if(Controler.nowdir == 1)
        {
            if(RoleRect.Grounded == false)
            {
                StopRun = false;
            }
        }
        else if(Controler.nowdir == 2)
        {
            if(RoleRect.Grounded == false)
            {
                StopRun = false;
            }
        }
        
        if(RolePlayer.isPlaying)                         // 检测是否在执行攻击动作
        {                
        }
        else
        {
            if(Controler.nowdir == 1)
            {
                if(FaceDir == -1)
                {
                    FaceFlip(true);
                }
                if(RoleRect.Grounded == false)
                {
                    StopRun = false;
                }
            }
            else if(Controler.nowdir == 2)
            {
                if(FaceDir == 1)
                {
                    FaceFlip(false);
                }
                if(RoleRect.Grounded == false)
                {
                    StopRun = false;

                }
            }
            
            if(Controler.InAtk)  // 检测是否按下攻击键，如果按下执行攻击
            {
                changeAction((int)HeroState.HeroAtk1);      // 精灵执行攻击动作
                RoleProp.isPhyAtk = true;              // 串连攻击时的攻击为物理攻击
            }        
            else if(RoleRect.Grounded)                  // 如果不是攻击动作，则检测是否在地面上，在则执行站立动作
            {
                changeAction((int)HeroState.HeroStay);      // 精灵执行站立动作
            }
            else                                   // 均不在则执行跳跃动作
            {
                changeAction((int)HeroState.HeroJump3);     // 精灵执行跳跃动作
            }
        }
        
        if(StopRun)
        {
        }
        else
        {
            RoleRect.instence.runMove(FaceDir);     // 调用水平移动函数
        }
    }

    /// <summary>
    /// Waits for the hit clip to finish, then stands; input is ignored meanwhile. RoleHitRect
    /// switches into this state and ignores new damage while it lasts.
    /// </summary>
    void BehitLogic()                                         // 受击动作的逻辑处理
    {
        if(RolePlayer.isPlaying)                           // 检测是否正在执行受击动作
        {
        }
        else
        {
            changeAction((int)HeroState.HeroStay);     // 精灵执行站立动作
        }
    }

    /// <summary>
    /// Used for HeroCast, HeroCastAtk and HeroSkill: the clip runs to its end and the hero then
    /// stands, whether or not it is on the ground.
    /// </summary>
    void SkillLogic()                                       // 技能动作的逻辑处理
    {   
        if(RolePlayer.isPlaying)                         // 检测是否在执行技能动作
        {                
        }
        else
        {
            changeAction((int)HeroState.HeroStay);     // 精灵执行站立动作
        }
    }

    /// <summary>
    /// The single path for changing state. When action equals the current state nothing happens, so
    /// calling it every frame does not restart the clip. Example: changeAction(6) from state 1
    /// stops clip 1, plays clip 6 and sets NowHeroState to 6.
    /// </summary>
    public void changeAction(int action)            // 角色改变到新的动作
    {      
        if(NowHeroState != action)                      // 当前状态和要改变的状态不同，则执行状态的改变
        {  
            RolePlayer.Stop(NowHeroState);              // 停止当前的动作播放
            RolePlayer.Play(action);                   // 执行新动作的播放
            NowHeroState = action;                         // 将当前状态改变成新状态
        }
    }

    /// <summary>
    /// True faces right (FaceDir 1, positive x scale) and false faces left (FaceDir −1, negative x
    /// scale). Only the sign changes, so a scale of −2 becomes 2 and the magnitude is kept.
    /// </summary>
    private void FaceFlip(bool dir)     // 角色进行朝向翻转
    {         
        Vector3 tempScale = transform.localScale;     // 取得现在的角色的缩放比例
        if(dir)
        {
            FaceDir = 1;                                      // 在右方
            tempScale.x = Mathf.Abs(tempScale.x);     // 左右翻转
        }
        else
        {
            FaceDir = -1;                                     // 在左方
            tempScale.x = -1*Mathf.Abs(tempScale.x);  // 左右翻转
        }
        transform.localScale = tempScale;
    }
    
    /// <summary>
    /// Length of the current state's clip, found through the same state-id indexing used by Play.
    /// </summary>
    public float getSequenceLength()                    // 取得当前动作的帧长度
    {
        return RolePlayer.GetEnumerator()._animationStates[NowHeroState].clip.length;         
    }
    
    /// <summary>
    /// Rounds fps × the time within the current cycle to the nearest frame. Example: fps 30, time
    /// 1.25 and length 1.0 give 0.25 × 30 + 0.5 = 8 after truncation.
    /// </summary>
    public int getFrame()                              // 取得当前角色动作的帧ID
    {
        AnimationStateSM AnimationPlayer = RolePlayer.GetEnumerator()._animationStates[NowHeroState];        
        return (int)(AnimationPlayer.fps * (AnimationPlayer.time % AnimationPlayer.length) + 0.5f);        
    }
    
    /// <summary>
    /// True once playback time reaches the clip length. Time is compared directly, without the wrap
    /// that getFrame applies.
    /// </summary>
    public bool isLastFrame()                           // 判断动作是否执行到最后一帧
    {        
        AnimationStateSM AnimationPlayer = RolePlayer.GetEnumerator()._animationStates[NowHeroState];
        if (AnimationPlayer.time >= AnimationPlayer.length)  
        {
            return true;
        }
        return false;
    }
    
    public void UserTrigger(UserTriggerEvent userTriggerEvent)   // 用户事件检测
    {
    }
    
    public void ColliderTrigger(ColliderTriggerEvent colliderTriggerEvent)  // 碰撞事件监测
    {
    }
    
    void OnCollisionEnter2D(Collision2D NowCol)
    {
        int idx = NowCol.gameObject.GetInstanceID();                   // 碰撞目标的实例ID
    }
    
    void OnTriggerEnter2D(Collider2D coll)
    {
    }
    
    void OnTriggerStay2D(Collider2D coll)
    {
    }
    
    void OnTriggerExit2D(Collider2D coll)
    {
    }
    
    void OnColliderExit2D(Collider2D coll)
    {
    }
}
