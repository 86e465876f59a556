using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tutorial panel with a title and a fixed picture (crop harvesting, train introductions).
/// </summary>
public class SCTutorialHarvestCropPopUp : MonoBehaviour
{
	[SerializeField]
	GameObject popUp;

	[SerializeField]
	Text titleLabel;

	public void SetTitle(string title)
	{
		titleLabel.text = title;
	}

	public void showPopUp()
	{
		popUp.SetActive(true);
	}

	public void hidePopUp()
	{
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
