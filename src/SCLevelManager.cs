/*
 * Loads the bundled level table and answers per-level questions from it: XP needed, rewards, order
 * settings, and which items unlock. Each load parses the whole JSON but caches only the requested
 * level and its two neighbours, in two maps keyed by the level number as a string. One map holds a
 * flat copy of every value for the level; the other holds, per category, what is added compared
 * with the level before. Lookups that miss reload around the player's current level. The
 * per-category data feeds the controller's bubble counts, its level-up inventory items and the
 * cell info objects, all of which parse the same "N"-prefixed count strings.
 */
using System;
using UnityEngine;

public class SCLevelManager
{ 
	/// <summary>
	/// Maps a level string to a flat map of that level's values. It holds top-level numbers such as
	/// "xps" and "coins", plus every item count from the category sub-maps merged into one
	/// namespace, where a later category overwrites an equal item key.
	/// </summary>
	private ELMap levelAllUnlockItemMap_;
	/// <summary>
	/// Maps a level string to per-category maps holding, per item, the count added since the
	/// previous level as a string, prefixed with "N" when the item is new. Top-level numbers are
	/// copied as ints.
	/// </summary>
	private ELMap levelUnlockItemMap_; 
	
	private static SCLevelManager shared_instance = null;
	
	public SCLevelManager ()
	{
		levelUnlockItemMap_ = new ELMap();
		levelAllUnlockItemMap_ = new ELMap();
		
		int ulevel = SCGameState.sharedGameState().getUser().getLevel();
		// Loads the player's level and its neighbours so that level queries work right after
		// construction; SCGameState's user must already exist.
		updateJsonFromServerFromLevel(ulevel);
	}

	/// <summary>
	/// Returns how many of an item the player already has, chosen by object type. Animals and pets
	/// come from their managers, barn decorations from central storage, and habitants, pet houses,
	/// makers and trees from the current farm. Other decorations, obstacles and unknown types give
	/// 0. Patches return the farm's whole patch count whatever the key.
	/// </summary>
	public int getStoreItemUsedCountForItemAndLevel(string itemKey, int type)
	{
		switch((sc_kObjectType)type)
		{
		case sc_kObjectType.sc_kObjectTypeAnimal:
			{
				return SCGameState.sharedGameState().getAnimalManager().getAnimalsCountByKey(itemKey); 
			}
		case sc_kObjectType.sc_kObjectTypePets:
		{
				return SCGameState.sharedGameState().getPetManager().getAnimalsCountByKey(itemKey); 
		}	
		case sc_kObjectType.sc_kObjectTypeDecoration:
		case sc_kObjectType.sc_kObjectTypeHome:
		case sc_kObjectType.sc_kObjectTypeSpecialDecoration:
		{
			return 0;
		}
		case sc_kObjectType.sc_kObjectTypeDecorationBarn:
			{
		        return SCCentralStorageWrapper.sharedStorageWrapper().getCountForKey(itemKey);
		    }
		case sc_kObjectType.sc_kObjectTypeDecorationStorage:
		{
			return 0;
		}
		case sc_kObjectType.sc_kObjectTypeHabitant:
		case sc_kObjectType.sc_kObjectTypePetHouse:
			{
				SCFarmManager mgr = SCGameState.sharedGameState().getFarmManager();
		        return mgr.getCurrentFarm().getStoreItemCount(itemKey, (sc_kObjectType)type); 
		    }	
		case sc_kObjectType.sc_kObjectTypePatch:
			{
				SCFarmManager mgr = SCGameState.sharedGameState().getFarmManager();
				return mgr.getCurrentFarm().getPatchesCount();
			}
		case sc_kObjectType.sc_kObjectTypeMaker:
			{
				SCFarmManager mgr = SCGameState.sharedGameState().getFarmManager();
		        return mgr.getCurrentFarm().getStoreItemCount(itemKey, sc_kObjectType.sc_kObjectTypeMaker); 
		    }		
		case sc_kObjectType.sc_kObjectTypeTree:
			{
				SCFarmManager mgr = SCGameState.sharedGameState().getFarmManager();
		        return mgr.getCurrentFarm().getStoreItemCount(itemKey, sc_kObjectType.sc_kObjectTypeTree); 
			}
			case sc_kObjectType.sc_kObjectTypeObstacle:
		{
			return 0;
		}
		default:
			break;
		}
		return 0;
	}
	
