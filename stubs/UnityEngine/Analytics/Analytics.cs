// Stand-in for UnityEngine.Analytics.Analytics: a custom event is printed (there is no analytics service).
namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static AnalyticsResult CustomEvent(string customEventName)
		{
			System.Console.WriteLine("Analytics.CustomEvent: " + customEventName);
			return AnalyticsResult.Ok;
		}
	}

	public enum AnalyticsResult
	{
		Ok = 0,
		NotInitialized = 1,
		AnalyticsDisabled = 2
	}
}
