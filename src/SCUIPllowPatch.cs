/*
 * Drives the on-screen side of one plow patch whose data lives in an SCPllowPatch model reached
 * through modelObject_. Seeding enters through handleCollisionOnObject or resourceNeededCallback,
 * which call pllowThePatch. That method records the crop key and start time in the model and calls
 * plowCrop, which builds the crop object under the first child transform, sets its state and
 * starts a timer. The timers chain cropTimer, cropTimer1 and secondRootForCropTimer, recomputing
 * the state from the model's percent complete until no time remains. Harvesting moves the output
 * into central storage and returns the patch to idle, while speed-ups jump straight to the grown
 * look.
 */
using System;
using System.Collections;
using UnityEngine;

public class SCUIPllowPatch : SCUIObject 
{
    /// <summary>
    /// Last non-empty crop key given to setCropKey. Clearing the model's key does not erase it, so
    /// resourceNeededCallback can still seed with it and OnApplicationPause can pass it on.
    /// </summary>
    private string itemKey_;
    /// <summary>
    /// Checked first by handleCollisionOnObject. harvestCrop clears it once storage accepts the
    /// output and sets it again before returning; Initialize and playSiloAnimation also set it.
    /// </summary>
    private bool canPerformAction_;

    /// <summary>
    /// crop is the instantiated crop object and _crop is its SCCropCCB. plowCrop builds a new one
    /// only while _crop is null, which OnApplicationEnd restores.
    /// </summary>
    GameObject crop;
    public SCCropCCB _crop;
    Animator animator;
    Transform patch;

    SCPllowPatch cropModel;

    /// <summary>
    /// Handles of the two timer coroutines, kept so that a restart, a harvest or a speed-up can
    /// stop them before they fire.
    /// </summary>
    Coroutine secondRootForCropTimer_Coroutine;

    Coroutine cropTimer_Coroutine;
	public SCUIPllowPatch(SCPllowPatch modelObject_, Vector2 position):base((SCObject)modelObject_, position, 5041)
    {
        canPerformAction_ = true;
    }

    public override void Initialize (SCObject pModelObject, Vector2 position, int ZIndexOffset = 2500)
	{
        
        canPerformAction_ = true;
        // plowCrop parents crop objects to the first child, and the dragging animations move it,
        // so this must run before any seeding.
        patch = this.transform.GetChild(0);
        cropModel = (SCPllowPatch)pModelObject;
        
        base.Initialize (pModelObject, position, ZIndexOffset);
	}

    /// <summary>
    /// Finishes a collection. It clears the start time, shows the crop's completion XP 15 units
    /// left of the patch and a silo bezier animation for its output count 15 units right, both 30
    /// above, then clears the key. The storage item is looked up by the crop key, so it must be
    /// read before setCropKey("") runs.
    /// </summary>
    public void playSiloAnimation()
    {
        setHarvestTime(0);
        Vector3 pos = this.transform.position;
        SCVGCropProduct crop1 = ((SCPllowPatch)(modelObject_)).getCropProduct();
        SCVGStorageOperationProduct storageProduct = (SCVGStorageOperationProduct)VGObject.getObjectForKey(getCropKey());
        SCLevelController.sharedSCLevelController(true).updateExperienceLevel(crop1.getCompletionXp(), new Vector3(pos.x - 15f, pos.y + 30f));
        SCCentralStorageWrapper.sharedStorageWrapper(true).playAnimation(storageProduct, crop1.getOutputCount(), new Vector3(pos.x + 15f, pos.y + 30f), kBezierEffectType.kBezierEffectTypeSilo, 0f);
        this.setCropKey("");
        canPerformAction_ = true;
    }
    /// <summary>
    /// Rebuilds the view from the model. A patch with a positive start time and a crop product gets
    /// the state that matches its percent complete through plowCrop; any other patch is marked
    /// idle.
    /// </summary>
    public void populteCropState(string cropKey)
    {
        SCPllowPatch plowPatchObj = (SCPllowPatch)modelObject_;
        if (plowPatchObj.getHarvestTime() > 0)
        {
            SCVGCropProduct crop = plowPatchObj.getCropProduct();
            if (crop != null)
            {
                float percentComplete = plowPatchObj.getPercentComplete();
                int totalStates = crop.getTotalStates();
                int cropState = SCSettings.getImageNumberForPercentAndTotalCount(totalStates, percentComplete);
                plowCrop(cropState);
            }
            else
            {
                setCurrentState(sc_kPatchState.sc_kPatchStateIdle);
            }
        }
        else
        {
            setCurrentState(sc_kPatchState.sc_kPatchStateIdle);
        }
    }

