// Stand-in for Unity's Debug: the log goes to standard output.
using System;

namespace UnityEngine
{
	/// <summary>Writes log lines to standard output.</summary>
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}

		public static void LogException(Exception e)
		{
			Console.WriteLine("Exception: " + e);
		}
	}
}
