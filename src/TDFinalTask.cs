/*
 * Loads the "finalTask" table into a static id-keyed dictionary and a list kept in row order.
 * Beyond lookup by id, it can find a row by FinalTaskType, which it gets by converting each row's
 * Type string with GetStringEnum. Parse clears and rebuilds both collections, so lookups reflect
 * only the most recent parse or Reload.
 */
using System;
using System.Collections.Generic;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
	public class TDFinalTask {

		private EInt m_Id = 0;
		private string m_Title;
		private EInt m_Amount = 0;
		private string m_IconName;
		private string m_Type;



		public TDFinalTask(){
		}

		public void Reset(){

		}

		public int id {
			get {
				return m_Id; 
			}
		}

		public string title {
			get {
				return m_Title; 
			}
		}

		public int amount {
			get {
				return m_Amount; 
			}
		}

		public string iconName {
			get {
				return m_IconName; 
			}
		}

		public string type {
			get {
				return m_Type; 
			}
		}



		/// <summary>
		/// Reads columns until MoreFieldOnRow returns -1, and maps each position through filedIndex
		/// to a case from 0 to 4. An unmatched number leaves that field at its initial value: 0 for
		/// id and amount, null for the strings.
		/// </summary>
		public void ReadRow(DataStreamReader dataR, int[] filedIndex){
			int i = -1;
			while ((i = dataR.MoreFieldOnRow()) != -1){
				switch(filedIndex[i]){
					case 0:
						m_Id = dataR.ReadInt();
						break;
					case 1:
						m_Title = dataR.ReadString();
						break;
					case 2:
						m_Amount = dataR.ReadInt();
						break;
					case 3:
						m_IconName = dataR.ReadString();
						break;
					case 4:
						m_Type = dataR.ReadString();
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// These numbers must stay equal to ReadRow's case labels. The capacity of 5 matches the
		/// five entries.
		/// </summary>
		public static Dictionary<string, int> GetFieldHeadIndex(){
			Dictionary<string, int> dict = new Dictionary<string, int>(5);
			dict.Add("Id", 0);
			dict.Add("Title", 1);
			dict.Add("Amount", 2);
			dict.Add("IconName", 3);
			dict.Add("Type", 4);
			return dict;
		}

	}

	public static class TDFinalTaskTable {

		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "finalTask");
		private static Dictionary<int, TDFinalTask> m_DataCache = new Dictionary<int, TDFinalTask>();
		private static List<TDFinalTask> m_DataList = new List<TDFinalTask>();

		private static void CompleteRowAdd(TDFinalTask tdData){

		}

		/// <summary>
		/// Scans dataList in row order, converts each row's type string with GetStringEnum, and
		/// returns the first row that matches. If nothing matches, it falls back to the first row.
		/// An empty table makes dataList[0] throw ArgumentOutOfRangeException. Because the
		/// conversion runs for each row checked on every call, the cost grows with the row count.
		/// </summary>
		public static TDFinalTask GetTdTaskByType(FinalTaskType type)
		{
			for (int i = 0; i < dataList.Count; i++)
			{
				if (type == dataList[i].type.GetStringEnum<FinalTaskType>())
					return dataList[i];
			}
			return dataList[0];
		}

		public static TDTableMetaData metaData{
			get{
				return m_MetaData;
			}
		}

		/// <summary>
		/// For each row: ReadRow, then OnAddRow, then the empty Reset and CompleteRowAdd. The order
		/// of the list follows the order of the rows, and GetTdTaskByType's first-match rule relies
		/// on that order.
		/// </summary>
		public static void Parse(byte[] fileData){
			m_DataCache.Clear();
			m_DataList.Clear();

			DataStreamReader dataR = new DataStreamReader(fileData);

			int rowCount = dataR.GetRowCount();
			int[] filedIndex = dataR.GetFieldIndex(TDFinalTask.GetFieldHeadIndex());

			for (int i = 0; i < rowCount; i++){
				TDFinalTask tmpTDFinalTask = new TDFinalTask();
				tmpTDFinalTask.ReadRow(dataR, filedIndex);
				OnAddRow(tmpTDFinalTask);
				tmpTDFinalTask.Reset();
				CompleteRowAdd (tmpTDFinalTask);
			}
		
			Log.i(string.Format("Parse Success TDFinalTask"));
		}

		/// <summary>
		/// A duplicate id logs an error and drops the later row, so the first row keeps that id.
		/// </summary>
		private static void OnAddRow(TDFinalTask memberInstance){
			int key = memberInstance.id;
			if (m_DataCache.ContainsKey(key)){
				Log.e(string.Format("Invaild,  TDFinalTaskTable Id already exists {0}", key));
				return;
			}

			m_DataCache.Add(key, memberInstance);
			m_DataList.Add(memberInstance);
		}

		public static void Reload(byte[] fileData){
			TDFinalTaskTable.Parse(fileData);
		}

		public static int count{
			get{ 
				return m_DataCache.Count; 
			}
		}

		public static List<TDFinalTask> dataList{
			get { 
				return m_DataList;
			}
		}


		public static TDFinalTask GetData(int key){
			if (m_DataCache.ContainsKey(key)){
				return m_DataCache[key];
			}

			Log.w("Can't find key " + key + " in TDFinalTask");
			return null;
		}

	}
}
