/*
 * Holds one level row (Id, Exp, BuffAdd) read through ReadRow. Reset then converts the BuffAdd
 * text into an int list that LstBuffAdd exposes.
 */
using System.Collections.Generic;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
	public class TDLevel {

		private EInt m_Id = 0;
		private EInt m_Exp = 0;
		private string m_BuffAdd;
		private List<int> m_LstBuffAdd;

		public List<int> LstBuffAdd
		{
			get { return m_LstBuffAdd; }
		}

		public TDLevel(){
		}

		/// <summary>
		/// Must run after ReadRow, because it reads m_BuffAdd. Before Reset runs, LstBuffAdd is
		/// null.
		/// </summary>
		public void Reset()
		{
			m_LstBuffAdd = m_BuffAdd.String2ListInt("|");
		}

		public int id {
			get {
				return m_Id; 
			}
		}

		public int exp {
			get {
				return m_Exp; 
			}
		}

		public string buffAdd {
			get {
				return m_BuffAdd; 
			}
		}



		/// <summary>
		/// Reads columns until MoreFieldOnRow returns -1. A column that maps to no case leaves id
		/// or exp at 0 and buffAdd at null.
		/// </summary>
		public void ReadRow(DataStreamReader dataR, int[] filedIndex){
			int i = -1;
			while ((i = dataR.MoreFieldOnRow()) != -1){
				switch(filedIndex[i]){
					case 0:
						m_Id = dataR.ReadInt();
						break;
					case 1:
						m_Exp = dataR.ReadInt();
						break;
					case 2:
						m_BuffAdd = dataR.ReadString();
						break;
					default:
						break;
				}
			}
		}

		public static Dictionary<string, int> GetFieldHeadIndex(){
			Dictionary<string, int> dict = new Dictionary<string, int>(3);
			dict.Add("Id", 0);
			dict.Add("Exp", 1);
			dict.Add("BuffAdd", 2);
			return dict;
		}
	}
}
