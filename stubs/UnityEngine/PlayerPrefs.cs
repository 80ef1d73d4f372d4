// Stand-in for Unity's PlayerPrefs: int values kept in persistentDataPath/playerprefs.json, written on each change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>Key-value store, read from disk on first use after start or Host.Reset.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> m_Values;

		static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

		static Dictionary<string, int> Values
		{
			get
			{
				if (m_Values == null)
				{
					m_Values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(FilePath)) : new Dictionary<string, int>();
				}
				return m_Values;
			}
		}

		/// <summary>Forgets the values in memory; they are read from disk again on next use.</summary>
		internal static void Drop()
		{
			m_Values = null;
		}

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			Save();
		}

		public static void Save()
		{
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}
	}
}
