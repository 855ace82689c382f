/*
 * Animates and collects a dropped item. This child stays at its parent's origin, and the parent's
 * body is launched upward whenever its vertical speed is exactly 0. A tick counter makes the drop
 * blink and then disappear. When the pickup collider touches it, OnTriggerStay2D stores itmId in
 * one of RoleProp's three bag arrays, chosen by the item's configured Type. The isCatch flag then
 * leaves removal to the next FixedUpdate.
 */
using UnityEngine;

using MyNamespace;

 public class RoleGetItm : MonoBehaviour 
 {
    /// <summary>
    /// Counts FixedUpdate ticks since Start; it drives blinking after 200 ticks and removal after
    /// 300.
    /// </summary>
    private int lifeTime;                    // 计数器
    private bool isCatch;                    // 是否获得了道具
    
    /// <summary>
    /// Looked up in ConfObj as an EquipObj to choose the bag, and also the value written into the
    /// bag slot.
    /// </summary>
    public int itmId;                               // 道具的id，不是唯一的，主要是道具的类型

    void Start()                                 // 初始化
    {        
        lifeTime = 0;
    }
    
    void FixedUpdate()
    {
        transform.localPosition = new Vector3(0, 0, 0);     // 克隆出来的道具的相对位置始终不变
        
        lifeTime++;          // 每个固定时间刻计数器加1
        // Whenever the parent's vertical speed is exactly 0, for example at rest, it is relaunched
        // at 200 upward and its horizontal speed is cleared, which keeps the drop bouncing.
        if(transform.parent.rigidbody2D.velocity.y == 0)
        {
            transform.parent.rigidbody2D.velocity = new Vector2(0,200);
        }
        // isCatch is set in OnTriggerStay2D, and the drop is destroyed on the next physics tick;
        // until then OnTriggerStay2D takes nothing more from it.
        if(isCatch)     // 如果已经吃了道具
        {        
            Destroy(gameObject.transform.parent.gameObject);     // 销毁父物体，防止道具重复被吃到
        }
        else           // 没有吃到道具
        {
            // Blinks on ticks 201–299 in a 10-tick cycle: tick 203 shows (3 < 5) and tick 207
            // hides. At exactly 300 neither branch runs, and the parent is destroyed from tick 301
            // on.
            if(lifeTime > 200 && lifeTime < 300)
            {
                if(lifeTime % 10 < 5)
                {
                   gameObject.GetComponent<SpriteRenderer>().enabled = true;           // 显示
                }
                else
                {
                    gameObject.GetComponent<SpriteRenderer>().enabled = false;         // 隐藏
                }
            }
            else if(lifeTime > 300)                             // 如果计数器大于规定的数值
            {
                Destroy(gameObject.transform.parent.gameObject);     // 销毁父物体，防止道具继续存在
            }
        }
    }
    
    void OnTriggerStay2D(Collider2D coll)
    {
        // Only the collider named "RoleGetItmRect" picks items up, and it is matched by name; a drop
        // already caught gives nothing more.
        if(!isCatch && coll.gameObject.name == "RoleGetItmRect")
        {
            // Type 0 takes the first empty slot (int_itmid below 0) in strc_itminfo1 and never
            // stacks. Types 1 and 2 first add to a slot already holding the same itmId, otherwise
            // they take the first empty one. Only type 1 also sets TaskPanelLogic's getItmJudge.
            // Any other Type stores nothing.
            switch(ConfObj.CreateById<EquipObj>(itmId).Type)
            {
                case 0:
                    bool isSucceedCatch = false;
                    // Only the first HaveBagNum slots are searched. If none is free, isCatch stays
                    // false, so the drop remains and is tried again on each later stay until it
                    // expires.
                    for(int i = 0;i < RoleProp.HaveBagNum;i++)
                    {     
                            if(RoleProp.strc_itminfo1[i].int_itmid < 0)
                            {   
                                RoleProp.strc_itminfo1[i].int_itmid = itmId;
                                RoleProp.strc_itminfo1[i].int_Num = 1;
                                RoleProp.strc_itminfo1[i].int_ImproveNum1 = 0;
                                RoleProp.strc_itminfo1[i].int_ImproveNum2 = 0;
                                RoleProp.strc_itminfo1[i].int_randAddType = 0;
                                isSucceedCatch = true;
                                isCatch = true;
                                RoleProp.instence.GetItm(itmId);
                                break;
                            }
                    }
                break;
                case 1:               // 道具2存储形式特殊处理
                    bool isSucceedCatch2 = false; 
                    for(int i = 0;i < RoleProp.HaveBagNum;i++)
                    {     
                            if(RoleProp.strc_itminfo2[i].int_itmid == itmId)
                            {
                                // Stacks onto the first matching slot only; the break keeps any
                                // later duplicate slot unchanged.
                                RoleProp.strc_itminfo2[i].int_Num ++;
                                isSucceedCatch2 = true;
                                isCatch = true;
                                RoleProp.instence.GetItm(itmId);
                                TaskPanelLogic.instence.getItmJudge = true;
                                break;
                            }
                    }

                    if(!isSucceedCatch2)
                    {
                        for(int i = 0;i < RoleProp.HaveBagNum;i++)
                        {     
                                if(RoleProp.strc_itminfo2[i].int_itmid < 0)
                                {   
                                    RoleProp.strc_itminfo2[i].int_itmid = itmId;
                                    RoleProp.strc_itminfo2[i].int_Num = 1;
                                    RoleProp.strc_itminfo2[i].int_ImproveNum1 = 0;
                                    RoleProp.strc_itminfo2[i].int_ImproveNum2 = 0;
                                    RoleProp.strc_itminfo2[i].int_randAddType = 0;
                                    isSucceedCatch2 = true;
                                    isCatch = true;
                                    RoleProp.instence.GetItm(itmId);
                                    TaskPanelLogic.instence.getItmJudge = true;
                                    break;
                                }
                        }
                    }
                break;
                case 2:              // 道具3存储形式特殊处理
                    bool isSucceedCatch3 = false; 
                    for(int i = 0;i < RoleProp.HaveBagNum;i++)
                    {     
                            if(RoleProp.strc_itminfo3[i].int_itmid == itmId)
                            {
                                RoleProp.strc_itminfo3[i].int_Num ++;
                                isSucceedCatch3 = true;
                                isCatch = true;
                                RoleProp.instence.GetItm(itmId);
                                break;
                            }
                    }

                    if(!isSucceedCatch3)
                    {
                        for(int i = 0;i < RoleProp.HaveBagNum;i++)
                        {     
                                if(RoleProp.strc_itminfo3[i].int_itmid < 0)
                                {   
                                    RoleProp.strc_itminfo3[i].int_itmid = itmId;
                                    RoleProp.strc_itminfo3[i].int_Num = 1;
                                    RoleProp.strc_itminfo3[i].int_ImproveNum1 = 0;
                                    RoleProp.strc_itminfo3[i].int_ImproveNum2 = 0;
                                    RoleProp.strc_itminfo3[i].int_randAddType = 0;
                                    isSucceedCatch3 = true;
                                    isCatch = true;
                                    RoleProp.instence.GetItm(itmId);
                                    break;
                                }
                        }
                    }
                break;
            }
        }
    }

 void OnCollisionEnter2D(Collision2D coll)                         // 碰撞检测
    {
    }
 }
