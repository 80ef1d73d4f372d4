/*
 * Holds one teddy row with integer Id, AchiveId, Amount, Slot and SlotWeight in EInt fields, Hp in
 * an EFloat, and string name, model, colour, handler and icon fields. ReadRow copies each reported
 * column into its field by the number GetFieldHeadIndex gives its header; TDTeddyTable groups
 * these rows by slot and picks one per slot by slotWeight, and GetTeddyIcon matches on achiveId.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// TDTeddy row data
    /// </summary>
    public class TDTeddy
    {
        private EInt m_Id = (EInt)0;
        private EInt m_AchiveId = (EInt)0;
        private string m_TeddyName;
        private string m_ShowModel;
        private string m_MainColor;
        private string m_Handler;
        private EInt m_Amount = (EInt)0;
        /// <summary>
        /// Rows sharing a Slot value are grouped together by TDTeddyTable.GetDicTdTeddyBySlotId.
        /// </summary>
        private EInt m_Slot = (EInt)0;
        /// <summary>
        /// Its share of its slot's total weight: rows weighing 1 and 3 cover one and three units of
        /// a total of 4 in GetTdTeddyBySlotId, and a weight of 0 covers none.
        /// </summary>
        private EInt m_SlotWeight = (EInt)0;
        /// <summary>
        /// Hp is the one float column, read with ReadFloat and held as an EFloat starting at 0.
        /// </summary>
        private EFloat m_Hp = (EFloat)0f;
        private string m_Icon;
        private string m_RewardIcon;
        public TDTeddy() { }
        public void Reset()
        {
        }
        public int id
        {
            get { return m_Id;}
        }
        /// <summary>
        /// GetTeddyIcon compares this value with its achieveId argument and returns the icon of the
        /// first row that matches.
        /// </summary>
        public int achiveId
        {
            get { return m_AchiveId;}
        }
        public string teddyName
        {
            get { return m_TeddyName;}
        }
        public string showModel
        {
            get { return m_ShowModel;}
        }
        public string mainColor
        {
            get { return m_MainColor;}
        }
        public string handler
        {
            get { return m_Handler;}
        }
        public int amount
        {
            get { return m_Amount;}
        }
        public int slot
        {
            get { return m_Slot;}
        }
        public int slotWeight
        {
            get { return m_SlotWeight;}
        }
        /// <summary>
        /// Returns the EFloat as float; 0 if the row had no Hp column.
        /// </summary>
        public float hp
        {
            get { return m_Hp;}
        }
        public string icon
        {
            get { return m_Icon;}
        }
        public string rewardIcon
        {
            get { return m_RewardIcon;}
        }
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int fieldIndexOnLine = 0;
            while ((fieldIndexOnLine = dataR.MoreFieldOnRow()) != -1)
            {
                // Case numbers 0 to 11 must match the values in GetFieldHeadIndex; a number with
                // no case reaches default and is ignored.
                switch (filedIndex[fieldIndexOnLine])
                {
                    case 0:
                        // Id becomes the dictionary key in TDTeddyTable, and GetData(0) there is
                        // the fallback for both the weighted pick and the icon lookup.
                        m_Id = (EInt)dataR.ReadInt();
                        break;
                    case 1:
                        m_AchiveId = (EInt)dataR.ReadInt();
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
                        m_Amount = (EInt)dataR.ReadInt();
                        break;
                    case 7:
                        m_Slot = (EInt)dataR.ReadInt();
                        break;
                    case 8:
                        m_SlotWeight = (EInt)dataR.ReadInt();
                        break;
                    case 9:
                        m_Hp = (EFloat)dataR.ReadFloat();
                        break;
                    case 10:
                        m_Icon = dataR.ReadString();
                        break;
                    case 11:
                        m_RewardIcon = dataR.ReadString();
                        break;
                    default:
                        break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            // Capacity 12 matches the twelve header entries below.
            Dictionary<string, int> result = new Dictionary<string, int>(12);
                        result.Add("Id", 0);
                        result.Add("AchiveId", 1);
                        result.Add("TeddyName", 2);
                        result.Add("ShowModel", 3);
                        result.Add("MainColor", 4);
                        result.Add("Handler", 5);
                        result.Add("Amount", 6);
                        result.Add("Slot", 7);
                        result.Add("SlotWeight", 8);
                        result.Add("Hp", 9);
                        result.Add("Icon", 10);
                        result.Add("RewardIcon", 11);
            return result;
        }
    }
}
