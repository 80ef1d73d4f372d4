/*
 * Holds one upgrade-item row with three integer columns (Id, UnlockReqLv, CostType) stored as EInt
 * and twelve string columns. InitValue, ValueRate, InitPrice and PriceRate are kept as the raw
 * strings from the data; this class does not parse them into numbers. ReadRow fills fields by the
 * field number GetFieldHeadIndex assigns each header, so that numbering, not the declaration
 * order, decides where a column goes.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// TDUpgradeItem row data
    /// </summary>
    public class TDUpgradeItem
    {
        private EInt m_Id = (EInt)0;
        private string m_Key;
        private string m_Belong;
        private string m_Handler;
        /// <summary>
        /// Declared before the string fields but numbered 11 in GetFieldHeadIndex and ReadRow; the
        /// declaration order has no effect on reading.
        /// </summary>
        private EInt m_UnlockReqLv = (EInt)0;
        /// <summary>
        /// Numbered 12; like UnlockReqLv it stays (EInt)0 when the row has no such column.
        /// </summary>
        private EInt m_CostType = (EInt)0;
        private string m_ButtonUpdater;
        /// <summary>
        /// Starts null and stays null if the row has no InitValue column, as do the other string
        /// fields.
        /// </summary>
        private string m_InitValue;
        private string m_ValueRate;
        private string m_InitPrice;
        private string m_PriceRate;
        private string m_Des;
        private string m_SubDes;
        private string m_Icon;
        private string m_EffectName;
        public TDUpgradeItem() { }
        public void Reset()
        {
        }
        public int id
        {
            get { return m_Id;}
        }
        public string key
        {
            get { return m_Key;}
        }
        public string belong
        {
            get { return m_Belong;}
        }
        public string handler
        {
            get { return m_Handler;}
        }
        public string buttonUpdater
        {
            get { return m_ButtonUpdater;}
        }
        public string initValue
        {
            get { return m_InitValue;}
        }
        public string valueRate
        {
            get { return m_ValueRate;}
        }
        public string initPrice
        {
            get { return m_InitPrice;}
        }
        public string priceRate
        {
            get { return m_PriceRate;}
        }
        public string icon
        {
            get { return m_Icon;}
        }
        public string effectName
        {
            get { return m_EffectName;}
        }
        /// <summary>
        /// The getters are listed in a different order from the fields and from the header numbers;
        /// each still returns only its own field.
        /// </summary>
        public int unlockReqLv
        {
            get { return m_UnlockReqLv;}
        }
        public int costType
        {
            get { return m_CostType;}
        }
        public string des
        {
            get { return m_Des;}
        }
        public string subDes
        {
            get { return m_SubDes;}
        }
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int fieldIndexOnLine = 0;
            // The loop ends when MoreFieldOnRow returns -1; a row with no fields leaves every
            // field at its initial value.
            while ((fieldIndexOnLine = dataR.MoreFieldOnRow()) != -1)
            {
                // Field numbers run 0 to 14; for example a column headed UnlockReqLv gets 11 from
                // GetFieldHeadIndex and lands in case 11, which calls ReadInt, whereas Des gets 13
                // and ReadString.
                switch (filedIndex[fieldIndexOnLine])
                {
                    case 0:
                        m_Id = (EInt)dataR.ReadInt();
                        break;
                    case 1:
                        m_Key = dataR.ReadString();
                        break;
                    case 2:
                        m_Belong = dataR.ReadString();
                        break;
                    case 3:
                        m_Handler = dataR.ReadString();
                        break;
                    case 4:
                        m_ButtonUpdater = dataR.ReadString();
                        break;
                    case 5:
                        m_InitValue = dataR.ReadString();
                        break;
                    case 6:
                        m_ValueRate = dataR.ReadString();
                        break;
                    case 7:
                        m_InitPrice = dataR.ReadString();
                        break;
                    case 8:
                        m_PriceRate = dataR.ReadString();
                        break;
                    case 9:
                        m_Icon = dataR.ReadString();
                        break;
                    case 10:
                        m_EffectName = dataR.ReadString();
                        break;
                    case 11:
                        // Cases 0, 11 and 12 are the only ReadInt calls; every other case reads a
                        // string.
                        m_UnlockReqLv = (EInt)dataR.ReadInt();
                        break;
                    case 12:
                        m_CostType = (EInt)dataR.ReadInt();
                        break;
                    case 13:
                        m_Des = dataR.ReadString();
                        break;
                    case 14:
                        m_SubDes = dataR.ReadString();
                        break;
                    default:
                        break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            // Capacity 15 matches the fifteen headers added. Adding a column means a new field, a
            // getter, a case in ReadRow and an entry here with the same number.
            Dictionary<string, int> result = new Dictionary<string, int>(15);
                        result.Add("Id", 0);
                        result.Add("Key", 1);
                        result.Add("Belong", 2);
                        result.Add("Handler", 3);
                        result.Add("ButtonUpdater", 4);
                        result.Add("InitValue", 5);
                        result.Add("ValueRate", 6);
                        result.Add("InitPrice", 7);
                        result.Add("PriceRate", 8);
                        result.Add("Icon", 9);
                        result.Add("EffectName", 10);
                        result.Add("UnlockReqLv", 11);
                        result.Add("CostType", 12);
                        result.Add("Des", 13);
                        result.Add("SubDes", 14);
            return result;
        }
    }
}
