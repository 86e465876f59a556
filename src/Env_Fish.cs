/*
 * Makes a fish jump at random intervals. It plays FishJumping on start, then each cycle waits 6 to
 * 11 seconds, picks a size from 0.4 to 0.7 and a facing, and plays the jump again.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System;

public class Env_Fish : MonoBehaviour {

    Animation fishAnim;

	void Start () {

        fishAnim = GetComponent<Animation>();

        fishAnim.Play("FishJumping");

        StartCoroutine(FishAnimation_E());

	}

    IEnumerator FishAnimation_E(){

        yield return new WaitForSeconds(UnityEngine.Random.Range(6, 12));

        float randomScale = UnityEngine.Random.Range(0.4f, 0.7f);

        // Integer Random.Range excludes its upper bound, so this yields only 0 or 1. A negative x
        // scale mirrors the fish.
        int direction = UnityEngine.Random.Range(0, 2); // 0 = left 1 = right

        if(direction == 0){

            transform.localScale = new Vector3(randomScale * 1 , randomScale, randomScale);

        }else{

            transform.localScale = new Vector3(randomScale * -1, randomScale, randomScale);

        }

        fishAnim.Play("FishJumping");

        StartCoroutine(FishAnimation_E());

    }



}
