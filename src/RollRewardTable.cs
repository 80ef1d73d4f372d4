/*
 * Loads the "rollReward" table, an id plus two text columns per row, into TDRollReward objects.
 * They are kept in a static id dictionary and a static list in file order. Parse drives the load:
 * it builds the column lookup, lets each row read itself, then files it through OnAddRow.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public class TDRollReward
	{
		//Id
		private EInt m_Id = 0; 
		public TDRollReward(){}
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
		
		//SpriteName
		private string m_SpriteName; 
		public string spriteName
		{
			get 
            { 
                return m_SpriteName;
            }
		}
		
		//Reward
		private string m_Reward; 
		public string reward
		{
			get 
            { 
                return m_Reward;
            }
		}

		/// <summary>
		/// Reward is stored as the raw text from the file, and nothing here splits or parses it, so
		/// any structure inside it is left to the caller.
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
							m_SpriteName = dataR.ReadString();
							break;
						case 2:
							m_Reward = dataR.ReadString();
							break;
				
					default:
						break;
				}
			}
		}
		
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			Dictionary<string, int> dicIndex = new Dictionary<string, int>(3){
							{"Id", 0}, 
							{"SpriteName", 1}, 
							{"Reward", 2}, 
			};
			return dicIndex;
		}
	}

  	public static class TDRollRewardTable
	{

		private  static DTableOnParse _Parse;

		static void CompleteRowAdd(TDRollReward tdData)
		{
		
		}
		
		/// <summary>
		/// Hands Parse and the name "rollReward" to TDTableMetaData, and metaData exposes the
		/// result.
		/// </summary>
		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse,"rollReward");

        public static TDTableMetaData metaData
		{
			get
			{
				return m_MetaData;
			}
		}	

		private static Dictionary<int, TDRollReward> m_DataCache = new Dictionary<int, TDRollReward>();
		private static List<TDRollReward> m_DataList = new List<TDRollReward>();
    	
    	
		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			m_DataList.Clear();
			DataStreamReader dataR = new DataStreamReader(fileData);
			int rowCount = dataR.GetRowCount();
			int[] fileFiledIndex = dataR.GetFieldIndex(TDRollReward.GetFieldHeadIndex());
			
			for (int i = 0; i < rowCount; i++)
			{
				TDRollReward memberInstance = new TDRollReward();
				memberInstance.ReadRow(dataR, fileFiledIndex);
				
				OnAddRow(memberInstance);
				
				memberInstance.Reset();
                CompleteRowAdd(memberInstance);
			}

			Log.i(string.Format("Parse Success {0}", typeof(TDRollReward).Name));
        }
		
		private static void OnAddRow(TDRollReward memberInstance)
		{
            int id = memberInstance.id;
            
			// A repeated id is logged and dropped, so the first row in the file wins and the list
			// and the dictionary stay the same size.
			if (m_DataCache.ContainsKey(id))
			{
				Log.e(string.Format("Invaild,  {0}Table Id already exists {1}", typeof(TDRollReward).Name, id));
				return;
			}
            
			m_DataCache.Add(id, memberInstance);
			m_DataList.Add(memberInstance);
		}
		
		public static void Reload(byte[] fileData)
		{
			Parse( fileData);
		}
		
		/// <summary>
		/// Counts dictionary entries, which equals dataList.Count because OnAddRow adds to both or
		/// to neither.
		/// </summary>
		public static int count
		{
			get
			{
				return m_DataCache.Count;
			}
		}
		
		public static List<TDRollReward> dataList
		{
			get
			{
				return m_DataList;
			}
		}
		
		/// <summary>
		/// If the key is absent, logs a warning and returns null instead of throwing.
		/// </summary>
		public static TDRollReward GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			
			Log.w(string.Format("Can't find key {0} in {1}",key, typeof(TDRollReward).Name));
			return null;
        }

    }
}
