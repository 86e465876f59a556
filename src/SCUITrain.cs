/*
 * Drives the train sprite between a start point, a station point and a stop point, timed against
 * the server clock. scheduleMoveEvent reads the shared train model: if the arrival time has
 * passed, it waits out the rest of the station interval and departs; otherwise it waits so the
 * approach ends at the arrival time. moveTrain tweens the object, and its completion runs
 * moveTrainCallback, which schedules the opposite move so that arrivals and departures alternate.
 * Tutorial flags turn a departure into a scripted arrival, and under the reskin check the repair
 * status can hold scheduling or start a repair countdown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SCUITrain : SCUIObject
{

    /// <summary>
    /// Sprite whose bounds decide train taps and whose SCTrainEngine component plays the engine
    /// stop animation.
    /// </summary>
    public SpriteRenderer mainNode_;

    public Animator anim;
    public string animCondition;

    /// <summary>
    /// Hidden for the approach and shown while the train moves away from the station.
    /// </summary>
    public GameObject boxesParent;
    /// <summary>
    /// Indexed directly by the numeric car id from the train model.
    /// </summary>
    public SpriteRenderer[] trainCarArray;
    public Transform engineStartPos_;
    public Transform engineStopPos_;
    public Transform engineOnStationPos_;
	
	/// <summary>
	/// Approach and departure durations in seconds, set by the SCUITrainInit overloads. The
	/// approach value also sets when an arrival starts and when the engine stop animation plays.
	/// </summary>
	private float trainTowardsStationMoveTime_;
	private float trainAwayFromStationMoveTime_;
	/// <summary>
	/// While set, a departure skips rewards and order generation, and moveTrainCallback turns the
	/// finished departure into a scripted arrival.
	/// </summary>
	private bool isTutorialMode_;
	/// <summary>
	/// Marks a scripted arrival in progress, so the arrival callback re-enables controls and plays
	/// the intro.
	/// </summary>
	private bool isTutorialTrainArriving_;
	
	/// <summary>
	/// handleSingleTouchEvent reacts to taps only while this is true.
	/// </summary>
	private bool trainStoppedOnStation_;
	
	/// <summary>
	/// Chooses which branch moveTrainCallback takes when a tween finishes.
	/// </summary>
	private bool isMovingTowardsStation_;
	
    /// <summary>
    /// Kept so that a new repair countdown stops the previous one before starting.
    /// </summary>
    private Coroutine trainRepairedCort;
	
    private static SCUITrain uiTrainInstance = null;
    private SCTrainModel _modelObj;
    /// <summary>
    /// The first instance becomes the static singleton and is placed at the start point; any later
    /// instance destroys its own GameObject.
    /// </summary>
    void Awake ()
    {
        if (uiTrainInstance == null)
        {
            uiTrainInstance = this;
            this.transform.position = engineStartPos_.position;
        }
        else if (uiTrainInstance != this)
        {
            Destroy(gameObject);
        }
    }
    
    public static SCUITrain Instance()
    {
        return uiTrainInstance;
    }


    /// <summary>
    /// Resets the timings and flags without moving the train.
    /// </summary>
    public void SCUITrainInit() 
    {
        trainTowardsStationMoveTime_ = 15.0f;
        trainAwayFromStationMoveTime_ = 13.5f;
		
		isMovingTowardsStation_ = true;
		trainStoppedOnStation_ = false;
		
		isTutorialTrainArriving_ = false;
		isTutorialMode_ = false;
	}

	/// <summary>
	/// Same reset as the overload above, but it also places the train at the station or start point
	/// and shows the main sprite.
	/// </summary>
	public void SCUITrainInit(bool onStation, bool centrePos)
    {
        trainTowardsStationMoveTime_ = 15.0f;
        trainAwayFromStationMoveTime_ = 13.5f;
		isTutorialMode_ = false;

        trainStoppedOnStation_ = onStation;
		isMovingTowardsStation_ = true;
		
		isTutorialTrainArriving_ = false;
        
        if (onStation)
        {
            this.transform.position = engineOnStationPos_.position;
        }
        else
        {
            this.transform.position = engineStartPos_.position;  
        }

        //get the engine
        SCTrainEngine engine = SCTrainEngine.getInstance();
        if(engine != null)
        {
            // Tags the engine object with the engine constant when an engine instance exists.
            engine.tag = Constants.TRAIN_ENGINE_TAG;
        }
        mainNode_.gameObject.SetActive(true);
    }

    /// <summary>
    /// Placing the train on the station clears the approach flag, so the state reads as already
    /// arrived.
    /// </summary>
    public void setPositionOfTrain(bool onStation, bool centrePos = false)
    {
        if (onStation)
        {
            this.transform.position = engineOnStationPos_.position;
			isMovingTowardsStation_ = false;
        }
        else
        {
            this.transform.position = engineStartPos_.position;  
        }
        mainNode_.gameObject.SetActive(true);
    }

    
    public void flushAll()
    {
    }
    
    /// <summary>
    /// Used when the train loads already at the station: it schedules the departure timing and puts
    /// the engine into its stopped smoke state.
    /// </summary>
    public void applyTrainOnStationLoadSettings()
    {
        scheduleMoveEvent(false);
        SCTrainEngine engine = SCTrainEngine.getInstance();
        if(engine != null)
        {
            engine.applyStopEngineSmokeSettings();
        }
    }
    
    public void scheduleMoveEvent(bool towardsStation)
    {
		SCTrainModel trainModel = SCGameState.sharedGameState().getTrainOrdersManager().getTrainObject();
		if (trainModel==null)
            return;

        // Under the reskin, the no-repair, ready-to-repair and repaired states schedule nothing.
        // The called state falls through to normal scheduling, and the repairing state starts a
        // repair countdown instead.
        if(VGGameConfig.sharedInstance().isGreenAcresReskin())
        {
            if(trainModel.getTrainRepairStatus() == kGTrainRepairModeType.kgTrainRepairModeNone ||
               trainModel.getTrainRepairStatus() == kGTrainRepairModeType.kgTrainReadyToRepair ||
               trainModel.getTrainRepairStatus() == kGTrainRepairModeType.kgTrainRepaired)
            {
                return;
            }
            else if (trainModel.getTrainRepairStatus() == kGTrainRepairModeType.kgTrainCalled)
            {

            }
            else if (trainModel.getTrainRepairStatus() == kGTrainRepairModeType.kgTrainRepairing)
            {
                long remainingTime = SCGameState.sharedGameState().getTrainOrdersManager().getTrainRepairRemainingTime();
                if(trainRepairedCort != null)
                    StopCoroutine(trainRepairedCort);
                trainRepairedCort = StartCoroutine(trainRepaired(remainingTime));
                return;
            }
        }

		// Example: with arrival at 1000, a station interval of 300 and the server at 1100,
		// departure fires after 200. With arrival at 1100 and the server at 1000, the wait is 100
		// - 15 = 85, so the 15 s approach ends on time.
		long currentServerTime = VGGameLoader.sharedInstance().getServerTime();
		long trainArrivalTime = trainModel.getTrainArrivedAt();

		if (trainArrivalTime <= currentServerTime)
		{
			float dt = trainArrivalTime + SCGameState.sharedGameState().getTrainOrdersManager().getTrainOnStationInterval() - currentServerTime;
			StartCoroutine(signalTrainDeparture(dt));
			
		}
		else
		{
			float dt = trainArrivalTime - currentServerTime - trainTowardsStationMoveTime_;
			StartCoroutine(signalTrainArrival(dt));
		}
    }
    
    public float getAwayFromStationMoveTime()
    {
        return trainAwayFromStationMoveTime_;
    }

    public float getTrainTowardsStationMoveTime()
    {
        return trainTowardsStationMoveTime_;
    }
    
    /// <summary>
    /// Marks the train as moving, snaps it to the start of the leg and tweens linearly for 15 s to
    /// the station or stop point, with the animator flag on during the tween. On completion, the
    /// moving flag and animator flag are cleared and moveTrainCallback picks the next step.
    /// </summary>
    public void moveTrain(bool towardStation)
    {
		SCGameState.sharedGameState().getTrainOrdersManager().setTrainMoving(true);
        SCTrainEngine engine = mainNode_.GetComponent<SCTrainEngine>();

        float moveTime = 0.0f;
        Vector2 destination;
        if(towardStation)
        {
			isMovingTowardsStation_ = true;
            moveTime = 15.0f;
            transform.position = engineStartPos_.position;
            destination = engineOnStationPos_.position;
            boxesParent.SetActive(false);
            if(engine != null)
            {
                // The engine stop animation starts 2.5 s before the approach ends; with the
                // default this is 15 - 2.5 = 12.5 s.
                float stopIn = trainTowardsStationMoveTime_ - 2.5f;
                StartCoroutine(TrainEngineStopAnimation(stopIn));
            }
        }
        else
        {
            isMovingTowardsStation_ = false;
            moveTime = 15.0f;
            transform.position = engineOnStationPos_.position;
            destination = engineStopPos_.position;
            boxesParent.SetActive(true);
        }

        anim.SetBool(animCondition, true);
        LeanTween.move(this.gameObject, destination, moveTime).setEase(LeanTweenType.linear).setOnComplete(() =>
        {
            anim.SetBool(animCondition, false);
            SCGameState.sharedGameState().getTrainOrdersManager().setTrainMoving(false);
            
            moveTrainCallback();
        });
    }
    public IEnumerator TrainEngineStopAnimation(float delay)
    {
        yield return new WaitForSeconds(delay);
        SCTrainEngine engine = mainNode_.GetComponent<SCTrainEngine>();
        engine.playEngineStopAnim(0.0f);
    }
	/// <summary>
	/// True when the orders manager reports the train is not moving.
	/// </summary>
	private bool getIsTrainMovingYet()
	{
		return !(SCGameState.sharedGameState().getTrainOrdersManager().isTrainMoving());
	}
	
	/// <summary>
	/// Forwards the touch to an SCTrainStation child if one exists and returns its result;
	/// otherwise it returns false.
	/// </summary>
	public bool confirmToucheOnTrainUI(GridPoint modelPoint, Vector3 pixelPoint)
	{
		bool b = false;
        SCTrainStation trainStation = GetComponentInChildren<SCTrainStation>();
        if (trainStation)
        {
            b = trainStation.handleSingleTouchEvent(modelPoint, pixelPoint);
            SC.Log("TrainStation confirmTouche : %d" + b);
        }
				
		return b;
	}
	
	public void moveTrainCallback()
	{
        if (!isTutorialMode_)
		{
			// Tutorial will have its own flags
			SCGameState.sharedGameState().getTrainOrdersManager().setTrainMoving(false);
		}


        // Arrival branch: it sets reward points once, schedules the departure, plays steam, marks
        // the train as stopped and sets the engine smoke.
        if (isMovingTowardsStation_)
        {
			SCTrainModel trainModel = SCGameState.sharedGameState().getTrainOrdersManager().getTrainObject();
			// Reward points are set only once per train model, and the changed model is queued in
			// the delta manager.
			if (trainModel != null && !trainModel.isTrainPointsSet())
			{				
				trainModel.setTrainOrderRewardTrainPoints(SCGameState.sharedGameState().getTrainOrdersManager().getTrainBasePoints());
				SCDeltaManager.sharedDeltaManager().addObject(trainModel, sc_kObjectType.sc_kObjectTypeTrainModel);
			}
			
			scheduleMoveEvent(false);
            playSound("steamEffect");
            
            trainStoppedOnStation_ = true;
            SCTrainEngine engine = SCTrainEngine.getInstance();
            if(engine != null)
            {
                engine.applyStopEngineSmokeSettings();
            }
			
			// A scripted arrival finishing here restores all control buttons and hands over to
			// playIntro.
			if (isTutorialTrainArriving_)
			{
				isTutorialTrainArriving_ = false;
                SCControlLayer.sharedControlLayer().controlMenuSetEnabled(kControlMenuButtonsEnabled.kEnableAllButtons);
                playIntro();
			}
        }
        else
        {
			// In tutorial mode, a finished departure becomes an immediate scripted arrival. The
			// layer and camera move, fresh orders are generated, and the approach flag is set
			// before the arrival coroutine starts with no delay.
			if (isTutorialMode_)
			{
				isTutorialMode_ = false;
				isTutorialTrainArriving_ = true;
				GridPoint gp = new GridPoint(0,0);
				float moveTime = 1.0f;
				SCMainController.sharedMainController().moveLayerToModelPoint(gp, moveTime);
				
				Vector3 centrePos = new Vector3(2456f,-831f,0f);
				BitBenderGames.FocusCameraOnItem.Instance.TransitionDuration = 1f;
				BitBenderGames.FocusCameraOnItem.Instance.FocusCameraOnTarget(centrePos,1000f);
				
				SCGameState.sharedGameState().getTrainOrdersManager().generateNewTrainOrders(0, true, false, false);
				isMovingTowardsStation_ = true;

				SignalTrainArrivalCallback(0.0f);
			}
			else if (SCGameState.sharedGameState().getGameMode()== sc_kGameMode.sc_kGameModeNormal)
			{
                scheduleMoveEvent(true);
            }
        }
	}
    /// <summary>
    /// Returns early if a level-up popup was shown or the game is not in normal mode; otherwise it
    /// locks the controls and moves the layer to a fixed grid point.
    /// </summary>
    public void playIntro()
    {
        SCGameState gameState = SCGameState.sharedGameState();
        SCTutorialManager tutorialManager = gameState.getTutorialManager();
        bool levelUpPopupShown = SCGameState.sharedGameState().getTrainOrdersManager().showLevelUpIfRequired();
        // if level up pop increse level then don't play tutorial
        if (levelUpPopupShown)
        {
            return;
        }
        bool isNormalMode = (SCGameState.sharedGameState().getGameMode() == sc_kGameMode.sc_kGameModeNormal);
        if (!isNormalMode)
        {
            return;
        }
        // Disable input when tutorial is started
        SCControlLayer.sharedControlLayer().controlMenuSetEnabled(kControlMenuButtonsEnabled.kEnableNone);

        GridPoint gp = new GridPoint(14, -3);
        float moveTime = 1.0f;
        SCMainController.sharedMainController().moveLayerToModelPoint(gp, moveTime);
    }
	/// <summary>
	/// Any other name plays nothing.
	/// </summary>
	public void playSound(string soundName)
	{
		if (soundName == "departure")
		{
			SoundManager.sharedSoundManager().playTrainDepartureEffect();
		}
		else if (soundName == "arrival")
		{
			SoundManager.sharedSoundManager().playTrainArrivalEffect();
		}
		else if (soundName == "steamEffect")
		{
			SoundManager.sharedSoundManager().playTrainSteamEffect();
		}
	}
	
	public void setTutorialMode(bool flag)
	{
		isTutorialMode_ = flag;
	}
	
	/// <summary>
	/// Locks the controls, sets tutorial mode, pans to the start point and departs at once, so the
	/// departure branch of moveTrainCallback starts the scripted arrival.
	/// </summary>
	public void applyTutorialStartSettings()
	{
        SCControlLayer.sharedControlLayer().controlMenuSetEnabled(kControlMenuButtonsEnabled.kEnableNone);
        SCControlLayer.sharedControlLayer().checkAndShowTicketsButton();
        isTutorialMode_ = true;
        float moveTime = 0.7f;
		SCMainController.sharedMainController().moveLayerToModelPoint(engineStartPos_.position, moveTime);
		departTrain(0.0f);
	}
	
	//camera transtion as well as layer movement finished and user can interact
	public void moveLayerCallback()
	{
		moveCameraFromStation();
	}
	
	/// <summary>
	/// The tutorial flag is set only around the repair status change and then cleared; the train
	/// intro tutorial step plays after 1 s.
	/// </summary>
	public void applyRepairTutorialStartSettings()
	{
        SCControlLayer.sharedControlLayer().controlMenuSetEnabled(kControlMenuButtonsEnabled.kEnableNone);
        SCControlLayer.sharedControlLayer().checkAndShowTicketsButton();
        isTutorialMode_ = true;
        SCGameState.sharedGameState().getTrainOrdersManager().setTrainRepairStatus(kGTrainRepairModeType.kgTrainReadyToRepair,false,0);
        isTutorialMode_ = false;
        StartCoroutine (startTrainTutorial(1.0f));
        
    }
    public IEnumerator startTrainTutorial(float dt)
    {
        yield return new WaitForSeconds(dt);
        SCTutorialManager tutorialManager = SCGameState.sharedGameState().getTutorialManager();
        tutorialManager.playTutorial(kTutorialStep.kTutorialTrainIntroNPC, 2.0f);
    }

    public void openTrainRepairPopUp()
    {
        SCPopUpManager popUpManager = SCGameState.sharedGameState().getPopUpManager();
        SCTrainRepairPopUp repairPopUp = SCTrainRepairPopUp.getInstance();
        popUpManager.addAndShowPopUp(repairPopUp);
        repairPopUp.updateUIStates();
        SCControlLayer.sharedControlLayer().controlMenuSetEnabled (kControlMenuButtonsEnabled.kEnableAllButtons);
    }

    /// <summary>
    /// Same scripted arrival as the tutorial departure branch, but with the extra layer-move flag,
    /// a different camera target and a 1 s delay before the approach.
    /// </summary>
    public void callTrainAfterRepair()
    {
        isTutorialMode_ = false;
        isTutorialTrainArriving_ = true;
        Vector2 gp = new Vector2(0f,0f);
        float moveTime = 1.0f;
        SCMainController.sharedMainController().moveLayerToModelPoint(gp, moveTime,true);

        Vector3 centrePos = new Vector3(2130f,545f,0f);
        BitBenderGames.FocusCameraOnItem.Instance.TransitionDuration = 0.5f;
        BitBenderGames.FocusCameraOnItem.Instance.FocusCameraOnTarget(centrePos,800f);

        SCGameState.sharedGameState().getTrainOrdersManager().generateNewTrainOrders(0, true, false, false);
        isMovingTowardsStation_ = true;

        SignalTrainArrivalCallback(1.0f);

    }
	
	public void SignalTrainArrivalCallback(float delay)
	{
        StartCoroutine(signalTrainArrival(delay));
	}
    
    /// <summary>
    /// Refreshes the cars from the model before moving, so the arriving train shows its current
    /// cars.
    /// </summary>
    public IEnumerator signalTrainArrival(float dt)
    {
        yield return new WaitForSeconds(dt);
		trainStoppedOnStation_ = false;
		
		SCTrainModel trainModel = SCGameState.sharedGameState().getTrainOrdersManager().getTrainObject();
		updateTrainCars(trainModel);
        playSound("arrival");
        moveTrain(true);

        if(VGGameConfig.sharedInstance().isGreenAcresReskin())
        {
            SCMainController.sharedMainController().checkToAddDailyLoginRaccon();
        }
    }
    public void trainRepaired_Callback(float dt)
    {
        StartCoroutine(trainRepaired(dt));
    }
    /// <summary>
    /// After the wait, the repair status becomes repaired and the station state refreshes.
    /// </summary>
    public IEnumerator trainRepaired(float dt)
    {
        yield return new WaitForSeconds(dt);
        // set train repaired and update train on station button
        SCGameState.sharedGameState().getTrainOrdersManager().setTrainRepairStatus(kGTrainRepairModeType.kgTrainRepaired,false,0);
        SCGameState.sharedGameState().getTrainOrdersManager().updateTrainStationState();
        if(VGGameConfig.sharedInstance().isGreenAcresReskin())
        {
            SCMainController.sharedMainController().checkToAddDailyLoginRaccon();
        }
    }
    /// <summary>
    /// In normal, non-tutorial play, this sets the move type to away from the station before
    /// departing; otherwise it calls updateOrdersSetExpired(false) first.
    /// </summary>
    public IEnumerator signalTrainDeparture(float dt)
    {
        yield return new WaitForSeconds(dt);
        trainStoppedOnStation_ = false;
        bool isNormalMode = (SCGameState.sharedGameState().getGameMode() == sc_kGameMode.sc_kGameModeNormal);
        
        if (!isTutorialMode_ && isNormalMode)
        { 
            SCTrainModel model = SCGameState.sharedGameState().getTrainOrdersManager().getTrainObject();
            int sessionNum = (model == null) ? 0 : model.getTrainSessionNum();
            SCGameState.sharedGameState().getTrainOrdersManager().setTrainMoveType(sc_kTrainMoveType.sc_kAwayFromStation);
            departTrain(0.0f);
        }
        else
        {
            SCGameState.sharedGameState().getTrainOrdersManager().updateOrdersSetExpired(false);
            departTrain(0.0f);
        }
    }
	
	/// <summary>
	/// Rewards and new orders are produced only in normal mode outside the tutorial; the station
	/// notification icon is shown in both cases.
	/// </summary>
	public void departTrain(float dt = 0f)
	{
		trainStoppedOnStation_ = false;
		
        playSound("departure");
        moveTrain(false);
        
		bool isNormalMode = (SCGameState.sharedGameState().getGameMode() == sc_kGameMode.sc_kGameModeNormal);
        if (!isTutorialMode_ && isNormalMode)
		{
			SCGameState.sharedGameState().getTrainOrdersManager().awardRewardsAndGenerateOrdersOnTrainDeparture();
		}
		
		SCTrainStation trainStation = SCMainController.sharedMainController().getTrainStation();
		if (trainStation != null)
		{
            trainStation.displayNotificationIcon(true);
		}
	}
	
	public sc_kObjectType getObjectType()
	{
		return sc_kObjectType.sc_kObjectTypeTrainModel;
	}
    

	
	/// <summary>
	/// The focus transition lasts 0.7 of the approach time, which is 10.5 s with the default 15 s.
	/// </summary>
	public void moveCameraToStation(float dt)
	{
		Vector3 centrePos = new Vector3(2456f,-831f,0f);
		BitBenderGames.FocusCameraOnItem.Instance.TransitionDuration = trainTowardsStationMoveTime_*0.7f;
		BitBenderGames.FocusCameraOnItem.Instance.FocusCameraOnTarget(centrePos,400f);
	}
	
	public void moveCameraFromStation()
	{
		Vector3 centrePos = new Vector3(2456f,-831f,0f);
		BitBenderGames.FocusCameraOnItem.Instance.TransitionDuration = trainTowardsStationMoveTime_*0.7f;
		BitBenderGames.FocusCameraOnItem.Instance.FocusCameraOnTarget(centrePos,400f);
	}

    public override void resourceNeededCallback(bool result, int gemUsed)
    {
        SCGameState.sharedGameState().getTrainOrdersManager().resourceNeededCallback(result, gemUsed);
    }


    /// <summary>
    /// Each non-empty key is parsed as an integer car id and used as an index into trainCarArray,
    /// and a missing carType or carColor defaults to 0. A non-numeric key or an id beyond the array
    /// throws.
    /// </summary>
    public void updateTrainCars(SCTrainModel trainModel)
    {
        ELMap trainCars = trainModel == null ? null : trainModel.getTrainCarsMap();
        if(trainCars == null)
            return;

        ELArray keyArray = trainCars == null ? null : trainCars.getAllKeysN();
        if(keyArray == null)
            return;

        int count = keyArray.count();
        for(int i = 0; i < count; ++i)
        {
            string keyId = keyArray.getStringValueAtIndex(i, string.Empty);
            if(keyId != string.Empty)
            {
               ELMap json = (ELMap)trainCars.getValueForKey(keyId);
                if (json != null)
                {
                    int type = json.getIntValueForKey("carType", 0);
                    int color = json.getIntValueForKey("carColor", 0);
                    int id = Convert.ToInt32(keyId);
                    int carId = id;
                    addOrUpdateTrainCar(
                        carId.ToString(),
                        (sc_kTrainCarsType)type,
                        (sc_kTrainCarsColorType)color
                        );
                }
            }
        }
    }

    /// <summary>
    /// Reacts only while the train is stopped at the station: the screen touch is converted to
    /// world space, and a hit inside the main sprite's bounds opens the train orders. It returns
    /// false on every path.
    /// </summary>
    public bool handleSingleTouchEvent(GridPoint modelPoint, Vector2 touchLocation)
    {
        if (!trainStoppedOnStation_)
        {
            return false;
        }
			
        Vector3 pos = Camera.main.ScreenToWorldPoint(touchLocation);
        Vector2 touchLocationInPoints = new Vector2(pos.x, pos.y);
			
        bool isTouchHandled = mainNode_.bounds.Contains(touchLocationInPoints);
        if (isTouchHandled)
        {
            SCGameState.sharedGameState().getTrainOrdersManager().showTrainOrders(modelPoint);
        }
			
        return false;
    }


    

    /// <summary>
    /// The id string is converted to an int and used directly as the array index, so an
    /// out-of-range id throws.
    /// </summary>
    public SpriteRenderer GetCarWithId(string carId)
    {
        int index = Convert.ToInt32 (carId);
        SpriteRenderer result = trainCarArray[index];
        return result;
    }
    
    public void addOrUpdateTrainCar(string carId, sc_kTrainCarsType carType, sc_kTrainCarsColorType carColor)
    {
        SpriteRenderer carNode = GetCarWithId(carId);
        carNode.GetComponent<SCTrainCar>().updateCarImage(carType, carColor);
    }

    /// <summary>
    /// Only when the orders popup is available, this refreshes the popup for each order id in the
    /// server-update map and deletes that entry. A null map or key list returns before the station
    /// icon is shown.
    /// </summary>
    public void updateUiOnServerUpdates(float dt)
    {
        SCTrainOrderManager manager = SCGameState.sharedGameState().getTrainOrdersManager();
        SCTrainOrdersPopUp popup = manager.getTrainOrdersPopUpIfAvailable();
        if (popup)
        {
            ELMap orders = manager.getServerUpdatesAfterHelpDone();
            if(orders == null)
                return;
            ELArray keyArray = orders.getAllKeysN();
            if(keyArray == null)
                return;
            int count = keyArray.count();
            for(int i = 0; i < count; ++i)
            {
                string keyId = keyArray.getStringValueAtIndex(i, string.Empty);
                if(keyId != string.Empty)
                {
                    popup.refreshViewForOrderId(keyId);
                    orders.deleteValueForKey(keyId);
                }
            }
        }
        
        SCTrainStation trainStation = SCMainController.sharedMainController().getTrainStation();
        if (trainStation != null)
        {
            trainStation.displayNotificationIcon(true);
        }
    }


    /// <summary>
    /// Reward effects start from the popup's XP, coin and voucher positions, or from the origin
    /// when no popup is open. A null response map or key list returns before the station icon is
    /// shown.
    /// </summary>
    public void playRewardanimationAfterHelpDone(float dt)
    {
        Vector2 sourcePosxp = Vector2.zero;
        Vector2 sourcePosCoin = Vector2.zero;
        Vector2 sourcePosVoucher = Vector2.zero;

        SCTrainOrderManager manager = SCGameState.sharedGameState().getTrainOrdersManager();
        SCTrainOrdersPopUp popup = manager.getTrainOrdersPopUpIfAvailable();
        ELMap responseData = manager.getResponseDataAfterHelpDone();
        if(responseData == null)
            return;
        ELArray keyArray = responseData.getAllKeysN();
        if(keyArray == null)
            return;

        if (popup != null)
        {
            sourcePosxp = popup.getXpPos().getCCPoint();
            sourcePosCoin = popup.getCoinPos().getCCPoint();
            sourcePosVoucher = popup.getVoucherPos().getCCPoint();
        }
        
        int count = keyArray.count();
        for(int i = 0; i < count; ++i)
        {
            string keyId = keyArray.getStringValueAtIndex(i, string.Empty);
            if(keyId != string.Empty)
            {
                SCTrainOrderModel orderModel = manager.getTrainOrderForId(keyId);
                ELMap json = (ELMap) responseData.getValueForKey(keyId);
                // Coin and train-point effects play and the cell background updates only when both
                // the response entry and the order exist, but the response entry is removed either
                // way.
                if (json != null && orderModel != null)
                {
                    int level = json.getIntValueForKey("user_level", 0);
                    long xp = json.getLongLongValueForKey("user_xps", 0);
                    
                    SCBezierEffectControlLayer coinEffect = new SCBezierEffectControlLayer();
                    coinEffect.createBezierStars(sourcePosCoin, orderModel.getRewardCoins(), kBezierEffectType.kBezierEffectTypeCoin, "Common/coin_icon", 0);
                    
                    SCBezierEffectControlLayer voucherEffect = new SCBezierEffectControlLayer();
                    voucherEffect.createBezierStars(sourcePosVoucher, orderModel.getRewardTrainPoints(), kBezierEffectType.kBezierEffectTypeTrainPoint, "train_icon.png", 0);
                    if (popup != null)
                    {
                        popup.updateCellBgImageForState(orderModel);
                    }
                }
                
                // remove entry..
                responseData.deleteValueForKey(keyId);
            }
            
        }
        
        SCTrainStation trainStation = SCMainController.sharedMainController().getTrainStation();
        if (trainStation != null)
        {
            trainStation.displayNotificationIcon(true);
        }
    }

}
