// Stand-in for UnityEngine.Coroutine: a running coroutine (a stack of nested IEnumerators) and what it waits for.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner_;
		internal IEnumerator routine_;
		internal string methodName_;
		internal readonly Stack<IEnumerator> stack_ = new Stack<IEnumerator>();
		internal bool done_;
		// What the coroutine waits for; resumed by Coroutines.Resume when it is over.
		internal object waitFor_;
		internal float resumeTime_;
		internal int yieldFrame_;

		internal Coroutine()
		{
		}
	}
}
