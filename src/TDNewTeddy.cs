/*
 * Holds one row of a teddy table with twelve columns, filled by ReadRow from a DataStreamReader.
 * GetFieldHeadIndex supplies the mapping from column names to case numbers that ReadRow's
 * filedIndex is built from. Reset does nothing, so every property returns exactly what ReadRow
 * stored.
 */
using System.Collections.Generic;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
	public class TDNewTeddy {

		private EInt m_Id = 0;
		private EInt m_AchiveId = 0;
		private string m_TeddyName;
		private string m_ShowModel;
		private string m_MainColor;
		private string m_Handler;
		private EInt m_Amount = 0;
		/// <summary>
		/// Hp is the only float column. It is read with ReadFloat into an EFloat and returned as a
		/// float.
		/// </summary>
		private EFloat m_Hp = 0;
		private string m_Icon;
		private string m_RewardIcon;
		private EInt m_RewardRate = 0;
		private EInt m_ObstructType = 0;



		public TDNewTeddy(){
		}

		public void Reset(){

		}

		public int id {
			get {
				return m_Id; 
			}
		}

		public int achiveId {
			get {
				return m_AchiveId; 
			}
		}

		public string teddyName {
			get {
				return m_TeddyName; 
			}
		}

		public string showModel {
			get {
				return m_ShowModel; 
			}
		}

		public string mainColor {
			get {
				return m_MainColor; 
			}
		}

		public string handler {
			get {
				return m_Handler; 
			}
		}

		public int amount {
			get {
				return m_Amount; 
			}
		}

		public float hp {
			get {
				return m_Hp; 
			}
		}

		public string icon {
			get {
				return m_Icon; 
			}
		}

		public string rewardIcon {
			get {
				return m_RewardIcon; 
			}
		}

		public int rewardRate {
			get {
				return m_RewardRate; 
			}
		}

		public int obstructType {
			get {
				return m_ObstructType; 
			}
		}



		/// <summary>
		/// Loops until MoreFieldOnRow returns -1, sending each column position through filedIndex
		/// to a case from 0 to 11. Numbers outside that range assign nothing, so absent columns
		/// leave the ints and hp at 0 and the strings at null.
		/// </summary>
		public void ReadRow(DataStreamReader dataR, int[] filedIndex){
			int i = -1;
			while ((i = dataR.MoreFieldOnRow()) != -1){
				switch(filedIndex[i]){
					case 0:
						m_Id = dataR.ReadInt();
						break;
					case 1:
						m_AchiveId = dataR.ReadInt();
						break;
					case 2:
						m_TeddyName = dataR.ReadString();
						break;
					case 3:
						m_ShowModel = dataR.ReadString();
						break;
					case 4:
						m_MainColor = dataR.ReadString();
						break;
					case 5:
						m_Handler = dataR.ReadString();
						break;
					case 6:
						m_Amount = dataR.ReadInt();
						break;
					case 7:
						m_Hp = dataR.ReadFloat();
						break;
					case 8:
						m_Icon = dataR.ReadString();
						break;
					case 9:
						m_RewardIcon = dataR.ReadString();
						break;
					case 10:
						m_RewardRate = dataR.ReadInt();
						break;
					case 11:
						m_ObstructType = dataR.ReadInt();
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// The capacity of 12 equals the number of entries. Each number must equal ReadRow's case
		/// label for that field, or the column's value lands in the wrong field.
		/// </summary>
		public static Dictionary<string, int> GetFieldHeadIndex(){
			Dictionary<string, int> dict = new Dictionary<string, int>(12);
			dict.Add("Id", 0);
			dict.Add("AchiveId", 1);
			dict.Add("TeddyName", 2);
			dict.Add("ShowModel", 3);
			dict.Add("MainColor", 4);
			dict.Add("Handler", 5);
			dict.Add("Amount", 6);
			dict.Add("Hp", 7);
			dict.Add("Icon", 8);
			dict.Add("RewardIcon", 9);
			dict.Add("RewardRate", 10);
			dict.Add("ObstructType", 11);
			return dict;
		}

	}
}
