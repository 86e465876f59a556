/*
 * Shows a speed-up timer window, and of all object types only the train repair shop type does
 * anything. initUI sets the type, fetches the repair timer map from the train orders manager and
 * fills the labels. It then starts a coroutine that recomputes the remaining time, progress and
 * prorated gem cost every half second. The speed-up button hands this window to the train orders
 * manager, and resourceNeededCallback charges gems, logs the use and repairs the train before the
 * window is removed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class SCTimerWindow : SCLayer, IPointerDownHandler
{

	int objectType_;
	int slotPrice;

	ELMap timerStats;
	int slotPriceType;

	bool isUIRefreshed;

	int pageBulletsCount;
	int speedUpStartTime;
	int speedUpTotalTime;
	int speedUpTotalCost;
	int speedUpPriceType;

	int currentPageNumber;

	SCUIObject touchedObject_;

	kAttributeWindowType windowType;

	public Text speedUpPriceLabel;
	public Text speedUpRemainingTimeLabel;
	public Image barProgress;
	/// <summary>
	/// Holds the running timer loop so that the loop can stop itself.
	/// </summary>
	public Coroutine cort;

	void Awake()
	{
	}

	public void initUI(int objectType)
	{
		setObjectType(objectType);

		generateTimerArray();

		populateTimerUI();
	}

	public void setObjectType(int objectType)
	{
		objectType_ = objectType;
	}

	public void generateTimerArray()
	{
		switch (objectType_) 
		{
		case ((int)kGObjectType.kTrainRepairShopType):
                timerStats = SCGameState.sharedGameState(true).getTrainOrdersManager().getRepairTimerMap();
			break;
		default:
			break;
		}
	}

	public void populateTimerUI()
	{
		// Requires timerStats from generateTimerArray, which fills it only for the repair shop
		// type, so any other type fails here on a null map.
		ELMap refTimerStats = (ELMap)timerStats.getValueForKey("Timer");

		speedUpStartTime = refTimerStats.getIntValueForKey("Start_Time", 0);
		speedUpTotalTime= refTimerStats.getIntValueForKey("Total_Time_required", 0);

		// The same key is read twice: once as text for the first price label and once as an int
		// for the cost arithmetic.
		string speedupCost = refTimerStats.getStringValueForKey("SpeedUp_Cost", string.Empty);
		speedUpTotalCost = (int)refTimerStats.getIntValueForKey("SpeedUp_Cost", 0);

		speedUpPriceLabel.text = speedupCost;

		if(objectType_ == ((int)kGObjectType.kTrainRepairShopType))
		{
			int remainingTime = SCUtil.getRemainingTime(speedUpStartTime, speedUpTotalTime);
			// The cost is prorated by the time left and rounded up. For example, a cost of 10 with
			// 600 s total and 150 s remaining gives 10/600*150 = 2.5, which becomes 3.
			int shortCutCost = (int)Mathf.Ceil((float)speedUpTotalCost/(float)speedUpTotalTime*remainingTime);

			speedUpRemainingTimeLabel.text = SCUtil.getFormattedTime((int)SCGameState.sharedGameState(true).getTrainOrdersManager().getTrainRepairRemainingTime());
			SCAnalyticsManager.sharedSCAnalyticsManager(true).logTrainRepairStats(Constants.ANALYTICS_LOG_TRAINREPAIRSPEEDUPOFFER, kGTrainRepairAnalyticsType.kgTrainSpeedUpWindowOpen, shortCutCost, (int)SCGameState.sharedGameState(true).getTrainOrdersManager().getTrainRepairRemainingTime(), 0);
		}

		cort = StartCoroutine(updateTimerUI(0.5f));
	}

	public void adjustPosition()
	{
	}

	public void releaseMemory()
	{
		timerStats = null;
	}

	public void updateLabelText() {
	}

	/// <summary>
	/// Each pass waits before it updates, so the labels set by populateTimerUI stay on screen for
	/// the first delay. The price is refreshed on every pass. The bar and time label update only
	/// while the remaining time is 0 or more, and a negative value stops the loop through cort.
	/// </summary>
	public IEnumerator updateTimerUI(float delay)
	{
		while(true)
		{
			yield return new WaitForSeconds(delay);

				int remainingTime = SCUtil.getRemainingTime(speedUpStartTime, speedUpTotalTime);
				string remainingTimeString = SCUtil.getFormattedTime(remainingTime);

				float progressRatio = SCUtil.getPercentComplete(speedUpStartTime, speedUpTotalTime);

				int speedUpCost = (int)Mathf.Ceil((float)speedUpTotalCost/(float)speedUpTotalTime*remainingTime);
				speedUpPriceLabel.text = speedUpCost.ToString();

				// An empty formatted time is shown as "0 Sec" instead of a blank label.
				if(remainingTimeString == string.Empty)
				{
					remainingTimeString = "0 Sec";
				}

				if(remainingTime>=0)
				{
					updateProgressBar(progressRatio);
					speedUpRemainingTimeLabel.text = remainingTimeString;
				}
				else
				{
					StopCoroutine(cort);
				}

		}
	}

	public void updateProgressBar(float progressRatio)
	{
		barProgress.fillAmount = progressRatio;
	}

	public void shouldHideTimerComponents(bool shouldHide)
	{
	}

	public bool isSpeedUpOptionAvailable()
	{
		bool shouldPerform = true;
		return shouldPerform;
	}

	public void speedUpButtonPressed()
	{
		switch(objectType_)
		{
			case ((int)kGObjectType.kTrainRepairShopType):
                SCGameState.sharedGameState(true).getTrainOrdersManager().performTrainRepairTask(true, this);
				break;
			default:
			break;
		}
	}

	public override void removePopUp()
	{
	}

	/// <summary>
	/// The charge, the log and the repair happen only when result is true, a train exists and
	/// repair time is left. Any other case falls through to removing the window, except zero or
	/// negative repair time, which returns early and leaves the window open.
	/// </summary>
	public override void resourceNeededCallback(bool result, int gemUsed)
	{
		if(objectType_ == (int)kGObjectType.kTrainRepairShopType)
		{
			SCTrainOrderManager trainRepairManager = SCGameState.sharedGameState(true).getTrainOrdersManager();
			if((result && trainRepairManager.isTrainObjectExist()))
			{
                double repairTime = trainRepairManager.getTrainRepairRemainingTime();

				int speedUpCost = 0;
				if(repairTime > 0)
				{
                    speedUpCost = (int)trainRepairManager.getTrainRepairTimeBasedSpeedUpCost();
				}
				else
				{
					return;
				}

				SCResourceChecker resChecker = new SCResourceChecker(this);
				resChecker.performPurchaseActionWithPrice(speedUpCost,kGPremiumItemType.kItemGem,"TRAIN_REPAIR_SHORTCUT",false);
                SCAnalyticsManager.sharedSCAnalyticsManager(true).logTrainRepairStats(Constants.ANALYTICS_LOG_TRAINREPAIRSPEEDUPUSE, kGTrainRepairAnalyticsType.kgTrainSpeedUpUsed, speedUpCost, (int)repairTime, 0);

                SCGameState.sharedGameState(true).getTrainOrdersManager().repairTrain();
                    
			}
		}
		SCMainController.sharedMainController(true).removeTimerWindow(true);
	}

	public int getObjectType()
	{
		return objectType_;
	}

	public void OnPointerDown(PointerEventData eventData){

	}
}
