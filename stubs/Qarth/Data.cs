// Stands in for Qarth's save data: DataClassHandler (JSON via LitJson under Application.persistentDataPath),
// IDataClass, DataDirtyHandler, DataDirtyRecorder, SerializeHelper and FilePath.
using System;
using System.IO;
using LitJson;
using UnityEngine;

namespace Qarth
{
	/// <summary>Shared "something changed" flag of a save.</summary>
	public class DataDirtyRecorder
	{
		internal bool isDirty;
	}

	/// <summary>A part of the save that marks the shared recorder dirty when it changes.</summary>
	public class DataDirtyHandler
	{
		private DataDirtyRecorder m_Recorder;

		public void SetDirtyRecorder(DataDirtyRecorder recorder)
		{
			m_Recorder = recorder;
		}

		public void SetDataDirty()
		{
			if (m_Recorder != null)
			{
				m_Recorder.isDirty = true;
			}
		}

		public void ResetDataDirty()
		{
			if (m_Recorder != null)
			{
				m_Recorder.isDirty = false;
			}
		}

		internal bool IsDataDirty()
		{
			return m_Recorder != null && m_Recorder.isDirty;
		}
	}

	/// <summary>Root of a save: InitWithEmptyData for a new player, OnDataLoadFinish after every load.</summary>
	public class IDataClass : DataDirtyHandler
	{
		public virtual void InitWithEmptyData()
		{
		}

		public virtual void OnDataLoadFinish()
		{
		}
	}

	/// <summary>Loads and saves one save class as JSON in Application.persistentDataPath/&lt;T&gt;.json.</summary>
	public class DataClassHandler<T> where T : IDataClass, new()
	{
		protected static T m_Data;
		private static bool m_AutoSave;

		public static T data
		{
			get { return m_Data; }
		}

		private static string SavePath
		{
			get { return Path.Combine(Application.persistentDataPath, typeof(T).Name + ".json"); }
		}

		/// <summary>Reads the save, or starts a new one when there is none; then OnDataLoadFinish.</summary>
		public static void Load()
		{
			m_Data = null;
			if (File.Exists(SavePath))
			{
				try
				{
					m_Data = JsonMapper.ToObject<T>(File.ReadAllText(SavePath));
				}
				catch (Exception e)
				{
					Log.e("DataClassHandler: cannot read {0}: {1}", SavePath, e.Message);
				}
			}
			if (m_Data == null)
			{
				m_Data = new T();
				m_Data.InitWithEmptyData();
			}
			m_Data.OnDataLoadFinish();
			QarthReset.Add(() => m_Data = null);
		}

		public static void Save()
		{
			if (m_Data == null)
			{
				return;
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(SavePath, JsonMapper.ToJson(m_Data));
			m_Data.ResetDataDirty();
		}

		/// <summary>From now on the save is written at the end of each frame in which it changed.</summary>
		public void EnableAutoSave()
		{
			if (m_AutoSave)
			{
				return;
			}
			m_AutoSave = true;
			Host.Updating += AutoSave;
			QarthReset.Add(() =>
			{
				Host.Updating -= AutoSave;
				m_AutoSave = false;
			});
		}

		private static void AutoSave()
		{
			if (m_Data != null && m_Data.IsDataDirty())
			{
				Save();
			}
		}
	}

	/// <summary>Writes and reads objects as JSON files.</summary>
	public static class SerializeHelper
	{
		public static void SerializeJson(string path, object obj, bool encrypt)
		{
			File.WriteAllText(path, JsonMapper.ToJson(obj));
		}

		public static T DeserializeJson<T>(Stream stream, bool encrypt)
		{
			using (StreamReader reader = new StreamReader(stream))
			{
				return JsonMapper.ToObject<T>(reader.ReadToEnd());
			}
		}

		/// <summary>Reads a file below FilePath.streamingAssetsPath; default(T) when it is missing.</summary>
		public static T DeserializeJsonRelativePath<T>(string relativePath, bool encrypt)
		{
			string path = FilePath.streamingAssetsPath + relativePath;
			return File.Exists(path) ? JsonMapper.ToObject<T>(File.ReadAllText(path)) : default(T);
		}
	}

	/// <summary>Qarth's folder paths.</summary>
	public static class FilePath
	{
		public static string streamingAssetsPath
		{
			get { return Application.streamingAssetsPath + "/"; }
		}
	}
}
