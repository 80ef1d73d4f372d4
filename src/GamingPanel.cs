/*
 * Drives the in-game HUD panel: it mirrors coin, crystal, capsule coin, bullet, gift and
 * final-task progress from the shared GameData and manager singletons, and wires its buttons to
 * open other panels. OnUIInit runs once to add listeners and prebuild hidden card images.
 * OnPanelOpen then registers event handlers and calls most of them by hand with key 0 and no
 * parameters, so the display is filled before any event arrives. Positive value changes play a
 * short floating clone animation from template images. Fly gifts are queued and shown one at a
 * time; after each one finishes flying, a 10-second timer must pass before the next queued gift
 * shows.
 */
using UnityEngine;
using UnityEngine.UI;

using Qarth;
using System.Collections.Generic;
using System;
using DG.Tweening;
using LitJson;
using System.Collections;

namespace SydaTia.Game
{
    public class GamingPanel : AbstractAnimPanel
    {
        [SerializeField]
        Text m_TxtCoin;
        [SerializeField]
        Text m_TxtCystal;
        [SerializeField]
        Button m_BtnShop;
        [SerializeField]
        Button m_BtnShoot;
        [SerializeField]
        UiButtonLong m_BtnLong;
        /// <summary>
        /// Index in this list is cast to SkillType in InitSkillButton, so the inspector order
        /// decides which skill each button gets.
        /// </summary>
        [SerializeField]
        List<SkillButtonItem> m_LstSkillButton;

        [SerializeField]
        Button m_BtnCapsule;
        [SerializeField]
        Button m_BtnItem;
        [SerializeField]
        Button m_BtnGift;
        [SerializeField]
        Text m_TxtGiftCount;
        [SerializeField]
        Text m_TxtGiftTime;
        [SerializeField]
        Button m_BtnSign;
        /// <summary>
        /// Used only as a template: it is cloned for the floating coin effect and for the bullet
        /// reload effect, never animated itself.
        /// </summary>
        [SerializeField]
        Image m_ImgAddCoin;
        [SerializeField]
        Text m_TxtAddCoin;
        [SerializeField]
        Image m_ImgAddCystal;
        [SerializeField]
        Text m_TxtAddCystal;
        [SerializeField]
        Image m_ImgAddDuckCoins;
        [SerializeField]
        Text m_TxtGaCount;
        /// <summary>
        /// Because it is not serialized, nothing in this class ever assigns it.
        /// </summary>
        [SerializeField]
        Image m_DiamondTrans;
        [SerializeField]
        Button m_BtnFTask;
        [SerializeField]
        Button m_BtnHelp;
        [SerializeField]
        Button m_BtnUpgrade;

        [SerializeField]
        Image m_ImgCardPrefab;
        [SerializeField]
        Image m_ImgMask;
        [SerializeField]
        Image m_TransCardGuideHand;
        [SerializeField]
        Text m_TxtRecoverTime;
        TaskTeddyPrefab[] m_LstTeddyPrefab;
        [SerializeField]
        Image m_ImgProcessTask;
        [SerializeField]
        Image m_ImgNewItem;
        [SerializeField]
        Image m_ImgCoinProcess;
        [SerializeField]
        Image m_ImgGuideHandShoot;
        [SerializeField]
        CanvasGroup m_EffectRoot;
        [SerializeField]
        Button m_BtnFlyGift;
        [SerializeField]
        DOTweenPath m_TweenFlyGift;
        [SerializeField]
        Text m_TxtGameLevel;
        [SerializeField]
        Text m_TxtLevelCount;
        [SerializeField]
        Image m_ImgShootImg;
        /// <summary>
        /// Trailing copy of the shoot image: the main image snaps to the new fill while this one
        /// tweens toward it, so a drop shows as a fading band.
        /// </summary>
        [SerializeField]
        Image m_ImgShootImgShadow;
        [SerializeField]
        Text m_TxtDoubleTime;

        /// <summary>
        /// Card images built in OnUIInit at scale zero; ShowCardGuide reveals and then flies them.
        /// </summary>
        List<Image> m_LstCardPrefab = new List<Image>();
        private int m_TaskSoundId = -1;

        /// <summary>
        /// Gifts waiting to fly; only one is on screen at a time, gated by m_GiftFlyAvaliable.
        /// </summary>
        Queue<GiftType> m_QueueGift = new Queue<GiftType>();
        /// <summary>
        /// Id of the pending cooldown timer from ResetGiftTime, kept so a new reset cancels the old
        /// one first; -1 before any has been posted.
        /// </summary>
        int m_IntTimerGift = -1;

