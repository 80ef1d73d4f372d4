// The start: Unity's part of running the game (README, "Commands").
using System;

namespace SydaTia.Player
{
	/// <summary>
	/// Boots the game, then reads the player's commands from standard input, one a line, and prints
	/// what they show; the game's log goes to the same output.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			Session session = new Session();
			session.Boot();
			string line;
			bool any = false;
			while (!session.IsQuit && (line = Console.ReadLine()) != null)
			{
				any = true;
				string shown = session.Execute(line);
				if (shown != null)
				{
					Console.WriteLine(shown);
				}
			}
			if (!any)
			{
				UnityEngine.Host.Run(3f);
			}
			session.Quit();
			return 0;
		}
	}
}
