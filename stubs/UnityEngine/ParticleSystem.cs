// Stand-in for UnityEngine.ParticleSystem: remembers whether it plays; emits nothing.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		bool playing_;

		public bool isPlaying
		{
			get { return playing_; }
		}

		/// <summary>
		/// Unlike Unity's Play, child systems are not started.
		/// </summary>
		public void Play()
		{
			playing_ = true;
		}

		public void Stop()
		{
			playing_ = false;
		}

		public void Stop(bool withChildren)
		{
			playing_ = false;
			if (withChildren)
			{
				foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>(true))
				{
					child.playing_ = false;
				}
			}
		}
	}
}
