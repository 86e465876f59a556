/*
 * Tracks the shop's "new item" bubble counts and applies experience gains, including level-ups.
 * SCLevelManager writes per-item, per-tab and "shopButton" counts into bubbleCountMap_.
 * updateShopCountAndFlags reads the tab counts back, raises the per-tab flags and tells the
 * control layer; resetBubbleCountForTab clears a tab once it has been seen. The two experience
 * methods add reward XP, step through every level the new total passes using SCLevelManager's
 * table, and call performLevelUpTasks once per level gained.
 */
using System;

using UnityEngine;


public class SCLevelController
{
	/// <summary>
	/// Keyed by the enum name of a shop tab (kGShopsCategoryType.ToString()), holding that tab's
	/// bubble count, or -2 for decorations. It is null while no tab has a pending count and is
	/// rebuilt by updateShopCountAndFlags.
	/// </summary>
	public ELMap shopTabBubbleCountMap;
	/// <summary>
	/// Filled by SCLevelManager.updateBubbleCountOnShopForLevel with one entry per item key, one
	/// per tab key from getStringKeyForType, and a "shopButton" total. Tab entries are read back
	/// through getStringKeyForTab, which yields the same strings.
	/// </summary>
	public ELMap bubbleCountMap_;
	
	private bool isShopUpdated;
	private bool isTreeUpdated;
	private bool isMakerUpdated;
	private bool isAnimalUpdated;
	private bool isContainerUpdated;
	private bool isDecorationUpdated;
	
	private int fromUserLevel_;
	
	// Static variable
	static SCLevelController shared_instance = null;
	
	public SCLevelController ()
	{
		bubbleCountMap_ = new ELMap();
		shopTabBubbleCountMap = null;
		
		isShopUpdated = false;
		isTreeUpdated = false;
		isMakerUpdated = false;
		isAnimalUpdated = false;
		isContainerUpdated = false;
		isDecorationUpdated = false;
		
		fromUserLevel_ = SCGameState.sharedGameState().getUser().getLevel();
	}
	
    public void setFromUserLevel(int level)
	{
		fromUserLevel_ = level;	
	}
	
	/// <summary>
	/// Lazily creates the single shared instance; with createInstanceIfNull false it returns null
	/// until something else has created it.
	/// </summary>
	public static SCLevelController sharedSCLevelController(bool createInstanceIfNull = true)
	{
		if(createInstanceIfNull && (shared_instance == null))
		{
			shared_instance = new SCLevelController();
		}
		return shared_instance;
	}
	
	/// <summary>
	/// Maps a shop tab to its key in bubbleCountMap_. Patch and habitant tabs both map to
	/// "container", and an unknown tab gives an empty string, which callers treat as no count.
	/// </summary>
	private string getStringKeyForTab(kGShopsCategoryType selectedTab)
	{
		switch(selectedTab)
		{
		case kGShopsCategoryType.kGTreesShop:
			{
				return "tree";
			}
		case kGShopsCategoryType.kGMakersShop:
			{
				return "maker";
			}
		case kGShopsCategoryType.kGAnimalShop:
			{
				return "animal";
			}
		case kGShopsCategoryType.kGHabitantsShop:
		case kGShopsCategoryType.kGPatchShop:
			{
				return "container";
			}
		case kGShopsCategoryType.kGDecorationsShop:
			{
				return "decoration";
			}
		default:
			{
				return string.Empty;
			}
		}
	}
	
	/// <summary>
	/// Returns the pending bubble count stored under the tab's key and sets the tab's flag when
	/// that count is positive. A missing key or an unknown tab gives 0 and leaves the flag
	/// untouched.
	/// </summary>
	private int isTabUpdatedForLevel(int level, kGShopsCategoryType selectedTab, string itemStoreType)
	{
		// Get the key for the map of bubbleCount with tab
		string tabKey = getStringKeyForTab(selectedTab);
		
		// Get the max offset for that tab
		if(tabKey == string.Empty)
		{
			return 0;
		}
		
		int lastLevel = bubbleCountMap_.getIntValueForKey(tabKey, 0);
			
		// Last level is not 0 then that means that cell is updated
		if(lastLevel > 0)
		{
			updateCountFlagForTab(selectedTab, true);
			return lastLevel;
		}
		return 0;
	}
	
