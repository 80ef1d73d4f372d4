/*
 * Sets up and runs the gameplay session. InitGameplay pools prefabs, opens the starting panels and
 * hooks the pause, focus and rate events. After a 0.3-second delay it builds the roll sprites,
 * wheel and current level and starts the music. Saved data is stamped and saved on a repeating
 * timer started through CheckTimeReward, and also when focus is lost. The time spent away is
 * measured on each resume. Touches on UI buttons or toggles play the default click sound.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using Qarth;
using System;
using HedgehogTeam.EasyTouch;

namespace SydaTia.Game
{
	public class GameplayMgr : TMonoSingleton<GameplayMgr>
	{
		ResLoader m_Loader;
		SpritesHandler m_SprHandler;
		public Transform trsRootEffect;
		public Transform trsRootEntity;
		int m_GameplayTimer;
		bool m_Inited;
		bool m_IsPlaying;
		/// <summary>
		/// Gate for Update's MachineMgr tick; set as the last step of InitGameplay, before the
		/// delayed part of setup has run.
		/// </summary>
		bool IsLoad = false;

		public ResLoader ResLoader { get { return m_Loader; } }
		public SpritesHandler GameSprHandler { get { return m_SprHandler; } }
		public bool isPlaying { get { return m_IsPlaying; } set { m_IsPlaying = value; } }

		public void InitGameplay()
		{

			Input.multiTouchEnabled = false;
			// The loader must exist before InitGamePool and EffectControl, which load their
			// prefabs through it.
			m_Loader = ResLoader.Allocate("Game");
			PlayerInfoMgr playInfoMg = new PlayerInfoMgr();
			m_SprHandler = new SpritesHandler();
			InitGamePool();
			// Called with no argument, this also starts the periodic time record.
			CheckTimeReward();
			UIMgr.S.OpenTopPanel(UIID.WorldUIPanel);
			EventSystem.S.Register(EngineEventID.OnApplicationPauseChange, OnGamePauseChange);
			EventSystem.S.Register(EngineEventID.OnApplicationFocusChange, OnGameFocusChange);
			EventSystem.S.Register(EventID.OnRate, OpenRatePanel);
			UIMgr.S.OpenPanel(UIID.GamingPanel);
			DataAnalysisMgr.S.CustomEventDailySingle("StartGaming");

			InitAudio();

            // The level, wheel and music wait 0.3 seconds; the logo panel closes only after the
            // level load has been issued.
            this.CallWithDelay(() =>
			{
				RollSlotMgr.S.InitRollSprite();
				MachineMgr.S.InitWheel();
				LevelMgr.S.LoadLevel(DataClassHandler<GameData>.data.levelId);

				var id = AudioMgr.S.PlayBg(TDConstTable.QueryString(ConstType.SOUND_MAINBGM));
				AudioMgr.S.SetVolume(id, 0.5f);
				SoundButton.defaultClickSound = TDConstTable.QueryString(ConstType.SOUND_DEFAULT_BUTTON);

				UIMgr.S.ClosePanelAsUIID(UIID.LogoPanel);
				m_Inited = true;

				if (DataClassHandler<GameData>.data.signData.passDay != -1)
				{
					DataClassHandler<GameData>.data.signData.CheckPassDay();
				}
			}, 0.3f);


			EffectControl.S.InitEffectControl(m_Loader);

			IsLoad = true;
		}

		void OnAppWallClosed(int key, params object[] para)
		{
			if(para == null || para.Length < 2)
			{
				return;
			}

			string adid = para[0].ToString();
			// para[1] must be a boxed double, since unboxing to any other type throws; the count
			// is then truncated to whole crystals, so 2.9 grants 2.
			double count = (double)para[1];
			PlayerInfoMgr.AddCrystal((int)count);
			DataAnalysisMgr.S.CustomEvent("APP_WALL_REWARD", string.Format("id={0},count={1}", adid, count));
		}

		void OpenRatePanel(int key, params object[] param)
		{
			// GetInt returns 0 for a missing key, so the panel opens until HasRate is stored as
			// non-zero.
			if(PlayerPrefs.GetInt("HasRate") == 0)
			{
				UIMgr.S.OpenTopPanel(UIID.RatePanel);
			}
		}

		void InitAudio()
		{
			SoundButton.defaultClickSound = TDConstTable.QueryString(ConstType.SOUND_DEFAULT_BUTTON);
			EasyTouch.On_TouchStart += OnTouchStart;
		}

		void OnTouchStart(Gesture ges)
		{
			// Raycasts every UI element under the touch and plays one click for each hit object
			// carrying a Button or Toggle, so two stacked controls play it twice.
			if (ges.isOverGui || ges.IsOverUIElement())
			{
				UnityEngine.EventSystems.EventSystem currentEventSystem = UnityEngine.EventSystems.EventSystem.current;
				UnityEngine.EventSystems.PointerEventData _PointerEventData = new UnityEngine.EventSystems.PointerEventData(currentEventSystem);
				_PointerEventData.position = ges.position;
				List<UnityEngine.EventSystems.RaycastResult> raycastResultList = new List<UnityEngine.EventSystems.RaycastResult>();
				raycastResultList.Clear();
				currentEventSystem.RaycastAll(_PointerEventData, raycastResultList);
				for(int i = 0; i < raycastResultList.Count; i++)
				{
					var button = raycastResultList[i].gameObject.GetComponent<UnityEngine.UI.Button>();
					var toggle = raycastResultList[i].gameObject.GetComponent<UnityEngine.UI.Toggle>();

					if(button || toggle)
					{
						AudioMgr.S.PlaySound(SoundButton.defaultClickSound);
					}
				}

			}
		}

		protected void InitGamePool()
		{
			GameObject _Prefab;
			_Prefab = m_Loader.LoadSync("Player") as GameObject;
			GameObjectPoolMgr.S.AddPool("Player", _Prefab, 20, 1);

			_Prefab = m_Loader.LoadSync("Coin") as GameObject;
			GameObjectPoolMgr.S.AddPool("Coin", _Prefab, -1, 5);

			_Prefab = m_Loader.LoadSync("CapsuleCoin") as GameObject;
			GameObjectPoolMgr.S.AddPool("CapsuleCoin", _Prefab, -1, 5);

			EffectControl.S.InitEffectControl(m_Loader);

			_Prefab = m_Loader.LoadSync("Pig_Prefab") as GameObject;
			GameObjectPoolMgr.S.AddPool("Pig_Prefab", _Prefab, 20, 5);

			for (int i = 0; i < 12; i++)
			{
				// Dolls are numbered from 1, giving doll_1_Shower to doll_12_Shower.
				string resName = string.Format("doll_{0}_Shower", i + 1);
				_Prefab = m_Loader.LoadSync(resName) as GameObject;
				GameObjectPoolMgr.S.AddPool(resName, _Prefab, 100, 10);
			}

			var bossDatas = TDBossTable.dataList;
			// Boss prefabs are numbered from 0, one per boss row: three rows load p_Boss_0 to
			// p_Boss_2.
			for(int i = 0; i < bossDatas.Count; i++)
			{
				string resName = string.Format("p_Boss_{0}", i);
				_Prefab = m_Loader.LoadSync(resName) as GameObject;
				GameObjectPoolMgr.S.AddPool(resName, _Prefab, 5, 2);
			}

		}

		public void StartTimeRecord()
		{
			// Records immediately rather than waiting for the first timer tick, then schedules the
			// same callback repeatedly through the timer, keeping its id.
			OnGameTimeRecord(0);
			m_GameplayTimer = Timer.S.Post2Really(OnGameTimeRecord, 60, -1);
		}

		void Update()
		{
			if(IsLoad)
			{
				MachineMgr.S.Tick(Time.deltaTime);
			}
		}

		#region Receive Event

		void OnGamePauseChange(int key, params System.Object[] args)
		{
			bool isPause = (bool)args[0];

			// Only resuming is handled; it measures the time away and stamps the current time
			// without restarting the timer.
			if (!isPause)
			{
				Log.i("Game Unpause.");
				CheckTimeReward(true);
			}
		}

		void OnGameFocusChange(int key, params System.Object[] args)
		{
			bool isFocus = (bool)args[0];
			if (isFocus) return;

			DataClassHandler<GameData>.Save();
		}

		void OnGameTimeRecord(int count)
		{
			// The count argument is ignored; each call runs the daily checks, stamps the current
			// time and saves.
			DataClassHandler<GameData>.data.CheckAnalysisDaily();
			DataClassHandler<GameData>.data.giftData.CheckRewardGift();
			DataClassHandler<GameData>.data.SetLastPlayTime(GameExtensions.GetTimeStamp());
			DataClassHandler<GameData>.Save();
		}

		void CheckTimeReward(bool isPauseCheck = false)
		{
			DataClassHandler<GameData>.data.giftData.StartTimerCount();
			string strLastTime = DataClassHandler<GameData>.data.lastPlayTimeString;
			// When the stored stamp is "0" the away check is skipped and only the tail below runs.
			if (strLastTime != "0")
			{
				System.DateTime epoch = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
				string timeStamp = GameExtensions.GetTimeStamp();
				if (!string.IsNullOrEmpty(timeStamp))
				{
					// lastPlayMs starts as the current stamp; if the stored string fails to
					// parse, TryParse still sets it to 0, so the away time counts from 1970.
					long lastPlayMs = long.Parse(timeStamp);
					long.TryParse(strLastTime, out lastPlayMs);
					// The stamp is milliseconds since the Unix epoch, so it is compared against
					// DateTime.UtcNow.
					System.DateTime lastPlayTime = epoch.AddMilliseconds(lastPlayMs);
					// The cast truncates, so 1.9 minutes gives 1 and the interstitial needs at
					// least 2 whole minutes away.
					int TotalMinutes = (int)(DateTime.UtcNow - lastPlayTime).TotalMinutes;
					Log.i(TotalMinutes);
					if (TotalMinutes > 1)
					{
						if (isPauseCheck)
						{
							PlayOffTimeInter();
						}

						Log.i("from last time played: " + TotalMinutes);
					}

				}

			}
			// On resume the stamp is refreshed here; on the first call from InitGameplay the
			// recording timer is started instead, and that timer also stamps.
			if (isPauseCheck)
			{
				DataClassHandler<GameData>.data.SetLastPlayTime(GameExtensions.GetTimeStamp());
			}
			else
			{
				StartTimeRecord();
			}
		}

		public bool CheckisOnline()
		{
			// Only NotReachable counts as offline; this reports the network type, not whether a
			// request would succeed.
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				return false;
			}
			return true;
		}

		void PlayOffTimeInter()
		{
			if (AdsMgr.S.isNoAdsMode) return;

			AdDisplayer.Builder().SetPlacementID("MainInter").Show("OffTimeInter");
		}

		#endregion
	}
}
