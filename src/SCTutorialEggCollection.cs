/*
 * Plays a looping tutorial animation in which a hand taps a side window, takes a basket and
 * collects at three spots, each collection launching a flying egg. Start caches the basket's local
 * position and scale, then starts PlayAnimation, which ends by starting a fresh copy of itself.
 * Every coroutine is tied to this GameObject, so destroying it stops the loop. Taps are shown by
 * sending "scaleHand" to the hand object.
 */
using System.Collections.Generic;
using MEC;
using UnityEngine;
using UnityEngine.UI;

public class SCTutorialEggCollection : MonoBehaviour
{
    public GameObject sideWindow;
    public GameObject hand;
    public GameObject handBasket;
    private Vector3 handBasketPos;
    private Vector3 handBasketScale;
    public Image flyingEgg;

    private void Start()
    {
        // Cached so each loop can return the basket to the side window with its original transform
        // after it was reparented to the hand.
        handBasketPos = handBasket.transform.localPosition;
        handBasketScale = handBasket.transform.localScale;
        Timing.RunCoroutine(PlayAnimation().CancelWith(gameObject));
    }

    IEnumerator<float> PlayAnimation()
    {
        handBasket.transform.SetParent(sideWindow.transform);
        handBasket.transform.localPosition = handBasketPos;
        handBasket.transform.localScale = handBasketScale;
        handBasket.SetActive(true);
        sideWindow.SetActive(false);
        LeanTween.moveLocal(hand, new Vector3(230, -130, 0), 0.4f);
        // Each wait matches the preceding tween's duration, so the next step begins after the move
        // finishes.
        yield return Timing.WaitForSeconds(.4f);
        hand.SendMessage("scaleHand");
        yield return Timing.WaitForSeconds(.15f);
        sideWindow.SetActive(true);
        
        yield return Timing.WaitForSeconds(.2f);
        LeanTween.moveLocal(hand, new Vector3(-145, -90, 0), 1.0f);
        yield return Timing.WaitForSeconds(1);

        hand.SendMessage("scaleHand");
        yield return Timing.WaitForSeconds(.15f);
        // Reparenting makes the basket follow the hand; SetAsFirstSibling draws it behind the
        // hand's other children.
        handBasket.transform.SetParent(hand.transform);
        handBasket.transform.SetAsFirstSibling();
        yield return Timing.WaitForSeconds(.2f);
        sideWindow.SetActive(false);
        LeanTween.moveLocal(hand, new Vector3(150, -95, 0), 1.0f);
        yield return Timing.WaitForSeconds(1.0f);
        // The egg coroutine runs alongside the hand's next move rather than blocking it.
        Timing.RunCoroutine(ShowFlyingFeed().CancelWith(this.gameObject));
        yield return Timing.WaitForSeconds(0.2f);
        LeanTween.moveLocal(hand, new Vector3(235, -145, 0), 0.5f);
        yield return Timing.WaitForSeconds(0.5f);
        Timing.RunCoroutine(ShowFlyingFeed().CancelWith(this.gameObject));
        yield return Timing.WaitForSeconds(0.2f);

        LeanTween.moveLocal(hand, new Vector3(300, -85, 0), 0.5f);
        yield return Timing.WaitForSeconds(0.5f);
        Timing.RunCoroutine(ShowFlyingFeed().CancelWith(this.gameObject));
        yield return Timing.WaitForSeconds(0.5f);
        handBasket.SetActive(false);
        LeanTween.moveLocal(hand, new Vector3(235, -235, 0), 1f).setEaseOutBack();
        yield return Timing.WaitForSeconds(1.5f);

        // Starts a new instance instead of looping internally; CancelWith ends the chain together
        // with the object.
        Timing.RunCoroutine(PlayAnimation().CancelWith(gameObject));
    }

    IEnumerator<float>ShowFlyingFeed()
    {
        
        // A duration of 0 restores full alpha instantly, undoing the fade from the previous
        // launch.
        flyingEgg.CrossFadeAlpha(1, 0, false);
        flyingEgg.transform.localPosition = Vector3.zero;
        // Resetting position and rotation on every launch makes each tween start from the same
        // pose.
        flyingEgg.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -100));
        flyingEgg.enabled = true;
        LeanTween.moveLocal(flyingEgg.gameObject, new Vector3(250, 100, 0), 0.5f);
        LeanTween.rotateZ(flyingEgg.gameObject, -150, 0.5f);
        yield return Timing.WaitForSeconds(0.3f);
       
        flyingEgg.CrossFadeAlpha(0, 0.2f, false);
    }
}
