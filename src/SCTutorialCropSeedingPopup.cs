/*
 * Loops a crop-seeding tutorial: a hand fetches a wheat item from a side window, then sweeps over
 * four plots, revealing wheat_1 to wheat_4 one at a time and launching a brief flying-wheat icon
 * at each. ShowAnimation first hides all four plots. It then returns the wheat item to the side
 * window, using the position and scale saved in Start, because the item is reparented to the hand
 * mid-cycle. A pass lasts about 5.8 seconds and ends by starting a new ShowAnimation, with each
 * coroutine tied to this GameObject through CancelWith.
 */
using System.Collections;
using System.Collections.Generic;


using MEC;

using UnityEngine;
using UnityEngine.UI;

public class SCTutorialCropSeedingPopup : MonoBehaviour
{
	[Header("Animation")]
	public GameObject wheat_1;
	public GameObject wheat_2;
	public GameObject wheat_3;
	public GameObject wheat_4;
	public GameObject hand;
	public GameObject sideWindow;
	public GameObject handWheat;
	private Vector3 handWheatPos;
	private Vector3 handWheatScale;

	public GameObject wheatIconParent;
	public GameObject wheatIcon;

	void Start()
	{
		handWheatPos = handWheat.transform.localPosition;
		handWheatScale = handWheat.transform.localScale;
		Timing.RunCoroutine(ShowAnimation().CancelWith(gameObject));
	}

	IEnumerator<float> ShowAnimation()
	{
		wheat_1.SetActive(false);
		wheat_2.SetActive(false);
		wheat_3.SetActive(false);
		wheat_4.SetActive(false);
		handWheat.transform.SetParent(sideWindow.transform);
		handWheat.transform.localPosition = handWheatPos;
		handWheat.transform.localScale = handWheatScale;
		handWheat.SetActive(true);
		sideWindow.SetActive(false);
		// Each wait below matches the preceding tween's duration, so one move finishes before the
		// next begins.
		LeanTween.moveLocal(hand, new Vector3(150, -90, 0.0f), 0.8f).setEaseOutBack();
		yield return Timing.WaitForSeconds(0.8f);
		hand.SendMessage("scaleHand");
		yield return Timing.WaitForSeconds(0.15f);
		sideWindow.SetActive(true);
		LeanTween.moveLocal(hand, new Vector3(-185, -65, 0.0f), 1.0f);
		yield return Timing.WaitForSeconds(1.0f);
		hand.SendMessage("scaleHand");
		yield return Timing.WaitForSeconds(0.15f);
		handWheat.transform.SetParent(hand.transform);
		handWheat.transform.SetAsFirstSibling();
		sideWindow.SetActive(false);
		yield return Timing.WaitForSeconds(0.2f);
		LeanTween.moveLocal(hand, new Vector3(50, -50, 0.0f), 0.5f);
		yield return Timing.WaitForSeconds(0.5f);

		Timing.RunCoroutine(showFlyingWheat().CancelWith(gameObject));
		wheat_1.SetActive(true);
		LeanTween.moveLocal(hand, new Vector3(145, 0, 0.0f), 0.5f);
		yield return Timing.WaitForSeconds(0.5f);

		Timing.RunCoroutine(showFlyingWheat().CancelWith(gameObject));
		wheat_2.SetActive(true);
		LeanTween.moveLocal(hand, new Vector3(240, -50, 0.0f), 0.5f);
		yield return Timing.WaitForSeconds(0.5f);

		Timing.RunCoroutine(showFlyingWheat().CancelWith(gameObject));
		wheat_3.SetActive(true);
		LeanTween.moveLocal(hand, new Vector3(150, -100, 0.0f), 0.5f);
		yield return Timing.WaitForSeconds(0.5f);

		Timing.RunCoroutine(showFlyingWheat().CancelWith(gameObject));
		wheat_4.SetActive(true);
		// The carried wheat hides on the same frame the last plot appears. The final 1.5 s wait
		// leaves 0.5 s of rest after the 1 s move.
		handWheat.SetActive(false);

		LeanTween.moveLocal(hand, new Vector3(265, -170, 0.0f), 1.0f).setEaseOutBack();
		yield return Timing.WaitForSeconds(1.5f);
		Timing.RunCoroutine(ShowAnimation().CancelWith(gameObject));
	}

	/// <summary>
	/// Shows the icon from its parent's origin, moves it to (-150, -35) in 0.3 s, then hides the
	/// parent. Launches come 0.5 s apart, so they do not overlap.
	/// </summary>
	IEnumerator<float> showFlyingWheat()
	{
		wheatIconParent.SetActive(true);
		wheatIcon.transform.localPosition = Vector3.zero;
		LeanTween.moveLocal(wheatIcon, new Vector3(-150, -35, 0), 0.3f);
		yield return Timing.WaitForSeconds(0.3f);
		wheatIconParent.SetActive(false);
	}
}
