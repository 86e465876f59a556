/*
 * Popup layer that shows the train repair offer and starts the repair once payment is settled.
 * Awake keeps the first instance as a singleton, and updateLabelsText fills the title,
 * description, price and currency icon from the train orders manager. The repair button goes
 * through performRepairTask, which hands this popup to the manager's performTrainRepairTask.
 * resourceNeededCallback receives the purchase result: it charges either a time-based gem speed-up
 * or the repair cost, marks the train as repairing with the server time, and refreshes the
 * station. Apart from one early return, it always closes the current popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class SCTrainRepairPopUp : SCLayer
{
	/// <summary>
	/// Holds the first instance that ran Awake; getInstance returns it, so it is null until some
	/// popup has woken.
	/// </summary>
	private	static SCTrainRepairPopUp trainRepairPopup_;
	
	public Image priceIcon;
	public Text titleLbl_;
	public Text repairTimeTitleLbl_;
	public Text priceLabel;
	public Text buttonTextLbl_;
	public Text description;
	
	private void Awake()
		{
		// A later duplicate destroys its own GameObject, so only one popup is ever registered as
		// the instance.
		if (trainRepairPopup_ == null) 
			{
			trainRepairPopup_ = this;
			}
		else if (trainRepairPopup_ != this)
			{
			Destroy (gameObject);
			}
		}

	public static SCTrainRepairPopUp getInstance()
	{
		return trainRepairPopup_;
	}

	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public bool init()
	{
		return true;
	}

	public void updateLabelsText()
	{
		Debug.Log("updating labels text");
		kGTrainRepairModeType repairStatus = SCGameState.sharedGameState(true).getTrainOrdersManager().getTrainRepairStatus();
		kGPremiumItemType premiumItemType = SCGameState.sharedGameState(true).getTrainOrdersManager().getTrainRepairCurrencyType();
		 
		// Labels are filled only in the ready-to-repair state; any other status leaves them
		// unchanged and logs no open event.
		if (repairStatus == kGTrainRepairModeType.kgTrainReadyToRepair) 
		{
			titleLbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TRAIN_REPAIR_TITLE);
			description.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_TRAIN_ORDERS_INTRO_RACOON_REPAIR);
			buttonTextLbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TRAIN_START_REPAIRING_TEXT);
			// Only kItemGem gets the gem icon; every other currency type falls back to the coin
			// icon.
			if (premiumItemType == kGPremiumItemType.kItemGem) 
			{
				priceIcon.sprite = Resources.Load<Sprite> ("Common/gem_icon");
			} 
			else 
			{
				priceIcon.sprite = Resources.Load<Sprite> ("Common/coin_icon");
			}             
			long repairCost = SCGameState.sharedGameState(true).getTrainOrdersManager().getTrainRepairCost();
			// Concatenating with an empty string turns the long into text, so a cost of 1500 shows
			// "1500".
			priceLabel.text = "" + repairCost;
			repairTimeTitleLbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR (Constants.LOCALIZE_KEY_TRAIN_REPAIR_MESSAGE);
			SCAnalyticsManager.sharedSCAnalyticsManager (true).logTrainRepairStats (Constants.ANALYTICS_LOG_TRAINREPAIRUI, kGTrainRepairAnalyticsType.kgTrainRepairOpen, 0, 0, (int)repairCost);
		}
	}

	public void updateUIStates()
	{
		updateLabelsText();
	}
	
	public void crossButtonPressed()
	{
		SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
		SoundManager.sharedSoundManager(true).playCancelEffect();
		SCMainController.sharedMainController (true).checkToAddDailyLoginRaccon ();

	}
	
	/// <summary>
	/// Calling resourceNeededCallback with false skips all purchasing and state changes and only
	/// removes the current popup. Then the manager's popup reference and next-orders flag are
	/// cleared before this layer removes itself.
	/// </summary>
	public void RemovePopUp()
	{
		resourceNeededCallback (false, 0);
		SCControlLayer.sharedControlLayer(true).hideInformationBox(false);
		SCGameState.sharedGameState (true).getTrainOrdersManager ().setTrainRepairPopUp (null);
		SCGameState.sharedGameState (true).getTrainOrdersManager ().setNextOrdersPopUpOpened (false);
		removePopUp ();
	}

	public void repairButtonPressed()
	{
		// The 0 fills the float parameter, which performRepairTask does not read.
		performRepairTask(0);
	}

	public void performRepairTask(float dt)
	{
		bool repairSuccess = SCGameState.sharedGameState (true).getTrainOrdersManager ().performTrainRepairTask (false, this);
		if (!repairSuccess) 
		{
			long repairCost = SCGameState.sharedGameState(true).getTrainOrdersManager().getTrainRepairCost();
			long currentCoins = SCGameState.sharedGameState(true).getUser().getCoins();
			int diff = (int)(repairCost - currentCoins);
			float conversionRate = SCGameConstants.sharedGameConstants(true).getGemsToCoinsConversion();
			int gems = (int)Mathf.Ceil((float)diff/conversionRate);
		}
		else
		{
			// On success the station sprite is refreshed from the new repair status.
			SCGameState.sharedGameState(true).getTrainOrdersManager().updateTrainStationState();
			SCMainController.sharedMainController (true).checkToAddDailyLoginRaccon ();
		}
	}

	/// <summary>
	/// Runs as the purchase callback. The current repair status picks the path: while repairing, it
	/// is a speed-up; otherwise it is the initial repair purchase.
	/// </summary>
	public override void resourceNeededCallback(bool result, int gemUsed)
	{
		bool isIndividualSpeedUpTask = false;
		kGTrainRepairModeType repairStatus = SCGameState.sharedGameState(true).getTrainOrdersManager().getTrainRepairStatus();
		
		if (repairStatus == kGTrainRepairModeType.kgTrainRepairing) {
			isIndividualSpeedUpTask = true;
		} 

		SCTrainOrderManager trainOrderManager = SCGameState.sharedGameState(true).getTrainOrdersManager();

		// If the purchase failed or no train object exists, nothing is charged and control drops
		// straight to closing the popup.
		if (result && trainOrderManager.isTrainObjectExist())
		{
			if (isIndividualSpeedUpTask) 
			{
				double remainingTime = trainOrderManager.getTrainRepairRemainingTime();
				int requiredGems = 0;
				// With no time left there is nothing to speed up. This return also skips the
				// status update and the popup removal below.
				if (remainingTime <= 0) {
					return;
				}
				requiredGems = (int)trainOrderManager.getTrainRepairTimeBasedSpeedUpCost();

				SCResourceChecker resourceChecker = new SCResourceChecker (this);
				resourceChecker.performPurchaseActionWithPrice (requiredGems, kGPremiumItemType.kItemGem, "TRAIN_REPAIR_SHORTCUT", false);
			} 
			else 
			{
				long repairCost_ = 0;
				long currentCoins_ = 0;
				int coinUsed = 0;
				
				// When gems covered a shortfall, coinUsed is the missing coin amount. For example,
				// a cost of 800 with 300 coins gives 500, which is logged as shortcut use. Both
				// longs are cast to int before subtracting.
				if (gemUsed > 0) {
					repairCost_ = SCGameState.sharedGameState (true).getTrainOrdersManager ().getTrainRepairCost ();
					currentCoins_ = SCGameState.sharedGameState (true).getUser ().getCoins ();
					coinUsed = (int)repairCost_ - (int)currentCoins_;
				}

				long cost = trainOrderManager.getTrainRepairCost ();

				SCResourceChecker resourceChecker = new SCResourceChecker (this);

				// Coin purchases pass true as the final argument and gem purchases pass false.
				if (trainOrderManager.getTrainRepairCurrencyType () == kGPremiumItemType.kItemCoin) {
					resourceChecker.performPurchaseActionWithPrice ((int)cost, kGPremiumItemType.kItemCoin, "TRAIN_REPAIR_START", true);
				} else {
					resourceChecker.performPurchaseActionWithPrice ((int)cost, kGPremiumItemType.kItemGem, "TRAIN_REPAIR_START", false);
				}
				if (gemUsed > 0) {

					SCAnalyticsManager.sharedSCAnalyticsManager (true).logTrainRepairStats (Constants.ANALYTICS_LOG_TRAINREPAIRSHORTCUTUSE, kGTrainRepairAnalyticsType.kgTrainShortCutUsed, gemUsed, 0, coinUsed);
				} else {
					SCAnalyticsManager.sharedSCAnalyticsManager (true).logTrainRepairStats (Constants.ANALYTICS_LOG_TRAINREPAIRUSE, kGTrainRepairAnalyticsType.kgTrainRepairSpendCoins, 0, 0, (int)cost);
				}
			}

			// Both branches end here. The status is stamped as repairing with the server time
			// before updateTrainStationState runs, so the station reads the new state; then the
			// repair timer is scheduled.
			SCGameState.sharedGameState (true).getTrainOrdersManager ().setTrainRepairStatus (kGTrainRepairModeType.kgTrainRepairing, true, VGGameLoader.sharedInstance ().getServerTime ());
			SCGameState.sharedGameState(true).getTrainOrdersManager().updateTrainStationState();
			SCGameState.sharedGameState(true).getTrainOrdersManager().scheduleTrainRepairing();
			SCMainController.sharedMainController (true).checkToAddDailyLoginRaccon ();
		}

		// Reached on success, failure and a missing train object alike.
		SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
	}

	public void resourceNeededCallbackForRepair(bool result, int gemUsed, bool isSpeedUpTask)
	{

	}
	
	public sc_kObjectType getObjectType()
	{
		return sc_kObjectType.sc_kObjectTypeTrainModel;
	}	
}
