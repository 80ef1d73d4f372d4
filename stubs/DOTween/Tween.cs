// Stand-in for DOTween (DG.Tweening) tweens: Tween, Tweener and Sequence, timed on the host's frame loop.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
	/// <summary>Easing curves the game uses.</summary>
	public enum Ease
	{
		Linear, InSine, InOutSine, InOutQuad, OutQuad, OutCubic, InQuart, OutQuart, OutQuint, InBack, OutBack, InOutBounce
	}

	/// <summary>How a loop starts again: from the start, or played backwards.</summary>
	public enum LoopType
	{
		Restart, Yoyo
	}

	/// <summary>How rotation tweens read their end angles.</summary>
	public enum RotateMode
	{
		Fast, FastBeyond360, LocalAxisAdd
	}

	/// <summary>A timed animation with delay, loops, ease and a completion callback.</summary>
	public abstract class Tween
	{
		internal object m_Target;
		internal float m_Duration;
		internal float m_Delay;
		internal int m_Loops = 1;
		internal LoopType m_LoopType;
		internal Ease m_Ease = Ease.OutQuad;
		internal Action m_OnComplete;
		internal bool m_Nested;
		internal float m_At;
		internal bool m_Killed;
		private bool m_Paused;
		private bool m_Started;
		private bool m_Complete;
		private float m_Waited;
		private float m_Time;
		private int m_Loop;

		internal Tween(object target, float duration)
		{
			m_Target = target;
			m_Duration = duration;
			DOTween.Add(this);
		}

		/// <summary>Time taken inside a sequence: delay plus its loops (an endless loop counts once).</summary>
		internal float FullDuration
		{
			get { return m_Delay + m_Duration * Math.Max(m_Loops, 1); }
		}

		/// <summary>True when the target was a Unity object that has been destroyed.</summary>
		internal bool TargetGone
		{
			get { return m_Target is UnityEngine.Object o && o == null; }
		}

		public void Kill()
		{
			m_Killed = true;
		}

		public void Pause()
		{
			m_Paused = true;
		}

		public void Play()
		{
			m_Paused = false;
		}

		/// <summary>Captures start values when the tween first runs.</summary>
		internal virtual void Startup()
		{
		}

		/// <summary>Shows the tween at eased fraction e of one loop, moving forward or backward in time.</summary>
		internal abstract void Apply(float e, bool forward);

		/// <summary>A frame of a top-level tween: waits out the delay, advances, and is killed once complete.</summary>
		internal void Tick(float dt)
		{
			if (m_Paused)
			{
				return;
			}
			if (m_Waited < m_Delay)
			{
				m_Waited += dt;
				if (m_Waited < m_Delay)
				{
					return;
				}
				dt = m_Waited - m_Delay;
			}
			Goto(m_Time + dt);
			if (m_Complete)
			{
				Kill();
			}
		}

		/// <summary>Moves a tween held by a sequence to time t from its place there (delay included).</summary>
		internal void Seek(float t)
		{
			Goto(Math.Max(0f, t - m_Delay));
		}

		private void Goto(float time)
		{
			if (!m_Started)
			{
				m_Started = true;
				Startup();
			}
			int loops = m_Loops == 0 || (m_Loops < 0 && m_Nested) ? 1 : m_Loops;
			bool end = loops > 0 && time >= m_Duration * loops;
			if (end)
			{
				time = m_Duration * loops;
			}
			int loop = end ? loops - 1 : (m_Duration > 0f ? (int)(time / m_Duration) : 0);
			float t = end ? m_Duration : time - loop * m_Duration;
			bool forward = time >= m_Time;
			if (loop != m_Loop)
			{
				Render(m_Loop, forward ? m_Duration : 0f, forward);
				if (m_LoopType == LoopType.Restart)
				{
					Render(loop, forward ? 0f : m_Duration, !forward);
				}
			}
			Render(loop, t, forward);
			m_Loop = loop;
			m_Time = time;
			if (end && !m_Complete)
			{
				m_Complete = true;
				if (m_OnComplete != null)
				{
					m_OnComplete();
				}
			}
			m_Complete = end;
		}

		private void Render(int loop, float t, bool forward)
		{
			bool back = m_LoopType == LoopType.Yoyo && loop % 2 == 1;
			float pos = back ? m_Duration - t : t;
			Apply(m_Duration > 0f ? Eval(m_Ease, pos / m_Duration) : (back ? 0f : 1f), forward != back);
		}

		private static float Eval(Ease ease, float t)
		{
			const float c1 = 1.70158f;
			float u = 1f - t;
			switch (ease)
			{
				case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
				case Ease.InOutSine: return (1f - (float)Math.Cos(t * Math.PI)) / 2f;
				case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * u * u;
				case Ease.OutQuad: return 1f - u * u;
				case Ease.OutCubic: return 1f - u * u * u;
				case Ease.InQuart: return t * t * t * t;
				case Ease.OutQuart: return 1f - u * u * u * u;
				case Ease.OutQuint: return 1f - u * u * u * u * u;
				case Ease.InBack: return t * t * ((c1 + 1f) * t - c1);
				case Ease.OutBack: return 1f - u * u * ((c1 + 1f) * u - c1);
				case Ease.InOutBounce: return t < 0.5f ? (1f - Bounce(1f - 2f * t)) / 2f : (1f + Bounce(2f * t - 1f)) / 2f;
				default: return t;
			}
		}

		private static float Bounce(float x)
		{
			const float n = 7.5625f, d = 2.75f;
			if (x < 1f / d)
			{
				return n * x * x;
			}
			if (x < 2f / d)
			{
				x -= 1.5f / d;
				return n * x * x + 0.75f;
			}
			if (x < 2.5f / d)
			{
				x -= 2.25f / d;
				return n * x * x + 0.9375f;
			}
			x -= 2.625f / d;
			return n * x * x + 0.984375f;
		}
	}

	/// <summary>A tween of one value of one target: the setup captures the start value and returns the setter for a fraction.</summary>
	public class Tweener : Tween
	{
		private readonly Func<Action<float>> m_Setup;
		private Action<float> m_Set;

		internal Tweener(object target, float duration, Func<Action<float>> setup) : base(target, duration)
		{
			m_Setup = setup;
		}

		internal override void Startup()
		{
			m_Set = m_Setup();
		}

		internal override void Apply(float e, bool forward)
		{
			if (!TargetGone)
			{
				m_Set(e);
			}
		}
	}

	/// <summary>A timeline of tweens played as one tween (linear ease unless set).</summary>
	public class Sequence : Tween
	{
		private readonly List<Tween> m_Items = new List<Tween>();
		private float m_LastAt;
		private float m_Prev;

		internal Sequence() : base(null, 0f)
		{
			m_Ease = Ease.Linear;
		}

		public Sequence Append(Tween t)
		{
			return Insert(m_Duration, t);
		}

		/// <summary>Starts t together with the last tween or interval added.</summary>
		public Sequence Join(Tween t)
		{
			return Insert(m_LastAt, t);
		}

		public Sequence AppendInterval(float interval)
		{
			m_LastAt = m_Duration;
			m_Duration += interval;
			return this;
		}

		private Sequence Insert(float at, Tween t)
		{
			t.m_Nested = true;
			t.m_At = at;
			m_LastAt = at;
			m_Items.Add(t);
			m_Duration = Math.Max(m_Duration, at + t.FullDuration);
			return this;
		}

		/// <summary>Shows every tween whose span (after its delay) was reached or passed since the last time, in the direction of travel.</summary>
		internal override void Apply(float e, bool forward)
		{
			float time = e * m_Duration;
			float lo = Math.Min(m_Prev, time), hi = Math.Max(m_Prev, time);
			for (int k = 0; k < m_Items.Count; k++)
			{
				Tween t = m_Items[forward ? k : m_Items.Count - 1 - k];
				if (!t.m_Killed && t.m_At + t.m_Delay <= hi && t.m_At + t.FullDuration >= lo)
				{
					t.Seek(time - t.m_At);
				}
			}
			m_Prev = time;
		}
	}
}
