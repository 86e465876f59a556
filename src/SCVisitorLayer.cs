/*
 * Shows the request pop-up for a tapped NPC visitor. getInstance fills the single scene instance
 * with the visitor, localized button labels, the matching character art and the request details.
 * The No, Yes and Wait buttons call the visitor's decline, accept and wait methods and close the
 * pop-up, but a failed accept keeps it open. Awake sets the static instance, so getInstance works
 * only after that object has woken.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI class used to show pop-up with NPC request.
/// </summary>
public class SCVisitorLayer : SCBasePopUp
{
	/// <summary>
	/// The one live pop-up, assigned in Awake; getInstance reuses it rather than creating a new
	/// one.
	/// </summary>
	private static SCVisitorLayer instance = null;

	private bool setDoneCalled = false;

	[SerializeField]
	private GameObject racoonEmily_;
	[SerializeField]
	private GameObject racoonEmma;
	[SerializeField]
	private GameObject racoonNick;

	[SerializeField]
	private Text pricelbl_;
	[SerializeField]
	private Image productSP1_;
	[SerializeField]
	private Image productSP2_;
	[SerializeField]
	private Text statuslbl_;
	[SerializeField]
	private Text dialoglbl_;
	[SerializeField]
	private Text quantitylbl_;
	[SerializeField]
	private Text noButtonlbl_;
	[SerializeField]
	private Text yesButtonlbl_;
	[SerializeField]
	private Text waitButtonlbl_;
	 

	private SCNpcVisitorUI walkObject_;

	public const string EmmaNpc = "Emma";
	public const string EmilyNpc = "Emily";
	public const string NickNpc = "Nick";

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Overwrites the shared instance's visitor and labels on every call, so the previous visitor's
	/// data is replaced.
	/// </summary>
	public static SCVisitorLayer getInstance(SCNpcVisitorUI walkObject, string path, string ccbiName)
	{
		instance.walkObject_ = walkObject;
		instance.noButtonlbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_VISITOR_NO_BUTTON_TEXT);
		instance.yesButtonlbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_VISITOR_YES_BUTTON_TEXT);
		instance.waitButtonlbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_VISITOR_WAIT_BUTTON_TEXT);

        // ccbiName is the visitor definition's name, and it picks which character art is shown.
        instance.setRacoon(ccbiName); 
		instance.renderUI();
		if (VGGameConfig.sharedInstance().isGreenAcresReskin())
		{
		}

		return instance;
	}

	void renderUI()
	{
		SCNpcVisitorModel model = (SCNpcVisitorModel)walkObject_.modelObject_;
		SCVGNpcVisitor  vgNPCVisitor = (SCVGNpcVisitor)model.getVGObject();

		dialoglbl_.text = vgNPCVisitor.getDialogText();
		quantitylbl_.text = model.getQuantity().ToString();
		pricelbl_.text = model.getcoinRewarded().ToString();

        string itemId = model.getItemId();
		// The status line shows how many of the requested item the player has in storage, placed
		// into the localized format string.
		var quantity =SCCentralStorageWrapper.sharedStorageWrapper(true).getCountForKey(itemId);
		var statusText = string.Format(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_VISITOR_STATUS_LABEL), quantity);
		statuslbl_.text = statusText;
		var imagePath = SCUtil.getThumnailImagePath(itemId);
		// Both images get the same sprite for the requested item.
		productSP1_.sprite = SCUtil.LoadSprite(imagePath);//gift
		productSP2_.sprite = SCUtil.LoadSprite(imagePath);//goods

		SCAnalyticsManager.sharedSCAnalyticsManager(true).logNpcEvents(Constants.ANALYTICS_LOG_EVID_NPCUIOPEN, vgNPCVisitor.getKey(), itemId, model.getQuantity(), model.getcoinRewarded(), kGPremiumItemType.kItemCoin);
	}

	public void resetAllRacoons()
	{
		racoonEmma.SetActive(false);
		racoonEmily_.SetActive(false);
		racoonNick.SetActive(false);
	}

	/// <summary>
	/// Hides all three characters, then shows the one whose name matches exactly; any other name
	/// leaves none visible.
	/// </summary>
	public void setRacoon(string ccbiName)
	{
		resetAllRacoons();
		switch (ccbiName)
		{
			case EmmaNpc:
				racoonEmma.SetActive(true); 
				break;
			case EmilyNpc:
				racoonEmily_.SetActive(true);
				break;		
			case NickNpc:
				racoonNick.SetActive(true);
				break;		
			default:
				break;
		}
	}

	public void callSetDone()
	{
		SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
	}


	public void noButtonPressed()
	{
		SoundManager.sharedSoundManager(true).playButtonTapMusic();
		// Unity's bool test on a UnityEngine.Object is false for null or destroyed objects, so the
		// pop-up closes even without a live visitor.
		if (walkObject_)
		{
			walkObject_.tradeDecline();
		}
		callSetDone();
	}


	public void yesButtonPressed()
	{
		SoundManager.sharedSoundManager(true).playButtonTapMusic();
		// When the accept fails, the pop-up stays open; removeNextPopUp is called and the method
		// returns without callSetDone.
		if (walkObject_ && !walkObject_.tradeAccept())
		{
			Debug.Log("no res");
			SCGameState.sharedGameState(true).getPopUpManager().removeNextPopUp();
			return;
		}
		callSetDone();
	}


	public void waitButtonPressed()
	{
		SoundManager.sharedSoundManager(true).playButtonTapMusic();
		if (walkObject_)
		{
			walkObject_.tradeWait();
		}
		callSetDone();
	}


	/// <summary>
	/// Touch end and cancel close the pop-up without calling any trade method.
	/// </summary>
	public void ccTouchEnded()
	{
		callSetDone();
	}


	public void ccTouchCancelled()
	{
		callSetDone();
	}
}
