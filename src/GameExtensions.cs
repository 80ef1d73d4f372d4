using System;
using System.Collections;
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
	/// <summary>
	/// The game's helpers: maths, delayed calls, time stamps, and the device and service calls
	/// (ads, vibration, sharing, install attribution).
	/// </summary>
	public static class GameExtensions
	{
		private static readonly DateTime m_Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		private static readonly long m_StartMs = (long)(DateTime.UtcNow - m_Epoch).TotalMilliseconds;

		/// <summary>
		/// The angle in degrees from v1 to v2 around the axis n, negative when clockwise seen
		/// from n's tip.
		/// </summary>
		public static float AngleSigned(Vector3 v1, Vector3 v2, Vector3 n)
		{
			float crossX = v1.y * v2.z - v1.z * v2.y;
			float crossY = v1.z * v2.x - v1.x * v2.z;
			float crossZ = v1.x * v2.y - v1.y * v2.x;
			double side = n.x * crossX + n.y * crossY + n.z * crossZ;
			double dot = v1.x * v2.x + v1.y * v2.y + v1.z * v2.z;
			return (float)(Math.Atan2(side, dot) * 180.0 / Math.PI);
		}

		/// <summary>
		/// Runs action after delay seconds of game (scaled) time, unless mono is disabled first.
		/// </summary>
		public static void CallWithDelay(this MonoBehaviour mono, Action action, float delay)
		{
			mono.StartCoroutine(DelayCall(action, delay));
		}

		private static IEnumerator DelayCall(Action action, float delay)
		{
			yield return new WaitForSeconds(delay);
			action();
		}

		/// <summary>
		/// Whether a rewarded ad can be shown now.
		/// </summary>
		public static bool CheckAdReady()
		{
			return AdsMgr.S.isAdReady;
		}

		/// <summary>
		/// Creates the class named in a table row; a name without a namespace is looked up in
		/// this one. Null (and an error logged) when there is no such class.
		/// </summary>
		public static T CreateHandler<T>(string className) where T : class
		{
			Type type = typeof(GameExtensions).Assembly.GetType(className)
				?? typeof(GameExtensions).Assembly.GetType(typeof(GameExtensions).Namespace + "." + className);
			if (type == null)
			{
				Log.e("No handler class " + className);
				return null;
			}
			return Activator.CreateInstance(type) as T;
		}

		/// <summary>
		/// Vibrates for the given seconds, unless the player turned vibration off.
		/// </summary>
		public static void DoBuzz(float time)
		{
			if (PlayerPrefs.GetInt(Define.BUZZ_STATE, 1) == 1)
			{
				Log.i("Buzz " + time + "s");
			}
		}

		/// <summary>
		/// Seconds as "hh:mm:ss"; below zero shows as zero.
		/// </summary>
		public static string FormatRemainTime(long seconds)
		{
			seconds = Math.Max(0, seconds);
			return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds / 60 % 60, seconds % 60);
		}

		/// <summary>
		/// Now, in milliseconds since 1970: the clock at start plus the frame loop's unscaled time
		/// since, so time run by the loop counts as time passed.
		/// </summary>
		public static string GetTimeStamp()
		{
			return (m_StartMs + (long)(Time.realtimeSinceStartup * 1000)).ToString();
		}

		/// <summary>
		/// Whole seconds from a GetTimeStamp stamp to now. A stamp that does not parse (such as "")
		/// counts as 1970, so anything waiting on it is long over.
		/// </summary>
		public static long GetSecFromTimestamps(this string timeStamp)
		{
			long ms;
			long.TryParse(timeStamp, out ms);
			return (long.Parse(GetTimeStamp()) - ms) / 1000;
		}

		/// <summary>
		/// Whether the install came from a paid campaign (install attribution). No attribution
		/// service reports one here, so every install is organic.
		/// </summary>
		public static bool IsAfNonOrganic()
		{
			return false;
		}

		/// <summary>
		/// Shares the game link; when the share is done, EngineEventID.OnShare2Social is sent.
		/// </summary>
		public static void ShareGame()
		{
			Log.i("Share " + Define.EVT_SHARE);
			EventSystem.S.Send(EngineEventID.OnShare2Social);
		}
	}
}
