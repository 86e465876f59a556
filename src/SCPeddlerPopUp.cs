/*
 * Runs the peddler's offer popup. getInstance fills the localized labels on the instance stored by
 * Awake, then setOrderWithDataAndType reads the shared peddler model to show the offer's quantity,
 * price, thumbnails and stored count, plus a countdown for ordinary offers driven by the
 * offerTimeUpdate coroutine. The buttons lead to a coin purchase checked by SCResourceChecker and
 * completed by performPurchaseAction, a two-tap decline, a plain close, or a hand-off to the
 * special order popup. Each of these closes the popup through callSetDone, which removes the
 * current popup from the shared popup manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using LitJson;

public class SCPeddlerPopUp : SCLayer
{
		/// <summary>
		/// Set only in Awake, and getInstance dereferences it straight away, so Awake must have run
		/// before any getInstance call.
		/// </summary>
		private static SCPeddlerPopUp instance = null;

		private bool setDoneCalled = false;

		/// <summary>
		/// Seconds left before the offer ends. setOrderWithDataAndType computes it, and the
		/// coroutine lowers it by one on each tick.
		/// </summary>
		private int offerRemainingTime;

		/// <summary>
		/// Handle of the running countdown, kept so that a later opening can stop it before
		/// starting a new one.
		/// </summary>
		private Coroutine offerTimer_ = null;

		/// <summary>
		/// Decline needs two taps. The first sets this and shows the confirmation text, and the
		/// second declines. getInstance clears it, so each opening starts at the first tap.
		/// </summary>
		bool dontNeedConfirmation_ = false;

		[SerializeField]
		private GameObject racoon_;

		[SerializeField]
		private Text pricelbl_;

		[SerializeField]
		private Image productSP1_;

		[SerializeField]
		private Image productSP2_;

		[SerializeField]
		private Text statuslbl_;

		[SerializeField]
		private Text dialoglbl_;

		[SerializeField]
		private Text quantitylbl_;

		[SerializeField]
		private Text buyButtonlbl_;

		[SerializeField]
		private Text specialButtonlbl_;

		[SerializeField]
		private Text waitButtonlbl_;

		[SerializeField]
		private Text tutorialDialoglbl_;

		[SerializeField]
		private Text timerLbl_;
		protected SCNpcVisitorUI walkObject_;
		[SerializeField]
		private Image strikeThroughSprite_;
		[SerializeField]
		private Text discountedPricelbl_;

		protected SCWalkAnimationUI walkAnimation;
		[SerializeField]
		private Button specialButton_;

		[SerializeField]
		private Button noNeedButton_;
		[SerializeField]
		private GameObject tutorialNode_;
		[SerializeField]
		private GameObject rootNode_;
		[SerializeField]
		private GameObject buttonsNode_;

		private void Awake()
		{
				SCPeddlerPopUp.instance = this;
		}

		/// <summary>
		/// The default dialog text is set before setOrderWithDataAndType runs, so for a special
		/// order that method can replace it with its own dialog line.
		/// </summary>
		public static SCPeddlerPopUp getInstance()
		{
				instance.renderUI();

				instance.buyButtonlbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("ITEM_SALE_BUY_BUTTON_TEXT");
				instance.waitButtonlbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("RATE_LATER");
				instance.dialoglbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_PEDLER_DAILOG_TEXT);
				instance.dontNeedConfirmation_ = false;
				instance.tutorialDialoglbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_PEDDLER_INTRO_TEXT);

				if (VGGameConfig.sharedInstance().isGreenAcresReskin())
				{
						instance.tutorialDialoglbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_PEDDLER_INTRO);
				}
				instance.setOrderWithDataAndType();

				return instance;
		}

		/// <summary>
		/// Also puts the peddler sprite into its "Idle1" idle loop each time the popup is filled.
		/// </summary>
		public void setOrderWithDataAndType()
		{


			SCPeddlerManager peddlerManagerRef = SCPeddlerManager.getInstance ();
			SCPeddlerUI peddlerRef = peddlerManagerRef.getPeddler ();
			walkAnimation = peddlerRef.GetComponent<SCWalkAnimationUI> ();
			walkAnimation.changeState ("Idle1");
			walkAnimation.addIdleAnimation ("Idle1", (double)100);
			walkAnimation.enableRandomIdleAnimPlay (true);
			SCPeddlerModel peddlerModelRef = peddlerManagerRef.getPeddlerModel ();
			bool retVal = peddlerModelRef.getIsSpecialOrder ();

			// An ordinary offer shows the special order button and a countdown. A special order
			// shows the "no need" button instead, with no timer.
			if (!retVal) {
				specialButton_.enabled = true;
				noNeedButton_.enabled = false;
				specialButtonlbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR (Constants.LOCALIZE_KEY_PEDLER_SPECIAL_ORDER);

				// Stops the countdown left running from an earlier opening.
				if (offerTimer_ != null) {
						StopCoroutine (offerTimer_);
						offerTimer_ = null;
				}
				ELMap gameConstants = SCUtil.getGameConstants ().getPeddlerConstants ();
				// Falls back to -1 when the constants have no stay time.
				int offerStayTime = gameConstants.getIntValueForKey (Constants.STRING_KEY_PEDDLER_STAY_TIME, -1);
				offerRemainingTime = (int)peddlerModelRef.getArrivalTime ();
				// The sum is done in long, and the difference is cast back to int. Example:
				// arrival 1000 plus stay 3600 gives end 4600; at server time 2500 the remaining
				// time is 2100 seconds.
				long end = ((long)offerRemainingTime + (long)offerStayTime);
				long current = VGGameLoader.sharedInstance ().getServerTime ();
				offerRemainingTime = (int)(end - current);
				// When the offer has already expired (zero or less), no coroutine starts and the
				// timer label is hidden.
				if (offerRemainingTime > 0) {
						offerTimer_ = StartCoroutine (offerTimeUpdate (1, true));
						timerLbl_.text = string.Format (ELLocaleManager.EL_LOCAL_VALUE_CHAR (Constants.LOCALIZE_KEY_PEDLER_TIMER_TEXT), SCUtil.getDigitalFormattedTime (offerRemainingTime));
						timerLbl_.enabled = true;
				} else {
						timerLbl_.text = string.Empty;
						timerLbl_.enabled = false;
				}
			} else {
				specialButton_.enabled = false;
				noNeedButton_.enabled = true;
				specialButtonlbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR (Constants.LOCALIZE_KEY_PEDLER_NO_NEED);
				timerLbl_.enabled = false;
				dialoglbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR (Constants.LOCALIZE_KEY_PEDLER_DAILOG_TEXT3);

			}
			quantitylbl_.text = peddlerModelRef.getQuantity ().ToString ();
			pricelbl_.text = peddlerModelRef.getPrice ().ToString ();
			string path = SCUtil.getThumnailImagePath (peddlerModelRef.getItemId ());
			// When the item has no thumbnail path, both images keep whatever sprite they had
			// before.
			if (path != string.Empty) {
				productSP1_.sprite = Resources.Load<Sprite> (path);
				productSP2_.sprite = Resources.Load<Sprite> (path);
			}
			int productCount = SCCentralStorageWrapper.sharedStorageWrapper (true).getCountForKey (peddlerModelRef.getItemId ());
			// The status line shows how many of the offered item the player already holds in
			// central storage.
			statuslbl_.text = string.Format (ELLocaleManager.EL_LOCAL_VALUE_CHAR (Constants.LOCALIZE_KEY_PEDLER_STATUS_TEXT), productCount);

			checkTutorialCompleted ();
		}

		/// <summary>
		/// The first time the popup opens, only the tutorial node is shown and the intro step is
		/// marked done with 0.8f, so the next opening shows the normal content. Returns the state
		/// as it was before the step was marked.
		/// </summary>
		public bool checkTutorialCompleted()
		{
				SCTutorialManager manager = SCGameState.sharedGameState (true).getTutorialManager ();
				bool isCompleted = manager.isDone (kTutorialStep.kTutorialPeddlerIntro);
				if (!isCompleted) {
						manager.setDone (kTutorialStep.kTutorialPeddlerIntro, 0.8f);
				}
				tutorialNode_.SetActive (!isCompleted);
				rootNode_.SetActive (isCompleted);
				buttonsNode_.SetActive (isCompleted);
				return isCompleted;
		}

		/// <summary>
		/// Waits delay seconds per pass, lowers the remaining time, and refreshes the label. Once
		/// the value drops below zero, the label is hidden.
		/// </summary>
		public IEnumerator offerTimeUpdate(float delay, bool flag)
		{
				while (flag) {
						yield return new WaitForSeconds (delay);
						if ((--offerRemainingTime) < 0) {
								timerLbl_.enabled = false;
								StopCoroutine (offerTimeUpdate (1, false));
						} else {
								string str = string.Format (ELLocaleManager.EL_LOCAL_VALUE_CHAR (Constants.LOCALIZE_KEY_PEDLER_TIMER_TEXT), SCUtil.getDigitalFormattedTime (offerRemainingTime));
								timerLbl_.text = str;
						}
				}
		}

		private void renderUI()
		{
		}

		/// <summary>
		/// Every close path in this popup ends here. It removes whatever popup the manager
		/// currently has on top.
		/// </summary>
		public void callSetDone()
		{
				SCGameState gameState = SCGameState.sharedGameState (true);
				gameState.getPopUpManager ().removeCurrentPopUp (true);
		}

		/// <summary>
		/// The first tap only swaps the dialog to the confirmation text. The second tap resets the
		/// flag, sends a decline trade with no item, and closes.
		/// </summary>
		public void noButtonPressed()
		{
				SoundManager.sharedSoundManager (true).playButtonTapMusic ();

				if (!dontNeedConfirmation_) {
						dialoglbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR (Constants.LOCALIZE_KEY_PEDLER_DAILOG_TEXT2);
						dontNeedConfirmation_ = true;
				} else {
						dontNeedConfirmation_ = false;
						SCPeddlerUI peddlerRef = SCPeddlerManager.getInstance ().getPeddler ();
						peddlerRef.doTradeWithPeddler (sc_kPeddlerOrderTradeType.sc_kPeddlerOrderTradeDecline, string.Empty);
						callSetDone ();
				}
		}

		/// <summary>
		/// When result is true, the purchase is charged gemUsed gems instead of coins. Posting is
		/// resumed whether or not the purchase happened.
		/// </summary>
		public override void resourceNeededCallback (bool result, int gemUsed)
		{
				SCResourceChecker checker = new SCResourceChecker (this);
				if (result) {
						performPurchaseAction (gemUsed, kGPremiumItemType.kItemGem, "PEDDLER_BUYNOW_GEMS");
				}
				SCGameState.sharedGameState (true).resumePosting ();
		}

		public void yesButtonPressed()
		{
				SoundManager.sharedSoundManager (true).playButtonTapMusic ();
				callSetDone ();
		}

		public void waitButtonPressed()
		{
				SoundManager.sharedSoundManager (true).playButtonTapMusic ();
				callSetDone ();
		}

		/// <summary>
		/// A price of zero or less skips the coin check, so nothing is bought. stopPosting and
		/// resumePosting wrap the whole check and purchase.
		/// </summary>
		public void buyButtonPressed()
		{
				SoundManager.sharedSoundManager (true).playButtonTapMusic ();
				SCPeddlerModel peddlerModelRef = SCPeddlerManager.getInstance ().getPeddlerModel ();
				SCGameState.sharedGameState (true).stopPosting ();
				SCResourceChecker checker = new SCResourceChecker (this);
				int priceToPay = peddlerModelRef.getPrice ();
				bool isAvailable = false;
				kGPremiumItemType premiumItem = kGPremiumItemType.kItemCoin;
				if (priceToPay > 0) {
						isAvailable = checker.canPurchaseItemWithPrice (priceToPay, premiumItem, true, true);
				}

				if (isAvailable) {
						performPurchaseAction (priceToPay, premiumItem, "PEDDLER_BUYNOW_COINS");
				}
				SCGameState.sharedGameState (true).resumePosting ();
		}

		/// <summary>
		/// The item is added to storage first. Currency is subtracted, the HUD refreshed, analytics
		/// logged, the trade accepted and the popup closed only when storage accepted the item. The
		/// analytics event records the model's price, not the price argument. Returns whether the
		/// item was added.
		/// </summary>
		public bool performPurchaseAction(int price, kGPremiumItemType type, string actionPerformed)
		{
				SCPeddlerManager peddlerManagerRef = SCPeddlerManager.getInstance ();
				SCPeddlerModel peddlerModelRef = peddlerManagerRef.getPeddlerModel ();
				SCPeddlerUI peddlerRef = peddlerManagerRef.getPeddler ();
				bool retVal = SCCentralStorageWrapper.sharedStorageWrapper (true).checkAndAddItem (peddlerModelRef.getItemId (), peddlerModelRef
				   .getQuantity (), peddlerRef.transform.position);
				if (retVal) {
						// The analytics action name depends on whether the model is flagged as a
						// special order.
						string actionType = (peddlerModelRef.getIsSpecialOrder ()) ? "PEDDLERSPECIALBUY" : "PEDDLERITEMBUY"; 
						SoundManager.sharedSoundManager (true).playPeddlerCollectEffect ();
						SCMainController.sharedMainController (true).updateAndLogCurrency (price, kGArithmaticOperationType.kGArithmaticSubtract, type, actionPerformed, string.Empty);
						SCControlLayer.sharedControlLayer (true).updatePlayerHud (0);

						SCAnalyticsManager.sharedSCAnalyticsManager (true).logPeddlerBuyEvent (actionType, peddlerModelRef.getItemId (), peddlerModelRef
								.getQuantity (), peddlerModelRef.getPrice ());
                        
						peddlerRef.doTradeWithPeddler (sc_kPeddlerOrderTradeType.sc_kPeddlerOrderTradeAccept, string.Empty);
						callSetDone ();
				}
				return retVal;
		}

		/// <summary>
		/// The going flag is true only while this popup is being removed, so anything that reads
		/// getIsPeddlerGoing during that removal sees the peddler as leaving. The special order
		/// popup then opens only if the manager can add another popup.
		/// </summary>
		public void specialOrderButtonPressed()
		{
				SoundManager.sharedSoundManager (true).playButtonTapMusic ();
				SCPeddlerUI peddlerRef = SCPeddlerManager.getInstance ().getPeddler ();
				peddlerRef.setIsPeddlerGoing (true);
				callSetDone ();
				peddlerRef.setIsPeddlerGoing (false);
				SCPopUpManager popUpMgr = SCGameState.sharedGameState (true).getPopUpManager ();
				if (popUpMgr.canAdd ()) {
						SCPeddlerSpecialOrderPopUp popUpRef = SCPeddlerSpecialOrderPopUp.getInstance ();
						popUpRef.init ();
						popUpMgr.addAndShowPopUp (popUpRef);
				}
		}

		public sc_kObjectType getObjectType()
		{
				return sc_kObjectType.sc_kObjectTypePeddler;
		}

		/// <summary>
		/// Touch end and touch cancel both close the popup.
		/// </summary>
		public void ccTouchEnded()
		{
			callSetDone ();
		}

		public void ccTouchCancelled()
		{
						callSetDone ();
		}
}
