// Stand-in for the ironSource SDK's event hub: the rewarded video events the project listens to.
using System;

public static class IronSourceEvents
{
	public static event Action onRewardedVideoAdClosedEvent;
	public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
	public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;

	internal static void RaiseRewardedVideoAdRewarded(IronSourcePlacement placement)
	{
		if (onRewardedVideoAdRewardedEvent != null)
			onRewardedVideoAdRewardedEvent(placement);
	}

	internal static void RaiseRewardedVideoAdClosed()
	{
		if (onRewardedVideoAdClosedEvent != null)
			onRewardedVideoAdClosedEvent();
	}
}
