using System;
using UnityEngine;

/**
 *@class SCTrainOrderManager
 *class for managing train order
 */

public class SCTrainOrderManager : SCTrainOrdersHandlerDelegate
{
	private ELMap trainOrdersMap_;
	private bool ordersGetCallInprogress_;
	private bool trainLoadDone_;
	private bool isNextOrderPopUpOpened_;
	private bool isOrdersPopUpOpened_;
	
	private const string APPLICABLE_CATEGORIES = "[{\"store_key\":3,\"category_key\":1},{\"store_key\":3,\"category_key\":2},{\"store_key\":3,\"category_key\":3},{\"store_key\":3,\"category_key\":4},{\"store_key\":3,\"category_key\":6}]";
	
	private SCTrainOrdersHandler handler;
	
	//ui objects
	private SCUITrain trainUiObject_;
	
	//train object
	private SCTrainModel trainObject_;
	//helper manager
	private SCTrainOrdersHelpManager helpManager_;
	
	//next order popup
	private SCTrainNextOrdersPopUp nextOrdersPopUp_;
	
	private SCTrainRepairPopUp repairPopUp_;
	
	private SCTrainOrdersPopUp trainOrdersPopUp_;
	
	//train repair stats
	private ELMap trainRepairStatsMap_ = null;
	
	private bool trainMoving_;
	
	private sc_kTrainMoveType trainMoveType_;
	
	private bool trainMovingDuringTutorial_;
	
	private ELMap responseDataAfterHelp_;
	
	private ELMap serverUpdatesAfterHelp_;
	
	public SCTrainOrderManager()
	{
		trainOrdersMap_ = null;
		trainOrdersPopUp_ = null;
		nextOrdersPopUp_  = null;
		repairPopUp_ = null;
		handler = null;
		isNextOrderPopUpOpened_ = false;
		isOrdersPopUpOpened_ = false;
		trainLoadDone_ = false;
		ordersGetCallInprogress_ = false;
		trainObject_ = null;
		trainMoving_ = false;
		helpManager_ = null;
		trainMoveType_ = sc_kTrainMoveType.sc_kNoMoveOnStation;
		responseDataAfterHelp_ = null;
		serverUpdatesAfterHelp_ = null;
		trainRepairStatsMap_ = null;
		trainMovingDuringTutorial_ = false;
	}

	/** Gets the no of orders which are currently requested by user that is
	 * state is help requested
	 * @return integer denoting the no of orders which help was asked for
	 */
	public int getCurrentlyRequestedOrderCount()
	{
		if(trainOrdersMap_ == null)
		{
			return 0;
		}
		
		ELArray keysArr = trainOrdersMap_.getAllKeysN();
		if(keysArr == null)
		{
			return 0;
		}
		
		int lenght = keysArr.count();
		int count = 0;
		for(int i = 0; i < lenght; i++)
		{
			string key = keysArr.getStringValueAtIndex(i);
			ELArray valueArr = (ELArray)trainOrdersMap_.getValueForKey(key);
			if( valueArr == null || valueArr.count() < 1 )
			{
				continue;
			}
			
			for (int j = valueArr.count(), k = 0; k < j; k++) {
				SCTrainOrderModel order = (SCTrainOrderModel)valueArr.getValueAtIndex(k);
				
				if(order.getOrderState() == sc_kTrainOrderState.sc_kTrainOrderStateHelpRequested)
				{
					count++;
				}
			}
		}
		
		return count;
	}

	/** Tells whether train orders are enabled or not in current gMode. Case when
	 * neighbours farm is being visited , train will appear only when current user is
	 * following neighbour user
	 * @return flag which tells whether train is enabled in current scenario or not
	 */
	public bool isTrainOrdersEnabled()
	{
		// On a neighbour's farm, a following value of -1 hides the train entirely.
		if(SCGameState.sharedGameState(true).getGameMode() == sc_kGameMode.sc_kGameModeVisitingNeighbor)
		{
			int isFollowing = SCGameState.sharedGameState(true).getIsFollowing();
			if(isFollowing == -1)
			{
				return false;
			}
		}
		
		int userLevel = SCGameState.sharedGameState(true).getUser().getLevel();
		
		if(userLevel < getTrainUnlockLevel())
		{
			return false;
		}
		
		return true;
	}

	/** Check whether train is currently doing any tutorial animation
	 * If animation is over stop the animation
	 * @return flag which tells whether train is currently doing any tutorial anumation
	 */
	public bool isTrainMovingDuringTutorial()
	{
		// The tutorial flag clears itself once the train stops moving.
		if(trainMovingDuringTutorial_ && ! isTrainMoving())
		{
			trainMovingDuringTutorial_ = false;
		}
		
		return trainMovingDuringTutorial_;
	}

	/** Send call to server to load different types of train orders
	 */
	public void sendServerCallToLoadOrders()
	{
		int userLevel = SCGameState.sharedGameState(true).getUser().getLevel();
		
		if(SCGameState.sharedGameState(true).getGameMode() == sc_kGameMode.sc_kGameModeVisitingNeighbor)
		{
			// Neighbour visits need a followed neighbour. The neighbour's level then decides the
			// unlock instead of the user's own.
			int isFollowing = SCGameState.sharedGameState(true).getIsFollowing();
			if(isFollowing == -1)
			{
				return;
			}
			
			SCUser neighborUser = SCGameState.sharedGameState(true).getNeighborUser();
			if( neighborUser != null)
			{
				userLevel = neighborUser.getLevel();
			}
			else
			{
				return;
			}
		}
		
		if(userLevel < getTrainUnlockLevel())
		{
			return;
		}
		
		// The flag stays set until loadArrayFromServer runs. Meanwhile loadUITrain does not
		// generate orders locally.
		ordersGetCallInprogress_ = true;
		
		handler = new SCTrainOrdersHandler();	
		handler.setDelegate(this);
		handler.sendRequestToServer();
	}

	/** gets the orders map which maps each item(metaid) a array of orders
	 * of each type(meta id)  is in increasing order of time i.e. first element
	 * is the most soon arriving order
	 * @return map of orders
	 */
	public ELMap getOrdersMap()
	{
		return trainOrdersMap_;
	}

	/** Tells whether orders are full i.e. all 9 orders are requested. If
	 * true then no more orders can be made
	 * @return boolean which tells orders are full
	 */
	public bool isOrdersGenerated()
	{
		if(trainOrdersMap_ == null || trainOrdersMap_.count() < 1)
		{
			return false;
		}
		
		return true;
	}

	/** Gets the train model object
	 * @returns the reference to train model
	 */
	public SCTrainModel getTrainObject()
	{
		return trainObject_;
	}

	/** Shows the train order popup on the basis of current scenario. If train is not available or
	 * is not displayed , it shows the next arrivig order
	 * @param modelPoint - the point where train order icon was clicked
	 */
	public void showTrainOrders(GridPoint modelPoint)
	{
		sc_kGameMode gMode = SCGameState.sharedGameState(true).getGameMode();
		if(gMode == sc_kGameMode.sc_kGameModeVisitingNeighbor)
		{
			int isFollowing = SCGameState.sharedGameState(true).getIsFollowing();
			if(isFollowing == -1)
			{
				return;
			}
		}
		
		int userLevel = SCGameState.sharedGameState(true).getUser().getLevel();
		int unlockLevel = getTrainUnlockLevel();
		
		// A locked train on the user's own farm shows an unlock-level bubble instead of any popup.
		if((userLevel < unlockLevel) && gMode == sc_kGameMode.sc_kGameModeNormal)
		{
			
			Vector2 pos = SCSettings.GetPositionAtGridPoint(modelPoint);
			
			string gap = " ";
			string unlockAtLevel = ELLocaleManager.EL_LOCAL_VALUE_CHAR("UNLOCK_AT_LEVEL");
			string bubbleText = unlockAtLevel + gap + getTrainUnlockLevel().ToString();
			
			SCMainController.sharedMainController(true).addBubbleLabel(bubbleText,
			                                                           pos,
			                                                           0.0f,
			                                                           350.0f,
			                                                           false);
			return;
		}

		
		if(!isDisplayRequiredOnNeighbour(true))
		{
			return;
		}
		
		if(trainObject_ == null)
		{
			return;
		}
		
		
		if(VGGameConfig.sharedInstance().isGreenAcresReskin() )
		{
			SCTutorialManager tMgr = SCGameState.sharedGameState(true).getTutorialManager();
		
			bool isNpcIntroDone = tMgr.isDone(kTutorialStep.kTutorialTrainIntroNPC);
			bool isTrainDone = tMgr.isDone(kTutorialStep.kTutorialTrainIntroStation);
		
			// The reskin intro runs in two taps. The first only marks the NPC step and returns;
			// the second marks the station step and enables the menu.
			if (!isNpcIntroDone) 
			{
				tMgr.setDone(kTutorialStep.kTutorialTrainIntroNPC, 0.8f);
				return;
			} 
			else if (isNpcIntroDone && !isTrainDone) 
			{
				tMgr.setDone(kTutorialStep.kTutorialTrainIntroStation, 0.8f);
				SCControlLayer.sharedControlLayer(true).controlMenuSetEnabled(kControlMenuButtonsEnabled.kEnableAllButtons);
			}
			

			if(trainObject_.getTrainRepairStatus() ==  kGTrainRepairModeType.kgTrainRepairing)
			{
				SCMainController.sharedMainController(true).createTimerWindow(sc_kObjectType.sc_kObjectTypeTrainModel);
			}
			else if (trainObject_.getTrainRepairStatus() == kGTrainRepairModeType.kgTrainRepaired) 
			{
				completedAnimationCallBack();
				SCMainController.sharedMainController(true).checkToAddDailyLoginRaccon();
				
			} else if (trainObject_.getTrainRepairStatus() == kGTrainRepairModeType.kgTrainReadyToRepair) 
			{
				trainUiObject_.openTrainRepairPopUp();
			}
			else 
			{
				long serverTime = VGGameLoader.sharedInstance().getServerTime();
				long arrivedAt = trainObject_.getTrainArrivedAt();
				
				SCPopUpManager popMan = SCGameState.sharedGameState(true).getPopUpManager();
				
				// Once the train has arrived, the orders popup opens if it is not already open.
				// Before arrival only the next-orders popup can open, and only on the user's own
				// farm.
				if(arrivedAt <= serverTime)
				{
									
					if(getTrainOrdersPopUpIfAvailable()==null) 
					{
						SCTrainOrdersPopUp popUp = SCTrainOrdersPopUp.getInstance();
						popMan.addAndShowPopUp(popUp);
						popUp.populateOrdersView();
					}

					SCTutorialManager tutorial = SCGameState.sharedGameState(true).getTutorialManager();
					bool done = tutorial.isDone(kTutorialStep.kTutorialTrainOrderIntroNote);
					if(!done)
					{
						tutorial.playTutorial(kTutorialStep.kTutorialTrainOrderIntroNote,2.0f);
					}
				} else {
					if(gMode == sc_kGameMode.sc_kGameModeNormal && popMan.canAdd())
					{
				        SCTrainNextOrdersPopUp popUp = SCTrainNextOrdersPopUp.getInstance();
						popMan.addAndShowPopUp(popUp);
					}
				}
			}

		
		}else{
					
			long serverTime = VGGameLoader.sharedInstance().getServerTime();
			long arrivedAt = trainObject_.getTrainArrivedAt();
			
			SCPopUpManager popMan = SCGameState.sharedGameState(true).getPopUpManager();
			
			if(arrivedAt <= serverTime)
			{
								
				if(getTrainOrdersPopUpIfAvailable()==null) 
				{
					SCTrainOrdersPopUp popUp = SCTrainOrdersPopUp.getInstance();
					popMan.addAndShowPopUp(popUp);
					popUp.populateOrdersView();
				}

				SCTutorialManager tutorial = SCGameState.sharedGameState(true).getTutorialManager();
				bool done = tutorial.isDone(kTutorialStep.kTutorialTrainOrderIntroNote);
				if(!done)
				{
					tutorial.playTutorial(kTutorialStep.kTutorialTrainOrderIntroNote,2.0f);
				}
			} else {
				if(gMode == sc_kGameMode.sc_kGameModeNormal && popMan.canAdd())
				{
			        SCTrainNextOrdersPopUp popUp = SCTrainNextOrdersPopUp.getInstance();
					popMan.addAndShowPopUp(popUp);
				}
			}

		}
	}

	/** This callback is called on completion on repair animation and schedules
	 * a repaired call after repairing
	 */
	public void completedAnimationCallBack()
	{
		// The model is set to called before the station is updated, so the station shows the new
		// state when the train is called.
		setTrainRepairStatus(kGTrainRepairModeType.kgTrainCalled, false, 0);
		updateTrainStationState();
		callTrainAfterRepair();
	}

	/** Populates the train object according to the server
	 * module map
	 * @param map map containing train object for a user
	 */
	public bool populateTrainModel(ELMap map)
	{
		trainObject_ = new SCTrainModel();
		trainObject_.populateModel(map);
		
		return true;
	}

	/** Populates the train order from server array and makes map of cid(metaid)
	 * key and array of orders key
	 * @param mapArr array containing train order maps
	 */
	public bool populateTrainOrders(ELArray mapArr)
	{
		// Expects at least nine entries, laid out as three consecutive orders per product. Each
		// group of three is stored under the meta id of its last order.
		trainOrdersMap_ = new ELMap();
		
		int pos=0;
		for(int i = 0; i < 3; i++)
		{
			string key=string.Empty;
			ELArray valArr = new ELArray();
			for(int j = 0; j < 3; j++)
			{
				ELMap map = (ELMap)mapArr.getValueAtIndex(pos);
				
				SCTrainOrderModel orderModal = new SCTrainOrderModel();
				orderModal.populateModel(map);
				// Each loaded order is queued in the delta manager as it is created.
				SCDeltaManager.sharedDeltaManager(true).addObject(orderModal,sc_kObjectType.sc_kObjectTypeTrainOrders);
				
				key = orderModal.getMetaId();
				
				valArr.addValue(orderModal);
				
				pos++;
			}
			
			trainOrdersMap_.setKeyValue(key,valArr);
		}
		
		return true;
	}

