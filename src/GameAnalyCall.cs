/*
 * Logs a fixed batch of Firebase Analytics events once, when the component starts. The events
 * cover level progress, level buttons and main-menu buttons, and the level events are tagged with
 * the active scene's build index.
 */
using UnityEngine;

using Firebase.Analytics;

public class GameAnalyCall: MonoBehaviour
{
    // Use this for initialization
	void Start () {
		FirebaseAnalytics.LogEvent("LevelProgression", "Started", "Level"+UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
		FirebaseAnalytics.LogEvent ("LevelProgression", "Completed", "Level"+UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
		FirebaseAnalytics.LogEvent ("LevelProgression", "Failed", "Level"+UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);

		// Here the build index is the parameter name, so scene 3 gives parameter "3" with value
		// ":PauseClicked".
		FirebaseAnalytics.LogEvent("Level", UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex.ToString(), ":PauseClicked");
		FirebaseAnalytics.LogEvent ("Level", UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex.ToString(), ":NextLevelClicked");

		FirebaseAnalytics.LogEvent("MainMenu", "PlayClicked", "FromMainmenu");
		FirebaseAnalytics.LogEvent ("MainMenu", "MoreApps", "FromMainmenu");
		FirebaseAnalytics.LogEvent ("MainMenu:RateUsClicked");

	}
	
}
