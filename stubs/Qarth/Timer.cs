// Stands in for Qarth's Timer: callbacks after an interval on scaled or unscaled time, repeated, cancellable.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Qarth
{
	/// <summary>Posts timed callbacks (never in the frame of posting); a repeat count of -1 repeats until cancelled; the callback gets the tick count.</summary>
	public class Timer : TMonoSingleton<Timer>
	{
		/// <summary>One posted timer.</summary>
		private class Item
		{
			public int id;
			public Action<int> callback;
			public float interval;
			public float due;
			public int repeat;
			public int count;
			public int frame;
			public bool scaled;
		}

		private List<Item> m_Items = new List<Item>();
		private int m_NextId = 1;

		public int Post2Scale(Action<int> callback, float interval, int repeatCount = 1)
		{
			return Post(callback, interval, repeatCount, true);
		}

		public int Post2Really(Action<int> callback, float interval, int repeatCount = 1)
		{
			return Post(callback, interval, repeatCount, false);
		}

		public void Cancel(int id)
		{
			m_Items.RemoveAll(item => item.id == id);
		}

		private int Post(Action<int> callback, float interval, int repeatCount, bool scaled)
		{
			Item item = new Item { id = m_NextId++, frame = Time.frameCount, callback = callback, interval = Mathf.Max(0f, interval), repeat = repeatCount, scaled = scaled };
			item.due = Now(scaled) + item.interval;
			m_Items.Add(item);
			return item.id;
		}

		private static float Now(bool scaled)
		{
			return scaled ? Time.time : Time.unscaledTime;
		}

		private void Update()
		{
			foreach (Item item in m_Items.ToArray())
			{
				if (!m_Items.Contains(item) || item.frame == Time.frameCount || Now(item.scaled) + 0.0001f < item.due)
				{
					continue;
				}
				item.count++;
				if (item.repeat > 0 && item.count >= item.repeat)
				{
					m_Items.Remove(item);
				}
				else
				{
					item.due = Mathf.Max(item.due + item.interval, Now(item.scaled));
				}
				if (item.callback != null)
				{
					item.callback(item.count);
				}
			}
		}
	}
}
