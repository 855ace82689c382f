/*
 * Turns entries of the merged JSON configuration into typed objects. A static map ties each
 * subclass to the top-level key of its table. CreateById joins that key and an id into a path,
 * fetches the matching object from LocalData.Conf, creates a fresh instance and lets the
 * subclass's Init override copy values out, with a default for each absent key. DropItmObj also
 * picks a random item id from the two lists it loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using fastJSON;
using UnityEngine;

namespace MyNamespace
{
    public abstract class ConfObj
    {
        /// <summary>
        /// Looked up by CreateById, so a type missing from this map makes CreateById throw
        /// KeyNotFoundException; each value must match a top-level key produced from
        /// LocalData.ConfNames.
        /// </summary>
        public static IDictionary<Type, string> Mapping;
        /// <summary>
        /// Runs before Mapping is first read, so the map is filled before any CreateById call.
        /// </summary>
        static ConfObj()
        {
            var dict = new Dictionary<Type, string>();
            dict.Add(typeof(EquipObj), "equipInf");
            dict.Add(typeof(FmItmObj), "fmItm");
            dict.Add(typeof(DropItmObj), "dropItm");
			dict.Add(typeof(GameTalkObj), "gameTalk");
			dict.Add(typeof(GameTaskObj),"taskInfo");
            Mapping = dict;
        }
        /// <summary>
        /// The base does nothing; each override calls it first and then reads its own keys.
        /// </summary>
        public virtual void Init(fastJSON.JsonObject o)
        {
        }
        /// <summary>
        /// For CreateById&lt;FmItmObj&gt;(12) the key is "fmItm/12". Every call builds a new object
        /// with no caching, and the first call triggers loading of the whole configuration.
        /// </summary>
        public static T CreateById<T>(int id) where T : ConfObj, new()
        {
            var typeName = Mapping[typeof(T)];
            var key = string.Format("{0}/{1}", typeName, id);
            var confPart = LocalData.Conf.GetValue<fastJSON.JsonObject>(key);
            var obj = new T();
            obj.Init(confPart);
            return obj;
        }
    }

    /// <summary>
    /// 分类说明
    /// 系列|类型1|类型2|
    /// 1开头|武器|                2.剑
    /// 2开头|金饰|
    /// 3开头|药水饰品| 
    /// 4开头|快飞字符串
    /// 5开头|书
    /// 9开头|任务道具
    /// </summary>
    public class EquipObj : ConfObj
    {
        public int ImgId;
        public string name;

        public int Type;
        public int quality;
        /// <summary>
        /// Not read from the data; Init derives it from sellcharge.
        /// </summary>
        public int buycharge;
        public int sellcharge;
        public int EquBoxIdx;
        public int NeedLv;
        public bool cansell;
        public bool IsQuestItm;

        public int AddpowerNum;
        public int AddagilityNum;
        public int Addatt_physicalNum;
        public int Adddef_physicalNum;
        public int AddhitNum;
        public int AddcritNum;
        public int AddwitNum;
        public int AddtoughnessNum;
        public int Addatt_magicNum;
        public int Adddef_magicNum;
        public int AddpreciseNum;
        public int AdddodgeNum;

        public string describe1;
        public string describe2;
        public string describe3;  
        
        public override void Init(fastJSON.JsonObject o)
        {
            base.Init(o);

            ImgId = o.GetValue<int>("ImgId", 0);
            name = o.GetValue<string>("name", string.Empty);
            Type = o.GetValue<int>("Type", 0);
            quality = o.GetValue<int>("quality", 0);
            // sellcharge must be read before the next step, which sets buycharge to three times
            // it, so 40 gives 120.
            sellcharge = o.GetValue<int>("sellcharge", 0);
            //购买加价三倍
            buycharge = sellcharge * 3;
            EquBoxIdx = o.GetValue<int>("EquBoxIdx", 0);
            NeedLv = o.GetValue<int>("NeedLv", 0);
            // cansell defaults to true and IsQuestItm to false; the numeric fields default to 0
            // and the text fields to empty strings.
            cansell = o.GetValue<bool>("cansell", true);
            IsQuestItm = o.GetValue<bool>("IsQuestItm", false);

            AddpowerNum = o.GetValue<int>("AddpowerNum", 0);
            AddagilityNum = o.GetValue<int>("AddagilityNum", 0);
            Addatt_physicalNum = o.GetValue<int>("Addatt_physicalNum", 0);
            Adddef_physicalNum = o.GetValue<int>("Adddef_physicalNum", 0);
            AddhitNum = o.GetValue<int>("AddhitNum", 0);
            AddcritNum = o.GetValue<int>("AddcritNum", 0);
            AddwitNum = o.GetValue<int>("AddwitNum", 0);
            AddtoughnessNum = o.GetValue<int>("AddtoughnessNum", 0);
            Addatt_magicNum = o.GetValue<int>("Addatt_magicNum", 0);
            Adddef_magicNum = o.GetValue<int>("Adddef_magicNum", 0);
            AddpreciseNum = o.GetValue<int>("AddpreciseNum", 0);
            AdddodgeNum = o.GetValue<int>("AdddodgeNum", 0);

            describe1 = o.GetValue<string>("describe1", string.Empty);
            describe2 = o.GetValue<string>("describe2", string.Empty);
            describe3 = o.GetValue<string>("describe3", string.Empty); 

        }

    }

    public class FmItmObj : ConfObj
    {
        /// <summary>
        /// Three id and count pairs plus a gold amount, each defaulting to 0 when its key is
        /// absent.
        /// </summary>
        public int needID1;
        public int needID2;
        public int needID3;

        public int needNum1;
        public int needNum2;
        public int needNum3;

        public int needGold;

        public override void Init(fastJSON.JsonObject o)
        {
            base.Init(o);

            needID1 = o.GetValue<int>("needID1", 0);
            needID2 = o.GetValue<int>("needID2", 0);
            needID3 = o.GetValue<int>("needID3", 0);
            needNum1 = o.GetValue<int>("needNum1", 0);
            needNum2 = o.GetValue<int>("needNum2", 0);
            needNum3 = o.GetValue<int>("needNum3", 0);
            needGold = o.GetValue<int>("needGold", 0);
        }
    }

    public class DropItmObj : ConfObj
    {
        public int npcType;//npc类型
        public int bottomLV;
        public int topLv;
        //Item数
        //掉落道具Id
        //掉落概率
        public int allItmNum;
        /// <summary>
        /// itmIdList and probList are parallel: entry i of probList is the weight of entry i of
        /// itmIdList.
        /// </summary>
        public IList itmIdList;
        public IList probList;
        //按概率顺序来操作____由大到小
        public int GetDropItmId()
        {
            // Draws rand from 0 to 99, as the int overload of Random.Range excludes its maximum,
            // then adds weights until the running sum reaches rand. With probList [50,30,20] and
            // rand 65 the sums are 50 then 80, so the second id is returned; rand 50 still picks
            // the first because the test is <=. If the weights sum to 60 and rand is 75, no entry
            // matches and -1 is returned.
            int dropItId=-1;
            int goodsCount = 0;
            int rand = UnityEngine.Random.Range(0,100);
            for (int i = 0; i < allItmNum; i++)
            {

                // Convert.ToInt32 accepts whatever numeric type the JSON parser stored in the
                // untyped list.
                goodsCount += Convert.ToInt32(probList[i]);
                if (rand <= goodsCount)
                {
                    dropItId = Convert.ToInt32(itmIdList[i]);
                    break;
                }
            }
            return dropItId;
        }
        public override void Init(fastJSON.JsonObject o)
        {
            base.Init(o);

            npcType = o.GetValue<int>("npcType", 0);
            // Both lists are read without defaults, and the loop count in GetDropItmId comes from
            // the id list alone.
            itmIdList = o.GetValue<IList>("itmIdList");
            probList = o.GetValue<IList>("probList");
            allItmNum = itmIdList.Count;

        }
    }

	public class GameTalkObj : ConfObj
	{
		public string TalkText;
		public override void Init(fastJSON.JsonObject o)
		{
			base.Init(o);
			
			// The JSON key is lower-case talkText; a missing key leaves an empty string.
			TalkText=o.GetValue<string>("talkText",string.Empty);
		}
	}
	
	
	public class GameTaskObj : ConfObj
	{
		public int taskType;
		public string TaskName;
		public string TaskDesc;
		public string TaskReward;
		
		//开始于结束于需要的相关对话内容
		public int talkStart,talkStartLong;
		public int talkEnd,talkEndLong;
		public string NeedEmyName;
		//开始于结束地点需要id
		public int startNpcNum;
		public int endNpcNum;
		//接受任务需要条件
		public int needLv;
		public int needTaskID;
		//奖励
		public int AddTaskID;
		public int gold;
		public int exp;
		public int itmId1;
		public int itmNum1;
		public int itmId2;
		public int itmNum2;

		/// <summary>
		/// Fixed at five slots, filled from keys needItmId0 to needItmId4 and needItmNum0 to
		/// needItmNum4.
		/// </summary>
		public int[] needItmId=new int[5];
		public int[] needItmNum=new int[5];
		public override void Init(fastJSON.JsonObject o)
		{
			base.Init(o);
			
			
			taskType = o.GetValue<int>("taskType",0);
			
			// The JSON keys name, desc and reward differ from the field names.
			TaskName=o.GetValue<string>("name",string.Empty);
			TaskDesc=o.GetValue<string>("desc",string.Empty);
			TaskReward=o.GetValue<string>("reward",string.Empty);
			
			// Unlike the other classes, the numbers here default to -1, so -1 marks a key absent
			// from the data.
			startNpcNum =o.GetValue<int>("startNpcNum",-1);
			endNpcNum =o.GetValue<int>("endNpcNum",-1);
			needLv=o.GetValue<int>("needLv",-1);
			needTaskID=o.GetValue<int>("needTaskID",-1);
			AddTaskID=o.GetValue<int>("AddTaskID",-1);
			gold=o.GetValue<int>("gold",-1);
			exp=o.GetValue<int>("exp",-1);
			
			itmId1=o.GetValue<int>("itmId1",-1);
			itmNum1=o.GetValue<int>("itmNum1",-1);
			itmId2=o.GetValue<int>("itmId2",-1);
			itmNum2=o.GetValue<int>("itmNum2",-1);
			
			talkStart=o.GetValue<int>("talkStart",-1);
			// Stores a length, not an end id: talkStart 10 and talkStartEnd 14 give 4. With both
			// keys missing the result is -1 minus -1, which is 0.
			talkStartLong=o.GetValue<int>("talkStartEnd",-1)-talkStart;
			
			talkEnd=o.GetValue<int>("talkEnd",-1);
			talkEndLong=o.GetValue<int>("talkEndEnd",-1)-talkEnd;
			
			for(int i = 0;i<5;i++){
				needItmId[i]=o.GetValue<int>("needItmId"+i,-1);
				needItmNum[i]=o.GetValue<int>("needItmNum"+i,-1);
			}
			needItmId[4]=o.GetValue<int>("needItmId4",-1);
			NeedEmyName=o.GetValue<string>("NeedEmyName",string.Empty);
		}
	}
	
	
	
}
