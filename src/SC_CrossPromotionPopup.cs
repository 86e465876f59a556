using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows another game of the studio; the play button opens its store page, which the scene sets
/// in promotionUrl.
/// </summary>
public class SC_CrossPromotionPopup : SCBasePopUp
{
	public Text titleLabel;

	public string promotionUrl = string.Empty;

	static SC_CrossPromotionPopup instance_ = null;

	void Awake()
	{
		if (instance_ == null)
		{
			instance_ = this;
		}
	}

	public static SC_CrossPromotionPopup getInstance()
	{
		return instance_;
	}

	public void playButtonPressed()
	{
		SoundManager.sharedSoundManager().playButtonTapMusic();
		if (promotionUrl != string.Empty)
		{
			Application.OpenURL(promotionUrl);
		}
		SCGameState.sharedGameState().getPopUpManager().removeCurrentPopUp(true);
	}

	public void closeButtonPressed()
	{
		SoundManager.sharedSoundManager().playCancelEffect();
		SCGameState.sharedGameState().getPopUpManager().removeCurrentPopUp(true);
	}
}
