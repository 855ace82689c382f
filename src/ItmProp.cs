/*
 * Builds static lookup tables that other scripts read at runtime: item icons loaded from
 * Resources, sell lists, two 6×5 recipe tables and per-NPC stat rows. Awake records the instance,
 * loads 99 textures and sprites, then calls InitProp. InitProp sorts equipment ids into sell lists
 * and then calls initFM, initLH and initNPCPropAdd in turn. Every table is a static field, so any
 * script can read it without the instance, but it holds data only after this component's Awake has
 * run. initFmProp is the only writer of recipe cells.
 */
using UnityEngine;

using MyNamespace;

public class ItmProp : MonoBehaviour
{
	/// <summary>
	/// One recipe: up to three ingredient ids, each paired with the count in the matching NeedNum
	/// field, plus a money cost; as a struct, each cell of AllFMItm and AllLHItm is a value stored
	/// inline in the array.
	/// </summary>
	public struct FMItmProp
	{
		public int ItmId1;
		public int ItmId2;
		public int ItmId3;
		public int NeedNum1;
		public int NeedNum2;
		public int NeedNum3;
		public int MoneyNum;
	};

	/// <summary>
	/// Assigned in Awake; each Awake overwrites it, so it refers to the most recently woken
	/// ItmProp.
	/// </summary>
	public static ItmProp instence { get; private set; }//单例类标记	
	/// <summary>
	/// Index i holds icon file i+1 (see Awake), so slots 0 to 98 map to files 1 to 99; an entry is
	/// null when no asset of that type exists at the path.
	/// </summary>
	public static Texture[] Txtu_ItmsTex = new Texture[99];
	public static Sprite[] Spr_ItmsTex = new Sprite[99];
	/// <summary>
	/// 某些装备固定在首领战或者是挑战怪中掉
	/// </summary>
	public static int[] fixedDrop = new int[]{542,543,544,545,546,547,548,549,550,551,552,553,554,555,556};
	/// <summary>
	/// Fifteen consecutive ids, 527 to 541, the same length as fixedDrop.
	/// </summary>
	public static int[] fixedDrop2 = new int[]{527,528,529,530,531,532,533,534,535,536,537,538,539,540,541};

	/// <summary>
	/// These four ids appear as the second ingredient of every initLH recipe: 557 in column 0, 558
	/// in columns 1 and 2, 559 in column 3 and 560 in column 4.
	/// </summary>
	public static int[] MineralDrop = new int[]{557,558,559,560};
	/// <summary>
	/// The MP each of the four skill buttons (button_skill1 to button_skill4) costs.
	/// </summary>
	public static int[] MPUseNum = new int[]{50,50,50,50};

	/// <summary>
	/// Indexed [row, column] with 6 rows and 5 columns, and all 30 cells of each table are filled;
	/// in both tables column j costs (j + 1) * 1000, e.g. column 2 costs 3000.
	/// </summary>
	public static  FMItmProp[,] AllFMItm = new FMItmProp[6,5];
	public static  FMItmProp[,] AllLHItm = new FMItmProp[6,5];

	/// <summary>
	/// 0 防具 1 饰品
	/// </summary>
	public static  int[][] AllSellItm = new int[10][];
	/// <summary>
	/// Replaced in InitProp by {0,1,3,6,10,15}, where entry k is entry k-1 plus k, e.g. entry 4 = 6
	/// + 4 = 10.
	/// </summary>
	public static  int[] AddPropNum=new int[6];
	/// <summary>
	/// Row r of NPCBaseProp and row r of NPCPropAdd belong to the same NPC; initNPCPropAdd fills
	/// all 21 rows of each.
	/// </summary>
	public static  int[][] NPCBaseProp=new int[21][];
	public static  int[][] NPCPropAdd=new int[21][];

