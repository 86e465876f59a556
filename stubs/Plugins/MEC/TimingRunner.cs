// Stand-in for MEC's frame driver: a hidden component that holds the coroutines and steps them every frame.
using System.Collections.Generic;
using UnityEngine;

namespace MEC
{
	public class TimingRunner : MonoBehaviour
	{
		internal class Running
		{
			public IEnumerator<float> coroutine;
			public float wait;
		}

		internal List<Running> running = new List<Running>();

		/// <summary>
		/// Steps the coroutine once; false when it has ended. The yielded float is the wait before
		/// the next step.
		/// </summary>
		internal static bool Step(Running item)
		{
			if (!item.coroutine.MoveNext())
				return false;
			item.wait = item.coroutine.Current;
			return true;
		}

		void Update()
		{
			foreach (Running item in running.ToArray())
			{
				item.wait -= Time.deltaTime;
				if (item.wait > 0f)
					continue;
				if (!Step(item))
					running.Remove(item);
			}
		}
	}
}
