/*
 * Saved state of one teddy: table id, slot and HP. IsDie applies an HP change and tracks the
 * damage taken, capped at the HP. Handler creates the handler type named in the table to run the
 * teddy's effect, while BossItem and GoldPigItem do nothing.
 */
using System;
using Qarth;

namespace SydaTia.Game
{
    public class TeddyItem : DataDirtyHandler
    {
        public int id;
        public int slotId;
        public double hp;
        public double hitDamage;
        public int rewardCount;

        public bool IsDie(double count)
        {
            // Damage counts the size of the change; e.g. hp 10 with a change of -4 gives hitDamage
            // 4 and hp 6, so the teddy is not dead.
            hitDamage += Math.Abs(count);
            //超过血量
            if (hitDamage >= hp)
                hitDamage = hp;
            hp += count;
            SetDataDirty();
			return hp <= 0;
        }

        public virtual void Handler(bool isDouble = false)
        {
			TDTeddy tdTeddy = TDTeddyTable.GetData(id);
			// The type name is the namespace prefix plus the table's handler string.
			TeddyBaseHandler handler = GameExtensions.CreateHandler<TeddyBaseHandler>("SydaTia.Game." + tdTeddy.handler);

			handler.Handler(id, isDouble);
        }
    }

	public class BossItem : TeddyItem
	{
		public override void Handler(bool isDouble = false)
		{

		}
	}

	public class GoldPigItem : TeddyItem
	{
		public GoldPigItem()
		{
			this.id = -1;
			this.slotId = -1;
			this.hp = 18;
		}

		public override void Handler(bool isDouble = false)
		{

		}
	}
}
