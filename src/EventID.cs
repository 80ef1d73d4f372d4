namespace SydaTia.Game
{
	/// <summary>
	/// The game's event keys for Qarth's EventSystem. They count from 0, below Qarth's
	/// EngineEventID (100000 up).
	/// </summary>
	public enum EventID
	{
		AddWord,
		ChangeBossMode,
		ForceCancleTime,
		GetGift,
		MoneyNotEnough,
		OnCapCoinsNumChange,
		OnCashAdd,
		OnCashsAdd,
		OnCoinsNumChanged,
		OnCompleteTask,
		OnCystalAdd,
		OnPassLevel,
		OnPowerModeChange,
		OnRate,
		OnTaskAdd,
		OnTokensAdd,
		OnTopLottery,
		OnUpdateFinalTask,
		ShowGuideLine,
		UnLockPicBtn,
		UpdateBullect,
		UpdateDoubleTime,
		UpdateGiftCount,
		UpdateItemState,
		UpdateLevelExp,
		UpdateRank,
		UpdateRecoverTimer,
		UpdateTask,
		UpgradeGuide,
		UploadBullect,
		WheelChanceChanged,
	}
}
