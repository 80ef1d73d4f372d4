/*
 * Guide step that shows a guide line and waits for a matching word. OnStart announces the line
 * with its key and listens for AddWord. The first AddWord whose first argument equals that key
 * hides the line and finishes the step. OnFinish unregisters as well, covering steps that end some
 * other way.
 */
using System;
using Qarth;

namespace SydaTia.Game
{
    public class ShowGuideLineCommand : AbstractGuideCommand
    {
        private string m_Params;
        private bool m_NeedClose = true;
        public override void SetParam(object[] pv)
        {
            if (pv.Length == 0)
            {
                Log.w("ShowGuideLineCommand Init With Invalid Param.");
                return;
            }

            // Conversion errors are logged, and the defaults remain: m_NeedClose true and m_Params
            // null.
            try
            {
                m_NeedClose = pv[0].ToString().String2Bool();
                if (pv.Length > 1)
                {
                    m_Params = pv[1].ToString();
                }
            }
            catch (System.Exception e)
            {
                Log.e(e);
            }
        }

        protected override void OnStart()
        {
            TSingleton<EventSystem>.S.Send(EventID.ShowGuideLine, true,m_Params);
            TSingleton<EventSystem>.S.Register(EventID.AddWord, OnFinishStep);
        }

        protected override void OnFinish(bool forceClean)
        {
            TSingleton<EventSystem>.S.UnRegister(EventID.AddWord, OnFinishStep);
        }

        private void OnFinishStep(int key, params object[] para)
        {
            // Compares string forms. Words that don't match are ignored, and the step keeps
            // waiting.
            if (para != null && para.Length > 0 && para[0].ToString() == m_Params)
            {
                TSingleton<EventSystem>.S.Send(EventID.ShowGuideLine, false);
                TSingleton<EventSystem>.S.UnRegister(EventID.AddWord, OnFinishStep);
                FinishStep();
            }
        }
    }

}
