// Stand-in for MEC's extension methods: CancelWith ties a coroutine to a GameObject.
using System.Collections.Generic;
using UnityEngine;

public static class MECExtensionMethods
{
	/// <summary>
	/// Ends the coroutine as soon as the object is destroyed or inactive.
	/// </summary>
	public static IEnumerator<float> CancelWith(this IEnumerator<float> coroutine, GameObject gameObject)
	{
		while (gameObject != null && gameObject.activeInHierarchy && coroutine.MoveNext())
		{
			yield return coroutine.Current;
		}
	}
}
