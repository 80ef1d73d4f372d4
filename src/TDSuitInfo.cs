/*
 * Holds one suit row: integer Id, SoldPrice and Quality kept in EInt fields and read with ReadInt,
 * plus string fields for sprite, props, description, LvEff and BuffType. ReadRow fills only the
 * columns the reader reports for the current row, so an absent integer column leaves its field at
 * (EInt)0 and an absent string column leaves it null. The getters expose the EInt fields as int.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// TDSuitInfo row data
    /// </summary>
    public class TDSuitInfo
    {
        private EInt m_Id = (EInt)0;
        private string m_SpriteName;
        private EInt m_SoldPrice = (EInt)0;
        private string m_Props;
        private EInt m_Quality = (EInt)0;
        private string m_Desc;
        private string m_LvEff;
        private string m_BuffType;
        public TDSuitInfo() { }
        public void Reset()
        {
        }
        /// <summary>
        /// Converts the stored EInt to int on every read; TDSuitInfoTable uses this value as its
        /// dictionary key.
        /// </summary>
        public int id
        {
            get { return m_Id;}
        }
        public string spriteName
        {
            get { return m_SpriteName;}
        }
        public int soldPrice
        {
            get { return m_SoldPrice;}
        }
        public string props
        {
            get { return m_Props;}
        }
        public int quality
        {
            get { return m_Quality;}
        }
        public string desc
        {
            get { return m_Desc;}
        }
        public string lvEff
        {
            get { return m_LvEff;}
        }
        public string buffType
        {
            get { return m_BuffType;}
        }
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int fieldIndexOnLine = 0;
            while ((fieldIndexOnLine = dataR.MoreFieldOnRow()) != -1)
            {
                // The case numbers match the values GetFieldHeadIndex assigns, so changing one
                // without the other sends a column to the wrong field.
                switch (filedIndex[fieldIndexOnLine])
                {
                    case 0:
                        // Id is read as int and cast to EInt, the same way as SoldPrice and
                        // Quality below.
                        m_Id = (EInt)dataR.ReadInt();
                        break;
                    case 1:
                        m_SpriteName = dataR.ReadString();
                        break;
                    case 2:
                        m_SoldPrice = (EInt)dataR.ReadInt();
                        break;
                    case 3:
                        m_Props = dataR.ReadString();
                        break;
                    case 4:
                        m_Quality = (EInt)dataR.ReadInt();
                        break;
                    case 5:
                        m_Desc = dataR.ReadString();
                        break;
                    case 6:
                        m_LvEff = dataR.ReadString();
                        break;
                    case 7:
                        m_BuffType = dataR.ReadString();
                        break;
                    default:
                        break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            // Each header name maps to one case in ReadRow; the capacity 8 matches the eight
            // entries added below.
            Dictionary<string, int> result = new Dictionary<string, int>(8);
                        result.Add("Id", 0);
                        result.Add("SpriteName", 1);
                        result.Add("SoldPrice", 2);
                        result.Add("Props", 3);
                        result.Add("Quality", 4);
                        result.Add("Desc", 5);
                        result.Add("LvEff", 6);
                        result.Add("BuffType", 7);
            return result;
        }
    }
}
