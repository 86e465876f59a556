 


 
 
/*
 * Shows rewarded video ads through the IronSource helper and turns the result into a reward.
 * showRewardedVideo stores the requested reward type and passes this object as the handler.
 * onRewardedVideoResponce later reads that stored type, so the callback grants whatever the most
 * recent request asked for. Each result is first forwarded to RewardedVideoRespnce subscribers. An
 * unavailable video then shows a retry toast, and a completed one adds gems or coins, shows a
 * congratulations toast and refreshes the HUD.
 */
using UnityEngine;

using GameAnalyticsSDK;

 
public class SCAdsManager : IRewardedVideoHandler
 
{
	private static SCAdsManager shared_instance = null;

	private bool isGemCall;

	public delegate void OnRewardedVideoResponce(RewardedVideoResult responce);
	private VideoRewards rewardType;
	public event OnRewardedVideoResponce RewardedVideoRespnce;


    public SCAdsManager ()
    {
		isGemCall = false;
	}
 	
	/// <summary>
	/// Lazily creates the shared instance on first call and returns the same object afterwards, so
	/// every caller shares the stored reward type and the event subscribers.
	/// </summary>
	public static SCAdsManager sharedInstance()
 
	{
 
		if(shared_instance == null)
 
		{
 
			shared_instance = new SCAdsManager();  
 
		}
 
		return shared_instance;
 
	}
	
	private void rewardUserWithGems(RewardedVideoResult response)
	{
		string msg = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.DAILY_BONUS_WATCH_AD_MSG_GEM_AWARDED) + Constants.REWARDED_VIDEO_GEMS;
		// Adds Constants.REWARDED_VIDEO_GEMS gems, logged under the same "RewardedVideoAdBucks"
		// source as the coin reward.
		SCMainController.sharedMainController(true).updateAndLogCurrency(Constants.REWARDED_VIDEO_GEMS, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemGem, "RewardedVideoAdBucks", string.Empty); 
		SCControlLayer.sharedControlLayer().updatePlayerHud(0.2f);
		isGemCall = false;
	}
 
	
	public void showRewardedVideo( VideoRewards  _rewardtype)
	{
		rewardType = _rewardtype;
		IronSourceAdHelper.SharedIronSourceHelper().ShowRewardedVideo(this);
	}
	
	public void onRewardedVideoResponce (RewardedVideoResult responce)
	{
		// With no subscribers the event is null, so the check avoids a NullReferenceException;
		// subscribers run before any reward is granted.
		if(RewardedVideoRespnce != null)
		{
			RewardedVideoRespnce(responce);
		}
		
		
		switch (responce) 
		{
			// Aborted and error results grant nothing and show nothing beyond the event
			// notification.
			case RewardedVideoResult.VIDEO_ABORTED:
			break;
		case RewardedVideoResult.VIDEO_ERROR:
			break;
		case RewardedVideoResult.VIDEO_UNAVAILABLE:
			{
				MessageBox msg = MessageBox.MakeToast (ELLocaleManager.EL_LOCAL_VALUE_CHAR (Constants.DAILY_BONUS_WATCH_AD_MSG_TRY_AGAIN),ELLocaleManager.EL_LOCAL_VALUE_CHAR (Constants.DAILY_BONUS_WATCH_AD_MSG_NO_VIDEO), "No_Video");					if (msg != null) {
					SCGameState.sharedGameState(true).getPopUpManager ().addAndShowPopUp (msg);
				}
			}
			break;
		case RewardedVideoResult.VIDEO_COMPLETE:
			switch (rewardType) 
			{
			case VideoRewards.GEMS:
				rewardUserWithGems (responce);
				string msg3 = string.Format (ELLocaleManager.EL_LOCAL_VALUE_CHAR (Constants.DAILY_BONUS_WATCH_AD_MSG_GEM_AWARDED), Constants.REWARDED_VIDEO_GEMS);
				MessageBox msg1 = MessageBox.MakeToast (ELLocaleManager.EL_LOCAL_VALUE_CHAR (Constants.LOCALIZE_KEY_CONGRATULATIONS_TEXT), msg3, "2_1_1");
				if (msg1 != null)
				{
					SCGameState.sharedGameState (true).getPopUpManager ().addAndShowPopUp (msg1);
				}
				break;
			case VideoRewards.COINS:
				string msg2 = string.Format (ELLocaleManager.EL_LOCAL_VALUE_CHAR (Constants.DAILY_BONUS_WATCH_AD_MSG_COIN_AWARDED), Constants.REWARDED_VIDEO_COINS);
				SCMainController.sharedMainController (true).updateAndLogCurrency (Constants.REWARDED_VIDEO_COINS, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemCoin, "RewardedVideoAdBucks", string.Empty);
				MessageBox msg4 = MessageBox.MakeToast (ELLocaleManager.EL_LOCAL_VALUE_CHAR (Constants.LOCALIZE_KEY_CONGRATULATIONS_TEXT), msg2, "2_2_1");
				if (msg4 != null)
				{
					SCGameState.sharedGameState (true).getPopUpManager ().addAndShowPopUp (msg4);
				}
				break;
			}
			// Runs after either reward case; a reward type other than GEMS or COINS still
			// refreshes the HUD but grants nothing.
			SCControlLayer.sharedControlLayer().updatePlayerHud(0.2f);
			break;
		}
	}
}
