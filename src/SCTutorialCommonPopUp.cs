using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tutorial panel that shows the picture sequence of a visual step (crops multiply, seeding, egg
/// collection, chicken feeding) under a title. Only the sequence of the requested step is active.
/// </summary>
public class SCTutorialCommonPopUp : MonoBehaviour
{
	[SerializeField]
	GameObject popUp;

	[SerializeField]
	Text titleLabel;

	[Header("Step visuals")]
	[SerializeField]
	GameObject cropsMultiplyVisual;
	[SerializeField]
	GameObject cropsSeedingVisual;
	[SerializeField]
	GameObject eggCollectVisual;
	[SerializeField]
	GameObject chickenFeedVisual;

	public void setTitle(string title)
	{
		titleLabel.text = title;
	}

	public void showPopUp(kTutorialStep step)
	{
		cropsMultiplyVisual.SetActive(step == kTutorialStep.kTutorialCropsMultiplyVisual);
		cropsSeedingVisual.SetActive(step == kTutorialStep.kTutorialCropsSeedingVisual);
		eggCollectVisual.SetActive(step == kTutorialStep.kTutorialEggCollectVisual);
		chickenFeedVisual.SetActive(step == kTutorialStep.kTutorialChickenFeedVisual);
		popUp.SetActive(true);
	}

	public void hidePopUp()
	{
		cropsMultiplyVisual.SetActive(false);
		cropsSeedingVisual.SetActive(false);
		eggCollectVisual.SetActive(false);
		chickenFeedVisual.SetActive(false);
		popUp.SetActive(false);
	}

	/// <summary>
	/// The tick button: the current tutorial step is done and the next one follows.
	/// </summary>
	public void confirmButtonPressed()
	{
		SoundManager.sharedSoundManager().playButtonTapMusic();
		kTutorialStep currentStep = (kTutorialStep)SCGameState.sharedGameState().getUser().getTutorialStep();
		SCGameState.sharedGameState().getTutorialManager().setDone(currentStep, 0.5f);
	}
}
