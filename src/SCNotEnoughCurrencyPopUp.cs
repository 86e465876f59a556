/*
 * Shows a not-enough-currency message whose title, button text and description come from an
 * SCResourceNeededInfo, and plays a missing-items sound. The buy button closes it and opens the
 * in-app popup for buyType_, which stays at gems because nothing here changes it. The cross button
 * only closes it.
 */
using UnityEngine;
using UnityEngine.UI;


public class SCNotEnoughCurrencyPopUp : SCBasePopUp
{
    private int touchCount;
    private bool inAppItemTouched_;
    private string bundleIdentifier;
    private kGPremiumItemType buyType_ = kGPremiumItemType.kItemGem;
    public static SCNotEnoughCurrencyPopUp Instance;
    [SerializeField]
    private Text descLabel, buttonLabel, titleLabel;

    // Use this for initialization
    private void Awake()
    {
        // Only the first instance to wake is kept in Instance; later ones stay alive but are never
        // returned.
        if (Instance == null)
        {
            Instance = this;
        }
    }
    public static SCNotEnoughCurrencyPopUp getInstance(SCResourceNeededInfo info)
    {
        Debug.Log("getting info");
        Instance.titleLabel.text = info.getTitleText();
        Instance.buttonLabel.text = info.getButtonText();
        Instance.descLabel.text = info.getMessageText();

        SoundManager.sharedSoundManager(true).playOrderItemsMissingEffect();
        return Instance;
    }

    /// <summary>
    /// Buy more button pressed.
    /// </summary>
    public void buyMoreButtonPressed()
    {
        SoundManager.sharedSoundManager(true).playButtonTapMusic();
        // The current popup is removed before the in-app popup is added, so the new one takes its
        // place.
        SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);

        kGPremiumItemType itemType = buyType_;

        SCInAppPopUp pop = SCInAppPopUp.instance_.getInstance(itemType);
        SCGameState.sharedGameState(true).getPopUpManager().addAndShowPopUp(pop);
    }

    /// <summary>
    /// Closes the button pressed.
    /// </summary>
    public void crossButtonPressed()
    {
        SoundManager.sharedSoundManager(true).playButtonTapMusic();
        SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);

    }
}
