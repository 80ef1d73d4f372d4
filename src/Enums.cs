namespace SydaTia.Game
{
	/// <summary>
	/// Coin kinds. 0..3 are the capsule-coin ids and index Define.COIN_ICONNAME; Coin is the plain
	/// coin that pays a token.
	/// </summary>
	public enum CoinType
	{
		BronzeCoin = 0,
		CopperCoin = 1,
		SilverCoin = 2,
		GoldCoin = 3,
		Coin = 4,
	}

	/// <summary>
	/// Fly-gift kinds; FlyGiftPanel gets them as numbers 0..2.
	/// </summary>
	public enum GiftType
	{
		Double = 0,
		GoldPig = 1,
		DoubleCystal = 2,
		None = 3,
	}

	/// <summary>
	/// Skills, in the order of GamingPanel's skill buttons and of the saved skill timers.
	/// </summary>
	public enum SkillType
	{
		Obstacle = 0,
		PushCoin = 1,
		CoinDrop = 2,
	}

	/// <summary>
	/// Suit bonus kinds, by the names of the suitInfo table's BuffType column; the first six follow
	/// the order of the level table's BuffAdd list.
	/// </summary>
	public enum BuffType
	{
		ExtraDmg,
		Crit,
		ExtraCoin,
		ExtraCys,
		SkillCd,
		ShopDiscount,
		GiftPackage,
		RateItem,
	}

	/// <summary>
	/// Reward kinds, by the names of the shopItem and slot-wheel tables' Type column (one per
	/// reward handler of BossHandler.cs).
	/// </summary>
	public enum ShopType
	{
		AddCoin,
		AddBronzeCoin,
		AddCopperCoin,
		AddSilverCoin,
		AddGoldCoin,
		AddObsSkill,
		AddPushSkill,
		AddDropSkill,
	}

	/// <summary>
	/// Final task kinds, by the names of the finalTask table's Type column.
	/// </summary>
	public enum FinalTaskType
	{
		DestoryToy,
		GetProp,
		GetCystal,
		WatchAd,
	}

	/// <summary>
	/// Where LevelMgr's current level is: Waiting for tokens, Loaded and playing, or Complete.
	/// </summary>
	public enum LevelState
	{
		None,
		Waiting,
		Loaded,
		Complete,
	}

	/// <summary>
	/// What AnimPanel shows: the level start banner or the completion banner.
	/// </summary>
	public enum AnimPanelState
	{
		Start = 0,
		Complete = 1,
	}

	/// <summary>
	/// Keys of the const table used by the game.
	/// </summary>
	public enum ConstType
	{
		SOUND_MAINBGM,
		SOUND_DEFAULT_BUTTON,
	}

	/// <summary>
	/// The project's own physics layers (Unity's built-in ones are 0..7).
	/// </summary>
	public enum Layers
	{
		Bullet = 8,
		Still = 9,
	}
}