	// Update isTabUpdatedCount variables
	private void updateCountFlagForTab(kGShopsCategoryType tab, bool isUpdated)
	{
		switch(tab)
		{
		case kGShopsCategoryType.kGPatchShop:
			{
				isContainerUpdated = isUpdated;
				break;
			}
		case kGShopsCategoryType.kGTreesShop:
			{
				isTreeUpdated = isUpdated;
				break;
			}
		case kGShopsCategoryType.kGAnimalShop:
			{
				isAnimalUpdated = isUpdated;
				break;
			}
		case kGShopsCategoryType.kGMakersShop:
			{
				isMakerUpdated = isUpdated;
				break;
			}
		case kGShopsCategoryType.kGHabitantsShop:
			{
				isContainerUpdated = isUpdated;
				break;
			}
		case kGShopsCategoryType.kGDecorationsShop:
			{
				isDecorationUpdated = isUpdated;
				break;
			}
		default:
			break;
		}
	}
	
	// Update the UI count on the shop button
	public void updateShopCountAndFlags()
	{
		int count = 0;
		
		// Flag for the decoration count condition
		bool countFlag = false;
		
		int userLevel = SCGameState.sharedGameState().getUser().getLevel();
		
		// Container check
		int innerCount = isTabUpdatedForLevel(userLevel, kGShopsCategoryType.kGHabitantsShop, "storeItems");
		// The map is created before any tab is checked so that every positive tab below can write
		// into it; it is non-null after this call even when nothing is pending.
		if(shopTabBubbleCountMap == null)
		{
			shopTabBubbleCountMap = new ELMap();
		}
		// Container, tree, animal and maker counts add up into the shop-button total; for example,
		// container 2 and tree 3 give count 5.
		if(innerCount > 0)
		{
			count += innerCount;
			isContainerUpdated = true;
			ELInt containerLastLevel = new ELInt(innerCount);
			string containerShop = kGShopsCategoryType.kGHabitantsShop.ToString();
			shopTabBubbleCountMap.setKeyValue(containerShop, containerLastLevel);
		}
		
		// Tree check
		innerCount = isTabUpdatedForLevel(userLevel, kGShopsCategoryType.kGTreesShop, "storeItems");
		if(innerCount > 0)
		{
			count += innerCount;
			isTreeUpdated = true;
			ELInt TreeLastLevel = new ELInt(innerCount);
			string TreeShop = kGShopsCategoryType.kGTreesShop.ToString();
			shopTabBubbleCountMap.setKeyValue(TreeShop, TreeLastLevel);
		}
		
		// Animal check
		innerCount = isTabUpdatedForLevel(userLevel, kGShopsCategoryType.kGAnimalShop, "storeItems");
		if(innerCount > 0)
		{
			count += innerCount;
			isAnimalUpdated = true;
			
			ELInt AnimalLastLevel = new ELInt(innerCount);
			string AnimalShop = kGShopsCategoryType.kGAnimalShop.ToString();
			shopTabBubbleCountMap.setKeyValue(AnimalShop, AnimalLastLevel);
		}
		
		// Makers check
		innerCount = isTabUpdatedForLevel(userLevel, kGShopsCategoryType.kGMakersShop, "storeItems");
		if(innerCount > 0)
		{
			count += innerCount;
			isMakerUpdated = true;
			
			ELInt MakersLastLevel = new ELInt(innerCount);
			string MakersShop = kGShopsCategoryType.kGMakersShop.ToString();
			shopTabBubbleCountMap.setKeyValue(MakersShop, MakersLastLevel);
		}
		
		// Decoration check
		
		innerCount = isTabUpdatedForLevel(userLevel, kGShopsCategoryType.kGDecorationsShop, "storeItems");
		
		// For decoration -2 is the flag which tells that if a decoration 
		// is unlocked on a specific level
		if(innerCount > 0)
		{
			// Decorations add nothing to count and only raise countFlag, so the control layer can
			// still mark the button when the numeric total is 0.
			countFlag = true;
			isDecorationUpdated = true;
			
			ELInt DecorationsLastLevel = new ELInt(-2);
			string DecorationsShop = kGShopsCategoryType.kGDecorationsShop.ToString();
			shopTabBubbleCountMap.setKeyValue(DecorationsShop, DecorationsLastLevel);
		}
		
		// Notify the control layer about it and update all the cells
		SCControlLayer.sharedControlLayer().showCountBubbleOnShop(count, countFlag);
	}
	
