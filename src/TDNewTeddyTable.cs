/*
 * Loads the "newTeddy" table into TDNewTeddy rows, kept in a static dictionary by id and a static
 * list in file order. This class relies on TDNewTeddy for GetFieldHeadIndex, ReadRow, Reset and
 * id.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
  	public static class TDNewTeddyTable
	{

		private  static DTableOnParse _Parse;

		static void CompleteRowAdd(TDNewTeddy tdData)
		{
		
		}
		
		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse,"newTeddy");

        public static TDTableMetaData metaData
		{
			get
			{
				return m_MetaData;
			}
		}	

		private static Dictionary<int, TDNewTeddy> m_DataCache = new Dictionary<int, TDNewTeddy>();
		private static List<TDNewTeddy> m_DataList = new List<TDNewTeddy>();
    	
    	
		public static void Parse(byte[] fileData)
		{
			// Emptying both collections first makes Parse, and Reload through it, a full
			// replacement.
			m_DataCache.Clear();
			m_DataList.Clear();
			DataStreamReader dataR = new DataStreamReader(fileData);
			int rowCount = dataR.GetRowCount();
			int[] fileFiledIndex = dataR.GetFieldIndex(TDNewTeddy.GetFieldHeadIndex());
			
			for (int i = 0; i < rowCount; i++)
			{
				TDNewTeddy memberInstance = new TDNewTeddy();
				memberInstance.ReadRow(dataR, fileFiledIndex);
				
				// Each row is stored before Reset runs, and OnAddRow logs and drops duplicates,
				// keeping the first row.
				OnAddRow(memberInstance);
				
				memberInstance.Reset();
                CompleteRowAdd(memberInstance);
			}

			Log.i(string.Format("Parse Success {0}", typeof(TDNewTeddy).Name));
        }
		
		private static void OnAddRow(TDNewTeddy memberInstance)
		{
            int id = memberInstance.id;
            
			if (m_DataCache.ContainsKey(id))
			{
				Log.e(string.Format("Invaild,  {0}Table Id already exists {1}", typeof(TDNewTeddy).Name, id));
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
		/// Returns the live list, not a copy, and it is emptied and refilled on the next Parse.
		/// </summary>
		public static List<TDNewTeddy> dataList
		{
			get
			{
				return m_DataList;
			}
		}
		
		/// <summary>
		/// Returns null and logs a warning for an id that was not loaded.
		/// </summary>
		public static TDNewTeddy GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			
			Log.w(string.Format("Can't find key {0} in {1}",key, typeof(TDNewTeddy).Name));
			return null;
        }

    }
}
