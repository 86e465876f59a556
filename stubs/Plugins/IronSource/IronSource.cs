// Stand-in for the ironSource ads SDK: shows no ad; a rewarded video counts as watched to its end.
using UnityEngine;

public class IronSource
{
	private static IronSource agent;

	public static IronSource Agent
	{
		get
		{
			if (agent == null)
				agent = new IronSource();
			return agent;
		}
	}

	/// <summary>
	/// No Unity runs here, so the stand-in names itself.
	/// </summary>
	public static string unityVersion()
	{
		return "stand-in";
	}

	public void reportAppStarted()
	{
		Debug.Log("IronSource stand-in: reportAppStarted");
	}

	/// <summary>
	/// This machine has no advertiser id: empty.
	/// </summary>
	public string getAdvertiserId()
	{
		return "";
	}

	public void validateIntegration()
	{
		Debug.Log("IronSource stand-in: validateIntegration");
	}

	public void setUserId(string userId)
	{
		Debug.Log("IronSource stand-in: setUserId " + userId);
	}

	public void init(string appKey)
	{
		Debug.Log("IronSource stand-in: init " + appKey);
	}

	public void onApplicationPause(bool isPaused)
	{
		Debug.Log("IronSource stand-in: onApplicationPause " + isPaused);
	}

	public bool isRewardedVideoAvailable()
	{
		return true;
	}

	/// <summary>
	/// Reports the video watched to its end: the rewarded event, then the closed event.
	/// </summary>
	public void showRewardedVideo()
	{
		Debug.Log("IronSource stand-in: showRewardedVideo");
		IronSourceEvents.RaiseRewardedVideoAdRewarded(new IronSourcePlacement());
		IronSourceEvents.RaiseRewardedVideoAdClosed();
	}
}
