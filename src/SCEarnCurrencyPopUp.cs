/*
 * Shows the free gems and coins popup, whose buttons start rewarded videos. Awake stores the first
 * instance in a static field, and getInstance hands that instance out after refreshing its
 * localized labels, so some instance must have run Awake before getInstance is called. Each
 * refresh logs a popup-open analytics event. Closing plays the cancel sound and asks the popup
 * manager to remove the current popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class SCEarnCurrencyPopUp : SCBasePopUp
{
	[SerializeField]
	private Text lblTitle_;

	[SerializeField]
	private Text freeGemLbl_;

	[SerializeField]
	private Text freeCoinLbl_;

	[SerializeField]
	private Text watchVLbl1;

	[SerializeField]
	private Text watchVLbl2;

	public static SCEarnCurrencyPopUp instance_;

	/// <summary>
	/// Only the first instance to wake is kept; later instances leave instance_ pointing at the
	/// earlier one.
	/// </summary>
	private void Awake()
	{
		if (instance_ == null)
		{
			instance_ = this;
		}
	}

	/// <summary>
	/// This calls setUI on every use, so each call re-applies the labels and logs another open
	/// event.
	/// </summary>
	public static SCEarnCurrencyPopUp getInstance()
	{
		instance_.setUI();
		return instance_;
	}

	public void setUI()
	{
		this.lblTitle_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TEXT_FREE_COINS);
		this.freeGemLbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TEXT_FREE_GEMS);
		this.freeCoinLbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TEXT_FREE_COINS);
		this.freeGemLbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TEXT_FREE_GEMS);
		this.watchVLbl1.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TEXT_WATCH_VIDEO);
		this.watchVLbl2.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TEXT_WATCH_VIDEO);
		SCAnalyticsManager.sharedSCAnalyticsManager(true).logPopupOpen("Free Currency PopUp", string.Empty);
	}

	public void closeButtonPressed()
	{
		SCAnalyticsManager.sharedSCAnalyticsManager(true).logPopupOpen("Back To Game Paly From Free Gems/Coin Window", string.Empty);
		SoundManager.sharedSoundManager(true).playCancelEffect();
		SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
	}

	/// <summary>
	/// The reward type comes in as an int so a UI button event can pass it; it is cast to
	/// VideoRewards both for the event name and for the ads request.
	/// </summary>
	public void showRewardedVideo(int itemType_)
	{
		SCAnalyticsManager.sharedSCAnalyticsManager(true).logPopupOpen("Event ShowRewardedVideo" + ((VideoRewards)itemType_).ToString(), string.Empty);
		SCAdsManager.sharedInstance().showRewardedVideo((VideoRewards)itemType_);
		string ev = "SPOFFERWALLOPENSTORE";
		SCAnalyticsManager.sharedSCAnalyticsManager(true).logPopupOpen(ev, string.Empty);
	}
}
