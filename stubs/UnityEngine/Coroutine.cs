// Stand-in for the Unity engine (UnityEngine): a plain working replacement so the game's scripts run.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// Everything here loads at once, so an operation is done as soon as it exists.
	public class AsyncOperation : YieldInstruction { }

	// A running coroutine. The engine resumes it once per frame according to what it last yielded.
	public sealed class Coroutine : YieldInstruction
	{
		enum Wait { Frame, Seconds, EndOfFrame, Child }

		internal static readonly List<Coroutine> all = new List<Coroutine>();

		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal bool done;
		Wait wait;
		int readyFrame;
		double until;
		Coroutine child;
		readonly List<Coroutine> waiters = new List<Coroutine>();

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		// Runs the routine at once up to its first yield.
		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine(owner, routine);
			all.Add(c);
			c.Step();
			return c;
		}

		void Step()
		{
			while (!done)
			{
				bool more;
				try { more = routine.MoveNext(); }
				catch (Exception e) { Engine.Exception(e); more = false; }
				if (!more) { Finish(); return; }
				object y = routine.Current;
				if (y is IEnumerator)
				{
					// a nested routine runs as a sub-coroutine; the parent goes on when it ends
					Coroutine sub = new Coroutine(owner, (IEnumerator)y);
					all.Add(sub);
					sub.Step();
					if (sub.done) continue;
					WaitFor(sub);
					return;
				}
				Coroutine co = y as Coroutine;
				if (co != null && !co.done) { WaitFor(co); return; }
				if (y is WaitForSeconds)
				{
					wait = Wait.Seconds;
					until = Time.preciseTime + ((WaitForSeconds)y).seconds;
					readyFrame = Engine.frame + 1;
				}
				else if (y is WaitForEndOfFrame)
				{
					wait = Wait.EndOfFrame;
					readyFrame = Engine.inEndOfFrame ? Engine.frame + 1 : Engine.frame;
				}
				else
				{
					// null, a finished Coroutine, WWW, AsyncOperation and anything else: next frame
					wait = Wait.Frame;
					readyFrame = Engine.frame + 1;
				}
				return;
			}
		}

		void WaitFor(Coroutine c)
		{
			wait = Wait.Child;
			child = c;
			c.waiters.Add(this);
		}

		void Finish()
		{
			done = true;
			Coroutine[] ws = waiters.ToArray();
			waiters.Clear();
			foreach (Coroutine w in ws)
			{
				if (w.done || w.child != this) continue;
				w.child = null;
				if (w.OwnerRunning()) w.Step();
				else { w.wait = Wait.Frame; w.readyFrame = Engine.frame + 1; }
			}
		}

		bool OwnerRunning()
		{
			return !owner.wasDestroyed && owner.gameObject != null && !owner.gameObject.wasDestroyed && owner.gameObject.activeInHierarchy;
		}

		// One pass of the frame: the normal pass after Update, or the end-of-frame pass after OnGUI.
		internal static void RunPass(bool endOfFrame)
		{
			foreach (Coroutine c in all.ToArray())
			{
				if (c.done) continue;
				if (!c.OwnerRunning()) { c.Finish(); continue; }
				bool ready;
				switch (c.wait)
				{
					case Wait.Frame: ready = !endOfFrame && Engine.frame >= c.readyFrame; break;
					case Wait.Seconds: ready = !endOfFrame && Engine.frame >= c.readyFrame && Time.preciseTime + Time.Epsilon >= c.until; break;
					case Wait.EndOfFrame: ready = endOfFrame && Engine.frame >= c.readyFrame; break;
					default: ready = false; break;
				}
				if (ready) c.Step();
			}
			all.RemoveAll(c => c.done);
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			var stopped = new List<Coroutine>();
			foreach (Coroutine c in all)
				if (c.owner == (object)owner && !c.done) { c.done = true; stopped.Add(c); }
			foreach (Coroutine c in stopped) { c.done = false; c.Finish(); }
		}
	}
}
