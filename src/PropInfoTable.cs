/*
 * Loads the "propInfo" table from a byte buffer into TDPropInfo rows and serves them by id or in
 * file order. TDPropInfoTable.Parse gets the header-name map from TDPropInfo and has
 * DataStreamReader turn it into a per-column lookup. Each new row then fills itself through
 * ReadRow before OnAddRow stores it. The dictionary and the list are static, shared by every
 * caller, and emptied at the start of each Parse or Reload.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    public class TDPropInfo
	{
		//Id
		private EInt m_Id = 0; 
		public TDPropInfo(){}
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
		
		//SuitId
		private EInt m_SuitId = 0; 
		public int suitId
		{
			get 
            {
                return m_SuitId;
            }
		}
		
		//PosId
		private EInt m_PosId = 0; 
		public int posId
		{
			get 
            {
                return m_PosId;
            }
		}
		
		//IsCheat
		private EInt m_IsCheat = 0; 
		public int isCheat
		{
			get 
            {
                return m_IsCheat;
            }
		}

		/// <summary>
		/// MoreFieldOnRow yields the file column of the next cell, or -1 at the end of the row, and
		/// filedIndex turns that column into this class's field number, so the file's column order
		/// does not matter. A number outside 0 to 4 matches no case, and any field the row never
		/// reaches keeps its 0 or null.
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
							m_SuitId = dataR.ReadInt();
							break;
						case 3:
							m_PosId = dataR.ReadInt();
							break;
						case 4:
							m_IsCheat = dataR.ReadInt();
							break;
				
					default:
						break;
				}
			}
		}
		
		/// <summary>
		/// These numbers must match the case labels in ReadRow, so a new column needs an entry here
		/// and a case there.
		/// </summary>
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			Dictionary<string, int> dicIndex = new Dictionary<string, int>(5){
							{"Id", 0}, 
							{"SpriteName", 1}, 
							{"SuitId", 2}, 
							{"PosId", 3}, 
							{"IsCheat", 4}, 
			};
			return dicIndex;
		}
	}

  	public static class TDPropInfoTable
	{

		private  static DTableOnParse _Parse;

		static void CompleteRowAdd(TDPropInfo tdData)
		{
		
		}
		
		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse,"propInfo");

        public static TDTableMetaData metaData
		{
			get
			{
				return m_MetaData;
			}
		}	

		private static Dictionary<int, TDPropInfo> m_DataCache = new Dictionary<int, TDPropInfo>();
		private static List<TDPropInfo> m_DataList = new List<TDPropInfo>();
    	
    	
		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			m_DataList.Clear();
			DataStreamReader dataR = new DataStreamReader(fileData);
			int rowCount = dataR.GetRowCount();
			int[] fileFiledIndex = dataR.GetFieldIndex(TDPropInfo.GetFieldHeadIndex());
			
			for (int i = 0; i < rowCount; i++)
			{
				TDPropInfo memberInstance = new TDPropInfo();
				memberInstance.ReadRow(dataR, fileFiledIndex);
				
				// OnAddRow runs before Reset and CompleteRowAdd, so those two still run for a row
				// it rejects.
				OnAddRow(memberInstance);
				
				memberInstance.Reset();
                CompleteRowAdd(memberInstance);
			}

			Log.i(string.Format("Parse Success {0}", typeof(TDPropInfo).Name));
        }
		
		private static void OnAddRow(TDPropInfo memberInstance)
		{
            int id = memberInstance.id;
            
			// The first row with an id wins: a later duplicate is logged and left out of both
			// collections, which keeps count equal to dataList.Count.
			if (m_DataCache.ContainsKey(id))
			{
				Log.e(string.Format("Invaild,  {0}Table Id already exists {1}", typeof(TDPropInfo).Name, id));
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
		
		public static List<TDPropInfo> dataList
		{
			get
			{
				return m_DataList;
			}
		}
		
		public static TDPropInfo GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			
			Log.w(string.Format("Can't find key {0} in {1}",key, typeof(TDPropInfo).Name));
			return null;
        }

    }
}