        bool m_IsInit = false; //是否已经初始化过了
        bool m_GiftFlyAvaliable = true;
        /// <summary>
        /// Gift currently flying or last flown; read both when the button is clicked and when the
        /// flight path completes.
        /// </summary>
        GiftType m_CurrentGift = GiftType.None;

        /// <summary>
        /// World position of the shop button, exposed for other code to target.
        /// </summary>
        public Vector3 ShopPos
        {
            get
            {
                return m_BtnShop.transform.position;
            }
        }

        /// <summary>
        /// One-time setup: listeners added here are never removed, so this must not run more than
        /// once per panel instance.
        /// </summary>
        protected override void OnUIInit()
        {
            base.OnUIInit();

            // Tap and long-press both go through Shoot, so they share its visibility guard.
            m_BtnShoot.onClick.AddListener(delegate () 
            {
                Shoot();
            });

            m_BtnLong.listenAc += delegate ()
            {
                Shoot();
            };

            InitSkillButton();

            m_BtnCapsule.onClick.AddListener(() =>
            {
                UIMgr.S.OpenTopPanel(UIID.CapsulePanel);
            });

            m_BtnItem.onClick.AddListener(delegate ()
            {
                UIMgr.S.OpenTopPanel(UIID.SuitPanel, null, m_BtnItem.transform.position);
            });

            m_BtnGift.onClick.AddListener(ClickGift);

            m_BtnShop.onClick.AddListener(() =>
            {
                UIMgr.S.OpenTopPanel(UIID.CrystalShopPanel);
            });

            m_BtnUpgrade.onClick.AddListener(() =>
            {
                UIMgr.S.OpenTopPanel(UIID.LevelUpgradePanel);
            });

            // Which sign panel opens depends on MachineMgr's boss-sign flag; both open from the
            // button's position.
            m_BtnSign.onClick.AddListener(()=> 
            {
                if (MachineMgr.S.IsBossSign)
                {
                    UIMgr.S.OpenTopPanel(UIID.SignPanel, null, m_BtnSign.transform.position);
                }
                else
                {
                    UIMgr.S.OpenTopPanel(UIID.SignNormalPanel, null, m_BtnSign.transform.position);
                }
            });

            m_BtnFlyGift.onClick.AddListener(OnClickFlyGift);
            m_TweenFlyGift.onComplete.AddListener(OnCompleteGiftFly);

            m_BtnFTask.onClick.AddListener(()=> 
            {
                // Opening the final task panel by hand also marks the card guide as done.
                PlayerPrefs.SetInt("GuideCardComplete", 1);
                UIMgr.S.OpenTopPanel(UIID.FinalTaskPanel, null, m_BtnFTask.transform.position);
            });

            m_BtnHelp.onClick.AddListener(() => 
            {
                UIMgr.S.OpenTopPanel(UIID.HelpPanel);
            });
            // Non-organic installs get four cards in a 2x2 grid: x is (i % 2) * 350 - 175 and y is
            // (i / 2) * 250, so i = 3 sits at (175, 250) and i = 0 at (-175, 0). Other installs
            // get a single card at (0, 125).
            if (GameExtensions.IsAfNonOrganic())
            {
                for (int i = 0; i < 4; i++)
                {
                    GameObject card = Instantiate(m_ImgCardPrefab.gameObject, transform, false);
                    // Zero scale keeps each card invisible until ShowCardGuide scales it up.
                    card.transform.localScale = Vector3.zero;
                    Image img = card.GetComponent<Image>();
                    img.sprite = FindSprite("ui-card_" + (i + 1), true);
                    m_LstCardPrefab.Add(img);
                    Vector3 pos = new Vector3((i % 2) * 350 - 175, (i / 2) * 250, 0);
                    card.transform.localPosition = pos;
                }
            }
            else
            {
                GameObject card = Instantiate(m_ImgCardPrefab.gameObject, transform, false);
                card.transform.localScale = Vector3.zero;
                Image img = card.GetComponent<Image>();
                img.sprite = FindSprite("doll_12", true);
                m_LstCardPrefab.Add(img);
                Vector3 pos = new Vector3(0, 125, 0);
                card.transform.localPosition = pos;
            }
            m_ImgMask.gameObject.SetActive(false);

            // Hands the crystal counter's world position to WorldUIPanel, presumably as the target
            // for effects outside this panel.
            WorldUIPanel.S.PosCrystal = m_ImgAddCystal.transform.parent.position;
        }

