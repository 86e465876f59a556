/*
 * Asks the player to confirm shipping the train orders. It shows localized labels, and on confirm
 * it ships the orders, hides the train station's notification icon, removes popups and plays the
 * tap sound. Only the first instance is kept, and later ones destroy their own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class SCTrainCastConfirmPopUp : SCBasePopUp
{
	public Text titleLabel;
	public Text descTopLabel;
	public Image backgroundSprite_;
	public Text confirmButtonLabel;
	private static SCTrainCastConfirmPopUp trainCastPopup_;

	void Awake()
	{
		if (trainCastPopup_ == null) {			
			trainCastPopup_ = this;
		} else if (trainCastPopup_ != this) {
			Destroy(gameObject);
		}
	}

	public static SCTrainCastConfirmPopUp getInstance(){
		return trainCastPopup_;
	}

	public void updateLabelsText()
	{
		titleLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TRAIN_ORDERS_CAST_OFF_TITLE);
		descTopLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TRAIN_ORDERS_CAST_OFF_MESG);
		confirmButtonLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TRAIN_ORDERS_CAST_OFF_BUTTON_MESG);
	}

	public void closeButtonPressed()
	{
		// The popup is removed only when the manager allows removal and the current popup can be
		// removed.
		if(SCGameState.sharedGameState(true).getPopUpManager().shouldRemovePopUp() &&
			SCGameState.sharedGameState(true).getPopUpManager().canRemoveCurrentPopUp())
		{
			SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
		}
	}

	public void removePopUp() {
		
	}

	public void confirmButtonPressed()
	{
		// The orders are shipped before any UI cleanup, so shipping happens even if no popup can
		// be removed.
		SCGameState.sharedGameState(true).getTrainOrdersManager().shipTrainOrders(true);

		SCTrainStation trainStation = SCMainController.sharedMainController(true).getTrainStation();
		if (trainStation != null) {
			trainStation.displayNotificationIcon (false);
		}

		// This removal step runs twice, and each run re-checks both conditions, so up to two
		// current popups are removed in turn.
		if(SCGameState.sharedGameState(true).getPopUpManager().shouldRemovePopUp() && SCGameState.sharedGameState(true).getPopUpManager().canRemoveCurrentPopUp())
			SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
		if(SCGameState.sharedGameState(true).getPopUpManager().shouldRemovePopUp() && SCGameState.sharedGameState(true).getPopUpManager().canRemoveCurrentPopUp())
			SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
		SoundManager.sharedSoundManager(true).playButtonTapMusic();
	}
}
