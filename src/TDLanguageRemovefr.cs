/*
 * Represents one row with string Id and Key fields, which stay null until ReadRow reads a matching
 * column; GetFieldHeadIndex supplies the header names the reader turns into the column map that
 * ReadRow uses.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// TDLanguageRemovefr row data
    /// </summary>
    public class TDLanguageRemovefr
    {
        private string m_Id;
        private string m_Key;
        public TDLanguageRemovefr() { }
        public void Reset()
        {
        }
        public string id
        {
            get { return m_Id;}
        }
        public string key
        {
            get { return m_Key;}
        }
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int fieldIndexOnLine = 0;
            while ((fieldIndexOnLine = dataR.MoreFieldOnRow()) != -1)
            {
                // Field numbers 0 and 1 match the values in GetFieldHeadIndex; any other number
                // falls to default and no read call is made for it.
                switch (filedIndex[fieldIndexOnLine])
                {
                    case 0:
                        m_Id = dataR.ReadString();
                        break;
                    case 1:
                        m_Key = dataR.ReadString();
                        break;
                    default:
                        break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> result = new Dictionary<string, int>(2);
                        result.Add("Id", 0);
                        result.Add("Key", 1);
            return result;
        }
    }
}
