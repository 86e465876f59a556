// Stand-in for Unity's Invoke/InvokeRepeating timers: calls a behaviour's method by name on scaled Time.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Invokes
	{
		sealed class Entry
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float due;
			internal float repeat;
			internal bool cancelled;
		}

		static readonly List<Entry> entries_ = new List<Entry>();

		internal static void Reset()
		{
			entries_.Clear();
		}

		internal static void Add(MonoBehaviour owner, string method, float time, float repeat)
		{
			Entry e = new Entry();
			e.owner = owner;
			e.method = method;
			e.due = Time.time + time;
			e.repeat = repeat;
			entries_.Add(e);
		}

		internal static void Cancel(MonoBehaviour owner, string method)
		{
			foreach (Entry e in entries_.ToArray())
			{
				if (ReferenceEquals(e.owner, owner) && (method == null || e.method == method))
				{
					e.cancelled = true;
					entries_.Remove(e);
				}
			}
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			foreach (Entry e in entries_)
			{
				if (ReferenceEquals(e.owner, owner) && (method == null || e.method == method))
				{
					return true;
				}
			}
			return false;
		}

		// Called once per frame: runs every timer that is due.
		internal static void Run()
		{
			foreach (Entry e in entries_.ToArray())
			{
				if (e.cancelled || e.due > Time.time)
				{
					continue;
				}
				if (e.owner == null)
				{
					entries_.Remove(e);
					continue;
				}
				if (e.repeat > 0f)
				{
					e.due += e.repeat;
				}
				else
				{
					entries_.Remove(e);
				}
				MethodInfo m = Lifecycle.FindMethod(e.owner.GetType(), e.method, 0);
				if (m == null)
				{
					Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
					continue;
				}
				if (e.owner.gameObject.activeInHierarchy)
				{
					Lifecycle.Invoke(e.owner, m, new object[0]);
				}
			}
		}
	}
}
