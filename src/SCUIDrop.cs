/*
 * Shows a consumed-item icon that starts 150 units above the given position, slides 75 down over
 * 0.6 seconds, and then destroys its GameObject.
 */
using UnityEngine;

public class SCUIDrop : MonoBehaviour {

	
	public UnityEngine.UI.Text countLabel;
	public SpriteRenderer image;

	public void SetImage(string imagePath) {
		image.sprite =  SCUtil.LoadSprite(imagePath);
	}


	
	public void consumedItemsAnimation( int consumptionCount,Vector2 position)
	{
		position.y += 150.0f;
		transform.position = position;
		
		LeanTween.moveY(gameObject, position.y-75.0f, 0.6f).setOnComplete(()=>{
			consumedAnimationCallback();
		});
	}
	
	private void consumedAnimationCallback ()
	{
		Object.Destroy(gameObject);
	}


}
