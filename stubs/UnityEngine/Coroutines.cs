// Stand-in for Unity's engine: coroutines and their yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal static readonly List<Coroutine> running = new List<Coroutine>();
		static long ticks;
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		Coroutine waiter;
		// What it waits for: null (the next frame), WaitForSeconds, WaitForEndOfFrame or an inner Coroutine.
		object wait;
		double until;
		int frame;
		long tick;
		bool done;

		Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine(owner, routine);
			running.Add(c);
			c.Step();
			return c;
		}

		internal static void Stop(Predicate<Coroutine> match)
		{
			foreach (Coroutine c in running.FindAll(match))
			{
				c.done = true;
			}
			running.RemoveAll(match);
		}

		// Runs to the next yield; an inner IEnumerator or Coroutine is waited for.
		void Step()
		{
			while (!done)
			{
				bool more;
				try
				{
					more = routine.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogError(e);
					more = false;
				}
				if (done)
				{
					return;
				}
				if (!more)
				{
					done = true;
					running.Remove(this);
					Coroutine w = waiter;
					waiter = null;
					w?.Step();
					return;
				}
				object y = routine.Current;
				if (y is IEnumerator inner)
				{
					y = Start(owner, inner);
				}
				if (y is Coroutine c)
				{
					if (c.done)
					{
						continue;
					}
					c.waiter = this;
				}
				wait = y;
				frame = Time.frameCount;
				tick = ++ticks;
				until = Time.clock + (y is WaitForSeconds s ? s.seconds : 0f);
				return;
			}
		}

		// After Update (endOfFrame false): those waiting on null or on elapsed seconds; at the end of the frame: WaitForEndOfFrame.
		internal static void Resume(bool endOfFrame)
		{
			long start = ticks;
			foreach (Coroutine c in running.ToArray())
			{
				bool ready = endOfFrame
					? c.wait is WaitForEndOfFrame && c.tick <= start
					: !(c.wait is WaitForEndOfFrame) && !(c.wait is Coroutine) && c.frame < Time.frameCount && Time.clock >= c.until;
				if (ready && !c.done)
				{
					c.Step();
				}
			}
		}
	}
}
