/*
 * Asks the player whether to view the story again, with all four labels localized each time
 * getInstance is called. Yes fades the screen, waits one second, stores 0 under the "Story"
 * preference, clears the shared game loader and loads the "Loading" scene. No only removes the
 * current popup through the popup manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SCGameStoryPopup : SCBasePopUp
{
    /// <summary>
    /// Set in Awake, so calling getInstance before this object has awoken dereferences null.
    /// </summary>
    public static SCGameStoryPopup instance = null;
    public Text titleLabel;
    public Text descriptionLabel;
    public Text yesButtonLabel;
    public Text noButtonLabel;
    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake()
    {
        instance = this;
    }

    /// <summary>Start this instance.</summary>
    private void Start()
    {
    }

    /// <summary>Gets the instance.</summary>
    /// <returns>The instance.</returns>
    public static SCGameStoryPopup getInstance()
    {
        instance.setTextLabels();
        return instance;
    }

    /// <summary>Sets text.</summary>
    private void setTextLabels()
    {
        titleLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_VIEW_STORY_TITLE_TEXT);
        descriptionLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_VIEW_STORY_DESCRIPTION_TEXT);
        yesButtonLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TEXT_YES);
        noButtonLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TEXT_NO);
    }

    /// <summary>Yes button pressed.</summary>
    public void YesPressed()
    {
        StartCoroutine(YesPressed_E());
    }

    /// <summary>Ye le pressed e.</summary>
    /// <returns>The le pressed e.</returns>
    IEnumerator YesPressed_E()
    {
        Fade.instance.FadeInFadeOut();
        // The one-second wait lets the fade play before the scene is replaced.
        yield return new WaitForSeconds(1f);
        PlayerPrefs.SetInt("Story", 0);
        // Clearing the static loader reference drops the current loader before the Loading scene
        // starts.
        SCGameLoader.sharedSCGameLoader_ = null;
        SceneManager.LoadScene("Loading");
    }

    /// <summary>Noes pressed.</summary>
    public void NoPressed()
    {
        closeButtonPressed();
    }

    /// <summary>Close button pressed.</summary>
    public void closeButtonPressed()
    {
        SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
    }
}
