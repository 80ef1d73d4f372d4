/*
 * Guide trigger that succeeds on the first wheel-chance change. Start subscribes to
 * WheelChanceChanged, and the first event after that reports success and drops the listener. Stop
 * clears the listener and unsubscribes.
 */
using System;
using Qarth;

namespace SydaTia.Game
{
    public class ChanceAddTrigger : ITrigger
    {
        private int m_NeedTaskId;
        protected Action<bool, ITrigger> m_Listener;

        /// <summary>
        /// This always returns true, so the event handler always takes the success branch.
        /// </summary>
        public bool isReady {
            get{
                return true;
            }
        }

        public void SetParam(object[] param){
        }

        public void Start(Action<bool,ITrigger> listener){
            m_Listener = listener;
            TSingleton<EventSystem>.S.Register(EventID.WheelChanceChanged, OnEventListerner);
        }

        public void Stop()
        {
            m_Listener = null;
            TSingleton<EventSystem>.S.UnRegister(EventID.WheelChanceChanged, OnEventListerner);
        }

        private void OnEventListerner(int key,params object[] args)
        {
            if(m_Listener == null)
            {
                return;
            }

            if(isReady)
            {
                m_Listener(true,this);
                // Clearing the listener makes later events return early, so success is reported
                // once per Start. The subscription itself stays until Stop.
                m_Listener = null;
            }
            else
            {
                m_Listener(false, this);
            }
        }
    }
}
