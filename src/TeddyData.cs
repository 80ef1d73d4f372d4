/*
 * Keeps one TeddyItem per table slot, both in the saved list and in a private dictionary keyed by
 * slot that InitData rebuilds from the list after loading. A new save gets a fresh item per slot
 * from the teddy table, and ReloadTeddy swaps a slot's item for a fresh one in both collections.
 */
using System.Collections.Generic;
using QuickEngine.Extensions;
using Qarth;

namespace SydaTia.Game
{
	public class TeddyData : DataDirtyHandler
	{
		public List<TeddyItem> lstTeddyItem;

		private Dictionary<int, TeddyItem> m_DicSlotsTeddy = new Dictionary<int, TeddyItem>();

		public void InitWithEmptyData()
		{
			lstTeddyItem = new List<TeddyItem>();
			for (int i = 0; i < TDTeddyTable.GetSlotCount(); i++)
			{
				TeddyItem item = GetNewTeddyItemBySlopId(i);
				lstTeddyItem.Add(item);
				m_DicSlotsTeddy.TryAddKey(i, item);
			}
			SetDataDirty();
		}

		TeddyItem GetNewTeddyItemBySlopId(int slotId)
		{
			TDTeddy tdTeddy = TDTeddyTable.GetTdTeddyBySlotId(slotId);
			return new TeddyItem()
			{
				id = tdTeddy.id,
				slotId = tdTeddy.slot,
				hp = tdTeddy.hp,
			};
		}

		/// <summary>
		/// Builds an item from the new-teddy table; slotId stays 0 and the item is added to neither
		/// collection.
		/// </summary>
		public TeddyItem GetNewTeddyById(int id)
		{
			TDNewTeddy tdTeddy = TDNewTeddyTable.GetData(id);
			return new TeddyItem()
			{
				id = tdTeddy.id,
				hp = tdTeddy.hp,
			};
		}

		public void InitData()
		{
			if (lstTeddyItem == null)
			{
				InitWithEmptyData();
				return;
			}
			for (int i = 0; i < lstTeddyItem.Count; i++)
			{
				m_DicSlotsTeddy.TryAddKey(lstTeddyItem[i].slotId, lstTeddyItem[i]);
			}
		}

		public TeddyItem ReloadTeddy(TeddyItem item)
		{
			// The old item leaves both collections before the new one is added, keeping the list
			// and the dictionary in step.
			lstTeddyItem.Remove(item);
			m_DicSlotsTeddy.Remove(item.slotId);
			TeddyItem newItem = GetNewTeddyItemBySlopId(item.slotId);
			lstTeddyItem.Add(newItem);
			m_DicSlotsTeddy.TryAddKey(newItem.slotId, newItem);
			SetDataDirty();
			return newItem;
		}
	}
}
