/*
 * Drives one crab that wanders between points handed out by Env_CrabManager. startCrabAnimation,
 * sent by the manager, places the crab at a claimed point with a random 0.7 to 0.9 scale. It then
 * loops: wait 3 to 5 seconds, walk to a newly claimed point, stop walking. touchCrabAnimation
 * flips the child sprite up and back. The stored point index lets the manager free the crab's
 * previous point.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class Env_CrabAnimation : MonoBehaviour {

    int currentPositionIndex;

    GameObject crab;

    Animator crabAnim;

    void Start () {

        // The first child is the visible sprite animated by the touch flip, while this object
        // carries the walking position.
        crab = transform.GetChild(0).gameObject;

        crabAnim = GetComponent<Animator>();

    }

    public void startCrabAnimation(){

        Vector2 initPlacePosition = Env_CrabManager.instance.getRandomCrabPoint(this, true);

        transform.localPosition = initPlacePosition;

        float randomScale = UnityEngine.Random.Range(0.7f, 0.9f);

        transform.localScale = new Vector2(randomScale, randomScale);

        StartCoroutine(CrabAnimation());

    }

    IEnumerator CrabAnimation()
    {

        yield return new WaitForSeconds(UnityEngine.Random.Range(3, 6));

        crabAnim.SetBool("moveCrab", true);

        Vector2 moveToPosition = Env_CrabManager.instance.getRandomCrabPoint(this);

        // setSpeed(100) makes LeanTween derive the duration from distance at 100 units per second,
        // replacing the 1.0 given. The next cycle starts only from the completion callback.
        LeanTween.moveLocal(gameObject, moveToPosition, 1.0f).setSpeed(100)
            .setOnComplete(() => {

                crabAnim.SetBool("moveCrab", false);

                StartCoroutine(CrabAnimation());

            });

    }


    public void touchCrabAnimation(){

        float randJumpScale = UnityEngine.Random.Range(30f, 50f);

        // The flip rotates to 180 while rising 50 units, then rotates to 360 while falling back to
        // 0, each step taking 0.2 s.
        LeanTween.rotateZ(crab, 180f, 0.2f);

        LeanTween.moveLocalY(crab, 50f, 0.2f)
            .setOnComplete(() => {

                LeanTween.moveLocalY(crab, 0f, 0.2f);

                LeanTween.rotateZ(crab, 360f, 0.2f);

            });

    }


    public int getCurrentPathPointIndex(){

        return currentPositionIndex;

    }

    public void setCurrentPathPointIndex(int index ){

        currentPositionIndex = index;

    }



}
