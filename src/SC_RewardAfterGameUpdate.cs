using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Thanks the player for updating the game and hands out the update reward once. Collecting
/// clears the "has updated" flag that the config handler set, so the pop-up is not shown again.
/// The reward amounts are set on the pop-up in the scene.
/// </summary>
public class SC_RewardAfterGameUpdate : SCBasePopUp
{
	public Text titleLabel;

	public Text messageLabel;

	public Text coinsLabel;

	public Text gemsLabel;

	[SerializeField]
	int rewardCoins;

	[SerializeField]
	int rewardGems;

	static SC_RewardAfterGameUpdate instance_ = null;

	void Awake()
	{
		if (instance_ == null)
		{
			instance_ = this;
		}
	}

	public static SC_RewardAfterGameUpdate getInstance()
	{
		instance_.initView();
		return instance_;
	}

	void initView()
	{
		titleLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_THANK_YOU_TITLE);
		coinsLabel.text = rewardCoins.ToString();
		gemsLabel.text = rewardGems.ToString();
	}

	public void collectButtonPressed()
	{
		SoundManager.sharedSoundManager().playButtonTapMusic();
		SCGameState.sharedGameState().stopPosting();
		if (rewardCoins > 0)
		{
			SCMainController.sharedMainController().updateAndLogCurrency(rewardCoins, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemCoin, "GAMEUPDATEREWARD", string.Empty);
		}
		if (rewardGems > 0)
		{
			SCMainController.sharedMainController().updateAndLogCurrency(rewardGems, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemGem, "GAMEUPDATEREWARD", string.Empty);
		}
		PlayerPrefs.SetInt(VGConstants.HAS_UPDATED_GAME, 0);
		SCGameState.sharedGameState().resumePosting();
		SCControlLayer.sharedControlLayer().updatePlayerHud();
		SCGameState.sharedGameState().getPopUpManager().removeCurrentPopUp(true);
	}
}
