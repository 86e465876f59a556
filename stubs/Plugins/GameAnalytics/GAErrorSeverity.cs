// Stand-in for GameAnalytics' error severity enum.
namespace GameAnalyticsSDK
{
	public enum GAErrorSeverity
	{
		Info = 2
	}
}
