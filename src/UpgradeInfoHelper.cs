/*
 * Links one saved list of upgrade entries, for a belong key, to their handlers, indexed by table
 * key. The constructor initializes the saved entries. InitAsTable then adds an entry for each
 * table row in that group that is not yet present. GetHandlerByKey returns the handler for a key,
 * or null if there is none.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	public class UpgradeInfoHelper
	{
		private List<UpgradeInfo> m_UpgradeInfoList;
		private string m_BelongKey;
		private Dictionary<string, UpgradeHandler> m_UpgradeHandlerMap;

		/// <summary>
		/// Adds each saved item's handler under its table key; a repeated key throws. An item whose
		/// id is no longer in the table is dropped from the list.
		/// </summary>
		public UpgradeInfoHelper(string belongKey, List<UpgradeInfo> infoList)
		{
			m_BelongKey = belongKey;
			m_UpgradeInfoList = infoList;
			m_UpgradeHandlerMap = new Dictionary<string, UpgradeHandler>();

			for (int i = 0, count = m_UpgradeInfoList.Count; i < count; i++)
			{
				m_UpgradeInfoList[i].Init(false);
				if (m_UpgradeInfoList[i].GetData() == null)
				{
					// Stepping i back and shrinking count keeps the loop on the element that moved
					// into this slot; e.g. after removing index 2 of 5, the old index 3 is checked
					// next at index 2.
					m_UpgradeInfoList.RemoveAt(i--);
					count--;
					continue;
				}
				m_UpgradeHandlerMap.Add(m_UpgradeInfoList[i].GetData().key, m_UpgradeInfoList[i].GetHandler());
			}
		}

		public bool InitAsTable()
		{
			List<TDUpgradeItem> itemList = TDUpgradeItemTable.dataList;
			bool isAdd = false;
			for (int i = 0, count = itemList.Count; i < count; i++)
			{
				TDUpgradeItem item = itemList[i];
				if (item.belong == m_BelongKey && !m_UpgradeHandlerMap.ContainsKey(item.key))
				{
					AddItem(item);
					isAdd = true;
				}
			}
			// True tells the caller the list grew and now holds new entries.
			return isAdd;
		}

		public UpgradeHandler GetHandlerByKey(string key)
		{
			UpgradeHandler handler;
			if (m_UpgradeHandlerMap.TryGetValue(key, out handler))
			{
				return handler;
			}
			return null;
		}

		protected void AddItem(TDUpgradeItem data)
		{
			UpgradeInfo info = new UpgradeInfo();
			info.SetItemID(data.id);
			// Init(true) sets level 0 and builds the handler before the entry is stored; SetItemID
			// has already marked it dirty.
			info.Init(true);
			m_UpgradeInfoList.Add(info);
			m_UpgradeHandlerMap.Add(data.key, info.GetHandler());
		}
	}
}
