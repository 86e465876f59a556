/*
 * Drives a UI Image used as a fade overlay: shortly after start it snaps the image opaque, fades
 * it clear over two seconds and disables it, while other code calls the static instance to fade to
 * opaque, back to clear, or both in turn.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Fade : MonoBehaviour {
	
	private Image imgOfFade;
	public static Fade instance;
	// Use this for initialization
	void Start () {
		imgOfFade = GetComponent<Image>();
		Invoke("ScreenLoad",0.1f);
	}

	void Awake()
	{
		// Assigned in Awake so other scripts' Start methods can already reach it.
		instance = this;
	}
	

	public void ScreenLoad()
	{
		// A zero-duration cross-fade snaps alpha to 1 before the real fade. Passing true ignores
		// time scale, matching the real-time wait below.
		imgOfFade.CrossFadeAlpha(1,0,true);
		imgOfFade.CrossFadeAlpha(0,2,true);
		StartCoroutine(DisableFadeImage());
	}
	
	IEnumerator DisableFadeImage()
	{
		yield return new WaitForSecondsRealtime(2f);
		imgOfFade.enabled=false;
	}
	
	public void FadeIn()
	{
		imgOfFade.enabled=true;
		imgOfFade.CrossFadeAlpha(0,0,true);
		imgOfFade.CrossFadeAlpha(1,1,true);
	}
	
	public void FadeOut()
	{
		imgOfFade.CrossFadeAlpha(1,0,true);
		imgOfFade.CrossFadeAlpha(0,1,true);
	}
	
	public void FadeInFadeOut()
	{
		imgOfFade.enabled=true;
		StartCoroutine(FadeInThenFadeOutAnimE());
	}
	
	IEnumerator FadeInThenFadeOutAnimE()
	{
		imgOfFade.CrossFadeAlpha(0,0,true);
		imgOfFade.CrossFadeAlpha(1,1,true);
		// Waits in scaled time, about 0.2 seconds past the one-second fade to opaque, before
		// fading back.
		yield return new WaitForSeconds(1.2f);
		imgOfFade.CrossFadeAlpha(0,1,true);
		
		yield return new WaitForSeconds(1f);
		imgOfFade.enabled=false;
	}

}
