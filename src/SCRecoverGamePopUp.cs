/*
 * Lets the player enter a serial code to recover a saved game. When the internet is reachable, the
 * code goes to the JSON manager's download with this popup as delegate. The outcome is stored in
 * the static isFileDownloaded_ flag before the JSON manager is told of success or failure. Without
 * a connection, a toast is shown and nothing is downloaded.
 */
using UnityEngine;
using UnityEngine.UI;



public class SCRecoverGamePopUp : SCBasePopUp, SCDownloadHelperDelegate
{
    public static SCRecoverGamePopUp gameRecoverInstance_ = null;
    public static bool isFileDownloaded_;
    [SerializeField]
    private Text MessageText, TitleText,placeholderText;
    [SerializeField]
    private Image ItemImage;
    [SerializeField]
    private InputField InputField;

    private void Awake()
    {
        if (gameRecoverInstance_ == null)
        {
            //if not, set instance to this
            gameRecoverInstance_ = this;
        }
        //If instance already exists and it's not this:
        else if (gameRecoverInstance_ != this)
        {
            //Then destroy this, so that there is only ever one instance of this popup.
            Destroy(gameObject);
        }
    }

    public static SCRecoverGamePopUp getInstance()
    {
        gameRecoverInstance_.initView();

        return gameRecoverInstance_;
    }

    private void initView()
    {
        TitleText.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_SETTING_FIX_ISSUE_LABEL);
        placeholderText.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TEXT_REWARD_POPUP_PLACE_HOLDER); 
    }

    public void changeButtonClicked()
    {
        SoundManager.sharedSoundManager(true).playButtonTapMusic();

        bool isInternetAvailable = SCUtil.GetIsInternetConnected();
        if (isInternetAvailable == true)
        {
            string serialCode = InputField.text;
            // Cleared before each attempt so an earlier success is not read as the result of this
            // one.
            isFileDownloaded_ = false;
            SCJsonManager.sharedSCJsonManager().downloadJsonFile(this, serialCode);
        }
        else
        {
            MessageBox.MakeToast("No Internet", "Please Connect Your Internet To Fix Issue", string.Empty);
        }

    }

    public void showFileSuccessPopUp()
    {
        SC.Log("SCRecoverGamePopUp:: showFileSuccessPopUp");
        isFileDownloaded_ = true;
        SCJsonManager.sharedSCJsonManager().gameStateJsonDownloadSuccess();
    }

    public void fileDownloadFail()
    {
        SC.Log("SCRecoverGamePopUp:: showFileFailedPopUp");
        isFileDownloaded_ = false;
        SCJsonManager.sharedSCJsonManager().gameStateJsonDownloadFail();
    }

    /// <summary>
    /// Delegate success goes through showFileSuccessPopUp, which sets the flag and notifies the
    /// JSON manager.
    /// </summary>
    public void fileDownloadSuccess()
    {
        showFileSuccessPopUp();
    }


    public void RemovePopup()
    {
        // Removes whichever popup the manager currently holds, not necessarily this one.
        SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
    }
}