	/// <summary>
	/// Adds reward XP and levels the player up as many times as the total allows, with no visual
	/// effect. When the current level's requirement is 0, the table is reloaded once; if it is
	/// still 0, the method returns and no XP is stored.
	/// </summary>
	public void updateUserExperience(int rewardXps)
	{
		SCUser user = SCGameState.sharedGameState().getUser();
		SCLevelManager levelManager = SCLevelManager.sharedSCLevelManager();
		int ulevel = user.getLevel();
		long updatedXps = user.getExperience();
		long requiredXps = levelManager.getRequiredXpsForLevel(ulevel);
		
		if(requiredXps == 0){
			levelManager.updateJsonFromServerFromLevel(ulevel);
			requiredXps = levelManager.getRequiredXpsForLevel(ulevel);
			if(requiredXps == 0){
				return;	
			}
		}
		
		long tempXps = updatedXps + rewardXps;
		// The level-up path runs only when the total reaches the requirement and a next level
		// exists in the table. Otherwise, including at the last level, the total is simply stored.
		if(tempXps >= requiredXps && levelManager.isLevelExist(ulevel + 1))
		{
			int tempLevel = ulevel;
			long leveluprequired = tempXps;
			long checkReq = requiredXps;
			// Each pass leaves one level by subtracting that level's requirement. Example: level 5
			// needs 100, the player has 80 and gains 50, so the total is 130. One pass moves to
			// level 6 with 30 left over; if level 6 needs 200, the loop stops and
			// performLevelUpTasks has set level 6 and 30 XP.
			while(checkReq <= leveluprequired){
				if(leveluprequired >= checkReq){
					tempLevel++;
					// isLevelExist reloads the table around the player's current level, which
					// performLevelUpTasks has just advanced, so each successive level stays
					// reachable.
					if(levelManager.isLevelExist(tempLevel)){
						checkReq = levelManager.getRequiredXpsForLevel(tempLevel);
						leveluprequired -= requiredXps;
						requiredXps = checkReq;
						performLevelUpTasks(leveluprequired, tempLevel);
					}
					else{
						user.setExperience(tempXps);
						break;
					}
				}else{
					user.setExperience(leveluprequired);
					break;
				}
			}
		}
		else
		{
			user.setExperience(tempXps);
		}
	}
	
	/// <summary>
	/// Does the same XP and level-up work as updateUserExperience. It also spawns a GameObject with
	/// an SCBezierEffectControlLayer that flies XP stars from pos, seeded with the player's level
	/// and XP before the reward.
	/// </summary>
	public void updateExperienceLevel(int rewardXps, Vector3 pos)
	{
		// Update user XP and check if user needs a level up or not
		SCUser user = SCGameState.sharedGameState().getUser();
		SCLevelManager levelManager = SCLevelManager.sharedSCLevelManager();
		
		 GameObject bezierLayer = new GameObject();
        SCBezierEffectControlLayer levelUpBar = (SCBezierEffectControlLayer)bezierLayer.AddComponent(typeof(SCBezierEffectControlLayer));
		
		// A negative reward becomes 1 before the player's multiplier is applied; with a multiplier
		// of 2, a reward of -5 gives 2 XP and 10 gives 20.
		rewardXps = rewardXps < 0 ? 1 : rewardXps;
		rewardXps = rewardXps * user.getMulitplicatinFactor();
		
		int ulevel = user.getLevel();
		
		long updatedXps = user.getExperience();
		long requiredXps = levelManager.getRequiredXpsForLevel(ulevel);

		levelUpBar.setRequiredTotalXps(requiredXps);
		levelUpBar.setTotalXps(requiredXps);
		levelUpBar.setUserLevel(ulevel);
		levelUpBar.setUserXps(updatedXps);

		// The stars are created before the requirement check, so they appear even when the method
		// returns below without adding XP.
		levelUpBar.createBezierStars(pos, rewardXps, kBezierEffectType.kBezierEffectTypeXp, "xpStar");
		
		if(requiredXps == 0){
			levelManager.updateJsonFromServerFromLevel(ulevel);
			requiredXps = levelManager.getRequiredXpsForLevel(ulevel);
			levelUpBar.setRequiredTotalXps(requiredXps);
			if(requiredXps == 0){
				return;	
			}
		}
		
		long tempXps = updatedXps + rewardXps;
		if(tempXps >= requiredXps && levelManager.isLevelExist(ulevel + 1))
		{
			int tempLevel = ulevel;
			long leveluprequired = tempXps;
			long checkReq = requiredXps;
			while(checkReq <= leveluprequired){
				if(leveluprequired >= checkReq){
					tempLevel++;
					if(levelManager.isLevelExist(tempLevel)){
						checkReq = levelManager.getRequiredXpsForLevel(tempLevel);
						leveluprequired -= requiredXps;
						requiredXps = checkReq;
						performLevelUpTasks(leveluprequired, tempLevel);
					}
					else{
						user.setExperience(tempXps);
						break;
					}
				}else{
					user.setExperience(leveluprequired);
					break;
				}
			}
		}
		else
		{
			user.setExperience(tempXps);
		}
	}
	
