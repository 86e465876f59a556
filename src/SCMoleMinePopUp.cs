/*
 * Lets the player choose how many dynamite items to give the mole mine, then starts the mine.
 * getInstance sets the icon and buttons, recomputes the count display and labels, plays a tap
 * sound and logs an analytics event. Plus and minus change currentCount_, and updatePopUpValues
 * redraws wait time, count, colour and buttons after each change. Confirm checks stock through
 * SCResourceChecker. resourceNeededCallback starts processing only when its result is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class SCMoleMinePopUp : SCLayer
{
    public static SCMoleMinePopUp getInstance()
    {
        mine.initView();
        mine.updateTextLabels();
        SoundManager.sharedSoundManager(true).playButtonTapMusic();
        SCAnalyticsManager.sharedSCAnalyticsManager(true).Log("MINEUIOPEN");
        return mine;
    }

    /// <summary>
    /// Gets the type of the object.
    /// </summary>
    /// <returns>The object type.</returns>
    public sc_kObjectType getObjectType()
    {
        return sc_kObjectType.sc_kObjectTypeMolePopUp;
    }

    /// <summary>
    /// Resources the needed callback.
    /// This is called by popup manager after popup is closed. Bool value defines whether popup was buy more button pressed
    /// or cancel button pressed. If true -> buy more button pressed, If false -> cancel Button Pressed
    /// </summary>
    /// <param name="result">If set to <c>true</c> result.</param>
    /// <param name="gemUsed">If set to <c>true</c> gem used.</param>
    public override void resourceNeededCallback(bool result, int gemUsed)
    {
        // The popup is removed before result is checked, so it closes whether or not processing
        // starts.
        SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
        if (result == false)
        {
            return;
        }
        string key = SCGameConstants.sharedGameConstants(true).getTGDynamiteKey();
        // currentCount_ still holds the amount chosen before the shortage, so processing starts
        // with that amount.
        SCGameState.sharedGameState(true).getMoleMineManager().startProcessing(key, currentCount_);
        SCAnalyticsManager.sharedSCAnalyticsManager(true).Log("MINEGIVEDYNAMITE");
    }

    #region UnityMethods

    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake()
    {
        mine = this;
        // Saved before any change so updatePopUpValues can restore the label colour once the count
        // is affordable again.
        defaultColor = itemCount_.color;
    }

    #endregion UnityMethods

    private void initView()
    {
        string key = SCGameConstants.sharedGameConstants(true).getTGDynamiteKey();
        // An empty dynamite key or thumbnail path leaves the current icon sprite unchanged.
        if (key.Length > 0)
        {
            string thumnailKey = SCUtil.getThumnailImagePath(key);
            if (thumnailKey.Length > 0)
            {
                itemIcon_.sprite = SCUtil.LoadSprite(thumnailKey);
            }
        }
        // The minus button starts disabled, and updatePopUpValues below then sets it from the
        // current count.
        minusButton_.interactable = false;
        updatePopUpValues();
    }

    public void updateTextLabels()
    {
        descLabel_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_MINE_POPUP_DESC);
        titleLable_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_MINE_POPUP_TITLE);
        // Hides the shortage warning that confirmButtonPressed shows when stock is short.
        noDynamiteLabel.gameObject.SetActive(false);
    }

    public void plusButtonPressed()
    {
        SoundManager.sharedSoundManager(true).playButtonTapMusic();
        // maxCount_ comes from the last updatePopUpValues call, which initView makes before any
        // button is pressed.
        if (currentCount_ < maxCount_)
        {
            currentCount_++;
            updatePopUpValues();
        }
    }

    public void closeButtonPressed()
    {
        SoundManager.sharedSoundManager(true).playCancelEffect();
        SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
    }

    public void updatePopUpValues()
    {
        SCMoleMineManager mineMgr = SCGameState.sharedGameState(true).getMoleMineManager();

        maxCount_ = mineMgr.getMaxDynamiteUseLimit();

        // A count of zero or less is replaced by the manager's minimum. This happens on the first
        // opening and after minus reaches zero. For example, with a minimum of 1, going from 1 to
        // 0 snaps back to 1.
        currentCount_ = (currentCount_ <= 0) ? mineMgr.getMinDynamiteUseLimit() : currentCount_;

        int waitTime = mineMgr.getWaitTime(currentCount_);
        string time = SCUtil.getFormattedTime(waitTime);

        timeLabel_.text = time;

        string key = SCGameConstants.sharedGameConstants(true).getTGDynamiteKey();

        SCCentralStorageWrapper storageWrapper = SCCentralStorageWrapper.sharedStorageWrapper(true);

        string thumnailKey = SCUtil.getThumnailImagePath(key);
        int count = storageWrapper.getCountForKey(key);

        string itemCount = "x" + currentCount_;

        itemCount_.text = itemCount;

        // The count takes the controller's low colour when it exceeds the stored dynamite;
        // choosing 3 with 2 in storage shows x3 in that colour.
        if (currentCount_ <= count)
        {
            itemCount_.color = defaultColor;
        }
        else
        {
            itemCount_.color = SCMainController.sharedMainController(true).itemCountLowTextColor;
        }

        // When the count is above 1, both buttons are enabled. The check below then disables plus
        // at the maximum.
        if (currentCount_ <= 1)
        {
            plusButton_.interactable = true;
            minusButton_.interactable = false;
        }
        else
        {
            plusButton_.interactable = true;
            minusButton_.interactable = true;
        }
        // Checked after the block above so reaching the maximum overrides the plus setting made
        // there.
        if (currentCount_ == maxCount_)
        {
            plusButton_.interactable = false;
        }
    }

    public void minusButtonPressed()
    {
        SoundManager.sharedSoundManager(true).playButtonTapMusic();
        // Allows the count to reach 0, which updatePopUpValues then lifts back to the minimum.
        if (currentCount_ > 0)
        {
            currentCount_--;
            updatePopUpValues();
        }
    }

    public void confirmButtonPressed()
    {
        SoundManager.sharedSoundManager(true).playButtonTapMusic();

        SCResourceChecker checker = new SCResourceChecker(this);
        SCMainController.sharedMainController(true).showResourceNeedOnCollide = true;

        string msg = ELLocaleManager.EL_LOCAL_VALUE_CHAR("MESSAGE_NOT_ENOUGH_TOOL_DYNAMITE");

        string key = SCGameConstants.sharedGameConstants(true).getTGDynamiteKey();

        // The checker gets the localized shortage message along with the dynamite key and chosen
        // count.
        bool isAvailable = checker.checkResourcesAvailablity(key, currentCount_, msg);

        if (isAvailable)
        {
            SCGameState.sharedGameState(true).getMoleMineManager().startProcessing(key, currentCount_);
            SCAnalyticsManager.sharedSCAnalyticsManager(true).Log("MINEGIVEDYNAMITE");
            SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
        }
        else
        {
            // On a shortage the popup stays open and only the warning label is shown.
            noDynamiteLabel.gameObject.SetActive(true);
        }
    }

    [SerializeField]
    private UnityEngine.UI.Image itemIcon_;

    [SerializeField]
    private UnityEngine.UI.Text descLabel_;

    [SerializeField]
    private UnityEngine.UI.Text itemCount_;

    [SerializeField]
    private UnityEngine.UI.Text timeLabel_;

    [SerializeField]
    private UnityEngine.UI.Text titleLable_;

    [SerializeField]
    private UnityEngine.UI.Image backgroundSp_;

    [SerializeField]
    private UnityEngine.UI.Button plusButton_;

    [SerializeField]
    private UnityEngine.UI.Button minusButton_;

    [SerializeField]
    private UnityEngine.Animation noDynamiteLabel;
    /// <summary>
    /// maxCount_ and currentCount_ are not reset by initView, so a reopened popup starts from the
    /// last chosen count.
    /// </summary>
    private int maxCount_;
    private int currentCount_;
    private Color defaultColor;
    /// <summary>
    /// Set in Awake; getInstance reads it, so it must run after this object has awoken.
    /// </summary>
    private static SCMoleMinePopUp mine = null;
}
