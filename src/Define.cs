/*
 * Named strings, timings, rewards and tuning tables shared across the game. GameData reads
 * DEFAULT_COIN, RECOVER_TIME, the two upgrade interval arrays and GOLD_PIG_COLD_DOWN_TIME.
 */
using UnityEngine;

namespace SydaTia.Game
{
	public class Define
	{
		public const string START_GAME = "StartGaming";
		public const float CTRL_EXIT_RANG = 57f;
		public const string BUZZ_STATE = "Buzz_State";
		public const string EVT_SHARE = "ShareGameLink";
		public const string LOTTERY_GUIDE = "ps_lottery_guide";
		public const int ITEM_REFRESH_INTERVAL_TIME = 8;
		public const string SINGLR_TABLE = "SingleTable";
		public const string AD_PLACEMENT_REWARD = "MainReward";
		public const string AD_PLACEMENT_INTER = "MainInter";
		public const string TEDDY_TAG = "Teddy";
		public const int GIFTCUT_TIME = 120;
		/// <summary>
		/// Unlike the consts around them, these static fields can be reassigned at runtime, and the
		/// arrays' elements can be changed too.
		/// </summary>
		public static int TEDDY_COUNT = 10;
		public static int PROP_COUNT = 4;
		public static int[] SIGN_REWARD = new int[]
		{
			2000,
			3500,
			4000,
			5000,
			6000,
			8000,
			10000
		};
		public static int[] UPGRADE_COST = new int[]
		{
			1000,
			2000,
			4000
		};
		public const string DRIVE = "Drive";
		public const string WHEEL = "Wheel";
		public const string ADD_COIN = "AddCoin";
		public const string WALL = "Wall";
		public const string COIN = "Coin";
		public const string BOSS = "Boss";
		public const int SKILL_TIME_CD = 3;
		public const int MAX_GIFT_COUNT = 10;
		public const int GIFT_REWARD = 100;
		public const int TASK_REWARD = 300;
		/// <summary>
		/// Seconds between token refills: 14400 s is 4 hours.
		/// </summary>
		public const int RECOVER_TIME = 14400;
		/// <summary>
		/// The token count that refills top up to, and that a fresh profile starts with.
		/// </summary>
		public const int DEFAULT_COIN = 200;
		public const string ADPLACE_OFFER_WALL = "OfferWall";
		public const int GOLD_PIG_REWARD = 100;
		public const int GLASS_HIT_COUNT = 3;
		public const int DOUBLE_TIME = 90;
		public static string[] COIN_ICONNAME = new string[]
		{
			"coin_01",
			"coin_02",
			"coin_03",
			"coin_04"
		};
		public static string[] EFFECT_COLOR = new string[]
		{
			"5EFFB66F",
			"FFB15E6F",
			"FFFFFF6F",
			"FFD8006F",
			"FFD8006F"
		};
		/// <summary>
		/// GameData.upgradeCoinIndex indexes this array; AddCoinInterval clamps it to 0..4, and a
		/// fresh save starts at 2, the value 10.
		/// </summary>
		public static int[] UPGRADE_COIN_INTERVAL = new int[]
		{
			5,
			7,
			10,
			14,
			20
		};
		/// <summary>
		/// Indexed by GameData.upgradePropIndex in the same way: 0..4, starting at 2, the value 6.
		/// </summary>
		public static int[] UPGRADE_PROP_INTERVAL = new int[]
		{
			3,
			4,
			6,
			8,
			12
		};
		/// <summary>
		/// GameData.OnGoldPigCreat copies this into pigRewardTimer and passes it as the delay of
		/// the one-shot timer that sets it back to 0.
		/// </summary>
		public static int GOLD_PIG_COLD_DOWN_TIME = 90;
		public static int GOLD_PIG_PREFIX1 = 120;
		public static int GOLD_PIG_PREFIX2 = 300;
		public static int GOLD_PIG_PREFIX3 = 10;
		public static int GOLD_PIG_REWARD_BASE = 100;
		public static float[] OFFECT_POS = new float[]
		{
			-1f,
			-0.6f,
			0.6f,
			1f
		};
	}
}
