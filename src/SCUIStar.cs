/*
 * Holds an image path and an optional controller, asks the shared BezierAnimationHandler to spawn
 * count animated objects, then notifies the controller straight away.
 */
using UnityEngine;


public class SCUIStar
{
	public string imagePath;
	SCBezierEffectControlLayer controller;
	
	public SCUIStar(string img, SCBezierEffectControlLayer cont)
	{
		controller = cont;
		imagePath = img;
	}
	
	public void applyBezierEffect(kBezierEffectType bezierType, Vector3 startPos, float animationInterval, int count, float delayTime = 0.0f)
	{
		if((BezierAnimationHandler.instance != null))
		{
			BezierAnimationHandler.instance.InstantiateBezierObject(bezierType, startPos, imagePath, count);
			// The controller is called right after spawning, not when the animation ends, and
			// nothing happens when no handler instance exists.
			bezierEffectCallback();
		}
	}
	
	void bezierEffectCallback ()
	{
		if (controller != null)
			controller.bezierEffectCallback();
	}
	
}
