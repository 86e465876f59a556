/*
 * Tracks achievement quests. Definitions come from VGObject.getCategory(2, 3), filtered by the
 * bundled version and sorted by sorting order into sortedQuestVGItems_. Those the user's level
 * unlocks are then grouped by action type in typeBasedUnlockedVGItems_. Player progress lives in
 * SCQuestModel objects kept in two maps keyed by meta id, one for time-based quests and one for
 * the rest. performQuestAction raises counts and moves quests from In progress to Claimable, and
 * claimRewardsOfQuest pays the stage reward and advances the stage or marks the quest Claimed.
 * completedAchievements and totalAchievements feed the status string.
 */
using System;
using UnityEngine;
using LitJson;


public class SCQuestManager  {
	
	private ELMap 			normalQuestsMap_;
	private ELMap 			timeBasedQuestsMap_;
	/// <summary>
	/// Only a flag: runTimerSchedule sets it and unscheduleAllSchedulers clears it.
	/// </summary>
	private bool			isTimeSchedularRunning;
	private ELArray 		sortedQuestVGItems_;
	/// <summary>
	/// Maps the action type as an int to an ELArray of unlocked quest items, which is what
	/// performQuestAction searches.
	/// </summary>
	private ELMapI 			typeBasedUnlockedVGItems_;
	
	private int				lastAppendedIndex;
	/// <summary>
	/// The number of sorted quests times 3, one for each stage.
	/// </summary>
	private int				totalAchievements;
	private int				completedAchievements;

	public SCQuestManager()
	{
		lastAppendedIndex		=	0;
		totalAchievements		=	0;
		completedAchievements   =   0;
		sortedQuestVGItems_ 	=   null;
		isTimeSchedularRunning	=	false;

		sortedQuestVGItems_		=	new ELArray();
		
		normalQuestsMap_		=	new ELMap();
		timeBasedQuestsMap_		=	new ELMap();
		typeBasedUnlockedVGItems_	= new ELMapI();
		
		
	}
	
