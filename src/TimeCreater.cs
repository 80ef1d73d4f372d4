/*
 * Timer that calls the virtual Create each time a randomized countdown runs out. Subclasses
 * override Create, and the owner drives the timer by calling Tick with elapsed time.
 */
using Qarth;
using System;

namespace SydaTia.Game
{
    public class TimeCreater{
        float m_BaseTime;
        float m_CalcTimer;
        bool isInit = false;
        public TimeCreater(float time){
            Init(time);
        }
        public void Init(float time){
            m_BaseTime = time;
            Reset();
            isInit = true;
        }
        public void Tick(float dt){
            if (!isInit)
            {
                return;
            }
            if (m_CalcTimer>0)
            {
                m_CalcTimer -= dt;
                if (m_CalcTimer<=0)
                {
                    Reset();
                    Create();
                }
            }
        }

        public void Reset(){
            // Sets the countdown to the base time plus up to ±5%. A base of 10 gives between 9.5
            // and 10.5. A base of 0 gives 0, and Tick then never counts down.
            m_CalcTimer = m_BaseTime + RandomHelper.Range(-m_BaseTime*0.05f,m_BaseTime*0.05f);
        }

        public void ResetCreateTime(float time)
        {
            // This changes only the base; the new value applies from the next Reset.
            m_BaseTime = time;
        }

        public void Alloe(){
            m_CalcTimer = 0.1f;
        }

        public virtual void Create(){
        }

    }
}
