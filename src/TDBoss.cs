/*
 * Loads the "boss" data table into memory and serves lookups by id. TDBossTable.Parse reads a byte
 * buffer with DataStreamReader and builds one TDBoss per row through ReadRow. Each row is stored
 * both in a dictionary keyed by id and in a list kept in row order. Both collections are static
 * and shared, and Parse clears them first, so every parse or Reload replaces the previous contents
 * rather than adding to them.
 */
using System.Collections.Generic;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
	public class TDBoss {

		private EInt m_Id = 0;
		private string m_IconName;
		private EInt m_FChallengeCystal = 0;
		private EInt m_NChallengeCystal = 0;



		public TDBoss(){
		}

		public void Reset(){

		}

		public int id {
			get {
				return m_Id; 
			}
		}

		public string iconName {
			get {
				return m_IconName; 
			}
		}

		public int fChallengeCystal {
			get {
				return m_FChallengeCystal; 
			}
		}

		public int nChallengeCystal {
			get {
				return m_NChallengeCystal; 
			}
		}



		/// <summary>
		/// Reads fields until MoreFieldOnRow returns -1. filedIndex turns each column position i
		/// into a field number taken from GetFieldHeadIndex, so fields are matched through that
		/// mapping rather than by position. A number outside 0–3 assigns nothing, and the field
		/// keeps its initial value (0 for the ints, null for iconName).
		/// </summary>
		public void ReadRow(DataStreamReader dataR, int[] filedIndex){
			int i = -1;
			while ((i = dataR.MoreFieldOnRow()) != -1){
				switch(filedIndex[i]){
					case 0:
						m_Id = dataR.ReadInt();
						break;
					case 1:
						m_IconName = dataR.ReadString();
						break;
					case 2:
						m_FChallengeCystal = dataR.ReadInt();
						break;
					case 3:
						m_NChallengeCystal = dataR.ReadInt();
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// Each number here must equal its case label in ReadRow, because GetFieldIndex receives
		/// this dictionary and ReadRow switches on its result; the capacity of 4 matches the four
		/// entries.
		/// </summary>
		public static Dictionary<string, int> GetFieldHeadIndex(){
			Dictionary<string, int> dict = new Dictionary<string, int>(4);
			dict.Add("Id", 0);
			dict.Add("IconName", 1);
			dict.Add("FChallengeCystal", 2);
			dict.Add("NChallengeCystal", 3);
			return dict;
		}

	}

	public static class TDBossTable {

		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "boss");
		private static Dictionary<int, TDBoss> m_DataCache = new Dictionary<int, TDBoss>();
		private static List<TDBoss> m_DataList = new List<TDBoss>();

		private static void CompleteRowAdd(TDBoss tdData){

		}


		public static TDTableMetaData metaData{
			get{
				return m_MetaData;
			}
		}

		public static void Parse(byte[] fileData){
			m_DataCache.Clear();
			m_DataList.Clear();

			DataStreamReader dataR = new DataStreamReader(fileData);

			int rowCount = dataR.GetRowCount();
			int[] filedIndex = dataR.GetFieldIndex(TDBoss.GetFieldHeadIndex());

			for (int i = 0; i < rowCount; i++){
				TDBoss tmpTDBoss = new TDBoss();
				tmpTDBoss.ReadRow(dataR, filedIndex);
				OnAddRow(tmpTDBoss);
				tmpTDBoss.Reset();
				CompleteRowAdd (tmpTDBoss);
			}
		
			Log.i(string.Format("Parse Success TDBoss"));
		}

		/// <summary>
		/// When an id repeats, an error is logged and the later row is left out of both the
		/// dictionary and the list. The first row with an id therefore wins, and the two
		/// collections stay in step.
		/// </summary>
		private static void OnAddRow(TDBoss memberInstance){
			int key = memberInstance.id;
			if (m_DataCache.ContainsKey(key)){
				Log.e(string.Format("Invaild,  TDBossTable Id already exists {0}", key));
				return;
			}

			m_DataCache.Add(key, memberInstance);
			m_DataList.Add(memberInstance);
		}

		public static void Reload(byte[] fileData){
			TDBossTable.Parse(fileData);
		}

		public static int count{
			get{ 
				return m_DataCache.Count; 
			}
		}

		public static List<TDBoss> dataList{
			get { 
				return m_DataList;
			}
		}


		/// <summary>
		/// Takes two dictionary lookups. A missing key logs a warning and returns null, so callers
		/// must check the result.
		/// </summary>
		public static TDBoss GetData(int key){
			if (m_DataCache.ContainsKey(key)){
				return m_DataCache[key];
			}

			Log.w("Can't find key " + key + " in TDBoss");
			return null;
		}

	}
}
