/*
 * Loads the "flyGift" table into static storage. Parse clears the shared dictionary and list,
 * reads each row into a TDFlyGift through ReadRow, and adds it under its id through OnAddRow. Rows
 * are read back through GetData, which returns null for an unknown id, or through dataList in row
 * order. Weight and BuffTime are kept as ints; every other column except Id is kept as a string.
 */
using System.Collections.Generic;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
	public class TDFlyGift {

		private EInt m_Id = 0;
		private string m_Handler;
		private EInt m_Weight = 0;
		private EInt m_BuffTime = 0;
		private string m_Icon1;
		private string m_Icon2;
		private string m_Des;
		private string m_Titile;
		private string m_Remark;



		public TDFlyGift(){
		}

		public void Reset(){

		}

		public int id {
			get {
				return m_Id; 
			}
		}

		public string handler {
			get {
				return m_Handler; 
			}
		}

		public int weight {
			get {
				return m_Weight; 
			}
		}

		public int buffTime {
			get {
				return m_BuffTime; 
			}
		}

		public string icon1 {
			get {
				return m_Icon1; 
			}
		}

		public string icon2 {
			get {
				return m_Icon2; 
			}
		}

		public string des {
			get {
				return m_Des; 
			}
		}

		public string titile {
			get {
				return m_Titile; 
			}
		}

		public string remark {
			get {
				return m_Remark; 
			}
		}



		/// <summary>
		/// Loops until MoreFieldOnRow returns -1. filedIndex turns each column position into one of
		/// the case numbers 0–8 defined in GetFieldHeadIndex. Other numbers are skipped, so a
		/// column missing from the data leaves its field at 0 or null.
		/// </summary>
		public void ReadRow(DataStreamReader dataR, int[] filedIndex){
			int i = -1;
			while ((i = dataR.MoreFieldOnRow()) != -1){
				switch(filedIndex[i]){
					case 0:
						m_Id = dataR.ReadInt();
						break;
					case 1:
						m_Handler = dataR.ReadString();
						break;
					case 2:
						m_Weight = dataR.ReadInt();
						break;
					case 3:
						m_BuffTime = dataR.ReadInt();
						break;
					case 4:
						m_Icon1 = dataR.ReadString();
						break;
					case 5:
						m_Icon2 = dataR.ReadString();
						break;
					case 6:
						m_Des = dataR.ReadString();
						break;
					case 7:
						m_Titile = dataR.ReadString();
						break;
					case 8:
						m_Remark = dataR.ReadString();
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// The key text, including the "Titile" spelling, is what GetFieldIndex receives. Each
		/// number must match ReadRow's case label for that field, and the capacity of 9 equals the
		/// entry count.
		/// </summary>
		public static Dictionary<string, int> GetFieldHeadIndex(){
			Dictionary<string, int> dict = new Dictionary<string, int>(9);
			dict.Add("Id", 0);
			dict.Add("Handler", 1);
			dict.Add("Weight", 2);
			dict.Add("BuffTime", 3);
			dict.Add("Icon1", 4);
			dict.Add("Icon2", 5);
			dict.Add("Des", 6);
			dict.Add("Titile", 7);
			dict.Add("Remark", 8);
			return dict;
		}

	}

	public static class TDFlyGiftTable {

		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "flyGift");
		private static Dictionary<int, TDFlyGift> m_DataCache = new Dictionary<int, TDFlyGift>();
		private static List<TDFlyGift> m_DataList = new List<TDFlyGift>();

		private static void CompleteRowAdd(TDFlyGift tdData){

		}


		public static TDTableMetaData metaData{
			get{
				return m_MetaData;
			}
		}

		/// <summary>
		/// Clearing first makes Parse and Reload replace the table rather than append to it. Each
		/// row goes through ReadRow, OnAddRow, and then the empty Reset and CompleteRowAdd, and the
		/// success log is written after the loop ends.
		/// </summary>
		public static void Parse(byte[] fileData){
			m_DataCache.Clear();
			m_DataList.Clear();

			DataStreamReader dataR = new DataStreamReader(fileData);

			int rowCount = dataR.GetRowCount();
			int[] filedIndex = dataR.GetFieldIndex(TDFlyGift.GetFieldHeadIndex());

			for (int i = 0; i < rowCount; i++){
				TDFlyGift tmpTDFlyGift = new TDFlyGift();
				tmpTDFlyGift.ReadRow(dataR, filedIndex);
				OnAddRow(tmpTDFlyGift);
				tmpTDFlyGift.Reset();
				CompleteRowAdd (tmpTDFlyGift);
			}
		
			Log.i(string.Format("Parse Success TDFlyGift"));
		}

		/// <summary>
		/// When an id already exists, an error is logged and the row is added to neither
		/// collection, so the earliest row with that id is kept.
		/// </summary>
		private static void OnAddRow(TDFlyGift memberInstance){
			int key = memberInstance.id;
			if (m_DataCache.ContainsKey(key)){
				Log.e(string.Format("Invaild,  TDFlyGiftTable Id already exists {0}", key));
				return;
			}

			m_DataCache.Add(key, memberInstance);
			m_DataList.Add(memberInstance);
		}

		public static void Reload(byte[] fileData){
			TDFlyGiftTable.Parse(fileData);
		}

		public static int count{
			get{ 
				return m_DataCache.Count; 
			}
		}

		/// <summary>
		/// Returns the live list rather than a copy, and the next Parse clears it in place.
		/// </summary>
		public static List<TDFlyGift> dataList{
			get { 
				return m_DataList;
			}
		}


		/// <summary>
		/// Returns null and logs a warning for an unknown key.
		/// </summary>
		public static TDFlyGift GetData(int key){
			if (m_DataCache.ContainsKey(key)){
				return m_DataCache[key];
			}

			Log.w("Can't find key " + key + " in TDFlyGift");
			return null;
		}

	}
}
