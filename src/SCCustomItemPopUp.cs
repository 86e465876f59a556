/*
 * Configures a custom-item popup in one of two layouts, chosen by popUpType. getInstance stores
 * the item key, type and delegate on this same component and returns it. onEnter then calls setUI,
 * which reads those fields, so getInstance has to run first. The close handler plays a cancel
 * sound and removes the current popup through the popup manager. The watch action is handed to the
 * delegate's btnBuyOfferPressed only when a delegate is set.
 */
using System;

public class SCCustomItemPopUp : SCBasePopUp {

	private string itemKey;//itemKey
	private kCustomItemPopUpType popUpType;//PopUp Type
	SCCustomOfferDelegate _delegate;

	//Child Objects
	private UnityEngine.GameObject btnsMenu;
	private UnityEngine.UI.Text lblTitle;
	private UnityEngine.UI.Text lblBtnOk;

	private UnityEngine.GameObject nodeFreeItem;
	private UnityEngine.UI.Image spItemIcon;
	private UnityEngine.GameObject btnCross;
	private UnityEngine.GameObject btnSkipAd;
	private UnityEngine.UI.Text lblSkipAd;
	private UnityEngine.UI.Image spBackground;

	private UnityEngine.GameObject btnOkay;

	private UnityEngine.GameObject nodeDoubleBonus;
	private UnityEngine.UI.Text lblDesFreeItem;
	private UnityEngine.UI.Text lblDesDailyBonus;

	/// <summary>
	/// Starts with an empty key, no delegate, the None type and every child reference null.
	/// </summary>
	private SCCustomItemPopUp(){

		itemKey = string.Empty;
		_delegate = null;
		popUpType = kCustomItemPopUpType.kCustomPopUpTypeNone;

		btnOkay = null;
		btnCross = null;
		lblTitle = null;
		btnsMenu = null;

		lblBtnOk = null;
		spItemIcon = null;
		btnSkipAd = null;
		lblSkipAd = null;
		spBackground = null;

		nodeFreeItem = null;
		nodeDoubleBonus = null;

		lblDesFreeItem = null;
		lblDesDailyBonus = null;

	}

	//Called from manager i.e SCCustomOfferManager
	public SCCustomItemPopUp getInstance(kCustomItemPopUpType pType, SCCustomOfferDelegate pdelegate,string pKey)
	{
		// Returns this component itself rather than a new popup.
		SCCustomItemPopUp instance = this;

		instance.itemKey = pKey;
		instance.popUpType = pType;

		instance._delegate = pdelegate;

		return instance;
	}

	//Called from BasePopUp
	private void onEnter(){
		setUI();
	}
	
	//Set the UI for the popup
	private void setUI(){


		if(this.popUpType == kCustomItemPopUpType.kCustomPopUpTypeRewardedVideo){
			// Alpha 0 makes the background sprite fully transparent in the rewarded-video layout.
			spBackground.color = new UnityEngine.Color(1.0f, 1.0f, 1.0f, 0.0f);
			lblTitle.gameObject.SetActive(false);
			nodeFreeItem.gameObject.SetActive(true);

			btnCross.gameObject.SetActive(false);
			lblSkipAd.gameObject.SetActive(true);
			btnSkipAd.gameObject.SetActive(true);

			lblSkipAd.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TEXT_NOT_NOW);
			lblBtnOk.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TEXT_WATCH_VIDEO);

			lblDesFreeItem.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TEXT_CUSTOM_ITEM_DETAIL_FREE_ITEM);
			// The stored item key is turned into a thumbnail path, and that sprite becomes the
			// item icon.
			string path = SCUtil.getThumnailImagePath(itemKey);
			spItemIcon.sprite = SCUtil.LoadSprite(path);
		}else{
			// Any type other than rewarded video, None included, gets the double-bonus layout.
			nodeDoubleBonus.gameObject.SetActive(true);
			lblBtnOk.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("DAILY_LOGIN_BONUS_BUY");
			lblTitle.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TEXT_CUSTOM_ITEM_TITLE_DOUBLE_OFFER);
			lblDesDailyBonus.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TEXT_CUSTOM_ITEM_DETAIL_DOUBLE_OFFER);
		}

	}

	//BtnCross call this
	public void removePopUp(){

	}

	//Pressed close button
	private void closeButtonPressed(){
		SoundManager.sharedSoundManager(true).playCancelEffect();
		SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
	}

	private void showRewardedVideo(){
		// Without a delegate the watch action does nothing.
		if (_delegate!=null)
		{
			_delegate.btnBuyOfferPressed();	
		}
	}
}
