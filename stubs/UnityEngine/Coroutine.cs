// Stand-in for the engine's coroutines and what they yield: null or 0 (the next frame), WaitForSeconds (on
// Time.time), WaitForEndOfFrame, a WWW (until done), another Coroutine or IEnumerator (until it ends).
using System;
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal string m_Name;
		internal bool m_Done;
		Coroutine m_Waiter;
		IEnumerator m_Routine;
		object m_Wait;
		float m_Until;
		int m_Frame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			m_Owner = owner;
			m_Routine = routine;
			m_Name = name;
		}

		// Steps once a frame at most, except to go on at the end of the frame it asked for.
		internal bool Ready(bool endOfFrame)
		{
			if (m_Done || m_Owner.m_Destroyed)
				return false;
			if (m_Wait is WaitForEndOfFrame)
				return endOfFrame;
			if (endOfFrame || m_Frame == Time.frameCount)
				return false;
			switch (m_Wait)
			{
				case WaitForSeconds _:
					return Time.time >= m_Until;
				case WWW www:
					return www.isDone;
				case Coroutine inner:
					return inner.m_Done;
				default:
					return true;
			}
		}

		internal void Resume()
		{
			m_Frame = Time.frameCount;
			try
			{
				if (!m_Routine.MoveNext())
				{
					m_Done = true;
					// the one that waits on this goes on at once, as the engine does
					if (m_Waiter != null && !m_Waiter.m_Done && !m_Waiter.m_Owner.m_Destroyed)
						m_Waiter.Resume();
					return;
				}
			}
			catch (Exception e)
			{
				m_Done = true;
				Debug.LogException(e);
				return;
			}
			m_Wait = m_Routine.Current;
			if (m_Wait is WaitForSeconds wait)
				m_Until = Time.time + wait.m_Seconds;
			else if (m_Wait is IEnumerator routine)
				m_Wait = m_Owner.Begin(routine, null);
			if (m_Wait is Coroutine inner)
				inner.m_Waiter = this;
		}
	}
}
