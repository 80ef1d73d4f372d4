// Stand-in for QuickEngine.Extensions' dictionary helper TryAddKey.
using System.Collections.Generic;

namespace QuickEngine.Extensions
{
	/// <summary>Dictionary helpers.</summary>
	public static class DictionaryExtensions
	{
		/// <summary>Adds the pair unless the key is already there.</summary>
		public static void TryAddKey<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, TValue value)
		{
			if (!dict.ContainsKey(key))
			{
				dict.Add(key, value);
			}
		}
	}
}
