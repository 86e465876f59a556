/*
 * Runs the lifecycle of a single mine, whose state lives in one SCMoleMineModel held in
 * modelObject_. The mine goes from none to free once the user's level reaches the configured
 * unlock level. startProcessing moves it to processing: it spends dynamite, rolls rewards and
 * records a start time. It becomes completed once server time passes start time plus wait time. It
 * returns to free after the last reward entry is collected. handleTouchOnMoleMine dispatches on
 * the current state. Most state changes are queued to SCDeltaManager between stopPosting and
 * resumePosting, and all configuration lookups return -1 or null when the mole mine constants are
 * missing.
 */
using System;
using UnityEngine;
using LitJson;

public class SCMoleMineManager   {
	/// <summary>
	/// Null until loadMoleMine, loadModelFromServer or unlockMoleMine creates it; the other methods
	/// dereference it without a check, so one of those must run first.
	/// </summary>
	private SCMoleMineModel modelObject_;

	public SCMoleMineManager()
	{
		modelObject_ = null;
	}

	/// <summary>
	/// The state computed from the user's level is applied only when a fresh model is created; an
	/// existing model, for example one parsed by loadModelFromServer, keeps its own state.
	/// </summary>
	public void loadMoleMine()
	{
		kMoleMineState 	moleMineState 		= kMoleMineState.kMoleMineStateNone;
		int 			moleMineLockedLevel = getMoleMineUnlockLevel();
		int				userLevel			= SCGameState.sharedGameState().getUser().getLevel();
		// Example: unlock level 10 with user level 12 gives Free, and user level 8 stays None. If
		// the constants are missing the unlock level is -1, so any user level passes.
		if(userLevel >= moleMineLockedLevel)
		{
			moleMineState = kMoleMineState.kMoleMineStateFree;
		}

		if(modelObject_ == null)
		{
			modelObject_ = new SCMoleMineModel();
			modelObject_.setMineState(moleMineState);
		}
		else
		{
			moleMineState = modelObject_.getMineState();
		}

		// Add to grid
		addMoleMineToGrid();

		// Only a processing mine needs its countdown scheduled or its completion detected when it
		// loads.
		if(moleMineState == kMoleMineState.kMoleMineStateProcessing)
		{
			checkRemainingProcessTime();
		}

	}

	/// <summary>
	/// Parses the server map only when no model exists yet, and ignores the input otherwise. It
	/// returns true in every case; a parse failure is only logged.
	/// </summary>
	public bool loadModelFromServer(ELMap jsonMap)
	{
		if(modelObject_ == null)
		{
			modelObject_ = new SCMoleMineModel();
			bool isValid = modelObject_.populateMineModel(jsonMap);
			if(!isValid)
			{
				SC.Log("loadModelFromServer -- Something went wrong and Model is not parsed");
			}
		}
		return true;
	}

	/// <summary>
	/// Places the shared SCUIMoleMine at the model's grid x and y and hands it the model, so
	/// modelObject_ must already be set.
	/// </summary>
	public void addMoleMineToGrid()
	{
		Vector3 positionInMap = modelObject_.getPositionOnGrid();
		SCUIMoleMine scUIObject  = SCMainController.sharedMainController().sCUIMoleMine;
		scUIObject.Initialize(modelObject_, new Vector2(positionInMap.x, positionInMap.y), 5041);
		scUIObject.replaceImagewithCCbi(false);
	}

	/// <summary>
	/// Marks the mine completed, plays the UI animation if the UI object exists, and queues the
	/// model for the delta sync.
	/// </summary>
	public void setMineOperationDone()
	{
		modelObject_.setMineState(kMoleMineState.kMoleMineStateCompleted);

		SCUIMoleMine scUIObject  = SCMainController.sharedMainController().sCUIMoleMine;
		if(scUIObject)
		{
			scUIObject.playAnimation();
		}

		SCDeltaManager.sharedDeltaManager().addObject(modelObject_, sc_kObjectType.sc_kObjectTypeMoleMine);

	}

