// Stand-in for UnityEngine.AsyncOperation: an operation a coroutine can wait for (scene loads finish in the frame loop).
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal bool isDone_;
		internal float progress_;
		bool allowSceneActivation_ = true;

		public bool isDone
		{
			get { return isDone_; }
		}

		public float progress
		{
			get { return progress_; }
		}

		// While false, a scene load stops at progress 0.9 and the scene is not switched.
		public bool allowSceneActivation
		{
			get { return allowSceneActivation_; }
			set { allowSceneActivation_ = value; }
		}

		internal void Complete()
		{
			isDone_ = true;
			progress_ = 1f;
		}
	}
}
