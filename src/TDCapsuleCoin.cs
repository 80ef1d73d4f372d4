/*
 * Loads the "capsuleCoin" table into a static dictionary keyed by id and a list in row order.
 * Parse reads each row through ReadRow and rejects duplicate ids in OnAddRow. The PropID, Weight
 * and DraftTime columns are stored as raw strings. The three helper methods turn them into int
 * lists only when asked: each call looks the row up through GetData and converts the string again.
 */
using System.Collections.Generic;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
	public class TDCapsuleCoin {

		private EInt m_Id = 0;
		private string m_SpriteName;
		private EInt m_Quality = 0;
		private EInt m_Price = 0;
		private string m_PropID;
		private string m_Weight;
		private string m_DraftTime;



		public TDCapsuleCoin(){
		}

		public void Reset(){

		}

		public int id {
			get {
				return m_Id; 
			}
		}

		public string spriteName {
			get {
				return m_SpriteName; 
			}
		}

		public int quality {
			get {
				return m_Quality; 
			}
		}

		public int price {
			get {
				return m_Price; 
			}
		}

		public string propID {
			get {
				return m_PropID; 
			}
		}

		public string weight {
			get {
				return m_Weight; 
			}
		}

		public string draftTime {
			get {
				return m_DraftTime; 
			}
		}




		/// <summary>
		/// Reads columns until MoreFieldOnRow returns -1, and switches on the number that
		/// filedIndex gives for each column position. Case numbers 0–6 match GetFieldHeadIndex, and
		/// any other number is ignored, so an absent column leaves its field at 0 or null.
		/// </summary>
		public void ReadRow(DataStreamReader dataR, int[] filedIndex){
			int i = -1;
			while ((i = dataR.MoreFieldOnRow()) != -1){
				switch(filedIndex[i]){
					case 0:
						m_Id = dataR.ReadInt();
						break;
					case 1:
						m_SpriteName = dataR.ReadString();
						break;
					case 2:
						m_Quality = dataR.ReadInt();
						break;
					case 3:
						m_Price = dataR.ReadInt();
						break;
					case 4:
						m_PropID = dataR.ReadString();
						break;
					case 5:
						m_Weight = dataR.ReadString();
						break;
					case 6:
						m_DraftTime = dataR.ReadString();
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// The capacity of 7 equals the entry count. Each number must equal the matching case label
		/// in ReadRow.
		/// </summary>
		public static Dictionary<string, int> GetFieldHeadIndex(){
			Dictionary<string, int> dict = new Dictionary<string, int>(7);
			dict.Add("Id", 0);
			dict.Add("SpriteName", 1);
			dict.Add("Quality", 2);
			dict.Add("Price", 3);
			dict.Add("PropID", 4);
			dict.Add("Weight", 5);
			dict.Add("DraftTime", 6);
			return dict;
		}

	}

	public static class TDCapsuleCoinTable {

		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "capsuleCoin");
		private static Dictionary<int, TDCapsuleCoin> m_DataCache = new Dictionary<int, TDCapsuleCoin>();
		private static List<TDCapsuleCoin> m_DataList = new List<TDCapsuleCoin>();

		private static void CompleteRowAdd(TDCapsuleCoin tdData){

		}

		/// <summary>
		/// Finds the row through GetData. An unknown key logs GetData's warning and returns
		/// defaultValue, which is null unless the caller passes one. For a known key, propID goes
		/// to String2ListInt with "|" as the separator, and the conversion is redone on every call
		/// instead of being cached.
		/// </summary>
		public static List<int> Prop2IntList(int key, List<int> defaultValue = null){
			TDCapsuleCoin tmpData = GetData(key);
			if (tmpData != null){
				return tmpData.propID.String2ListInt("|");
			}

			return defaultValue;
		}
		/// <summary>
		/// Follows the Prop2IntList pattern for the weight string: defaultValue for an unknown key,
		/// otherwise a "|" conversion on every call.
		/// </summary>
		public static List<int> Weight2IntList(int key, List<int> defaultValue = null){
			TDCapsuleCoin tmpData = GetData(key);
			if (tmpData != null){
				return tmpData.weight.String2ListInt("|");
			}

			return defaultValue;
		}
		/// <summary>
		/// Follows the same pattern for draftTime. An unknown key gives back defaultValue, which is
		/// null by default.
		/// </summary>
		public static List<int> DraftTime2IntList(int key, List<int> defaultValue = null){
			TDCapsuleCoin tmpData = GetData(key);
			if (tmpData != null){
				return tmpData.draftTime.String2ListInt("|");
			}

			return defaultValue;
		}

		public static TDTableMetaData metaData{
			get{
				return m_MetaData;
			}
		}

		/// <summary>
		/// Both collections are cleared before reading, so rows from an earlier parse never mix
		/// with the new ones. Reload calls this unchanged.
		/// </summary>
		public static void Parse(byte[] fileData){
			m_DataCache.Clear();
			m_DataList.Clear();

			DataStreamReader dataR = new DataStreamReader(fileData);

			int rowCount = dataR.GetRowCount();
			int[] filedIndex = dataR.GetFieldIndex(TDCapsuleCoin.GetFieldHeadIndex());

			for (int i = 0; i < rowCount; i++){
				TDCapsuleCoin tmpTDCapsuleCoin = new TDCapsuleCoin();
				tmpTDCapsuleCoin.ReadRow(dataR, filedIndex);
				OnAddRow(tmpTDCapsuleCoin);
				tmpTDCapsuleCoin.Reset();
				CompleteRowAdd (tmpTDCapsuleCoin);
			}
		
			Log.i(string.Format("Parse Success TDCapsuleCoin"));
		}

		/// <summary>
		/// A repeated id logs an error and drops the later row from both collections, so GetData
		/// and dataList always agree about which row holds that id.
		/// </summary>
		private static void OnAddRow(TDCapsuleCoin memberInstance){
			int key = memberInstance.id;
			if (m_DataCache.ContainsKey(key)){
				Log.e(string.Format("Invaild,  TDCapsuleCoinTable Id already exists {0}", key));
				return;
			}

			m_DataCache.Add(key, memberInstance);
			m_DataList.Add(memberInstance);
		}

		public static void Reload(byte[] fileData){
			TDCapsuleCoinTable.Parse(fileData);
		}

		public static int count{
			get{ 
				return m_DataCache.Count; 
			}
		}

		public static List<TDCapsuleCoin> dataList{
			get { 
				return m_DataList;
			}
		}


		/// <summary>
		/// Returns null after logging a warning when the key is absent. The helper methods above
		/// depend on this null to fall back to their defaultValue.
		/// </summary>
		public static TDCapsuleCoin GetData(int key){
			if (m_DataCache.ContainsKey(key)){
				return m_DataCache[key];
			}

			Log.w("Can't find key " + key + " in TDCapsuleCoin");
			return null;
		}

	}
}