	#region Quest Stuff
	/// <summary>
	/// Reads the rewards for the model's current stage. A currency type of 1 pays gems and any
	/// other value pays coins, then XP and an optional item are granted. Stage 3 is final and ends
	/// as Claimed. Otherwise the stage advances, and the next target is compared with the existing
	/// count.
	/// </summary>
	public void claimRewardsOfQuest(SCQuestModel questModel, Vector2 starAnimationStartPosition)
	{
		SCVGQuestItem	questItem = (SCVGQuestItem)VGObject.getObjectForKey(questModel.getMetaId());
		if(questItem == null)
		{
			return;
		}
		int				stageNum				= (int)questModel.getStage();
		int				xpReward				= questItem.getXP(stageNum);
		int				currencyType			= questItem.getCurrencyType(stageNum);
		int				currencyValueReward		= questItem.getCurrencyValue(stageNum);
		string			rewardItemMetaKey		= questItem.getRewardItemMetaKey(stageNum);

		SCGameState.sharedGameState().stopPosting();

		if(currencyValueReward > 0 )
		{
			
			string bezierImagePath	= "";
			kBezierEffectType effectType	= kBezierEffectType.kBezierEffectTypeNone;

			if(currencyType == 1)
			{
				bezierImagePath  	= "Common/gem_icon";
				effectType			= kBezierEffectType.kBezierEffectTypeBuck;
				SCMainController.sharedMainController().updateAndLogCurrency(currencyValueReward, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemGem, "QUESTREWARDS:"+questModel.getMetaId()+":"+stageNum);
			}
			else
			{
				bezierImagePath  	= "Common/coin_icon";
				effectType			= kBezierEffectType.kBezierEffectTypeCoin;
				SCMainController.sharedMainController().updateAndLogCurrency(currencyValueReward, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemCoin, "QUESTREWARDS");
			}

			GameObject tempObject =new GameObject();
			SCBezierEffectControlLayer bezierEffect = (SCBezierEffectControlLayer)tempObject.AddComponent(typeof(SCBezierEffectControlLayer));

			bezierEffect.createBezierStars(starAnimationStartPosition, currencyValueReward, effectType, bezierImagePath, 0);

		}

		if(xpReward > 0)
		{
			SCLevelController   levelController = SCLevelController.sharedSCLevelController();
			levelController.updateExperienceLevel(xpReward, new Vector3(starAnimationStartPosition.x, starAnimationStartPosition.y));
		}

		if(!rewardItemMetaKey.Equals(string.Empty))
		{
			SCGameState.sharedGameState().getInventoryManager().addItemForKey(rewardItemMetaKey, 1, starAnimationStartPosition, true);
		}
		
		if(stageNum == 3)
		{
			changeQuestStatus(questModel, sc_kQuestStatus.sc_kQuestStatusClaimable, sc_kQuestStatus.sc_kQuestStatusClaimed);
			
		}
		else
		{
			questModel.updateStageNum();
			
			if(questItem.isTimeBased())
			{
				questModel.initiateQuestProgress();
				
				changeQuestStatus(questModel, sc_kQuestStatus.sc_kQuestStatusClaimable, sc_kQuestStatus.sc_kQuestStatusInProgress);
				reScheduleTimer();
			}
			else
			{   
				// Uses the stage number read before updateStageNum, so stageNum+1 is the new
				// stage. Example: count 25 after claiming stage 1 stays Claimable with a stage 2
				// target of 20, and returns to In progress with a target of 50.
				if(questModel.getCount() < questItem.getCount(stageNum+1))
				{
					changeQuestStatus(questModel, sc_kQuestStatus.sc_kQuestStatusClaimable, sc_kQuestStatus.sc_kQuestStatusInProgress);
				}
				else 
				{
					incrementCompletedAchievements();
					// Passing Claimable as both statuses keeps the status but shows the completion
					// popup again.
					changeQuestStatus(questModel, sc_kQuestStatus.sc_kQuestStatusClaimable, sc_kQuestStatus.sc_kQuestStatusClaimable);
					
					
				}
			}
		}

		SCGameState.sharedGameState().resumePosting();
	}
	
	/// <summary>
	/// The home building texture changes only when the count exactly equals one of the two
	/// configured limits. For example, with limits 10 and 25, reaching 10 selects image "2".
	/// </summary>
	private void incrementCompletedAchievements()
	{
		completedAchievements++;
		string imageName = string.Empty;
		if(completedAchievements == SCGameConstants.sharedGameConstants().getLimitAchievementCompleteStageOne())
		{
			imageName = "2";
		}
		else if(completedAchievements == SCGameConstants.sharedGameConstants().getLimitAchievementCompleteStageTwo())
		{
			imageName = "3";
		}
		
		if(!imageName.Equals(string.Empty))
		{
			updateAchievementBuildingTexture(imageName);
		}
	}
	
	private void updateAchievementBuildingTexture(string imageName)
	{
		SCFarmManager farmManager = SCGameState.sharedGameState().getFarmManager();
		SCUIFeaturedItem featureItem = farmManager.getFeatureItemForObjectType(sc_kObjectType.sc_kObjectTypeHome);
		if(featureItem )
		{
			SCVGProduct vgProduct = (SCVGProduct)featureItem.modelObject_.getVGObject();
			string resourceFolderPath = SCUtil.getResourceFolderPath(vgProduct, kGResourceType.kGResourceTypeZip);
			
			// The image name is appended directly to the resource folder path.
			string pngFilePath = resourceFolderPath  + imageName ;
			featureItem.updateSpriteTexture(pngFilePath);
			
		}

	}
	
