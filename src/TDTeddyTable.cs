using System;
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// TDTeddy table
    /// </summary>
    public static class TDTeddyTable
    {
        /// <summary>
        /// Pairs Parse with the table name teddy.
        /// </summary>
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "teddy");

        private static Dictionary<int, TDTeddy> m_DataCache = new Dictionary<int, TDTeddy>();

        private static List<TDTeddy> m_DataList = new List<TDTeddy>();

        /// <summary>
        /// Rows grouped by slot. Only GetDicTdTeddyBySlotId fills this; Parse and Reload leave it
        /// as it is.
        /// </summary>
        private static Dictionary<int, List<TDTeddy>> m_DicTdTeddyBySlotId = new Dictionary<int, List<TDTeddy>>();

        private static void CompleteRowAdd(TDTeddy tdData)
        {
            
        }
        //获取按slot排的表格数据
          public static void GetDicTdTeddyBySlotId()
          {
              // Keeps file order within each slot. This must have run after Parse before
              // GetTdTeddyBySlotId or GetSlotCount is used; a later run groups the rows anew.
              m_DicTdTeddyBySlotId.Clear();
              for (int i = 0; i < dataList.Count; i++)
              {
                  List<TDTeddy> slotList = new List<TDTeddy>();
                  if (m_DicTdTeddyBySlotId.ContainsKey(dataList[i].slot))
                  {
                      slotList = m_DicTdTeddyBySlotId[dataList[i].slot];
                      slotList.Add(dataList[i]);
                  }
                  else
                  {
                      slotList.Add(dataList[i]);
                      m_DicTdTeddyBySlotId.Add(dataList[i].slot,slotList);
                  }
              }
          }


          /// <summary>
          /// Number of distinct slots grouped so far, which is 0 before grouping.
          /// </summary>
          public static int GetSlotCount()
          {
              return m_DicTdTeddyBySlotId.Count;
          }


          //按概率刷新公仔数据
          private static Dictionary<int, List<int>> m_DicRandomSlot = new Dictionary<int, List<int>>();
          /// <summary>
          /// Weighted pick within one slot. Each row gets the half-open range [start, start +
          /// slotWeight). For example, weights 3, 5 and 2 give [0,3), [3,8) and [8,10) with a total
          /// of 10, so roll = 4 picks the second row. A zero weight gives an empty range that is never
          /// picked. A slotId that has not been grouped makes the indexer throw
          /// KeyNotFoundException.
          /// </summary>
          public static TDTeddy GetTdTeddyBySlotId(int slotId)
          {
              List<TDTeddy> tdTeddies = m_DicTdTeddyBySlotId[slotId];
              int totalWeight = 0;
              // Shared scratch map, rebuilt on every call.
              m_DicRandomSlot.Clear();
              for (int i = 0; i < tdTeddies.Count; i++)
              {
                  List<int> randomQuelityList = new List<int>();
                  if (i == 0)
                  {
                      randomQuelityList.Add(0);
                      randomQuelityList.Add(totalWeight + tdTeddies[i].slotWeight);
                  }
                  else
                  {
                      randomQuelityList.Add(totalWeight);
                      randomQuelityList.Add(totalWeight + tdTeddies[i].slotWeight);
                  }

                  totalWeight = totalWeight + tdTeddies[i].slotWeight;
                  m_DicRandomSlot.Add(tdTeddies[i].id,randomQuelityList);
              }

              int roll = RandomHelper.Range(0, totalWeight);
              // The ranges are disjoint, so key order does not change the result. A roll that falls
              // in no range uses row id 0, and that result is null if no such row exists.
              foreach (int key in m_DicRandomSlot.Keys)
              {
                  if (roll >= m_DicRandomSlot[key][0] && roll < m_DicRandomSlot[key][1])
                  {
                      return GetData(key);
                  }
              }
              return GetData(0);
          }

          /// <summary>
          /// Returns the icon of the first row in file order whose achiveId matches, otherwise the
          /// icon of row id 0. If that row is missing too, GetData returns null and reading icon
          /// throws.
          /// </summary>
          public static string GetTeddyIcon(int achieveId)
          {
              for (int i = 0; i < dataList.Count; i++)
              {
                  if (dataList[i].achiveId == achieveId)
                  {
                      return dataList[i].icon;
                  }
              }
              return GetData(0).icon;
          }
        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        /// <summary>
        /// Clears only the id cache and the list; the slot grouping is untouched.
        /// </summary>
        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader dataR = new DataStreamReader(fileData);
            int rows = dataR.GetRowCount();
            int[] filedIndex = dataR.GetFieldIndex(TDTeddy.GetFieldHeadIndex());
            for (int i = 0; i < rows; ++i)
            {
                TDTeddy tdBase = new TDTeddy();
                tdBase.ReadRow(dataR, filedIndex);
                OnAddRow(tdBase);
                tdBase.Reset();
                CompleteRowAdd(tdBase);
            }

            Log.i(string.Format("Parse Success TDTeddy"));
        }

        /// <summary>
        /// The first row per id is kept and duplicates are logged and dropped, so count stays equal
        /// to dataList.Count.
        /// </summary>
        private static void OnAddRow(TDTeddy memberInstance)
        {
            int key = memberInstance.id;
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invaild,  TDTeddyTable Id already exists {0}", key));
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

        public static List<TDTeddy> dataList
        {
            get { return m_DataList; }
        }

        public static TDTeddy GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDTeddy", key));
            return null;
        }
    }
}
