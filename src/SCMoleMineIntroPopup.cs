/*
 * Intro popup for the mole mine. getInstance works on the static instance set in Awake: it
 * refreshes the localized labels and plays a tap sound. Closing removes this popup, opens the mole
 * mine popup when one is available, and, the first time only, marks the intro tutorial step done
 * and shows the mine worker.
 */
using System;


using LitJson;

using UnityEngine;
using UnityEngine.UI;

public class SCMoleMineIntroPopUp : SCLayer
{
	private static SCMoleMineIntroPopUp mine;

	#region Label References
	[SerializeField] private Text			descLabel_;
	[SerializeField] private Text 			titleLable_;
	#endregion
	
	#region Sprite References
	[SerializeField] private Image			backgroundSp_;
	[SerializeField] private Text 			closeButtonLabel_;
	#endregion
	
	#region Inherited Methods
	
	private void Awake()
	{
		mine = this;
	}
	#endregion

	public static SCMoleMineIntroPopUp getInstance()
	{
		mine.updateTextLabels();
		SoundManager.sharedSoundManager(true).playButtonTapMusic();
		
		return mine;
	}
	private sc_kObjectType getObjectType()
	{
		return sc_kObjectType.sc_kObjectTypeMolePopUp;
	}

    /// <summary>
    /// A false result returns immediately; a true result likewise has no further effect.
    /// </summary>
    private void resourceNeededCallback(bool result, int gemUsed)
	{
		if (result == false)
		{
			return;
		}
	}

	private void updateTextLabels ()
	{
		descLabel_.text		= ELLocaleManager.EL_LOCAL_VALUE_CHAR (Constants.LOCALIZE_KEY_TUTORIAL_MOLE_MINE_INTRO);
		titleLable_.text	= ELLocaleManager.EL_LOCAL_VALUE_CHAR (Constants.LOCALIZE_KEY_MINE_POPUP_TITLE);
		
		closeButtonLabel_.text   = ELLocaleManager.EL_LOCAL_VALUE_CHAR("NETWORK_ACTION_OK");
	}
	
	#region Action Methods
	
	public void closeButtonPressed()
	{
		SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);

		// This popup is removed before the mine popup is added, so the mine popup becomes the
		// current one.
		SCMoleMinePopUp popUp = SCMoleMinePopUp.getInstance();
        if (popUp != null)
        {
			SCGameState.sharedGameState(true).getPopUpManager().addAndShowPopUp(popUp);
		}

		SCTutorialManager tutorialManager  = SCGameState.sharedGameState (true).getTutorialManager ();
		bool status = tutorialManager.isDone (kTutorialStep.kTutorialMoleMineIntro);

		// Runs only until the step is recorded, so the mine worker appears on the first close.
		if (status == false)
		{
			tutorialManager.setDone(kTutorialStep.kTutorialMoleMineIntro, 0.8f);
			SC_MineWorker.instance.showMineWorker();
		}
	}
	
	#endregion
}
