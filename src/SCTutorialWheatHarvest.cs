/*
 * Plays a looping harvest tutorial animation. A hand taps a side window, takes the crop cutter
 * from it and sweeps over four wheat stalks, hiding each one as a wheat icon flies off. Start
 * caches the cutter's local position and starts PlayAnimation. At the end of each run the cutter
 * is returned to the window and a new copy of the coroutine is started, tied to this GameObject so
 * destroying it ends the loop.
 */
using MEC;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SCTutorialWheatHarvest : MonoBehaviour
{
    [Header("Animation")]
    public GameObject wheat_1;
    public GameObject wheat_2;
    public GameObject wheat_3;
    public GameObject wheat_4;
    public GameObject hand;
    public GameObject cropCutter;
    private Vector3 cropcutterPos;
    public GameObject sideWindow;
    public Image wheatIcon;
    private void Start()
    {
        // Cached so every loop can put the cutter back in the side window after it was parented to
        // the hand.
        cropcutterPos = cropCutter.transform.localPosition;
        Timing.RunCoroutine(PlayAnimation().CancelWith(gameObject));
    }

    IEnumerator<float>PlayAnimation()
    {
        // Re-enables the stalks that the previous loop hid.
        wheat_1.SetActive(true);
        wheat_2.SetActive(true);
        wheat_3.SetActive(true);
        wheat_4.SetActive(true);
        cropCutter.transform.SetParent(sideWindow.transform);
        cropCutter.transform.localPosition = cropcutterPos;
        sideWindow.SetActive(false);
        LeanTween.moveLocal(hand, new Vector3(200, -135, 0), 0.8f).setEaseOutBack();
        yield return Timing.WaitForSeconds(0.8f);
        hand.SendMessage("scaleHand");
        yield return Timing.WaitForSeconds(0.15f);
        
        sideWindow.SetActive(true);
        LeanTween.moveLocal(hand, new Vector3(-155, -95, 0), 1.0f);
        yield return Timing.WaitForSeconds(1.0f);

        hand.SendMessage("scaleHand");
        hand.SendMessage("scaleHand");
        yield return Timing.WaitForSeconds(0.3f);
        // Parented to the hand so the cutter moves with it during the sweep.
        cropCutter.transform.SetParent(hand.transform);
        sideWindow.SetActive(false);
        yield return Timing.WaitForSeconds(0.2f);
        LeanTween.moveLocal(hand, new Vector3(115, -110, 0), 0.5f);
        yield return Timing.WaitForSeconds(0.5f);
        // Each stalk is hidden at the moment its flying icon starts, and the icon's coroutine runs
        // in parallel with the next hand move.
        Timing.RunCoroutine(showFlyingWheat().CancelWith(this.gameObject));
        wheat_2.SetActive(false);
        LeanTween.moveLocal(hand, new Vector3(185, -75, 0), 0.5f);
        yield return Timing.WaitForSeconds(0.5f);
        Timing.RunCoroutine(showFlyingWheat().CancelWith(this.gameObject));
        wheat_1.SetActive(false);
        LeanTween.moveLocal(hand, new Vector3(275, -120, 0), 0.5f);
        yield return Timing.WaitForSeconds(0.5f);
        Timing.RunCoroutine(showFlyingWheat().CancelWith(this.gameObject));
        wheat_3.SetActive(false);
        LeanTween.moveLocal(hand, new Vector3(200, -160, 0), 0.5f);
        yield return Timing.WaitForSeconds(0.5f);
        Timing.RunCoroutine(showFlyingWheat().CancelWith(this.gameObject));
        wheat_4.SetActive(false);
        cropCutter.transform.SetParent(sideWindow.transform);
        cropCutter.transform.localPosition = cropcutterPos;
        // This scale persists into later loops, since no other step sets the cutter's scale.
        cropCutter.transform.localScale = new Vector3(-1, 1f, 1f);
        LeanTween.moveLocal(hand, new Vector3(350, -200, 0), 1f).setEaseOutBack();
        // The 1.5 second wait outlasts the 1 second tween, leaving a pause before the restart.
        yield return Timing.WaitForSeconds(1.5f);
        Timing.RunCoroutine(PlayAnimation().CancelWith(gameObject));
    }
    IEnumerator<float>showFlyingWheat()
    {
        // The icon is visible only for its 0.3 second flight and is reset to the origin on each
        // launch.
        wheatIcon.enabled = true;
        wheatIcon.transform.localPosition = Vector3.zero;
        LeanTween.moveLocal(wheatIcon.gameObject, new Vector3(200, 150, 0), 0.3f);
        LeanTween.rotateZ(wheatIcon.gameObject, -50, 0.3f);
        yield return Timing.WaitForSeconds(0.3f);
        wheatIcon.enabled = false;
    }
}