	/// <summary>
	/// Backdates the start time by the full wait, so start plus wait equals now and the mine counts
	/// as finished. For example, server time 5000 with a wait of 600 gives a start of 4400. It then
	/// cancels the countdown, unfocuses the camera, closes the attribute window and completes the
	/// mine.
	/// </summary>
	public void speedUpCurrentProcess()
	{
		long serverTimeNow = VGGameLoader.sharedInstance().getServerTime();
		int	totalWaitTime  = getWaitTime(modelObject_.getDynamiteCount());
		long startTime 	   = serverTimeNow - totalWaitTime;
		modelObject_.setStartTime(startTime);

		SCMainController mainController = SCMainController.sharedMainController();
		SCUIMoleMine scUIObject  = mainController.sCUIMoleMine;
		// Call unschedule for Mole Mine
		if(scUIObject != null && scUIObject.sp_ !=null)
		{
			SCMoleMine mine = scUIObject.sp_.GetComponentInChildren<SCMoleMine>();
			if(mine)
			{
				mine.unScheduleMoleMine();
			}
		}

		// Finally unfocus camera from mine
		mainController.UnfocusCameraFromTarget();

		mainController.removeAttributeWindow(false);
		
		setMineOperationDone();
	}

	public void decreaseCurrentProccesingTime()
	{
	}

	/// <summary>
	/// The bubble position is the UI object's position raised by 120 units. A locked mine shows a
	/// bubble naming the unlock level. A free mine opens the intro popup until that tutorial step
	/// is done, and the normal popup after that. A completed mine pays out one reward. A processing
	/// mine either completes at once or opens the attribute window.
	/// </summary>
	public void handleTouchOnMoleMine(Vector3 pixelPoint)
	{
		SCMainController mainController = SCMainController.sharedMainController();
		SCUIMoleMine scUIObject  = mainController.sCUIMoleMine;

		Vector3 pos = scUIObject.transform.position;
		// The two-argument Vector3 constructor sets z to 0.
		pos = new Vector3(pos.x, pos.y + 120.0f);

		int moleMineLockedLevel = getMoleMineUnlockLevel();


		// Stage - 1 Check Level of user
		// Stage - 2 Open Popup With Info Buttons.
		int userLevel = SCGameState.sharedGameState().getUser().getLevel();
		if(userLevel < moleMineLockedLevel)
		{
			string bubbleString = string.Format(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_MINE_UNLOCK_BUBBLE_MESSAGE), moleMineLockedLevel);
			mainController.addBubbleLabel(bubbleString, pos);
			return;
		}

