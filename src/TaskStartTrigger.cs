/*
 * Trigger bound to the OnTaskAdd event, with a task id parsed from its first parameter. Because
 * isReady always returns false, every event while the trigger is started reports false. The
 * listener stays attached until Stop.
 */
using System;
using Qarth;

namespace SydaTia.Game
{
    public class TaskStartTrigger : ITrigger
    {
        private int m_NeedTaskId;
        protected Action<bool, ITrigger> m_Listener;

        public bool isReady {
            get{
                return false;
            }
        }

        public void SetParam(object[] param){
            // The first parameter's string form must parse as an int.
            m_NeedTaskId = int.Parse(param[0].ToString());
        }

        public void Start(Action<bool,ITrigger> listener){
            m_Listener = listener;
            TSingleton<EventSystem>.S.Register(EventID.OnTaskAdd, OnEventListerner);
        }
        public void Stop()
        {
            m_Listener = null;
            TSingleton<EventSystem>.S.UnRegister(EventID.OnTaskAdd, OnEventListerner);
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
                m_Listener = null;
            }
            else
            {
                m_Listener(false, this);
            }
        }
    }
}
