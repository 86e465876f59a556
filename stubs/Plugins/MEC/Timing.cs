// Stand-in for MEC Timing: runs IEnumerator<float> coroutines over the frame loop; a yielded float is a wait in seconds.
using System.Collections.Generic;
using UnityEngine;

namespace MEC
{
	public static class Timing
	{
		private static int nextId;

		/// <summary>
		/// Runs the coroutine up to its first yield at once, then on later frames.
		/// </summary>
		public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine)
		{
			TimingRunner runner = Object.FindObjectOfType<TimingRunner>();
			if (runner == null)
			{
				GameObject go = new GameObject("~TimingRunner");
				Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<TimingRunner>();
			}
			TimingRunner.Running item = new TimingRunner.Running();
			item.coroutine = coroutine;
			if (TimingRunner.Step(item))
				runner.running.Add(item);
			return new CoroutineHandle(++nextId);
		}

		/// <summary>
		/// The value to yield to wait that many seconds.
		/// </summary>
		public static float WaitForSeconds(float waitTime)
		{
			return waitTime;
		}
	}
}