    void plowCrop(int cropState)
    {
        string cropKey = getCropKey();
        // When a new crop object is built, the key must have at least three underscore-separated
        // pieces, because the third names the animator controller under Controller/.
        string[] arr = cropKey.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
        SCVGCropProduct cropProduct = ((SCPllowPatch)(modelObject_)).getCropProduct();
        int totalStates = cropProduct.getTotalStates();
        string path = SCUtil.getResourceFolderPath(cropProduct, kGResourceType.kGResourceTypeThumb);
        // The crop prefab is loaded from the "2/1" subfolder of the crop's thumb resource folder.
        string cropPrefabPath = path +  "/2/1";
       
        
        GameObject crop_cropPrefab = SCUtil.LoadGameObject(cropPrefabPath);
        

        // A crop object is built only once per planting. While _crop is set, later calls only
        // change its state, and if the prefab fails to load nothing is built.
        if (_crop == null && (crop_cropPrefab != null) )
        {
            crop = GameObject.Instantiate(crop_cropPrefab);
            crop.transform.SetParent(this.transform);
            crop.transform.localScale = Vector3.one;
            // Scale and offset are set while the object sits under this transform. The later
            // SetParent to patch keeps the world position, so the 32.5 offset is measured from
            // this object.
            crop.transform.localPosition = new Vector3(0,32.5f,0);
            crop.name = cropProduct.getName();
            _crop = crop.GetComponent<SCCropCCB>();

            animator = crop.GetComponent<Animator>();
            animator.runtimeAnimatorController = SCUtil.LoadRuntimeAnimatorController("Controller/" + arr[2]);

            crop.transform.SetParent(patch);

            this.sp_.enabled = false;

            // Registering lets SCCropOperationController reach this patch, for example when
            // decreaseCurrentProcessTime speeds up all growing crops.
            SCCropOperationController.Instance.addCropToCropsList(this);
        }

        _crop.changeState(cropState);

        // State 3 is treated as grown here, so the patch leaves the controller's list.
        // speedUpCurrentProcess takes the same step before setAnimation(3).
        if( cropState == 3)
        {
            SCCropOperationController.Instance.removeCropFromCropsList(this);
        }

        

        if (cropState < totalStates)
        {
            
            setCurrentState(sc_kPatchState.sc_kPatchStateFilled);
        }
        else
        {
            setCurrentState(sc_kPatchState.sc_kPatchStateFilled);
        }

        // The timer uses the event-adjusted processing time. With 120 and a factor of 2 the crop
        // takes 60, and a factor of 0 or 1 leaves the time unchanged.
        int processingTime = cropProduct.getProcessingTime();
        int factor = ((SCPllowPatch)(modelObject_)).getEventProcessingTimeFactor();

        if (factor > 1)
        {
            processingTime = processingTime / factor;
        }

        int remainingTime = SCUtil.getRemainingTime(getHarvestTime(), processingTime);

        // Each growth step lasts processingTime / (totalStates - 1). With 60 and 4 states that is
        // 20, so totalStates must be above 1.
        int remTimePerState = processingTime / (totalStates - 1);

        if (remainingTime > 0)
        {
            // The timer waits only until the next step boundary. With 45 remaining, 45 % 20 = 5;
            // with 40 remaining the result is 0 and a full 20 is used instead. Any earlier timer
            // is stopped so that only one chain runs.
            int timePartialState = remainingTime % remTimePerState;
            timePartialState = (timePartialState > 0) ? timePartialState : remTimePerState;

            if(cropTimer_Coroutine != null)
            {
                StopCoroutine(cropTimer_Coroutine);
            }
            cropTimer_Coroutine = StartCoroutine( cropTimer(timePartialState));
            
        }
    }



    public long getHarvestTime()
    {
        return((SCPllowPatch)modelObject_).getHarvestTime();
    }

    public sc_kPatchState getCurrentstate()
    {
        return ((SCPllowPatch)modelObject_).getCurrentstate();
    }

