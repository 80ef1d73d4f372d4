/*
 * Loads the "slotWheel" table into TDSlotWheel rows and draws one row id at random, weighted by
 * each row's Weight. After ReadRow fills a row, Parse calls Reset, which splits MachineIndex into
 * LstWheelId, so that list exists only once Parse has run. GetSlotResult rebuilds its weight
 * ranges from dataList on every call. It leaves out skill rows whose Con limit the matching skill
 * timer count has already reached.
 */
using System;
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{

    public class TDSlotWheel
	{
		//Id
		private EInt m_Id = 0; 
		public TDSlotWheel(){}

        private List<int> m_LstWheelId;

        public List<int> LstWheelId { get => m_LstWheelId;}
        /// <summary>
        /// Must run after ReadRow because it reads m_MachineIndex, and Parse keeps that order.
        /// Helper.String2ListInt splits the value on the "|" separator.
        /// </summary>
        public void Reset()
		{
            m_LstWheelId = Helper.String2ListInt(m_MachineIndex, "|");
        }

		public int id
		{
			get 
            {
                return m_Id;
            }
		}
		
		//Type
		private string m_Type; 
		public string type
		{
			get 
            { 
                return m_Type;
            }
		}
		
		//Num
		private EInt m_Num = 0; 
		public int num
		{
			get 
            {
                return m_Num;
            }
		}
		
		//Weight
		private EInt m_Weight = 0; 
		public int weight
		{
			get 
            {
                return m_Weight;
            }
		}
		
		//Con
		private string m_Con; 
		public string con
		{
			get 
            { 
                return m_Con;
            }
		}
		
		//MachineIndex
		private string m_MachineIndex; 
		public string machineIndex
		{
			get 
            { 
                return m_MachineIndex;
            }
		}
		
		//Handler
		private string m_Handler; 
		public string handler
		{
			get 
            { 
                return m_Handler;
            }
		}

		public void ReadRow(DataStreamReader dataR, int[] filedIndex)
		{
			int fileFiledIndex = 0;
			while ((fileFiledIndex = dataR.MoreFieldOnRow()) != -1)
			{
				switch (filedIndex[fileFiledIndex])
				{
						case 0:
							m_Id = dataR.ReadInt();
							break;
						case 1:
							m_Type = dataR.ReadString();
							break;
						case 2:
							m_Num = dataR.ReadInt();
							break;
						case 3:
							m_Weight = dataR.ReadInt();
							break;
						case 4:
							m_Con = dataR.ReadString();
							break;
						case 5:
							m_MachineIndex = dataR.ReadString();
							break;
						case 6:
							m_Handler = dataR.ReadString();
							break;
				
					default:
						break;
				}
			}
		}
		
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			Dictionary<string, int> dicIndex = new Dictionary<string, int>(7){
							{"Id", 0}, 
							{"Type", 1}, 
							{"Num", 2}, 
							{"Weight", 3}, 
							{"Con", 4}, 
							{"MachineIndex", 5}, 
							{"Handler", 6}, 
			};
			return dicIndex;
		}
	}

  	public static class TDSlotWheelTable
	{

		private  static DTableOnParse _Parse;
        /// <summary>
        /// Scratch map from row id to a two-item [start, end) weight range, which GetSlotResult
        /// clears and refills on each call.
        /// </summary>
        private static Dictionary<int, List<int>> m_DicRandomWheel = new Dictionary<int, List<int>>();
		static void CompleteRowAdd(TDSlotWheel tdData)
		{
		
		}

        /// <summary>
        /// Weights stack into adjacent half-open ranges, and a roll between 0 and their total picks
        /// the range it falls in. With weights 10, 30 and 60, the ranges are [0,10), [10,40) and
        /// [40,100), and a roll of 25 returns the second row's id. A row with weight 0 gets an
        /// empty range and is never chosen.
        /// </summary>
        public static int GetSlotResult()
        {
            int baseWeight = 0;
            m_DicRandomWheel.Clear();
            for (int i = 0; i < dataList.Count; i++)
            {
                ShopType shopType = dataList[i].type.GetStringEnum<ShopType>();
                int slotCon = 0;
                // An empty Con leaves the limit at 0, while a non-empty one must be an integer or
                // int.Parse throws.
                if (!string.IsNullOrEmpty(dataList[i].con))
                    slotCon = int.Parse(dataList[i].con);
                // Skill timers 0, 1 and 2 pair with AddObsSkill, AddPushSkill and AddDropSkill.
                // Once a timer's count reaches the row's limit, that row gets no range and adds
                // nothing to the total.
                if (shopType == ShopType.AddObsSkill && DataClassHandler<GameData>.data.GetSkillTimerByType(0).Data.count >= slotCon)
                    continue;
                if (shopType == ShopType.AddPushSkill && DataClassHandler<GameData>.data.GetSkillTimerByType(1).Data.count >= slotCon)
                    continue;
                if (shopType == ShopType.AddDropSkill && DataClassHandler<GameData>.data.GetSkillTimerByType(2).Data.count >= slotCon)
                    continue;
                List<int> range = new List<int>();
                // Both branches give the same range, since baseWeight is still 0 when i is 0.
                if (i == 0)
				{
                    range.Add(0);
                    range.Add(baseWeight + dataList[i].weight);
                }
                else
				{
                    range.Add(baseWeight);
                    range.Add(baseWeight + dataList[i].weight);
				}
                baseWeight += dataList[i].weight ;
                m_DicRandomWheel.Add(dataList[i].id, range);
            }
            int roll = RandomHelper.Range(0, baseWeight);
            // The ranges never overlap, so the dictionary's enumeration order does not affect
            // which id is found.
            foreach (int id in m_DicRandomWheel.Keys)
            {
                if (roll >= m_DicRandomWheel[id][0] && roll < m_DicRandomWheel[id][1])
                {
                    return id;
                }
            }

            // Reached when no range holds the roll, for example when every row was skipped or
            // weighted 0.
            return 0;
        }

        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse,"slotWheel");

        public static TDTableMetaData metaData
		{
			get
			{
				return m_MetaData;
			}
		}	

		private static Dictionary<int, TDSlotWheel> m_DataCache = new Dictionary<int, TDSlotWheel>();
		private static List<TDSlotWheel> m_DataList = new List<TDSlotWheel>();
    	
    	
		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			m_DataList.Clear();
			DataStreamReader dataR = new DataStreamReader(fileData);
			int rowCount = dataR.GetRowCount();
			int[] fileFiledIndex = dataR.GetFieldIndex(TDSlotWheel.GetFieldHeadIndex());
			
			for (int i = 0; i < rowCount; i++)
			{
				TDSlotWheel memberInstance = new TDSlotWheel();
				memberInstance.ReadRow(dataR, fileFiledIndex);
				
				OnAddRow(memberInstance);
				
				// Reset follows ReadRow here, so it sees this row's MachineIndex.
				memberInstance.Reset();
                CompleteRowAdd(memberInstance);
			}

			Log.i(string.Format("Parse Success {0}", typeof(TDSlotWheel).Name));
        }
		
		private static void OnAddRow(TDSlotWheel memberInstance)
		{
            int id = memberInstance.id;
            
			if (m_DataCache.ContainsKey(id))
			{
				Log.e(string.Format("Invaild,  {0}Table Id already exists {1}", typeof(TDSlotWheel).Name, id));
				return;
			}
            
			m_DataCache.Add(id, memberInstance);
			m_DataList.Add(memberInstance);
		}
		
		public static void Reload(byte[] fileData)
		{
			Parse( fileData);
		}
		
		public static int count
		{
			get
			{
				return m_DataCache.Count;
			}
		}
		
		public static List<TDSlotWheel> dataList
		{
			get
			{
				return m_DataList;
			}
		}
		
		public static TDSlotWheel GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			
			Log.w(string.Format("Can't find key {0} in {1}",key, typeof(TDSlotWheel).Name));
			return null;
        }

    }
}
