/*
 * Loads the "shopItem" table into TDShopItem rows and serves them by id, in file order, or by shop
 * type. Parsing goes through fixed steps: the header map from GetFieldHeadIndex, one ReadRow per
 * row, then OnAddRow into a static dictionary and list. GetTdShopByType reads that list, so it
 * sees rows only after Parse has run.
 */
using System;
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{

    public class TDShopItem
	{
		//Id
		private EInt m_Id = 0; 
		public TDShopItem(){}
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
		
		//Type
		private string m_Type; 
		public string type
		{
			get 
            { 
                return m_Type;
            }
		}
		
		//Amount
		private EInt m_Amount = 0; 
		public int amount
		{
			get 
            {
                return m_Amount;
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
		
		//Icon
		private string m_Icon; 
		public string icon
		{
			get 
            { 
                return m_Icon;
            }
		}
		
		//DesTitle
		private string m_DesTitle; 
		public string desTitle
		{
			get 
            { 
                return m_DesTitle;
            }
		}
		
		//DesSub
		private string m_DesSub; 
		public string desSub
		{
			get 
            { 
                return m_DesSub;
            }
		}
		
		//Cost
		private EInt m_Cost = 0; 
		public int cost
		{
			get 
            {
                return m_Cost;
            }
		}

		/// <summary>
		/// Type, Handler, Icon, DesTitle and DesSub are kept as strings, and Id, Amount and Cost
		/// are read as ints. Type is turned into a ShopType only later, by GetTdShopByType.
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
							m_Type = dataR.ReadString();
							break;
						case 2:
							m_Amount = dataR.ReadInt();
							break;
						case 3:
							m_Handler = dataR.ReadString();
							break;
						case 4:
							m_Icon = dataR.ReadString();
							break;
						case 5:
							m_DesTitle = dataR.ReadString();
							break;
						case 6:
							m_DesSub = dataR.ReadString();
							break;
						case 7:
							m_Cost = dataR.ReadInt();
							break;
				
					default:
						break;
				}
			}
		}
		
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			Dictionary<string, int> dicIndex = new Dictionary<string, int>(8){
							{"Id", 0}, 
							{"Type", 1}, 
							{"Amount", 2}, 
							{"Handler", 3}, 
							{"Icon", 4}, 
							{"DesTitle", 5}, 
							{"DesSub", 6}, 
							{"Cost", 7}, 
			};
			return dicIndex;
		}
	}

  	public static class TDShopItemTable
	{

		private  static DTableOnParse _Parse;

		static void CompleteRowAdd(TDShopItem tdData)
		{
		
		}
		
		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse,"shopItem");

        public static TDTableMetaData metaData
		{
			get
			{
				return m_MetaData;
			}
		}	

		private static Dictionary<int, TDShopItem> m_DataCache = new Dictionary<int, TDShopItem>();
		private static List<TDShopItem> m_DataList = new List<TDShopItem>();
    	
    	
		public static void Parse(byte[] fileData)
		{
			// Both collections are emptied first, so a reload replaces every row rather than
			// merging.
			m_DataCache.Clear();
			m_DataList.Clear();
			DataStreamReader dataR = new DataStreamReader(fileData);
			int rowCount = dataR.GetRowCount();
			int[] fileFiledIndex = dataR.GetFieldIndex(TDShopItem.GetFieldHeadIndex());
			
			for (int i = 0; i < rowCount; i++)
			{
				TDShopItem memberInstance = new TDShopItem();
				memberInstance.ReadRow(dataR, fileFiledIndex);
				
				OnAddRow(memberInstance);
				
				memberInstance.Reset();
                CompleteRowAdd(memberInstance);
			}

			Log.i(string.Format("Parse Success {0}", typeof(TDShopItem).Name));
        }
		
		private static void OnAddRow(TDShopItem memberInstance)
		{
            int id = memberInstance.id;
            
			// Duplicate ids are logged and skipped, so the first row with an id is the one GetData
			// and GetTdShopByType can return.
			if (m_DataCache.ContainsKey(id))
			{
				Log.e(string.Format("Invaild,  {0}Table Id already exists {1}", typeof(TDShopItem).Name, id));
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
		
		public static List<TDShopItem> dataList
		{
			get
			{
				return m_DataList;
			}
		}

		/// <summary>
		/// Scans dataList in file order and returns the first row whose Type string converts to the
		/// requested ShopType, so with two rows of one type the earlier one wins. When none match,
		/// it falls back to the first row rather than to null. This needs at least one loaded row,
		/// since on an empty list dataList[0] throws.
		/// </summary>
		public static TDShopItem GetTdShopByType(ShopType type)
		{
			for (int i = 0; i < dataList.Count; i++)
			{
				if (dataList[i].type.GetStringEnum<ShopType>() == type)
				{
					return dataList[i];
				}
			}
			return dataList[0];
		}

        /// <summary>
        /// Returns null with a warning for an unknown id, unlike GetTdShopByType, which for a
        /// non-empty table always hands back a row.
        /// </summary>
        public static TDShopItem GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			
			Log.w(string.Format("Can't find key {0} in {1}",key, typeof(TDShopItem).Name));
			return null;
        }

    }
}
