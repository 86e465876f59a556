// Stand-in for Unity Ads: shows nothing and reports every ad as watched to its end (Finished).
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isInitialized;

		public static void Initialize(string gameId, bool testMode)
		{
			Debug.Log("Ads stand-in: Initialize " + gameId + " test " + testMode);
			isInitialized = true;
		}

		public static bool IsReady()
		{
			return true;
		}

		public static bool IsReady(string placementId)
		{
			return true;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Ads stand-in: Show " + placementId);
			if (options != null && options.resultCallback != null)
				options.resultCallback(ShowResult.Finished);
		}
	}
}
