/*
 * Repeatedly flies a bird from the top marker down to its parent's local origin. Each cycle waits
 * a random 10 to 19 seconds, snaps the bird to top, tweens it linearly over birdFlyTime, then
 * starts the next cycle.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class Env_Bird : MonoBehaviour {

	public GameObject bird;
	public float birdFlyTime;
    public Transform top;

    void Start () {

		StartCoroutine (BirdAnimation ());

	}

	IEnumerator BirdAnimation(){

		yield return new WaitForSeconds (Random.Range (10, 20));

        bird.transform.position = top.position;

        iTween.MoveTo(bird, iTween.Hash("position", Vector3.zero, "time", birdFlyTime,
			"easetype", iTween.EaseType.linear, "islocal", true));

		yield return new WaitForSeconds (birdFlyTime + 0.1f);

		// A fresh coroutine starts only after the flight has ended, so a single loop runs at any
		// time.
		StartCoroutine (BirdAnimation ());
	}

}
