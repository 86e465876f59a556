// Stand-in for UnityEngine.Time: simulated clock that advances by a fixed step per frame of the stand-in loop.
namespace UnityEngine
{
	public static class Time
	{
		internal static float step_ = 1f / 30f;
		static float time_;
		static float unscaledTime_;
		static int frameCount_;
		static float timeScale_ = 1f;

		public static float deltaTime
		{
			get { return step_ * timeScale_; }
		}

		public static float unscaledDeltaTime
		{
			get { return step_; }
		}

		public static float time
		{
			get { return time_; }
		}

		public static float unscaledTime
		{
			get { return unscaledTime_; }
		}

		// Simulated, like the rest of the clock, so that runs are repeatable.
		public static float realtimeSinceStartup
		{
			get { return unscaledTime_; }
		}

		public static int frameCount
		{
			get { return frameCount_; }
		}

		public static float timeScale
		{
			get { return timeScale_; }
			set { timeScale_ = value; }
		}

		internal static void Advance()
		{
			time_ += deltaTime;
			unscaledTime_ += step_;
			frameCount_++;
		}

		internal static void Reset()
		{
			time_ = 0f;
			unscaledTime_ = 0f;
			frameCount_ = 0;
			timeScale_ = 1f;
		}
	}
}