        /// <summary>
        /// Plays the card reveal: the mask is shown, all cards grow to half size while spinning a
        /// full turn over one second, then move to the final task button while shrinking back to
        /// zero. When the sequence completes, the mask is hidden, FinalTaskPanel opens and the
        /// "Fyber" preference is set to 1.
        /// </summary>
        public void ShowCardGuide()
        {
            m_ImgMask.gameObject.SetActive(true);
            AudioMgr.S.PlaySound("Cardfly");
            Sequence se = DOTween.Sequence();
            // Paused while it is being built, then started with Play once every tween has been
            // added.
            se.Pause();
            for(int i = 0;i < m_LstCardPrefab.Count;i++)
            {
                se.Join(m_LstCardPrefab[i].transform.DOScale(Vector3.one * .5f, 1f));
                se.Join(m_LstCardPrefab[i].transform.DORotate(new Vector3(0, 0, 360), 1f, RotateMode.FastBeyond360));
            }
            se.AppendInterval(0.1f);
            for (int i = 0; i < m_LstCardPrefab.Count; i++)
            {
                se.Join(m_LstCardPrefab[i].transform.DOMove(m_BtnFTask.transform.position, 1f));
                se.Join(m_LstCardPrefab[i].transform.DOScale(Vector3.zero, 1f));
            }
            se.OnComplete(() =>
            {
                m_ImgMask.gameObject.SetActive(false);
                UIMgr.S.OpenTopPanel(UIID.FinalTaskPanel, null, m_BtnFTask.transform.position);
                PlayerPrefs.SetInt("Fyber", 1);
                ShowFyberBtn();
            });
            se.Play();
        }

        /// <summary>
        /// Ignores input while the machine reports the shoot button as hidden, so guide states can
        /// lock shooting.
        /// </summary>
        private void Shoot()
        {
            if (!MachineMgr.S.IsShowShootBtn)
            {
                return;
            }

            MachineMgr.S.Shoot();
        }

        private void InitSkillButton()
        {
            for (int i = 0; i < m_LstSkillButton.Count; i++)
            {
                m_LstSkillButton[i].Init((SkillType)i);
            }
        }

        /// <summary>
        /// Handlers are registered before the manual refresh calls below; UpdateRecoverTimer and
        /// UpdateDoubleTime are left out of that refresh because they read their values from event
        /// parameters.
        /// </summary>
        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);

            RegisterEvent(EventID.OnTokensAdd, OnTokensAdd);
            RegisterEvent(EventID.OnCystalAdd, OnCystalAdd);
            RegisterEvent(EventID.UpdateGiftCount, UpdateGiftCount);
            RegisterEvent(EventID.OnCapCoinsNumChange, OnCapCoinsNumChange);
            RegisterEvent(EventID.OnCompleteTask, OnCompleteTask);
            RegisterEvent(EventID.UpdateRecoverTimer, UpdateRecoverTimer);
            RegisterEvent(EventID.OnUpdateFinalTask, OnUpdateFinalTask);
            RegisterEvent(EventID.UpdateItemState, UpdateItemState);
            RegisterEvent(EngineEventID.OnShare2Social, OnShare2Social);
            RegisterEvent(EventID.OnPassLevel, OnPassLevel);
            RegisterEvent(EventID.UploadBullect, LoadBullect);
            RegisterEvent(EventID.UpdateBullect, UpdateBullect);
            RegisterEvent(EventID.UpdateDoubleTime, UpdateDoubleTime);

            UpdateItemState(0);
            OnUpdateFinalTask(0);
            UpdateGiftCount(0);
            OnTokensAdd(0);
            OnCystalAdd(0);
            OnCapCoinsNumChange(0);
            OnPassLevel(0);
            LoadBullect(0);
            CheckGuide();

            // Runs after the HUD is filled, so any task result events it sends find the handlers
            // already registered.
            DataClassHandler<GameData>.data.taskData.CheckTask(0);