	/** Loads the order array from server module and creates the map train orders
	 * from it
	 * @param orders array of orders
	 */
	public bool loadArrayFromServer(ELArray orders)
	{
		// An empty or missing list leaves the current order map untouched. It only clears the
		// in-progress flag.
		if(orders == null || orders.count() < 1)
		{
			ordersGetCallInprogress_ = false;
			
			// The UI is rebuilt only if loadUITrain already ran once. Otherwise the first
			// loadUITrain call picks up these orders.
			if(trainLoadDone_)
			{
				loadUITrain(0.0f);
			}
			
			return false;
		}
		
		trainOrdersMap_ = new ELMap();		
		int len = orders.count();
		
		for(int i = 0; i < len; i++)
		{		
			ELMap map = (ELMap)orders.getValueAtIndex(i);
			SCTrainOrderModel orderModal = new SCTrainOrderModel();
			// An order that fails to populate is dropped. That product may then hold fewer than
			// three orders.
			bool res = orderModal.populateModel(map);
			
			if(res)
			{
				// Orders are grouped by meta id and appended in server order. Each key maps to a
				// list of orders for the same product.
				ELArray valArr = (ELArray)trainOrdersMap_.getValueForKey(orderModal.getMetaId());
				if(valArr == null)
				{
					valArr = new ELArray();
				}
				
				trainOrdersMap_.deleteValueForKey(orderModal.getMetaId());				
				valArr.addValue(orderModal);
				trainOrdersMap_.setKeyValue(orderModal.getMetaId(),valArr);
			}

		}
		
		if(helpManager_ == null)
		{
			helpManager_ = new SCTrainOrdersHelpManager();
		}
		
		//populate help models from train orders
		helpManager_.populateModelsFromTrainOrders(trainOrdersMap_);
		
		ordersGetCallInprogress_ = false;
		if(trainLoadDone_)
		{
			loadUITrain(0.0f);
		}
		
		return true;
	}

	/** this function is for testing , where server call not required , will load 1 order of different type
	 * @returns a flag depecting success
	 */
	public bool loadDummyOrders()
	{
		int len = 5;
		
		for(int i = 0; i < len; i++)
		{
			ELMap map = new ELMap();
			map.setKeyValue("state", new ELInt(0));
			map.setKeyValue("meta_id", new ELString("3_1_2"));
			map.setKeyValue("cid", new ELString(i.ToString()));
			
			map.setKeyValue("helper_id", new ELString(i.ToString()));
			map.setKeyValue("helper_name", new ELString(i.ToString()));
			
			map.setKeyValue("count", new ELInt(i+1));
			map.setKeyValue("reward_xps", new ELInt(2*i+2));
			map.setKeyValue("reward_coins", new ELInt(3*(i+1)));
			map.setKeyValue("reward_train_points", new ELInt(0));
			
			SCTrainOrderModel orderModal = new SCTrainOrderModel();
			orderModal.populateModel(map);
			
			trainOrdersMap_.setKeyValue(orderModal.getOrderId(),orderModal);
		}
		
		return true;
	}

	/** Play tutorial/ game intro if not played .This function calls when open train order popup and required no order generation
	 */
	public void playTutorial()
	{
		SCTutorialManager tutorial = SCGameState.sharedGameState(true).getTutorialManager();
		
		bool done = tutorial.isDone(kTutorialStep.kTutorialTrainOrderDone);
		if(!done)
		{
			SCPopUpManager popUpManager = SCGameState.sharedGameState(true).getPopUpManager();
			if(popUpManager.shouldRemovePopUp() && popUpManager.canRemoveCurrentPopUp())
			{
				popUpManager.removeCurrentPopUp(true);
			}
			tutorial.setDone(kTutorialStep.kTutorialTrainOrderDone, 2.0f);//2.0f <- delay
			
			trainTutorialIntroStepDone(); //play tutorial!
	
		}
	}
	/** This function is called when the intro/ tutorial step has been completed
	 * Forcibly move the train , depart the train anyhow
	 */
	public void trainTutorialIntroStepDone()
	{
		if(trainUiObject_ == null) 
		{
			trainUiObject_=UnityEngine.Object.FindObjectOfType<SCUITrain>();
			
			// The UI's first child is activated before init, because the tutorial needs the train
			// visible.
			trainUiObject_.transform.GetChild(0).gameObject.SetActive(true);
			trainUiObject_.SCUITrainInit(false,false);
		}

		trainMovingDuringTutorial_ = true;
		
		if(VGGameConfig.sharedInstance().isGreenAcresReskin())
		{
			trainUiObject_.applyRepairTutorialStartSettings();
		}
		else
		{
			trainUiObject_.applyTutorialStartSettings();
		}
	}
	
	public void callTrainAfterRepair()
	{
		trainUiObject_.callTrainAfterRepair();
	}


	public void repairTrain()
	{
		trainUiObject_.trainRepaired_Callback(0);
	}
	/** Mehod for changing the train repair mode 
	 * @param trainRepairMode - repair mode of train
	 */
	public void setTrainRepairStatus(kGTrainRepairModeType trainRepairMode, bool repairTimeUpdated, long repairTime)
	{
		// The train model is created on demand, so the repair state can be set before any server
		// data arrives.
		if(trainObject_ == null)
		{
			trainObject_ = new SCTrainModel();
		}
		trainObject_.setTrainRepairStatus(trainRepairMode);
		
		if(repairTimeUpdated)
		{
			trainObject_.setTrainRepairStartTime(repairTime);
		}
		
		SCDeltaManager.sharedDeltaManager(true).addObject(trainObject_,sc_kObjectType.sc_kObjectTypeTrainModel);
	}

	/** Generates new train orders and updates the change in delta manager. It removes the old orders.
	 * This function is to be called for generationg all the 9 orders and for 
	 * resetting new orders on level up case
	 * @param timeBeforeArrive time remaining after which train should arrive , 0 in case of train arrival
	 * and some fix value in case of orders being reset by train repair or level up events
	 **/
	public void generateNewTrainOrders(long timeBeforeArrive, bool setPoints, bool isNormalFlow, bool isLevelupCall)
	{
		bool moBehave = SCGameState.sharedGameState(true).getGameMode() == sc_kGameMode.sc_kGameModeNormal;
		
		if(!moBehave|| ! isTrainOrdersEnabled())
		{
			return;
		}
		
		SCUser thisUser = SCGameState.sharedGameState(true).getUser();
		string userId = thisUser.getUserId();
		
		// Picks which product group this train draws from. The user id must be numeric text,
		// because Convert.ToInt64 throws on anything else. Example: user id "1000" gives 1000 % 3
		// + 1 = 2, so different users start on different groups.
		long val = (Convert.ToInt64(userId)) % 3 + 1;
		long serverTime = VGGameLoader.sharedInstance().getServerTime();
		
		long diff = serverTime - getTrainOrderStartTime();
		
		// The hour slot since the configured start time, taken modulo 3, so the group rotates
		// every hour. Example: 7200 seconds after the start gives slot 2.
		int slot = (int) (diff / 3600) % 3;
		
		// Combines the user offset and the hour slot into 0..2. Example: val 2 and slot 2 give (2
		// + 2) % 3 = 1, which is group "A".
		int mod = (int)(val + slot)%3 ;
		
		string letter= mod == 0 ? "C" : mod==1 ? "A" : "B";
		
		SCTrainOrderJsonManager jsonManager = SCGameState.sharedGameState(true).getTrainOrdersJsonManager();
		ELArray itemsArr = getUnlockedItemsByGroupR(letter,jsonManager);
		
		ELMap metaIdMap = new ELMap();		//<string, SCStoreProduct>
		ELMap metaIdProbMap = new ELMap();   //<string, ELDouble>
		
		populateMaps(itemsArr, metaIdMap, metaIdProbMap);
		
		double itemCount = itemsArr.count();
		int totalXps = 0;
		
		trainOrdersMap_ = new ELMap();
		
		if(trainObject_ == null)
		{
			trainObject_ = new SCTrainModel();
		}
		else
		{
			trainObject_.resetCarsMap();
		}

		trainObject_.updateTrainSessionNum();
			
		int userLevel = SCGameState.sharedGameState(true).getUser().getLevel();
		int itemColorCount = 0 ;
		
		int sessionNumber = trainObject_.getTrainSessionNum();
		
		for(int i = 0; i < 3; i++)
		{
			// Draws one product per car. Its key is deleted right after, so no product is picked
			// twice in one train. An empty result skips that car, so a train can end up with fewer
			// than three products.
			string metaIdForOrder = SCUtil.getByProbability(metaIdProbMap , itemCount);
			if(metaIdForOrder != string.Empty)
			{
				metaIdProbMap.deleteValueForKey(metaIdForOrder);
				// itemCount is passed as the total weight to the draw, so it must drop together
				// with the removed entry. Every weight is 1.0, so the two stay equal.
				itemCount--;
				
				SCVGStorageOperationProduct itemPtr = (SCVGStorageOperationProduct)metaIdMap.getValueForKey(metaIdForOrder);
				if(itemPtr != null)
				{
					itemColorCount++;
					
					sc_kTrainCarsType val1 = (sc_kTrainCarsType)itemPtr.getTrainOrderCarType();
					// Car colour is random in the range 1..3. It only affects the look of the car,
					// not the order data.
					sc_kTrainCarsColorType val2 = (sc_kTrainCarsColorType) SCUtil.getRandomNumberInRange(1, 3, 123); 
					trainObject_.updateTrainCar(i.ToString(),val1,val2);
					
					ELArray arrOrders = new ELArray();
					
					ELMap coinsInfoMap = jsonManager.getCoinsInfoForLevel(userLevel);
					
					int minCoins = coinsInfoMap.getIntValueForKey("min_coins", 0);
					int maxCoins = coinsInfoMap.getIntValueForKey("max_coins", 0);
					
					int randomCoins = SCUtil.getRandomNumberInRange(minCoins, maxCoins, 123);
					int rewardCoinsForProduct = itemPtr.getOrderRewardCoins();
					// Converts a random coin budget into an item count. Example: min 100, max 200,
					// a roll of 150 and 20 coins per item give 7 items.
					int itemCountForOrder = (int)(randomCoins/rewardCoinsForProduct);
					//if item count based on reward coins is 0 , then put 1 , also dont allow to take counts arbitrarily
					int maxLimitForItem  = getItemMaxQuantityLimit();
					// Raises the count to at least 1 and caps it at the configured limit. A limit
					// below 1 means no cap. Example: 40 items with a limit of 15 become 15; 0
					// items become 1.
					itemCountForOrder = (itemCountForOrder < 1) ? 1 : (maxLimitForItem < 1) ? itemCountForOrder : Math.Min(maxLimitForItem, itemCountForOrder);
					
					// Coins are recomputed from the clamped count. The reward always matches the
					// items actually asked for, not the random budget.
					int totalCoinsForOrder = itemCountForOrder * itemPtr.getOrderRewardCoins();
					int rewardXpsForProduct = itemPtr.getOrderRewardXps();
					
					int rewardXps = itemCountForOrder* rewardXpsForProduct;
					// The help factor is cast to int before the multiply, so a factor of 1.5
					// counts as 1. A result below 1 is raised to 1, so a helper always earns at
					// least one point.
					int helpedTrainPoints = rewardXps * (int)getTrainPointsFactorForHelp();
					if(helpedTrainPoints < 1)
					{
						helpedTrainPoints = 1;
					}
					
					// Each product gets three identical orders. Across three products that gives
					// the nine orders the rest of this class counts on.
					for(int j = 0; j < 3; j++)
					{
						totalXps = totalXps + rewardXps;

						SCTrainOrderModel train = new SCTrainOrderModel();
						train.setItemCount(itemCountForOrder);
						train.setMetaId(itemPtr.getKey());
						train.setOrderState(sc_kTrainOrderState.sc_kTrainOrderStateNormal);
						train.setRewardCoins(totalCoinsForOrder);
						train.setRewardXps(rewardXps);
						
						// Order ids run 0..8 in product-major order. Example: product 1, copy 2
						// gives id "5". Lookups by id depend on these being unique within a
						// session.
						int key = (3 * i + j);
						string keyString = key.ToString();
						
						train.setOrderId(keyString);
						train.setUserId(userId);
						train.setTrainSessionNum(sessionNumber);
						train.setRewardTrainPoints(helpedTrainPoints);
						
						SCDeltaManager.sharedDeltaManager(true).addObject(train,sc_kObjectType.sc_kObjectTypeTrainOrders);
						
						arrOrders.addValue(train);
					}

					trainOrdersMap_.setKeyValue(metaIdForOrder,arrOrders);
				}
			}
		}
		
		float minFactor = getXpScaleFactorMin();
		float maxFactor = getXpScaleFactorMax();
		float randomFactor = SCUtil.getRandomNumberInRange(minFactor,maxFactor);
		
		int xpsForTrain = (int) randomFactor*totalXps;
		
		long dt = getTrainArrivalInterval();
		
		long arrivalTimeAfterGeneration = serverTime + dt;
		// Outside the normal flow, the arrival is pushed out at least far enough for the move-in
		// animation to finish.
		if(!isNormalFlow)
		{
			if(trainUiObject_ == null)
			{
				trainUiObject_ = SCUITrain.Instance();
				trainUiObject_.SCUITrainInit(false, false);
			}
			
			int moveTime = (int)trainUiObject_.getTrainTowardsStationMoveTime();
			// A wait longer than the animation is used as given. Otherwise the train arrives after
			// exactly the move time, and setPoints is forced on.
			if(timeBeforeArrive > 0 && timeBeforeArrive > moveTime)
			{
				arrivalTimeAfterGeneration = serverTime + timeBeforeArrive;
			}
			else
			{
				arrivalTimeAfterGeneration = serverTime + moveTime;
				setPoints = true;
			}
		}
		// A level-up call overrides every earlier choice, and the train arrives one second from
		// now.
		if(isLevelupCall)
		{
			arrivalTimeAfterGeneration = serverTime + 1;
		}

		int vouchers = getTrainOrderRewardTicketCount();
		
		// Resets the help count, train points and rewards for the new session. This is done before
		// the model is queued in the delta manager.
		trainObject_.setHelpUsedOrderCount(0);
		trainObject_.setTrainArrivedAt(arrivalTimeAfterGeneration);
		trainObject_.setTrainOrderRewardTrainPoints(0);
		trainObject_.setTrainOrderRewardVouchers(vouchers);
		trainObject_.setTrainOrderRewardXps(xpsForTrain);
		
		SCDeltaManager.sharedDeltaManager(true).addObject(trainObject_,sc_kObjectType.sc_kObjectTypeTrainModel);
	}

