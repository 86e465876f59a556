/*
 * Grants gems for watching a rewarded video after the free-gems character is tapped.
 * ShowRewardedVideo uses canShow to ignore taps until it is set back. If an ad is ready, it shows
 * it and checks the outcome one second later. Otherwise it shows a not-available bubble and
 * re-enables taps after two seconds. CheckRewardedResult gives 2 gems with flying gem icons only
 * when the ad manager reports Shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeGems : MonoBehaviour {

    public GameObject canvasDialogue;

    public GameObject videoNotAvailableBubble;

    public Text videoNotAvailableLabel;

    public Text tryAgainLaterLabel;

    bool canShow = true;

    void ShowRewardedVideo(){

        if (canShow)
        {
            canShow = false;

            if (RewardedVideoAdManager.instance.isRewardedVideoAvailable())
            {

                RewardedVideoAdManager.instance.ShowRewardedUnityAd();

                // The result is read one second after the ad starts. At that moment anything other
                // than Shown grants nothing and just resets.
                Invoke("CheckRewardedResult", 1);

                // In the ad path, canShow is released straight away and the dialogue is hidden.
                EnableFreeGemClick();
            }
            else
            {

                ShowRewardedVideoNotAvailbleMessage();

                Invoke("EnableFreeGemClick", 2);

            }

        }

    }

    void CheckRewardedResult(){

        if (RewardedVideoAdManager.videoResult == "Shown"){

            SCGameState.sharedGameState(true).stopPosting();

            SCMainController.sharedMainController(true).updateAndLogCurrency(2, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemGem, "REWARDEDVIDEOGEMS", string.Empty);

            // A new empty GameObject hosts the effect, which flies 2 gem icons from this object's
            // position.
            GameObject go = new GameObject();

            SCBezierEffectControlLayer flyingIcons = (SCBezierEffectControlLayer)go.AddComponent(typeof(SCBezierEffectControlLayer));

            flyingIcons.createBezierStars(transform.position, 2, kBezierEffectType.kBezierEffectTypeBuck, "Common/gem_icon", 0);

            SCGameState.sharedGameState(true).resumePosting();

        }

        // Clearing the shared result stops a later check from granting again for the same ad.
        RewardedVideoAdManager.videoResult = string.Empty;

        canShow = true;

    }

    void ShowRewardedVideoNotAvailbleMessage(){

        canvasDialogue.SetActive(true);

        videoNotAvailableLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.DAILY_BONUS_WATCH_AD_MSG_NO_VIDEO);

        tryAgainLaterLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.DAILY_BONUS_WATCH_AD_MSG_TRY_AGAIN);

        LeanTween.scale(videoNotAvailableBubble, Vector3.one, 0.2f).setEaseOutBack();

        // The second tween shrinks the bubble after 2 s, matching the 2 s delay before
        // EnableFreeGemClick hides the dialogue.
        LeanTween.scale(videoNotAvailableBubble, Vector3.zero, 0.2f).setDelay(2f).setEaseInBack();

    }

    void EnableFreeGemClick(){

        canShow = true;

        canvasDialogue.SetActive(false);

    }


}
