// Plain host stand-ins for Qarth's device services: AudioMgr, DataAnalysisMgr, FloatMessage, AdsMgr and AdDisplayer.
// There is no sound, analytics, toast or ad network here: each logs what it would do.
using System;

namespace Qarth
{
	/// <summary>Logs the sounds it would play; returns an id per sound.</summary>
	public class AudioMgr : TMonoSingleton<AudioMgr>
	{
		private int m_NextId;

		public int PlaySound(string soundName)
		{
			Log.i("[Audio] sound " + soundName);
			return ++m_NextId;
		}

		public int PlayBg(string soundName)
		{
			Log.i("[Audio] music " + soundName);
			return ++m_NextId;
		}

		public void SetVolume(int id, float volume)
		{
		}
	}

	/// <summary>Logs the analytics events.</summary>
	public class DataAnalysisMgr : TMonoSingleton<DataAnalysisMgr>
	{
		public void CustomEvent(string eventId, string label = null)
		{
			Log.i("[Analytics] {0} {1}", eventId, label);
		}

		public void CustomEventDailySingle(string eventId)
		{
			Log.i("[Analytics] daily {0}", eventId);
		}

		public void CustomEventLifeCircleSingle(string eventId, string label)
		{
			Log.i("[Analytics] once {0} {1}", eventId, label);
		}
	}

	/// <summary>Logs the floating message it would show.</summary>
	public class FloatMessage : TSingleton<FloatMessage>
	{
		public void ShowMsg(string msg)
		{
			Log.i("[FloatMessage] " + msg);
		}
	}

	/// <summary>Ads state: no-ads mode is off, as for a player who bought nothing; a (test) ad is always ready.</summary>
	public class AdsMgr : TSingleton<AdsMgr>
	{
		public bool isAdReady
		{
			get { return true; }
		}

		public bool isNoAdsMode
		{
			get { return false; }
		}
	}

	/// <summary>Shows an ad (built step by step): it logs, and the result callback reports shown and rewarded on the next frame.</summary>
	public class AdDisplayer
	{
		private Action<bool, bool, string> m_OnResult;
		private string m_PlacementID;

		public static AdDisplayer Builder()
		{
			return new AdDisplayer();
		}

		public AdDisplayer SetOnAdShowResultCallback(Action<bool, bool, string> onResult)
		{
			m_OnResult = onResult;
			return this;
		}

		public AdDisplayer SetForceShow(bool force)
		{
			return this;
		}

		public AdDisplayer SetPlacementID(string placementID)
		{
			m_PlacementID = placementID;
			return this;
		}

		public void Show(string tag)
		{
			Log.i("[Ads] {0} ad shown for {1}", m_PlacementID, tag);
			Action<bool, bool, string> onResult = m_OnResult;
			string placement = m_PlacementID;
			if (onResult != null)
			{
				Timer.S.Post2Really(count => onResult(true, true, placement), 0f);
			}
		}
	}
}
