// Stand-in for Unity's Time: the host's own clock, a fixed step per frame, so a run repeats.
namespace UnityEngine
{
	/// <summary>Frame clock: scaled time for the game, unscaled time for real-time waits.</summary>
	public static class Time
	{
		static double m_Time, m_Unscaled;

		public static float time => (float)m_Time;

		public static float unscaledTime => (float)m_Unscaled;

		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;

		public static float deltaTime => Host.Frame * timeScale;

		public static float realtimeSinceStartup => unscaledTime;

		internal static void Advance()
		{
			frameCount++;
			m_Time += (double)timeScale / 30;
			m_Unscaled += 1.0 / 30;
		}

		internal static void Reset()
		{
			m_Time = m_Unscaled = 0;
			frameCount = 0;
			timeScale = 1f;
		}
	}
}
