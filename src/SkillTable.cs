/*
 * Loads the "skill" table, an id and a CdTime per row, into TDSkill objects. They are held in a
 * static dictionary by id and a static list in file order. Parse empties both, walks every row
 * through ReadRow and OnAddRow, and logs once at the end.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public class TDSkill
	{
		//Id
		private EInt m_Id = 0; 
		public TDSkill(){}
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
		
		//CdTime
		private EInt m_CdTime = 0; 
		public int cdTime
		{
			get 
            {
                return m_CdTime;
            }
		}

		/// <summary>
		/// Cases 0 and 1 fill Id and CdTime. Any other mapped number falls to default and leaves
		/// the object unchanged, so a missing CdTime column leaves cdTime at 0.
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
							m_CdTime = dataR.ReadInt();
							break;
				
					default:
						break;
				}
			}
		}
		
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			// These numbers are the case labels ReadRow switches on, so the two must be changed
			// together.
			Dictionary<string, int> dicIndex = new Dictionary<string, int>(2){
							{"Id", 0}, 
							{"CdTime", 1}, 
			};
			return dicIndex;
		}
	}

  	public static class TDSkillTable
	{

		private  static DTableOnParse _Parse;

		static void CompleteRowAdd(TDSkill tdData)
		{
		
		}
		
		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse,"skill");

        public static TDTableMetaData metaData
		{
			get
			{
				return m_MetaData;
			}
		}	

		private static Dictionary<int, TDSkill> m_DataCache = new Dictionary<int, TDSkill>();
		private static List<TDSkill> m_DataList = new List<TDSkill>();
    	
    	
		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			m_DataList.Clear();
			DataStreamReader dataR = new DataStreamReader(fileData);
			int rowCount = dataR.GetRowCount();
			int[] fileFiledIndex = dataR.GetFieldIndex(TDSkill.GetFieldHeadIndex());
			
			for (int i = 0; i < rowCount; i++)
			{
				TDSkill memberInstance = new TDSkill();
				memberInstance.ReadRow(dataR, fileFiledIndex);
				
				// Storage comes before Reset and CompleteRowAdd, which also run for rejected
				// duplicates.
				OnAddRow(memberInstance);
				
				memberInstance.Reset();
                CompleteRowAdd(memberInstance);
			}

			Log.i(string.Format("Parse Success {0}", typeof(TDSkill).Name));
        }
		
		private static void OnAddRow(TDSkill memberInstance)
		{
            int id = memberInstance.id;
            
			// A repeated id is logged as an error and the later row is dropped.
			if (m_DataCache.ContainsKey(id))
			{
				Log.e(string.Format("Invaild,  {0}Table Id already exists {1}", typeof(TDSkill).Name, id));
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
		
		public static List<TDSkill> dataList
		{
			get
			{
				return m_DataList;
			}
		}
		
		/// <summary>
		/// Unknown keys yield null and a warning, not an exception.
		/// </summary>
		public static TDSkill GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			
			Log.w(string.Format("Can't find key {0} in {1}",key, typeof(TDSkill).Name));
			return null;
        }

    }
}
