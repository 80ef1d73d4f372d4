using System;
using System.IO;
using Qarth;
using SydaTia.Game;
using SydaTia.Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SydaTia.Tests
{
	/// <summary>
	/// Boots the game as the start does, on a save folder of the tests' own.
	/// </summary>
	public static class Harness
	{
		public static readonly string DataDir = Path.Combine(Path.GetTempPath(), "coinpusher-tests-" + Environment.ProcessId);

		/// <summary>
		/// A new scene; fresh drops the save first, else the last run's save is loaded.
		/// </summary>
		public static Session Boot(bool fresh = true)
		{
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
			Host.Reset();
			if (fresh && Directory.Exists(DataDir))
			{
				Directory.Delete(DataDir, true);
			}
			Session session = new Session();
			session.Boot();
			return session;
		}

		/// <summary>
		/// Runs a command and fails on an error line.
		/// </summary>
		public static void Do(this Session session, string line)
		{
			string shown = session.Execute(line);
			Assert.True(shown == null, shown);
		}

		public static GameData Data { get { return DataClassHandler<GameData>.data; } }

		public static string Text(string path)
		{
			return Host.Find(path).GetComponent<UnityEngine.UI.Text>().text;
		}
	}
}
