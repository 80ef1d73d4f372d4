using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	/// <summary>
	/// The rows of the "level" table by id: the exp each level needs and its buff list.
	/// </summary>
	public static class TDLevelTable {

		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "level");
		private static Dictionary<int, TDLevel> m_DataCache = new Dictionary<int, TDLevel>();
		private static List<TDLevel> m_DataList = new List<TDLevel>();

		public static TDTableMetaData metaData{
			get{
				return m_MetaData;
			}
		}

		/// <summary>
		/// Replaces the rows; each row's Reset builds its LstBuffAdd once it is read.
		/// </summary>
		public static void Parse(byte[] fileData){
			m_DataCache.Clear();
			m_DataList.Clear();

			DataStreamReader dataR = new DataStreamReader(fileData);

			int rowCount = dataR.GetRowCount();
			int[] filedIndex = dataR.GetFieldIndex(TDLevel.GetFieldHeadIndex());

			for (int i = 0; i < rowCount; i++){
				TDLevel tmpTDLevel = new TDLevel();
				tmpTDLevel.ReadRow(dataR, filedIndex);
				OnAddRow(tmpTDLevel);
				tmpTDLevel.Reset();
			}

			Log.i(string.Format("Parse Success TDLevel"));
		}

		/// <summary>
		/// The first row of an id wins; later duplicates are logged and left out.
		/// </summary>
		private static void OnAddRow(TDLevel memberInstance){
			int key = memberInstance.id;
			if (m_DataCache.ContainsKey(key)){
				Log.e(string.Format("Invaild,  TDLevelTable Id already exists {0}", key));
				return;
			}

			m_DataCache.Add(key, memberInstance);
			m_DataList.Add(memberInstance);
		}

		public static int count{
			get{
				return m_DataCache.Count;
			}
		}

		public static List<TDLevel> dataList{
			get{
				return m_DataList;
			}
		}

		/// <summary>
		/// A missing id yields null after a warning.
		/// </summary>
		public static TDLevel GetData(int key){
			if (m_DataCache.ContainsKey(key)){
				return m_DataCache[key];
			}

			Log.w("Can't find key " + key + " in TDLevel");
			return null;
		}
	}
}
