/*
 * Handles a barn or silo on the farm. A tap plays the button sound. The bubble effect plays punch
 * tweens on position and scale, then opens the storage panel that matches the object type, with
 * the barn panel for barns and the silo panel for storage.
 */
using UnityEngine;

public class SCUIStorage : SCUIObject
{
	Vector3 bubbleZoomScale;
	Vector3 bubbleNormalScale;
	
	public SCUIStorage ()
	{
	}

	/// <summary>
	/// Orientations other than FrontLeft and BackRight are drawn mirrored, so their scales use a
	/// negative x.
	/// </summary>
	private void Orientation()
	{
		int orientation = (int)modelObject_.getOrientation();
		if(orientation == (int)sc_kObjectOrientation.sc_kObjectOrientationFrontLeft
		   || orientation == (int)sc_kObjectOrientation.sc_kObjectOrientationBackRight)
		{
			bubbleZoomScale = new Vector3(1.1f,1.1f,1.1f);
			bubbleNormalScale = new Vector3(1.0f,1.0f,1.0f);
		}else{
			bubbleZoomScale = new Vector3(-1.1f,1.1f,1.1f);
			bubbleNormalScale = new Vector3(-1.0f,1.0f,1.0f);
		}
	}

	public override void applyBubbleEffect ()
	{
		// A running tween means an effect is already playing, so this call is ignored instead of
		// stacking tweens.
		if(LeanTween.isTweening(gameObject))
		{
			return;
		}
		Orientation ();
		isBubbleAnimRunning = true;
		LeanTween.moveY(gameObject,transform.position.y + 50, 0.4f).setEasePunch();
		// Only the y part of the zoom scale is tweened, so the mirroring sign on x does not apply
		// here.
		LeanTween.scaleY(gameObject, bubbleZoomScale.y, 0.4f).setEasePunch();

		
		// The callback runs immediately, not when the tween ends, so the panel opens while the
		// punch plays and isBubbleAnimRunning is cleared at once.
		bubbleEffectCallback();
	}

	//default tap implementation
	public override bool handelClickOnObject()
	{
		SoundManager.sharedSoundManager(true).playButtonTapMusic();
		return true;
	}

	private void bubbleEffectCallback()
	{
		SCControlLayer controlLayer = SCControlLayer.sharedControlLayer(true);
		switch (getObjectType()) 
		{ 
		case sc_kObjectType.sc_kObjectTypeDecorationBarn: 
			controlLayer.openStoragePanel(kGStorageType.kStorageBarn, false);
			break; 
		case sc_kObjectType.sc_kObjectTypeDecorationStorage: 
			controlLayer.openStoragePanel(kGStorageType.kStorageSilo, false);
			break; 
		default:
			break;
		}
		isBubbleAnimRunning = false;
	}
}
