/*
 * Shows and hides the bread-maker tutorial popup over a full-screen Image that fades in over 0.2
 * s. Opening calls setDragMode(true) on the camera and resets pan-zoom touch state with true.
 * Closing fades the backdrop out, then after 0.3 s disables it and resets touch state with false.
 * Confirming marks the user's current tutorial step as done.
 */
using UnityEngine;
using UnityEngine.UI;

public class SCTutorialBreadMaker : MonoBehaviour
{
    [SerializeField]
    private GameObject BreadMaker_PopUp;
    private GameObject confirmMenu;
    [SerializeField]
    private Text titleLable_;
    private Image bg;
    // Use this for initialization
    void Start()
    {
        bg = GetComponent<Image>();
        bg.enabled = false;
        // Starts the backdrop fully transparent, so the first ShowPopUp fades it in from zero.
        bg.CrossFadeAlpha(0f, 0, false);
    }

    public void ShowPopUp()
    {
        BitBenderGames.MobileTouchCamera.Instance.setDragMode(true);
        CCLayerPanZoom.getSharedPanZoom().resetTouchState(true);
        BreadMaker_PopUp.SetActive(true);
        bg.enabled = true;
        bg.CrossFadeAlpha(1f, 0.2f,false);
    }

    public void HidePopUp()
    {
        BreadMaker_PopUp.SetActive(false);
        bg.CrossFadeAlpha(0f, 0.2f, false);
        // The 0.3 s delay is longer than the 0.2 s fade, so the image is disabled only after it
        // has become invisible.
        Invoke("setCamSettings", 0.3f);
    }


    void setCamSettings(){
        bg.enabled = false;
        CCLayerPanZoom.getSharedPanZoom().resetTouchState(false);
    }
    /// <summary>
    /// set the tutorial catpion 
    /// </summary>
    /// <param name="_title">the title  <see cref="string"/> type</param>
    public void setTitle(string _title)
    {
        titleLable_.text = _title;
       
    }

    public void confirmButtonPressed()
    {
        SoundManager.sharedSoundManager().playButtonTapMusic();
        SCTutorialManager tMgr = SCGameState.sharedGameState().getTutorialManager();

        // The user's stored step number is cast to kTutorialStep and passed to setDone together
        // with 0.5.
        kTutorialStep currentStep = (kTutorialStep)SCGameState.sharedGameState().getUser().getTutorialStep();
        tMgr.setDone(currentStep, 0.5f);
    }
}
