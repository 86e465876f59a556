using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MiscTests : System.IDisposable
{
	public void Dispose()
	{
		PlayerLoopStandIn.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
	}

	// K2
	[Fact]
	public void MusicAndSoundSwitchedOffStayOffAfterARestart()
	{
		string persistent = Play.StartGame();
		SCSettingLayer settings = SCSettingLayer.sharedSettingsPopup(false);
		settings.musicButtonPressed();
		settings.soundButtonPressed();
		Assert.False(SoundManager.sharedSoundManager().isBackgroundMusicOn());
		Assert.False(SoundManager.sharedSoundManager().isSoundOn());
		Assert.Equal(0f, SoundManager.sharedSoundManager().GetComponent<AudioSource>().volume);
		UnityPlayer.Quit();

		Play.StartGame(persistent);
		Assert.False(SoundManager.sharedSoundManager().isBackgroundMusicOn());
		Assert.False(SoundManager.sharedSoundManager().isSoundOn());
		Assert.Equal(0f, SoundManager.sharedSoundManager().GetComponent<AudioSource>().volume);
		SoundManager.sharedSoundManager().toggleBackGroundMusic();
		Assert.True(SoundManager.sharedSoundManager().isBackgroundMusicOn());
	}

	// A10
	[Fact]
	public void ReplayTheIntroGoesBackToTheLoadingSceneAndIntoTheGame()
	{
		Play.StartGame();
		SCGameStoryPopup.getInstance().YesPressed();
		Assert.True(UnityPlayer.RunUntil(() => UnityPlayer.ActiveScene == "Loading", 60));
		Assert.Equal(0, PlayerPrefs.GetInt("Story"));
		Assert.True(UnityPlayer.RunUntil(() => UnityPlayer.ActiveScene == "Game" && SCGameState.sharedGameState().getUser() != null, 600));
	}

	[Fact]
	public void ReloadRestartsFromTheLoadingScene()
	{
		Play.StartGame();
		SCMainController.sharedMainController().Reload();
		UnityPlayer.RunFrames(1);
		Assert.Equal("Loading", UnityPlayer.ActiveScene);
		Assert.True(UnityPlayer.RunUntil(() => UnityPlayer.ActiveScene == "Game", 600));
	}

	[Fact]
	public void QuitEndsThePlayerButNoKeepsPlaying()
	{
		Play.StartGame();
		SCGameQuit quit = Object.FindObjectOfType<SCGameQuit>();
		quit.OnClickButtonAction(false);
		Assert.False(PlayerLoopStandIn.QuitRequested);
		quit.OnClickButtonAction(true);
		Assert.True(PlayerLoopStandIn.QuitRequested);
	}

	// K1
	[Fact]
	public void ChangeLanguageInTheSettingsRenamesTheGoodsAndTheTexts()
	{
		string persistent = Play.StartGame();
		SCControlLayer.sharedControlLayer().openSettingsLayer();
		SCSettingLayer settings = SCSettingLayer.sharedSettingsPopup(false);
		settings.languageRightPressed();
		settings.changeLanguageButtonPressed();

		Assert.Equal(kVGLangugaeCode.kVGLangugaeCode_fr, VGGameLoader.sharedInstance().getLangugeCodeNum());
		Assert.Equal("Blé", VGObject.getObjectForKey("3_2_1").getName());
		Assert.Equal("Paramètres", ELLocaleManager.EL_LOCAL_VALUE_CHAR("SETTINGS_TITLE"));
		UnityPlayer.RunFrames(30);
		UnityPlayer.Quit();

		Play.StartGame(persistent);
		Assert.Equal("Blé", VGObject.getObjectForKey("3_2_1").getName());
		Assert.Equal("Musique", ELLocaleManager.EL_LOCAL_VALUE_CHAR("MUSIC_LABEL"));
	}

	[Fact]
	public void FrenchChosenOnTheFirstRunIsTheGameLanguage()
	{
		UnityPlayer.Boot(Play.NewPersistentFolder());
		Assert.True(UnityPlayer.RunUntil(() => UnityPlayer.ActiveScene == "Loading", 200));
		UnityPlayer.RunFrames(2);
		SelectLanguagePopup language = Object.FindObjectOfType<SelectLanguagePopup>();
		language.Right();
		language.Done();
		Assert.Equal("Chargement...", ELLocaleManager.EL_LOCAL_VALUE_CHAR("LOADING"));
		Assert.True(UnityPlayer.RunUntil(() => UnityPlayer.ActiveScene == "Game" && SCGameState.sharedGameState().getUser() != null, 600));
		UnityPlayer.RunFrames(5);
		Assert.Equal(kVGLangugaeCode.kVGLangugaeCode_fr, VGGameLoader.sharedInstance().getLangugeCodeNum());
		Assert.Equal("Pomme", VGObject.getObjectForKey("3_3_1").getName());
	}

	[Fact]
	public void AnUnsupportedDeviceLanguageFallsBackToEnglish()
	{
		PlayerLoopStandIn.SystemLanguage = SystemLanguage.German;
		try
		{
			Play.StartGame();
		}
		finally
		{
			PlayerLoopStandIn.SystemLanguage = SystemLanguage.English;
		}
		Assert.Equal(kVGLangugaeCode.kVGLangugaeCode_en, VGGameLoader.sharedInstance().getLangugeCodeNum());
		Assert.Equal("Wheat", VGObject.getObjectForKey("3_2_1").getName());
		// The settings offer only the supported languages: the arrow stops at French.
		SCSettingLayer settings = SCSettingLayer.sharedSettingsPopup(false);
		settings.languageRightPressed();
		settings.languageRightPressed();
		settings.changeLanguageButtonPressed();
		Assert.Equal(kVGLangugaeCode.kVGLangugaeCode_fr, VGGameLoader.sharedInstance().getLangugeCodeNum());
	}
}
