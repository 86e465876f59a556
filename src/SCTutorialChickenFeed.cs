/*
 * Loops a tutorial animation where a hand opens a side window, takes a chicken-feed item and
 * carries it across the screen, launching three short flying-feed icons on the way. Start saves
 * the item's local position and scale, and each pass of PlayAnimation restores them, because the
 * item is reparented to the hand partway through. A pass lasts about 6.3 seconds and ends by
 * starting a fresh PlayAnimation. Every coroutine uses CancelWith(gameObject), so it is cancelled
 * along with this object.
 */
using System.Collections;
using System.Collections.Generic;


using MEC;

using UnityEngine;
using UnityEngine.UI;

public class SCTutorialChickenFeed : MonoBehaviour
{
	public GameObject sideWindow;
	public GameObject hand;
	public GameObject handChickenFeed;
	public Image flyingFeedIcon;

	/// <summary>
	/// Captured once in Start, before any reparenting, so each loop can put the item back in the
	/// side window at its authored spot and size.
	/// </summary>
	private Vector3 handFeedPosition;
	private Vector3 handFeedScale;

	void Start()
	{
		handFeedPosition = handChickenFeed.transform.localPosition;
		handFeedScale = handChickenFeed.transform.localScale;
		Timing.RunCoroutine(PlayAnimation().CancelWith(gameObject));
	}

	IEnumerator<float> PlayAnimation()
	{
		handChickenFeed.transform.SetParent(sideWindow.transform);
		handChickenFeed.transform.localPosition = handFeedPosition;
		handChickenFeed.transform.localScale = handFeedScale;
		handChickenFeed.SetActive(true);
		sideWindow.SetActive(false);
		LeanTween.moveLocal(hand, new Vector3(230, -130, 0.0f), 0.4f);
		yield return Timing.WaitForSeconds(0.4f);

		hand.SendMessage("scaleHand");
		yield return Timing.WaitForSeconds(0.15f);
		sideWindow.SetActive(true);
		yield return Timing.WaitForSeconds(0.2f);
		LeanTween.moveLocal(hand, new Vector3(-145, -90, 0.0f), 1.0f);
		yield return Timing.WaitForSeconds(1.0f);
		hand.SendMessage("scaleHand");
		yield return Timing.WaitForSeconds(0.15f);
		// SetParent keeps the world position, so the item stays where it was on screen and then
		// follows the hand. Making it the first sibling puts it behind the hand's other children.
		handChickenFeed.transform.SetParent(hand.transform);
		handChickenFeed.transform.SetAsFirstSibling();
		yield return Timing.WaitForSeconds(0.2f);
		sideWindow.SetActive(false);
		LeanTween.moveLocal(hand, new Vector3(150, -95, 0.0f), 1.0f);
		yield return Timing.WaitForSeconds(1.0f);

		Timing.RunCoroutine(ShowFlyingFeed().CancelWith(gameObject));

		LeanTween.moveLocal(hand, new Vector3(235, -145, 0.0f), 0.5f);
		yield return Timing.WaitForSeconds(0.5f);
		Timing.RunCoroutine(ShowFlyingFeed().CancelWith(gameObject));

		LeanTween.moveLocal(hand, new Vector3(300, -85, 0.0f), 0.5f);
		yield return Timing.WaitForSeconds(0.5f);
		Timing.RunCoroutine(ShowFlyingFeed().CancelWith(gameObject));
		yield return Timing.WaitForSeconds(0.2f);

		handChickenFeed.SetActive(false);
		yield return Timing.WaitForSeconds(0.5f);
		LeanTween.moveLocal(hand, new Vector3(235, -235, 0.0f), 1.0f).setEaseOutBack();
		yield return Timing.WaitForSeconds(1.5f);
		Timing.RunCoroutine(PlayAnimation().CancelWith(gameObject));
	}

	IEnumerator<float> ShowFlyingFeed()
	{
		// Alpha snaps back to 1 and position to zero on every call, so each launch starts fresh.
		// The 0.3 s wait plus the 0.2 s fade spans the 0.5 s move.
		flyingFeedIcon.CrossFadeAlpha(1, 0, false);
		flyingFeedIcon.transform.localPosition = Vector3.zero;
		flyingFeedIcon.enabled = true;
		LeanTween.moveLocal(flyingFeedIcon.gameObject, new Vector3(-140, -30, 0.0f), 0.5f);
		yield return Timing.WaitForSeconds(0.3f);
		flyingFeedIcon.CrossFadeAlpha(0, 0.2f, false);
	}
}