    public void setCropKey(string cropKey)
    {
        // An empty key still reaches the model but leaves itemKey_ unchanged.
        if (cropKey != string.Empty)
        {
            itemKey_ = cropKey;
        }
        ((SCPllowPatch)modelObject_).setCropKey(cropKey);
    }

    // ---------------------------------------------------------------------------
    /**
     * cropTimer1
     *
     * update the crop to its current state and shedule a timer for the next state
     * @return void
     */private void cropTimer1()
    {
     
		// Once _crop is null, as after OnApplicationEnd, nothing happens here and the chain stops.
		if(this._crop != null)
		{
    		SCVGCropProduct cropProduct_ = ((SCPllowPatch)modelObject_).getCropProduct();
    		float percentComplete = ((SCPllowPatch)modelObject_).getPercentComplete();
    		int totalStates = cropProduct_.getTotalStates();
    		int cropState = SCSettings.getImageNumberForPercentAndTotalCount(totalStates, percentComplete);
    		_crop.changeState(cropState);
    
    		int pt_ = totalStates;
    		// Once the state reaches the total count, setAnimation calls plowCrop again, which can
    		// start a fresh cropTimer while time remains.
    		if (cropState >= pt_)
    		{
    			setAnimation(cropState);
    		}
    
    		int processingTime = cropProduct_.getProcessingTime();
    		int eventfactor = ((SCPllowPatch)modelObject_).getEventProcessingTimeFactor();
    
    		if (eventfactor > 1)
    		{
    			processingTime = processingTime / eventfactor;
    		}
    
    
    
    		// Uses the same step arithmetic as plowCrop, but the next wait goes to
    		// secondRootForCropTimer. Each tick arms the next until the remaining time is 0 or
    		// less.
    		int remainingTime = SCUtil.getRemainingTime(this.getHarvestTime(), processingTime);
    
    		int remTimePerState = processingTime / (totalStates - 1);
    
    		if (remainingTime > 0)
    		{
    			int timePartialState = remainingTime % remTimePerState;
    			timePartialState = (timePartialState > 0) ? timePartialState : remTimePerState;
    
    			if(secondRootForCropTimer_Coroutine != null)
    			{
    				StopCoroutine(secondRootForCropTimer_Coroutine);
    			}
    			// The handle is saved in secondRootForCropTimer_Coroutine so the stop calls that
    			// use it reach this coroutine.
    			secondRootForCropTimer_Coroutine = StartCoroutine (secondRootForCropTimer(timePartialState));
    		}
		}
    }



    // ---------------------------------------------------------------------------
    /**
     * cropTimer
     *
     * shedule a timer for first phase of the current state
     * @param float dt
     * @return IEnumerator
     */private IEnumerator cropTimer(float dt = 0.0f)
    {
        // dt is the number of seconds to the next step boundary, as computed by plowCrop.
        yield return new WaitForSeconds(dt);
        cropTimer1();
			
    }



    // ---------------------------------------------------------------------------
    /**
     * secondRootForCropTimer
     *
     * callback after the first phase is done.
     * @param float dt
     * @return IEnumerator
     */private IEnumerator secondRootForCropTimer(float dt)
    {
        yield return new WaitForSeconds(dt);

        if(secondRootForCropTimer_Coroutine != null)
        {
            StopCoroutine(secondRootForCropTimer_Coroutine);
        }
        // Calls back into cropTimer1, which recomputes the state and schedules the next wait.
        cropTimer1();
    }



