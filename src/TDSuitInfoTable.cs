/*
 * Stores suit rows keyed by integer Id and offers lookups built on them. Parse fills the
 * dictionary and the file-ordered list; Prop2IntList and Buff2IntList fetch a row through GetData
 * and pass one of its string fields to Helper.String2ListInt with the separator "|", and
 * GetSuidIdByBuffType scans dataList for the first row whose buffType matches. All lookups see
 * only what the latest Parse loaded.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// TDSuitInfo table
    /// </summary>
    public static class TDSuitInfoTable
    {
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "suitInfo");

        private static Dictionary<int, TDSuitInfo> m_DataCache = new Dictionary<int, TDSuitInfo>();

        private static List<TDSuitInfo> m_DataList = new List<TDSuitInfo>();

        private static void CompleteRowAdd(TDSuitInfo tdData)
        {
            
        }

        /// <summary>
        /// Returns defaultLst, which is null unless given, when no row has this key; GetData has
        /// already logged a warning in that case.
        /// </summary>
        public static List<int> Prop2IntList(int key, List<int> defaultLst = null)
        {
            var data = GetData(key);

            if (data != null)
            {
                return Helper.String2ListInt(data.props, "|");
            }
            else
            {
                return defaultLst;
            }
        }

        public static List<int> Buff2IntList(int key, List<int> defaultLst = null)
        {
            var data = GetData(key);

            if (data != null)
            {
                // This reads the lvEff column of the row, not buffType.
                return Helper.String2ListInt(data.lvEff, "|");
            }
            else
            {
                return defaultLst;
            }
        }

        public static int GetSuidIdByBuffType(BuffType type)
        {
            // Linear scan in file order; the first matching row wins, and 0 is returned when none
            // matches, including when the table is empty.
            for (int i = 0; i < dataList.Count; i++)
            {
                // GetStringEnum is called on each row's buffType string in every pass through the
                // loop.
                if (type == dataList[i].buffType.GetStringEnum<BuffType>())
                {
                    return dataList[i].id;
                }
            }
            return 0;
        }

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader dataR = new DataStreamReader(fileData);
            int rows = dataR.GetRowCount();
            int[] filedIndex = dataR.GetFieldIndex(TDSuitInfo.GetFieldHeadIndex());
            for (int i = 0; i < rows; ++i)
            {
                TDSuitInfo tdBase = new TDSuitInfo();
                tdBase.ReadRow(dataR, filedIndex);
                OnAddRow(tdBase);
                tdBase.Reset();
                CompleteRowAdd(tdBase);
            }

            Log.i(string.Format("Parse Success TDSuitInfo"));
        }

        private static void OnAddRow(TDSuitInfo memberInstance)
        {
            int key = memberInstance.id;
            // An Id of 0, the value a row keeps when it has no Id column, is handled like any
            // other key, and duplicates after the first are logged and skipped.
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invaild,  TDSuitInfoTable Id already exists {0}", key));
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

        public static List<TDSuitInfo> dataList
        {
            get { return m_DataList; }
        }

        public static TDSuitInfo GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDSuitInfo", key));
            return null;
        }
    }
}
