/*
 * Plays a short banner: OnPanelOpen picks the sprite and stage text from the state and level,
 * shows the "AnimPanel_Des" elements, waits 0.3 seconds, hides them, then hides the panel, and
 * OnPanelHideComplete closes it and runs the caller's callback.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using Qarth;
using DG.Tweening;

namespace SydaTia.Game
{
	public class AnimPanel : AbstractAnimPanel
	{
        [SerializeField]private Image m_ImgDes;
        [SerializeField]private Text m_TxtStage;

        /// <summary>
        /// Set from the second open argument and cleared once it has run, so it fires at most once
        /// per open.
        /// </summary>
        private Action callback;

		protected override void OnUIInit()
		{
			base.OnUIInit();
		}
		
		protected override void OnPanelOpen(params object[] args)
		{
			base.OnPanelOpen(args);
            AnimPanelState state = AnimPanelState.Start;
            if (args.Length > 0)
            {
                state = (AnimPanelState)args[0];
            }
            
            if (args.Length > 1)
            {
                callback = (Action)args[1];
            }

            switch (state)
            {
                case AnimPanelState.Complete:
                    m_ImgDes.sprite = FindSprite("completeFont");
                    m_TxtStage.gameObject.SetActive(false);
                    break;
                case AnimPanelState.Start:
                    // The stored level is zero-based, so a stored 4 shows as 5, a multiple of 5
                    // and so a boss level: the boss sprite shows and the number hides.
                    int levelId = DataClassHandler<GameData>.data.levelId + 1;
                    bool isBoss = (levelId % 5 == 0 && levelId > 0);
                    m_ImgDes.sprite = FindSprite(isBoss ? "BossFont" : "stageFontImg");
                    m_TxtStage.text = levelId.ToString();
                    m_TxtStage.gameObject.SetActive(!isBoss);
                    break;
            }
            // Resizes the image to the sprite just chosen.
            m_ImgDes.SetNativeSize();
            ShowSubElements("AnimPanel_Des", delegate
            {
                this.CallWithDelay(() =>
                {
                    HideSubElements("AnimPanel_Des", delegate
                    {
                        HideSelfWithAnim();
                    });
                }, 0.3f);
            });
        }
        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
            if (callback != null)
            {
                callback();
                callback = null;
            }
        }
    }
}
