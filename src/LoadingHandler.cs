/*
 * Drives the startup screen. Awake registers the static instance, configures ELLocaleManager from
 * the saved language code (default "en") and hooks the story video's events. Start shows the
 * language popup when no save file exists in the documents directory, and otherwise starts
 * loading. LanguageSelected, SkipStory and the end of the video all lead to StartLoadGame. That
 * method requests the "Game" scene asynchronously but holds back its activation until the LoadGame
 * coroutine has filled the progress bar, then sets the "Story" pref to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

public class LoadingHandler : MonoBehaviour
{
    [SerializeField]
    private GameObject LoadingScreen;
    AsyncOperation sceneLoading;
    [SerializeField]
    private Image loadingFiller;
    bool hasLoaded = false;

    public VideoPlayer gameVideo;
    public GameObject skipButton;
    bool isVideoPrepared;

    public GameObject languageSelectPopup;

    public Text gameHintLabel;
    public static LoadingHandler instance;
    bool barComplete;
    bool isLoading;  

    List<string> gameHelpText = new List<string>(){
        "Hold down on a food item to find its recipe",
        "Keep fullfilling truck orders to earn coins & experience",
        "Don't forget to spin the wheel to get a daily reward!",
        "Watch a video to reduce production time of food items",
        "Hold down on an object to move it",
        "Keep claiming your acheivements to gain gems & experience",
        "Keep claiming your acheivements. You'll be rewarded with gems & experience",
        "Find our Gem Man to earn free gems!",
    };

    void Awake()
    {
        instance = this;
        loadLocalizationFileForLanguageCode(PlayerPrefs.GetString("USER_SELECTED_LANGUAGE", "en"));
        gameVideo.prepareCompleted += onGameStoryPrepared;
        gameVideo.loopPointReached += onGameStoryCompleted;
    }

    // Start is called before the first frame update
    void Start()
    {
        string saveFilePath = ELFileUtil.getDocumentDirectoryPath() + "/SampleGameState.txt";

        if (!ELFileUtil.doFileExist(saveFilePath))
        {
            languageSelectPopup.SetActive(true);            
        }
        else
        {
            StartLoadGame();
        }
    }

    void loadLocalizationFileForLanguageCode(string languageCode)
    {
        // index is 0 only when the code begins with "_"; "hi_IN" gives 2 and "en" gives -1, so
        // both build "el_local_" plus the code, e.g. "el_local_hi_IN".
        int index = languageCode.IndexOf("_");  // hi_IN
        string fileName = (index == 0) ? "el_local" : "el_local_";

        string localizationFileName = fileName + languageCode;
        string localizationFile = SCUtil.getResourcePath("2/4/9/2", "/" + localizationFileName, "Localizable/" + localizationFileName, false, "Localizable");
        ELLocaleManager.sharedInstance().configure(localizationFile);
    }

    void StartLoadGame()
    {
        LoadingScreen.SetActive(true);
        sceneLoading = SceneManager.LoadSceneAsync("Game");
        // Stops the scene from switching in as soon as it has loaded, so the bar below sets the
        // pace.
        sceneLoading.allowSceneActivation = false;
        StartCoroutine(LoadGame());
        ShowGameHint();
    }

    

    IEnumerator LoadGame()
    {
        // 95 steps of 0.01, one every 0.08 s, add 0.95 to the fill over about 7.6 s before the
        // scene may activate, however fast the load itself ran.
        for (int i = 0; i < 95; i++)
        {
            loadingFiller.fillAmount += 0.01f;
            yield return new WaitForSeconds(0.08f);
        }

        barComplete = true;
        sceneLoading.allowSceneActivation = true;
        PlayerPrefs.SetInt("Story", 1);
    }

    void ShowGameHint()
    {
        // The int overload excludes its upper bound, so any entry of the list can be picked.
        int randomNumber = Random.Range(0, gameHelpText.Count);
        string finalHint = gameHelpText[randomNumber];
        gameHintLabel.text = finalHint;
    }


    public void SkipStory()
    {
        PlayerPrefs.SetInt("Story", 1);
        StartLoadGame();            
        gameVideo.gameObject.SetActive(false);
    }
	
	public void LanguageSelected()
    {
        languageSelectPopup.SetActive(false);
        // Re-reads the pref, so the popup must store USER_SELECTED_LANGUAGE before calling this;
        // if it is unset, this falls back to "en".
        loadLocalizationFileForLanguageCode(PlayerPrefs.GetString("USER_SELECTED_LANGUAGE", "en"));
        StartLoadGame();
    }

    public void onGameStoryCompleted(VideoPlayer vid)
    {
        SkipStory();
    }

    public void onGameStoryPrepared(VideoPlayer vid)
    {
        Debug.Log("on game story prepared");
        isVideoPrepared = true;
    }
}
