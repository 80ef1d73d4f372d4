/*
 * Saved skill state: a count, plus a timestamp refreshed whenever the count goes down, which
 * SkillTimer uses to measure the cooldown.
 */
using Qarth;

namespace SydaTia.Game
{
	public class SkillData : DataDirtyHandler
	{
		public int type;
		public int count;
		public string timeStamp;

		public SkillData() 
		{
			SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
		}

		public void AddCount(int amount) 
		{
			if (amount < 0)
			{
				timeStamp = GameExtensions.GetTimeStamp();
			}
			
			count += amount;
			SetDataDirty();
			
		}
	}
}
