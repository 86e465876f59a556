/*
 * Runs the buy-chicken tutorial popup. showPopUp opens it over a full-screen Image that fades in
 * over 0.2 s and resets camera and pan-zoom touch state. hidePopUp fades the backdrop out and, 0.3
 * s later, disables it and releases touch state. setTitle fills the caption, the price and the
 * localized item texts, and confirmButtonPressed marks the user's current tutorial step as done.
 */
using UnityEngine;
using UnityEngine.UI;

public class SCTutorialBuyChicken : MonoBehaviour {


    [SerializeField]
    private GameObject popUp;
    [SerializeField]
    private Text desclbl;
    [SerializeField]
    private GameObject confirmMenu;
    [SerializeField]
    private Text pricelbl;
    [SerializeField]
    private Text titleLable_;
    [SerializeField]
    private Text chickenTitlelbl;

    [SerializeField]
    private Image bg;
    // Use this for initialization
    void Start () {
        // bg is a serialized field, but it is replaced here by the Image on this same object, so
        // that component must exist.
        bg = GetComponent<Image>();
        bg.enabled = false;
        // The zero-duration cross-fade makes the backdrop fully transparent at once, so the first
        // fade-in starts from zero.
        bg.CrossFadeAlpha(0f, 0, false);
    }

    public void showPopUp()
    {
        popUp.SetActive(true);
        BitBenderGames.MobileTouchCamera.Instance.setDragMode(true);
        CCLayerPanZoom.getSharedPanZoom().resetTouchState(true);
        bg.enabled = true;
        bg.CrossFadeAlpha(1f, 0.2f, false);
    }

    public void hidePopUp()
    {
        popUp.SetActive(false);
        bg.CrossFadeAlpha(0f, 0.2f, false);
        // The wait outlasts the 0.2 s fade, so the image is disabled only once it is invisible.
        Invoke("setCamSettings", 0.3f);
    }
    void setCamSettings()
    {
        bg.enabled = false;
        CCLayerPanZoom.getSharedPanZoom().resetTouchState(false);
    }


    /// <summary>
    /// sets the tutorial caption 
    /// and price on the window
    /// </summary>
    /// <param name="_title">the catpion   <see cref="string"/> type</param>
    public void setTitle(string _title)
    {
        titleLable_.text = _title;
        // The price label always shows 10, whatever caption is passed in.
        pricelbl.text = "10";
        // The description and item name come from localization keys, so they follow the current
        // locale rather than the argument.
        desclbl.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_CHICKEN_BUY_ITEM_DESC);
        chickenTitlelbl.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_CHICKEN_BUY_ITEM_NAME);
    }

    public void confirmButtonPressed()
    {
        SoundManager.sharedSoundManager().playButtonTapMusic();
        SCTutorialManager tMgr = SCGameState.sharedGameState().getTutorialManager();

        // The step comes from the user's saved step number, cast to kTutorialStep, not from a
        // value held by this popup.
        kTutorialStep currentStep = (kTutorialStep)SCGameState.sharedGameState().getUser().getTutorialStep();
        tMgr.setDone(currentStep, 0.5f);
        SCFarmManager farmMgr = SCGameState.sharedGameState().getFarmManager();
    }
}
