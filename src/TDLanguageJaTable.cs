/*
 * Loads the language_ja data into a static table keyed by the string Id. Parse builds a fresh
 * TDLanguageJa per row, and OnAddRow puts each new one into both a dictionary for GetData and a
 * list that keeps file order for dataList; Reload just runs Parse again.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// TDLanguageJa table
    /// </summary>
    public static class TDLanguageJaTable
    {
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "language_ja");

        private static Dictionary<string, TDLanguageJa> m_DataCache = new Dictionary<string, TDLanguageJa>();

        private static List<TDLanguageJa> m_DataList = new List<TDLanguageJa>();

        private static void CompleteRowAdd(TDLanguageJa tdData)
        {
            
        }

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        public static void Parse(byte[] fileData)
        {
            // Both collections are emptied first, so a second Parse replaces the rows rather than
            // adding to them.
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader dataR = new DataStreamReader(fileData);
            int rows = dataR.GetRowCount();
            int[] filedIndex = dataR.GetFieldIndex(TDLanguageJa.GetFieldHeadIndex());
            for (int i = 0; i < rows; ++i)
            {
                TDLanguageJa tdBase = new TDLanguageJa();
                tdBase.ReadRow(dataR, filedIndex);
                OnAddRow(tdBase);
                tdBase.Reset();
                CompleteRowAdd(tdBase);
            }

            Log.i(string.Format("Parse Success TDLanguageJa"));
        }

        private static void OnAddRow(TDLanguageJa memberInstance)
        {
            string key = memberInstance.id;
            // Only the first row with a given Id is kept; later duplicates are logged and left out
            // of both collections, so count and dataList.Count stay equal. A null Id makes
            // ContainsKey throw ArgumentNullException.
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invaild,  TDLanguageJaTable Id already exists {0}", key));
                return;
            }

            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }

        public static void Reload(byte[] fileData)
        {
            Parse(fileData);
        }

        /// <summary>
        /// The count of table row.
        /// </summary>
        public static int count
        {
            get { return m_DataCache.Count; }
        }

        public static List<TDLanguageJa> dataList
        {
            // Returns the live list, not a copy, so changes made through it alter the table until
            // the next Parse.
            get { return m_DataList; }
        }

        public static TDLanguageJa GetData(string key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDLanguageJa", key));
            return null;
        }
    }
}
