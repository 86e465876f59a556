/*
 * Shows a redeem-code popup and forwards the entered code for checking, acting as the
 * OperationStatusDelegate that receives the result. Awake registers a single static instance, and
 * getInstance refreshes the localized title, description and placeholder before returning it.
 * EnterCodeClicked runs only when a connection is reported; otherwise it shows a toast. Either
 * callback closes the popup and shows a toast two seconds later.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class SCRewardCodePopup : SCBasePopUp , OperationStatusDelegate
{
	/// <summary>
	/// Set by the first instance to wake; any later copy destroys its own GameObject, so
	/// getInstance returns the first one.
	/// </summary>
	public static SCRewardCodePopup gameRewardInstance_ = null;
	
	[SerializeField]
	Text MessageText;
	
	[SerializeField]
	Text TitleText;

	[SerializeField]
	Text InputFieldText;
	
	[SerializeField]
	Image ItemImage;

	[SerializeField]
	InputField InputField;

	public static bool isRewarded_;
	
	void Awake()
	{
		if(gameRewardInstance_ == null)
		{
			gameRewardInstance_ = this;
		}
		else if(gameRewardInstance_!=this)
		{
			Destroy(this.gameObject);
		}
	}
	
	public static SCRewardCodePopup getInstance()
	{
		// The texts are reloaded on every call, so a language change shows up the next time the
		// popup is opened.
		gameRewardInstance_.initView();
		return gameRewardInstance_;
	}
	
	
	void initView()
	{ 
		TitleText.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_SETTING_REDEEM_CODE_LABEL);
		MessageText.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TEXT_REDEEM_CODE_DESC);
		InputFieldText.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR (Constants.LOCALIZE_KEY_TEXT_REWARD_POPUP_PLACE_HOLDER);
	}
	
	public void EnterCodeClicked()
	{
		SoundManager.sharedSoundManager(true).playButtonTapMusic();
		
		bool isInternetConnected = SCUtil.GetIsInternetConnected();
		if (isInternetConnected)
		{
			string code = InputField.text;
			// Cleared before each attempt and set again by showFileSuccessPopUp, so it only
			// reflects the latest code.
			isRewarded_ = false;
			// This popup is passed as the delegate, so the result comes back through
			// OnOperationSuccess or OnOperationFailed.
			SCGameState.sharedGameState(true).getNewsPanelmanager().checkAndRewardUserWithCode(this , code);
		}
		else
		{
			MessageBox.MakeToast ("No Internet", "Please Connect Your Internet To Fix Issue", String.Empty);
		}
	}


	public void showFileSuccessPopUp()
	{
		SC.Log("SCRewardGamePopUp:: Success");
		isRewarded_ = true;
	}
	
	public void RemovePopup()
	{
		SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
	}

	// OperationStatusDelegate OnOperationSuccess
	public void OnOperationSuccess(string msg)
	{
		RemovePopup();
		StartCoroutine(ShowMessageDelayed("Success", "Congratulations! You have been awarded", String.Empty));
	}

	// OperationStatusDelegate
	public void OnOperationFailed(string msg)
	{
		RemovePopup();
		StartCoroutine (ShowMessageDelayed("Failure", "Some thing went wrong", String.Empty));
	}

	/// <summary>
	/// Runs as a coroutine on this component: it waits 2.0 seconds of scaled time, then shows a
	/// toast with the three texts.
	/// </summary>
	IEnumerator ShowMessageDelayed(string msg1, string msg2, string msg3)
	{
		yield return new WaitForSeconds (2.0f);
		MessageBox.MakeToast (msg1, msg2, msg3);	
	}
}