	/// <summary>
	/// Acts only if the model's status equals fromStatus and the model is the same instance
	/// registered under its meta id; otherwise it silently does nothing. A new model must therefore
	/// be added with addQuestModelWR first.
	/// </summary>
	private void changeQuestStatus(SCQuestModel model, sc_kQuestStatus fromStatus, sc_kQuestStatus  toStatus)
	{
		if(model.getStatus() != (int)fromStatus)
		{
			return;
		}
		
		SCQuestModel registeredModel;
		if(model.isTimeBasedQuest())
		{
			registeredModel = (SCQuestModel)timeBasedQuestsMap_.getValueForKey(model.getMetaId());
		}
		else
		{
			registeredModel = (SCQuestModel)normalQuestsMap_.getValueForKey(model.getMetaId());
		}
		
		if(registeredModel == null)
		{
			return;
		}

		if(registeredModel != model)
		{
			return;
		}
		
		
		model.updateStatus(toStatus);

		if(toStatus == sc_kQuestStatus.sc_kQuestStatusClaimable)
		{
			showAchievementStatusPopUp(model);
		}
	}
	
	/// <summary>
	/// A linear search by meta id; the popup text is the quest name followed by the stage number,
	/// for example "Name 2".
	/// </summary>
	private void showAchievementStatusPopUp(SCQuestModel pQuestModel)
	{
		
		bool found = false;
		SCVGQuestItem result = null;
		int count = sortedQuestVGItems_.count();
		string key = pQuestModel.getMetaId();
		for(int i = 0; i < count; i++)
		{
			result = (SCVGQuestItem)sortedQuestVGItems_.getValueAtIndex(i);
			if(result.getKey().Equals(key))
			{
				found  = true;
				break;
			}
		}
		
		if (found)
		{
			
			string description = result.getName() + " " + ((int)pQuestModel.getStage());
			SCControlLayer.sharedControlLayer().showAcheivementCompletePopup(description);
			
			SCFarmManager farmManager = SCGameState.sharedGameState().getFarmManager();
			SCUIFeaturedItem featureItem = farmManager.getFeatureItemForObjectType(sc_kObjectType.sc_kObjectTypeHome);
			
			if(featureItem )
			{
				featureItem.showNotificationSprite(true, "awardIcon");
			}
			
		}
		
	}

	/// <summary>
	/// Returns false at the first entry that fails to populate, leaving earlier models registered.
	/// completedAchievements is added onto rather than reset. Once all entries load, the scheduler
	/// starts if any time-based quest is active, and the sorted lists are rebuilt.
	/// </summary>
	public bool	loadFromServer(ELArray array)
	{
		bool		hasTimeBasedQuest   =   false;
		int			arrayCount          =   array.count();
		for(int i = 0; i <arrayCount; i++)
		{
			ELMap 	infoDict = (ELMap)array.getValueAtIndex(i);
			SCQuestModel sCtQuestModel = new SCQuestModel();
			bool isFinished = sCtQuestModel.populate(infoDict);
			if(isFinished == false)
			{
				return false;
			}
			
			completedAchievements = completedAchievements + sCtQuestModel.getCompletedStagesCount();
			
			addQuestModelWR(sCtQuestModel);
			if(sCtQuestModel.isTimeBasedQuest() && ((int)kNotificationStatus.kNotificationStatusActive == sCtQuestModel.getStatus()))
			{
				hasTimeBasedQuest = true;
			}

		}
		
		if(hasTimeBasedQuest)
		{
			checkAndRunScheduler(0);
		}

		populateSortedVGItems();
		return true;
	}

	/// <summary>
	/// Returns the position in sorted order of the first Claimable quest, or -1 if there is none.
	/// </summary>
	public int getFirstClaimableQuestIndex()
	{
		int firstClaimableAchievementIndex = -1;
		int count = sortedQuestVGItems_.count();		
		for(int i = 0; i < count; i++)
		{
			SCVGQuestItem result = (SCVGQuestItem)sortedQuestVGItems_.getValueAtIndex(i);
			
			SCQuestModel model  = getModelForKey(result.getKey());
			
			if(model!= null && ((int)sc_kQuestStatus.sc_kQuestStatusClaimable == model.getStatus()))
			{
				firstClaimableAchievementIndex = i;
				break;
			}	
		}
		
		return firstClaimableAchievementIndex;
	}
	