	/** Gets the current instance of train help manager
	 * @param createIfNot whether to create help manager if not present currently
	 * @returns reference to help manager
	 */
	public SCTrainOrdersHelpManager getTrainOrdersHelpManager(bool createIfNot)
	{
		if(helpManager_ == null && createIfNot)
		{
			helpManager_ = new SCTrainOrdersHelpManager();
		}
		
		return helpManager_;
	}

	/** Gets the train order object for given orderid
	 * @param orderId id (unique) of the order
	 * @returns reference to train order object
	 */
	public SCTrainOrderModel getTrainOrderForId(string orderId)
	{
		if(orderId == string.Empty || trainOrdersMap_ == null)
		{
			return null;
		}
		
		ELArray keysArr = trainOrdersMap_.getAllKeysN();
		if(keysArr == null)
		{
			return null;
		}
		
		int len = keysArr.count();
		for(int i = 0; i < len; i++)
		{
			string key = keysArr.getStringValueAtIndex(i);
			ELArray valueArr = (ELArray)trainOrdersMap_.getValueForKey(key);
			if( valueArr == null || valueArr.count() < 1 )
			{
				continue;
			}
			
			int count = valueArr.count();
			for(int j = 0; j < count; j++)
			{
				SCTrainOrderModel order = (SCTrainOrderModel)valueArr.getValueAtIndex(j);
				if(order.getOrderId() == orderId)
				{
					return order;
				}
			}
		}
		
		return null;
	}

	/** Get the items(in form of array) which are unlocked according
	 * after all prorequisites are satisfied i.e., the building, farm line, plot, animal, item and
	 * the current user level < grade etc..
	 * @param group alphabetical code of group for which sort out items
	 * @param manager json manager class for reading json file
	 * @returns the items array
	 */
	public ELArray getUnlockedItemsByGroupR(string group, SCTrainOrderJsonManager manager)
	{
		int level = SCGameState.sharedGameState(true).getUser().getLevel();
		
		//for level 1, prepopulated items are missing from server data, hence use level 1 data of back end...
		int acutalLevel = level - 1;
		// Orders use the product list of the previous level, with a minimum of 1. Example: level
		// 10 uses level 9, and levels 1 and 2 both use level 1.
		int realLevel = acutalLevel < 1 ? 1 : acutalLevel;
		
		ELArray productsArr = SCUtil.getUnlockedProductsTillLevelR(realLevel,APPLICABLE_CATEGORIES);
		
		if(productsArr == null)
		{
			return null;
		}
		
		ELMap exculdedItemsMap = getExcludedItemsMapR(manager, realLevel);
		
		ELArray retArr = new ELArray();
		int len = productsArr.count();
		for(int i = 0; i < len; i++)
		{
			SCVGStorageOperationProduct product = (SCVGStorageOperationProduct)productsArr.getValueAtIndex(i);
			
			if(product != null && product.getTrainOrderGroup() == group)
			{
				string metaId = product.getKey();
					
				// A missing exclusion list means no product is excluded.
				if(exculdedItemsMap == null || exculdedItemsMap.getValueForKey(metaId) == null)
				{
					retArr.addValue(product);
				}
			}
		}
		
		return retArr;
	}

	/** Populate the maps from  an array of items
	 * @param items the array of items
	 * @param metaIdMap the map reference which contains metaid and item pointers
	 * @param metaIdProbMap the map which maps metaid to an equal probability value of 1
	 */
	public void populateMaps(ELArray items, ELMap metaIdMap, ELMap metaIdProbMap)
	{
		if(items == null || items.count() < 1)
		{
			return;
		}
		
		int len = items.count();
		for(int i = 0; i < len; i++)
		{
			SCVGStorageOperationProduct item = (SCVGStorageOperationProduct)items.getValueAtIndex(i);
			if(item != null)
			{
				string key = item.getKey();
				metaIdMap.setKeyValue(key, item);
				
				// Every product gets the same weight of 1.0, so the draw is uniform.
				metaIdProbMap.setKeyValue(key, new ELDouble(1.0f));
			}
			
		}
	}

	/** used in an alert popup response to tell whether the user has agreed to spend gems
	 * and what is the amount of gem used
	 * 
	 * get the specific order object in a mutable dictionary
	 * perform user gem check 
	 * on popup confirm
	 * 
	 * call resource needed callback
	 *
	 * subtract the gem amount from total gems of user
	 * add the gems to storage
	 * fill order , make state as filled send delta update
	 *
	 * @param result flag tells whether the user has agreed to spend gems
	 * @param gemUsed amount of gems used for shortcut
	 */
	public void resourceNeededCallback(bool result,int gemUsed)
	{
		if(result && trainObject_!= null)
		{
			long serverTime = VGGameLoader.sharedInstance().getServerTime();
			long arrivedAt = trainObject_.getTrainArrivedAt();
			
			if(arrivedAt <= serverTime)
			{
				//must have arrived , do nothing
				return;
			}
			
			int shortCutCost = getTrainShortcutCost();
			int gemReduction = 0;
			long interval = getTrainArrivalInterval();
			
			double diff = arrivedAt - serverTime;
			// Gem cost scales with the share of the wait still left, rounded up. Example: 3600 of
			// 14400 seconds left at a cost of 10 gives ceil(2.5) = 3 gems.
			gemReduction = (int)Math.Ceiling((diff/interval)*shortCutCost);
			
			SCResourceChecker resourceChecker =  new SCResourceChecker(trainUiObject_);
			
			//to prevent re-opening of popups , manually stop posting and resume
			SCGameState.sharedGameState(true).stopPosting();
            var moveTime = trainUiObject_ == null ? 0 : (int)trainUiObject_.getTrainTowardsStationMoveTime();
			// Arrival is set to now plus the move-in time, so the train plays its arrival
			// animation instead of appearing at the station. With no train UI the move time is 0.
			trainObject_.setTrainArrivedAt(serverTime + moveTime);
			resourceChecker.performPurchaseActionWithPrice(gemReduction, kGPremiumItemType.kItemGem, "TRAIN_GETNEXTORDERS_SHORTCUT", false);
			
			if(trainUiObject_ != null)
			{
				trainUiObject_.SignalTrainArrivalCallback(1.0f);
			}
			
			SCDeltaManager.sharedDeltaManager(true).addObject(trainObject_, sc_kObjectType.sc_kObjectTypeTrainModel);
			
			SCGameState.sharedGameState(true).resumePosting();
		}
	}

	/** used in an alert popup response for train repair using gems
	 * and what is the amount of gem used
	 * 
	 * get the specific order object in a mutable dictionary
	 * perform user gem check 
	 * on popup confirm
	 * 
	 * call resource needed callback
	 *
	 * subtract the gem amount from total gems of user
	 * add the gems to storage
	 * fill order , make state as filled send delta update
	 *
	 * @param result flag tells whether the user has agreed to spend gems
	 * @param gemUsed amount of gems used for repair
	 */
	public void resourceNeededCallbackForTrainRepair(bool result,int gemUsed, bool isSpeedUpTask)
	{
		if(result && trainObject_!= null)
		{
			if(isSpeedUpTask)
			{
				double remainingTime = getTrainRepairRemainingTime();
				
				int shortCutCost = 0;
				if(remainingTime <= 0)
				{
					//allow -> repair is done -> no motive to perform this task
					return;
				}
				shortCutCost = (int) getTrainRepairTimeBasedSpeedUpCost();
				
				SCResourceChecker resourceChecker =  new SCResourceChecker(trainUiObject_);
				resourceChecker.performPurchaseActionWithPrice(shortCutCost, kGPremiumItemType.kItemGem, "TRAIN_REPAIR_SHORTCUT", false);
			}
			else
			{
				long repairCost = getTrainRepairCost();
				
				SCResourceChecker resourceChecker =  new SCResourceChecker(trainUiObject_);
				
				if(getTrainRepairCurrencyType()==kGPremiumItemType.kItemCoin) 
				{
					resourceChecker.performPurchaseActionWithPrice((int)repairCost, kGPremiumItemType.kItemCoin, "TRAIN_REPAIR_START", true);
				} else {
					resourceChecker.performPurchaseActionWithPrice((int)repairCost, kGPremiumItemType.kItemGem, "TRAIN_REPAIR_START", false);
				}
			}
		}
	}

	/** used in an alert popup response to tell whether the user has agreed to spend resources to fill the order
	 * and what is the amount of resource used
	 * @param orderId id of the order to be filled
	 * @param result flag tells whether the user has agreed to spend resource
	 * @param gemUsed amount of gems used 
	 */
	public void resourceNeededCallbackForOrderId(string orderId, bool result,int gemUsed)
	{
		if(result)
		{
			SCTrainOrdersPopUp popUpc = getTrainOrdersPopUpIfAvailable();
			Vector2 xpPos   = Vector2.zero;
			Vector2 coinPos = Vector2.zero;
			Vector2 itemPos = Vector2.zero;
			if(popUpc != null)
			{
				xpPos	= popUpc.getXpPos().getCCPoint();
				coinPos = popUpc.getCoinPos().getCCPoint();
				itemPos = popUpc.getItemPos().getCCPoint();
			}
			
			SCTrainOrderModel order = getTrainOrderForId(orderId);
			if(order != null)
			{
				
				
				SCGameState.sharedGameState(true).stopPosting();

				SCUser thisUser = SCGameState.sharedGameState(true).getUser();
				
				int prevLevel = thisUser.getLevel();
				long prevXps = thisUser.getExperience();
	
				
				// Items are consumed before any reward is given. If consumption fails, nothing is
				// awarded, and posting is still resumed below.
				bool consumed = SCCentralStorageWrapper.sharedStorageWrapper(true).consumeItemForKey(order.getMetaId(), order.getItemCount(), itemPos);
				
				if(consumed)
				{
					if(helpManager_ == null)
					{
						helpManager_ = new SCTrainOrdersHelpManager();
					}
					
					string trianReason = "TRAINORDER_OWNFARM_ORDERFILL-("+order.getMetaId()+":"+order.getItemCount().ToString()+")";
					
					// Filling on a neighbour's farm pays coins, train points and experience to the
					// visitor. The order is marked filled for the neighbour with the visitor as
					// helper.
					if(SCGameState.sharedGameState(true).getGameMode() != sc_kGameMode.sc_kGameModeNormal)
					{
						SCUser neighbourUser = SCGameState.sharedGameState(true).getNeighborUser();
						trianReason = "TRAINORDER_NEIGHBOURFARM_ORDERFILL-("+order.getMetaId()+":"+order.getItemCount().ToString()+")-";
						if(neighbourUser != null)
						{
							trianReason = trianReason+neighbourUser.getUserId();
						}
						
						SCMainController.sharedMainController(true).updateAndLogCurrency(order.getRewardCoins(), kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemCoin, trianReason, string.Empty);
						SCMainController.sharedMainController(true).updateAndLogCurrency(order.getRewardTrainPoints(), kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemTrainPoints, trianReason, string.Empty);
						SCLevelController.sharedSCLevelController(true).updateUserExperience(order.getRewardXps());
						
						SCQuestManager questManager = SCGameState.sharedGameState(true).getQuestManager();
						questManager.performQuestAction(sc_kQuestAction.sc_kQuestActionTrainPointsCollect, Constants.KEY_COLLECT_ACTION, order.getRewardTrainPoints());
						
						
						order.setHelperFbUid(string.Empty);
						order.setHelpingUserId(thisUser.getUserId());
						order.setHelpingUserName(string.Empty);
						order.setOrderState(sc_kTrainOrderState.sc_kTrainOrderStateFilled);
						SCDeltaManager.sharedDeltaManager(true).addObject(order,sc_kObjectType.sc_kObjectTypeTrainOrders);
						
						// The level and experience from before the rewards are passed on. This
						// lets the help manager report the state from before this fill.
						helpManager_.helpNeighborOrder(order,gemUsed,prevLevel,prevXps);
					} else {
						
						bool isHelpOrder = false;
						// Filling one's own help-requested order gives that help slot back. The
						// help count goes down by one and the state becomes help-filled.
						if(order.getOrderState() == sc_kTrainOrderState.sc_kTrainOrderStateHelpRequested)
						{
							isHelpOrder = true;
							int currentHelpOrders = trainObject_.getHelpUsedOrderCount();
							
							currentHelpOrders = currentHelpOrders - 1;
							trainObject_.setHelpUsedOrderCount(currentHelpOrders);
							SCDeltaManager.sharedDeltaManager(true).addObject(trainObject_, sc_kObjectType.sc_kObjectTypeTrainModel);
							order.setHelperFbUid(string.Empty);
							order.setHelpingUserId(thisUser.getUserId());
							order.setHelpingUserName(string.Empty);
							order.setOrderState(sc_kTrainOrderState.sc_kTrainOrderStateHelpFilled);
							
						} else {
							order.setOrderState(sc_kTrainOrderState.sc_kTrainOrderStateFilled);
						}
						
						SCMainController.sharedMainController(true).updateAndLogCurrency(order.getRewardCoins(), kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemCoin, trianReason, string.Empty);
						
						// Coin stars are shown on a new GameObject that carries the effect layer.
						GameObject g = new GameObject();
						SCBezierEffectControlLayer bezLayer = (SCBezierEffectControlLayer)g.AddComponent(typeof(SCBezierEffectControlLayer));
						bezLayer.createBezierStars(coinPos,order.getRewardCoins(), kBezierEffectType.kBezierEffectTypeCoin, "Common/coin_icon");
						
						SCLevelController.sharedSCLevelController(true).updateExperienceLevel(order.getRewardXps(), (Vector3)xpPos);
						
						SCDeltaManager.sharedDeltaManager(true).addObject(order,sc_kObjectType.sc_kObjectTypeTrainOrders);

						SCQuestManager questManager = SCGameState.sharedGameState(true).getQuestManager();
						questManager.performQuestAction(sc_kQuestAction.sc_kQuestActionTrainOrderCoinsCollect, Constants.KEY_COLLECT_ACTION, order.getRewardCoins());
						
						if(isHelpOrder)
						{
							// The help request is withdrawn only after the order state and rewards
							// are recorded.
							helpManager_.removeHelpRequiredTrainOrder(order, false, gemUsed);
						}
					}
				}
				
				SCGameState.sharedGameState(true).resumePosting();
			}
			
		}
	}
	
	
	/** Called when the cancel all call is succeced or failed
	 * @param isSuccess flag that tells request is succeed or not
	 * @param responseMap map containing server response
	 * @param tag tag is equal to VGSCALL_MASK_TRAIN_ORDER_EXPIRE
	 * @param status status of call
	 */
	public void cancelAllRequestsCallBack(bool isSuccess, ELMap responseMap, int tag, sc_kHelpRequestErrorCode status)
	{
		// Only the order-expiry cancel tag is handled here.
		if(tag == (int)sc_kVG.VGSCALL_MASK_TRAIN_ORDER_EXPIRE)
		{
			
			
			bool moBehave = (SCGameState.sharedGameState(true).getGameMode() == sc_kGameMode.sc_kGameModeNormal);
			SCTrainOrderManager manager = SCGameState.sharedGameState(true).getTrainOrdersManager();
			// New orders are generated only when the train was not set to move and the farm is the
			// user's own.
			if(trainMoveType_ == sc_kTrainMoveType.sc_kNoMoveOnStation &&  moBehave)
			{
				generateNewOrdersAfterServerCall(0);
			}
			
			// The move type is set afterwards, so a later callback with this tag does not generate
			// orders again.
			trainMoveType_ = sc_kTrainMoveType.sc_kNoMoveAwayFromStation;
		}
	}

