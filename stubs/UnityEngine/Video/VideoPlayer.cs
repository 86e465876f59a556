// Stand-in for UnityEngine.Video.VideoPlayer: there is no video, so it is never prepared and never reaches its end;
// the events are held for whoever subscribes.
namespace UnityEngine.Video
{
	public sealed class VideoPlayer : Behaviour
	{
		public delegate void EventHandler(VideoPlayer source);

		public event EventHandler prepareCompleted;

		public event EventHandler loopPointReached;
	}
}