	// Static methods
	// Static method, instantiate the object
	public static SCLevelManager sharedSCLevelManager(bool createInstanceIfNull = true)
	{
		// Lazily creates the shared instance, whose constructor loads the level table; with false
		// it may return null.
		if(createInstanceIfNull && (shared_instance == null))
		{
			shared_instance = new SCLevelManager();
		}
		return shared_instance;
	}
	
	/// <summary>
	/// Returns the level's "xps" entry, or 0 when the level is not cached or has no such entry; the
	/// experience methods treat 0 as a signal to reload.
	/// </summary>
	public int getRequiredXpsForLevel(int level)
	{
		ELMap levelInfo = getLevelUpInfoForLevel(level);
		if(levelInfo == null)
		{
			return 0;
		}
		int variable = levelInfo.getIntValueForKey("xps", -1);
		if(variable == -1)
		{
			return 0;
		}
		return (int)variable;
	}
	
	/// <summary>
	/// On a cache miss, reloads once around the player's current level rather than the requested
	/// one. Example: with the player at 5 and only 4 to 6 cached, asking for 8 reloads 4 to 6 and
	/// still returns null.
	/// </summary>
	private ELMap getLevelUpInfoForLevel(int level)
	{
		string levelStr = level.ToString();
		ELMap levelInfo = (ELMap)levelAllUnlockItemMap_.getValueForKey(levelStr);
		
		if(levelInfo == null){
			updateJsonFromServerFromLevel(SCGameState.sharedGameState().getUser().getLevel());	
			levelInfo = (ELMap)levelAllUnlockItemMap_.getValueForKey(levelStr);
			if(levelInfo == null){
				return null;	
			}
		}
		return levelInfo;
	}
	
	/// <summary>
	/// Reads the level JSON through SCUtil.LoadTextAsset, from the zip resource folder of the meta
	/// object under the fixed key plus "level", then caches the given level and its neighbours.
	/// When no asset comes back, the caches stay as they are.
	/// </summary>
	public void updateJsonFromServerFromLevel(int level)
	{
		SCVGMetaJson metaobj = (SCVGMetaJson)VGObject.getObjectForKey("2_4_1");
		string folderPath = SCUtil.getResourceFolderPath(metaobj ,kGResourceType.kGResourceTypeZip);
		
		string filePath = ELFileUtil.getBundledPathWithFile(folderPath + "level");

		string levelInfoJson = string.Empty;

		TextAsset textAsset = SCUtil.LoadTextAsset(filePath);		
		if (textAsset != null) 
		{
			levelInfoJson = textAsset.text;
			populateLevelUpInfo(levelInfoJson, level);
		}	
	}
	
	/// <summary>
	/// True when the level has a flat entry, after at most one reload; the experience loops use
	/// this to stop at the last level in the table.
	/// </summary>
	public bool isLevelExist(int level)
	{
		ELMap levelInfo = getLevelUpInfoForLevel(level);
		if(levelInfo != null)
		{
			return true;
		}
		return false;
	}
	
