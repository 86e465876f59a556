// Stand-in for UnityEngine.Events.UnityEvent: a list of listeners called by Invoke (no Inspector-set listeners here).
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public abstract class UnityEventBase
	{
	}

	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> listeners_ = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners_.Add(call);
		}

		public void RemoveListener(UnityAction call)
		{
			listeners_.Remove(call);
		}

		public void RemoveAllListeners()
		{
			listeners_.Clear();
		}

		public void Invoke()
		{
			foreach (UnityAction call in listeners_.ToArray())
			{
				call();
			}
		}
	}
}
