using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks the player to rate the game. Rating opens the store page and marks the user as rated so
/// the control layer does not ask again; "later" only closes the pop-up.
/// </summary>
public class SC_RateUsPopup : SCBasePopUp
{
	public Text titleLabel;

	public Text messageLabel;

	static SC_RateUsPopup instance_ = null;

	void Awake()
	{
		if (instance_ == null)
		{
			instance_ = this;
		}
	}

	public static SC_RateUsPopup getInstance()
	{
		instance_.initView();
		return instance_;
	}

	void initView()
	{
		titleLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("RATE_US_TITLE");
		messageLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("RATE_US_MESSAGE");
	}

	public void rateButtonPressed()
	{
		SoundManager.sharedSoundManager().playButtonTapMusic();
		SCGameState.sharedGameState().getUserStats().setHasUserRated(1);

		// The same store pages as the update pop-up; other platforms have none.
		string url = string.Empty;
		if (Constants.IsIOSDevice())
		{
			url = "https://itunes.apple.com/app/idAPP_STORE_ID";
		}
		else if (Constants.IsAndroidDevice())
		{
			url = "https://play.google.com/store/apps/details?id=com.example.farmgame";
		}
		if (url != string.Empty)
		{
			Application.OpenURL(url);
		}
		SCGameState.sharedGameState().getPopUpManager().removeCurrentPopUp(true);
	}

	public void laterButtonPressed()
	{
		SoundManager.sharedSoundManager().playCancelEffect();
		SCGameState.sharedGameState().getPopUpManager().removeCurrentPopUp(true);
	}
}
