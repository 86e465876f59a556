/*
 * After a 0.1 s delay, slides a loading-cloud image to its parent's local origin while fading it
 * out over 1.5 s, then deactivates it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Env_LoadingClouds : MonoBehaviour {

    void Start(){

        StartCoroutine(CloudAnimation());

    }

    IEnumerator CloudAnimation()
    {

        yield return new WaitForSeconds(0.1f);

        iTween.MoveTo(gameObject, iTween.Hash("position", Vector3.zero, "time", 1.5f, "easetype", iTween.EaseType.linear, "islocal", true));

        GetComponent<Image>().CrossFadeAlpha(0f, 1.5f, false);

        // Waiting the full tween length keeps the slide and fade visible until the cloud is
        // deactivated.
        yield return new WaitForSeconds(1.5f);

        gameObject.SetActive(false);

    }

}
