using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tutorial note shown as a pop-up: a title and a message with an OK button that finishes the
/// current tutorial step. The pop-up manager shows and removes it.
/// </summary>
public class SCTutorialMessageLayer : SCBasePopUp
{
	public static SCTutorialMessageLayer instance;

	[SerializeField]
	Text titleLabel;

	[SerializeField]
	Text descriptionLabel;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public SCTutorialMessageLayer getInstance()
	{
		return instance;
	}

	/// <summary>
	/// A value above zero replaces the "%d" in the message, e.g. the dead tree note's harvest
	/// count. A title of " " leaves the title empty.
	/// </summary>
	public void SetDescription(string message, int value, string title)
	{
		if (value > 0)
		{
			message = message.Replace("%d", value.ToString());
		}
		descriptionLabel.text = message;
		titleLabel.text = title;
	}

	/// <summary>
	/// Finishing the step removes this pop-up through the tutorial manager's cleanup. The manager
	/// skips that cleanup for the notes from the gift catalog note to the dead tree note, so for
	/// those the pop-up removes itself first.
	/// </summary>
	public void okButtonPressed()
	{
		SoundManager.sharedSoundManager().playButtonTapMusic();
		kTutorialStep currentStep = (kTutorialStep)SCGameState.sharedGameState().getUser().getTutorialStep();
		bool keptByManager = ((int)currentStep >= (int)kTutorialStep.kTutorialGiftCatalogIntroNote)
			&& ((int)currentStep <= (int)kTutorialStep.kTutorialDeadTreeIntroNote);
		if (keptByManager)
		{
			SCGameState.sharedGameState().getPopUpManager().removeCurrentPopUp(true);
		}
		SCGameState.sharedGameState().getTutorialManager().setDone(currentStep);
	}
}