	/// <summary>
	/// The normal map is checked first, then the time-based map.
	/// </summary>
	public SCQuestModel	getModelForKey(string metaKey)
	{

		SCQuestModel model = (SCQuestModel)normalQuestsMap_.getValueForKey(metaKey);
		if(model == null)
		{
			model = (SCQuestModel)timeBasedQuestsMap_.getValueForKey(metaKey);
		}
		return model;
	}

	
	/// <summary>
	/// For example, "4 / 30".
	/// </summary>
	public string getQuestsStatusString()
	{
		return completedAchievements + " / " + totalAchievements;
	}

	public void	addQuestModelWR(SCQuestModel model)
	{
		bool isTimeBased =model.isTimeBasedQuest();
		if(isTimeBased)
		{
			timeBasedQuestsMap_.setKeyValue(model.getMetaId(), model);
		}
		else
		{
			normalQuestsMap_.setKeyValue(model.getMetaId(), model);
		}		
	}

	
	/// <summary>
	/// Sorting must run before the append, because the append reads the freshly sorted list.
	/// </summary>
	public void populateSortedVGItems()
	{

		sortQuestVGItems();
		appendQuestItemsUptoCurrentLevel();
		
		if(VGGameConfig.sharedInstance().isAmazonBuild() && SCGameState.sharedGameState().getGameMode() == sc_kGameMode.kGameModeOffline)
		{
			loadGameCircleAchievement();
		}
		
	}

	
	private void appendQuestItemsUptoCurrentLevel()
	{
		int 	count = sortedQuestVGItems_.count();
		// The type lists are rebuilt from the first item on each call, so every unlocked item
		// appears once. lastAppendedIndex is set to the last item that unlocked.
		typeBasedUnlockedVGItems_ = new ELMapI();
		if(count == 0)
		{
			return;
		}
		
		SCUser user = SCGameState.sharedGameState().getUser();
		int     level = user.getLevel();

		for(int i = 0; i < count; i++)
		{	
			SCVGQuestItem result  = (SCVGQuestItem)sortedQuestVGItems_.getValueAtIndex(i);
			int		unlockedLevel = result.getUnlockLevel();
			int     type          = result.getType();

			// Example: at user level 12, items unlocking at 5, 10 and 15 leave the first two
			// grouped by their type.
			if(level >= unlockedLevel)
			{
				lastAppendedIndex = i;
				
				ELArray  array = (ELArray)typeBasedUnlockedVGItems_.getValueForKey(type);
				if(array == null)
				{
					array = new ELArray();
					typeBasedUnlockedVGItems_.setKeyValue(type, array);
				}
				array.addValue(result);
			}
		}
	
	}

	public ELArray getOrderedVGItems()
	{
		return sortedQuestVGItems_;
	}

	private void loadGameCircleAchievement()
	{
	}

	#endregion
	
	#region TimeBasedQuest
	
	/// <summary>
	/// When the scheduler is already running, the slots are refreshed first; that refresh can stop
	/// it, and it is restarted only if it is still flagged as running.
	/// </summary>
	private void checkAndRunScheduler(float dt)
	{
		if(!isTimeSchedularRunning)
		{
			runTimerSchedule();
		}
		else
		{
			updateTimeBasedQuestsSlots();
			if(isTimeSchedularRunning)
			{
				runTimerSchedule();
			}
		}
	}
	
	/// <summary>
	/// isDone stays true when no quest is active or every active quest reaches ResetCount after its
	/// update, and then the flag is cleared.
	/// </summary>
	private void updateTimeBasedQuestsSlots()
	{
		ELArray 	allValues   = timeBasedQuestsMap_.getAllValuesN();
		int			count		= allValues.count();
		bool		isDone      = true;
		
		for(int i = 0 ; i< count; i++)
		{
			SCQuestModel    questModel = (SCQuestModel)allValues.getValueAtIndex(i);
			if((int)kNotificationStatus.kNotificationStatusActive == questModel.getStatus())
			{
				questModel.updateTimeSlotMap();
				if((int)sc_kQuestStatus.sc_kQuestStatusResetCount != questModel.getStatus())
				{
					isDone = false;
				}
			}
		}
		if(isDone)
		{
			unscheduleAllSchedulers();
		}
	}
	
