// Stands in for Qarth's helpers: Log, RandomHelper, Helper (string conversions), DateFormatHelper, MeasureUnitHelper
// and its extension methods on GameObject and ScrollRect.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace Qarth
{
	/// <summary>Writes the log to the console with a level prefix; extra arguments are formatted in.</summary>
	public static class Log
	{
		public static void i(object msg, params object[] args)
		{
			Write("I", msg, args);
		}

		public static void w(object msg, params object[] args)
		{
			Write("W", msg, args);
		}

		public static void e(object msg, params object[] args)
		{
			Write("E", msg, args);
		}

		private static void Write(string level, object msg, object[] args)
		{
			string text = msg == null ? "null" : msg.ToString();
			Console.WriteLine("[" + level + "] " + (args != null && args.Length > 0 ? string.Format(text, args) : text));
		}
	}

	/// <summary>Random numbers from Unity's Random.</summary>
	public static class RandomHelper
	{
		public static int Range(int min, int max)
		{
			return UnityEngine.Random.Range(min, max);
		}

		public static float Range(float min, float max)
		{
			return UnityEngine.Random.Range(min, max);
		}
	}

	/// <summary>String conversions (also as extension methods on string).</summary>
	public static class Helper
	{
		public static List<int> String2ListInt(this string value, string separator)
		{
			List<int> result = new List<int>();
			if (!string.IsNullOrEmpty(value))
			{
				foreach (string part in value.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries))
				{
					result.Add(int.Parse(part.Trim(), CultureInfo.InvariantCulture));
				}
			}
			return result;
		}

		public static Vector3 String2Vector3(string value, char separator = ',')
		{
			string[] parts = (value ?? string.Empty).Split(separator);
			float[] xyz = new float[3];
			for (int i = 0; i < 3 && i < parts.Length; i++)
			{
				xyz[i] = parts[i].String2Float();
			}
			return new Vector3(xyz[0], xyz[1], xyz[2]);
		}

		/// <summary>"RRGGBB" or "RRGGBBAA", with or without '#'.</summary>
		public static Color String2ColorHex(string value)
		{
			string hex = (value ?? string.Empty).TrimStart('#');
			float[] rgba = { 1f, 1f, 1f, 1f };
			for (int i = 0; i < 4 && i * 2 + 2 <= hex.Length; i++)
			{
				rgba[i] = int.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber) / 255f;
			}
			return new Color(rgba[0], rgba[1], rgba[2], rgba[3]);
		}

		public static float String2Float(this string value)
		{
			float result;
			return float.TryParse((value ?? string.Empty).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0f;
		}

		public static bool String2Bool(this string value)
		{
			string text = (value ?? string.Empty).Trim();
			return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
		}

		public static T GetStringEnum<T>(this string value) where T : struct
		{
			return (T)Enum.Parse(typeof(T), value.Trim(), true);
		}
	}

	/// <summary>Formats a number of seconds with its two largest units, e.g. "1h05m", "2m30s", "45s".</summary>
	public static class DateFormatHelper
	{
		public static string FormatMaxUnitTimeOutTwo(this long seconds)
		{
			TimeSpan span = TimeSpan.FromSeconds(Math.Max(0, seconds));
			if (span.Days > 0)
			{
				return string.Format("{0}d{1:D2}h", span.Days, span.Hours);
			}
			if (span.Hours > 0)
			{
				return string.Format("{0}h{1:D2}m", span.Hours, span.Minutes);
			}
			return span.Minutes > 0 ? string.Format("{0}m{1:D2}s", span.Minutes, span.Seconds) : string.Format("{0}s", span.Seconds);
		}
	}

	/// <summary>Counters of four units; the total is their sum.</summary>
	public static class MeasureUnitHelper
	{
		private static long[] m_Counts = new long[4];

		public static void AddCount(int unit0, int unit1, int unit2, int unit3)
		{
			m_Counts[0] += unit0;
			m_Counts[1] += unit1;
			m_Counts[2] += unit2;
			m_Counts[3] += unit3;
		}

		public static long GetTotalCount()
		{
			return m_Counts[0] + m_Counts[1] + m_Counts[2] + m_Counts[3];
		}
	}

	/// <summary>Qarth's extension methods on Unity types.</summary>
	public static class QarthExtensions
	{
		public static T AddMissingComponent<T>(this GameObject obj) where T : Component
		{
			T component = obj.GetComponent<T>();
			return component != null ? component : obj.AddComponent<T>();
		}

		/// <summary>Sets the layer of the object and of all its children.</summary>
		public static void SetAllLayer(this GameObject obj, int layer)
		{
			obj.layer = layer;
			for (int i = 0; i < obj.transform.childCount; i++)
			{
				obj.transform.GetChild(i).gameObject.SetAllLayer(layer);
			}
		}

		/// <summary>Scrolls to the vertical position at once (no animation without a screen).</summary>
		public static void DoScrollVertical(this ScrollRect scroll, float value, float duration)
		{
			scroll.verticalNormalizedPosition = value;
		}
	}
}