	// Explanation : on level up, we virtually try to fetch json info for that level. If
	// info exists, then we perform levelup else ignore
	private void populateLevelUpInfo(string json, int level)
	{
		// Methodology : Get json string from client. Create ELMap from string
		ELMap levelallinfomap = ELJsonUtil.createELMapFromString(json);
		// JSON that does not parse into a map leaves everything cached as it was.
		if(levelallinfomap == null){ return; }
		
		string prevOffsetStr = (level - 1).ToString();
		string currentOffsetStr = level.ToString();
		string nextOffsetStr = (level + 1).ToString();
		
		ELMap previnfomap = (ELMap)levelallinfomap.getValueForKey(prevOffsetStr);
		ELMap currinfomap = (ELMap)levelallinfomap.getValueForKey(currentOffsetStr);
		ELMap nextinfomap = (ELMap)levelallinfomap.getValueForKey(nextOffsetStr);

		if(levelUnlockItemMap_ == null) { levelUnlockItemMap_ = new ELMap(); }
		if(levelAllUnlockItemMap_ == null) { levelAllUnlockItemMap_ = new ELMap(); }
		
		// Levels already cached are never overwritten, so a later load for a different level only
		// adds the missing neighbours. For example, loading for 5 fills 4, 5 and 6 here.
		if(previnfomap != null && levelAllUnlockItemMap_.getValueForKey(prevOffsetStr) == null)
		{ 
			updateAllUnlockItemsMapForLevel(previnfomap, (level -1)); 
		}
		
		if(currinfomap != null && levelAllUnlockItemMap_.getValueForKey(currentOffsetStr) == null)
		{ 
			updateAllUnlockItemsMapForLevel(currinfomap, level); 
		}
		
		if(nextinfomap != null && levelAllUnlockItemMap_.getValueForKey(nextOffsetStr) == null)
		{ 
			updateAllUnlockItemsMapForLevel(nextinfomap, (level + 1)); 
		}
		
		// A difference map needs both a level and the one before it. Loading for 5 therefore
		// builds the maps for 5 (against 4) and 6 (against 5), but not for 4.
		if(previnfomap != null && currinfomap != null && levelUnlockItemMap_.getValueForKey(currentOffsetStr) == null)
		{ 
			updateUnlockItemsMapForLevel(currinfomap, previnfomap, level); 
		}
		
		if(currinfomap != null && nextinfomap != null && levelUnlockItemMap_.getValueForKey(nextOffsetStr) == null)
		{ 
			updateUnlockItemsMapForLevel(nextinfomap, currinfomap, (level + 1)); 
		}
	}
	
	/// <summary>
	/// Flattens one level's JSON by copying the item counts from each category sub-map, and every
	/// other top-level value, as ints into one map. Nothing is stored when that map would be empty.
	/// </summary>
	private void updateAllUnlockItemsMapForLevel(ELMap map, int level)
	{		
		ELArray keys = map.getAllKeysN();
		if(keys == null){
			return;	
		}
		
		// Store the unlocked info of a particular type
		ELMap unlockItems = new ELMap();
		
		// Traverse over the map	
		int mapCount = keys.count();
		for(int i = 0; i < mapCount; ++i)
		{	
			string key = keys.getStringValueAtIndex(i, string.Empty);
			
			// We need to go deeper cause silo and obstacles mapping is different
			if(isValidKeyForUnlockItems(key))
			{
				ELMap typeMap = (ELMap)map.getValueForKey(key);
				if(typeMap != null && typeMap.count() > 0)
				{
					ELArray typeSubKeys = typeMap.getAllKeysN();
					if(typeSubKeys != null)
					{
						for(int j = 0; j < typeSubKeys.count(); j++)
						{
							string itemKey = typeSubKeys.getStringValueAtIndex(j, string.Empty);
							if(itemKey != string.Empty)
							{
								// -1000 is the default getIntValueForKey returns here when it has
								// no int for the key; such items are left out.
								int countValue = typeMap.getIntValueForKey(itemKey, -1000);
								if(countValue != -1000){
									unlockItems.setKeyValue(itemKey, new ELInt(countValue));		
								}
							}
						}
					}
				}
			}
			else
			{
				// Top-level values such as "xps", "coins" and "orders" are copied here, defaulting
				// to 0, and the getters below read them from this flat map.
				int count = map.getIntValueForKey(key, 0);
				unlockItems.setKeyValue(key, new ELInt(count));
			}
		}
		
		if(unlockItems != null && unlockItems.count() > 0)
		{
			string levelStr = level.ToString();
			levelAllUnlockItemMap_.setKeyValue(levelStr, unlockItems);
		}
	}
	
