/*
 * Loads the "rank" table into TDRank rows, each holding an id and nine values from one row of the
 * file, and serves them by id or in file order. Parsing follows a fixed path.
 * TDRank.GetFieldHeadIndex names the columns, DataStreamReader maps them to positions,
 * TDRank.ReadRow fills one row at a time, and OnAddRow files each row in the static dictionary and
 * list that every caller shares.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public class TDRank
	{
		//Id
		private EInt m_Id = 0; 
		public TDRank(){}
		public void Reset()
		{
			
		}

		public int id
		{
			get 
            {
                return m_Id;
            }
		}
		
		//UpgradeCost
		private string m_UpgradeCost; 
		public string upgradeCost
		{
			get 
            { 
                return m_UpgradeCost;
            }
		}
		
		//Damage
		private EInt m_Damage = 0; 
		public int damage
		{
			get 
            {
                return m_Damage;
            }
		}
		
		//FlipCount
		private EInt m_FlipCount = 0; 
		public int flipCount
		{
			get 
            {
                return m_FlipCount;
            }
		}
		
		//DamageUp
		private EInt m_DamageUp = 0; 
		public int damageUp
		{
			get 
            {
                return m_DamageUp;
            }
		}
		
		//FlipUp
		private EInt m_FlipUp = 0; 
		public int flipUp
		{
			get 
            {
                return m_FlipUp;
            }
		}
		
		//DamageUpCost
		private EInt m_DamageUpCost = 0; 
		public int damageUpCost
		{
			get 
            {
                return m_DamageUpCost;
            }
		}
		
		//FlipUpCost
		private EInt m_FlipUpCost = 0; 
		public int flipUpCost
		{
			get 
            {
                return m_FlipUpCost;
            }
		}
		
		//CostRate
		private EFloat m_CostRate = 0; 
		public float costRate
		{
			get 
            {
                return m_CostRate;
            }
		}
		
		//DamageReward
		private EInt m_DamageReward = 0; 
		public int damageReward
		{
			get 
            {
                return m_DamageReward;
            }
		}

		/// <summary>
		/// CostRate is the only column read with ReadFloat, and UpgradeCost is kept as an unparsed
		/// string. Every other case reads an int into an EInt field, which its getter hands back as
		/// a plain int.
		/// </summary>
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
							m_UpgradeCost = dataR.ReadString();
							break;
						case 2:
							m_Damage = dataR.ReadInt();
							break;
						case 3:
							m_FlipCount = dataR.ReadInt();
							break;
						case 4:
							m_DamageUp = dataR.ReadInt();
							break;
						case 5:
							m_FlipUp = dataR.ReadInt();
							break;
						case 6:
							m_DamageUpCost = dataR.ReadInt();
							break;
						case 7:
							m_FlipUpCost = dataR.ReadInt();
							break;
						case 8:
							m_CostRate = dataR.ReadFloat();
							break;
						case 9:
							m_DamageReward = dataR.ReadInt();
							break;
				
					default:
						break;
				}
			}
		}
		
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			// The capacity of 10 equals the entry count, and these numbers must stay in step with
			// the ten case labels in ReadRow.
			Dictionary<string, int> dicIndex = new Dictionary<string, int>(10){
							{"Id", 0}, 
							{"UpgradeCost", 1}, 
							{"Damage", 2}, 
							{"FlipCount", 3}, 
							{"DamageUp", 4}, 
							{"FlipUp", 5}, 
							{"DamageUpCost", 6}, 
							{"FlipUpCost", 7}, 
							{"CostRate", 8}, 
							{"DamageReward", 9}, 
			};
			return dicIndex;
		}
	}

  	public static class TDRankTable
	{

		private  static DTableOnParse _Parse;

		static void CompleteRowAdd(TDRank tdData)
		{
		
		}
		
		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse,"rank");

        public static TDTableMetaData metaData
		{
			get
			{
				return m_MetaData;
			}
		}	

		private static Dictionary<int, TDRank> m_DataCache = new Dictionary<int, TDRank>();
		private static List<TDRank> m_DataList = new List<TDRank>();
    	
    	
		public static void Parse(byte[] fileData)
		{
			// Clearing first makes each Parse a full replacement, so no row from an earlier load
			// survives, even one with the same id.
			m_DataCache.Clear();
			m_DataList.Clear();
			DataStreamReader dataR = new DataStreamReader(fileData);
			int rowCount = dataR.GetRowCount();
			// The column lookup is built once here and reused for every row in the loop below.
			int[] fileFiledIndex = dataR.GetFieldIndex(TDRank.GetFieldHeadIndex());
			
			for (int i = 0; i < rowCount; i++)
			{
				// A fresh TDRank per row means a cell missing in one row cannot inherit the value
				// read for the row before.
				TDRank memberInstance = new TDRank();
				memberInstance.ReadRow(dataR, fileFiledIndex);
				
				OnAddRow(memberInstance);
				
				memberInstance.Reset();
                CompleteRowAdd(memberInstance);
			}

			Log.i(string.Format("Parse Success {0}", typeof(TDRank).Name));
        }
		
		private static void OnAddRow(TDRank memberInstance)
		{
            int id = memberInstance.id;
            
			// A repeated id is logged as an error and the later row is dropped, so the first
			// occurrence in the file is the one kept.
			if (m_DataCache.ContainsKey(id))
			{
				Log.e(string.Format("Invaild,  {0}Table Id already exists {1}", typeof(TDRank).Name, id));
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
		
		/// <summary>
		/// Returns the live list, not a copy. A caller keeping it sees the next Parse empty and
		/// refill it, and anything the caller adds or removes changes the list without touching the
		/// dictionary.
		/// </summary>
		public static List<TDRank> dataList
		{
			get
			{
				return m_DataList;
			}
		}
		
		/// <summary>
		/// A missing key logs a warning and yields null, so callers must check before reading
		/// fields.
		/// </summary>
		public static TDRank GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			
			Log.w(string.Format("Can't find key {0} in {1}",key, typeof(TDRank).Name));
			return null;
        }

    }
}