    /// <summary>
    /// Handles a tool dropped on the patch. An sc_crop operation seeds an idle patch if one unit of
    /// the item can be taken from central storage, and an sc_Knife operation harvests a filled
    /// patch. Any other combination, or a call while canPerformAction_ is false, returns
    /// kCollisionFail.
    /// </summary>
    public kGOperationCollisionResult handleCollisionOnObject(sc_kPllowOperationType type, SCPllowPatchOperation collidedSprite, string itemKey)
    {
        if (!canPerformAction_)
        {
            return kGOperationCollisionResult.kCollisionFail;
        }
        sc_kPatchState state = getCurrentstate();
        if (getCurrentstate() == sc_kPatchState.sc_kPatchStateIdle && type == sc_kPllowOperationType.sc_crop)
        {
            // The key is stored before consuming, so that if storage lacks the item,
            // resourceNeededCallback can still seed with itemKey_.
            setCropKey(itemKey);
            bool success = SCCentralStorageWrapper.sharedStorageWrapper(true).consumeItemForKey(itemKey, 1, transform.position);
            if (success)
            {
                this.pllowThePatch(itemKey, false);
                SCTutorialManager tutoutorialManager = SCGameState.sharedGameState(true).getTutorialManager();
                kTutorialStep step = (kTutorialStep)SCGameState.sharedGameState(true).getUser().getTutorialStep();

                if (step == kTutorialStep.kTutorialCropsSeedingAction)
                {
                    tutoutorialManager.updateCounter(step);
                }
                SoundManager.sharedSoundManager(true).playCropSeedEffect();
                SCGameState.sharedGameState(true).resumePosting();
                return kGOperationCollisionResult.kCollisionSuccess;
            }
            else
            {
                // Posting resumes here only when the main controller does not show the resource
                // need on collide. Otherwise it is left as is, and resourceNeededCallback resumes
                // it when that runs.
                if (!SCMainController.sharedMainController(true).showResourceNeedOnCollide)
                {
                    SCGameState.sharedGameState(true).resumePosting();
                }
                collidedSprite.hideOperationSprite();

                // Reports that one unit of itemKey is missing, using the not-enough-crops message
                // and passing this patch to the checker.
                SCResourceChecker checker = new SCResourceChecker(this);
                string msg = ELLocaleManager.EL_LOCAL_VALUE_CHAR("MESSAGE_NOT_ENOUGH_CROPS");
                checker.checkResourcesAvailablity(itemKey, 1, msg);
                return kGOperationCollisionResult.kCollisionResourceLow;
            }


        }


        else if (getCurrentstate() == sc_kPatchState.sc_kPatchStateFilled)
        {
            if (type == sc_kPllowOperationType.sc_Knife)
            {
                // harvestCrop returns false only when storage refuses the output, and that becomes
                // kCollisionResourceOverFlow.
                bool isHarvest = this.harvestCrop();
                if (isHarvest)
                {

                   return kGOperationCollisionResult.kCollisionSuccess;

                }
                else
                {
                    Debug.Log("no space");
                    return kGOperationCollisionResult.kCollisionResourceOverFlow;
                }

            }

        }



        return kGOperationCollisionResult.kCollisionFail;
    }

    string getCropKey()
    {
        return((SCPllowPatch)(modelObject_)).getCropKey();
    }

    bool harvestCrop()
    {
        // An idle or not yet grown patch reports success without doing anything, so a repeated tap
        // is not read as a storage overflow.
        if (getCurrentstate() == sc_kPatchState.sc_kPatchStateIdle || !((SCPllowPatch)modelObject_).isFullyGrown())
        {
            return true; // dont tap multiple times again.
        }
        // Posting stops before storage is touched. It is resumed in this method only if storage
        // refuses the output.
        SCGameState.sharedGameState(true).stopPosting();
        SCVGCropProduct crop = ((SCPllowPatch)modelObject_).getCropProduct();

        bool success = SCCentralStorageWrapper.sharedStorageWrapper(true).checkAndAddItem(getCropKey(), crop.getOutputCount(), transform.position, false);

        if (!success)
        {
            SCGameState.sharedGameState(true).resumePosting();
            return false;
        }

        canPerformAction_ = false;

        // Undoes the +1 that pllowThePatch added to the farm's seed count for this crop.
        if (getCropKey() != string.Empty)
        {
            SCGameState.sharedGameState(true).getFarmManager().getCurrentFarm().updateseedCountForCrop(getCropKey(), -1);
        }

        SCTutorialManager tutoutorialManager = SCGameState.sharedGameState(true).getTutorialManager();
        kTutorialStep step = (kTutorialStep)SCGameState.sharedGameState(true).getUser().getTutorialStep();

        if (step == kTutorialStep.kTutorialCropsHarvestingAction)
        {
            tutoutorialManager.updateCounter(step);
        }

        SCQuestManager questManager = SCGameState.sharedGameState(true).getQuestManager();
        questManager.performQuestAction(sc_kQuestAction.sc_kQuestActionCropHarvest, getCropKey(), 1);

        // The patch is marked idle and the crop is shown in state 4. harvestCrop itself leaves the
        // crop key and start time in the model; playSiloAnimation is what clears them.
        setCurrentState(sc_kPatchState.sc_kPatchStateIdle);

        _crop.changeState(4);
        
        canPerformAction_ = true;

        SoundManager.sharedSoundManager(true).playCropHarvestEffect();
         
        // Both timers are stopped so that a pending tick cannot redraw the harvested crop.
        if(cropTimer_Coroutine != null)
        {
            StopCoroutine(cropTimer_Coroutine);
        }
        if(secondRootForCropTimer_Coroutine != null)
        {
            StopCoroutine(secondRootForCropTimer_Coroutine);
        }

        SCMainController.sharedMainController(true).checkAndGenerateTool(this.transform.position);

        return true;

    }