	/// <summary>
	/// These seven category keys have sub-maps of item counts as values rather than single numbers.
	/// </summary>
	private bool isValidKeyForUnlockItems(string key)
	{
		if(key == "siloItems" || 
			key == "storeItems" || 
			key == "obstacles" || 
			key == "makeroutputs" || 
			key == "Treeoutputs" || 
			key == "Animalfeed" || 
			key == "animaloutputs")
		{
			return true;	
		}
		return false;
	}
	
	/// <summary>
	/// Builds a level's difference map from its JSON and the previous level's. For each category,
	/// each item with a product whose version range covers the build gets its added count, kept
	/// only when positive. Nothing is stored when either level's map is empty.
	/// </summary>
	private void updateUnlockItemsMapForLevel(ELMap storeItems, ELMap storeItemsPrev, int level)
	{
		string levelStr = level.ToString();
		if(storeItems == null || storeItems.count() <= 0)
		{
			return;	
		}
		
		ELArray keys = storeItems.getAllKeysN();
		if(keys == null){
			return;	
		}
		
		string offsetFortype = (level - 1).ToString();
		if(storeItemsPrev == null || storeItemsPrev.count() <= 0)
		{
			return;	
		}
		
		// Store the unlocked info of a particular type
		ELMap unlockItems = new ELMap();
		
		// Traverse over the map	
		int mapCount = keys.count();
		for(int i = 0; i < mapCount; ++i)
		{	
			string key = keys.getStringValueAtIndex(i, string.Empty);
			
			// We need to go deeper cause silo and obstacles mapping is different
			if(isValidKeyForUnlockItems(key))
			{
				ELMap typeMap1 = (ELMap)storeItems.getValueForKey(key);
				ELMap typeMap2 = (ELMap)storeItemsPrev.getValueForKey(key);
				
				// Traverse over the keys to get the silo and obstacle output
				ELArray typeSubKeys = typeMap1.getAllKeysN();
				if(typeSubKeys == null){
					continue;	
				}
				
				ELMap typeUnlockItems = new ELMap();
				
				// Check for the other count
				int typeSubKeysCount = typeSubKeys.count();
				for(int j = 0; j < typeSubKeysCount; j++)
				{
					string itemKey = typeSubKeys.getStringValueAtIndex(j, string.Empty);	
	
					VGObject productInfo = VGObject.getObjectForKey(itemKey);
					VGProduct prod = (VGProduct)productInfo;
					if(prod == null) {
						continue;
					}
				
					// Due to version incompatibility, we may get some out of bundle meta which 
					// shouldn't be calculated !
					float usrBuildVersion =  ELUtil.getBundledVersion();
					if(!SCUtil.doVersionExistsBetween(usrBuildVersion, prod.getMinVersion(), prod.getMaxVersion()))
					{
						continue;
					}
					
				
					// Get the count for the next offset now
					int itemValue = typeMap1.getIntValueForKey(itemKey, -1000);
	
					string assetPath = VGLoadUtil.getResourcePath(prod, prod.getResourceCheckPath((int)kGResourceType.kGResourceTypeBundle));
					
					// Previous offset request for this item
					int prevValue = itemValue;
					
					bool isNew = false;
					
					// Need to show the bubble count in this case
					if(typeMap2 != null)
					{
						// An item that is missing or not positive in the previous level counts as
						// new with its full count; otherwise only the increase counts. Example: 2
						// before and 5 now gives "3"; absent before and 1 now gives "N1". When the
						// previous level lacks the whole category, the full count is kept without
						// the N.
						int prevInnerValue = typeMap2.getIntValueForKey(itemKey, -1000);
						// It should be considered as new key, if the 
						// previous level doesn't have this key
						if(prevInnerValue <= 0)
						{
							isNew = true;
						}else{
							prevValue -= prevInnerValue;
							isNew = false;
						}
					}
					
					// Check, if difference is more than 0 then only create bubble count
					if(prevValue > 0)
					{	
						// Stored as a string so that the N flag travels with the count;
						// getInfoObjFromCountMap and the controller's inventory code parse it
						// back.
						string separater = isNew ? "N" : string.Empty;
						string prevStr = string.Format("{0}{1}", separater, prevValue);
						typeUnlockItems.setKeyValue(itemKey, new ELString(prevStr));
					}				
				}
				
				// The category is stored even when no item passed, as an empty map.
				unlockItems.setKeyValue(key, typeUnlockItems);
			}
			else
			{
				// Values outside the categories are copied as plain ints, not as differences.
				int count = storeItems.getIntValueForKey(key, 0);
				unlockItems.setKeyValue(key, new ELInt(count));
			}
		}
		
		// Update the level map
		levelUnlockItemMap_.setKeyValue(levelStr, unlockItems); 
	}
	
