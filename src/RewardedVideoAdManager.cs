using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The project's wrapper over Unity Ads for rewarded videos. The result of the last video is kept
/// in videoResult ("Shown", "Skipped" or "Failed"); callers read it a moment after showing the
/// ad and clear it once they have acted on it.
/// </summary>
public class RewardedVideoAdManager : MonoBehaviour
{
	public static RewardedVideoAdManager instance;

	public static string videoResult = string.Empty;

	public string rewardedPlacementId = "rewardedVideo";

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public bool isRewardedVideoAvailable()
	{
		return Advertisement.IsReady(rewardedPlacementId);
	}

	public void ShowRewardedUnityAd()
	{
		if (Advertisement.IsReady(rewardedPlacementId))
		{
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;
			Advertisement.Show(rewardedPlacementId, options);
		}
		else
		{
			videoResult = "Failed";
		}
	}

	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			videoResult = "Shown";
			break;
		case ShowResult.Skipped:
			videoResult = "Skipped";
			break;
		case ShowResult.Failed:
			videoResult = "Failed";
			break;
		}
		Debug.Log("Rewarded video result: " + videoResult);
	}
}
