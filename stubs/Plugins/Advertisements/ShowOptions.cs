// Stand-in for Unity Ads' show options: where the result is reported.
namespace UnityEngine.Advertisements
{
	public class ShowOptions
	{
		public System.Action<ShowResult> resultCallback;
	}
}