	/** This function is called when orders are expired and this is results of
	 * partial failure of all cancel help requests i.e., success of server call but
	 * we got the error request already processed in 1 of the order's response
	 */
	public void generateNewOrdersAfterServerCall(float dt)
	{
		SCTrainOrderManager trOrderMan = SCGameState.sharedGameState(true).getTrainOrdersManager();
		trOrderMan.loadUITrain(0);
	}

	/** Tells the current move type of the train
	 @param type of train move
	*/
	public void setTrainMoveType(sc_kTrainMoveType type)
	{
		trainMoveType_ = type;
	}

	/** Updates the single order on server call , passed via tag
	 * @param orderId id of the order to be  updated
	 * @param isSuccess flag telling success for failure of the server call
	 * @param responseMap map containing action data which tells whether the call is help call
	 * @param tag which resource is to be updated VGSCALL_MASK_TRAIN_ORDER_FILL or
	 * VGSCALL_MASK_TRAIN_ORDER_HELP
	 * @param status of the response i.e., success or failed
	 */
	public void updateOrderOnServerCallDone(string orderId, bool isSuccess, ELMap responseMap, int tag, sc_kHelpRequestErrorCode status)
	{
		bool isHelpAction = false;
		ELMap actionData = null;
		ELMap helpedMap = null;
		
		if(responseMap != null)
		{
			actionData = (ELMap)responseMap.getValueForKey("action_data");
			if(actionData != null)
			{
				isHelpAction = actionData.getBoolValueForKey("is_help",0);
				helpedMap = (ELMap)actionData.getValueForKey("helped_info");
			}
		}

		SCTrainOrderModel order = getTrainOrderForId(orderId);
		//order might be null
		if(isSuccess && tag == (int)sc_kVG.VGSCALL_MASK_TRAIN_ORDER_FILL && order != null)
		{
			return;
		}
		
		// A help call that failed because the order was already processed is brought in line with
		// the server state.
		if(! isSuccess && tag == (int)sc_kVG.VGSCALL_MASK_TRAIN_ORDER_HELP 
		   &&  status == sc_kHelpRequestErrorCode.sc_kHelpRequestTrainAlreadyProcessed)
		{
			updateOrderOnAlreadyFilledFailure(order, helpedMap);
		}

		//if none of these conditions met , return
		if(! isHelpAction)
		{
			return;
		}
		
		
		SCUser thisUser = SCGameState.sharedGameState(true).getUser();
		
		if(order != null)
		{
			SCGameState.sharedGameState(true).stopPosting();
			
			// A failed help call undoes the local fill: items, spent gems, level and experience,
			// train points and coins are given back or taken back.
			if(! isSuccess)
			{
				string metaid = order.getMetaId();
				int itemCount = order.getItemCount();
				
				//revert
				SCCentralStorageWrapper.sharedStorageWrapper(true).addItem(metaid, itemCount);
				
				if(actionData != null)
				{
					int gemUsed = actionData.getIntValueForKey("gem_used",0);
					
					if(gemUsed > 0)
					{
						SCMainController.sharedMainController(true).updateAndLogCurrency(gemUsed, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemGem, "TRAINORDERS_HELP_REVERT", string.Empty);
					}
					
					
					int userLevel = actionData.getIntValueForKey("user_level",0);
					long userXps = actionData.getLongLongValueForKey("user_xps",0);
					
					// Level and experience are restored only when both values are positive. A
					// missing value is read as 0 and leaves the user unchanged.
					if(userLevel > 0 && userXps > 0)
					{
						thisUser = SCGameState.sharedGameState(true).getUser();
						thisUser.setLevel(userLevel);
						thisUser.setExperience(userXps);
					}
					
					
					if(status == sc_kHelpRequestErrorCode.sc_kHelpRequestAlreadyProcessed ||
					   status == sc_kHelpRequestErrorCode.sc_kHelpRequestTrainAlreadyProcessed)
					{
						if(helpedMap != null)
						{
							int sessionNum = helpedMap.getIntValueForKey("session_num",-1);
							
							// Server state is adopted only when it belongs to the same train
							// session, or when it carries no session number. A different session
							// means the session changed, so pending help orders are expired
							// locally without a delta update.
							if(sessionNum == -1 || sessionNum == order.getTrainSessionNum())
							{
								order.populateModel(helpedMap); //we wont know if this person filled the order
							}
							else if(sessionNum != order.getTrainSessionNum())
							{
								//logout or train session change!
								updateOrdersSetExpired(false);
							}
						}
						
					}


					SCMainController.sharedMainController(true).updateAndLogCurrency(order.getRewardTrainPoints(), kGArithmaticOperationType.kGArithmaticSubtract, kGPremiumItemType.kItemTrainPoints, "TRAINORDERS_HELP_REVERT", string.Empty);
					SCMainController.sharedMainController(true).updateAndLogCurrency(order.getRewardCoins(), kGArithmaticOperationType.kGArithmaticSubtract, kGPremiumItemType.kItemCoin, "TRAINORDERS_HELP_REVERT", string.Empty);
					 
					//call callback for server failure
					updateOnHelpCallFailure(0);
				}
			} else {
				if(isHelpAction)
				{
					
					if(actionData != null)
					{
						int userLevel = actionData.getIntValueForKey("user_level",0);
						long userXps = actionData.getLongLongValueForKey("user_xps",0);
						//populate the server response
						if(userLevel > 0 && userXps > 0)
						{
							// Per-order user level and experience are kept so the reward animation
							// can show the server's result. Entries are keyed by order id.
							if(responseDataAfterHelp_ == null)
							{
								responseDataAfterHelp_ = new ELMap();
							}
							
							ELMap userMap = new ELMap();
							userMap.setKeyValue("user_level", new ELInt(userLevel));
							userMap.setKeyValue("user_xps", new ELLong(userXps));
							
							responseDataAfterHelp_.setKeyValue(orderId, userMap);
							
						}
					}
					
					trainUiObject_.playRewardanimationAfterHelpDone(0.0f);
					
					order.setOrderState(sc_kTrainOrderState.sc_kTrainOrderStateHelpFilled);
					order.setHelpingUserId(thisUser.getUserId());
					SCDeltaManager.sharedDeltaManager(true).addObject(order,sc_kObjectType.sc_kObjectTypeTrainOrders);
					
					//call train points call
					postTrainPointsToServer();
					
					SCUser neighbourUser = SCGameState.sharedGameState(true).getNeighborUser();
					string neighbourOwnerId = neighbourUser == null ? string.Empty : neighbourUser.getUserId();
				}
			}

			SCGameState.sharedGameState(true).resumePosting();
		}
	}

	/** Wrapper method for making ui specific calls when server call fails for
	 * filling an order or asking for help
	 * this function is used by help manager and train orders class
	 * @param dt time difference last called
	 */
	public void updateOnHelpCallFailure(float dt)
	{
		//expand bar might be opened
		SCTrainStation station = SCMainController.sharedMainController(true).getTrainStation();
		if(station != null)
		{
			station.displayNotificationIcon(true);
		}
		// The HUD is refreshed so reverted currencies show at once.
		SCControlLayer.sharedControlLayer(true).updatePlayerHud(0);
		
		//update area console if popup is opened to reset button
		SCPopUpManager popUpMan = SCGameState.sharedGameState(true).getPopUpManager();
		// An open popup is closed only when the popup manager allows it.
		if(popUpMan != null && popUpMan.shouldRemovePopUp() && popUpMan.canRemoveCurrentPopUp())
		{
			popUpMan.removeCurrentPopUp(true);
		}
	}

	/** Initiates a server call to update the trainpoints for a user as result of successful help
	 * 
	 */
	public void postTrainPointsToServer()
	{
		handler = new SCTrainOrdersHandler();	
		handler.setDelegate(this);
		handler.postTrainPointsToServer();
	}

	/** Gets the response data after help is done
	 * @returns the map of state data
	 */
	public ELMap getResponseDataAfterHelpDone()
	{
		return responseDataAfterHelp_;
	}

	/** same as getResponseDataAfterHelp() in case of other user updates
	*/
	public ELMap getServerUpdatesAfterHelpDone()
	{
		return serverUpdatesAfterHelp_;
	}

	/** Updates the order on failure due to status already expired or hlep result in
	 * @ref response map of already processed
	 * @param order which needs server call failed revert
	 * @param helpedMap current updated state data from server for the same resource
	 */
	public void updateOrderOnAlreadyFilledFailure(SCTrainOrderModel order, ELMap helpedMap)
	{
		if(order != null && helpedMap != null)
		{
			SCGameState.sharedGameState(true).stopPosting();
			
			int sessionNum = helpedMap.getIntValueForKey("session_num",-1);
			// Server data is applied only within the current session. On the user's own farm the
			// order is then marked mutual-filled either way.
			if(sessionNum == -1 ||  sessionNum == order.getTrainSessionNum())
			{
				order.populateModel(helpedMap); //current tran session
			}
			
			bool moBehave = (SCGameState.sharedGameState(true).getGameMode() == sc_kGameMode.sc_kGameModeNormal);
			if(moBehave)
			{
				order.setOrderState(sc_kTrainOrderState.sc_kTrainOrderStateMutualFilled);
			}
			
			SCDeltaManager.sharedDeltaManager(true).addObject(order,sc_kObjectType.sc_kObjectTypeTrainOrders);
			SCGameState.sharedGameState(true).resumePosting();
		}
	}

	/** Handles the different types of train updates on server call response
	 * @param updates the map which carries the update information
	 */
	public void handleServerUpdates(ELArray updates)
	{
		if(updates == null ||  helpManager_ == null)
		{
			return;
		}
		
		int count = updates.count();
		for(int i = 0; i < count; i++)
		{
			ELMap responseMap = (ELMap)updates.getValueAtIndex(i);
			if(responseMap != null)
			{
				string helpFilledOrderId = responseMap.getStringValueForKey("cid",string.Empty);
				if(helpFilledOrderId != string.Empty)
				{
					//get the help model
					SCTrainOrderHelpModel helpModel = helpManager_.getTrainHelpModelByOrderId(helpFilledOrderId);
					if(helpModel!=null)
					{
						SCTrainOrderModel order = helpManager_.getTrainOrderModelByOrderId(helpFilledOrderId);
						// Only an order that still waits for help takes the helper's data. This
						// makes repeated updates for the same id harmless.
						if(order != null && helpModel.getHelpStatus()==sc_kHelpType.sc_kHelpTypeHelpRequired)
						{
							helpModel.populate(responseMap);
							
							order.setHelperFbUid(helpModel.getHelperFbId());
							order.setHelpingUserId(helpModel.getHelperID());
							order.setHelpingUserName(helpModel.getHelperName());
							
							order.setOrderState(sc_kTrainOrderState.sc_kTrainOrderStateFilled);

							//update ui with toast message
							if(trainUiObject_)
							{
								
								if(serverUpdatesAfterHelp_ == null)
								{
									serverUpdatesAfterHelp_ = new ELMap();
								}
								
								serverUpdatesAfterHelp_.setKeyValue(helpFilledOrderId, new ELString(helpFilledOrderId));
								
								trainUiObject_.updateUiOnServerUpdates(0);
							}
							
							SCDeltaManager.sharedDeltaManager(true).addObject(order,sc_kObjectType.sc_kObjectTypeTrainOrders);
							
						}
					}
				}
			}
		}
	}

	/** This method sets the current instance of trainorders popup , note that
	 * this is not a singleton class
	 * @param popUp reference to the train order popup
	 */
	public void setTrainOrdersPopUp(SCTrainOrdersPopUp popUp)
	{
		trainOrdersPopUp_ = popUp;
	}

	/** This method sets the current instance of nextorders popup , note that
	 * this is not a singleton class
	 * @param popUp reference to the nextorder popup
	 */
	public void setNextTrainOrdersPopUp(SCTrainNextOrdersPopUp popUp)
	{
		nextOrdersPopUp_ = popUp;
	}

	/** Returns the instance of popup
	 * this is just a getter method
	 * @return reference to the popup which is currently displayed
	 */
	public SCTrainNextOrdersPopUp getNextTrainOrdersPopUp()
	{
		return nextOrdersPopUp_;
	}

	/** This method set the reference to the current train repair popup
	 * @param Reference to the current train repair popup
	 */
	public void setTrainRepairPopUp(SCTrainRepairPopUp popUp)
	{
		repairPopUp_ = popUp;
	}

	/** This method gets the reference to the last displayed train repair popup object
	 * @return Reference to current train repair popup, null in case of no train repair popup
	 */
	public SCTrainRepairPopUp getTrainRepairPopUp()
	{
		return repairPopUp_;
	}

