/*
 * Drives the on-map view of a production building: it moves the building through its construction
 * states, queues production orders, times the head order with coroutines and shows finished
 * products as bubbles. Persistent state lives in the SCMaker model and in shared order and output
 * lists keyed by the maker's client id, and model writes are also handed to the delta manager. An
 * order enters through handleInputOperation, or through resourceNeededCallback after a resource
 * prompt. runScheduler then waits out the head order's boosted processing time, and
 * scheduleMakerOperation1 turns that order into an output and starts the next one. Taps collect
 * outputs into storage, and populateSlotsFromServer rebuilds the timers from stored start times,
 * finishing any orders whose time has already passed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SCUIMaker : SCUIObject
{
	/// <summary>
	/// True once construction has completed; isConstructionComplete returns it, and it decides
	/// whether taps collect, speed-ups act on orders and resume checks look at the queue.
	/// </summary>
	private bool isFunctional;

	private SCMaker makerModel;

	/// <summary>
	/// Order held back while a resource prompt is open; resourceNeededCallback reads it and then
	/// clears it.
	/// </summary>
	private SCMakerOperation makerOperation_;

    public MakerOutputBubble[] outputBubbles;

    /// <summary>
    /// Meta ids already given a bubble during the current renderOutputs pass, so each product is
    /// shown once.
    /// </summary>
    private List<string> outputItems;

	/// <summary>
	/// View component on the instantiated prefab; it stays null until one of the construction paths
	/// loads it.
	/// </summary>
	public SCMakerCCB maker;

	/// <summary>
	/// True while a head-order timer is counting; a new order only starts a timer when this is
	/// false.
	/// </summary>
	public bool isScheduleRunning;

	/// <summary>
	/// Handle of the running order timer, kept so that a restart or speed-up can stop it first.
	/// </summary>
	private Coroutine scheduleMakerOperationCoroutine;

	/// <summary>
	/// Handle of the construction timer that calls preConstruction1 when it expires.
	/// </summary>
	private Coroutine preConstructionCoroutine;
    
    /// <summary>
    /// Bubble scales set by Orientation; the x component is negated for mirrored orientations.
    /// </summary>
    private Vector3 bubbleZoomScale;
    private Vector3 bubbleNormalScale;

    /// <summary>
    /// Restores the construction stage from the model. With no time left, state 3 goes straight to
    /// the finished view and any other state goes to state 2. While construction time remains, the
    /// building also enters state 2 through preConstruction1.
    /// </summary>
    public SCUIMaker(SCMaker model, Vector2 position) : base(model, position, 5041)
	{
		this.isCcbi_ = true;
		this.maker = null;
		this.makerModel = model;
		this.isScheduleRunning = false;
		this.outputItems = new List<string>();
		int constructionTime = SCUtil.getRemainingTime(this.getCreationTime(), this.getConstructionTime());
		if (constructionTime <= 0)
		{
			if (this.getState() == 3)
			{
				this.constructionComplete(true);
			}
			else
			{
				this.preConstruction1();
			}
		}
		else
		{
			this.preConstruction1();
		}
        
        updateOrientationOnLoad(modelObject_.getOrientation());
    }

	/// <summary>
	/// Orientations 0 and 3 use a positive x scale, and any other value uses x of -1 and -1.1,
	/// which mirrors the bubbles horizontally.
	/// </summary>
	private void Orientation()
	{
		int orientation = (int)modelObject_.getOrientation();

		if (orientation == 3 || orientation == 0)
		{
			bubbleZoomScale = new Vector3(1.1f, 1.1f, 1.1f);
			bubbleNormalScale = new Vector3(1, 1, 1);
		}
		else
		{
			bubbleZoomScale = new Vector3(-1.1f, 1.1f, 1.1f);
			bubbleNormalScale = new Vector3(-1, 1, 1);
		}
	}

	public override void applyBubbleEffect()
	{
	}

	/// <summary>
	/// Uses the same restore logic as the constructor, except that a building with construction
	/// time still left goes to underConstruction and shows the state 1 view.
	/// </summary>
	public override void Initialize(SCObject pModelObject, Vector2 position, int ZIndexOffset = 2500)
	{
		base.Initialize(pModelObject, position, ZIndexOffset);
		this.isCcbi_ = true;
		this.maker = null;
		this.makerModel = (SCMaker)pModelObject;
		this.isScheduleRunning = false;
        outputItems = null;
        outputItems = new List<string>();

        int constructionTime = SCUtil.getRemainingTime(this.getCreationTime(), this.getConstructionTime());
		if (constructionTime <= 0)
		{
			if (this.getState() == 3)
			{
				this.constructionComplete(true);
			}
			else
			{
				this.preConstruction1();
			}
		}
		else
		{
			this.underConstruction();
		}

        updateOrientationOnLoad(modelObject_.getOrientation());
    }
    
    /// <summary>
    /// Starts or resolves the construction timer. With time left, the model goes to state 1 and a
    /// coroutine waits that many seconds before calling preConstruction1. Once time has run out, an
    /// unfinished state 1 building moves to state 2, and its creation time is set back by the full
    /// construction time so that none remains.
    /// </summary>
    private void underConstructionScheduler()
    {
        int timeRemained = SCUtil.getRemainingTime(this.getCreationTime(), this.getConstructionTime());
        
        // Stopping any earlier timer means only one pending preConstruction1 call can exist.
        if (this.preConstructionCoroutine != null)
        {
            this.StopCoroutine(this.preConstructionCoroutine);
        }

        if (timeRemained > 0)
        {
            setState(1);
            this.preConstructionCoroutine = this.StartCoroutine(preConstruction((float)timeRemained));
        }
        else if (!this.isConstructionComplete() && this.getState() == 1)
        {
            this.preConstruction1();
            long currentTime = VGGameLoader.sharedInstance().getServerTime();
            this.setCreationTime(currentTime - (long)this.getConstructionTime());
        }
    }
    
	private void underConstructionCCbi()
	{
	}
    
	/// <summary>
	/// Loads the view if needed and shows state 1, without changing the model's state.
	/// </summary>
	private void underConstruction()
	{
		this.isFunctional = false;
		string folderPath = SCUtil.getResourceFolderPath(this.modelObject_.getVGObject(), kGResourceType.kGResourceTypeZip);
		// The prefab path is the resource folder followed by "1"; preConstruction1 and
		// constructionComplete load the same path.
		string resoucePath = folderPath + "1";
		if (this.maker == null)
		{
			GameObject uiObject = SCUtil.LoadGameObject(resoucePath);
			if (uiObject != null)
			{
				GameObject newObject = UnityEngine.Object.Instantiate<GameObject>(uiObject);
                newObject.name = this.makerModel.GetName();
                
                // The base sprite is hidden so only the instantiated prefab is drawn.
                this.sp_.enabled = false;

                newObject.transform.SetParent(base.transform);
                newObject.transform.localScale = Vector3.one;
				newObject.transform.localPosition = this.makerModel.getAnchors();
				this.maker = newObject.GetComponent<SCMakerCCB>();
			}
		}
        // maker is used without a null check, so the prefab must have loaded here or earlier.
        this.maker.changeState(1);
    }

	/// <summary>
	/// Moves the building to state 2 and shows it. The tutorial step and the state change are made
	/// between stopPosting and resumePosting, and the tutorial step is marked done only if it isn't
	/// already.
	/// </summary>
	private void preConstruction1()
	{
        var tutorialManager = SCGameState.sharedGameState(true).getTutorialManager();
        bool status1 = tutorialManager.isDone(kTutorialStep.kTutorialSpeedUpMakerConsAction);
        SCGameState.sharedGameState(true).stopPosting();
        if(!status1)
        {
            tutorialManager.setDone(kTutorialStep.kTutorialSpeedUpMakerConsAction,0.5f);
        }
        setState(2);
        SCGameState.sharedGameState(true).resumePosting();
        this.isFunctional = false;
		string folderPath = SCUtil.getResourceFolderPath(this.modelObject_.getVGObject(), kGResourceType.kGResourceTypeZip);
		string resoucePath = folderPath + "1";
		if (this.maker == null)
		{
			GameObject uiObject = SCUtil.LoadGameObject(resoucePath);
			if (uiObject != null)
			{
				GameObject newObject = UnityEngine.Object.Instantiate<GameObject>(uiObject);
                newObject.name = this.makerModel.GetName();
                this.sp_.enabled = false;

                newObject.transform.SetParent(base.transform);
                newObject.transform.localScale = Vector3.one;
				newObject.transform.localPosition = this.makerModel.getAnchors();
				this.maker = newObject.GetComponent<SCMakerCCB>();
			}
		}
        this.maker.changeState(2);

    }

	/// <summary>
	/// Coroutine body: waits dt seconds of scaled game time, then moves the building to state 2.
	/// </summary>
	public IEnumerator preConstruction(float dt)
	{
		yield return new WaitForSeconds(dt);
		this.preConstruction1();
		yield break;
	}

	public int getState()
	{
		return this.makerModel.getState();
	}

	/// <summary>
	/// Writes only real changes: an equal state returns early, and otherwise the model is updated
	/// and registered with the delta manager.
	/// </summary>
	private void setState(int state)
	{
		if (state == this.getState())
		{
			return;
		}
		this.makerModel.setState(state);
		SCDeltaManager.sharedDeltaManager(true).addObject(this.modelObject_, sc_kObjectType.sc_kObjectTypeMaker);
	}

	private void preConstructionTap()
	{
	}

	private void scaleEffectScheduler(float dt)
	{
	}

	/// <summary>
	/// Finishes construction. It sets state 3, completes the cover tutorial step, sets
	/// isFunctional, loads the view if it is missing, and draws the output bubbles before the view
	/// switches to state 3.
	/// </summary>
	public void constructionComplete(bool showParticles = true)
	{
        SCGameState.sharedGameState(true).stopPosting();
        setState(3);
        SCTutorialManager tutorialManager = SCGameState.sharedGameState(true).getTutorialManager();
        bool status = tutorialManager.isDone(kTutorialStep.kTutorialRemoveCoverAction);
        if(!status)
        {
            tutorialManager.setDone(kTutorialStep.kTutorialRemoveCoverAction,5f);
            
        }
        SCGameState.sharedGameState(true).resumePosting();
        this.isFunctional = true;
        if (this.maker == null)
		{
            string folderPath = SCUtil.getResourceFolderPath(this.modelObject_.getVGObject(), kGResourceType.kGResourceTypeZip);
            string resoucePath = folderPath + "1";
            GameObject uiObject = SCUtil.LoadGameObject(resoucePath);
            if (uiObject != null)
            {
                GameObject newObject = Instantiate<GameObject>(uiObject);
                newObject.name = this.makerModel.GetName();
                this.sp_.enabled = false;

                newObject.transform.SetParent(base.transform);
                newObject.transform.localScale = Vector3.one;
                newObject.transform.localPosition = this.makerModel.getAnchors();
                this.maker = newObject.GetComponent<SCMakerCCB>();
            }
        }
		this.renderOutputs();

        this.maker.changeState(3);
    }

	/// <summary>
	/// Accepts a new order only while a slot is free. Resources are checked with posting stopped.
	/// If the check passes, they are deducted, a timer starts if none is running, and the order is
	/// appended to the queue. If the check fails, the order is kept in makerOperation_ for
	/// resourceNeededCallback. With no free slot, a queue-full label appears instead.
	/// </summary>
	public void handleInputOperation(SCMakerOperation makerOperation)
	{
		int emptySlots = this.getEmptySlots();
		if (emptySlots > 0)
		{
			string key = makerOperation.getKey();
			SCResourceChecker checker = new SCResourceChecker(this);
			SCGameState.sharedGameState(true).stopPosting();
			bool subtracted = checker.checkResourcesAvailablity(makerOperation, "default_msg");
			if (subtracted)
			{
				Vector2 spawnPoint = this.transform.position;
				// The spawn point is offset 100 units left and up; for example, (500, 300) becomes
				// (400, 400).
				checker.deductItemsFromInventory(makerOperation, new Vector2(spawnPoint.x - 100f, spawnPoint.y + 100f));
		        SCGameState.sharedGameState(true).resumePosting();
		        if (!this.isScheduleRunning)
                {
                    this.isScheduleRunning = true;
                    this.maker.changeState(4);
                    SCTutorialManager tutorialManager = SCGameState.sharedGameState(true).getTutorialManager();
                    kTutorialStep tutStep = (kTutorialStep)SCGameState.sharedGameState(true).getUser().getTutorialStep();

                    if (tutStep == kTutorialStep.kTutorialBreadMakingAction && getobjectModel().getStoreKey() == Constants.KEY_BREAD_MAKER)
                    {
                       tutorialManager.setDone(tutStep, 0.5f);
                    }
                    // runScheduler runs before addMakerOperation, so when the queue was empty it
                    // uses the maker's current boost instead of a queued order's factor.
                    this.runScheduler(makerOperation.getKey(), 0L);
				}
				this.addMakerOperation(key);
				SCGameState.sharedGameState(true).resumePosting();
			}
			else
			{
				SCGameState.sharedGameState(true).resumePosting();
				this.makerOperation_ = makerOperation;
			}
		}
		else
		{
			SCMainController.sharedMainController(true).addBubbleLabel(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_PRODUCTION_QUEUE_FULL), this.transform.position, 0f, 350f, false, default(Color), false);
			SC.Log("no slot is available");
		}
	}

    
	/// <summary>
	/// A finished building hands its outputs to storage and falls back to the idle animation,
	/// unless an order is running or the unwrap animation is playing. A building in state 2
	/// finishes construction on tap, and other states do nothing. The method always returns true.
	/// </summary>
	public override bool handelClickOnObject()
	{		
		if (this.isConstructionComplete())
		{
			this.collectOutput();
            if (!this.isScheduleRunning && !this.maker.IsAnimationPlaying("Maker Gift Unwraping"))
            {
                this.maker.PlayAnimation("Maker Idle");
            }
		}
		else if (this.getState() == 2)
		{
			this.constructionComplete(true);
		}
		return true;
	}

	/// <summary>
	/// Called after a resource prompt for the order stored by handleInputOperation. When result is
	/// true, the same deduct, start-timer and append steps run. In both cases posting resumes, the
	/// pending order is cleared and the attribute window opens at the building.
	/// </summary>
	public override void resourceNeededCallback(bool result, int gemUsed)
	{
		if (result)
		{
			string key = this.makerOperation_.getKey();
			SCResourceChecker checker = new SCResourceChecker(this);
			Vector2 spawnPoint = this.transform.position;
			checker.deductItemsFromInventory(this.makerOperation_, new Vector2(spawnPoint.x - 100f, spawnPoint.y + 100f));

			if (!this.isScheduleRunning)
			{

				this.isScheduleRunning = true;
				this.maker.changeState(4);
				this.runScheduler(this.makerOperation_.getKey(), 0L);
			}
			this.addMakerOperation(key);
		}
		SCGameState.sharedGameState(true).resumePosting();
		this.makerOperation_ = null;

		SCMainController.sharedMainController(true).createAttributeWindow(base.transform.position);
		SC.Log("Resource Needed CallBack");
	}

    
	public SCMaker getMakerModel()
	{
		return this.makerModel;
	}

	/// <summary>
	/// Starts the timer for the head order. The product's processing time is divided by the head
	/// order's boost factor, or the current boost when the queue is still empty.
	/// </summary>
	private void runScheduler(string operationKey, long time = 0L)
	{
		// The boost factor comes from the head queued order; only an empty queue falls back to the
		// maker's live boost, and otherwise it stays 1.
		SCVGBarnProduct operationProduct = (SCVGBarnProduct)VGObject.getObjectForKey(operationKey);
		long boostUpFactor = 1L;
		ELArray queuedOperations = this.getMakerOperations();
		if (queuedOperations != null && queuedOperations.count() > 0)
		{
			boostUpFactor = (long)((SCMakerOperationModel)queuedOperations.getValueAtIndex(0)).getBoostUpFactor();
		}
		else if (this.isMakerBoosting())
		{
			boostUpFactor = (long)this.getBoostUpFactor();
		}
		// For example, a 600-second product at factor 2 takes 300 seconds.
		int processingTime = (int)((long)operationProduct.getProcessingTime() / boostUpFactor);
		// A positive time is a back-dated start passed by populateSlotsFromServer; 0 means start
		// now.
		long startTime = ((time > 0L ? time : VGGameLoader.sharedInstance().getServerTime()));
		int timeRemained = SCUtil.getRemainingTime(startTime, processingTime);
		// Remaining time is clamped to at least 1, and the coroutine waits one second less, so the
		// wait is never negative; 300 remaining waits 299 seconds.
		timeRemained = ((timeRemained > 1) ? timeRemained : 1);
		this.setStartTime(startTime);

		// Stopping the previous timer means only one head order is ever being timed.
		if (this.scheduleMakerOperationCoroutine != null)
        {
			this.StopCoroutine(this.scheduleMakerOperationCoroutine);
		}
		this.scheduleMakerOperationCoroutine = this.StartCoroutine(this.scheduleMakerOperation((float)(timeRemained - 1)));
	}

	/// <summary>
	/// Runs when the head order's time is up, and the head becomes an output. While getEmptySlots
	/// is above zero, the next queued order is then timed. If nothing is queued, the running flag
	/// and start time are cleared and the view returns to state 3.
	/// </summary>
	private void scheduleMakerOperation1()
	{
        this.operationOutputReady(true);
        
		int numberOfEmptySlots = this.getEmptySlots();
		if (numberOfEmptySlots > 0)
		{
			ELArray previousMakerOperations = this.getMakerOperations();
			if (previousMakerOperations != null && previousMakerOperations.count() > 0)
			{
				SCMakerOperationModel makerOperationModel = (SCMakerOperationModel)previousMakerOperations.getValueAtIndex(0);
				this.isScheduleRunning = true;
				// The next order is timed from the current server time, not from when the previous
				// order ended.
				this.runScheduler(makerOperationModel.getMetaId(), 0L);
				SC.Log("run schedule on next operation");
			}
			else
			{
				this.isScheduleRunning = false;
                this.setStartTime(0L);
                this.maker.changeState(3);
				SC.Log("all operations completed");
			}
		}
	}

	public IEnumerator scheduleMakerOperation(float dt)
	{
		yield return new WaitForSeconds(dt);
		this.scheduleMakerOperation1();
		yield break;
	}

	public long getStartTime()
	{
        return this.makerModel.getStartTime();
    }

	/// <summary>
	/// Each write is also registered with the delta manager, so start-time changes are synced along
	/// with the model.
	/// </summary>
	public void setStartTime(long time)
	{
		this.makerModel.setStartTime(time);
		SCDeltaManager.sharedDeltaManager(true).addObject(this.modelObject_, sc_kObjectType.sc_kObjectTypeMaker);
	}

	public ELArray getMakerOutPuts()
	{
		// Both lists are held by shared managers and keyed by the maker's client id; this view
		// only reads them here.
		return SCGameState.sharedGameState(true).getMakerOutputManager().getMakerOutputs((this.makerModel.getClientId()));
	}

	public ELArray getMakerOperations()
	{
		return SCGameState.sharedGameState(true).getMakerOperationManager().getMakerOperations((this.makerModel.getClientId()));
	}

	public int getAvailableSlots()
	{
		// Usable slots never drop below 2 or exceed total slots: with 6 total, a model value of 1
		// gives 2 and a value of 8 gives 6.
		int slots = Mathf.Clamp(this.makerModel.getAvailableSlots(), 2, this.makerModel.getTotalSlots());
		return slots;
	}

	public void addSlot()
	{
		this.makerModel.addSlot();
		SCDeltaManager.sharedDeltaManager(true).addObject(this.modelObject_, sc_kObjectType.sc_kObjectTypeMaker);
	}

	public bool canAddSlot()
	{
		return this.makerModel.canAddSlot();
	}

	public SCVGSlotsInfo getSlotInfoForIndex(int index)
	{
		return this.makerModel.getSlotInfoForIndex(index);
	}

	public int getEmptySlots()
	{
		ELArray operations = this.getMakerOperations();
		int emptySlots;
		// Free slots are usable slots minus queued orders, so 3 usable and 2 queued leaves 1. A
		// null list counts as empty.
		emptySlots = ((operations != null) ? (this.getAvailableSlots() - operations.count()) : this.getAvailableSlots());
		return emptySlots;
	}

	/// <summary>
	/// Builds an order record and appends it to the shared queue. Its order_id is one above the
	/// last queued order's, or 1 for an empty queue. The boost factor is copied from product data
	/// while the maker is boosting, otherwise it is set to 1. Later timing reads the factor from
	/// the order itself.
	/// </summary>
	public void addMakerOperation(string operationKey)
	{
		SoundManager.sharedSoundManager(true).playMakerEffect(this.modelObject_.getStoreKey(), "Queue");
		SCMakerOperationModel makerOperationModel = new SCMakerOperationModel();
		ELMap map = new ELMap();
		ELArray operations = this.getMakerOperations();
		if (operations != null && operations.count() > 0)
		{
			SCMakerOperationModel lastOperationModel = (SCMakerOperationModel)operations.getValueAtIndex(operations.count() - 1);
			map.setKeyValue("order_id", new ELInt(lastOperationModel.getOrderId() + 1));
		}
		else
		{
			map.setKeyValue("order_id", new ELInt(1));
		}
		// In neighbor-visiting mode, the client id is requested with visitMode set to true.
		bool visitMode = (SCGameState.sharedGameState(true).getGameMode() == sc_kGameMode.sc_kGameModeVisitingNeighbor);
		string cId = SCGameState.sharedGameState(true).getClientId(visitMode);
		map.setKeyValue("cid", new ELString(cId));
		map.setKeyValue("maker_id", new ELString(this.makerModel.getClientId()));
		map.setKeyValue("meta_id", new ELString(operationKey));
		if (this.modelObject_ != null && ((SCMaker)this.modelObject_).isMakerBoosting())
		{
			SCVGMakerProduct makerProduct = (SCVGMakerProduct)this.modelObject_.getVGObject();
			if (makerProduct != null)
			{
				map.setKeyValue("boostUpFactor", new ELInt(makerProduct.getBoostUpFactor()));
			}
		}
		else
		{
			map.setKeyValue("boostUpFactor", new ELInt(1));
		}
		makerOperationModel.populate(map);
        SCGameState.sharedGameState(true).getMakerOperationManager().addSlotOperation(makerOperationModel, true);
    }

	/// <summary>
	/// Appends a finished-product record for the order's meta id, numbered one past the last output
	/// or 1, and then redraws the bubbles.
	/// </summary>
	public void addMakerOutput(SCMakerOperationModel operationModel1)
	{
		SCMakerOperationModel makerOutputModel = new SCMakerOperationModel();
		ELMap map = new ELMap();
		ELArray outputs = this.getMakerOutPuts();
		if (outputs != null && outputs.count() > 0)
		{
			SCMakerOperationModel lastOutputModel = (SCMakerOperationModel)outputs.getValueAtIndex(outputs.count() - 1);
			map.setKeyValue("order_id", new ELInt(lastOutputModel.getOrderId() + 1));
		}
		else
		{
			map.setKeyValue("order_id", new ELInt(1));
		}
		bool visitMode = (SCGameState.sharedGameState(true).getGameMode() == sc_kGameMode.sc_kGameModeVisitingNeighbor);
		string cId = SCGameState.sharedGameState(true).getClientId(visitMode);
		map.setKeyValue("cid", new ELString(cId));
		map.setKeyValue("maker_id", new ELString(this.makerModel.getClientId()));
		map.setKeyValue("meta_id", new ELString(operationModel1.getMetaId()));

		makerOutputModel.populate(map);
		SCGameState.sharedGameState(true).getMakerOutputManager().addOutput(makerOutputModel, true);

        this.renderOutputs();
    }

	public void deleteMakerOperation()
	{
		SCGameState.sharedGameState(true).getMakerOperationManager().deleteOperation((this.makerModel.getClientId()));
	}

	public void deleteMakerOutput()
	{
        SCGameState.sharedGameState(true).getMakerOutputManager().deleteOutput((this.makerModel.getClientId()));
    }

    /// <summary>
    /// Moves the head order to the output list. Element 0 is read without a check, so the queue
    /// must not be empty. When the user is on the bread speed-up tutorial step and this is the
    /// bread maker, that step is marked done here.
    /// </summary>
    public void operationOutputReady(bool isGameRunning = false)
    {
		ELArray operations = this.getMakerOperations();
		SCMakerOperationModel makerOperationModel = (SCMakerOperationModel)operations.getValueAtIndex(0);
		long currentTime = VGGameLoader.sharedInstance().getServerTime();
		SCVGOperationProduct operationProduct = (SCVGOperationProduct)VGObject.getObjectForKey(makerOperationModel.getMetaId());
		long processingTime = (long)operationProduct.getProcessingTime() / (long)makerOperationModel.getBoostUpFactor();
		int timeRemained = SCUtil.getRemainingTime(this.getStartTime(), (int)processingTime);
		if (timeRemained < 0)
		{
			timeRemained = 0;
		}

        SCTutorialManager tutorialManager = SCGameState.sharedGameState(true).getTutorialManager();
        kTutorialStep tutStep = (kTutorialStep)SCGameState.sharedGameState(true).getUser().getTutorialStep();
        SCGameState.sharedGameState(true).stopPosting();
        if (tutStep == kTutorialStep.kTutorialSpeedUpBreadAction && getobjectModel().getStoreKey() == Constants.KEY_BREAD_MAKER)
        {
            UnityEngine.Debug.Log("bread speed up tut done");
            tutorialManager.setDone(tutStep, 0.5f);
        }
        SCGameState.sharedGameState(true).stopPosting();
			// The output record is added before the head order is deleted.
			this.addMakerOutput(makerOperationModel);
		    this.deleteMakerOperation();
        SCGameState.sharedGameState(true).resumePosting();
    }

    /// <summary>
    /// Moves finished products into central storage, head first. For each output, the storage
    /// wrapper is asked to add the product's output count. On success, a tool check, completion XP
    /// and particles follow, and the output is deleted. The first refusal stops the loop and leaves
    /// that output and later ones in place. Returns the result of the last attempt, or false when
    /// there was nothing to collect.
    /// </summary>
    public bool collectOutput()
	{
		ELArray outputs = this.getMakerOutPuts();
		bool result1 = false;
		if (outputs != null && outputs.count() > 0)
		{
			int outputSize = outputs.count();
			for (int index = 0; index < outputSize; index++)
			{
				// Each pass reads element 0; after a success, deleteMakerOutput is called before
				// the next pass.
				SCMakerOperationModel makerOperationModel = (SCMakerOperationModel)outputs.getValueAtIndex(0);
				SCVGOperationProduct operationProduct = (SCVGOperationProduct)VGObject.getObjectForKey(makerOperationModel.getMetaId());
				Vector2 spawnPoint = this.transform.position;
				string key = makerOperationModel.getMetaId();
		        SCGameState.sharedGameState(true).stopPosting();

				result1 = SCCentralStorageWrapper.sharedStorageWrapper(true).checkAndAddItem(makerOperationModel.getMetaId(), operationProduct.getOutputCount(), new Vector2(spawnPoint.x, spawnPoint.y), true, 0f);
				if (result1)
				{
					SCMainController.sharedMainController(true).checkAndGenerateTool(new Vector2(spawnPoint.x, spawnPoint.y));
					int xp = operationProduct.getCompletionXp();
					if (xp > 0)
					{
						 SCLevelController.sharedSCLevelController(true).updateExperienceLevel(xp, new Vector3(spawnPoint.x - 100f, spawnPoint.y));
					}
					this.deleteMakerOutput();
                    SCParticlesManager.Instance.PlayMakerCollectionParticles(transform.position);
                    Debug.Log("tut step" + (kTutorialStep)SCGameState.sharedGameState(true).getUser().getTutorialStep());
                   
                    // The truck-wait tutorial step is completed here, with its arrow hidden and a
                    // shorter camera transition.
                    if (SCGameState.sharedGameState(true).getUser().getTutorialStep() ==  (int) kTutorialStep.kTutorialTruckReturnWaitAction)
                    {
                        BitBenderGames.FocusCameraOnItem.Instance.TransitionDuration = 0.5f;
                        SCControlLayer.Instance.Tutorial_Arrow.HidePopUp();

                        var tutorialManager = SCGameState.sharedGameState(true).getTutorialManager();
                        tutorialManager.setDone(kTutorialStep.kTutorialTruckReturnWaitAction, 0.8f);
                    }
				}
				else
				{
					break;
				}
			}
            this.renderOutputs();
            SCGameState.sharedGameState(true).resumePosting();
        }
		return result1;
	}

	public long getCreationTime()
	{
		return ((SCMaker)this.modelObject_).getCreationTime();
	}

	public void setCreationTime(long time)
	{
		((SCMaker)this.modelObject_).setCreationTime(time);
		// Creation-time changes are registered with the delta manager as well.
		SCDeltaManager.sharedDeltaManager(true).addObject(this.modelObject_, sc_kObjectType.sc_kObjectTypeMaker);
	}

	public void setBoostUpStartUpTime(long time)
	{
		 ((SCMaker)this.modelObject_).setBoostUpStartTime(time);
		SCDeltaManager.sharedDeltaManager(true).addObject(this.modelObject_, sc_kObjectType.sc_kObjectTypeMaker);
	}

	public int getConstructionTime()
	{
		return ((SCMaker)this.modelObject_).getConstructionTime();
	}

	public int getBoostUpFactor()
	{
		return ((SCMaker)this.modelObject_).getBoostUpFactor();
	}
    
	public bool isMakerBoosting()
	{
		return ((SCMaker)this.modelObject_).isMakerBoosting();
	}

	/// <summary>
	/// Rebuilds timers after loading or resuming. Construction is handled first. The queue is then
	/// walked, adding each order's boosted time to a running total measured from the stored start
	/// time. Orders whose cumulative end has passed become outputs. The first order still running
	/// gets a timer back-dated to its real progress, and the walk stops.
	/// </summary>
	public void populateSlotsFromServer()
	{
		this.underConstructionScheduler();
		long currentTime = VGGameLoader.sharedInstance().getServerTime();
		ELArray makerOperations = this.getMakerOperations();
		long totalConsumedTime = 0L;
		if (makerOperations != null && makerOperations.count() > 0)
		{
			int operationSize = makerOperations.count();
			if (operationSize > 0)
			{
				for (int index = 0; index < operationSize; index++)
				{
					SCMakerOperationModel makerOperationModel = (SCMakerOperationModel)makerOperations.getValueAtIndex(index);
					SCVGOperationProduct operationProduct = (SCVGOperationProduct)VGObject.getObjectForKey(makerOperationModel.getMetaId());
					totalConsumedTime += (long)((long)operationProduct.getProcessingTime() / (long)makerOperationModel.getBoostUpFactor());
					int timeEclapsed = SCUtil.getRemainingTime(this.getStartTime(), (int)(totalConsumedTime));
					if (timeEclapsed < 0)
					{
						this.unscheduleSelectors();
						this.operationOutputReady();
						maker.changeState(3);
						// After operationOutputReady, index and size are stepped back so the same
						// position is read on the next pass. totalConsumedTime keeps the finished
						// orders' time.
						index--;
						operationSize--;
					}
					else
					{
						this.isScheduleRunning = true;
						this.maker.changeState(4);
						// The start passed to runScheduler is now minus the time already spent. A
						// 600-second order with 200 seconds left starts at now minus 400, so it
						// ends on time.
						this.runScheduler(makerOperationModel.getMetaId(), currentTime - ((long)operationProduct.getProcessingTime() / (long)makerOperationModel.getBoostUpFactor() - (long)timeEclapsed));
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Redraws the bubbles. All bubbles are hidden first, then each distinct meta id in the output
	/// list takes the next bubble until none are left. Outputs A, A, B with three bubbles show two
	/// bubbles.
	/// </summary>
	public void renderOutputs()
	{
        for (int x = 0; x < this.outputBubbles.Length; x++)
        {
            this.outputBubbles[x].gameObject.SetActive(false);
        }
		ELArray operations = this.getMakerOutPuts();
		if (operations != null)
		{
			int operationSize = operations.count();
		    // outputItems is cleared on each pass, so de-duplication only applies within one
		    // redraw.
		    this.outputItems.Clear();
            int currentAvailable = 0;
            if (operationSize > 0)
			{
				for (int index = 0; index < operationSize; index++)
				{
					bool showBubble = true;
					SCMakerOperationModel makerOperationModel = (SCMakerOperationModel)operations.getValueAtIndex(index);
					string imageKey = makerOperationModel.getMetaId();

                    string imagePath = SCUtil.getThumnailImagePath(imageKey);
                    if (this.outputItems != null && this.outputItems.Count > 0)
                    {
                        for (int i = 0; i < this.outputItems.Count; i++)
                        {
                            if (imageKey == this.outputItems[i])
                            {
                                showBubble = false;
                                break;
                            }

                        }
                    }

                    if (showBubble)
                    {
                        if (currentAvailable < this.outputBubbles.Length)
                        {
                            this.outputItems.Add(imageKey);
                            this.outputBubbles[currentAvailable].gameObject.SetActive(true);
                            this.outputBubbles[currentAvailable].setOutputNode(imagePath);
                            currentAvailable++;
                        }
                    }

				}
			}
		}
	}

	/// <summary>
	/// Looks up the building's name, currency type and price. The map is not changed, and the
	/// result is always an empty string.
	/// </summary>
	public string populateLogInfoAngReturnBuyingEventKey(ELMap map)
	{
		SCObject model = this.modelObject_;
		ELString objectName = new ELString(model.getStoreKey());
		SCVGGridProduct gridProduct = (SCVGGridProduct)model.getVGObject();
		kGPremiumItemType premiumItemType = SCUtil.getBuyCurrencyType(gridProduct);
		int actualPrice = gridProduct.getBuyBucketForCurrency((int)premiumItemType).getValue();
		ELInt actualCost = new ELInt(actualPrice);
		return string.Empty;
	}

	public bool isConstructionComplete()
	{
		return this.isFunctional;
	}

	/// <summary>
	/// Finishes the current process at once. A working building stops its order timer and completes
	/// the head order now. A building under construction stops its construction timer, enters state
	/// 2, and has its creation time set back by the full construction time.
	/// </summary>
	public override void speedUpCurrentProcess()
	{
		if (this.isConstructionComplete())
		{
			this.unscheduleSelectors();
			this.scheduleMakerOperation1();
		}
		else
		{
			if (this.preConstructionCoroutine != null)
			{
				this.StopCoroutine(this.preConstructionCoroutine);
			}
			this.preConstruction1();
			long currentTime = VGGameLoader.sharedInstance().getServerTime();
			this.setCreationTime(currentTime - (long)this.getConstructionTime());
		}
	}

	/// <summary>
	/// Partial speed-up. The gem cost of the remaining time is the full cost times remaining time
	/// over total time, rounded up. Above 2 gems, the start or creation time is moved back and the
	/// timer restarts. Otherwise, the whole process finishes through speedUpCurrentProcess. Posting
	/// is stopped for the whole call.
	/// </summary>
	public override void decreaseCurrentProcessTime()
	{
        SCGameState.sharedGameState(true).stopPosting();
        if (this.isConstructionComplete())
		{
			ELArray ops = this.getMakerOperations();
			SCMakerOperationModel makerOperationModel = (SCMakerOperationModel)ops.getValueAtIndex(0);
			SCVGOperationProduct operationProduct = (SCVGOperationProduct)VGObject.getObjectForKey(makerOperationModel.getMetaId());
			int processingTime = (int)((long)operationProduct.getProcessingTime() / (long)makerOperationModel.getBoostUpFactor());
			int timeRemaining = SCUtil.getRemainingTime(this.getStartTime(), processingTime);
			int speedUpCost = operationProduct.getSpeedUpCost();
			// For example, cost 10, processing 600 and remaining 300 give ceil(5) = 5 gems.
			int gemDeduction = (int)Mathf.CeilToInt((float)speedUpCost / (float)processingTime * (float)timeRemaining);
			if (gemDeduction > 2)
			{
				// timeRemaining / gemDeduction is integer division before doubling. 300 / 5 * 2
				// moves the start back 120 seconds, and 310 / 7 gives 44 * 2 = 88.
				float decentage = timeRemaining / gemDeduction * 2f;
				this.setStartTime(this.getStartTime() - (int)decentage);
				int timeRemaining1 = SCUtil.getRemainingTime(this.getStartTime(), processingTime);
				if (this.scheduleMakerOperationCoroutine != null)
				{
					this.StopCoroutine(this.scheduleMakerOperationCoroutine);
				}
				// The restarted timer waits one second less than the new remaining time, as in
				// runScheduler.
				this.scheduleMakerOperationCoroutine = this.StartCoroutine(this.scheduleMakerOperation((float)(timeRemaining1 - 1)));
			}
			else
			{
				this.speedUpCurrentProcess();
			}
		}
		else
		{
			SCVGMakerProduct makerModel = (SCVGMakerProduct)this.modelObject_.getVGObject();
			long constructionTime = (long)this.getConstructionTime();
			int timeRemaining = SCUtil.getRemainingTime(this.getCreationTime(), (int)constructionTime);
			int speedUpCost = makerModel.getConstructionSpeedupCost();
			int gemDeduction = (int)Mathf.CeilToInt((float)speedUpCost / (float)constructionTime * (float)timeRemaining);
			if (gemDeduction > 2)
			{
				// The same arithmetic is applied to creation time, but the construction timer
				// waits the full remaining time.
				float decentage = timeRemaining / gemDeduction * 2f;
				this.setCreationTime(this.getCreationTime() - (long)decentage);
				int timeRemaining1 = SCUtil.getRemainingTime(this.getCreationTime(), (int)constructionTime);
				if (this.preConstructionCoroutine != null)
				{
					this.StopCoroutine(this.preConstructionCoroutine);
				}
				this.preConstructionCoroutine = this.StartCoroutine(this.preConstruction((float)timeRemaining1));
			}
			else
			{
				this.speedUpCurrentProcess();
			}
		}
        SCGameState.sharedGameState(true).resumePosting();
    }

	/// <summary>
	/// A newly placed building starts its construction timer and reports a placing quest action
	/// before the base class confirms the move.
	/// </summary>
	public override void confirmMoveModelAndUIObjectToLoction(GridPoint loc, Vector2 pixelPoint, bool isInventory)
	{
		if (this.isNewCreation_)
        {
			this.underConstructionScheduler();
			SCQuestManager questManager = SCGameState.sharedGameState(true).getQuestManager();
			questManager.performQuestAction(sc_kQuestAction.sc_kQuestActionMakerPlacing, this.modelObject_.getStoreKey(), 1);
		}
		base.confirmMoveModelAndUIObjectToLoction(loc, pixelPoint, isInventory);
	}

	/// <summary>
	/// Clears the running flag and stops the order timer; the construction timer is left alone.
	/// </summary>
	private void unscheduleSelectors()
	{
		this.isScheduleRunning = false;
		if (this.scheduleMakerOperationCoroutine != null)
		{
			this.StopCoroutine(this.scheduleMakerOperationCoroutine);
			this.scheduleMakerOperationCoroutine = null;
		}
	}

	/// <summary>
	/// Moves a building in the under-construction state to state 2 once its construction time has
	/// run out, stopping any pending construction timer first.
	/// </summary>
	public void checkPreConstruction()
	{
		sc_kMakerState currentState = (sc_kMakerState)this.getState();
		if (currentState == sc_kMakerState.sc_kMakerStateUnderConstruction)
		{
			long creationTime = this.getCreationTime();
			int constructionTime = this.getConstructionTime();
			int timeRemained = SCUtil.getRemainingTime(creationTime, constructionTime);
			if (timeRemained <= 0)
			{
				if (this.preConstructionCoroutine != null)
				{
					this.StopCoroutine(this.preConstructionCoroutine);
				}
				this.preConstruction1();
			}
		}
	}

	/// <summary>
	/// Checks timers after returning. Construction that is past due is finished, and a running head
	/// order whose time is up is completed, which may start the next order. Construction uses a
	/// strict &lt; 0 check, while orders use &lt;= 0.
	/// </summary>
	private void ResumeGame()
	{
		if (!this.isConstructionComplete())
		{
			long constructionTime = (long)this.getConstructionTime();
			int timeRemained = SCUtil.getRemainingTime(this.getCreationTime(), (int)constructionTime);
			if (timeRemained < 0)
			{
				this.speedUpCurrentProcess();
			}
		}
		else if (this.isScheduleRunning)
		{
			ELArray ops = this.getMakerOperations();
			SCMakerOperationModel makerOperationModel = (SCMakerOperationModel)ops.getValueAtIndex(0);
			SCVGOperationProduct operationProduct = (SCVGOperationProduct)VGObject.getObjectForKey(makerOperationModel.getMetaId());
			long processingTime = (long)operationProduct.getProcessingTime() / (long)makerOperationModel.getBoostUpFactor();
			int timeRemaining = SCUtil.getRemainingTime(this.getStartTime(), (int)processingTime);
			if (timeRemaining <= 0)
			{
				this.unscheduleSelectors();
				this.scheduleMakerOperation1();
			}
		}
	}

	private void addObjectHighlight()
	{
	}

	public override void selectObjectFroDraggingAnimation()
	{
		base.selectObjectFroDraggingAnimation();
		// The same dragging animation is also applied to the maker view's GameObject.
		SCMainController.sharedMainController(true).selectObjectForDraggingAnimation(maker.gameObject);
	}

	public override void confirmObjectPositionAnimation()
	{
		base.confirmObjectPositionAnimation();
		SCMainController.sharedMainController(true).confirmObjectPositionAnimation(maker.gameObject);
	}

	public override string getObjectName()
	{
		 return this.modelObject_.getVGObject().getName();
	}

	/// <summary>
	/// Scales the view to one with an overshooting ease over 0.4 seconds, after a random delay of
	/// 0.2 to 1 second.
	/// </summary>
	private void pop()
	{
		LeanTween.scale(maker.gameObject, Vector3.one, 0.4f).setEaseOutBack().setDelay(UnityEngine.Random.Range(0.2f, 1f));
	}

    /// <summary>
    /// Unity passes true when the app pauses and false when it resumes, so the parameter is the
    /// pause flag and timers are rebuilt on resume.
    /// </summary>
    private void OnApplicationPause(bool hasFocus)
    {
        if (!hasFocus)
        {
            this.populateSlotsFromServer();
        }
    }
}