	/// <summary>
	/// Reads an item's absolute count from the flat map. It returns the value when present, -1 when
	/// the level is cached but the item is not, and 0 when the level is not cached; a stored -1
	/// reads the same as a missing item.
	/// </summary>
	public int getStoreItemCountForItemAndLevel(string itemKey, int level, string itemStoreType)
	{
		if(levelAllUnlockItemMap_ != null)
		{
			string levelStr = level.ToString();
			ELMap offsetMap = (ELMap)levelAllUnlockItemMap_.getValueForKey(levelStr);
			
			if(offsetMap != null)
			{
				int value = offsetMap.getIntValueForKey(itemKey, -1);
				if(value != -1){
					return value;
				}
				
				return -1;
			}
		}
		return 0;
	}

	// This method needs to load level json ! (Call only when you are sure json is loaded !)
	public void updateBubbleCountOnShopForLevel(int level)
	{
		// Get unlocked portion of store and update counter
		ELMap storeItems = getStoreItemsInfoForLevel(level, "storeItems");
		
		// If no store unlock item, then get out
		if(storeItems == null || storeItems.count() <= 0)
		{
			return;	
		}
		
		// Calculate count of all keys in map at required offset
		int totalCount = 0;
		
		// Get all keys in store
		ELArray storeItemKeys = storeItems.getAllKeysN();
		if(storeItemKeys == null){
			return;	
		}
		
		// Each positive added count is added to the item's entry and to its tab's entry in the
		// controller's bubbleCountMap_. Only items with a known tab key reach the total. Example:
		// tree item "N2" and maker item "3", with tree already at 1, give tree 3, maker 3 and a
		// total of 5.
		for(int j = 0; j < storeItemKeys.count(); j++)
		{
			// Key is the id for this item
			string key = storeItemKeys.getStringValueAtIndex(j, string.Empty);
			if(key == string.Empty) { continue; }
				
			// Go deeper, cause this map also contains SpriteSlots like Additional Items !
			string innerInfo = storeItems.getStringValueForKey(key, string.Empty);
			
			// This method gets VGProduct to check whether product exists !
			SCLevelUpCellInfo itemInfo = getInfoObjFromCountMap(innerInfo, key);
			if(itemInfo == null) { continue; }
		
			string itemKey = itemInfo.getMetaId();
			SCVGGridProduct gridProd = (SCVGGridProduct)VGObject.getObjectForKey(itemKey);
			
			// Items without a meta object are skipped.
			if(gridProd != null)
			{
				int count = itemInfo.getCount();
		
				string resourcePath = VGLoadUtil.getResourcePath(gridProd, gridProd.getResourceCheckPath((int)kGResourceType.kGResourceTypeBundle));
		
				int inCount = count;
				
				// Only need to show the count when its actually there
				if(inCount > 0)
				{
					int toShowCount = inCount;
				
					// Bubble count on itemID
					int itemIDCount = SCLevelController.sharedSCLevelController().bubbleCountMap_.getIntValueForKey(itemKey, 0);
					toShowCount += itemIDCount;
					
					SCLevelController.sharedSCLevelController().bubbleCountMap_.setKeyValue(itemKey, new ELInt(toShowCount));
					
					string tabKey = SCLevelController.sharedSCLevelController().getStringKeyForType(gridProd.getType());
					if(tabKey != string.Empty){
						// Bubble count on Tab
						int tabCount = SCLevelController.sharedSCLevelController().bubbleCountMap_.getIntValueForKey(tabKey, 0);
						inCount += tabCount;
						
						totalCount += count;
						
						SCLevelController.sharedSCLevelController().bubbleCountMap_.setKeyValue(tabKey, new ELInt(inCount));
					}	
				}
			}
		}
		
		// The shop-button total replaces the previous value, unlike the item and tab entries,
		// which accumulate.
		SCLevelController.sharedSCLevelController().bubbleCountMap_.setKeyValue("shopButton", new ELInt(totalCount));	
	}
	
