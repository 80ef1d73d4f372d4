/*
 * Exposes the saved player currencies (tokens, cash and crystal fragments) as static members over
 * the shared GameData, which the constructor loads and sets to auto-save. Each Add method rejects
 * a negative amount that would take its balance below zero and returns false. Otherwise it applies
 * the change, sends an event and returns true.
 */
using UnityEngine;
using Qarth;

namespace SydaTia.Game
{
    public class PlayerInfoMgr : DataClassHandler<GameData>
    {
        public PlayerInfoMgr()
        {
            Load();
            this.EnableAutoSave();
        }
        public static EventSystem itemEventSystem = new EventSystem();

        public static DataDirtyRecorder dataDirtyRecorder = new DataDirtyRecorder();

        public static int playerTokens
        {
            get { return  m_Data.GetTokens(); }
        }

        public static float playerCashs
        {
            get { return m_Data.GetCashs(); }
        }

        public static long playerCrystal
        {
            get { return m_Data.GetCrystalFragmentCount(); }
        }

        public static bool AddCash(float count)
        {
            // For example, with 3 cash, AddCash(-5) gives 3 - 5 < 0, so MoneyNotEnough is sent and
            // nothing changes. An amount of zero returns true without an event.
            if (count < 0 && playerCashs + count < 0)
            {
                TSingleton<EventSystem>.S.Send(EventID.MoneyNotEnough, 0);
                return false;
            }
            if (count != 0f)
            {
                m_Data.AddCashCount(count);
                TSingleton<EventSystem>.S.Send(EventID.OnCashsAdd, count);
            }

            return true;
        }

        public static bool AddTokens(int count)
        {
            if (count < 0 && playerTokens + count < 0)
            {
                TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("NoCoins"));
                TSingleton<EventSystem>.S.Send(EventID.MoneyNotEnough, 0);
                return false;
            }

            m_Data.AddTokenCount(count);
            TSingleton<EventSystem>.S.Send(EventID.OnTokensAdd, count);
            // Any accepted token change made while the level is waiting reloads the current level
            // id.
            if (TSingleton<LevelMgr>.S.LevelState == LevelState.Waiting)
            {
                TSingleton<LevelMgr>.S.LoadLevel(data.levelId, false);
            }
            return true;
        }

        public static bool AddCrystal(long count)
        {
            // A crystal shortage shows a message but sends no MoneyNotEnough event.
            if (count < 0 && playerCrystal + count < 0)
            {
                TSingleton<FloatMessage>.S.ShowMsg(TDLanguageTable.Get("NoCrystal"));
                return false;
            }

            m_Data.AddCrystalFragmentCount(count);
            TSingleton<EventSystem>.S.Send(EventID.OnCystalAdd, count);
            return true;
        }
    }
}
