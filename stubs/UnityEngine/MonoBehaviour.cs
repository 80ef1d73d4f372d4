// Stand-in for Unity's MonoBehaviour, coroutines and yield instructions: run by the host's frame loop (Host.Step).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A game script: gets Unity's messages by name; runs coroutines and delayed calls.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awake;
		internal bool m_Started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			Host.m_Coroutines.Add(c);
			c.Advance();
			return c;
		}

		/// <summary>Starts the coroutine method of that name (any visibility).</summary>
		public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Host.Call(this, methodName));

		public void StopAllCoroutines()
		{
			Host.m_Coroutines.ForEach(c => c.m_Done |= c.m_Owner == this);
		}

		/// <summary>Calls the method of that name after the time (scaled seconds), from the frame loop.</summary>
		public void Invoke(string methodName, float time)
		{
			Host.m_Invokes.Add(new Host.Invocation { m_Owner = this, m_Method = methodName, m_At = Time.time + time });
		}
	}

	/// <summary>Base of the things a coroutine may yield.</summary>
	public class YieldInstruction
	{
	}

	/// <summary>Waits the given scaled seconds.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	/// <summary>Waits the given unscaled seconds.</summary>
	public class WaitForSecondsRealtime : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSecondsRealtime(float time)
		{
			m_Seconds = time;
		}
	}

	/// <summary>A running coroutine: a stack of nested enumerators and what the top one waits for.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_Owner;
		internal bool m_Done;
		readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		object m_Wait;
		float m_Until;
		int m_Frame = -1;
		bool m_Go = true;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_Owner = owner;
			m_Stack.Push(routine);
			m_Done = routine == null;
		}

		bool Waiting
		{
			get
			{
				if (m_Frame == Time.frameCount)
				{
					return true;
				}
				if (m_Wait is WaitForSeconds)
				{
					return Time.time < m_Until - 1e-5f;
				}
				if (m_Wait is WaitForSecondsRealtime)
				{
					return Time.unscaledTime < m_Until - 1e-5f;
				}
				return m_Wait is Coroutine c && !c.m_Done;
			}
		}

		/// <summary>Runs until the next yield that has to wait; a yielded IEnumerator runs nested.</summary>
		internal void Advance()
		{
			while (!m_Done && (m_Go || !Waiting))
			{
				m_Go = false;
				IEnumerator top = m_Stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					m_Done = true;
					return;
				}
				if (!more)
				{
					m_Stack.Pop();
					m_Done = m_Stack.Count == 0;
					m_Go = true;
					continue;
				}
				m_Wait = top.Current;
				m_Frame = Time.frameCount;
				if (m_Wait is IEnumerator nested)
				{
					m_Stack.Push(nested);
					m_Go = true;
				}
				m_Until = m_Wait is WaitForSeconds w ? Time.time + w.m_Seconds
					: m_Wait is WaitForSecondsRealtime r ? Time.unscaledTime + r.m_Seconds : 0f;
			}
		}
	}
}
