namespace SydaTia.Game
{
	/// <summary>
	/// The game's panel ids, registered with UIMgr by the start. They count from 0, below Qarth's
	/// EngineUI (100000 up). NewLevelUpPanel is the class LevelUpPanel.
	/// </summary>
	public enum UIID
	{
		AnimPanel,
		CapsulePanel,
		CollectPanel,
		CrystalShopPanel,
		EffectPanel,
		FinalTaskPanel,
		FlyGiftPanel,
		GamingPanel,
		GiftPanel,
		GuideWordsPanel,
		HelpPanel,
		IAPPanel,
		LevelUpgradePanel,
		LogoPanel,
		NetWaitingPanel,
		NewLevelUpPanel,
		PigRewardPanel,
		RatePanel,
		RedeemCashPanel,
		SignNormalPanel,
		SignPanel,
		SuitPanel,
		TaskDoublePanel,
		TopPanel,
		UpgradeCoinPanel,
		UpgradePropPanel,
		WorldUIPanel,
	}
}
