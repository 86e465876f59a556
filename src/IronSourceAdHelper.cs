/*
 * Wraps the IronSource SDK for rewarded videos. Start makes the component the shared instance,
 * sets the user id, initializes the SDK with appKey, and subscribes to the show-failed, rewarded
 * and closed events. ShowRewardedVideo stores the caller's handler and then either shows an ad or
 * reports at once that none is available. The event methods later send their outcomes to that same
 * stored handler, so callers must go through ShowRewardedVideo before any event can arrive.
 */
using UnityEngine;

public class IronSourceAdHelper : MonoBehaviour {

    private static IronSourceAdHelper Instance;
    public static string uniqueUserId = "demoUserUnity";
    public static string appKey = "YOUR_IRONSOURCE_APP_KEY";
    private IRewardedVideoHandler _delegate;
    public IronSourceAdHelper(){
		
	}

	public static IronSourceAdHelper SharedIronSourceHelper()
    {
        // Null until some instance's Start has run.
        return Instance;
    }
	// Use this for initialization
	void Start () {
       Instance = this;
        IronSource.Agent.reportAppStarted();
        IronSourceConfig.Instance.setClientSideCallbacks(true);

        string id = IronSource.Agent.getAdvertiserId();
        Debug.Log("IronSource.Agent.getAdvertiserId : " + id);

        Debug.Log("IronSource.Agent.validateIntegration");
        IronSource.Agent.validateIntegration();

        Debug.Log("unity version" + IronSource.unityVersion());

        // SDK init
        Debug.Log("IronSource.Agent.init");
        // When the SDK returns no advertiser id, the static uniqueUserId is used instead, so
        // setUserId always gets a value before init.
        if (string.IsNullOrEmpty(id))
        {
            id = uniqueUserId;
        }
        IronSource.Agent.setUserId(id);
        IronSource.Agent.init(appKey);
        // Each subscribed event forwards to whichever handler the most recent ShowRewardedVideo
        // call stored.
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;
    }

    void OnApplicationPause(bool isPaused)
    {
        IronSource.Agent.onApplicationPause(isPaused);
    }

    public void ShowRewardedVideo(IRewardedVideoHandler _pdelegate)
    {
        // The handler is stored in both branches and replaces any handler from an earlier call.
        _delegate = _pdelegate;
        if (IronSource.Agent.isRewardedVideoAvailable())
        {
            IronSource.Agent.showRewardedVideo();
        }
        else
        {
            _delegate.onRewardedVideoResponce(RewardedVideoResult.VIDEO_UNAVAILABLE);
        }
    }

    void RewardedVideoAdShowFailedEvent(IronSourceError error)
    {
        _delegate.onRewardedVideoResponce(RewardedVideoResult.VIDEO_ERROR);
    }
    //Invoked when the video ad finishes plating. 
    void RewardedVideoAdRewardedEvent(IronSourcePlacement ssp)
    {
        _delegate.onRewardedVideoResponce(RewardedVideoResult.VIDEO_COMPLETE);
    }

    void RewardedVideoAdClosedEvent()
    {
        _delegate.onRewardedVideoResponce(RewardedVideoResult.VIDEO_ABORTED);
    }
}
