using UnityEngine;
using DG.Tweening;
using Qarth;

namespace SydaTia.Game
{
	/// <summary>
	/// The scene's root script: loads the tables, registers the panels, adds the modules and starts
	/// the gameplay.
	/// </summary>
	public class GameplayRoot : MonoBehaviour 
	{
		bool m_IsGame;

		void Start()
		{
			if (m_IsGame)
			{
				return;
			}
			m_IsGame = true;

			// Tables first: CommonResModule reads the const table when it wakes.
			TableConfig.LoadTables(TDBossTable.metaData, TDBuffTypeTable.metaData, TDCapsuleCoinTable.metaData,
				TDFinalTaskTable.metaData, TDFlyGiftTable.metaData, TDLanguageJaTable.metaData,
				TDLanguageRemovefrTable.metaData, TDLevelTable.metaData, TDNewTeddyTable.metaData,
				TDPropInfoTable.metaData, TDRankTable.metaData, TDRollRewardTable.metaData, TDShopItemTable.metaData,
				TDSkillTable.metaData, TDSlotWheelTable.metaData, TDSuitInfoTable.metaData, TDTeddyTable.metaData,
				TDUpgradeItemTable.metaData);
			// The teddy slots are grouped once; the grouping keeps what it has on a later load.
			if (TDTeddyTable.GetSlotCount() == 0)
			{
				TDTeddyTable.GetDicTdTeddyBySlotId();
			}

			foreach (UIID id in System.Enum.GetValues(typeof(UIID)))
			{
				UIMgr.S.RegisterPanel(id, id == UIID.NewLevelUpPanel ? "LevelUpPanel" : id.ToString());
			}
			UIMgr.S.RegisterPanel(EngineUI.MaskPanel, "MyMaskPanel");

			gameObject.AddComponent<CommonResModule>();
			gameObject.AddComponent<InputModule>();
			GameplayMgr.S.InitGameplay();
		}
	}
}