	//On Level up, we need to provide  the new level and  xps
	private void performLevelUpTasks(long newUserXps, int newLevel)
	{
		
		// Do level up tasks here
		SCUser user = SCGameState.sharedGameState().getUser();
		// Runs once per level gained, so a multi-level jump sets level, XP and rewards repeatedly;
		// the last call leaves the final level and the leftover XP.
		SCUserState userState = SCGameState.sharedGameState().getUserStats();
		SCLevelManager levelManager = SCLevelManager.sharedSCLevelManager();
		
		// Reset order index
		userState.setOrderIndex(0);
		
		// Update user level and user XPS
		user.setLevel(newLevel);
		user.setExperience(newUserXps);
		
		// Get coins and bucks reward for level
		int coinsReward = levelManager.getRewardCoinsForLevel(newLevel);
		int bucksReward = levelManager.getRewardBucksForLevel(newLevel);
		
		// Insert unlock items to inventory
		insertUnlockOutputsToInventory(newLevel);
		
		// Reward user with the coins reward
		if(coinsReward > 0)
		{
			// Update user coins
			SCMainController.sharedMainController().updateAndLogCurrency(coinsReward, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemCoin, "LEVELUPREWARDS");
			
			// Update the user coins count on control layer
			SCControlLayer.sharedControlLayer().updateCoinsBarWithEffect(user.getCoins());
		}
		if(bucksReward > 0)
		{
			// Update user bucks count
			SCMainController.sharedMainController().updateAndLogCurrency(bucksReward, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemGem, "LEVELUPREWARDS");
			
			// Update the user bucks count on control layer
			SCControlLayer.sharedControlLayer().updateBucksBarWithEffect(user.getBucks());
		}
	}
	
	/// <summary>
	/// Reports whether a tab's bubble should show. Patch and habitant tabs answer from the same
	/// flag, and any other tab gives false.
	/// </summary>
	public bool toShowCountForTab(kGShopsCategoryType tab)
	{
		switch(tab)
		{
		case kGShopsCategoryType.kGPatchShop:
			{
				return isContainerUpdated;
			}
		case kGShopsCategoryType.kGTreesShop:
			{
				return isTreeUpdated;
			}
		case kGShopsCategoryType.kGAnimalShop:
			{
				return isAnimalUpdated;
			}
		case kGShopsCategoryType.kGMakersShop:
			{
				return isMakerUpdated;
			}
		case kGShopsCategoryType.kGHabitantsShop:
			{
				return isContainerUpdated;
			}
		case kGShopsCategoryType.kGDecorationsShop:
			{
				return isDecorationUpdated;
			}
		default:
			break;
		}
		return false;
	}
	