	void Awake()
	{
		instence = this;

		// Each file name is loaded twice, once as Texture and once as Sprite; the as-cast yields
		// null instead of throwing when the asset is missing or of another type.
		for (int i = 0; i < 99; i++) {
			Txtu_ItmsTex [i] = Resources.Load ("8_道具图标/" + (i + 1), typeof(Texture)) as Texture;
			Spr_ItmsTex [i] = Resources.Load ("8_道具图标/" + (i + 1), typeof(Sprite)) as Sprite;
		}
		// Runs inside Awake, so scripts in the same scene that read these tables in their Start
		// see them already filled.
		InitProp ();
	}
	/// <summary>
	/// Takes the cell by ref so the struct inside the array is written in place; passed by value,
	/// only a copy would change and the array cell would stay all zero.
	/// </summary>
	void initFmProp(ref FMItmProp UseItm,int ItmId1,int ItmId2,int ItmId3,int NeedNum1,int NeedNum2,int NeedNum3,int MoneyNum)
	{
		UseItm.ItmId1 = ItmId1;
		UseItm.ItmId2 = ItmId2;
		UseItm.ItmId3 = ItmId3;
		UseItm.NeedNum1 = NeedNum1;
		UseItm.NeedNum2 = NeedNum2;
		UseItm.NeedNum3 = NeedNum3;
		UseItm.MoneyNum = MoneyNum;
	}
	/// <summary>
	/// Public, so it can be called again; a second call rebuilds AllSellItm rows 0 and 1 and
	/// rewrites every recipe and NPC row with the same constants.
	/// </summary>
	public  void InitProp()
	{
		AddPropNum = new int[]{ 0,1,3,6,10,15 };
		int n = 0;
		int m = 0;
		//装备表
		for (int j = 0; j < 143; j++) {
			if(ConfObj.CreateById<EquipObj>(j).EquBoxIdx == 5){
				n++;
			}else{
				m++;
			}
		}
		AllSellItm [0] = new int[n];
		AllSellItm [1] = new int[m];
		// Counters reset so the second pass can use them as write positions.
		n = 0;m=0;
		for (int j = 0; j < 143; j++) {
			if(ConfObj.CreateById<EquipObj>(j).EquBoxIdx == 5){
				AllSellItm [0] [n] = j;
				n++;
			}else{
				AllSellItm [1] [m] = j;
				m++;
			}
		}

		// Rows 2 to 4 are fixed id lists; rows 5 to 9 of the ten-row array are not assigned here
		// and stay null.
		AllSellItm [2] = new int[]{524,525,526};
		AllSellItm [3] = new int[]{500,501,502,503,504,505,506,507,508,509,510,511,512,513};
		AllSellItm [4] = new int[]{557,558,559,560,561,562};
		// The order of these three calls does not matter; each one writes only its own static
		// table.
		initFM();
		initLH ();
		initNPCPropAdd();
	}
	/// <summary>
	/// 制造
	/// </summary>
	void initFM()
	{//无需矿石的打造
		// Every recipe here uses 562 x1 as its third ingredient. Row 0 asks for more of the first
		// two ingredients; rows 1, 3 and 5 share one set of counts and rows 2 and 4 another. For
		// example, column 0 needs 8/5 in row 0, 3/2 in the odd rows and 5/2 in rows 2 and 4.
		initFmProp (ref AllFMItm [0, 0], 542, 543, 562, 8, 5, 1, 1000);
		initFmProp (ref AllFMItm [0, 1], 544, 545, 562, 6, 3, 1, 2000);
		initFmProp (ref AllFMItm [0, 2], 546, 553, 562, 8, 5, 1, 3000);
		initFmProp (ref AllFMItm [0, 3], 554, 552, 562, 5, 2, 1, 4000);
		initFmProp (ref AllFMItm [0, 4], 547, 555, 562, 5, 1, 1, 5000);
		initFmProp (ref AllFMItm [1, 0], 542, 543, 562, 3, 2, 1, 1000);
		initFmProp (ref AllFMItm [1, 1], 544, 545, 562, 2, 1, 1, 2000);
		initFmProp (ref AllFMItm [1, 2], 546, 553, 562, 3, 2, 1, 3000);
		initFmProp (ref AllFMItm [1, 3], 554, 552, 562, 2, 1, 1, 4000);
		initFmProp (ref AllFMItm [1, 4], 547, 555, 562, 5, 1, 1, 5000);
		initFmProp (ref AllFMItm [2, 0], 542, 543, 562, 5, 2, 1, 1000);
		initFmProp (ref AllFMItm [2, 1], 544, 545, 562, 3, 1, 1, 2000);
		initFmProp (ref AllFMItm [2, 2], 546, 553, 562, 5, 3, 1, 3000);
		initFmProp (ref AllFMItm [2, 3], 554, 552, 562, 3, 1, 1, 4000);
		initFmProp (ref AllFMItm [2, 4], 547, 555, 562, 5, 1, 1, 5000);
		initFmProp (ref AllFMItm [3, 0], 542, 543, 562, 3, 2, 1, 1000);
		initFmProp (ref AllFMItm [3, 1], 544, 545, 562, 2, 1, 1, 2000);
		initFmProp (ref AllFMItm [3, 2], 546, 553, 562, 3, 2, 1, 3000);
		initFmProp (ref AllFMItm [3, 3], 554, 552, 562, 2, 1, 1, 4000);
		initFmProp (ref AllFMItm [3, 4], 547, 555, 562, 5, 1, 1, 5000);
		initFmProp (ref AllFMItm [4, 0], 542, 543, 562, 5, 2, 1, 1000);
		initFmProp (ref AllFMItm [4, 1], 544, 545, 562, 3, 1, 1, 2000);
		initFmProp (ref AllFMItm [4, 2], 546, 553, 562, 5, 3, 1, 3000);
		initFmProp (ref AllFMItm [4, 3], 554, 552, 562, 3, 1, 1, 4000);
		initFmProp (ref AllFMItm [4, 4], 547, 555, 562, 5, 1, 1, 5000);
		initFmProp (ref AllFMItm [5, 0], 542, 543, 562, 3, 2, 1, 1000);
		initFmProp (ref AllFMItm [5, 1], 544, 545, 562, 2, 1, 1, 2000);
		initFmProp (ref AllFMItm [5, 2], 546, 553, 562, 3, 2, 1, 3000);
		initFmProp (ref AllFMItm [5, 3], 554, 552, 562, 2, 1, 1, 4000);
		initFmProp (ref AllFMItm [5, 4], 547, 555, 562, 5, 1, 1, 5000);
	}
	/// <summary>
	/// 炼化
	/// </summary>
	void initLH()
	{
		// Every recipe here needs 561 x1 as its third ingredient and 5 of a MineralDrop id as its
		// second. The first ingredient varies by row, except in column 2 (552 x3) and column 4
		// (555 x1), which are the same in every row.
		initFmProp (ref AllLHItm [0, 0], 542, 557, 561, 5, 5, 1, 1000);
		initFmProp (ref AllLHItm [0, 1], 544, 558, 561, 4, 5, 1, 2000);
		initFmProp (ref AllLHItm [0, 2], 552, 558, 561, 3, 5, 1, 3000);
		initFmProp (ref AllLHItm [0, 3], 547, 559, 561, 5, 5, 1, 4000);
		initFmProp (ref AllLHItm [0, 4], 555, 560, 561, 1, 5, 1, 5000);
		initFmProp (ref AllLHItm [1, 0], 543, 557, 561, 4, 5, 1, 1000);
		initFmProp (ref AllLHItm [1, 1], 546, 558, 561, 5, 5, 1, 2000);
		initFmProp (ref AllLHItm [1, 2], 552, 558, 561, 3, 5, 1, 3000);
		initFmProp (ref AllLHItm [1, 3], 548, 559, 561, 5, 5, 1, 4000);
		initFmProp (ref AllLHItm [1, 4], 555, 560, 561, 1, 5, 1, 5000);
		initFmProp (ref AllLHItm [2, 0], 545, 557, 561, 5, 5, 1, 1000);
		initFmProp (ref AllLHItm [2, 1], 553, 558, 561, 3, 5, 1, 2000);
		initFmProp (ref AllLHItm [2, 2], 552, 558, 561, 3, 5, 1, 3000);
		initFmProp (ref AllLHItm [2, 3], 549, 559, 561, 5, 5, 1, 4000);
		initFmProp (ref AllLHItm [2, 4], 555, 560, 561, 1, 5, 1, 5000);
		initFmProp (ref AllLHItm [3, 0], 543, 557, 561, 2, 5, 1, 1000);
		initFmProp (ref AllLHItm [3, 1], 545, 558, 561, 4, 5, 1, 2000);
		initFmProp (ref AllLHItm [3, 2], 552, 558, 561, 3, 5, 1, 3000);
		initFmProp (ref AllLHItm [3, 3], 550, 559, 561, 5, 5, 1, 4000);
		initFmProp (ref AllLHItm [3, 4], 555, 560, 561, 1, 5, 1, 5000);
		initFmProp (ref AllLHItm [4, 0], 544, 557, 561, 2, 5, 1, 1000);
		initFmProp (ref AllLHItm [4, 1], 556, 558, 561, 4, 5, 1, 2000);
		initFmProp (ref AllLHItm [4, 2], 552, 558, 561, 3, 5, 1, 3000);
		initFmProp (ref AllLHItm [4, 3], 551, 559, 561, 5, 5, 1, 4000);
		initFmProp (ref AllLHItm [4, 4], 555, 560, 561, 1, 5, 1, 5000);
		initFmProp (ref AllLHItm [5, 0], 542, 557, 561, 5, 5, 1, 1000);
		initFmProp (ref AllLHItm [5, 1], 554, 558, 561, 3, 5, 1, 2000);
		initFmProp (ref AllLHItm [5, 2], 552, 558, 561, 3, 5, 1, 3000);
		initFmProp (ref AllLHItm [5, 3], 548, 559, 561, 5, 5, 1, 4000);
		initFmProp (ref AllLHItm [5, 4], 555, 560, 561, 1, 5, 1, 5000);
	}

