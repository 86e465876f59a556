/*
 * Gives a tap pulse: shrinks to 0.9 over 0.15 seconds, shows the tap graphic, grows back, then
 * hides it. The tutorial animations trigger it through SendMessage.
 */
using MEC;
using UnityEngine;

public class TutorialPopupHand : MonoBehaviour
{

    public GameObject handtap;
    // Use this for initialization
    void Start()
    {

    }
    public void scaleHand()
    {
        LeanTween.scale(gameObject, new Vector3(0.9f, 0.9f, 0.9f), 0.15f).setOnComplete(() => {
            handtap.SetActive(true);
            LeanTween.scale(gameObject, Vector3.one, 0.15f).setOnComplete(() => {
                handtap.SetActive(false);
            });

        });
    }

}
