/*
 * Shows a popup announcing a completed achievement. The static instance is set in Start, and
 * ShowAchievementCompletePopUp fills a localized status line and the quest name, fades the
 * background in and slides the popup from the controller's out position to its in position. Close
 * plays a cancel sound and asks the popup manager to remove the current popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class SCAchievementCompletePopUp : SCBasePopUp
{
    public static SCAchievementCompletePopUp instance;
    [SerializeField]
    Text achievementNameLabel, achievementStatusLabel;
    [SerializeField]
    GameObject particls, Popup;
    void Start()
    {
        instance = this;
        // The background stays hidden until ShowAchievementCompletePopUp enables it.
        BG.enabled = false;
    }

    public void ShowAchievementCompletePopUp(string questName)
    {
        achievementStatusLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("ACHIEVEMENT_COMPLETE");
        achievementNameLabel.text = questName;
        BG.enabled = true;
        BG.CrossFadeAlpha(1, 0.3f, false);

        // Starting at the out position gives the 0.2 second move a fixed starting point.
        transform.position = SCMainController.sharedMainController(true).popupPositionOut.position;
        Popup.SetActive(true);
        LeanTween.move(gameObject, SCMainController.sharedMainController(true).popupPositionIn.position, 0.2f).setOnComplete(() =>
        {
        });
    }

    public static SCAchievementCompletePopUp getInstance(string questName)
    {
        instance.initView(questName);
        return instance;
    }

    private void initView(string questName)
    {
        achievementStatusLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("ACHIEVEMENT_COMPLETE");
        achievementNameLabel.text = questName;
    }

    public void Close()
    {
        SoundManager.sharedSoundManager(true).playCancelEffect();
        SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
    }
}