	/// <summary>
	/// True when the item has a positive count at level and a missing or non-positive one at
	/// fromLevel; when fromLevel equals level, the level before is used instead. If either level is
	/// not cached or is empty, the result is false. Example: level 6 has value 1, level 5 lacks the
	/// item, and fromLevel is 6, so the result is true.
	/// </summary>
	public bool isItemNewForLevel(string itemKey, int level, int fromLevel)
	{
		string levelStr = level.ToString();
		ELMap offsetMap = (ELMap)levelAllUnlockItemMap_.getValueForKey(levelStr);
		if(offsetMap == null || offsetMap.count() <= 0)
		{
			return false;
		}
		
		if(fromLevel == level){
			fromLevel--;	
		}
		
		string fromLevelStr = fromLevel.ToString();
		ELMap offsetMapFrom = (ELMap)levelAllUnlockItemMap_.getValueForKey(fromLevelStr);
		if(offsetMapFrom == null || offsetMapFrom.count() <= 0)
		{
			return false;
		}
		
		int offsetVal = offsetMap.getIntValueForKey(itemKey, -1000);
		int offsetValFrom = offsetMapFrom.getIntValueForKey(itemKey, -1000);
	
		// Cell has to be in shop
		if(offsetVal > 0 && offsetValFrom <= 0){
			return true;	
		}
		
		return false;
	}
	
	public int getMaxImpossibleOrdersCountForLevel(int level)
	{
		ELMap levelInfo = getLevelUpInfoForLevel(level);
		if(levelInfo == null)
		{
			return 0;
		}
		int variable = levelInfo.getIntValueForKey("max_impossible_orders", 0);
		// Missing, zero or negative values all give 0.
		if(variable > 0)
		{
			return variable;
		}
		return 0;
	}
	
	public int getOrdersCountForLevel(int level)
	{
		ELMap levelInfo = getLevelUpInfoForLevel(level);
		if(levelInfo == null)
		{
			return 0;
		}
		int variable = levelInfo.getIntValueForKey("orders", -1);
		// The -1 default, for a missing entry, is turned into 0; the delete time and speed-up cost
		// below follow the same pattern.
		if(variable == -1)
		{
			return 0;
		}
		return (int)variable;
	}
	
	public int getOrderDeleteTimeForLevel(int level)
	{
		ELMap levelInfo = getLevelUpInfoForLevel(level);
		if(levelInfo == null)
		{
			return 0;
		}
		int variable = levelInfo.getIntValueForKey("Delete_Order_Time", -1);
		if(variable == -1)
		{
			return 0;
		}
		return (int)variable;
	}
	
	public int getOrderSpeedupCostForLevel(int level)
	{
		ELMap levelInfo = getLevelUpInfoForLevel(level);
		if(levelInfo == null)
		{
			return 0;
		}
		int variable = levelInfo.getIntValueForKey("Speedup_cost", -1);
		if(variable == -1)
		{
			return 0;
		}
		return (int)variable;
	}
	
	public int getRewardCoinsForLevel(int level)
	{
		ELMap levelInfo = getLevelUpInfoForLevel(level);
		if(levelInfo == null)
		{
			return 0;
		}
		int variable = levelInfo.getIntValueForKey("coins", -1);
		// A value other than 0 or -1 is capped by SCGameConstants' coin value for the level; a
		// table value of 500 with a constant of 300 gives 300.
		if(variable != -1 && variable != 0)
		{
			int calculateValue = SCGameConstants.sharedGameConstants().getCoinsValueForLevel(level);
			return Mathf.Min(variable, calculateValue);
		}
		return 0;
	}
	
