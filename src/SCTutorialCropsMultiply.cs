/*
 * Loops a fade-in sequence of wheat, seeds, grown wheat and two output wheat, linked by arrows.
 * All eight images are made transparent at once, then revealed one step every 0.25 s, and each
 * arrow is also sent an arrowAnimation message. After a 1 s hold the coroutine starts a new copy
 * of itself, giving a 2.5 s cycle.
 */
using System.Collections;
using System.Collections.Generic;


using UnityEngine;
using UnityEngine.UI;

public class SCTutorialCropsMultiply : MonoBehaviour
{
	public Image singlewheat;
	public Image arrow_1;
	public Image wheatSeeds;
	public Image arrow2;
	public Image wheatgrown;
	public Image arrow3;
	public Image wheatOut_1;
	public Image wheatOut_2;

	void Start()
	{
		StartCoroutine(PlayAnimation());
	}

	IEnumerator PlayAnimation()
	{
		singlewheat.CrossFadeAlpha(0, 0, false);
		arrow_1.CrossFadeAlpha(0, 0, false);
		wheatSeeds.CrossFadeAlpha(0, 0, false);
		arrow2.CrossFadeAlpha(0, 0, false);
		wheatgrown.CrossFadeAlpha(0, 0, false);
		arrow3.CrossFadeAlpha(0, 0, false);
		wheatOut_1.CrossFadeAlpha(0, 0, false);
		wheatOut_2.CrossFadeAlpha(0, 0, false);

		// Each fade takes 0.2 s, shorter than the 0.25 s wait, so a step is fully visible before
		// the next one begins.
		singlewheat.CrossFadeAlpha(1, 0.2f, false);
		yield return new WaitForSeconds(0.25f);
		arrow_1.CrossFadeAlpha(1, 0.2f, false);
		arrow_1.SendMessage("arrowAnimation");
		yield return new WaitForSeconds(0.25f);
		wheatSeeds.CrossFadeAlpha(1, 0.2f, false);
		yield return new WaitForSeconds(0.25f);
		arrow2.CrossFadeAlpha(1, 0.2f, false);
		arrow2.SendMessage("arrowAnimation");
		yield return new WaitForSeconds(0.25f);
		wheatgrown.CrossFadeAlpha(1, 0.2f, false);
		yield return new WaitForSeconds(0.25f);
		arrow3.CrossFadeAlpha(1, 0.2f, false);
		arrow3.SendMessage("arrowAnimation");
		yield return new WaitForSeconds(0.25f);
		wheatOut_1.CrossFadeAlpha(1, 0.2f, false);
		wheatOut_2.CrossFadeAlpha(1, 0.2f, false);
		yield return new WaitForSeconds(1);
		StartCoroutine(PlayAnimation());
	}
}
