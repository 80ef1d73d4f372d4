// Stands in for Qarth's table loading: TDTableMetaData, DTableOnParse, DataStreamReader (plain tab-separated text,
// header row of column names), TableConfig.LoadTables, TDConstTable and TDLanguageTable (const.txt, language.txt).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace Qarth
{
	/// <summary>Parses the bytes of one table file.</summary>
	public delegate void DTableOnParse(byte[] fileData);

	/// <summary>A table: its parse method and its file name (Resources/config/&lt;fileName&gt;.txt).</summary>
	public class TDTableMetaData
	{
		private DTableOnParse m_OnParse;
		private string m_FileName;

		public TDTableMetaData(DTableOnParse onParse, string fileName)
		{
			m_OnParse = onParse;
			m_FileName = fileName;
		}

		public string fileName
		{
			get { return m_FileName; }
		}

		public DTableOnParse onParse
		{
			get { return m_OnParse; }
		}
	}

	/// <summary>Loads tables from Resources/config.</summary>
	public static class TableConfig
	{
		/// <summary>Reads each table's file and hands it to the table's parse method.</summary>
		public static void LoadTables(params TDTableMetaData[] tables)
		{
			foreach (TDTableMetaData table in tables)
			{
				TextAsset asset = Resources.Load<TextAsset>("config/" + table.fileName);
				if (asset == null)
				{
					Log.e("TableConfig: no table file config/{0}.txt", table.fileName);
					continue;
				}
				table.onParse(asset.bytes);
			}
		}

		/// <summary>Reads an Id/Value table into a dictionary.</summary>
		internal static Dictionary<string, string> ReadIdValue(string fileName)
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			LoadTables(new TDTableMetaData(data =>
			{
				DataStreamReader reader = new DataStreamReader(data);
				int[] index = reader.GetFieldIndex(new Dictionary<string, int> { { "Id", 0 }, { "Value", 1 } });
				for (int r = 0; r < reader.GetRowCount(); r++)
				{
					string id = null;
					string value = string.Empty;
					int i;
					while ((i = reader.MoreFieldOnRow()) != -1)
					{
						if (index[i] == 0)
						{
							id = reader.ReadString();
						}
						else if (index[i] == 1)
						{
							value = reader.ReadString();
						}
					}
					if (!string.IsNullOrEmpty(id))
					{
						values[id] = value;
					}
				}
			}, fileName));
			return values;
		}
	}

	/// <summary>Reads a table file: the header row names the columns; then one row a line, cells split by tabs.</summary>
	public class DataStreamReader
	{
		private string[] m_Header;
		private List<string[]> m_Rows = new List<string[]>();
		private int m_Row;
		private int m_NextColumn;
		private int m_Column = -1;

		public DataStreamReader(byte[] fileData)
		{
			string text = Encoding.UTF8.GetString(fileData ?? new byte[0]).TrimStart('\uFEFF');
			foreach (string line in text.Split('\n'))
			{
				string row = line.TrimEnd('\r');
				if (row.Trim().Length == 0)
				{
					continue;
				}
				if (m_Header == null)
				{
					m_Header = row.Split('\t');
				}
				else
				{
					m_Rows.Add(row.Split('\t'));
				}
			}
			m_Header = m_Header ?? new string[0];
		}

		public int GetRowCount()
		{
			return m_Rows.Count;
		}

		/// <summary>For each file column, the field number the table gives its name, or -1.</summary>
		public int[] GetFieldIndex(Dictionary<string, int> fieldIndex)
		{
			int[] result = new int[m_Header.Length];
			for (int i = 0; i < m_Header.Length; i++)
			{
				int field;
				result[i] = fieldIndex.TryGetValue(m_Header[i].Trim(), out field) ? field : -1;
			}
			return result;
		}

		/// <summary>The next column of the current row, or -1 at the row's end (the reader then moves to the next row).</summary>
		public int MoreFieldOnRow()
		{
			if (m_NextColumn < m_Header.Length)
			{
				m_Column = m_NextColumn++;
				return m_Column;
			}
			m_Row++;
			m_NextColumn = 0;
			m_Column = -1;
			return -1;
		}

		public string ReadString()
		{
			if (m_Row < m_Rows.Count && m_Column >= 0 && m_Column < m_Rows[m_Row].Length)
			{
				return m_Rows[m_Row][m_Column];
			}
			return string.Empty;
		}

		public int ReadInt()
		{
			int value;
			return int.TryParse(ReadString().Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : (int)ReadFloat();
		}

		public float ReadFloat()
		{
			float value;
			return float.TryParse(ReadString().Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0f;
		}

		public bool ReadBool()
		{
			string value = ReadString().Trim();
			return value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase);
		}
	}

	/// <summary>Qarth's constants, from Resources/config/const.txt (columns Id, Value); read on first use.</summary>
	public static class TDConstTable
	{
		private static Dictionary<string, string> m_Values;

		public static string QueryString<T>(T key, string defaultValue = null)
		{
			string value;
			m_Values = m_Values ?? TableConfig.ReadIdValue("const");
			return m_Values.TryGetValue(key.ToString(), out value) ? value : (defaultValue ?? string.Empty);
		}
	}

	/// <summary>Qarth's texts, from Resources/config/language.txt (columns Id, Value); read on first use.</summary>
	public static class TDLanguageTable
	{
		private static Dictionary<string, string> m_Values;

		/// <summary>The text of that id; the id itself when there is none.</summary>
		public static string Get(string key)
		{
			string value;
			m_Values = m_Values ?? TableConfig.ReadIdValue("language");
			if (key != null && m_Values.TryGetValue(key, out value))
			{
				return value;
			}
			Log.w("TDLanguageTable: no text for " + key);
			return key;
		}
	}
}
