/*
 * Hit-tests touches against a water sprite. isMyTouch reports a hit where the sprite is not
 * transparent, checked in the touch-detection mode chosen by the main controller.
 * handleSingleTouchEvent instead tests whether the touch, converted to world space, lies inside
 * the sprite's bounds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WaterBoat : MonoBehaviour {

	public SpriteRenderer waterImage;

	void Start () { }

	public bool isMyTouch(Vector3 pixelPoint)
	{
		sc_kTouchType touchType = SCMainController.sharedMainController(true).getTouchDetectionType();
		bool bIsTransparent = true;
		if (touchType == sc_kTouchType.sc_kTouchTypeGLReadPixel)
		{
			bIsTransparent = SCSettings.isTransparentWithSprite(waterImage, pixelPoint);
			SC.Log("MoleMine Touching Transparent: " + bIsTransparent);
		}
		else 
		{
			string spriteType = "mine";
			bIsTransparent = SCSettings.isTransparentWithSprite(waterImage, pixelPoint, spriteType);
		}
		// A touch counts only when the pixel is opaque, so the transparency result is inverted.
		return bIsTransparent?false:true;
	}
	public bool handleSingleTouchEvent(GridPoint modelPoint,Vector3 touchLocation)
	{
		Vector3 point = Camera.main.ScreenToWorldPoint(touchLocation);
		Vector2 screenPosition = new Vector2(point.x,point.y);
		bool isColliding = waterImage.bounds.Contains(screenPosition);
		return isColliding;
	}
}