	/** Returns the reference of currently displayed trainOrderPopUp
	 * @returns the trainorders popup reference
	 */
	public SCTrainOrdersPopUp getTrainOrdersPopUpIfAvailable()
	{
		return trainOrdersPopUp_;
	}

	/** Gets the flag whether train is in move animation or not
	 * @returns flag which tells whether train is moving or not
	 */
	public bool isTrainMoving()
	{
		return trainMoving_;
	}

	/** Sets the move information about the train
	 * @param flag boolean flag indicating whether train is moving or not
	 */
	public void setTrainMoving(bool flag)
	{
		trainMoving_ = flag;
	}

	/** Checks whether level up popup is required to be shown at current context and
	 * does the necessary operations to sho the same
	 * @param true if level up popup is displayed, false , if no popup is displayed
	 */
	public bool showLevelUpIfRequired()
	{
		bool popUpAdded = false;
		if(SCGameState.sharedGameState(true).getGameMode() != sc_kGameMode.sc_kGameModeNormal)
		{
			return popUpAdded;
		}
		
		int prevLevel = 0;
		int currentLevel = SCGameState.sharedGameState(true).getUser().getLevel();
		if(currentLevel > prevLevel && prevLevel > 0)
		{
			SCLevelUpPopup popUp = SCLevelUpPopup.instance.getInstance(currentLevel,prevLevel);
			SCGameState.sharedGameState(true).getPopUpManager().addAndShowPopUp(popUp);
			if(SCMainController.sharedMainController(true).selectedOperation_)
			{
				SCMainController.sharedMainController(true).selectedOperation_.hideOperationSprite();
			}
			popUpAdded = true;
		}
		
		//NOTE: make sure you aren't resetting user's neighbour level before popup is added
		SCGameState.sharedGameState(true).setUserGainXpsOnNeighbour(0);
		SCGameState.sharedGameState(true).setUserLevelBeforeVisitNeighbour(0);
		
		return popUpAdded;
	}

	/** loads the train ui
	 * @param dt difference of time from last call
	 */
	public void loadUITrain(float dt)
	{
		int userLevel = SCGameState.sharedGameState(true).getUser().getLevel();
		
		bool isMoBehave = (SCGameState.sharedGameState(true).getGameMode() != sc_kGameMode.sc_kGameModeNormal);
		int otherUserLevel = 0 ;
		
		if(userLevel < getTrainUnlockLevel() ||
		   (!isMoBehave && userLevel > otherUserLevel && otherUserLevel > 0 && otherUserLevel < getTrainUnlockLevel()))
		{
			// Below the unlock level, the train UI is still created on the user's own farm so the
			// locked train can be shown. Nothing else loads.
			if(!isMoBehave && trainUiObject_ == null)
			{
				trainUiObject_ = SCUITrain.Instance();
				
				trainUiObject_.SCUITrainInit(true, true);
				
				if(VGGameConfig.sharedInstance().isGreenAcresReskin())
				{
					trainUiObject_.setPositionOfTrain(false, false);
				}
			}
			
			return;
		}
		
		
		SCTutorialManager tutorial = SCGameState.sharedGameState(true).getTutorialManager();
		bool isDone = tutorial.isDone(kTutorialStep.kTutorialTrainOrderDone);
		
		// Before the train tutorial is done, the tutorial plays instead of loading orders, and
		// only on the user's own farm.
		if(!isDone && !isMoBehave)
		{
			playTutorial();
			return;
		}

		if(trainObject_!=null)
		{
			// Any repair state overrides the normal arrival flow. The train is parked off-station
			// and no orders are generated.
			if(trainObject_.getTrainRepairStatus() == kGTrainRepairModeType.kgTrainReadyToRepair
			   || trainObject_.getTrainRepairStatus() ==kGTrainRepairModeType.kgTrainRepairing
			   ||trainObject_.getTrainRepairStatus() ==kGTrainRepairModeType.kgTrainRepaired)
			{
				if(trainUiObject_ == null)
				{
					trainUiObject_ = SCUITrain.Instance();
					
					trainUiObject_.SCUITrainInit(true, true);
				}
				
				//show label ui and animation and show repair rect icon on station!
				trainUiObject_.setPositionOfTrain(false, false);
				trainUiObject_.scheduleMoveEvent(false);
				return;
			}
		}
		
		//generate orders if are is absent
		if(isDone && !ordersGetCallInprogress_ && getOrdersMap()== null && ! isMoBehave)
		{
			//if the user was locked till level 15 , and the order popup was not opened , then
			//order generation is required
			SCGameState.sharedGameState(true).stopPosting();
			generateNewTrainOrders(0,true,false,false);
			SCGameState.sharedGameState(true).resumePosting();
		}
		
		if(trainObject_ == null)
		{
			return;
		}
		
		long serverTime = VGGameLoader.sharedInstance().getServerTime();
		long arrivedAt = trainObject_.getTrainArrivedAt();   
		long diff_ = serverTime - arrivedAt;
		
		
		// While orders are still being fetched and the train is inside its station window, the
		// train is shown at the station from the train model alone. loadArrayFromServer calls
		// loadUITrain again once the fetch ends.
		if(ordersGetCallInprogress_ && arrivedAt<=serverTime && diff_<=getTrainOnStationInterval())
		{
			if(trainUiObject_ == null)
			{
				trainUiObject_ = SCUITrain.Instance();
				
				trainUiObject_.SCUITrainInit(true, false);
			}
			
			trainUiObject_.setPositionOfTrain(true);
			trainUiObject_.updateTrainCars(trainObject_);

			
			//train should be @ station in this flow
			trainUiObject_.applyTrainOnStationLoadSettings();

		}
		else if(!ordersGetCallInprogress_)
		{
			loadUitrainAfterCall();
		}
		
		// Marks the first load as done. From now on loadArrayFromServer rebuilds the train UI
		// whenever a fetch completes.
		trainLoadDone_ = true;
	}

	/** Loads the train after call is completed , i.e., from where order fetch is ended
	 * and updates the train ui according to the arrival time of the train
	 */
	public void loadUitrainAfterCall()
	{
		bool moBehave = (SCGameState.sharedGameState(true).getGameMode() != sc_kGameMode.sc_kGameModeNormal);
		if(getOrdersMap() == null && ! moBehave)
		{
			SCGameState.sharedGameState(true).stopPosting();   
			
			generateNewTrainOrders(0, false, false,false);
			
			SCGameState.sharedGameState(true).resumePosting();
		}
		
		if(trainObject_ == null)
		{
			return;
		}
		
		long serverTime = VGGameLoader.sharedInstance().getServerTime();
		long arrivedAt = trainObject_.getTrainArrivedAt();
		
		long diff = serverTime - arrivedAt;
		bool cancelRequestMade = false;
		bool isTrainPointsSet = trainObject_.isTrainPointsSet();
		
		// The train has stayed past its station window. Help requests of that session are
		// cancelled, and on the user's own farm the shipment is paid out first when points were
		// set.
		if(diff > getTrainOnStationInterval())
		{
			/**
		 	* cancel all outstanding help requests on orders (based on train sessions)
		 	* and update the same on respective orders
		 	* regenerate orders
			 */
		 
			bool dtCall = false;
			bool cancelExpiredHelpOrders = false;
			int session = trainObject_.getTrainSessionNum();
			ELArray orderHelpRequiredIds = getHelpRequiredOrdersR();
			if(moBehave)
			{
				dtCall = true;

				trainMoveType_ = sc_kTrainMoveType.sc_kNoMoveAwayFromStation;
				
			} 
			else
			{
				//my train
				if(isTrainPointsSet)
				{
					awardRewardsOfShipment(false,true,true);
				}
				
				cancelExpiredHelpOrders = true;
				
				trainMoveType_ = sc_kTrainMoveType.sc_kTowardsStation;
			}
			
            // When the cancel request goes out, loading stops here. The cancel callback then
            // continues the flow through generateNewOrdersAfterServerCall, which calls loadUITrain
            // again.
            bool ret = sendCancelAllhelpRequestToServer(!moBehave, session, dtCall, cancelExpiredHelpOrders, orderHelpRequiredIds);
			if(ret)
			{
				return;
			}
			
			// Re-reads the arrival time, because generating new orders inside the cancel call may
			// have moved it.
			arrivedAt = trainObject_.getTrainArrivedAt();
			cancelRequestMade = true;
			// Rewards of the old session were already handled above, so the train-points flag is
			// treated as cleared for the rest of this pass.
			isTrainPointsSet = false;
		}
		
		if(arrivedAt <= serverTime)
		{
			// On the user's own farm, base train points are set once per arrival. The
			// isTrainPointsSet check stops a later load from setting them again.
			if(!moBehave && !trainObject_.isTrainPointsSet())
			{
				trainObject_.setTrainOrderRewardTrainPoints(getTrainBasePoints());
				SCDeltaManager.sharedDeltaManager(true).addObject(trainObject_, sc_kObjectType.sc_kObjectTypeTrainModel);
			}
			
			if(trainUiObject_ == null)
			{
				trainUiObject_=UnityEngine.Object.FindObjectOfType<SCUITrain>();
			}
			
			// After a cancel the UI is set up without placing the train at the station, because
			// SignalTrainArrivalCallback then drives the arrival.
			trainUiObject_.SCUITrainInit(!cancelRequestMade, false);
			
			if(cancelRequestMade)
			{
				if(!moBehave)
				{
					trainUiObject_.SignalTrainArrivalCallback(0);
				}
			}
			else
			{
				trainUiObject_.setPositionOfTrain(true);
				trainUiObject_.updateTrainCars(trainObject_);
				
				trainUiObject_.applyTrainOnStationLoadSettings();
			}
		}
		else
		{
			// The train has not arrived yet. Points still set from the previous session are paid
			// out before the move event is scheduled.
			if(isTrainPointsSet)
			{
				awardRewardsOfShipment(false,true, true);
			}
			
			if(trainUiObject_ == null)
			{
				trainUiObject_=UnityEngine.Object.FindObjectOfType<SCUITrain>();
			}
			
			trainUiObject_.setPositionOfTrain(false, false);
			trainUiObject_.scheduleMoveEvent(true);
		}
		
		//check next order and train orders popup opened:
		if(isNextOrderPopUpOpened_)
		{
			SCTrainNextOrdersPopUp popUp = getNextTrainOrdersPopUp();
			if(popUp != null)
			{
				popUp.initView();
			}
		} else if(isOrdersPopUpOpened_)
		{
			SCTrainOrdersPopUp popUp = getTrainOrdersPopUpIfAvailable();
			if(popUp != null)
			{
				popUp.populateOrdersView();
			}
		}
	}
	
	/** Loads the station image after completing repair animation or on standby
	 * to maintain whether train repair has done or not
	 *
	 */
	public void loadStation()
	{
		SCTrainStation station = SCTrainStation.getInstance();
		
		if(VGGameConfig.sharedInstance().isGreenAcresReskin() && trainObject_ != null) 
		{
			station.updateStationState((int)trainObject_.getTrainRepairStatus());
		}
	}

	/** Signals the arrival of the shipment orders and awards user for the order fulfilled in the shipment
	 * of orders (collection of all orders fulfilled in the cycle)
	 * @param playAnim to play award animation
	 * @param expire orders and cancel pending requests on serverside
	 * @param updateQuest quests to update if any
	 */
	public void awardRewardsOfShipment(bool playAnim, bool expire, bool updateQuest)
	{
		if(trainObject_ == null)
		{
			return;
		}
		
		long serverTime = VGGameLoader.sharedInstance().getServerTime();
		long arrivedAt = trainObject_.getTrainArrivedAt();
		// Remaining station time is computed with int casts of the timestamps.
		int heldTimeRemaining = (int)arrivedAt + (int)getTrainOnStationInterval() - (int)serverTime;
		
		int ordersCompleted = getCurrentlyFilledOrderCount();
		int totalOrders = 9;
		int cancelCallCount = totalOrders - ordersCompleted;
		
		// Rewards are paid only when all nine orders are filled. Otherwise the call changes
		// nothing.
		if( ordersCompleted >= totalOrders )
		{
			if(expire)
			{
				updateOrdersSetExpired(true);
			}
			
			int basePoints = getTrainBasePoints();
			
			int timeBonusPoints = getTrainTimeBonusPoints();
			int totalPoints = basePoints + timeBonusPoints;
			
			int orderVouchers = trainObject_.getTrainOrderRewardVouchers();
			//get a one ticket
			string ticketMetaId = getRandomTrainTicket();
			
			
			SCCustomProbabilyManager ticketProbMgr = new SCCustomProbabilyManager();
			// The ticket's usage count is raised before the tickets are credited, so later ticket
			// draws take this award into account.
			ticketProbMgr.updateItemsProbablityUsedCount(kProbablityFeature.kProbablityFeatureTrainTickets,ticketMetaId, orderVouchers);
			
			SCMainController.sharedMainController(true).updateAndLogCurrency(orderVouchers, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemTickets, "TRAINORDERS_ALLORDERS_SHIPMENT",ticketMetaId);
			SCMainController.sharedMainController(true).updateAndLogCurrency(totalPoints, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemTrainPoints, "TRAINORDERS_ALLORDERS_SHIPMENT",string.Empty);
			
			// Train points are sent to the server right after being credited locally.
			postTrainPointsToServer();
			
			if(playAnim)
			{
				SCTrainOrdersPopUp popUp = getTrainOrdersPopUpIfAvailable();
				
				Vector2 trainXpPos = Vector2.zero;
				Vector2 trainVouchPos = Vector2.zero;
				Vector2 trainPointsPos = Vector2.zero;
				if(popUp != null)
				{
					trainXpPos	= popUp.getTrainXpPos().getCCPoint();
					trainVouchPos = popUp.getTrainVoucherPos().getCCPoint();
					trainPointsPos = popUp.getTrainPointPos().getCCPoint();
				}
				
				SCLevelController.sharedSCLevelController(true).updateExperienceLevel(trainObject_.getTrainOrderRewardXps(), (Vector3)trainXpPos);
				
				if(ticketMetaId != string.Empty)
				{
										
					string ticketPath = SCUtil.getThumnailImagePath(ticketMetaId);

					SCBezierEffectControlLayer bezLayer = (SCBezierEffectControlLayer)new GameObject().AddComponent(typeof(SCBezierEffectControlLayer));
				    bezLayer.createBezierStars(trainVouchPos, orderVouchers, kBezierEffectType.kBezierEffectTypeTrainTicket, ticketPath, 1.5f);
				}
				
				SCBezierEffectControlLayer bezLayer2 = (SCBezierEffectControlLayer)new GameObject().AddComponent(typeof(SCBezierEffectControlLayer));
					bezLayer2.createBezierStars(trainPointsPos, totalPoints, kBezierEffectType.kBezierEffectTypeTrainPoint, "train_icon.png");
			} 
			else
			{
				SCLevelController.sharedSCLevelController(true).updateUserExperience(trainObject_.getTrainOrderRewardXps());
				SCControlLayer.sharedControlLayer(true).updatePlayerHud(0.0f);
			}
			
			SCQuestManager questManager = SCGameState.sharedGameState(true).getQuestManager();
			questManager.performQuestAction(sc_kQuestAction.sc_kQuestActionTrainPointsCollect, Constants.KEY_COLLECT_ACTION, totalPoints);
			questManager.performQuestAction(sc_kQuestAction.sc_kQuestActionConsecutiveTrainOrders, Constants.KEY_COLLECT_ACTION, 1);
			
			
		}
	}

