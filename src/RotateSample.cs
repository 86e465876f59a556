/*
 * Starts an endless back-and-forth iTween rotation about x, with eased motion and a short delay,
 * when the object starts.
 */
using UnityEngine;

public class RotateSample : MonoBehaviour
{
		void Start ()
		{
				iTween.RotateBy (gameObject, iTween.Hash ("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
		}
}