    /// <summary>
    /// Answers a resource request. On a true result one unit of itemKey_ is consumed and the patch
    /// is seeded as a shortcut, with the same tutorial and sound steps as a direct seed. If the
    /// result is false or consuming still fails, the model's key is cleared while itemKey_ keeps
    /// it, and posting resumes.
    /// </summary>
    public override void resourceNeededCallback(bool result, int gemUsed)
    {
        Debug.Log("Resource Needed CallBack");

        if (result)
        {
            bool success = SCCentralStorageWrapper.sharedStorageWrapper(true).consumeItemForKey(itemKey_, 1, transform.position);
            if (success)
            {
                this.pllowThePatch(itemKey_, true);
                SCTutorialManager tutoutorialManager = SCGameState.sharedGameState(true).getTutorialManager();
                kTutorialStep step = (kTutorialStep)SCGameState.sharedGameState(true).getUser().getTutorialStep();
                if (step == kTutorialStep.kTutorialCropsSeedingAction)
                {
                    tutoutorialManager.updateCounter(step);
                }
                SoundManager.sharedSoundManager(true).playCropSeedEffect();
                SCMainController.sharedMainController(true).createAttributeWindow(Vector3.zero);
                SCGameState.sharedGameState(true).resumePosting();
                return;
            }
        }
        setCropKey("");
        SCGameState.sharedGameState(true).resumePosting();
    }

    /// <summary>
    /// Returns the crop object's name only while the patch is filled and below 100 percent;
    /// otherwise it returns an empty string.
    /// </summary>
    public override string getObjectName()
    {
        if(getCurrentstate() == sc_kPatchState.sc_kPatchStateFilled)
        {
            if(cropModel.getPercentComplete() < 100)
                return crop.name;
		
        }
		return "";
    }

    /// <summary>
    /// Collects the crop through playSiloAnimation and shows the given state. It then drops _crop
    /// so that the next plowCrop builds a new crop object.
    /// </summary>
    public void OnApplicationEnd(int state)
    {

        playSiloAnimation();
        _crop.changeState(state);
        _crop = null;
    }
    


    // ---------------------------------------------------------------------------
    /**
     * pllowThePatch
     *
     * switch sprite and go to filled state of patch
     * @return void
     */private void pllowThePatch(string itemkey , bool isShortCut)
    {
        // A filled patch is left alone, so a second seeding call cannot plant over a growing crop.
        if (getCurrentstate() == sc_kPatchState.sc_kPatchStateFilled)
        {
            return;
        }


        setCropKey(itemkey);
        // Counted as seeded until harvestCrop lowers it again.
        SCGameState.sharedGameState(true).getFarmManager().getCurrentFarm().updateseedCountForCrop(itemkey, 1);
        // The server time becomes the start time that getRemainingTime measures from.
        long serverTime = VGGameLoader.sharedInstance().getServerTime();

        setHarvestTime(serverTime);
        SCQuestManager questManager = SCGameState.sharedGameState(true).getQuestManager();
        questManager.performQuestAction(sc_kQuestAction.sc_kQuestActionCropSeed, itemkey, 1);

        // Starts the crop at state 1 and begins the timer chain.
        this.plowCrop(1);
        
    }

    // ---------------------------------------------------------------------------
    /**
     * setHarvestTime
     *
     * set the harvest time of the patch
     * @param long time
     * @return void
     */private void setHarvestTime(long time)
    {
        ((SCPllowPatch)modelObject_).setHarvestTime(time);
        // Each change to the start time is also handed to SCDeltaManager as a patch object.
        SCDeltaManager.sharedDeltaManager(true).addObject(modelObject_, sc_kObjectType.sc_kObjectTypePatch);
    }

