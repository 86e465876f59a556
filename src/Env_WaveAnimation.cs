/*
 * Plays a wave animation once with a randomised start. After 1 to 4 seconds it moves the wave to a
 * random y between startMin and startMax, then plays WaveAnimation at 0.5 to 1.0 speed.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class Env_WaveAnimation : MonoBehaviour {

    float posX;

    public float startMin;

    public float startMax;

    Animation waveAnim;

    void Start () {

        // The original x is kept so only y varies. The two-argument Vector3 also sets z to 0.
        posX = transform.localPosition.x;

        waveAnim = GetComponent<Animation>();

        StartCoroutine(WaveAnimation());

	}

    IEnumerator WaveAnimation(){
        
        yield return new WaitForSeconds(UnityEngine.Random.Range(1, 5));

        transform.localPosition = new Vector3(posX, UnityEngine.Random.Range(startMin, startMax));

        waveAnim["WaveAnimation"].speed = UnityEngine.Random.Range(0.5f, 1.0f);

        waveAnim.Play();

    }

}
