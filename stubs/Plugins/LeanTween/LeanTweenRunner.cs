// Stand-in for LeanTween's frame driver: a hidden component that holds the tweens and advances them each frame.
using System.Collections.Generic;
using UnityEngine;

public class LeanTweenRunner : MonoBehaviour
{
	internal List<LTDescr> tweens = new List<LTDescr>();

	void Update()
	{
		foreach (LTDescr tween in tweens.ToArray())
		{
			if (tween.done)
				continue;
			tween.step(Time.deltaTime);
			if (tween.done)
				tweens.Remove(tween);
		}
	}
}
