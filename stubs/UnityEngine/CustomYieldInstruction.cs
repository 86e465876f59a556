// Stand-in for UnityEngine.CustomYieldInstruction, WaitUntil/WaitWhile and WaitForSecondsRealtime (unscaled Time): the coroutine waits while keepWaiting is true.
using System;
using System.Collections;

namespace UnityEngine
{
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return keepWaiting;
		}

		public void Reset()
		{
		}
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate_;

		public WaitUntil(Func<bool> predicate)
		{
			predicate_ = predicate;
		}

		public override bool keepWaiting
		{
			get { return !predicate_(); }
		}
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate_;

		public WaitWhile(Func<bool> predicate)
		{
			predicate_ = predicate;
		}

		public override bool keepWaiting
		{
			get { return predicate_(); }
		}
	}

	public sealed class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float waitUntil_;

		public WaitForSecondsRealtime(float time)
		{
			waitUntil_ = Time.realtimeSinceStartup + time;
		}

		public override bool keepWaiting
		{
			get { return Time.realtimeSinceStartup < waitUntil_; }
		}
	}
}
