/// <summary>
/// Told by IronSourceAdHelper how a rewarded video ended.
/// </summary>
public interface IRewardedVideoHandler
{
	void onRewardedVideoResponce(RewardedVideoResult responce);
}
