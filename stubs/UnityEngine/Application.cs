// Stand-in for UnityEngine.Application: paths and device settings given by the player (PlayerLoopStandIn);
// Quit ends the player's loop, OpenURL prints the address.
namespace UnityEngine
{
	public static class Application
	{
		internal static string dataPath_ = System.IO.Path.Combine(System.Environment.CurrentDirectory, "Assets");
		/// <summary>
		/// This is a temp folder here unless the player sets it. Unity builds the path from the
		/// company and product names.
		/// </summary>
		internal static string persistentDataPath_ = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "UnityPersistentData");
		internal static SystemLanguage systemLanguage_ = SystemLanguage.English;
		internal static NetworkReachability internetReachability_ = NetworkReachability.ReachableViaLocalAreaNetwork;
		internal static RuntimePlatform platform_ = RuntimePlatform.LinuxPlayer;

		public static string dataPath
		{
			get { return dataPath_; }
		}

		public static string persistentDataPath
		{
			get { return persistentDataPath_; }
		}

		public static string streamingAssetsPath
		{
			get { return dataPath_ + "/StreamingAssets"; }
		}

		public static string productName
		{
			// This is fixed here, where Unity returns the product name from the player settings.
			get { return "Game"; }
		}

		public static SystemLanguage systemLanguage
		{
			get { return systemLanguage_; }
		}

		public static NetworkReachability internetReachability
		{
			get { return internetReachability_; }
		}

		public static RuntimePlatform platform
		{
			get { return platform_; }
		}

		public static void Quit()
		{
			PlayerLoopStandIn.RequestQuit();
		}

		public static void OpenURL(string url)
		{
			System.Console.WriteLine("OpenURL: " + url);
		}
	}
}
