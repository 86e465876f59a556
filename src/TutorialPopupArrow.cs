/*
 * Nudges the object 25 units along local X and back, ping-ponging.
 */
using MEC;
using UnityEngine;

public class TutorialPopupArrow : MonoBehaviour
{


    void arrowAnimation()
    {
        LeanTween.moveLocalX(gameObject, 25, 0.2f).setLoopPingPong(2);
    }

}
