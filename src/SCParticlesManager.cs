using UnityEngine;

/// <summary>
/// Plays the particle effects of the farm (dust, emojis, confetti, collection sparkles). The
/// effects draw nothing here: each call only logs which effect would play and where.
/// </summary>
public class SCParticlesManager : MonoBehaviour
{
	public static SCParticlesManager Instance;

	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}
	}

	public void playDustParticleOnObjectMove(Transform target)
	{
		Debug.Log("Particles: dust on object move at " + target.position);
	}

	public void PlayVisitorAcceptEmojiParticles(Transform target)
	{
		Debug.Log("Particles: visitor accept emoji at " + target.position);
	}

	public void PlayVisitorDeclineEmojiParticles(Transform target)
	{
		Debug.Log("Particles: visitor decline emoji at " + target.position);
	}

	public void PlayMakerCollectionParticles(Vector3 position)
	{
		Debug.Log("Particles: maker collection at " + position);
	}

	public void playMakerGiftParticle(Transform target)
	{
		Debug.Log("Particles: maker gift at " + target.position);
	}

	public void playConfettiParticles(Transform target)
	{
		Debug.Log("Particles: confetti at " + target.position);
	}
}
