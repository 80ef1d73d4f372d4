/*
 * Loads the "buffType" table (Id, Des, IsLevelUp) into static storage keyed by id.
 * TDBuffTypeTable.Parse clears the shared dictionary and list, reads each row into a new
 * TDBuffType through ReadRow, and keeps it only if its id is unused. The rows stay available
 * through GetData and dataList until the next Parse or Reload.
 */
using System.Collections.Generic;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
	public class TDBuffType {

		private EInt m_Id = 0;
		private string m_Des;
		private bool m_IsLevelUp;



		public TDBuffType(){
		}

		public void Reset(){

		}

		public int id {
			get {
				return m_Id; 
			}
		}

		public string des {
			get {
				return m_Des; 
			}
		}

		public bool isLevelUp {
			get {
				return m_IsLevelUp; 
			}
		}



		/// <summary>
		/// The loop runs until MoreFieldOnRow returns -1, and filedIndex maps each column position
		/// to a case number. Fields with no matching column keep their defaults: id 0, des null and
		/// isLevelUp false.
		/// </summary>
		public void ReadRow(DataStreamReader dataR, int[] filedIndex){
			int i = -1;
			while ((i = dataR.MoreFieldOnRow()) != -1){
				switch(filedIndex[i]){
					case 0:
						m_Id = dataR.ReadInt();
						break;
					case 1:
						m_Des = dataR.ReadString();
						break;
					case 2:
						m_IsLevelUp = dataR.ReadBool();
						break;
					default:
						break;
				}
			}
		}

		public static Dictionary<string, int> GetFieldHeadIndex(){
			Dictionary<string, int> dict = new Dictionary<string, int>(3);
			dict.Add("Id", 0);
			dict.Add("Des", 1);
			dict.Add("IsLevelUp", 2);
			return dict;
		}

	}

	public static class TDBuffTypeTable {

		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "buffType");
		private static Dictionary<int, TDBuffType> m_DataCache = new Dictionary<int, TDBuffType>();
		private static List<TDBuffType> m_DataList = new List<TDBuffType>();

		private static void CompleteRowAdd(TDBuffType tdData){

		}


		public static TDTableMetaData metaData{
			get{
				return m_MetaData;
			}
		}

		/// <summary>
		/// For each row, ReadRow fills the object, then OnAddRow stores it unless its id is taken,
		/// then Reset and CompleteRowAdd run; both are empty for this type. With zero rows, the
		/// table ends up empty. The success log is written after every row has been read.
		/// </summary>
		public static void Parse(byte[] fileData){
			m_DataCache.Clear();
			m_DataList.Clear();

			DataStreamReader dataR = new DataStreamReader(fileData);

			int rowCount = dataR.GetRowCount();
			int[] filedIndex = dataR.GetFieldIndex(TDBuffType.GetFieldHeadIndex());

			for (int i = 0; i < rowCount; i++){
				TDBuffType tmpTDBuffType = new TDBuffType();
				tmpTDBuffType.ReadRow(dataR, filedIndex);
				OnAddRow(tmpTDBuffType);
				tmpTDBuffType.Reset();
				CompleteRowAdd (tmpTDBuffType);
			}
		
			Log.i(string.Format("Parse Success TDBuffType"));
		}

		private static void OnAddRow(TDBuffType memberInstance){
			int key = memberInstance.id;
			if (m_DataCache.ContainsKey(key)){
				Log.e(string.Format("Invaild,  TDBuffTypeTable Id already exists {0}", key));
				return;
			}

			m_DataCache.Add(key, memberInstance);
			m_DataList.Add(memberInstance);
		}

		public static void Reload(byte[] fileData){
			TDBuffTypeTable.Parse(fileData);
		}

		public static int count{
			get{ 
				return m_DataCache.Count; 
			}
		}

		/// <summary>
		/// Returns the list field itself rather than a copy, so a caller's changes show up in the
		/// table. Parse clears and refills this same list.
		/// </summary>
		public static List<TDBuffType> dataList{
			get { 
				return m_DataList;
			}
		}


		/// <summary>
		/// A missing key logs a warning and returns null rather than throwing.
		/// </summary>
		public static TDBuffType GetData(int key){
			if (m_DataCache.ContainsKey(key)){
				return m_DataCache[key];
			}

			Log.w("Can't find key " + key + " in TDBuffType");
			return null;
		}

	}
}
