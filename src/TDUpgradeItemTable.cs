/*
 * Keeps upgrade-item rows in static storage indexed by integer Id, registered under the name
 * upgradeItem through the metadata object. Parse rebuilds the dictionary and the ordered list from
 * scratch; GetData, count and dataList read them afterwards.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// TDUpgradeItem table
    /// </summary>
    public static class TDUpgradeItemTable
    {
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "upgradeItem");

        private static Dictionary<int, TDUpgradeItem> m_DataCache = new Dictionary<int, TDUpgradeItem>();

        private static List<TDUpgradeItem> m_DataList = new List<TDUpgradeItem>();

        private static void CompleteRowAdd(TDUpgradeItem tdData)
        {
            
        }

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        public static void Parse(byte[] fileData)
        {
            // Clearing first makes Reload a full replacement: rows missing from the new data
            // disappear.
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader dataR = new DataStreamReader(fileData);
            int rows = dataR.GetRowCount();
            int[] filedIndex = dataR.GetFieldIndex(TDUpgradeItem.GetFieldHeadIndex());
            // rows comes from GetRowCount; each pass creates a new TDUpgradeItem and calls ReadRow
            // on the same reader, which reads fields until MoreFieldOnRow returns -1.
            for (int i = 0; i < rows; ++i)
            {
                TDUpgradeItem tdBase = new TDUpgradeItem();
                tdBase.ReadRow(dataR, filedIndex);
                OnAddRow(tdBase);
                tdBase.Reset();
                CompleteRowAdd(tdBase);
            }

            Log.i(string.Format("Parse Success TDUpgradeItem"));
        }

        private static void OnAddRow(TDUpgradeItem memberInstance)
        {
            int key = memberInstance.id;
            // A duplicate Id keeps the first row and logs an error; the skipped row still passes
            // through Reset and CompleteRowAdd in Parse.
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invaild,  TDUpgradeItemTable Id already exists {0}", key));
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

        public static List<TDUpgradeItem> dataList
        {
            get { return m_DataList; }
        }

        public static TDUpgradeItem GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                // A hit returns the shared instance stored by OnAddRow; a miss logs a warning and
                // returns null.
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDUpgradeItem", key));
            return null;
        }
    }
}
