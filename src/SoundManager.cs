/*
 * Plays the game's sound effects through one shared AudioSource and drives two background sources
 * for music and ambience. Awake registers the component as the static shared instance, finds the
 * three AudioSource components and applies the on/off settings saved in PlayerPrefs, so the other
 * methods depend on Awake having run. Effect methods fire one-shot clips assigned in the Inspector
 * or loaded by resource path. The two toggles flip the music or effects flag, set the matching
 * volumes and save the choice to PlayerPrefs.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
	private bool isSoundOn_;
	private bool isBackGroundMusicOn_;
	/// <summary>
	/// Set by every Awake, so the most recently woken SoundManager is the shared one.
	/// </summary>
	private static SoundManager shared_instance;
	[SerializeField]
	private GameObject bgMusic;
	[SerializeField]
	private GameObject bgAmbientSound;
	
	
	//added sounds
	[SerializeField]
	private AudioClip xpCollect;	
	[SerializeField]
	private AudioClip buttonTap;
	[SerializeField]
	private AudioClip truckLeave;
	[SerializeField]
	private AudioClip grabEffect;
	[SerializeField]
	private AudioClip coinCollect;
	[SerializeField]
	private AudioClip orderFilled;
	[SerializeField]
	private AudioClip truckReturn;
	[SerializeField]
	private AudioClip cancelEffect;
	[SerializeField]
	private AudioClip truckCollect;
	[SerializeField]
	private AudioClip truckEngineLoop;
	[SerializeField]
	private AudioClip truckSingleHorn;
	[SerializeField]
	private AudioClip truckDoubleHorn;
	[SerializeField]
	private AudioClip orderItemMissing;
	[SerializeField]
	private AudioClip SiloBarnUpgrade;
	
	[SerializeField]
	private AudioClip Seed_2;
	[SerializeField]
	private AudioClip SOUND_CROP_HARVEST2;
	[SerializeField]
	private AudioClip PLACE_OBJECT;
	[SerializeField]
	private AudioClip SOUND_COLLECT_PRODUCT;
	[SerializeField]
	private AudioClip SOUND_SPEEDUP;
	[SerializeField]
	private AudioClip SOUND_LEVEL_UP;
	[SerializeField]
	private AudioClip SOUND_ANIMAL_FEED;
	[SerializeField]
	private AudioClip SOUND_HARVEST_UI;
	[SerializeField]
	private AudioClip SOUND_MINE_SELECT;
	
	
	[SerializeField]
	private AudioClip fireworkEffect;

	private AudioSource  audioSource;
	private AudioSource backgroundMusic;
	private AudioSource backgroundAmbientSounds;
	
	/// <summary>
	/// Needs an AudioSource on this object and on both assigned background objects.
	/// </summary>
	private void Awake ()
	{
		shared_instance=this;
		
		audioSource=GetComponent<AudioSource>();
		backgroundMusic=bgMusic.GetComponent<AudioSource>();
		backgroundAmbientSounds=bgAmbientSound.GetComponent<AudioSource>();
		
		setSoundSettings();
	}
	

	/// <summary>
	/// The parameter is ignored; this only returns the registered instance, which is null before
	/// any Awake.
	/// </summary>
	public static SoundManager sharedSoundManager(bool createInstanceIfNull=true)
	{
		return shared_instance;
	}
	
	
	/// <summary>
	/// Music gets volume 1 or 0, ambience a third of that, and effects 1 or 0, each from its saved
	/// flag.
	/// </summary>
	private void setSoundSettings()
	{
		isBackGroundMusicOn_=isMusicOn();
		int onOffValue=((isBackGroundMusicOn_==true) ? 1 :0);
		
		
		backgroundMusic.volume=onOffValue;
		backgroundAmbientSounds.volume=onOffValue/3f;
		
		isSoundOn_=isSoundVolumeOn();
		
		onOffValue=((isSoundOn_==true) ? 1 :0);
		audioSource.volume=onOffValue;
	}
	
	public void playTruckCollectEffect()
	{
		audioSource.PlayOneShot(truckCollect);	
	}
	
	//bgMusicVolume
	//Method to set sound setting
	private void setMusicStatus(int pValue)
	{
		PlayerPrefs.SetInt("bgMusicVolume",pValue);
		PlayerPrefs.Save();
	}
		
	//Method to get sound setting
	private bool isMusicOn()
	{
		// A saved value of 1 or more counts as on, and a missing key defaults to 1, so a first run
		// has music on.
		isBackGroundMusicOn_=((PlayerPrefs.GetInt("bgMusicVolume", 1))>=1);
		return isBackGroundMusicOn_;
	}
		
	//Method to set sound setting
	private void setSoundStatus(int pValue)
	{
		PlayerPrefs.SetInt("bgSoundVolume", pValue);
		PlayerPrefs.Save();
	}
		
	//Method to get sound setting
	private bool isSoundVolumeOn()
	{
		// Same rule as the music flag: missing or 1 and above means effects are on.
		isSoundOn_=((PlayerPrefs.GetInt("bgSoundVolume", 1))>=1);
		return isSoundOn_;
	}

	public void playButtonTapMusic()
	{
		audioSource.PlayOneShot(buttonTap);
	}
	
	public void playTruckSingleHornEffect()
	{
		audioSource.PlayOneShot(truckSingleHorn);
	}
	
	public void playTruckDepartureEffect()
	{
		audioSource.PlayOneShot(truckLeave);
	}
	
	/// <summary>
	/// Stop halts everything on the shared effects source, one-shot clips included, not only the
	/// engine sound.
	/// </summary>
	public void stopTruckEngineEffect()
	{
		audioSource.loop=false;
		audioSource.Stop();	
	}
	
	public void playTruckDoubleHornEffect()
	{
		audioSource.PlayOneShot(truckDoubleHorn);
	}
	
	public void playTruckEngineEffect()
	{
		audioSource.PlayOneShot(truckEngineLoop);
	}
	
	public void playOrderFilledEffect()
	{
		audioSource.PlayOneShot(orderFilled);
	}
	
	public void playOrderItemsMissingEffect()
	{
		audioSource.PlayOneShot(orderItemMissing);
	}
	
	public void playAnimalFeedEffect()
	{
		audioSource.PlayOneShot(SOUND_ANIMAL_FEED);
	}
	
	/// <summary>
	/// Loads a clip on each call from Sounds/key_state, e.g. key cow and state idle load
	/// Sounds/cow_idle.
	/// </summary>
	public void playAnimalEffect(string animalKey, string state)
	{
		string soundName = animalKey+"_"+state;
		AudioClip clip = SCUtil.LoadAudioClip("Sounds/"+soundName);
		audioSource.PlayOneShot(clip);
	}	

	public void playMakerEffect(string makerKey, string state)
	{
		string soundName = makerKey+"_"+state;
		AudioClip clip = SCUtil.LoadAudioClip("Sounds/"+soundName);
		audioSource.PlayOneShot(clip);
	}	

	//bgMusicVolume
	private float getBackgroundMusicVolume()
	{
		return 0f;
	}

	/// <summary>
	/// Music and ambience both get the same volume here, so after a toggle the ambience is no
	/// longer a third of the music until the next Awake; the saved int truncates, e.g. 0.5 saves 0.
	/// </summary>
	private void setBackgroundMusicVolume(float volume)
	{
		backgroundMusic.volume=volume;
		backgroundAmbientSounds.volume=volume;
		setMusicStatus((int)volume);
	}
	
	private void setSoundVolume(float volume)
	{
		audioSource.volume=volume;
		setSoundStatus((int)volume);
	}

	private float getEffectsVolume()
	{
		return 0f;
	}

	private void setEffectsVolume(float volume)
	{
	}
	
	//FOR EFFECTS
	private int playEffect(string filename, int durationInSec)
	{
		if(getEffectsVolume()==0.0f)
		{
			return -1;	
		}
		return -1;
	}
	
	private int playEffect(string filename, string filePath, int durationInSec)
	{
			
		if(getEffectsVolume()==0.0f)
		{
			return -1;	
		}
		stopEffect(filename);
		return -1;
	}
	
	private int playEffect(string filename, bool bLoop)
	{
		if(getEffectsVolume()==0.0f)
		{
			return -1;	
		}
		
		return -1;
	}

	private void playEffectCB()
	{
	}

	private void stopEffect(string filename)
	{	
	}
	
	//FOR BACKGROUND MUSIC
	private void playBackgroundMusic(string filename, bool bLoop)
	{
	}

	/// <summary>
	/// Starts the music only when enabled and not already playing, so repeated calls never restart
	/// the track.
	/// </summary>
	private void playHomeScreenBackgroundMusic()
	{
		if(isBackGroundMusicOn_==false)
		return ;
		
		if(backgroundMusic.isPlaying==false)
		{
			backgroundMusic.Play();
		}
	}
	
	/// <summary>
	/// Flips the flag, applies 0 or 1 to both background sources and saves the choice for the next
	/// session.
	/// </summary>
	public void toggleBackGroundMusic()
	{
		if(isBackGroundMusicOn_==true)
		{
			isBackGroundMusicOn_=false;
				
			setBackgroundMusicVolume(0f);
		}
		else
		{
			isBackGroundMusicOn_=true;
			setBackgroundMusicVolume(1);
		}
	}
	
	public bool isBackgroundMusicOn()
	{
		return isBackGroundMusicOn_;	
	}
	
	public bool isSoundOn()
	{
		return isSoundOn_;	
	}

	/// <summary>
	/// Works like the music toggle but sets the effects source and its own saved setting.
	/// </summary>
	public void toggleSoundBtn()
	{
		
		if(isSoundOn_==true)
		{
			isSoundOn_=false;
				
			setSoundVolume(0f);
		}
		else
		{
			isSoundOn_=true;
			setSoundVolume(1);
		}
		
	}
	
	public void playObjectPlaceEffect()
	{
		audioSource.PlayOneShot(PLACE_OBJECT);
	}
	
	public void playXPCollectEffect()
	{
		audioSource.PlayOneShot(xpCollect);
	}
	
	public void playCropHarvestEffect()
	{
		audioSource.PlayOneShot(SOUND_CROP_HARVEST2);
	}
	
	public void playCropSeedEffect()
	{
		audioSource.PlayOneShot(Seed_2);
	}

	public void playSpeedUpEffect()
	{
		audioSource.PlayOneShot(SOUND_SPEEDUP);
	}
	
	public void playLevelUpEffect()
	{
		audioSource.PlayOneShot(SOUND_LEVEL_UP);
	}
	
	public void playExpansionUnlockEffect()
	{
		
	}

	public void playCoinsCollectEffect()
	{
		audioSource.PlayOneShot(coinCollect);
	}

	public void playStorageUpgradeEffect()
	{
		audioSource.PlayOneShot(SiloBarnUpgrade);
	}
	
	public void playMineSelectEffect()
	{
			audioSource.PlayOneShot(SOUND_MINE_SELECT);
	}
	
	/// <summary>
	/// Unlike the animal and maker methods, the given name goes to the loader unchanged, with no
	/// Sounds/ prefix.
	/// </summary>
	public void playPetsSoundEffect(string soundName)
	{
		audioSource.PlayOneShot(SCUtil.LoadAudioClip(soundName));
	}
	
	/// <summary>
	/// Reuses the truck collect clip.
	/// </summary>
	public void playPeddlerCollectEffect()
	{
		audioSource.PlayOneShot(truckCollect);
	}
	
	public void playGrabEffect()
	{
		audioSource.PlayOneShot(grabEffect);
	}
	
	public void playHarvestUIOpenEffect()
	{
		audioSource.PlayOneShot(SOUND_HARVEST_UI);
	}

	public void playCancelEffect()
	{
		audioSource.PlayOneShot(cancelEffect);
	}
	
	public void playCollectProductEffect()
	{
		audioSource.PlayOneShot(SOUND_COLLECT_PRODUCT);
	}

	/// <summary>
	/// Shares the clip used by playCollectProductEffect.
	/// </summary>
	public void playAnimalCollectProductEffect()
	{
		audioSource.PlayOneShot(SOUND_COLLECT_PRODUCT);
	}
	
	public void playChopTreeEffect()
	{
		
	}
	
	public void playChopCactiEffect()
	{
		
	}
	
	public void playDestroyRocksEffect()
	{
		
	}

	public void playTrainArrivalEffect()
	{
		
	}

	public void playTrainDepartureEffect()
	{
		
	}
	
	public void playTrainSteamEffect() 
	{
		
	}

	public void playFireWorkSound()
	{
		audioSource.PlayOneShot(fireworkEffect);

	}

	public void playTruckArrivalEffect()
	{
		audioSource.PlayOneShot(truckReturn);
	}
	
	
}
