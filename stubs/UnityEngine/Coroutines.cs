// Stand-in for Unity's coroutine scheduler: runs each coroutine to its first yield at once, then resumes it
// in the frame loop when what it yielded is over (null: next frame; WaitForSeconds: on scaled Time;
// WaitForEndOfFrame: at the end of the frame; Coroutine/AsyncOperation: when done; WWW: when done, next frame at the earliest; IEnumerator and
// CustomYieldInstruction (WWW, WaitUntil, ...): run nested).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Coroutines
	{
		static readonly List<Coroutine> running_ = new List<Coroutine>();

		internal static void Reset()
		{
			running_.Clear();
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
			{
				Debug.LogError("Coroutine couldn't be started: the routine is null");
				return null;
			}
			if (owner == null || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + (ReferenceEquals(owner, null) ? "" : owner.name) + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.owner_ = owner;
			co.routine_ = routine;
			co.methodName_ = methodName;
			co.stack_.Push(routine);
			running_.Add(co);
			Step(co);
			return co;
		}

		// Advances the coroutine until it yields something to wait for, or ends.
		static void Step(Coroutine co)
		{
			co.waitFor_ = null;
			while (!co.done_)
			{
				IEnumerator top = co.stack_.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish(co);
					return;
				}
				if (co.done_)
				{
					return;
				}
				if (!more)
				{
					co.stack_.Pop();
					if (co.stack_.Count == 0)
					{
						Finish(co);
						ResumeWaitingOn(co);
						return;
					}
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator && !(y is Coroutine) && !(y is WWW))
				{
					co.stack_.Push((IEnumerator)y);
					continue;
				}
				co.waitFor_ = y;
				co.yieldFrame_ = Time.frameCount;
				WaitForSeconds wait = y as WaitForSeconds;
				if (wait != null)
				{
					co.resumeTime_ = Time.time + wait.seconds_;
				}
				return;
			}
		}

		// A coroutine that yielded this one goes on as soon as it has run to its end.
		static void ResumeWaitingOn(Coroutine finished)
		{
			foreach (Coroutine co in running_.ToArray())
			{
				if (!co.done_ && ReferenceEquals(co.waitFor_, finished) && co.owner_ != null && co.owner_.gameObject.activeInHierarchy)
				{
					Step(co);
				}
			}
		}

		static void Finish(Coroutine co)
		{
			co.done_ = true;
			co.stack_.Clear();
			running_.Remove(co);
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object w = co.waitFor_;
			if (w is WaitForEndOfFrame)
			{
				return endOfFrame;
			}
			if (endOfFrame)
			{
				return false;
			}
			if (w is WaitForSeconds)
			{
				return Time.time >= co.resumeTime_ && co.yieldFrame_ < Time.frameCount;
			}
			if (w is Coroutine)
			{
				return ((Coroutine)w).done_;
			}
			if (w is AsyncOperation)
			{
				return ((AsyncOperation)w).isDone;
			}
			// A download is never over within the frame that asked for it.
			if (w is WWW)
			{
				return ((WWW)w).isDone && co.yieldFrame_ < Time.frameCount;
			}
			// null or any other value: the next frame.
			return co.yieldFrame_ < Time.frameCount;
		}

		// Called by the frame loop after Update (endOfFrame false) and at the end of the frame (true).
		internal static void Resume(bool endOfFrame)
		{
			foreach (Coroutine co in running_.ToArray())
			{
				if (co.done_)
				{
					continue;
				}
				if (co.owner_ == null || !co.owner_.gameObject.activeInHierarchy)
				{
					Finish(co);
					continue;
				}
				if (Ready(co, endOfFrame))
				{
					Step(co);
				}
			}
		}

		internal static void Stop(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine co in running_.ToArray())
			{
				if (ReferenceEquals(co.owner_, owner) && co.routine_ == routine)
				{
					Finish(co);
				}
			}
		}

		internal static void Stop(MonoBehaviour owner, Coroutine routine)
		{
			if (routine != null && ReferenceEquals(routine.owner_, owner))
			{
				Finish(routine);
			}
		}

		internal static void Stop(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in running_.ToArray())
			{
				if (ReferenceEquals(co.owner_, owner) && co.methodName_ == methodName)
				{
					Finish(co);
				}
			}
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine co in running_.ToArray())
			{
				if (ReferenceEquals(co.owner_, owner))
				{
					Finish(co);
				}
			}
		}
	}
}