	public int getRewardBucksForLevel(int level)
	{
		ELMap levelInfo = getLevelUpInfoForLevel(level);
		if(levelInfo == null)
		{
			return 0;
		}
		int variable = levelInfo.getIntValueForKey("bucks", -1);
		// Uses the same cap as coins, with the gems value from SCGameConstants.
		if(variable != -1 && variable != 0)
		{
			int calculateValue = SCGameConstants.sharedGameConstants().getGemsValueForLevel(level);
			return Mathf.Min(variable, calculateValue);
		}
		return 0;
	}
	
	public ELMap getUnlockedDtoItemsForLevelR(int level)
	{
		// Builds a map from item key to SCLevelUpCellInfo out of the level's store, maker output,
		// tree output, feed, silo and obstacle differences, in that order, so a key in a later
		// category replaces an earlier one. Returns null when no level has difference data, and an
		// empty map when only this level lacks it.
		if(levelUnlockItemMap_ == null || levelUnlockItemMap_.count() <= 0)
		{
			return null;	
		}
		
		ELMap dto = new ELMap();
		
		ELMap storeItems = getStoreItemsInfoForLevel(level, "storeItems");
		ELMap feedItems = getStoreItemsInfoForLevel(level, "Animalfeed");
		ELMap siloItems = getStoreItemsInfoForLevel(level, "siloItems");
		ELMap obstacleItems = getStoreItemsInfoForLevel(level, "obstacles");
		ELMap makerOutputItems = getStoreItemsInfoForLevel(level, "makeroutputs");
		ELMap treeOutputItems = getStoreItemsInfoForLevel(level, "Treeoutputs");
		
		// Store item handling
		if(storeItems != null)
		{
			ELArray storeItemKeys = storeItems.getAllKeysN();
			if(storeItemKeys != null)
			{
				for(int j = 0; j < storeItemKeys.count(); j++)
				{
					// Key is the id for this item
					string key = storeItemKeys.getStringValueAtIndex(j, string.Empty);
					if(key == string.Empty) { continue; }
					
					// Go deeper, cause this map also contains SpriteSlots like Additional Items !
					string innerInfo = storeItems.getStringValueForKey(key, string.Empty);
					
					SCLevelUpCellInfo itemInfo = getInfoObjFromCountMap(innerInfo, key);
					if(itemInfo == null) { continue; }
					dto.setKeyValue(key, itemInfo);
				}
			}
		}
		
		// Maker Output Items
		if(makerOutputItems != null)
		{
			ELArray makerOutputKeys = makerOutputItems.getAllKeysN();
			if(makerOutputKeys != null)
			{
				for(int j = 0; j < makerOutputKeys.count(); j++)
				{
					// Key is the id for this item
					string key = makerOutputKeys.getStringValueAtIndex(j, string.Empty);
					if(key == string.Empty) { continue; }
					
					// Maker outputs ignore the stored count and always appear as new with count 0.
					string innerInfo = "N0";
					SCLevelUpCellInfo itemInfo = getInfoObjFromCountMap(innerInfo, key);
					if(itemInfo == null) { continue; }
					dto.setKeyValue(key, itemInfo);
				}
			}
		}
		
		// Tree Output Items
		if(treeOutputItems != null)
		{
			ELArray treeOutputKeys = treeOutputItems.getAllKeysN();
			if(treeOutputKeys != null)
			{
				for(int j = 0; j < treeOutputKeys.count(); j++)
				{
					// Key is the id for this item
					string key = treeOutputKeys.getStringValueAtIndex(j, string.Empty);
					if(key == string.Empty) { continue; }
					
					string innerInfo = treeOutputItems.getStringValueForKey(key, string.Empty);
					
					SCLevelUpCellInfo itemInfo = getInfoObjFromCountMap(innerInfo, key);
					if(itemInfo == null) { continue; }
					dto.setKeyValue(key, itemInfo);
				}
			}
		}
		
		// Animal feed item and Habitant Fee Item
		if(feedItems != null)
		{
			ELArray feedItemKeys = feedItems.getAllKeysN();
			if(feedItemKeys != null)
			{
				for(int j = 0; j < feedItemKeys.count(); j++)
				{
					// Key is the id for this item
					string key = feedItemKeys.getStringValueAtIndex(j, string.Empty);
					if(key == string.Empty) { continue; }
				
					// Go deeper, cause this map also contains SpriteSlots like Additional Items !
					string innerInfo = feedItems.getStringValueForKey(key, string.Empty);
					
					SCLevelUpCellInfo itemInfo = getInfoObjFromCountMap(innerInfo, key);
					if(itemInfo == null) { continue; }
					dto.setKeyValue(key, itemInfo);
				}
			}
		}
		
		// SiloItems
		if(siloItems != null)
		{
			ELArray siloItemKeys = siloItems.getAllKeysN();
			if(siloItemKeys != null)
			{
				for(int j = 0; j < siloItemKeys.count(); j++)
				{
					// Key is the id for this item
					string key = siloItemKeys.getStringValueAtIndex(j, string.Empty);
					if(key == string.Empty) { continue; }
				
					// Go deeper, cause this map also contains SpriteSlots like Additional Items !
					string innerInfo = siloItems.getStringValueForKey(key, string.Empty);
					
					SCLevelUpCellInfo itemInfo = getInfoObjFromCountMap(innerInfo, key);
					if(itemInfo == null) { continue; }
					dto.setKeyValue(key, itemInfo);
				}
			}
		}
		
		// Obstacles
		if(obstacleItems != null)
		{
			ELArray obstacleItemKeys = obstacleItems.getAllKeysN();
			if(obstacleItemKeys != null)
			{
				for(int j = 0; j < obstacleItemKeys.count(); j++)
				{
					// Key is the id for this item
					string key = obstacleItemKeys.getStringValueAtIndex(j, string.Empty);
					if(key == string.Empty) { continue; }
				
					// Go deeper, cause this map also contains SpriteSlots like Additional Items !
					string innerInfo = obstacleItems.getStringValueForKey(key, string.Empty);
					
					SCLevelUpCellInfo itemInfo = getInfoObjFromCountMap(innerInfo, key);
					if(itemInfo == null) { continue; }
					dto.setKeyValue(key, itemInfo);
				}
			}
		}
		
		return dto;
	}

