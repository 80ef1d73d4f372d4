/*
 * Eight IBaseHandler implementations each grant a reward given by amount. The four metal-coin
 * handlers and the token handler pick a path on force: when set, the value is credited to saved
 * game data at once; otherwise physical coins are spawned in the machine and only pay out later
 * when they fall. The three skill handlers ignore force and add amount to one GameData skill timer
 * each.
 */
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class AddBronzeHandler : IBaseHandler
    {
        public void Handler(int amount, bool force)
        {
            if (force)
            {
                // The forced path skips the machine and credits cap-coin slot 0 directly; this
                // file maps slots 0 to 3 to bronze, copper, silver and gold.
                DataClassHandler<GameData>.data.AddCapCoinCount(0, amount);
            }
            else
            {
                TMonoSingleton<MachineMgr>.S.SpawnCoin(amount, CoinType.BronzeCoin);
            }
        }
    }

    public class AddCoinHandler : IBaseHandler
    {
        public void Handler(int amount, bool force)
        {
            if (force)
            {
                // Forced tokens get no coin-slot buff, unlike the spawned path below.
                PlayerInfoMgr.AddTokens(amount);
            }
            else
            {
                // The slot buff scales the spawn count, rounded up: amount 5 with a multiplier of
                // 1.3 gives 6.5, so 7 coins spawn.
                TMonoSingleton<MachineMgr>.S.SpawnCoin(Mathf.CeilToInt(amount * DataClassHandler<GameData>.data.BuffMoreCoinSlot()), CoinType.Coin);
            }
        }
    }

    public class AddCopperHandler : IBaseHandler
    {
        public void Handler(int amount, bool force)
        {
            if (force)
            {
                DataClassHandler<GameData>.data.AddCapCoinCount(1, amount);
            }
            else
            {
                TMonoSingleton<MachineMgr>.S.SpawnCoin(amount, CoinType.CopperCoin);
            }
        }
    }

    public class AddDropHandler : IBaseHandler
    {
        public void Handler(int amount, bool force)
        {
            // Skill timer type 2; force has no effect here, and obs and push use types 0 and 1.
            DataClassHandler<GameData>.data.GetSkillTimerByType(2).AddCount(amount);
        }
    }

    public class AddGoldHandler : IBaseHandler
    {
        public void Handler(int amount, bool force)
        {
            if (force)
            {
                DataClassHandler<GameData>.data.AddCapCoinCount(3, amount);
            }
            else
            {
                TMonoSingleton<MachineMgr>.S.SpawnCoin(amount, CoinType.GoldCoin);
            }
        }
    }

    public class AddObsHandler : IBaseHandler
    {
        public void Handler(int amount, bool force)
        {
            DataClassHandler<GameData>.data.GetSkillTimerByType(0).AddCount(amount);
        }
    }

    public class AddPushHandler : IBaseHandler
    {
        public void Handler(int amount, bool force)
        {
            DataClassHandler<GameData>.data.GetSkillTimerByType(1).AddCount(amount);
        }
    }

    public class AddSilverHandler : IBaseHandler
    {
        public void Handler(int amount, bool force)
        {
            if (force)
            {
                DataClassHandler<GameData>.data.AddCapCoinCount(2, amount);
            }
            else
            {
                TMonoSingleton<MachineMgr>.S.SpawnCoin(amount, CoinType.SilverCoin);
            }
        }
    }
}