	private void unscheduleAllSchedulers()
	{
		isTimeSchedularRunning = false;
	}
	
	/// <summary>
	/// Clearing the flag first means checkAndRunScheduler takes its starting branch and skips the
	/// slot refresh.
	/// </summary>
	private void reScheduleTimer()
	{
		if(isTimeSchedularRunning)
		{
			unscheduleAllSchedulers();
		}
		checkAndRunScheduler(0);
	}
	
	private void sortQuestVGItems()
	{
		VGCategory					vgCategory		= VGObject.getCategory(2, 3);
		ELArray 					allVGItems      = new ELArray();
		
		sortedQuestVGItems_ 		= new ELArray();
		allVGItems              	= vgCategory.getItems().getAllValuesN();
		

		
		for(int i = 0; i < allVGItems.count(); i++)
		{
			SCVGQuestItem vgItem = (SCVGQuestItem)allVGItems.getValueAtIndex(i);

			float currentBundledVersion = ELUtil.getBundledVersion();

			// Quests outside their version range for this build are left out of the list and of
			// the total.
			if(!SCUtil.doVersionExistsBetween(currentBundledVersion, vgItem.getMinimumVersion(), vgItem.getMaximumVersion()))
			{
				continue;
			}
			if(!vgItem.isTimeBased())
			{
				sortedQuestVGItems_.addValue(vgItem);
			}
			else if(vgItem.isTimeBased() && vgItem.getTimerMinutes(1) > 0 && vgItem.getTimerMinutes(2) > 0 && vgItem.getTimerMinutes(3) > 0)
			{
				sortedQuestVGItems_.addValue(vgItem);
			}
			
		}
		
		int iterNumber = 0;
		bool swaped = true;
		int totalItemCount = sortedQuestVGItems_.count();
		
		// A bubble sort by ascending sorting order. It swaps only on a strictly greater order, so
		// ties keep their order. Each pass scans one item fewer and stops after a pass with no
		// swap. Example: [3,1,2] becomes [1,2,3] in the first pass, and the second pass ends the
		// loop.
		while(swaped)
		{
			iterNumber++;
			swaped = false;
			for(int j=0; j < totalItemCount - iterNumber; j++)
			{
				SCVGQuestItem q1 = (SCVGQuestItem)sortedQuestVGItems_.getValueAtIndex(j);
				int s1 = q1.getSortingOrder();
				
				SCVGQuestItem q2 = (SCVGQuestItem)sortedQuestVGItems_.getValueAtIndex(j+1);
				int s2 = q2.getSortingOrder();
				
				if(s1 > s2)
				{
					// Swap
					sortedQuestVGItems_.replaceValueAtIndex(j, q2);
					sortedQuestVGItems_.replaceValueAtIndex(j+1, q1);
					swaped = true;
				}
			}
		}
		
		totalAchievements = sortedQuestVGItems_.count() * 3;
	}
	
	private void runTimerSchedule()
	{
		unscheduleAllSchedulers();
		
		isTimeSchedularRunning = true;
		
		int timer = getTimeToSetSchedule();
	}
	