	/// <summary>
	/// Returns one category of a level's difference map, or null when the level or the category is
	/// absent; the caller gets the cached map itself.
	/// </summary>
	public ELMap getStoreItemsInfoForLevel(int level, string itemStoreType)
	{
		if(levelUnlockItemMap_ == null )
		{
			return null;	
		}
		
		string levelKey = level.ToString();
		ELMap levelMap = (ELMap)levelUnlockItemMap_.getValueForKey(levelKey);
		if(levelMap == null)
		{
			return null;
		}
		
		ELMap itemMap = (ELMap)levelMap.getValueForKey(itemStoreType);
		if(itemMap != null)
		{
			return itemMap;		
		}
		
		return null;
	}

	// Format of string (val) is an optional N (new item) followed by the count
	private SCLevelUpCellInfo getInfoObjFromCountMap(string val, string key)
	{
		// An empty value or key, or a key without a meta object, gives null.
		if(val == string.Empty || key == string.Empty) { return null; }
		
		// Total items in silo or obstacle which can be shown
		VGObject productInfo = VGObject.getObjectForKey(key);				
		if(productInfo != null)
		{
			bool isNew = false;
			// IndexOf finds the first N, so "N4" reads as new with 4 and "7" as not new with 7;
			// int.Parse throws if no digits follow.
			int index = val.IndexOf('N');
			if(index < 0){
				index = 0;
			}else
			{
				index++;
				isNew = true;
			}
			string requiredStr = val.Substring(index);
			int count = int.Parse(requiredStr);
			
			string assetPath = VGLoadUtil.getResourcePath(productInfo, productInfo.getResourceCheckPath((int)kGResourceType.kGResourceTypeBundle));
			SCLevelUpCellInfo itemInfo = new SCLevelUpCellInfo(count, productInfo.getName(), assetPath, isNew, key);
			return itemInfo;
		}
		return null;
	}
}