	/** On time out , reward user and generate new orders
	 */
	public void awardRewardsAndGenerateOrdersOnTrainDeparture()
	{
		if(trainObject_ == null)
		{
			return;	
		}
		
		//to prevent re-opening of popups , manually stop posting and resume
		SCGameState.sharedGameState(true).stopPosting();
		
		// Rewards are paid before new orders are generated. generateNewTrainOrders resets the
		// session rewards on the train model.
		awardRewardsOfShipment(true,false, true);
		generateNewTrainOrders(0,false, true, false);

		SCGameState.sharedGameState(true).resumePosting();
		
	}
	
	

	/** Ships the train orders
	 * @param forceShip to messure up the train departure time and move train away
	 * @return flag to tell the success state for shipment trigger
	 */
	public bool shipTrainOrders(bool forceShip)
	{
		int currentPendingReq = getCurrentlyFilledOrderCount();
		
		if(forceShip)
		{
			// A forced ship departs at once with whatever is filled. The departure does not wait
			// for the cancel result.
			trainMoveType_ = sc_kTrainMoveType.sc_kAwayFromStation;
			
			int session = trainObject_ == null ? 0 : trainObject_.getTrainSessionNum();
			ELArray orderHelpRequiredIds = getHelpRequiredOrdersR();
			
			if(trainUiObject_)
			{
				trainUiObject_.departTrain();
			}
			
			
			sendCancelAllhelpRequestToServer(true,
			                                 session,
			                                 false, false, orderHelpRequiredIds);
			
			 
			return true;
		}
		// A normal ship needs all nine orders filled. With fewer orders it returns false and
		// nothing moves.
		if(currentPendingReq >= 9 )
		{
			//play train ship sound
			//close popup
			//call train depart immediately
			SoundManager.sharedSoundManager(true).playButtonTapMusic();
			SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
			
			trainUiObject_.departTrain();
			return true;
		} 
		
		return false;
	}

	/** Sends a cancel all help request call for the help orders in queue .
	 * @param moveTrain tell whether train over station move has been triggered
	 * @param session current train session
	 * @param setExpire if help requested orders are to be set expired or not
	 * @param genOrders whether new orders are to be generated
	 * @param helpOrders array which conatins ids of all help required orders
	 * @return boolean flag which returns whether request for server call is sent or not
	 */
	public bool sendCancelAllhelpRequestToServer(bool moveTrain, int session ,bool setExpire, bool genOrders, ELArray helpOrders)
	{
		if(genOrders)
		{
			long serverTime =  VGGameLoader.sharedInstance().getServerTime();
			long arrivedAt = trainObject_.getTrainArrivedAt();
			bool isTrainPointsSet = trainObject_.isTrainPointsSet();
			
			long diff = serverTime - arrivedAt;
			long offset = 0;
			
			if(diff > getTrainOnStationInterval())
			{
				// When the train has outstayed the station window, the time already spent past the
				// window is taken off the next wait. Example: arrival interval 14400, window
				// 72000, 75600 seconds since arrival gives an offset of 14400 - 3600 = 10800.
				offset = getTrainArrivalInterval() - (diff - getTrainOnStationInterval());
				// A negative offset, or train points never set, resets the offset to 0.
				// generateNewTrainOrders then uses the move-in time as the wait.
				if(offset < 0 || !isTrainPointsSet)
				{
					offset = 0;
					
				}
			}
			
			
			//to prevent re-opening of popups , manually stop posting and resume
			SCGameState.sharedGameState(true).stopPosting();			
			
			generateNewTrainOrders(offset,false,false,false);
			
			//resume the stop from this function only
			SCGameState.sharedGameState(true).resumePosting();
		}
		
		// A null list means no help requests are pending. No server call is made, and false tells
		// the caller to carry on loading by itself.
		if(helpOrders == null)
		{
			trainMoveType_ = sc_kTrainMoveType.sc_kNoMoveAwayFromStation;			
			
			return false;
		}
		
		// Pending help orders are marked expired before the cancel call is sent, so the local
		// state already shows the end of the session.
		if(setExpire)
		{
			updateOrdersSetExpired(true);
		}
		
		if(helpManager_ == null)
		{
			helpManager_ = new SCTrainOrdersHelpManager();
		}
		
		// The help manager is created on demand, because this can run before any orders were
		// loaded.
		helpManager_.cancelAllHelpsOnOrders(helpOrders, session);
		
		return true;
	}

	/**
	 * @brief Check to perform train repair speed-up/normal task
	 *
	 * @param isSpeedUpTask user trying to perform speed-up or normal tasl
	 * @param refObj reference object required to check for gems usage
	 * @returns the flag telling the result of operation (request was sent or not)
     */
	public bool performTrainRepairTask(bool isSpeedUpTask, SCLayer refObj)
	{
		if(trainObject_ != null)
		{
			if(isSpeedUpTask)
			{
				double remainingTime = getTrainRepairRemainingTime();
				if(remainingTime <= 0)
				{
					// With no repair time left, success is reported and nothing is charged.
					return true;
				}
				int repairTime = (int)getTrainRepairTimeBasedSpeedUpCost();
				SCResourceChecker resourceChecker = new SCResourceChecker(refObj);
				bool success = resourceChecker.canPurchaseItemWithPrice(repairTime, kGPremiumItemType.kItemGem, true, false);
				if(success)
				{
					refObj.resourceNeededCallback(true, repairTime);
					return true;
				}
			}
			else
			{
				long repairCost = getTrainRepairCost();
				kGPremiumItemType repairType = getTrainRepairCurrencyType();
				
				if(repairType == kGPremiumItemType.kItemGem)
				{
					SCResourceChecker resourceChecker = new SCResourceChecker(refObj);
					bool success = resourceChecker.canPurchaseItemWithPrice((int)repairCost, getTrainRepairCurrencyType(), true, false);
					if(success)
					{
						refObj.resourceNeededCallback(true, (int)repairCost);
						return true;
					}
				} else {
					
					// For a coin repair the current popup is closed before the resource check,
					// which may open its own popup.
					SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
					SCResourceChecker resourceChecker = new SCResourceChecker(refObj);
					bool success = resourceChecker.canPurchaseItemWithPrice((int)repairCost, getTrainRepairCurrencyType(), true, true);
					if(success)
					{
						refObj.resourceNeededCallback(true, (int)repairCost);
						return true;
					}
				}
			}
		}
		return false;
	}

	/**
	 * @brief Check to see train repair ojbect is available or not
     *
	 * @returns flag telling the status
     */
	public bool isTrainObjectExist()
	{
		if(trainObject_ != null)
		{
			return true;
		}
		return false;
	}

	/**
	 * @brief Check to perform train repair speed-up/normal task
     * This funtion is used from custom UI classes where context is there for resource checker
     *
	 * @param isSpeedUpTask user trying to perform speed-up or normal tasl
	 * @returns flag telling the result of operation (request was sent or not)
     */
	public bool performTrainRepairTask(bool isSpeedUpTask)
	{
		if(trainObject_ != null)
		{
			if(isSpeedUpTask)
			{
				double remainingTime = getTrainRepairRemainingTime();
				if(remainingTime <= 0)
				{
					return true;
				}
				int repairTime = (int)getTrainRepairTimeBasedSpeedUpCost();
				SCResourceChecker resourceChecker = new SCResourceChecker(trainUiObject_);
				bool success = resourceChecker.canPurchaseItemWithPrice(repairTime, kGPremiumItemType.kItemGem, true, false);
				if(success)
				{
					resourceNeededCallbackForTrainRepair(true, repairTime, true);
					return true;
				}
			}
			else
			{
				long repairCost = getTrainRepairCost();
				kGPremiumItemType repairType = getTrainRepairCurrencyType();
				
				if(repairType == kGPremiumItemType.kItemGem)
				{
					SCResourceChecker resourceChecker = new SCResourceChecker(trainUiObject_);
					bool success = resourceChecker.canPurchaseItemWithPrice((int)repairCost, getTrainRepairCurrencyType(), true,false);
					if(success)
					{
						resourceNeededCallbackForTrainRepair(true, (int)repairCost, true);
						return true;
					}
				} else
				{
					
					SCResourceChecker resourceChecker = new SCResourceChecker(trainUiObject_);
					bool success = resourceChecker.canPurchaseItemWithPrice((int)repairCost, getTrainRepairCurrencyType(), true,true);
					if(success)
					{
						// Only the coin path passes false, which makes the callback charge the
						// full repair cost instead of a time-based speed-up.
						resourceNeededCallbackForTrainRepair(true, (int)repairCost, false);
						return true;
					}
					
				}
			}
		}
		return false;
	}

	/**
	 * @brief check to perform task to arrival short cut
	 *
	 * @returns true if resource singal posted or train already arrived else false
     */
	public bool performTrainArrivalShortCutTask()
	{
		if(trainObject_ != null)
		{
			long serverTime = VGGameLoader.sharedInstance().getServerTime();
			long arrivedAt = trainObject_.getTrainArrivedAt();
			
			int shortCutCost = getTrainShortcutCost();
			
			long interval = 0;
			int gemReduction = 0;
			double diff = 0;
			
			// If the train has already arrived, the shortcut reports success and charges nothing.
			if(arrivedAt <= serverTime)
			{
				return true;
			}
			
			interval = getTrainArrivalInterval();
			diff = arrivedAt - serverTime;
			
			gemReduction = (int)Math.Ceiling((diff/interval)*shortCutCost);
			
			SCResourceChecker resourceChecker = new SCResourceChecker(trainUiObject_);
			bool success = resourceChecker.canPurchaseItemWithPrice(gemReduction, kGPremiumItemType.kItemGem, true, false);
			if(success)
			{
				resourceNeededCallback(true, gemReduction);
				return true;
			}
		}
		return false;
	}

	/** Gets the no of orders which are currently filled and present in current train session
	 * the returned count includes filled, mutual filled, helped and help filled orders
	 * @returns count of currently filled orders
	 */
	public int getCurrentlyFilledOrderCount()
	{
		if(trainOrdersMap_ == null)
		{
			return 0;
		}
		
		ELArray keysArr = trainOrdersMap_.getAllKeysN();
		if(keysArr == null)
		{
			return 0;
		}
		
		int lenght = keysArr.count();
		
		int count = 0;
		for(int i = 0; i < lenght; i++)
		{
			string key = keysArr.getStringValueAtIndex(i);
			ELArray valueArr = (ELArray)trainOrdersMap_.getValueForKey(key);
			if(valueArr == null || valueArr.count() < 1)
			{
				continue;
			}
			
			int len = valueArr.count();
			for(int j = 0; j < len; j++)
			{
				SCTrainOrderModel order = (SCTrainOrderModel)valueArr.getValueAtIndex(j);
				// Filled, mutual-filled, helped and help-filled all count toward the nine orders a
				// shipment needs.
				if(order.getOrderState() == sc_kTrainOrderState.sc_kTrainOrderStateFilled ||
				   order.getOrderState() == sc_kTrainOrderState.sc_kTrainOrderStateMutualFilled ||
				   order.getOrderState() == sc_kTrainOrderState.sc_kTrainOrderStateHelped ||
				   order.getOrderState() == sc_kTrainOrderState.sc_kTrainOrderStateHelpFilled)
				{
					count++;
				}
			}
		}
		
		return count;
	}

	/** makes a array of order ids for help required orders
	 * @returns array of the help required orders ids, null if there are none
	 */
	public ELArray getHelpRequiredOrdersR()
	{
		if(trainOrdersMap_ == null)
		{
			return null;
		}
		
		ELArray keysArr = trainOrdersMap_.getAllKeysN();
		if(keysArr == null)
		{
			return null;
		}
		
		int lenght = keysArr.count();
		
		ELArray orderArr = new ELArray();
		
		for(int i = 0; i < lenght; i++)
		{
			string key = keysArr.getStringValueAtIndex(i);
			ELArray valueArr = (ELArray)trainOrdersMap_.getValueForKey(key);
			if(valueArr == null || valueArr.count() < 1)
			{
				continue;
			}
			
			for (int j = valueArr.count(), k = 0; k < j; k++) {
				SCTrainOrderModel order = (SCTrainOrderModel)(valueArr.getValueAtIndex(k));
				
				if( order.getOrderState() == sc_kTrainOrderState.sc_kTrainOrderStateHelpRequested )
				{
					orderArr.addValue(new ELString(order.getOrderId()));
				}
			}
		}
		
		// Returns null instead of an empty array. Callers treat null as "no help requests to
		// cancel".
		if(orderArr.count() < 1)
		{
			return null;
		}
		
		return orderArr;
	}