            m_IsInit = true;
        }

        /// <summary>
        /// Ignores events without a time parameter. The element is shown only once time reaches
        /// Define.DOUBLE_TIME and hidden only at zero or below; values in between keep whatever
        /// state it already had, while the text always updates.
        /// </summary>
        void UpdateDoubleTime(int key, params object[] para)
        {
            if (para == null || para.Length < 1)
            {
                return;
            }
            int time = int.Parse(para[0].ToString());
            if (time >= Define.DOUBLE_TIME)
            {
                ShowSubElements("Gamingpanel_TimeDouble");
            }
            if(time <= 0)
            {
                HideSubElements("Gamingpanel_TimeDouble");
            }

            m_TxtDoubleTime.text = DateFormatHelper.FormatMaxUnitTimeOutTwo(time);
        }

        private void UpdateBullect(int key, params object[] para)
        {
            UpdateBullectFill();
        }

        /// <summary>
        /// Sets the shoot button's interactable state from the bullet count, then flies a clone of
        /// the coin image to the shoot icon over 0.3 s. On arrival the shadow is reset to full and
        /// UpdateBullectFill tweens it down, so a reload shows as a drain from a full bar to the
        /// real fill.
        /// </summary>
        private void LoadBullect(int key, params object[] para)
        {
            m_BtnShoot.interactable = LevelMgr.S.BullectAmount > 0;

            GameObject add = Instantiate(m_ImgAddCoin.gameObject, m_ImgAddCoin.transform.parent);
            add.SetActive(true);

            add.GetComponent<Image>().DOFade(0f, 0.3f);
            add.transform.DOMove(m_ImgShootImg.transform.position, 0.3f).OnComplete(()=> 
            {
                // Killing first stops an earlier fill tween from overwriting the reset to 1.
                m_ImgShootImgShadow.DOKill();
                m_ImgShootImgShadow.fillAmount = 1;
                UpdateBullectFill();

                GameObject.Destroy(add);
            });
        }

        private void UpdateBullectFill()
        {
            m_TxtLevelCount.text = string.Format("x{0}", LevelMgr.S.BullectAmount);
            m_ImgShootImg.fillAmount = LevelMgr.S.BullectFillAmount;
            // Kills the running shadow tween so repeated updates restart from the current fill
            // instead of stacking.
            m_ImgShootImgShadow.DOKill();
            m_ImgShootImgShadow.DOFillAmount(LevelMgr.S.BullectFillAmount, 0.8f);
        }

        void OnPassLevel(int key, params object[] para)
        {
            // levelId is zero-based here, so level id 0 is shown as "1".
            m_TxtGameLevel.text = (DataClassHandler<GameData>.data.levelId + 1).ToString();
        }

        /// <summary>
        /// After a 2-second delay, counts the share toward loginTask, saves GameData and sends
        /// OnUpdateFinalTask, which also refreshes this panel's task bar.
        /// </summary>
        void OnShare2Social(int key, params object[] para)
        {
            this.CallWithDelay(() => 
            {
                DataClassHandler<GameData>.data.loginTask++;
                DataClassHandler<GameData>.Save();

                TSingleton<EventSystem>.S.Send(EventID.OnUpdateFinalTask);
            }, 2f);
        }

        void UpdateItemState(int key, params object[] para)
        {
            m_ImgNewItem.gameObject.SetActive(DataClassHandler<GameData>.data.isNewItem);
        }

        /// <summary>
        /// Adds four ratios, each clamped to 0..1, and divides the sum by the final task table's
        /// count. Teddies are measured against 11, props against the prop table size, levelId
        /// against the GetCystal task amount and watched ads against the WatchAd task amount. For
        /// example, 11 teddies, half the props and nothing else gives (1 + 0.5) / 4 = 0.375 when
        /// the table has four rows.
        /// </summary>
        void OnUpdateFinalTask(int key, params object[] para)
        {
            float progress = 0;
            progress += Mathf.Clamp(DataClassHandler<GameData>.data.lstFinalTaskTeddy.Count / 11f, 0, 1);
            //equipTask
            progress += Mathf.Clamp((float)DataClassHandler<GameData>.data.lstProp.Count / TDPropInfoTable.count, 0, 1);
            //cystalTask
            progress += Mathf.Clamp((float)DataClassHandler<GameData>.data.levelId / TDFinalTaskTable.GetTdTaskByType
                                        (FinalTaskType.GetCystal).amount, 0, 1);
            //adTask
            progress += Mathf.Clamp((float)DataClassHandler<GameData>.data.adTask/ TDFinalTaskTable.GetTdTaskByType(FinalTaskType.WatchAd).amount, 0, 1);
            m_ImgProcessTask.fillAmount = progress / TDFinalTaskTable.count;
        }

        /// <summary>
        /// Reads para[0] with no length check, so this event must always be sent with the remaining
        /// seconds as its first parameter.
        /// </summary>
        void UpdateRecoverTimer(int key, params object[] para)
        {
            int leftTime = int.Parse(para[0].ToString());

            m_TxtRecoverTime.text = GameExtensions.FormatRemainTime(leftTime);
        }

        /// <summary>
        /// Always refreshes the total. The effect plays only with at least two parameters, both
        /// boxed ints: quality picks the sprite, with quality 0 giving "coin_01". The firework and
        /// floating coin play only when the count is positive.
        /// </summary>
        void OnCapCoinsNumChange(int key, params object[] param)
        {
            m_TxtGaCount.text = DataClassHandler<GameData>.data.GetCapCoinTotalCount().ToString();
            if (param != null && param.Length > 1)
            {
                int quality = (int)param[0];
                int count = (int)param[1];
                m_ImgAddDuckCoins.sprite = FindSprite(string.Format("coin_0{0}", quality+1), true);
                if (count > 0)
                {
                    EffectControl.S.PlayUiEffect("eff_firework", m_BtnCapsule.transform, GetComponent<DoozyUI.UIElement>(), 50);
                    ValueChangeAnim(count, m_ImgAddDuckCoins.gameObject, null, 56);
                }
            }
        }

        /// <summary>
        /// The bar shows tokens against Define.DEFAULT_COIN, clamped so balances above it stay
        /// full. A parameter, when given, is the change amount that drives the floating effect.
        /// </summary>
        void OnTokensAdd(int key, params object[] para)
        {
            m_TxtCoin.text = PlayerInfoMgr.playerTokens.ToString();

            float process = (float)PlayerInfoMgr.playerTokens / Define.DEFAULT_COIN;
            process = Mathf.Clamp(process, 0, 1);
            m_ImgCoinProcess.DOKill();
            m_ImgCoinProcess.DOFillAmount(process, 0.1f);

            if (para.Length > 0)
            {
                int amount = int.Parse(para[0].ToString());
                ValueChangeAnim(amount, m_ImgAddCoin.gameObject, m_TxtAddCoin.gameObject);
            }
        }

        /// <summary>
        /// Crystal text uses the short big-number format with a line break. Every change also
        /// refreshes the final task bar.
        /// </summary>
        void OnCystalAdd(int key, params object[] para)
        {
            m_TxtCystal.text = BigIntToShortHelper.BigToShortString(PlayerInfoMgr.playerCrystal, "\n", BigIntToShortHelper.ShortType.ShortLine);

            if (para.Length > 0)
            {
                long amount = long.Parse(para[0].ToString());
                ValueChangeAnim(amount, m_ImgAddCystal.gameObject, m_TxtAddCystal.gameObject);
            }

            OnUpdateFinalTask(0);
        }

        /// <summary>
        /// A positive count clones the image, fades it and moves it to local Y offsetY over 0.3 s,
        /// then destroys the clone, while the parent pops to 1.3x for 0.1 s. Zero or a negative
        /// count instead floats a text clone showing the number, for example "-5", up to local Y
        /// 50. Nothing happens if there is no text template.
        /// </summary>
        void ValueChangeAnim(long count, GameObject objImg, GameObject objText, float offsetY = 0)
        {
            if (count > 0)
            {
                GameObject add = Instantiate(objImg, objImg.transform.parent);

                add.SetActive(true);

                add.GetComponent<Image>().DOFade(0f, 0.3f);
                add.transform.DOLocalMoveY(offsetY, 0.3f).OnComplete(()=> {
                    Destroy(add);
                });
                // Resetting the scale first makes rapid repeats pop from 1 rather than from a
                // half-finished scale.
                objImg.transform.parent.localScale = Vector3.one;
                objImg.transform.parent.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.1f).OnComplete(() =>
                {
                    objImg.transform.parent.localScale = Vector3.one;
                });
            }
            else
            {
                if (objText == null)
                {
                    return;
                }

                GameObject add = Instantiate(objText, objText.transform.parent);

                add.SetActive(true);
                add.GetComponent<Text>().text = count.ToString();

                add.GetComponent<Text>().DOFade(0f, 0.3f);
                add.transform.DOLocalMoveY(50, 0.3f).OnComplete(() => {
                    Destroy(add);
                });
            }
        }

        /// <summary>
        /// The button is interactable only when a gift is available. The label shows "Gift" when
        /// one is ready and otherwise the countdown. With zero gifts, the time text is left as it
        /// was.
        /// </summary>
        void UpdateGiftCount(int key, params object[] para)
        {
            int giftCount = DataClassHandler<GameData>.data.giftData.giftCount;
            m_BtnGift.interactable = DataClassHandler<GameData>.data.giftData.giftAvaliable;
            m_TxtGiftCount.text = string.Format("{0}", giftCount);
            if (giftCount > 0)
            {
                if (DataClassHandler<GameData>.data.giftData.giftAvaliable)
                {
                    m_TxtGiftTime.text = TDLanguageTable.Get("Gift");
                }
                else
                {
                    int leftTime = DataClassHandler<GameData>.data.giftData.GetLeftTime();
                    // Whole minutes, hours included: leftTime = 3725 gives 3725 / 60 = 62 and
                    // 3725 % 3600 % 60 = 5, shown as "62:05".
                    int minutes = leftTime / 60;
                    int seconds = (leftTime % 3600) % 60;
                    m_TxtGiftTime.text = string.Format("{0:D2}:{1:D2}", minutes, seconds);
                }
            }          
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();

            // Closes the panel itself once the hide animation finishes.
            CloseSelfPanel();
        }

        // field event.
        void ClickGift()
        {
            UIMgr.S.OpenTopPanel(UIID.GiftPanel, null, m_BtnGift.transform.position);
        }

        /// <summary>
        /// Sets HUD visibility from guide progress saved in PlayerPrefs. The shoot guide hand shows
        /// only while the shoot button is hidden and "GuideHand" is still 0. Item and capsule
        /// buttons share the "GetGa" flag, and every skill button follows "SkillGuide".
        /// </summary>
        public void CheckGuide()
        {
            if (MachineMgr.S.IsShowShootBtn)
            {
                m_ImgGuideHandShoot.gameObject.SetActive(false);
            }
            else
            {
                m_ImgGuideHandShoot.gameObject.SetActive(PlayerPrefs.GetInt("GuideHand", 0) == 0);
            }
            m_BtnItem.gameObject.SetActive(PlayerPrefs.GetInt("GetGa", 0) == 1);
            m_BtnCapsule.gameObject.SetActive(PlayerPrefs.GetInt("GetGa", 0) == 1);
            m_BtnSign.gameObject.SetActive(PlayerPrefs.GetInt("SignGuide") == 1);
            m_BtnHelp.gameObject.SetActive(PlayerPrefs.GetInt("ComleteGuide", 0) == 1);
            for (int i = 0; i < m_LstSkillButton.Count; i++)
            {
                m_LstSkillButton[i].gameObject.SetActive(PlayerPrefs.GetInt("SkillGuide") == 1);
                // Inside the loop, so OnPanelUpdate is sent once for each skill button.
                TSingleton<EventSystem>.S.Send(EngineEventID.OnPanelUpdate);
            }
        }

        /// <summary>
        /// Started by method name, so the coroutine's name must stay "ShowSkillBtnIn".
        /// </summary>
        public void ShowSkillBtn()
        {
            StartCoroutine("ShowSkillBtnIn");
        }

        /// <summary>
        /// Reveals the skill buttons one by one, 0.5 s apart, then sends OnPanelUpdate once all are
        /// visible.
        /// </summary>
        IEnumerator ShowSkillBtnIn()
        {
            for(int i = 0;i < m_LstSkillButton.Count;i++)
            {
                m_LstSkillButton[i].gameObject.SetActive(true);
                PlayShowAnim(m_LstSkillButton[i].transform);
                yield return new WaitForSeconds(0.5f);
            }

            TSingleton<EventSystem>.S.Send(EngineEventID.OnPanelUpdate);

            yield return null;
        }

        public void ShowFyberBtn()
        {
        }

        public void ShowHelpBtn()
        {
            m_BtnHelp.gameObject.SetActive(true);
            PlayShowAnim(m_BtnHelp.transform);
        }

        public void ShowBtnGa()
        {
            m_BtnItem.gameObject.SetActive(true);
            m_BtnCapsule.gameObject.SetActive(true);
            PlayShowAnim(m_BtnItem.transform);
            PlayShowAnim(m_BtnCapsule.transform);
        }

        public void ShowSignBtn()
        {
            m_BtnSign.gameObject.SetActive(true);
            PlayShowAnim(m_BtnSign.transform);
        }

        /// <summary>
        /// Pop-in reveal: starts at 1.5x and eases down to normal size over one second with
        /// InQuart, then plays a firework on the target.
        /// </summary>
        void PlayShowAnim(Transform target)
        {
            target.localScale = Vector3.one * 1.5f;
            target.DOScale(Vector3.one, 1).SetEase(Ease.InQuart).OnComplete(() =>
            {
                EffectControl.S.PlayUiEffect("eff_firework", target, GetComponent<DoozyUI.UIElement>(), 50);
            });
        }

        void OnCompleteTask(int key, params object[] para)
        {
        }

        /// <summary>
        /// Queues the gift and shows it right away only if no other gift is flying or cooling down.
        /// </summary>
        public void AddFlyGift(GiftType type)
        {
            m_QueueGift.Enqueue(type);
            CheckGiftShow();
        }

        void CheckGiftShow()
        {
            if (m_GiftFlyAvaliable && m_QueueGift.Count > 0)
            {
                ShowFlyGift(m_QueueGift.Dequeue());
            }
        }

        /// <summary>
        /// Shows the gift with no check of the availability flag and marks the slot busy, so
        /// callers outside the queue can override a gift already in flight. Only Double,
        /// DoubleCystal and GoldPig set sprites; any other type reuses the sprites from the
        /// previous gift.
        /// </summary>
        public void ShowFlyGift(GiftType type)
        {
            m_CurrentGift = type;
            m_GiftFlyAvaliable = false;
            AudioMgr.S.PlaySound("FlygiftSound");
            switch (type)
            {
                case GiftType.Double:
                case GiftType.DoubleCystal:
                    m_BtnFlyGift.GetComponent<Image>().sprite = FindSprite("flyGift", true);
                    m_BtnFlyGift.transform.Find("bg").GetComponent<Image>().sprite = FindSprite("flyGiftBg", true);
                    m_BtnFlyGift.transform.Find("type").GetComponent<Image>().sprite = FindSprite("star01", true);
                    m_BtnFlyGift.transform.Find("type").gameObject.SetActive(true);
                    break;
                case GiftType.GoldPig:
                    m_BtnFlyGift.GetComponent<Image>().sprite = FindSprite("pigWing", true);
                    m_BtnFlyGift.transform.Find("bg").GetComponent<Image>().sprite = FindSprite("pigIcon", true);
                    m_BtnFlyGift.transform.Find("type").gameObject.SetActive(false);
                    break;
            }
            m_BtnFlyGift.gameObject.SetActive(true);
            // DORestart replays the flight path from its start; the path's onComplete, wired in
            // OnUIInit, calls OnCompleteGiftFly.
            m_TweenFlyGift.DORestart();
        }

        void OnClickFlyGift()
        {
            // The gift type goes to the panel as an int argument.
            UIMgr.S.OpenTopPanel(UIID.FlyGiftPanel, null, (int)m_CurrentGift);
        }

        /// <summary>
        /// Reached when the flight path ends: starts the cooldown, then switches on the reward
        /// matching m_CurrentGift.
        /// </summary>
        public void OnCompleteGiftFly()
        {
            ResetGiftTime();
            switch (m_CurrentGift)
            {
                case GiftType.Double:
                    FlyGiftMgr.S.StartCutDownCdTime();
                    break;
                case GiftType.GoldPig:
                    MachineMgr.S.IsPigRewardAvaliable = true;
                    break;
                case GiftType.DoubleCystal:
                    FlyGiftMgr.S.SetCheckDoubleCystalState(true);
                    break;
            }
        }

        /// <summary>
        /// Stops and hides the flying gift, then replaces any pending cooldown with a new 10-second
        /// one. When it fires, the slot opens again and the next queued gift, if any, is shown.
        /// </summary>
        public void ResetGiftTime()
        {
            m_TweenFlyGift.DOPause();
            m_BtnFlyGift.gameObject.SetActive(false);
            Timer.S.Cancel(m_IntTimerGift);
            m_IntTimerGift = Timer.S.Post2Scale((int count) => {
                m_GiftFlyAvaliable = true;
                CheckGiftShow();
            }, 10f);
        }
    }
}
