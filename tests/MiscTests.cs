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
}