	/** updates all the help request pending orders to expired
	 * note: this function updates only the state of orders, it donot initiates any callback calls
	 * @param updateDelta bool flag telling whether the update has to be added to delta manager or not
	 */
	public void updateOrdersSetExpired(bool updateDelta)
	{
		if(trainOrdersMap_ == null)
		{
			return;
		}
		
		ELArray keysArr = trainOrdersMap_.getAllKeysN();
		if(keysArr == null)
		{
			return;
		}
		
		int lenght = keysArr.count();
		
		for(int i = 0; i < lenght; i++)
		{
			string key = keysArr.getStringValueAtIndex(i);
			ELArray valueArr = (ELArray)trainOrdersMap_.getValueForKey(key);
			if(valueArr == null || valueArr.count() < 1)
			{
				continue;
			}
			
			for (int j = valueArr.count(), k = 0; k < j; k++) {
				SCTrainOrderModel order = (SCTrainOrderModel)(valueArr.getValueAtIndex(k));
				
				// Only help-requested orders expire. Filled orders keep their state.
				if( order.getOrderState() == sc_kTrainOrderState.sc_kTrainOrderStateHelpRequested)
				{
					order.setOrderState(sc_kTrainOrderState.sc_kTrainOrderStateExpired);
					
					if(updateDelta)
					{
						SCDeltaManager.sharedDeltaManager(true).addObject(order,sc_kObjectType.sc_kObjectTypeTrainOrders);
					}
				}
			}
		}
	}

	/** Tells whether to display train orders icon or not , train might be 
	 * on move or neigbour might not have any pending orders to fill
	 * @returns a flag, which tells whether to display icon or not
	 */
	public bool isDisplayRequiredOnNeighbour(bool ignoreOrderNull)
	{
		bool ismoBehava = (SCGameState.sharedGameState(true).getGameMode() != sc_kGameMode.sc_kGameModeNormal);
		
		// On the user's own farm, a missing order map hides the icon unless the caller asks to
		// ignore that.
		if(!ismoBehava && getOrdersMap() == null && !ignoreOrderNull)
		{
			return false;
		}
		
		if(trainObject_ == null)
		{
			return false;
		}
		
		long serverTime = VGGameLoader.sharedInstance().getServerTime();
		long arrivedAt = trainObject_.getTrainArrivedAt();
		
		long diff = serverTime - arrivedAt;
		
		//move happens for neigbour farms as well
		if(ismoBehava && diff > getTrainOnStationInterval())
		{
			return false;
		}
		
		int currentOrderCount = SCGameState.sharedGameState(true).getTrainOrdersManager().getCurrentlyRequestedOrderCount();
		
		//if no orders are requested on the neigbour's farm.. no display
		if( ismoBehava && currentOrderCount <= 0)
		{
			return false;
		}
		
		if(arrivedAt <= serverTime)
		{
			return true;
		}
		
		// On the user's own farm the icon stays visible while the train is on its way, so the
		// next-orders popup can be opened.
		if(!ismoBehava)
		{
			return true;
		}
		
		return false;
	}

	/** Gets the no of orders which are currently requested by user that is
	 * state is help requested
	 * @return integer denoting the no of orders which help was asked for
	 */
	public int GetCurrentlyRequestedOrderCount()
	{
		if(trainOrdersMap_ == null)
		{
			return 0;
		}
		
		ELArray keysArr = trainOrdersMap_.getAllKeysN();
		if(keysArr == null)
		{
			return 0;
		}
		
		int lenght = keysArr.count();
		int count = 0;
		for(int i = 0; i < lenght; i++)
		{
			string key = keysArr.getStringValueAtIndex(i);
			ELArray valueArr = (ELArray)trainOrdersMap_.getValueForKey(key);
			if( valueArr == null || valueArr.count() < 1 )
			{
				continue;
			}
			
			for (int j = valueArr.count(), k = 0; k < j; k++) {
				SCTrainOrderModel order = (SCTrainOrderModel)valueArr.getValueAtIndex(k);
				
				if(order.getOrderState() == sc_kTrainOrderState.sc_kTrainOrderStateHelpRequested)
				{
					count++;
				}
			}
		}
		
		return count;
	}

	/** request for help making for a order , for the given id
	 * @param orderId the id of the order, for which ehlp needs to be asked from system
	 * @returns flag which tells the success of the help request making
	 */
	public bool makeHelpRequestForOrderId(string orderId)
	{
		bool moBehave = (SCGameState.sharedGameState(true).getGameMode() != sc_kGameMode.sc_kGameModeNormal);
		if(moBehave)
		{
			return false;
		}
		
		SCTrainOrderModel order = getTrainOrderForId(orderId);
		
		if(order == null)
		{
			return false;
		}
		
		SCGameState.sharedGameState(true).stopPosting();
		
		
		// The help count goes up before the request is sent, so a callback finds the slot already
		// used.
		int helpUsedOrders = trainObject_.getHelpUsedOrderCount();
		helpUsedOrders +=1;
		trainObject_.setHelpUsedOrderCount(helpUsedOrders);
		
		order.setOrderState(sc_kTrainOrderState.sc_kTrainOrderStateHelpRequested);
		
		SCDeltaManager.sharedDeltaManager(true).addObject(order,sc_kObjectType.sc_kObjectTypeTrainOrders);
		SCDeltaManager.sharedDeltaManager(true).addObject(trainObject_, sc_kObjectType.sc_kObjectTypeTrainModel);
		
		
		if(helpManager_ == null)
		{
			helpManager_ = new SCTrainOrdersHelpManager();
		}
		
		helpManager_.askForHelpForOrderModel(order);
		
		SCGameState.sharedGameState(true).resumePosting();
		
		return true;
	}

	/** Filling the order , for the order of prime interest
	 * order of order id , order after filling
	 * @param orderId the id of the order to be filled
	 * @param popup the reference of the popup so as to get the central storage icon position
	 * @returns flag which tells the success of the order filling rqst making
	 */
	public bool checkAndFillOrderForOrderId(string orderId, SCTrainOrdersPopUp popup)
	{
		SCTrainOrderModel order = getTrainOrderForId(orderId);
		if(order == null)
		{
			return false;
		}
		
		ELMap identifierToQuantityMap = new ELMap();
		ELInt tOrderItemQty = new ELInt(order.getItemCount());
		identifierToQuantityMap.setKeyValue(order.getMetaId(), tOrderItemQty);
		
		
		SCMainController.sharedMainController(true).showResourceNeedOnCollide = true;
		
		SCResourceChecker resourceChecker = new SCResourceChecker(popup);
		
		// The order is filled directly only when the stock covers it. Otherwise the checker
		// handles the shortfall and false is returned.
		bool res = resourceChecker.checkResourcesAvailablity(identifierToQuantityMap, "default_msg", false);
		if(res)
		{
			resourceNeededCallbackForOrderId(orderId, true,0);
		}else{
			return false;
		}
		
		return true;
	}

	/** This function populates the train order's array into the ELMap
	 * @param commonMap the reference of the map to be populated
	 */
	public void populateOrderLogs(ELMap commonMap)
	{
		if(commonMap == null || trainOrdersMap_ == null)
		{
			return;
		}
		
		ELArray keysArr = trainOrdersMap_.getAllKeysN();
		if(keysArr == null)
		{
			return;
		}
		
		int lenght = keysArr.count();
		ELArray arrOrderLogs = new ELArray();
		
		for(int i = 0; i < lenght; i++)
		{
			string key = keysArr.getStringValueAtIndex(i);
			ELArray valueArr = (ELArray)trainOrdersMap_.getValueForKey(key);
			if(valueArr == null || valueArr.count() < 1)
			{
				continue;
			}
			
			// Only the first order of each product is logged. The three orders of a product share
			// the same item and rewards.
			SCTrainOrderModel order = (SCTrainOrderModel)(valueArr.getValueAtIndex(0));
			if(order != null)
			{
				ELMap retMap = order.getLogMapR();
				
				arrOrderLogs.addValue(retMap);
			}
		}
		commonMap.setKeyValue("train_orders", arrOrderLogs);
	}

	/**
	 * Central function for handling of the touch events on the train station and the train
	 * @returns if the event was consumed and it's true
	 * @param modelPoint the touch model point
	 * @param pixelPoint the touch pixel point
	 */
	public bool handleSpecialObjsSingleTouchEvent(GridPoint modelPoint, Vector2 pixelPoint)
	{
		SCTrainStation station = SCMainController.sharedMainController(true).getTrainStation();
		if(station != null && station.handleSingleTouchEvent(modelPoint,pixelPoint))
		{
			return true;
		}
		
		if(trainUiObject_ && trainUiObject_.handleSingleTouchEvent(modelPoint,pixelPoint))
		{
			return true;
		}
		
		return false;
	}

	/** loads the train images from json manager
	 */
	public void loadTrainImagesFromPlist()
	{
	}

	/** Gets the train repair time through constants
	 * @returns the train repair time
	 */
	public double getTrainRepairTime()
	{
		ELMap trainOrderConstantsMap = SCUtil.getGameConstants().getTrainOrderConstants();
		
		if(trainOrderConstantsMap == null)
		{
			return 0;
		}
		
		long time = trainOrderConstantsMap.getLongValueForKey("train_repair_time", 0);
		
		return time;
	}

	/** Updates train station according to repair state
	 */
	public void updateTrainStationState()
	{
		SCTrainStation station = SCMainController.sharedMainController(true).getTrainStation();
		if(VGGameConfig.sharedInstance().isGreenAcresReskin()) 
		{
			station.updateStationState((int)trainObject_.getTrainRepairStatus());
		}
	}

	/** returns the map with repair time stats to render 
	 */
	public ELMap getRepairTimerMap()
	{
		if(trainRepairStatsMap_ != null)
		{
			trainRepairStatsMap_ = null;
		}
		
		trainRepairStatsMap_ = new ELMap();
		ELMap objectMap = new ELMap();
		// Start time and repair time are cast to int for the timer map.
		int startTime =  (int) trainObject_.getTrainRepairStartTime();
		int timeRequired = (int) getTrainRepairTime();
		
		ELInt value = null;
		
		ELString myStr4Img1 = new ELString("station_repaired.png");
		objectMap.setKeyValue("imageName", myStr4Img1);
		value = new ELInt(startTime);
		
		objectMap.setKeyValue("Start_Time", value);
		value = new ELInt(timeRequired);
		
		objectMap.setKeyValue("Total_Time_required", value);

		ELString str = new ELString(ELLocaleManager.EL_LOCAL_VALUE_CHAR("FINISH_NOW_LABEL"));
		objectMap.setKeyValue("Status_Text", str);
		
		ELString windowTitle = new ELString(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TRAIN_STATION_TEXT));
		objectMap.setKeyValue("Window_Title", windowTitle);
				
		ELLong speedUpCost = new ELLong(getTrainRepairSpeedUpCost());
		objectMap.setKeyValue("SpeedUp_Cost", speedUpCost);
		value = new ELInt(1);
		objectMap.setKeyValue("SpeedUp_Currency_Type", value);
		
