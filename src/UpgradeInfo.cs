/*
 * Saved upgrade entry holding an item id and level; Init rebuilds the table row, handler and
 * price. Init must run before the price is used, because the price comes from the handler.
 * AddItemLevel raises the level by one and, unless the upgrade is free, charges in crystals the
 * price read before the level rises.
 */
using Qarth;
namespace SydaTia.Game
{
	public class UpgradeInfo : IDataClass
	{
		public int m_ItemID;
		public int m_ItemLevel = -1;
		private long m_Price;
		private TDUpgradeItem m_Data;
		private UpgradeHandler m_Handler;

		public UpgradeInfo()
		{
			SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
		}

		public void Init(bool newPlayer)
		{
			SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
			m_Data = TDUpgradeItemTable.GetData(m_ItemID);
			// An id missing from the table leaves the handler null; UpgradeInfoHelper drops such
			// entries.
			if (m_Data == null)
			{
				Log.e("Invalid UpgradeItem:" + m_ItemID);
				return;
			}

			// A new entry starts at -1 and becomes level 0 here.
			if(m_ItemLevel < 0)
			{
				m_ItemLevel = 0;
			}
			m_Handler = GameExtensions.CreateHandler<UpgradeHandler>(m_Data.handler);
			m_Handler.SetInfo(m_Data, this);

			CalculatePrice();
		}

		public UpgradeHandler GetHandler()
		{
			return m_Handler;
		}

		public TDUpgradeItem GetData()
		{
			return m_Data;
		}

		public int GetItemID()
		{
			return m_ItemID;
		}

		public void SetItemID(int id)
		{
			m_ItemID = id;
			SetDataDirty();
		}

		public void AddItemLevel(bool free)
		{
			// The price is read before the increment, so the charge is for the level being left.
			CalculatePrice();
			m_ItemLevel++;

			if(!free)
				PlayerInfoMgr.AddCrystal(-m_Price);

			SetDataDirty();
		}

		public int GetItemLevel()
		{
			return m_ItemLevel;
		}

		public long GetPrice()
		{
			return m_Price;
		}

		private void CalculatePrice()
		{
			m_Price = m_Handler.Price;
		}

	}
}
