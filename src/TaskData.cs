/*
 * Task progress kept as two id lists: targetTeddyIds to reach and currentTeddyIds already reached.
 * CheckTask records a target id once and sends UpdateTask. It sends OnCompleteTask whenever the
 * reached count is at least the target count. InitData fills only the lists a loaded save lacks,
 * so saved progress survives, while ReloadTask resets both.
 */
using System;
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
	public class TaskData : DataDirtyHandler
    {
		public int taskId;

		public List<int> currentTeddyIds;
		public List<int> targetTeddyIds;

		public void InitWithEmptyData()
		{
			ReloadTask();
		}

		public void InitData()
		{
			if (targetTeddyIds == null)
			{
				GetTargetGoalIds();
				SetDataDirty();
			}
			if (currentTeddyIds == null)
			{
				currentTeddyIds = new List<int>();
				SetDataDirty();
			}
		}

		public List<int> GetTargetGoalIds()
		{
			if (targetTeddyIds == null)
			{
				targetTeddyIds = new List<int>();
			}
			// The list is cleared in place, so a reference returned earlier also sees the reset.
			targetTeddyIds.Clear();
			SetDataDirty();

			return targetTeddyIds;
		}

		public void ReloadTask()
		{
			GetTargetGoalIds();

			currentTeddyIds = new List<int>();

			TSingleton<EventSystem>.S.Send(EventID.UpdateTask);

			SetDataDirty();
		}

		public void CheckTask(int achiveId = 0)
		{
			if (targetTeddyIds.Contains(achiveId) && !currentTeddyIds.Contains(achiveId))
			{
				currentTeddyIds.Add(achiveId);

				SetDataDirty();
				TSingleton<EventSystem>.S.Send(EventID.UpdateTask, achiveId);
			}
			// This check runs on every call, even when nothing was added; with 0 targets and 0
			// reached, OnCompleteTask is sent every time.
			if (targetTeddyIds.Count <= currentTeddyIds.Count)
			{
				TSingleton<EventSystem>.S.Send(EventID.OnCompleteTask);
			}
		}

		public bool IsGetGoal(int achieveId)
		{
			return currentTeddyIds.Contains(achieveId);
		}
	}
}
