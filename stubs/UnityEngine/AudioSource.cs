// Stand-in for UnityEngine.AudioSource: holds clip, volume and loop; plays no sound.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		bool playing_;

		public float volume { get; set; } = 1f;

		public bool loop { get; set; }

		// Only a looping sound is still playing after it was started: there is no clip length to wait out.
		public bool isPlaying
		{
			get { return playing_ && loop; }
		}

		public void Play()
		{
			playing_ = true;
		}

		public void PlayOneShot(AudioClip clip)
		{
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}

		public void Stop()
		{
			playing_ = false;
		}
	}
}