    // ---------------------------------------------------------------------------
    /**
     * setCurrentState
     *
     * set the state of the plow
     * @param sc_kPatchState state
     * @return void
     */private void setCurrentState(sc_kPatchState state)
    {
        ((SCPllowPatch)modelObject_).setCurrentState(state);
    }

    /// <summary>
    /// Finishes growth at once by moving the start time earlier by the remaining seconds, so a
    /// start of 1000 with 30 remaining becomes 970. The timers stop, the patch leaves the growing
    /// list, and setAnimation(3) shows the grown state.
    /// </summary>
    public override void speedUpCurrentProcess()
    {
        SCPllowPatch plowPatch = (SCPllowPatch)modelObject_;
        int processingTime = plowPatch.getCropProduct().getProcessingTime();
        int factor = ((SCPllowPatch)modelObject_).getEventProcessingTimeFactor();

        if (factor > 1)
        {
            processingTime = processingTime / factor;
        }

        int remainingTime = SCUtil.getRemainingTime(plowPatch.getHarvestTime(), processingTime);

        setHarvestTime(plowPatch.getHarvestTime() - remainingTime);
        if(cropTimer_Coroutine != null)
        {
            StopCoroutine(cropTimer_Coroutine);
        }
        if(secondRootForCropTimer_Coroutine != null)
        {
            StopCoroutine(secondRootForCropTimer_Coroutine);
        }

        SCCropOperationController.Instance.removeCropFromCropsList(this);

        setAnimation(3);
        
    }

    public override void decreaseCurrentProcessTime()
    {
        SCCropOperationController.Instance.speedUpAllGorwingCrops();
    }

    /// <summary>
    /// Marks the patch filled and calls plowCrop with the state, which redraws the crop and may
    /// restart cropTimer. changeState is then applied once more.
    /// </summary>
    void setAnimation(int cropState)
    {

        setCurrentState(sc_kPatchState.sc_kPatchStateFilled);
        plowCrop(cropState);
			
        _crop.changeState(cropState);
    }


    /// <summary>
    /// Picks the image used for touch hit-testing. It returns the front-left image while idle or
    /// below 50 percent, "cropTouchDummy" when the crop's key is in the game constants' touch list,
    /// and the front-left image otherwise.
    /// </summary>
    public string getStaticImageForTouchDetection()
    {
        Debug.Log("get static image for touch detection");
        if (getCurrentstate() == sc_kPatchState.sc_kPatchStateIdle)
        {
            return modelObject_.getImagesPath(sc_kObjectOrientation.sc_kObjectOrientationFrontLeft);
        }

        SCVGCropProduct cropProduct_ = ((SCPllowPatch)modelObject_).getCropProduct();
        float percentComplete = ((SCPllowPatch)modelObject_).getPercentComplete();

        if (percentComplete < 50)
        {
            return modelObject_.getImagesPath(sc_kObjectOrientation.sc_kObjectOrientationFrontLeft);
        }

        ELArray cropsList = SCGameConstants.sharedGameConstants(true).getCropsListStaticImagesTouch();
        int length = cropsList.count();

        for (int i = 0; i < length; i++)
        {
			if ((string)cropsList.getValueAtIndex(i).getDynValue() == cropProduct_.getKey())
            {
                return "cropTouchDummy";
            }
        }
        return modelObject_.getImagesPath(sc_kObjectOrientation.sc_kObjectOrientationFrontLeft);
    }

    public override void selectObjectFroDraggingAnimation()
    {
        base.selectObjectFroDraggingAnimation();
        // The main controller animates the first child, the same transform that crop objects are
        // parented to.
        SCMainController.sharedMainController(true).selectObjectForDraggingAnimation(this.transform.GetChild(0).gameObject);
    }

    public override void confirmObjectPositionAnimation()
    {
        base.confirmObjectPositionAnimation();
        SCMainController.sharedMainController(true).confirmObjectPositionAnimation(this.transform.GetChild(0).gameObject);
    }

    /*
     * When the application loses focus, refresh the crop state from the
     * model object so the scene shows the current growth state.
     */
    private void OnApplicationPause(bool hasFocus)
    {
        // Unity passes false when the app resumes from a pause, so the view is rebuilt from the
        // model on resume.
        if (!hasFocus)
        {
            populteCropState(itemKey_);
        }
    }


    
} // class ENDS
