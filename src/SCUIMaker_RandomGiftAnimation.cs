/*
 * Fires one of two gift animator triggers, picked at random, and asks the shared particle manager
 * to play effects at this object's transform.
 */
using UnityEngine;

public class SCUIMaker_RandomGiftAnimation : MonoBehaviour {

	private Animator anim;

	private string[] giftAnimationTrigger = {"Gift_1","Gift_2"};

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
	}
	
	private void PlayRandomGiftAnimation(){
	
		// The integer overload excludes the upper bound, so the index is 0 or 1 and always valid
		// for the trigger array.
		int randomGiftAnimType = Random.RandomRange(0, giftAnimationTrigger.Length);
		anim.SetTrigger(giftAnimationTrigger[randomGiftAnimType]);

	}

	private void PlayMakerGiftOpenParticles(){
		SCParticlesManager.Instance.playMakerGiftParticle(transform);
	}

	private void PlayConfettiParticles(){
		SCParticlesManager.Instance.playConfettiParticles(transform);
	}
}