	/// <summary>
	/// Finds the smallest remaining time among active time-based quests; for example, 300 and 120
	/// give 120. It returns 99999 when there are none or all are larger.
	/// </summary>
	private int getTimeToSetSchedule()
	{
		ELArray 	allValues   = timeBasedQuestsMap_.getAllValuesN();
		int 		count		= 99999;
		for(int i = 0; i < allValues.count(); i++)
		{
			SCQuestModel questModel = (SCQuestModel)allValues.getValueAtIndex(i);
			if((int)kNotificationStatus.kNotificationStatusActive == questModel.getStatus())
			{
				long remainingTime = questModel.getRemainingTime();
				if(remainingTime < count)
				{
					count = (int)remainingTime;
				}
			}
		}
		return count;
	}
	#endregion
	
	
	/// <summary>
	/// For each unlocked quest of this action type, it gets or creates the model and skips stage 0,
	/// Claimed and None. While a quest is Claimable, time-based quests are skipped, and count-based
	/// ones keep counting until the stage 3 target is reached.
	/// </summary>
	public void performQuestAction( sc_kQuestAction	actionType, string	actionItemKey, int count = 1) 
	{

	
		ELArray array = (ELArray)typeBasedUnlockedVGItems_.getValueForKey((int)actionType);
		if(array == null)
		{
			return;
		}
	
		for(int i = 0; i < array.count(); i++)
		{
			SCVGQuestItem quest = (SCVGQuestItem)array.getValueAtIndex(i);
			if(quest == null )
			{
				continue;
			}
			bool isNewModel = false;
			
			//Get model
			
			string 	questKey 	= quest.getKey();
			
			SCQuestModel	model = getModelForKey(questKey); 
			
			if(model == null)
			{
				isNewModel = true;

				model = new SCQuestModel(questKey);
			}
			
			int modelStageNum = (int)model.getStage();
			if(modelStageNum == 0)
			{
				continue;
			}
			
			int modelStatus = model.getStatus();
			
			if(modelStatus == (int)sc_kQuestStatus.sc_kQuestStatusClaimed || modelStatus == (int)sc_kQuestStatus.sc_kQuestStatusNone)
			{
				continue;
			}
			
			bool timeBased = quest.isTimeBased();
			if(modelStatus == (int)sc_kQuestStatus.sc_kQuestStatusClaimable)
			{
				if(timeBased)
				{
					continue;
				}
				
				
				if(model.getCount() >= quest.getCount(3))
				{
					continue;
				}
			}
			
			int subType = quest.getSubType();
			// Sub type 2 needs actionItemKey to equal the quest's item id; sub type 1 accepts any
			// item.
			if((subType == 2 && actionItemKey == quest.getItemId()) || subType == 1)  //specific item or anything 
			{	
				if(isNewModel)
				{
					addQuestModelWR(model);
					
					if(timeBased)
					{
						reScheduleTimer();
					}
				}
				
				if(timeBased && !isNewModel && modelStatus == (int)sc_kQuestStatus.sc_kQuestStatusResetCount)
				{
					model.initiateQuestProgress();
					changeQuestStatus(model, sc_kQuestStatus.sc_kQuestStatusResetCount, sc_kQuestStatus.sc_kQuestStatusInProgress);
					reScheduleTimer();
				}
				
				model.incrementCount(count, false);

				// Compares against the status read before any restart, so a quest restarted from
				// ResetCount in this call can't become Claimable in the same call. Example: a
				// target of 20, count 18 and action count 3 give 21 and the quest becomes
				// Claimable.
				if(model.getCount() >= quest.getCount(modelStageNum) && ((int)sc_kQuestStatus.sc_kQuestStatusInProgress == modelStatus))
				{	
					Debug.Log(quest.getGooglePlayId());

					incrementCompletedAchievements();

					changeQuestStatus(model, sc_kQuestStatus.sc_kQuestStatusInProgress, sc_kQuestStatus.sc_kQuestStatusClaimable);
					if(timeBased)
					{
						reScheduleTimer();
					}
				}
				
				
			}
			else
			{
				SC.Log("wrong sub type");
			}
		}
	}

	public int getCompletedAchievementsCount()
	{
		return completedAchievements;
	}

	/// <summary>
	/// Rebuilds the sorted definitions and the unlocked groups from the current definitions and
	/// user level.
	/// </summary>
	public void refreshMetaModelsForQuestManager() 
	{
		lastAppendedIndex 		= 0;

		typeBasedUnlockedVGItems_ = new ELMapI();
		populateSortedVGItems();
	}	
	
	
 }
