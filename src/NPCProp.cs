using UnityEngine;

/// <summary>
/// Npc(及宠物)属性. The stats come from the row NpcType of ItmProp.NPCBaseProp, grow by the same
/// row of ItmProp.NPCPropAdd for every level above 1, and are turned into combat values by the
/// same rules as RoleProp.PropJudge. The pet (MyPet.UsePet) takes its row and level from MyPet and
/// adds the MyPet.NPCAdd* points.
/// </summary>
public class NPCProp : MonoBehaviour
{
    /// <summary>
    /// This component, as RoleHitRect reads the attack type and crit roll through it.
    /// </summary>
    public NPCProp instence;
    public int NpcType;                 // ItmProp.NPCBaseProp 的行
    public int NPCLv = 1;               // 等级
    public bool isPhyAtk = true;        // 物理攻击还是魔法攻击
    public int NPCHP;                   // 当前血量
    public int NPCAllHpNum;             // 最大血量
    public int NPCAllExpNum;            // 当前等级最大经验

    public int NPCpowerNum;             //力量
    public int NPCagilityNum;           //敏捷
    public int NPCatt_physicalNum;      //物攻
    public int NPCdef_physicalNum;      //物防
    public int NPChitNum;               //命中
    public int NPCcritNum;              //暴击
    public int NPCwitNum;               //智力
    public int NPCtoughnessNum;         //韧性
    public int NPCatt_magicNum;         //魔攻
    public int NPCdef_magicNum;         //魔防
    public int NPCpreciseNum;           //精准
    public int NPCdodgeNum;             //闪避

    public int NPCWLGJNum;              //物理攻击
    public int NPCMFGJNum;              //魔法攻击
    public int NPCBJNum;                //暴击概率
    public int NPCSBNum;                //闪避概率
    public int NPCDKNum;                //抵抗概率
    public int NPCFYNum;                //物防概率
    public int NPCMZNum;                //命中概率
    public int NPCJZNum;                //精准概率
    public int NPCWMNum;                //物理免伤
    public int NPCMMNum;                //魔法免伤

    void Awake()
    {
        instence = this;
        initNPCProp();
        NPCHP = NPCAllHpNum;
    }

    /// <summary>
    /// 根据等级重新计算属性. Rows and columns as ItmProp.initNPCPropAdd fills them: power, agility,
    /// physical attack, physical defence, hit, crit, wit, toughness, magic attack, magic defence,
    /// precise, dodge.
    /// </summary>
    public void initNPCProp()
    {
        bool isPet = MyPet.instence != null && MyPet.instence.UsePet == gameObject;
        if (isPet)
        {
            NpcType = MyPet.PetType;
            NPCLv = MyPet.PetLv;
        }
        int[] prop = new int[12];
        if (ItmProp.NPCBaseProp[NpcType] != null)
        {
            for (int i = 0; i < 12; i++)
            {
                prop[i] = ItmProp.NPCBaseProp[NpcType][i] + ItmProp.NPCPropAdd[NpcType][i] * Mathf.Max(NPCLv - 1, 0);
            }
        }
        if (isPet)
        {
            prop[0] += MyPet.NPCAddpowerNum;
            prop[1] += MyPet.NPCAddagilityNum;
            prop[2] += MyPet.NPCAddatt_physicalNum;
            prop[3] += MyPet.NPCAdddef_physicalNum;
            prop[4] += MyPet.NPCAddhitNum;
            prop[5] += MyPet.NPCAddcritNum;
            prop[6] += MyPet.NPCAddwitNum;
            prop[7] += MyPet.NPCAddtoughnessNum;
            prop[8] += MyPet.NPCAddatt_magicNum;
            prop[9] += MyPet.NPCAdddef_magicNum;
            prop[10] += MyPet.NPCAddpreciseNum;
            prop[11] += MyPet.NPCAdddodgeNum;
        }
        NPCpowerNum = prop[0];
        NPCagilityNum = prop[1];
        NPCatt_physicalNum = prop[2];
        NPCdef_physicalNum = prop[3];
        NPChitNum = prop[4];
        NPCcritNum = prop[5];
        NPCwitNum = prop[6];
        NPCtoughnessNum = prop[7];
        NPCatt_magicNum = prop[8];
        NPCdef_magicNum = prop[9];
        NPCpreciseNum = prop[10];
        NPCdodgeNum = prop[11];

        // 同主角 RoleProp.PropJudge, without the hero's skills
        NPCAllHpNum = NPCpowerNum * 75;
        NPCAllExpNum = NPCLv * NPCLv * 75 + 150;
        NPCWLGJNum = NPCpowerNum * 15 + NPCatt_physicalNum * 40;
        NPCMFGJNum = NPCatt_magicNum * 15 + NPCatt_magicNum * 40;
        NPCBJNum = (NPCagilityNum * 3 + NPCcritNum * 12) / 10;
        NPCSBNum = (NPCagilityNum * 3 + NPCdodgeNum * 12) / 10;
        NPCFYNum = NPCtoughnessNum * 8 / 10;
        NPCDKNum = NPCtoughnessNum * 11 / 10;
        NPCMZNum = NPChitNum * 7 / 10;
        NPCJZNum = NPCpreciseNum * 9 / 10;
        NPCWMNum = Mathf.Min(NPCdef_physicalNum / 2, 98);
        NPCMMNum = Mathf.Min(NPCdef_magicNum / 2, 98);
    }

    /// <summary>
    /// 判断是否命中: 80% plus NPCMZNum percent.
    /// </summary>
    public bool GetAtkMZ()
    {
        return Random.Range(0, 100) < NPCMZNum + 80;
    }

    /// <summary>
    /// 判断是否暴击: NPCBJNum percent.
    /// </summary>
    public bool GetAtkBJ()
    {
        return Random.Range(0, 100) < NPCBJNum;
    }

    /// <summary>
    /// 得到攻击的数值: the attack of the type isPhyAtk names, less the defence percent, 1.5 times on
    /// a crit, then 85% to 114% at random.
    /// </summary>
    public int GetAtkNum(int defense, bool BJ)
    {
        int wl = (isPhyAtk ? NPCWLGJNum : NPCMFGJNum) * (100 - defense) / 100;
        if (BJ)
        {
            wl = wl * 3 / 2;
        }
        return wl * Random.Range(85, 115) / 100;
    }
}
