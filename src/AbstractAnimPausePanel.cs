/*
 * Base for animated panels that pause the game while shown: opening sets MachineMgr's game pause
 * after the base open runs, and closing clears it after the base close.
 */
using UnityEngine;
using Qarth;
using SydaTia.Game;

namespace SydaTia.Game
{
    public class AbstractAnimPausePanel : AbstractAnimPanel
    {
        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            TMonoSingleton<MachineMgr>.S.SetGamePause(true);
        }

        protected override void OnClose()
        {
            base.OnClose();
            TMonoSingleton<MachineMgr>.S.SetGamePause(false);
        }
    }
}
