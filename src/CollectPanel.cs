using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	/// <summary>
	/// Shown when a level ends (args[0]: boss mode). Shows the level reward; the button adds it as
	/// crystals, twice while double crystal is on and raised by the extra-crystal buff, closes and
	/// loads the saved level.
	/// </summary>
	public class CollectPanel : AbstractAnimPanel
	{
		[SerializeField]
		Text m_TxtReward;
		[SerializeField]
		Button m_BtnCollect;

		protected override void OnUIInit()
		{
			base.OnUIInit();
			m_BtnCollect.onClick.AddListener(ClickCollect);
		}

		protected override void OnPanelOpen(params object[] args)
		{
			base.OnPanelOpen(args);
			OpenDependPanel(EngineUI.MaskPanel);
			m_TxtReward.text = LevelMgr.S.LevelReward.ToString();
		}

		void ClickCollect()
		{
			PlayerInfoMgr.AddCrystal(Mathf.CeilToInt(LevelMgr.S.LevelReward * (FlyGiftMgr.S.IsDoubleCystal ? 2 : 1) * DataClassHandler<GameData>.data.BuffExtraCrystal()));
			CloseSelfPanel();
			LevelMgr.S.LoadLevel(DataClassHandler<GameData>.data.levelId);
		}
	}
}