		kMoleMineState mineState = modelObject_.getMineState();
		if(mineState == kMoleMineState.kMoleMineStateFree)
		{
			// show popup to kick of mine process here..
			SCTutorialManager tutorialManager 	= SCGameState.sharedGameState().getTutorialManager();
			bool			  doneMoleMineIntro = tutorialManager.isDone(kTutorialStep.kTutorialMoleMineIntro);
			if(!doneMoleMineIntro)
			{
				SCMoleMineIntroPopUp popUp = SCMoleMineIntroPopUp.getInstance();
				if(popUp != null)
				{
					SCGameState.sharedGameState().getPopUpManager().addAndShowPopUp(popUp);
				}

			}
			else
			{
				SCMoleMinePopUp		 popUp 					= SCMoleMinePopUp.getInstance();
				SC.Log("MoleMine handleTouchOnMoleMine");
				if(popUp != null)
				{
					SCGameState.sharedGameState().getPopUpManager().addAndShowPopUp(popUp);
				}
			}
		}
		else if(mineState == kMoleMineState.kMoleMineStateCompleted)
		{
			// User can award the mine product here based on the used dynamites..
			awardUserWithMineOutputProduct();
		}
		else if(mineState == kMoleMineState.kMoleMineStateProcessing )
		{
			long serverTimeNow = VGGameLoader.sharedInstance().getServerTime();
			long startTime 	   = modelObject_.getStartTime();
			int	totalWaitTime  = getWaitTime(modelObject_.getDynamiteCount());
			long timeWhenDone  = startTime + totalWaitTime;

			// Example: start 1000 with a wait of 300 finishes at 1300, so a touch at 1300 or later
			// completes the mine instead of opening the window.
			if(timeWhenDone <= serverTimeNow)
			{
				SCGameState.sharedGameState().stopPosting();
				setMineOperationDone();
				SCGameState.sharedGameState().resumePosting();
			}
			else
			{
				// Here we can do something like Start Attribute window.
				SoundManager.sharedSoundManager().playMineSelectEffect();
				mainController.createAttributeWindow(pixelPoint);
			}
		}

	}

	/// <summary>
	/// Ignored when there is no model or the mine is already processing. It rolls itemCount
	/// rewards, queues the model, consumes itemCount of the dynamite item, then starts the
	/// countdown and plays the animation.
	/// </summary>
	public void startProcessing(string dynamiteKey, int itemCount)
	{
		if(modelObject_ == null || modelObject_.getMineState() == kMoleMineState.kMoleMineStateProcessing)
		{
			return;
		}

		SCCustomProbabilyManager probabilyManager 	= new SCCustomProbabilyManager();
		// getOutPutItemsProbMapR adds the probabilities up into this through its ref argument.
		double					 sumProbRef			= 0;
		ELMap					 globalProbMapOrig  = getOutPutItemsProbMapR(ref sumProbRef);
		long 					 serverTimeNow 		= VGGameLoader.sharedInstance().getServerTime();

		SCGameState.sharedGameState().stopPosting();

		// Drops any rewards left from the previous run before the new rolls are added.
		modelObject_.deleteRewardMap();

		for (int i = 0; i < itemCount; i++) 
		{
			// For each roll, the manager's map is adjusted by how often each key was already
			// picked. The base map is the fallback when that returns null.
			ELMap	updatedProbMap		=   probabilyManager.getUpdatedProbMapAccordingToUsedCountR(globalProbMapOrig, kProbablityFeature.kProbablityFeatureMoleMine, sumProbRef, false);
			if(updatedProbMap == null)
			{
				updatedProbMap = globalProbMapOrig;
			}

			if(updatedProbMap == null)
			{
				continue;
			}

			string 	sortedKey 			= 	SCUtil.getByProbability(updatedProbMap);

			// An empty key means nothing was picked in this roll. Start time, dynamite count and
			// the processing state are set only inside this branch, so they change only when at
			// least one roll yields a key.
			if(sortedKey != string.Empty)
			{
				probabilyManager.updateItemsProbablityUsedCount(kProbablityFeature.kProbablityFeatureMoleMine, sortedKey, 1);

				// The rolled key is split at its last "_"; for example "abc_4" gives item key
				// "abc" and count 4.
				string	extractItemKey 		= 	truncateAndGetItemKey(sortedKey, "_");
				int 	extractItemCount	= 	truncateAndGetItemCount(sortedKey, "_");

				modelObject_.addRewardMeta(extractItemKey, extractItemCount);
				modelObject_.setStartTime(serverTimeNow);
				// The stored count is itemCount, which is the same number getWaitTime and
				// speedUpCost later use as their lookup key.
				modelObject_.setDynamiteCount(itemCount);
				modelObject_.setMineState(kMoleMineState.kMoleMineStateProcessing);
			}
		}

		SCDeltaManager.sharedDeltaManager().addObject(modelObject_, sc_kObjectType.sc_kObjectTypeMoleMine);

		SCCentralStorageWrapper storageWrapper = SCCentralStorageWrapper.sharedStorageWrapper();


		storageWrapper.consumeItemForKey(dynamiteKey, itemCount, Vector2.zero);
		SCGameState.sharedGameState().resumePosting();
		checkRemainingProcessTime();

		SCUIMoleMine scUIObject  = SCMainController.sharedMainController().sCUIMoleMine;
		if(scUIObject)
		{
			scUIObject.playAnimation();
		}

	}

	/// <summary>
	/// Does nothing unless the game is in offline mode. Remaining time is start plus wait minus
	/// now: start 1000, wait 300 and now 1100 give an elapsed time of 100, which schedules a
	/// countdown of 200.
	/// </summary>
	public void checkRemainingProcessTime()
	{
		if(SCGameState.sharedGameState().getGameMode() == sc_kGameMode.kGameModeOffline)
		{
			SCGameState.sharedGameState().stopPosting();

			long serverTimeNow = VGGameLoader.sharedInstance().getServerTime();
			long startTime 	   = modelObject_.getStartTime();
			int	totalWaitTime  = getWaitTime(modelObject_.getDynamiteCount());

			long elapsedTime   = serverTimeNow - startTime;
			// This holds the absolute finish time, not a duration.
			long waitTime	   = startTime + totalWaitTime;


			// If getWaitTime returned -1, any elapsed time of zero or more passes this check and
			// the mine completes at once.
			if(elapsedTime >= totalWaitTime)
			{
				// Done with mine operation
				setMineOperationDone();
			}
			else
			{
				// Setup a counter on Mine
				SCMainController mainController = SCMainController.sharedMainController();
				SCUIMoleMine scUIObject  = mainController.sCUIMoleMine;
				// Call schedule for Mole Mine
				if(scUIObject != null && scUIObject.sp_ !=null)
				{
					SCMoleMine mine = scUIObject.gameObject.GetComponentInChildren<SCMoleMine>();
					if(mine)
					{
						mine.scheduleMoleMine(waitTime - serverTimeNow); // 	based on remaining time
					}
				}

			}
			SCGameState.sharedGameState().resumePosting();
		}

	}

	/// <summary>
	/// Pays out only the first entry of the reward map on each call, so each touch on a completed
	/// mine collects one entry.
	/// </summary>
	public void awardUserWithMineOutputProduct()
	{

		ELMap mineRewardMap = modelObject_.getRewardMeta();
		if(mineRewardMap == null)
		{
			return;
		}

		ELArray keys		= mineRewardMap.getAllKeysN();
		if(keys == null)
		{
			return;
		}

		bool	rewardedOneRes			= false;
		// The entry count is taken before deletion; when it is 1 or less, this collection empties
		// the map and the mine goes back to Free. With 3 entries the mine stays completed and only
		// the output icon is removed.
		int 	mineOutPutItemCount 	= keys.count();

		SCGameState.sharedGameState().stopPosting();
		int 	itemIndexToSitPos			= 0;
		int 	mineOutPutCount 			= 0;
		string 	mineOutPuItemKey 			= keys.getStringValueAtIndex(itemIndexToSitPos, string.Empty);
		// Reward map keys are split at the last "-", and the part before it is matched against the
		// literal keys below.
		string	extractItemKey				= truncateAndGetItemKey(mineOutPuItemKey, "-");
		// An empty first key leaves rewardedOneRes false, so only the delta sync and the resume
		// run.
		if(mineOutPuItemKey.Length > 0)
		{

			mineOutPutCount = mineRewardMap.getIntValueForKey(mineOutPuItemKey, 0);

			Vector3 mineWorkerPos = SC_MineWorker.instance.getMineWorkerPosition();

            // Two literal keys are paid straight into currency, gems here and coins below, with a
            // matching bezier effect. Every other key goes to storage.
            if(extractItemKey == "2_1_1")
			{
				rewardedOneRes = true;
				SoundManager.sharedSoundManager().playCoinsCollectEffect();
				
				SCBezierEffectControlLayer effectLayer = (SCBezierEffectControlLayer) new GameObject().AddComponent(typeof(SCBezierEffectControlLayer));
				effectLayer.createBezierStars(mineWorkerPos, mineOutPutCount, kBezierEffectType.kBezierEffectTypeBuck, "Common/gem_icon", 1.2f);
				SCMainController.sharedMainController().updateAndLogCurrency(mineOutPutCount, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemGem, "MINEREWARD");

			}
            else if(extractItemKey == "2_2_1")
            {
                rewardedOneRes = true;
                SoundManager.sharedSoundManager().playCoinsCollectEffect();
				
                SCBezierEffectControlLayer effectLayer = (SCBezierEffectControlLayer) new GameObject().AddComponent(typeof(SCBezierEffectControlLayer));
				effectLayer.createBezierStars(mineWorkerPos, mineOutPutCount, kBezierEffectType.kBezierEffectTypeCoin, "Common/coin_icon", 1.2f);
                SCMainController.sharedMainController().updateAndLogCurrency(mineOutPutCount, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemCoin, "MINEREWARD");
            }
            else
            {
				// Storage can refuse the item. The entry is then not deleted and stays in the
				// model for a later touch.
				rewardedOneRes = SCCentralStorageWrapper.sharedStorageWrapper().checkAndAddItem(extractItemKey, mineOutPutCount, mineWorkerPos, true);
				if(rewardedOneRes)
				{
					SoundManager.sharedSoundManager().playCollectProductEffect();

					//perform quest task for collecting 
					SCQuestManager questManager = SCGameState.sharedGameState().getQuestManager();
					// The quest progress is 1 per collection, whatever the amount collected.
					questManager.performQuestAction(sc_kQuestAction.sc_kQuestActionCollectOreFromMine, Constants.KEY_COLLECT_ACTION, 1);
					
					//Check and generate tool if required
					SCMainController.sharedMainController().checkAndGenerateTool(new Vector2(mineWorkerPos.x + 30, mineWorkerPos.y + 50));

					SCVGOperationProduct collectedObject = (SCVGOperationProduct)VGObject.getObjectForKey(extractItemKey);
					if(collectedObject != null)
					{
						int mineCompletionXp = collectedObject.getCompletionXp();
						if(mineCompletionXp > 0)
						{
							// XP is the product's completion XP times the amount; for example 5 XP
							// times 4 items gives 20.
							SCLevelController.sharedSCLevelController().updateExperienceLevel(mineCompletionXp * mineOutPutCount, new Vector3(mineWorkerPos.x - 100.0f, mineWorkerPos.y));
						}
					}

				}
            }

		}

		if(rewardedOneRes)
		{
			// The entry is deleted only after a successful payout.
			modelObject_.deleteRewardForKey(mineOutPuItemKey);
			SCAnalyticsManager.sharedSCAnalyticsManager().Log("MINECOLLECT"+extractItemKey);

			SCUIMoleMine scUIObject  = SCMainController.sharedMainController().sCUIMoleMine;
			if(scUIObject)
			{
				bool completedMineProcess = false;
				if(mineOutPutItemCount <= 1)
				{
					// Clearing all mines
					modelObject_.setMineState(kMoleMineState.kMoleMineStateFree);
					scUIObject.playAnimation();
					completedMineProcess = true;
				}
				scUIObject.removeOutPutIconAndPlayConfettiEffect(completedMineProcess);
			}
			

		}
			
		// The model is queued for sync even when nothing was awarded.
		SCDeltaManager.sharedDeltaManager().addObject(modelObject_, sc_kObjectType.sc_kObjectTypeMoleMine);
		SCGameState.sharedGameState().resumePosting();

	}

	/// <summary>
	/// Creates the model if needed and forces the Free state, whatever the previous state was.
	/// </summary>
	public void unlockMoleMine()
	{
		if(modelObject_ == null)
		{
			modelObject_ = new SCMoleMineModel();
		}
		modelObject_.setMineState(kMoleMineState.kMoleMineStateFree);

		SCUIMoleMine scUIObject  = SCMainController.sharedMainController().sCUIMoleMine;
		if(scUIObject)
		{
			scUIObject.playAnimation();
		}

	}

	#region Getters and Setters
	/// <summary>
	/// Follows the mole mine constants, then "dynamite_and_cost_info", then the entry keyed by the
	/// dynamite count as text (3 becomes "3"), then "speed_up_cost". It returns -1 if any level is
	/// missing.
	/// </summary>
	public int speedUpCost(int dynamiteCount) 
	{
		string		dynamiteCountStr		=	dynamiteCount.ToString();
		ELMap		moleMineConstantMap		=   SCUtil.getGameConstants().getMoleMineConstants();
		if(moleMineConstantMap == null )
		{
			return -1;
		}

		ELMap		dynamiteTypeToCostMap	=	(ELMap)moleMineConstantMap.getValueForKey("dynamite_and_cost_info");
		if(dynamiteTypeToCostMap == null )
		{
			return -1;
		}


		ELMap		dynamiteUseageInfo		=	(ELMap)dynamiteTypeToCostMap.getValueForKey(dynamiteCountStr);
		if(dynamiteUseageInfo == null)
		{
			return -1;
		}

		int			costToSpeedUp			= dynamiteUseageInfo.getIntValueForKey("speed_up_cost", -1);

		return costToSpeedUp;
	}

	/// <summary>
	/// Same lookup path as speedUpCost but reads "wait_time". The value is added to server time, so
	/// it uses the same units.
	/// </summary>
	public int getWaitTime(int dynamiteCount) 
	{
		string		dynamiteCountStr		=	dynamiteCount.ToString();
		ELMap		moleMineConstantMap		=   SCUtil.getGameConstants().getMoleMineConstants();
		if(moleMineConstantMap == null )
		{
			return -1;
		}
		
		ELMap		dynamiteTypeToCostMap	=	(ELMap)moleMineConstantMap.getValueForKey("dynamite_and_cost_info");
		if(dynamiteTypeToCostMap == null )
		{
			return -1;
		}
		
		
		ELMap		dynamiteUseageInfo		=	(ELMap)dynamiteTypeToCostMap.getValueForKey(dynamiteCountStr);
		if(dynamiteUseageInfo == null)
		{
			return -1;
		}

		int			waitTime				= dynamiteUseageInfo.getIntValueForKey("wait_time", -1);
		
		return waitTime;
	}

	/// <summary>
	/// Returns -1 when the constants or the key are missing.
	/// </summary>
	public int getMoleMineUnlockLevel() 
	{
		ELMap		moleMineConstantMap		=   SCUtil.getGameConstants().getMoleMineConstants();
		if(moleMineConstantMap == null )
		{
			return -1;
		}


		int			moleMineLockLevel		= moleMineConstantMap.getIntValueForKey("unlock_level", -1);
		return moleMineLockLevel;

	}
	

	public int getMaxDynamiteUseLimit()
	{
		ELMap		moleMineConstantMap		=   SCUtil.getGameConstants().getMoleMineConstants();
		if(moleMineConstantMap == null )
		{
			return -1;
		}
		
		
		int			maxDynamiteUseLimitCount  = moleMineConstantMap.getIntValueForKey("max_dynamite_limit", -1);
		return maxDynamiteUseLimitCount;
	}

	public int getMinDynamiteUseLimit()
	{
		ELMap		moleMineConstantMap		=   SCUtil.getGameConstants().getMoleMineConstants();
		if(moleMineConstantMap == null )
		{
			return -1;
		}
		
		
		int			minDynamiteUseLimitCount  = moleMineConstantMap.getIntValueForKey("min_dynamite_limit", -1);
		return minDynamiteUseLimitCount;
	}

	/// <summary>
	/// Returns the raw "items_prob_map" from the constants, or null.
	/// </summary>
	public ELMap getOutPutItemsProbMap()
	{
		ELMap		moleMineConstantMap		=   SCUtil.getGameConstants().getMoleMineConstants();
		if(moleMineConstantMap == null )
		{
			return null;
		}
		ELMap		itemsProbMap			= (ELMap)moleMineConstantMap.getValueForKey("items_prob_map");

		return itemsProbMap;
	}

	/// <summary>
	/// Copies each non-empty key into a new map as an ELDouble and adds each probability onto
	/// sumProbRef, so the caller must start it at 0. A missing value counts as 0. For example,
	/// {a:0.6, b:0.4} adds 1.0.
	/// </summary>
	public ELMap getOutPutItemsProbMapR(ref double sumProbRef)
	{

		ELMap		itemsProbMap			= getOutPutItemsProbMap();
		if(itemsProbMap == null)
		{
			return null;
		}

		ELArray   	keys = itemsProbMap.getAllKeysN();
		if(keys == null)
		{
			return null;
		}

		ELMap resultMap		  		= new ELMap();
		int keyCount        		= keys.count();
		for(int i = 0; i < keyCount; i++)
		{
			string key = keys.getStringValueAtIndex(i, string.Empty);
			if (key != string.Empty)
			{
				double probability = itemsProbMap.getDoubleValueForKey(key, 0);
				sumProbRef += probability;
				resultMap.setKeyValue( key, new ELDouble(probability));
			}
		}

		return resultMap;
	}

	public string getMoleMineName()
	{
		return ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_MOLE_MINE_NAME_TEXT);
	}

	public string getMoleMineImage()
	{
		return "Common/mole_icon";
	}

	public kGPremiumItemType getCurrencyType()
	{
		return kGPremiumItemType.kItemGem;
	}

	public SCMoleMineModel getMineModelObject()
	{
		return modelObject_;
	}
	#endregion

	#region Utils
	/// <summary>
	/// Parses the text after the last separator; "abc_12" gives 12. An empty input or a trailing
	/// separator gives 0. Without a separator the index becomes 0, so the first character is
	/// dropped. Non-numeric text makes int.Parse throw FormatException.
	/// </summary>
	public int truncateAndGetItemCount(string itemKey, string separator)
	{
		if(itemKey == string.Empty)
		{
			return 0;
		}

		int startIndexOfCount 	= itemKey.LastIndexOf(separator);
		if(startIndexOfCount < 0)
		{
			startIndexOfCount = 0;
		}
		string itemKeyCount		= itemKey.Substring(startIndexOfCount+1);
		if(itemKeyCount == string.Empty)
		{
			return 0;
		}

		int itemCount			= int.Parse(itemKeyCount);
		return itemCount;
	}

	/// <summary>
	/// Returns the text before the last separator; "abc_12" gives "abc". Without a separator the
	/// index becomes 0, so the result is empty.
	/// </summary>
	public string truncateAndGetItemKey(string itemKey, string separator)
	{
		if(itemKey == string.Empty)
		{
			return string.Empty;
		}

		int endIndexOfkey 			= itemKey.LastIndexOf(separator);
		if(endIndexOfkey < 0)
		{
			endIndexOfkey = 0;
		}

		string key =  itemKey.Substring(0, endIndexOfkey);

		return key;
	}

	#endregion
}
