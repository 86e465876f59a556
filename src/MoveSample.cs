/*
 * Starts an endless back-and-forth iTween move along x, with eased motion and a short delay, when
 * the object starts.
 */
using UnityEngine;

public class MoveSample : MonoBehaviour
{
		void Start ()
		{
				iTween.MoveBy (gameObject, iTween.Hash ("x", 2, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", .1));
		}
}