		trainRepairStatsMap_.setKeyValue("Timer", objectMap);
		return trainRepairStatsMap_;
	}

	public void scheduleTrainRepairing()
	{
		trainUiObject_.scheduleMoveEvent(false);
	}

	/** Returns the flag to tell which currency exchange is valid for the train repair
	 * @returns the currency type
	 */
	public kGPremiumItemType getTrainRepairCurrencyType()
	{
		ELMap trainOrderConstantsMap = SCUtil.getGameConstants().getTrainOrderConstants();
		
		if(trainOrderConstantsMap == null)
		{
			return kGPremiumItemType.kItemNone;
		}
		
		// The currency type is read as a number from the constants. A missing key gives 0, cast to
		// the enum.
		kGPremiumItemType type = (kGPremiumItemType)trainOrderConstantsMap.getLongValueForKey("repair_cost_currency_type", 0);
		
		return type;
	}

	/** Gets the train repair cost without any considerations of remaining time, because
	 * it is a one time task , once initiated can not be backed out until completes
	 */
	public int getTrainRepairCost()
	{
		ELMap trainOrderConstantsMap = SCUtil.getGameConstants().getTrainOrderConstants();
		
		if(trainOrderConstantsMap == null)
		{
			return 0;
		}
		
		kGPremiumItemType type = getTrainRepairCurrencyType();
		
		// The price key depends on the currency. Any type other than gem or coin costs 0.
		if(type == kGPremiumItemType.kItemGem)
		{
			long gemPrice = trainOrderConstantsMap.getLongValueForKey("repair_cost_gems", 0);
			return (int)gemPrice;
		}
		
		if(type == kGPremiumItemType.kItemCoin)
		{
			long coinPrice = trainOrderConstantsMap.getLongValueForKey("repair_cost_coins", 0);
			return (int)coinPrice;
		}
		
		return 0;
	}

	/** Gets the speedup cost without any considerations to the time
	 * it is available from json
	 */
	public long getTrainRepairSpeedUpCost()
	{
		ELMap trainOrderConstantsMap = SCUtil.getGameConstants().getTrainOrderConstants();
		
		if(trainOrderConstantsMap == null)
		{
			return 0;
		}
		
		
		long shortCutCost = trainOrderConstantsMap.getLongValueForKey("repair_short_cut_cost", 0);
		
		return shortCutCost;
	}

	/** Gets the repair speed-up cost with actual consideration of the remaining time to
	 * complete the repairing
	 * @return the speed up cost of repair
	 */
	public long getTrainRepairTimeBasedSpeedUpCost()
	{
		long shortCutCost = getTrainRepairSpeedUpCost();
		long downTime = (long)getTrainRepairTime();
		
		double remainingTime = getTrainRepairRemainingTime();
		
		int gemsConsumed =0;
		if(remainingTime <= 0)
		{
			//allow -> repair is done -> no motive to perform this task
			return 0;
		}
		// Repair speed-up cost is the share of repair time still left times the full cost, rounded
		// up. Example: 1800 of 7200 seconds left at a cost of 8 gives 2 gems.
		gemsConsumed = (int) Math.Ceiling( (remainingTime*1.0f / downTime)*shortCutCost);
		
		return gemsConsumed;
	}

	/** Gets the train repairing status
	 * @returns the train repair status flag
	 */
	public kGTrainRepairModeType getTrainRepairStatus()
	{
		return trainObject_.getTrainRepairStatus();
	}

	/** @name getTrainRepairRemainingTime()
	 * @ret remaining repair time from the current server time
	 */
	public long getTrainRepairRemainingTime()
	{
		long serverTime = VGGameLoader.sharedInstance().getServerTime();
		long startTime = trainObject_.getTrainRepairStartTime();
		long downTime = (long)getTrainRepairTime();
		
		long diff = serverTime - startTime;
		
		// Returns the seconds of repair left, or 0 once the repair time has passed since the
		// start.
		if(diff < downTime)
		{
			return downTime - diff;
		}
		
		return 0;
	}

	/** Tells the time bonus given for the remaining train stay at station
	 * returns 0 at the time of move and later!
	 * @returns the bonus points
	 */
	public int getTrainTimeBonusPoints()
	{
		if(trainObject_ == null)
		{
			return 0;
		}
		
		long serverTime = VGGameLoader.sharedInstance().getServerTime();
		long arrivedAt = trainObject_.getTrainArrivedAt();
		long heldTimeRemaining = arrivedAt + getTrainOnStationInterval() - serverTime;
		
		// One bonus point for every full bonus period of station time left. Example: 7200 seconds
		// left with a factor of 3600 gives 2 points. Once the stay is over the value is negative
		// and is clamped to 0.
		int bonusPoints = (int)(heldTimeRemaining/getTrainBonusTimeFactor());
		
		return bonusPoints < 0 ? 0 : bonusPoints;
	}

	/** Gets the train unlock level
	 * @returns the unlocklevel of train
	 */
	public int getTrainUnlockLevel()
	{
		SCVGGameConstants gameConstants = SCUtil.getGameConstants();
		
		ELMap trainOrderConstantsMap = gameConstants.getTrainOrderConstants();
		
		if(trainOrderConstantsMap == null)
		{
			// Missing constants fall back to level 500.
			return 500;
		}
		
		int unlockLevel = trainOrderConstantsMap.getIntValueForKey("train_unlockLevel", 500);
		if( VGGameConfig.sharedInstance().isGreenAcresReskin() ) 
		{
			int unlockLevelGreen = trainOrderConstantsMap.getIntValueForKey("train_greenAcre_unlockLevel", 500);
			int level = SCGameState.sharedGameState(true).getUser().getLevel();
			
			bool isMoBehave = (SCGameState.sharedGameState(true).getGameMode() != sc_kGameMode.sc_kGameModeNormal);
			if(isMoBehave)
			{
				level = SCGameState.sharedGameState(true).getNeighborUser().getLevel();
			}
			
			// With the reskin, an existing train unlocks at the base level. Without a train, or
			// outside the range between the base and reskin levels, the reskin level applies.
			// Outside normal mode the neighbour's level is used.
			if(level >= unlockLevel && level < unlockLevelGreen && trainObject_ != null)
			{
				return unlockLevel;
			}
			else if(level >= unlockLevel && level < unlockLevelGreen && trainObject_ == null)
			{
				return unlockLevelGreen;
			}
			else
			{
				return unlockLevelGreen;
			}
		}
		return unlockLevel;
	}

	/** Gets the train base points
	 * @returns the base points for curr level
	 */
	public int getTrainBasePoints()
	{
		ELMap trainOrderConstantsMap = SCUtil.getGameConstants().getTrainOrderConstants();
		
		if(trainOrderConstantsMap == null)
		{
			return 0;
		}
		
		int basePoints = trainOrderConstantsMap.getIntValueForKey("train_base_points", 0);
		
		return basePoints;
	}

	/** Gets the train short cut cost
	 * @returns the train short cut cost
	 */
	public int getTrainShortcutCost()
	{
		ELMap trainOrderConstantsMap = SCUtil.getGameConstants().getTrainOrderConstants();
		
		if(trainOrderConstantsMap == null)
		{
			return 1;
		}
		
		int cost = trainOrderConstantsMap.getIntValueForKey("train_shortcut_cost", 1);
		
		return cost;
	}

	/** Gets the x minimum scale required for train xp award
	 * @returns the x xp factor min
	 */
	public float getXpScaleFactorMin()
	{
		ELMap trainOrderConstantsMap = SCUtil.getGameConstants().getTrainOrderConstants();
		
		if(trainOrderConstantsMap == null)
		{
			return 0;
		}
		
		float factor = trainOrderConstantsMap.getFloatValueForKey("xp_scale_factor_min", 0);
		
		return factor;
	}

	/** Gets the x maximum scale required for train xp award
	 * @returns the x xp factor max
	 */
	public float getXpScaleFactorMax()
	{
		ELMap trainOrderConstantsMap = SCUtil.getGameConstants().getTrainOrderConstants();
		
		if(trainOrderConstantsMap == null)
		{
			return 0;
		}
		
		float val  =  trainOrderConstantsMap.getFloatValueForKey("xp_scale_factor_max", 0);
		
		return val;
	}

	/** Gets the max help limit for orders per cycle
	 * @returns the max help orders limit for orders
	 */
	public int getMaxHelpOrdersLimit()
	{
		ELMap trainOrderConstantsMap = SCUtil.getGameConstants().getTrainOrderConstants();
		
		if(trainOrderConstantsMap == null)
		{
			return 0;
		}
		
		int val = trainOrderConstantsMap.getIntValueForKey("max_help_orders_limit", 0);
		
		return val;
	}

	/** Gets the minimum rate for order generation
	 * @returns the value of min order rate (generation on zero time)
	 */
	public float getTrainOrderRateMin()
	{
		ELMap trainOrderConstantsMap = SCUtil.getGameConstants().getTrainOrderConstants();
		
		if(trainOrderConstantsMap == null)
		{
			return 0;
		}
		
		float val  =  trainOrderConstantsMap.getFloatValueForKey("train_order_min_rate", 0);
		
		return val;
	}

	/** Gets the maximum rate for order generation
	 * @returns the value of max order rate (generation on max time)
	 */
	public float getTrainOrderRateMax()
	{
		ELMap trainOrderConstantsMap = SCUtil.getGameConstants().getTrainOrderConstants();
		
		if(trainOrderConstantsMap == null)
		{
			return 0;
		}
		
		float val  =  trainOrderConstantsMap.getFloatValueForKey("train_order_max_rate", 0);
		
		return val;
	}

	/** Gets the time difference in which points are reduced by 1
	 * @returns the seconds between time bonus factor
	 */
	public int getTrainBonusTimeFactor()
	{
		ELMap trainOrderConstantsMap = SCUtil.getGameConstants().getTrainOrderConstants();
		
		if(trainOrderConstantsMap == null)
		{
			return 3600;
		}
		
		int factor = trainOrderConstantsMap.getIntValueForKey("train_bonus_time_factor", 3600);
		return factor;
	}

	/** Gets the number of cars in a train, only cars might be available to the player at max
	 * @returns the number of max cars in a train
	 */
	public int getNoOfFrieghtTrainCars()
	{
		ELMap trainOrderConstantsMap = SCUtil.getGameConstants().getTrainOrderConstants();
		
		if(trainOrderConstantsMap == null)
		{
			return 3;
		}
		
		int factor = trainOrderConstantsMap.getIntValueForKey("no_of_frieght_cars", 3);
		
		return factor;
	}

	/** @brief fixed point of time for order generation systems
	 * this should be constant in a build; to reach a fair distribution of order slots in a date period
	 * @returns the time when train orders started
	 */
	public long getTrainOrderStartTime()
	{
		ELMap trainOrderConstantsMap = SCUtil.getGameConstants().getTrainOrderConstants();
		
		if(trainOrderConstantsMap == null)
		{
			return 1388534400;
		}
		
		long value  =  trainOrderConstantsMap.getLongValueForKey("train_order_start_time", 1388534400);
		
		return value;
	}

	/** Gets the time after which the train arrives with new orders
	 * @returns the seconds (4 hours by default)
	 */
	public long getTrainArrivalInterval()
	{
		ELMap trainOrderConstantsMap = SCUtil.getGameConstants().getTrainOrderConstants();
		
		if(trainOrderConstantsMap == null)
		{
			return 14400;
		}
		
		long value  =  trainOrderConstantsMap.getLongValueForKey("train_arrival_interval", 14400);
		
		return value;
	}

	/** Gets the train stay time at the station
	 * @returns the seconds (20 hours by default)
	 */
	public long getTrainOnStationInterval()
	{
		ELMap trainOrderConstantsMap = SCUtil.getGameConstants().getTrainOrderConstants();
		
		if(trainOrderConstantsMap == null)
		{
			return 72000;
		}
		
		long value  =  trainOrderConstantsMap.getLongValueForKey("train_on_station_interval", 72000);
		
		return value;
	}

	/** Gets the conversion factor for train points for a order on help to the approach of getting
	 * train points
	 * @returns the conversion factor
	 */
	public float getTrainPointsFactorForHelp()
	{
		ELMap trainOrderConstantsMap = SCUtil.getGameConstants().getTrainOrderConstants();
		
		if(trainOrderConstantsMap == null)
		{
			return 0;
		}
		
		float value  =  trainOrderConstantsMap.getFloatValueForKey("train_points_factor_for_help", 0);
		
		return value;
	}

	/** Gets the display count of user leaderboard for display
	 * @returns the user display limit of leaderboard
	 */
	public int getLeaderboardDisplayUserLimit()
	{
		ELMap trainOrderConstantsMap = SCUtil.getGameConstants().getTrainOrderConstants();
		
		if(trainOrderConstantsMap == null)
		{
			return 10;
		}
		
		int val = trainOrderConstantsMap.getIntValueForKey("leadeboard_display_user_limit", 10);
		
		return val;
	}

	/** Gets the maximum quantity of an item in a train order
	 * @returns the factor
	 */
	public  int getItemMaxQuantityLimit()
	{
		ELMap trainOrderConstantsMap = SCUtil.getGameConstants().getTrainOrderConstants();
		
		if(trainOrderConstantsMap == null)
		{
			return 15;
		}
		
		int value = trainOrderConstantsMap.getIntValueForKey("item_max_quantity", 15);
		return value;
	}

	public ELMap getTrainTicketProbMap()
	{
		ELMap trainOrderConstantsMap = SCUtil.getGameConstants().getTrainOrderConstants();
		
		if(trainOrderConstantsMap == null)
		{
			return null;
		}
		
		ELMap ticketProbMap = (ELMap)trainOrderConstantsMap.getValueForKey("ticket_prob_map");
		
		return ticketProbMap;
	}

	/** Gets the ticket count on award
	 * @returns the number of tickets on award
	 */
	public int getTrainOrderRewardTicketCount()
	{
		ELMap trainOrderConstantsMap = SCUtil.getGameConstants().getTrainOrderConstants();
		
		if(trainOrderConstantsMap == null)
		{
			return 0;
		}
		
		int value = trainOrderConstantsMap.getIntValueForKey("tickets_reward_count", 15);
		
		return value;
	}

	/** Picks a ticket by probability, taking the usage count of tickets into account
	 * @return meta pid of ticket to be awarded
	 */
	public string getRandomTrainTicket()
	{
		ELMap ticketProbMap = getTrainTicketProbMap();
		
		if(ticketProbMap == null)
		{
			return string.Empty;
		}
		
		ELArray keysArr = ticketProbMap.getAllKeysN();
		if(keysArr == null)
		{
			return string.Empty;
		}
		
		int count = keysArr.count();		
		// The total weight of all tickets is passed to the usage-based adjustment.
		double sum=0;
		//setup maximum range of available probability values
		for(int i = 0; i < count; i++)
		{
			string key = keysArr.getStringValueAtIndex(i);
			if(key != string.Empty)
			{
				double val = ticketProbMap.getDoubleValueForKey(key, 0);
				sum += val;
			}
		}
		
		string trainTicketMetaIdStr = string.Empty;
		
		SCCustomProbabilyManager tProbManager = new SCCustomProbabilyManager();
		
		ELMap usageBasedProbMap = tProbManager.getUpdatedProbMapAccordingToUsedCountR(ticketProbMap, kProbablityFeature.kProbablityFeatureTrainTickets, sum,false);
		// When no usage-adjusted map is returned, the draw uses the configured weights.
		if(usageBasedProbMap == null)
		{
			trainTicketMetaIdStr = SCUtil.getByProbability(ticketProbMap);
		}
		else
		{
			trainTicketMetaIdStr = SCUtil.getByProbability(usageBasedProbMap);
		}
		
		return trainTicketMetaIdStr;
	}

	/** Gets the all the excluded items at current level from json file
	 * so that these items should not be generated for train orders
	 * @returns the map of excluded itmes whose key is meta id
	 */
	public ELMap getExcludedItemsMapR(SCTrainOrderJsonManager manager, int level)
	{
		ELArray itemsArr = manager.getExcludedItemsForLevel(level);
		if(itemsArr == null)
		{
			return null;
		}
		
		ELMap retMap = new ELMap();
		int len = itemsArr.count();
		for(int i = 0; i < len; i++)
		{
			string key = itemsArr.getStringValueAtIndex(i);
			if(key != string.Empty)
			{
				retMap.setKeyValue(key, new ELString(key));
			}
		}
		
		return retMap;
	}

	public bool loadArrayFromServerThroughVgRequest(ELArray mapsArray)
	{
		return loadArrayFromServer(mapsArray);
	}

	/** Release the train handler from ptr
	 */
	public void releaseTrainHandler()
	{
	}

	public void setNextOrdersPopUpOpened(bool flag)
	{
		isNextOrderPopUpOpened_ = flag;
	}

	public void setOrdersPopUpOpened(bool flag)
	{
		isOrdersPopUpOpened_ = flag;
	}

	public bool isOrdersPopUpOpened()
	{
		return isOrdersPopUpOpened_;
	}

	/** Gets the remaining time until the train arrives
	 * @returns the arrival time for train , 14400 when no train is available, -1 if already arrived
	 */
	public long getTrainArrivalTime()
	{
		if(trainObject_ == null)
		{
			return 14400;
		}
		
		long serverTime = VGGameLoader.sharedInstance().getServerTime();
		long result = trainObject_.getTrainArrivedAt();
		
		long heldTimeRemaining = result - serverTime;
		
		// Any time already past the arrival is returned as -1. A missing train returns the default
		// 14400.
		if(heldTimeRemaining < 0)
		{
			heldTimeRemaining = -1;
		}
		
		return heldTimeRemaining;
	}

	public bool isNextOrdersPopUpOpened()
	{
		return isNextOrderPopUpOpened_;
	}



}