	/// <summary>
	/// NPC基础属性,和你与NPC关系等级增加情况
	/// </summary>
	void initNPCPropAdd()
	{
		// Both tables give every row exactly 12 values, so any row and column index valid in one
		// is valid in the other.
		NPCBaseProp [0] = new int[]{ 13,  8,5,8,5,7,5,6,6,7,5,5};
		NPCBaseProp [1] = new int[]{ 12,  9,5,8,5,6,5,8,6,7,5,9};
		NPCBaseProp [2] = new int[]{ 14,  7,6,8,5,8,5,8,6,10,5,8};
		NPCBaseProp [3] = new int[]{ 15,  8,5,9,5,9,5,5,6,12,5,6};
		NPCBaseProp [4] = new int[]{ 12,  5,7,7,5,8,5,10,6,12,5,8};
		NPCBaseProp [5] = new int[]{ 13,  7,5,14,5,6,5,8,7,5,5,10};
		NPCBaseProp [6] = new int[]{ 10,  6,10,5,12,6,9,7,5,5,7,8};
		NPCBaseProp [7] = new int[]{ 11,  5,8,5,14,7,10,5,5,5,8,7};
		NPCBaseProp [8] = new int[]{ 14,  5,7,5,15,7,9,7,5,8,5,8};
		NPCBaseProp [9] = new int[]{ 11,  9,5,10,5,7,5,7,8,10,8,10};
		NPCBaseProp [10] = new int[]{ 12,  5,8,5,12,7,10,6,6,7,9,8};
		NPCBaseProp [11] = new int[]{ 12,  5,8,5,12,7,10,6,6,7,9,8};
		NPCBaseProp [12] = new int[]{ 15,  8,5,14,5,8,5,7,9,8,7,9};
		NPCBaseProp [13] = new int[]{ 14,  7,5,12,5,12,5,7,8,8,8,9};
		NPCBaseProp [14] = new int[]{ 17,  5,5,16,5,8,5,7,9,8,6,9};
		NPCBaseProp [15] = new int[]{ 36,16, 19,5,22,12,20,16,5,19,18,12}; //这6个是魔王属性
		NPCBaseProp [16] = new int[]{ 40,16, 19,5,20, 15,22,14,5,17,5,12};
		NPCBaseProp [17] = new int[]{ 40,16,19,5,20,15,22,14,5,17,5,12};
		NPCBaseProp [18] = new int[]{ 40,16,19,5,20,15,22,14,5,17,5,12};
		NPCBaseProp [19] = new int[]{ 40,16,19,5,20,15,22,14,5,17,5,12};
		NPCBaseProp [20] = new int[]{ 50,16,20,5,20, 25,30,20,5, 20,20,20};
		// Column 5 is 0 in rows 0 to 14; among rows 15 to 20, only rows 15, 17 and 19 have a
		// nonzero value there.
		NPCPropAdd[0]  = new int[]{ 2,1,1,1,1,0,1,1,1,1,1,1};
		NPCPropAdd[1]  = new int[]{ 2,1,1,1,1,0,1,1,1,2,1,1};
		NPCPropAdd[2]  = new int[]{ 2,2,1,1,1,0,1,1,1,2,1,1};
		NPCPropAdd[3]  = new int[]{ 3,1,1,1,1,0,1,1,2,1,1,1};
		NPCPropAdd[4]  = new int[]{ 3,1,1,1,1,0,1,2,1,2,1,1};
		NPCPropAdd[5]  = new int[]{ 3,1,1,1,1,0,1,1,1,2,1,1};
		NPCPropAdd[6]  = new int[]{ 3,1,2,1,1,0,3,1,1,1,2,1};
		NPCPropAdd[7]  = new int[]{ 3,2,1,1,1,0,1,1,1,2,1,1};
		NPCPropAdd[8]  = new int[]{ 4,1,1,1,1,0,2,1,1,1,1,1};
		NPCPropAdd[9]  = new int[]{ 3,3,1,1,1,0,1,1,1,1,2,1};
		NPCPropAdd[10] = new int[]{ 4,1,2,1,1,0,2,1,1,2,1,1};
		NPCPropAdd[11] = new int[]{ 4,1,2,1,1,0,2,1,1,2,1,1};
		NPCPropAdd[12] = new int[]{ 3,1,1,1,1,0,1,2,1,2,1,1};
		NPCPropAdd[13] = new int[]{ 4,1,1,1,1,0,1,1,1,1,0,1};
		NPCPropAdd[14] = new int[]{ 5,3,1,1,1,0,1,1,1,2,1,1};
		NPCPropAdd[15] = new int[]{ 10,0,1,0,1,1,1,1,0,1,0,1};
		NPCPropAdd[16] = new int[]{ 12,0,1,0,0,0,3,1,0,1,1,1};
		NPCPropAdd[17] = new int[]{ 9,1,0,0,1,1,0,1,0,1,1,0};
		NPCPropAdd[18] = new int[]{ 13,1,1,0,0,0,2,0,0,1,1,0};
		NPCPropAdd[19] = new int[]{ 9,1,0,0,1,1,0,1,0,1,1,0};
		NPCPropAdd[20] = new int[]{ 20,1,1,0,1,0,3,0,0,1,1,0};
	}
}
