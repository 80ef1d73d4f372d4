/*
 * Trigger on the UpgradeGuide event. Start resets the pass flag and subscribes. Each event stores
 * its first argument, parsed as a bool, as isReady, then reports true to the listener.
 */
using System;
using Qarth;

namespace SydaTia.Game
{
    public class UpgradeTrigger : ITrigger
    {
        bool m_PassLevel;
        private Action<bool, ITrigger> m_Listener;
        public bool isReady {
            get{
                return m_PassLevel;
            }
        }

        public void SetParam(object[] param){
        }

        public void Start(Action<bool,ITrigger> listener){
            m_Listener = listener;
            TSingleton<EventSystem>.S.Register(EventID.UpgradeGuide, OnEventListerner);
            m_PassLevel = false;
        }
        public void Stop()
        {
            m_Listener = null;
            TSingleton<EventSystem>.S.UnRegister(EventID.UpgradeGuide, OnEventListerner);
        }

        private void OnEventListerner(int key,params object[] args)
        {
            if(m_Listener == null)
            {
                return;
            }
            // The listener is not cleared here, so every UpgradeGuide event until Stop calls it
            // again with true, whatever value was parsed.
            m_PassLevel = bool.Parse(args[0].ToString());
            m_Listener(true, this);
        }
    }
}