	/// <summary>
	/// Removes a tab's count from the shop button, deletes the tab entry and clears its flag.
	/// Per-item entries and "shopButton" in bubbleCountMap_ are left as they are.
	/// </summary>
	public void resetBubbleCountForTab(kGShopsCategoryType tab)
	{
		// First of all, reduce count from the shop button
		string tabKey = getStringKeyForTab(tab);
		int tabLastLevel = bubbleCountMap_.getIntValueForKey(tabKey, 0);
		if(tabLastLevel > 0)
		{
			SCControlLayer.sharedControlLayer().reduceCountBubbleOnShopBy(tabLastLevel);
		}
		
		bubbleCountMap_.deleteValueForKey(tabKey);
		
		// Update the flag
		updateCountFlagForTab(tab, false);
		
		// Once no tab flag is set, the per-tab map is dropped, so updateShopCountAndFlags rebuilds
		// it from scratch.
		if(!isContainerUpdated  && !isTreeUpdated  && !isAnimalUpdated  && !isDecorationUpdated  && !isContainerUpdated  && !isMakerUpdated)
		{
			shopTabBubbleCountMap = null;
		}
	}
	
	public int getFromUserLevel()
	{
		return fromUserLevel_;
	}
	
	/// <summary>
	/// Maps an object type to the same tab keys as getStringKeyForTab. Pets go with animals, pet
	/// houses with containers, and home, barn and storage decorations with decorations.
	/// </summary>
	public string getStringKeyForType(sc_kObjectType type)
	{
		switch(type)
		{
		case sc_kObjectType.sc_kObjectTypeTree:
		{
			return "tree";
		}
		case sc_kObjectType.sc_kObjectTypeMaker:
		{
			return "maker";
		}
		case sc_kObjectType.sc_kObjectTypeAnimal:
		case sc_kObjectType.sc_kObjectTypePets:
		{
			return "animal";
		}
		case sc_kObjectType.sc_kObjectTypePatch:
		case sc_kObjectType.sc_kObjectTypeHabitant:
		case sc_kObjectType.sc_kObjectTypePetHouse:
		{
			return "container";
		}
		case sc_kObjectType.sc_kObjectTypeDecoration:
		case sc_kObjectType.sc_kObjectTypeSpecialDecoration:
		case sc_kObjectType.sc_kObjectTypeHome:
		case sc_kObjectType.sc_kObjectTypeDecorationBarn:
		case sc_kObjectType.sc_kObjectTypeDecorationStorage:
		{
			return "decoration";
		}
		default:
			return string.Empty;
		}
	}
	
	// Insert unlock item outputs to inventory
	private void insertUnlockOutputsToInventory(int level_)
	{
		// Get unlocked siloItems
		SCLevelManager shared_manager = SCLevelManager.sharedSCLevelManager();
		
		// Only the silo, feed and obstacle items unlocked at the new level go to inventory. If
		// that level's unlock data is not cached, all three maps are null and nothing is added.
		ELMap siloItems = shared_manager.getStoreItemsInfoForLevel(level_, "siloItems");
		ELMap feedItems = shared_manager.getStoreItemsInfoForLevel(level_, "Animalfeed");
		ELMap obstacleItems = shared_manager.getStoreItemsInfoForLevel(level_, "obstacles");
		
		if(siloItems == null && feedItems == null && obstacleItems == null){
			return;	
		}
		
		insertItemToInventory(siloItems);
		insertItemToInventory(feedItems);
		insertItemToInventory(obstacleItems);
	}
	
	private void insertItemToInventory(ELMap storeItems){
		
		// Only items that have a meta object and a positive count are added to central storage.
		if(storeItems == null || storeItems.count() <= 0){
			return;	
		}
		
		ELArray keys = storeItems.getAllKeysN();
		if(keys == null){
			return;	
		}
		
		// Traverse over the map	
		int mapCount = keys.count();
		for(int i = 0; i < mapCount; ++i)
		{	
			string key = keys.getStringValueAtIndex(i, string.Empty);
			int newCount = 0;
			if(key == string.Empty)
			{
				continue;	
			}
			
			VGObject objProd = VGObject.getObjectForKey(key);
			if(objProd != null)
			{
				string infoCountStr = storeItems.getStringValueForKey(key, string.Empty);
				bool isNew = false;
				// "N3" skips the N and reads 3, while "3" reads 3; int.Parse throws if what
				// remains is empty or not a number.
				int index = infoCountStr.IndexOf('N');
				if(index < 0){
					index = 0;
				}else{
					index++;
					isNew = true;
				}
				string requiredStr = infoCountStr.Substring(index);
				newCount = int.Parse(requiredStr);
				if(newCount > 0){
					SCCentralStorageWrapper.sharedStorageWrapper().addItem(key, newCount);
				}
			}
		}
	}
}
