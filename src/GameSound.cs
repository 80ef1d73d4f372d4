/*
 * Names the sound clips passed to AudioMgr.PlaySound, such as LevelUpExp in GameData.UpgradeLevel.
 * The fields are static and writable rather than const, and a field's name need not match its
 * string: Change holds "Charge".
 */
using UnityEngine;

namespace SydaTia.Game
{
	public class GameSound
	{
		public static string BallDrop = "BallDrop";
		public static string BronzeDrop = "BronzeDrop";
		public static string CopperDrop = "CopperDrop";
		public static string SilverDrop = "SilverDrop";
		public static string CoinDrop = "CoinDrop";
		public static string GoldDrop = "GoldDrop";
		public static string Click = "Click";
		public static string ClockWork = "ClockWork";
		public static string CrystalUse = "CrystalUse";
		public static string Hit = "Hit";
		public static string LevelUp = "Levelup";
		public static string GetProp = "GetProp";
		public static string Shake = "Shake";
		public static string Shot = "Shot";
		public static string BGM1 = "BGM";
		public static string BGM2 = "DuckBMG";
		public static string Explore = "Explore";
		public static string Change = "Charge";
		public static string Sold = "Sold";
		public static string BossBgm = "BossBGM";
		public static string LevelUpExp = "Petlevelup";
	}
}
