/*
 * Trigger that waits for the UnLockPicBtn event. Start resets the ready flag and subscribes. The
 * first event then marks the trigger ready and reports success once. Stop unsubscribes.
 */
using System;
using Qarth;

namespace SydaTia.Game
{
    public class CheckBtnEnableTrigger : ITrigger
    {
        public bool isReady{
            get{
                return m_IsBtnEnable;
            }
        }

        private Action<bool, ITrigger> m_Listener;
        private bool m_IsBtnEnable;

        public void SetParam(object[] param)
        {
        }

        public void Start(Action<bool,ITrigger> listener)
        {
            m_Listener = listener;
            // This is reset on every Start, so isReady stays false until an event arrives after
            // this Start.
            m_IsBtnEnable = false;
            TSingleton<EventSystem>.S.Register(EventID.UnLockPicBtn, OnTriggerStart);
        }

        public void Stop(){
            TSingleton<EventSystem>.S.UnRegister(EventID.UnLockPicBtn, OnTriggerStart);

            m_Listener = null;
        }

        private void OnTriggerStart(int key, params object[] param)
        {
            if (m_Listener == null)
            {
                return;
            }
            m_IsBtnEnable = true;
            m_Listener(true,this);
            m_Listener = null;
        }
        
    }
}
