// Stand-in for Unity's Application: the folders and network state of this plain host.
using System;
using System.IO;

namespace UnityEngine
{
	public enum NetworkReachability
	{
		NotReachable
	}

	/// <summary>Folders (save data in GAME_DATA_DIR, else userdata/ in the working folder); no network.</summary>
	public static class Application
	{
		/// <summary>Created on first use.</summary>
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				dir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "userdata" : dir);
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		/// <summary>The program's folder.</summary>
		public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');

		public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");

		public static NetworkReachability internetReachability => NetworkReachability.NotReachable;
	}
}
