using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The settings pop-up: music and sound switches, and the game language chosen from the
/// languages the game config marks available. Changing the language loads its text file, parses
/// the stores again for the localized names and lets the screens that cache text refresh.
/// </summary>
public class SCSettingLayer : SCBasePopUp
{
	static SCSettingLayer instance_ = null;

	[SerializeField]
	Text titleLabel;
	[SerializeField]
	Text languageLabel;
	[SerializeField]
	Text musicLabel;
	[SerializeField]
	Text soundLabel;

	[Header("Switches")]
	[SerializeField]
	GameObject musicOn;
	[SerializeField]
	GameObject musicOff;
	[SerializeField]
	GameObject soundOn;
	[SerializeField]
	GameObject soundOff;

	// Keys of the config's supported languages (the language code numbers), in langOrder.
	ELArray languageKeys_ = new ELArray();

	int selectedLanguage_ = 0;

	void Awake()
	{
		if (instance_ == null)
		{
			instance_ = this;
		}
	}

	public static SCSettingLayer sharedSettingsPopup(bool playSound)
	{
		if (playSound)
		{
			SoundManager.sharedSoundManager().playButtonTapMusic();
		}
		instance_.initView();
		return instance_;
	}

	void initView()
	{
		titleLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("SETTINGS_TITLE");
		musicLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("MUSIC_LABEL");
		soundLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("SOUND_LABEL");

		loadLanguages();
		updateLanguageLabel();
		updateSwitches();
	}

	/// <summary>
	/// Lists the supported languages by langOrder and selects the one the game runs in now.
	/// </summary>
	void loadLanguages()
	{
		languageKeys_ = new ELArray();
		selectedLanguage_ = 0;

		ELMap supportedLanguages = VGGameConfig.sharedInstance().getSupportedLanguages();
		if (supportedLanguages == null)
		{
			return;
		}
		ELArray keys = supportedLanguages.getAllKeysN();
		for (int i = 0; i < keys.count(); i++)
		{
			string key = keys.getStringValueAtIndex(i, string.Empty);
			ELMap languageMap = (ELMap)supportedLanguages.getValueForKey(key);
			int order = languageMap.getIntValueForKey("langOrder", -1);
			int pos = languageKeys_.count();
			while (pos > 0)
			{
				ELMap previous = (ELMap)supportedLanguages.getValueForKey(languageKeys_.getStringValueAtIndex(pos - 1, string.Empty));
				if (previous.getIntValueForKey("langOrder", -1) <= order)
				{
					break;
				}
				pos--;
			}
			languageKeys_.insertValueAtIndex(pos, new ELString(key));
		}

		string currentKey = ((int)VGGameLoader.sharedInstance().getLangugeCodeNum()).ToString();
		for (int i = 0; i < languageKeys_.count(); i++)
		{
			if (languageKeys_.getStringValueAtIndex(i, string.Empty) == currentKey)
			{
				selectedLanguage_ = i;
				break;
			}
		}
	}

	void updateLanguageLabel()
	{
		if (languageKeys_.count() == 0)
		{
			languageLabel.text = string.Empty;
			return;
		}
		ELMap languageMap = (ELMap)VGGameConfig.sharedInstance().getSupportedLanguages().getValueForKey(languageKeys_.getStringValueAtIndex(selectedLanguage_, string.Empty));
		languageLabel.text = languageMap.getStringValueForKey("name", string.Empty);
	}

	void updateSwitches()
	{
		bool music = SoundManager.sharedSoundManager().isBackgroundMusicOn();
		bool sound = SoundManager.sharedSoundManager().isSoundOn();
		musicOn.SetActive(music);
		musicOff.SetActive(!music);
		soundOn.SetActive(sound);
		soundOff.SetActive(!sound);
	}

	public void musicButtonPressed()
	{
		SoundManager.sharedSoundManager().toggleBackGroundMusic();
		SoundManager.sharedSoundManager().playButtonTapMusic();
		updateSwitches();
	}

	public void soundButtonPressed()
	{
		SoundManager.sharedSoundManager().toggleSoundBtn();
		SoundManager.sharedSoundManager().playButtonTapMusic();
		updateSwitches();
	}

	/// <summary>
	/// The arrows stop at the ends of the list, as on the first-run language screen.
	/// </summary>
	public void languageLeftPressed()
	{
		if (selectedLanguage_ > 0)
		{
			selectedLanguage_--;
			updateLanguageLabel();
		}
	}

	public void languageRightPressed()
	{
		if (selectedLanguage_ < languageKeys_.count() - 1)
		{
			selectedLanguage_++;
			updateLanguageLabel();
		}
	}

	/// <summary>
	/// Switches the game to the selected language; choosing the current one changes nothing.
	/// </summary>
	public void changeLanguageButtonPressed()
	{
		SoundManager.sharedSoundManager().playButtonTapMusic();
		if (languageKeys_.count() == 0)
		{
			return;
		}
		kVGLangugaeCode languageCode = (kVGLangugaeCode)int.Parse(languageKeys_.getStringValueAtIndex(selectedLanguage_, "0"));
		if (languageCode == VGGameLoader.sharedInstance().getLangugeCodeNum())
		{
			return;
		}
		string languageString = VGUtil.getLanguageStringFromCode(languageCode);

		PlayerPrefs.SetString("USER_SELECTED_LANGUAGE", languageString);
		SCGameState.sharedGameState().getUser().setLanguageCode(languageString);
		// Saves the code, loads the language's texts and re-reads the stores' names.
		SCUtil.changeCurrentLanguageWith(languageCode);

		SCControlLayer.sharedControlLayer().performLanguageChangeTasks();
		SCDownloadHelper.sharedSCDownloadHelper().performLanguageChangeTasks();
		SCGameState.sharedGameState().getTutorialManager().performLanguageChangedTasks();

		initView();
	}

	public void closeButtonPressed()
	{
		SoundManager.sharedSoundManager().playCancelEffect();
		SCGameState.sharedGameState().getPopUpManager().removeCurrentPopUp(true);
	}
}
