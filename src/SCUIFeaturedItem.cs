/*
 * Presents a featured grid object, such as the home or the orders board, whose image is shown by
 * the child item renderer rather than by its own sprite. Initialize runs the base setup,
 * configures per-type extras, then copies the loaded sprite onto item and hides sp_. Taps play a
 * button sound, and the bubble effect goes straight to the main controller's feature callback.
 * showNotificationSprite switches the badge, the sunburst and the Animation component together.
 */
using LitJson;
using UnityEngine;

public class SCUIFeaturedItem : SCUIObject {
	public GameObject item;
	public SpriteRenderer notificationSprite; //only one sprite is needed
	public GameObject sunBurst;

	private Vector3 bubbleZoomScale;
	// Use this for initialization
	private SCUIFeaturedItem(SCFeaturedItem model, Vector2 position) : base(( SCObject) model , position , 5041 )
	{
		notificationSprite = null;
		createInnerSpritesAccordingToObjectType(model.getMetaModel().getType());
	}

	void Start () {
		bubbleZoomScale = new Vector3(1.1f, 1.1f, 1.1f);
	}


	public override void Initialize(SCObject pModelObject, Vector2  position,  int ZIndexOffset = 2500 )
	{
		base.Initialize(pModelObject,position, ZIndexOffset);
		createInnerSpritesAccordingToObjectType(( (SCFeaturedItem) pModelObject).getMetaModel().getType());
		sp_.enabled= false;
		// Copies whatever sprite sp_ holds after base.Initialize onto the child that actually
		// draws the item.
		item.GetComponent<SpriteRenderer>().sprite = sp_.sprite;
	}

	
	
	void bubbleEffectCallback()
	{
		SCMainController mController = SCMainController.sharedMainController(true);
		mController.featureObjectsBubbleEffectCallback(getObjectType(), this);
		// No tween runs here, so the bubble flag is cleared as soon as the controller is notified.
		isBubbleAnimRunning = false;
	}

	private void createInnerSpritesAccordingToObjectType(sc_kObjectType objectType)
	{
		switch( objectType )
		{
		case sc_kObjectType.sc_kObjectTypeHome: 
			// The home badge is set up only when notificationSprite is assigned; it starts hidden
			// with the sunburst off.
			if (notificationSprite != null)
			{
				notificationSprite.sprite = SCUtil.LoadSprite("awardIcon");
				notificationSprite.enabled = false;
				sunBurst.SetActive (false);
			}
			break;
		case sc_kObjectType.sc_kObjectTypeOrdersBoard:
			isCcbi_= true;
			break;
		default:
			break;
		}
	}
	

	
	public override bool handelClickOnObject()
	{
		SoundManager.sharedSoundManager(true).playButtonTapMusic();
		
		return true;
	}
	
	public override void applyBubbleEffect()
	{
		bubbleEffectCallback();
	}

	public void updateSpriteTexture(string spriteImagePath)
	{
		sp_.sprite = SCUtil.LoadSprite(spriteImagePath);
	}
	
	public string populateLogInfoAngReturnBuyingEventKey(ELMap map)
	{
		return null;
	}
	
	public void showNotificationSprite(bool shouldShow, string spriteImagePath = "awardIcon")
	{
		if (shouldShow)
		{
			notificationSprite.enabled = true;
			notificationSprite.sprite = SCUtil.LoadSprite(spriteImagePath);
			sunBurst.SetActive(true);
			GetComponent<Animation>().Play();
		}
		else
		{
			notificationSprite.enabled = false;
			sunBurst.SetActive(false);
			// Stopping leaves item in its animated pose, so its scale and position are reset to
			// fixed values.
			GetComponent<Animation>().Stop();
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = Vector3.one;
		}
	}
}
