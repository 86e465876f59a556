/*
 * Animates one spawned reward icon: it shows the sprite and amount, hops sideways along a short
 * spline, then flies to the end position and destroys itself when that tween finishes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BezierEffectAnimation : MonoBehaviour
{
    private Camera Cam;
    [SerializeField]
    private Image bezierSprite;
    [SerializeField]
    private Text bezierText;
    private RectTransform CanvasRect;
    private Vector3[] path;
    private delegate void onCompletedTweeningDelegate();
    private static onCompletedTweeningDelegate onCompletedTweening;
    private System.Action myAction ;

    void Start()
    {
        onCompletedTweening = Tweeingcompleted;
        myAction = onCompletedTweening.Invoke;
    }


    public void CreateBezierObject(Vector3 StartPos, Vector3 MidPos1, Vector3 MidPos2, Vector3 endPos, Sprite img = null, int txt = 1, float delay = 0.0f)
    {
        bezierSprite.sprite = img;
        bezierText.text = txt.ToString();
        var pos = this.transform.position;
        Vector3 TargetPos;
        // XP stars hop 80 units right and all other icons 80 units left. The control point sits
        // halfway across and 10 units up, so a non-star icon at (100, 200) ends its hop at (20,
        // 200) by way of (60, 210).
        if(img != null && img.name == "xpStar")
        {
         TargetPos = new Vector3(pos.x + 80f, pos.y, 0);
        }
        else
        {
         TargetPos = new Vector3(pos.x - 80f, pos.y, 0);
        }
        Vector3 ControPoint = new Vector3(Mathf.Lerp(pos.x, TargetPos.x, 0.5f), TargetPos.y+10f, 0f);
        // LeanTween splines use the first and last points only as control points, so the start and
        // target are doubled to make the curve begin and end on them.
        path = new Vector3[] { pos, pos, ControPoint, TargetPos, TargetPos };
        if (this.gameObject != null){
        LeanTween.moveSpline(this.gameObject, path, 0.3f).setDelay(0.1f).setEase(LeanTweenType.easeInOutQuad).setOnComplete(() =>
        {
            // The 0.4 s flight to endPos starts only after the 0.1 s delay and the 0.3 s hop
            // finish.
            LeanTween.move(gameObject, endPos, 0.4f).setOnComplete(Tweeingcompleted);
        });
        }
    }

    public void Tweeingcompleted()
    {
        if (this.gameObject != null)
        {
            Destroy(this.gameObject);
        }
    }
}
