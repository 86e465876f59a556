/*
 * Periodically flies a butterfly from a random point on the top or bottom edge toward its parent's
 * local origin. Each cycle waits 5 to 14 seconds and places the butterfly with
 * SetStartingPosition. That position depends on direction: 0 uses the top marker's height and 1
 * uses the down marker's. It then tweens the butterfly linearly over a random 13 to 20 seconds and
 * restarts itself.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class Env_Butterfly : MonoBehaviour {

    public GameObject butterfly;
    public Transform top;
    public Transform right;
    public Transform down;
    public int direction;

    void Start(){

        StartCoroutine(ButterflyAnimation());

    }

    IEnumerator ButterflyAnimation()
    {

        yield return new WaitForSeconds(UnityEngine.Random.Range(5, 15));

        SetStartingPosition();

        float flyTime = UnityEngine.Random.Range(13f, 20f);

        iTween.MoveTo(butterfly, iTween.Hash("position", Vector3.zero, "time", flyTime,
            "easetype", iTween.EaseType.linear, "islocal", true));

        yield return new WaitForSeconds(flyTime);

        StartCoroutine(ButterflyAnimation());

    }

    public void SetStartingPosition(){

        // World-space screen width comes from the orthographic size. For example, size 5 gives a
        // height of 10, and on a 1920×1080 screen that gives a width of 10 / 1080 × 1920 ≈ 17.8.
        float opHeight = Camera.main.orthographicSize * 2.0f;

        float screenWith = opHeight / Screen.height * Screen.width;

        // With width 17.8 and top.x at -2, x is drawn between 6.9 and 10.9. Any direction other
        // than 0 or 1 leaves the butterfly where it already is.
        if (direction == 0)
        {

            float halfWith = screenWith / 2f + top.position.x;

            float furthestPoint = screenWith / 2f - top.position.x;

            float randX = UnityEngine.Random.Range(halfWith, furthestPoint);

            butterfly.transform.position = new Vector3(randX, top.position.y, 0);

        }else if(direction == 1){

            float halfWith = screenWith / 2f + top.position.x;

            float furthestPoint = screenWith / 2f - top.position.x;

            float randX = UnityEngine.Random.Range(halfWith, furthestPoint);

            butterfly.transform.position = new Vector3(randX, down.position.y, 0);

        }

    }
}
