/*
 * Collects the changes a play session makes to farm objects into maps shaped for a save payload,
 * through one lazily created shared instance. Callers pass a model and its object type to
 * addObject or removeObject; updateObject casts the model, takes its map with getMapR and hands it
 * to a per-type routine. Each routine either upserts the map by its "cid" into an array or single
 * slot of putDataMap_ (often inside its "grid_objs" sub-map), or records a small delete entry in
 * deleteDataMap_ under the current counter key. Most routines act only in the sc_kGameModeMyFarm
 * game mode. getGameStateDeltaR later adds the user and user-stats maps when their change flags
 * are set, clears those flags and wraps putDataMap_ inside gameStateData_.
 */
using UnityEngine;

public class SCDeltaManager
{
	/// <summary>
	/// Outer map that getGameStateDeltaR returns; putDataMap_ is stored in it under
	/// GConstants.kG_KEY_DATA each time that method runs.
	/// </summary>
	public ELMap gameStateData_;
	/// <summary>
	/// Pending adds and updates, keyed by model type. Routines that write grid objects expect it to
	/// already hold a "grid_objs" map, because nothing in this class creates that sub-map.
	/// </summary>
	public  ELMap putDataMap_;
	/// <summary>
	/// Key of the sub-map used inside deleteDataMap_ (and, for tree revivals and shop slots, inside
	/// putDataMap_). It is set to "0" in the constructor and nothing in this class changes it.
	/// </summary>
	private string currentDeltaSessionCounterStr_;
	/// <summary>
	/// Pending deletions: maps counter keys to maps of arrays, each array holding entries that
	/// carry a "cid" and sometimes a maker id or shop id.
	/// </summary>
	private ELMap deleteDataMap_;
	/// <summary>
	/// Nothing in this class assigns this counter, so it keeps its default of 0; resetDelta is its
	/// only reader.
	/// </summary>
	private int currentDeltaSessionCounter_;
	
	public SCDeltaManager()
	{
		gameStateData_ = new ELMap();
		putDataMap_ = new ELMap();
		deleteDataMap_ = new ELMap();
		currentDeltaSessionCounterStr_ = "0";
		// Runs after all three maps exist, so the null checks inside resetDelta both pass.
		resetDelta();
	}
	
	
	/// <summary>
	/// Removes the entries keyed by the counter minus one from the put and delete maps. With the
	/// counter at 0 the key is "-1", so the "0" sub-maps used by the update routines are left
	/// alone.
	/// </summary>
	void resetDelta()
	{		
		if (putDataMap_ != null)
		{
			putDataMap_.deleteValueForKey((currentDeltaSessionCounter_-1).ToString());
		}	
	
		if (deleteDataMap_ != null)
		{
			deleteDataMap_.deleteValueForKey((currentDeltaSessionCounter_-1).ToString());
		}	
	}
	
	/// <summary>
	/// Replaces the outer envelope. getGameStateDeltaR writes into it without a null check, so
	/// passing null makes that call throw.
	/// </summary>
	public void setgameStateData(ELMap data)
	{
		gameStateData_ = data;		
	}
	
	/// <summary>
	/// Later updates are written into the map supplied here; it should carry a "grid_objs" map for
	/// the grid-object routines to work.
	/// </summary>
	public void setPutData(ELMap data)
	{
		putDataMap_ = data;
	}
	
	/// <summary>
	/// Shared instance; null until the first sharedDeltaManager call that allows creation.
	/// </summary>
	private static SCDeltaManager sharedInstance_ = null;
	/// <summary>
	/// With createInstanceIfNull false this only reads the field, so it returns null if no instance
	/// has been created yet.
	/// </summary>
	public static SCDeltaManager sharedDeltaManager(bool createInstanceIfNull = true)
	{
		if(createInstanceIfNull && sharedInstance_ == null) {
			sharedInstance_ = new SCDeltaManager();
		}
		return sharedInstance_;
	}
	
	/// <summary>
	/// Routes to updateObject with removeObject false, i.e. the add or update path of each type
	/// routine.
	/// </summary>
	public void addObject(ELObject mapModel, sc_kObjectType objType)
	{
		updateObject(mapModel, objType, false);
	}
	
	/// <summary>
	/// Each case casts the model to the concrete class its type implies, so a model whose class
	/// does not match its type throws InvalidCastException rather than being skipped.
	/// </summary>
	void updateObject(ELObject modelMap, sc_kObjectType objType, bool removeObject)
	{
		
		// A null model records nothing, for adds and removes alike.
		if (modelMap == null)
			return;
		switch (objType) {
		case sc_kObjectType.sc_kObjectTypeDecoration:
		case sc_kObjectType.sc_kObjectTypeSpecialDecoration:
			updateDecoration(((SCDecoration)modelMap).getMapR(),removeObject);
			break;
		case sc_kObjectType.sc_kObjectTypeMaker:
			updateMaker(((SCMaker)modelMap).getMapR(),removeObject);
			break;
		case sc_kObjectType.sc_kObjectTypePetHouse:
			updatePetHouse(((SCPetHouse)modelMap).getMapR(),removeObject);
			break;
		case sc_kObjectType.sc_kObjectTypeHabitant:
			updateHabitat(((SCHabitant)modelMap).getMapR(),removeObject);
			break;
		case sc_kObjectType.sc_kObjectTypePatch:
			updatePatch(((SCPllowPatch)modelMap).getMapR(),removeObject);
			break;
		// Barn and silo models share the SCStorage class; only objType decides which grid slot
		// receives the map.
		case sc_kObjectType.sc_kObjectTypeDecorationBarn:
			updateBarn(((SCStorage)modelMap).getMapR(),removeObject);
			break;
		case sc_kObjectType.sc_kObjectTypeDecorationStorage:
			updateSilo(((SCStorage)modelMap).getMapR(),removeObject);
			break;
		case sc_kObjectType.sc_kObjectTypeObstacle:
			updateObstacle(((SCObstacle)modelMap).getMapR(),removeObject);
			break;
		case sc_kObjectType.sc_kObjectTypeTree:
			updateTree(((SCTrees)modelMap).getMapR(),removeObject);
			break;
		case sc_kObjectType.sc_kObjectTypeAnimal:
			updateAnimal(((SCAnimal)modelMap).getMapR(),removeObject);
			break;
		case sc_kObjectType.sc_kObjectTypePets:
			updatePets(((SCPet)modelMap).getMapR(),removeObject);
			break;
		case sc_kObjectType.sc_kObjectTypeBarnItem:
			updateBarnItem(((SCStorageItemModel)modelMap).getMapR(),removeObject);
			break;
		case sc_kObjectType.sc_kObjectTypeSiloItem:
			updateSiloItem(((SCStorageItemModel)modelMap).getMapR(),removeObject);
			break;
		// Maker operations and maker outputs share SCMakerOperationModel; objType picks the target
		// array.
		case sc_kObjectType.sc_kObjectTypeMakerOperation:
			updateMakerOperation(((SCMakerOperationModel)modelMap).getMapR(),removeObject);
			break;
		case sc_kObjectType.sc_kObjectTypeMakerOutput:
			updateMakerOutput(((SCMakerOperationModel)modelMap).getMapR(),removeObject);
			break;
		// Types whose case only breaks, like those reaching default, leave both delta maps
		// unchanged.
		case sc_kObjectType.sc_kObjectTypeShopSlot:
			break;
		case sc_kObjectType.sc_kObjectTypeRoadSideShop:
			break;
		case sc_kObjectType.sc_kObjectTypeQuest:
			updateQuest(((SCQuestModel)modelMap).getMapR(),removeObject);
			break;
		case sc_kObjectType.sc_kObjectTypeTruck:
			updateTruckOrder(((SCOrdersTruckModel)modelMap).getMapR(),removeObject);
			break;
		case sc_kObjectType.sc_kObjectTypeInventory:
			updateInventoryItem(((SCInventoryItemModel)modelMap).getMapR(),removeObject);
			break;
		case sc_kObjectType.sc_kObjectTypeOrdersBoard:
			updateOrders(((SCOrdersModel)modelMap).getMapR(),removeObject);
			break;
		case sc_kObjectType.sc_kObjectTypeTrainOrders:
			updateTrainOrders(((SCTrainOrderModel)modelMap).getMapR(),removeObject);
			break;
		case sc_kObjectType.sc_kObjectTypeTrainModel:
			updateTrainModel(((SCTrainModel)modelMap).getMapR(),removeObject);
			break;
		case sc_kObjectType.sc_kObjectTypeExpansion:
			updateExpansion(((SCExpansion)modelMap).getMapR(),removeObject);
			break;
		case sc_kObjectType.sc_kObjectTypeNPCVisitors:
			updateNPCVisitors(((SCNpcVisitorModel)modelMap).getMapR(),removeObject);
			break;
		case sc_kObjectType.sc_kObjectTypeNotification:
			break;
		case sc_kObjectType.sc_kObjectTypeMysteryBox:
			break;
		case sc_kObjectType.sc_kObjectTypeSpecialOffer:
			break;
		case sc_kObjectType.sc_kObjectTypeSpecialItemsSale:
			break;
		case sc_kObjectType.sc_kObjectTypeGiftBox:
			break;
		case sc_kObjectType.sc_kObjectTypeTreeRevival:
			updateTreeRevivalRequest(((SCTreeRevival)modelMap).getMapR(),removeObject);
			break;
		case sc_kObjectType.sc_kObjectTypeFeaturedItem:
			updateFeatureItem(((SCFeaturedItem)modelMap).getMapR(),removeObject);
			break;
		case sc_kObjectType.sc_kObjectTypeMoleMine:
			updateMineItems(((SCMoleMineModel)modelMap).getMapR(),removeObject);
			break;
		case sc_kObjectType.sc_kObjectTypePeddler:
			updatePeddler(((SCPeddlerModel)modelMap).getMapR(),removeObject);
			break;	
		case sc_kObjectType.sc_kObjectTypeEventModel:
			break;
		case sc_kObjectType.sc_kObjectTypeStarterPackModel:
			updateStarterPackModel(((SCStarterPackModel)modelMap).getMapR(),removeObject);
			break;
		case sc_kObjectType.sc_kObjectTypeOfferPackModel:
			updateOfferPackModel(((SCOfferPackModel)modelMap).getMapR(),removeObject);
			break;
		case sc_kObjectType.sc_kObjectTypeMultiplierPackModel:
			updateMultiplierOfferPackModel(((SCMultiplierModel)modelMap).getMapR(),removeObject);
			break;
		case sc_kObjectType.sc_kObjectTypeMegaSalePackModel:
			updateMegaSaleOfferPackModel(((SCMegaSaleModel)modelMap).getMapR(),removeObject);
			break;		
		case sc_kObjectType.sc_kObjectTypePetBowl:
			updatePetBowls(((SCPetBowl)modelMap).getMapR(),removeObject);
			break;
		default:
		break;
		}
	}
	
	private void updatePatch(ELMap patchModel, bool removeObject)
	{
		// Patches live in grid_objs["patches"]; the array is created on first use and the flag is
		// not consulted, so both paths upsert.
		ELMap gridObjs = (ELMap)putDataMap_.getValueForKey("grid_objs");
		ELArray patchesArray = (ELArray)gridObjs.getValueForKey("patches");
		if (patchesArray == null) {
			patchesArray = new ELArray();
			gridObjs.setKeyValue("patches",patchesArray);
		}
		addModelToMap(patchesArray,patchModel,"patches");
	}
	
	/// <summary>
	/// Upserts by client id: an entry with the same "cid" is replaced in place, otherwise the map
	/// is appended. For example, with entries whose cids are "a" and "b", a model with cid "b"
	/// replaces index 1 and one with cid "c" becomes index 2.
	/// </summary>
	private void addModelToMap(ELArray modelArray, ELMap modelMap, string modelType)
	{
		string clientId = modelMap.getStringValueForKey("cid",string.Empty);
		// A model without a "cid" gets string.Empty here, which never matches, so such models are
		// always appended, even repeatedly.
		int index = getArrayIndexOfObject(modelArray,clientId);
		if (index > -1)
		{
			modelArray.replaceValueAtIndex(index,modelMap);
		}
		else
		{
			modelArray.addValue(modelMap);	
		}	
	}
	
	/// <summary>
	/// Linear search returning the index of the first entry whose "cid" equals clientId, or -1 when
	/// the array is null, nothing matches or clientId is empty.
	/// </summary>
	private int getArrayIndexOfObject(ELArray array, string clientId)
	{
		if (array == null)
		{
			return -1;
		}
        // The count is read once before the loop, so the array must not change size while it is
        // being scanned.
        for (int i = 0, len = array.count(); i < len; i++)
		{	
		    ELMap dataObj = (ELMap)array.getValueAtIndex(i);			   
			string modelClientId = dataObj.getStringValueForKey("cid",string.Empty);
			// Excluding an empty cid stops entries without an id from matching each other.
			if ((dataObj != null) && (modelClientId == clientId)&& (modelClientId!=string.Empty))
			{
				return i;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Consults only the user and user-stats change flags; entries already waiting in putDataMap_
	/// do not make this return true.
	/// </summary>
	public bool isDeltaAvailable()
	{
	  bool isUserChanged=SCGameState.sharedGameState().getUser().getIsUserChanged();
	  bool isUserStatsChanged=SCGameState.sharedGameState().getUserStats().isStatsChanged();
	  if(isUserChanged||isUserStatsChanged)
	  {
 	   return true;
	  }
	  return false;
	}
	
	/// <summary>
	/// Because this clears both change flags, isDeltaAvailable returns false afterwards until
	/// something sets them again, so check it before calling this if it guards the send.
	/// </summary>
	public ELMap getGameStateDeltaR()
	{
		if (putDataMap_!=null) {
		
			SCUser user=SCGameState.sharedGameState().getUser();
			// getUser is dereferenced without a null check, unlike getUserStats below.
			if(user.getIsUserChanged())
			{
				ELMap userModel=user.getMapR();
				if(userModel!=null)
				{
					putDataMap_.setKeyValue(GConstants.kG_KEY_USER,userModel);
					// The flag is cleared only after the map was stored; if getMapR returns null
					// the flag stays set and the next call tries again.
					user.setIsUserChanged(false);
				}
			}		
			SCUserState userState=SCGameState.sharedGameState().getUserStats();
			if(userState!=null&&userState.isStatsChanged())
			{
				ELMap stateModel=userState.getMapR();
				if(stateModel!=null)
				{
					putDataMap_.setKeyValue(GConstants.kG_KEY_USER_INFO,stateModel);
					// Same pattern as the user block: a null stats map leaves the flag set for the
					// next call.
					userState.setStatsFlag(false);
				}
			}					  
		  }
		  // Runs even when putDataMap_ is null, storing that null under the data key.
		  gameStateData_.setKeyValue(GConstants.kG_KEY_DATA,putDataMap_);
		  
		  return gameStateData_; 
	}
	
	private void updateSiloItem(ELMap siloItemModel, bool removeObject)
	{
		// Silo items are a top-level array of putDataMap_, not part of grid_objs.
		ELArray siloItems = (ELArray)putDataMap_.getValueForKey("silo_items");
		if (siloItems == null)
		{
			siloItems = new ELArray();
			putDataMap_.setKeyValue("silo_items",siloItems);
		}
		addModelToMap(siloItems, siloItemModel, "silo_items");
	}
	
	private void updateSilo(ELMap siloModel, bool removeObject)
	{
		ELMap gridObjs = (ELMap)putDataMap_.getValueForKey("grid_objs");
		// The silo is a single slot, so each call overwrites the previous map; the same holds for
		// the barn below.
		gridObjs.setKeyValue("silo",siloModel);
		putDataMap_.setKeyValue("grid_objs",gridObjs);
	}
	
	private void updateBarn(ELMap barnModel, bool removeObject)
	{
		ELMap gridObjs = (ELMap)putDataMap_.getValueForKey("grid_objs");
		gridObjs.setKeyValue("barn",barnModel);
		putDataMap_.setKeyValue("grid_objs",gridObjs);
	}
	
	/// <summary>
	/// Routes to updateObject with removeObject true. Only some type routines act on that flag; the
	/// others treat a removal like an add.
	/// </summary>
	public void removeObject(ELObject mapModel, sc_kObjectType objType)
	{								
		updateObject(mapModel, objType, true);
	}
	
	private void updateHabitat(ELMap habitatModel, bool removeObject)
	{
		// Habitats are recorded only in sc_kGameModeMyFarm; in other modes the call is ignored.
		if (SCGameState.sharedGameState().getGameMode()==sc_kGameMode.sc_kGameModeMyFarm)
		{
			ELMap gridObjs = (ELMap)putDataMap_.getValueForKey("grid_objs");
			ELArray habitats = (ELArray)gridObjs.getValueForKey("habitats");
			if (habitats == null)
			{
				habitats = new ELArray();
				gridObjs.setKeyValue("habitats",habitats);
			}
			addModelToMap(habitats, habitatModel, "habitats");
		}
	}
	
	private void updateAnimal(ELMap animalModel, bool removeObject)
	{
		if (SCGameState.sharedGameState().getGameMode()==sc_kGameMode.sc_kGameModeMyFarm)
		{
			ELArray animals = (ELArray)putDataMap_.getValueForKey(GConstants.kG_KEY_ANIMALS);
			if (animals == null)
			{
				animals = new ELArray();
				putDataMap_.setKeyValue(GConstants.kG_KEY_ANIMALS,animals);
			}
			addModelToMap(animals, animalModel, GConstants.kG_KEY_ANIMALS);
		}
	}
	
	private void updateMaker(ELMap makerModel, bool removeObject)
	{
		ELMap gridObjs = (ELMap)putDataMap_.getValueForKey(GConstants.kG_KEY_GRID_OBJECTS);
		ELArray makers = (ELArray)gridObjs.getValueForKey(GConstants.kG_KEY_MAKERS);
		if (makers == null)
		{
			makers = new ELArray();
			gridObjs.setKeyValue(GConstants.kG_KEY_MAKERS,makers);
		}
		addModelToMap(makers, makerModel, GConstants.kG_KEY_MAKERS);
	}
	
	private void updateBarnItem(ELMap barnItemModel, bool removeObject)
	{
		ELArray barnItems = (ELArray)putDataMap_.getValueForKey(GConstants.kG_KEY_BARN_ITEMS);
		if (barnItems == null)
		{
			barnItems = new ELArray();
			putDataMap_.setKeyValue(GConstants.kG_KEY_BARN_ITEMS,barnItems);
		}
		addModelToMap(barnItems, barnItemModel, GConstants.kG_KEY_BARN_ITEMS);
	}
	
	private void updateTrainOrders(ELMap orderModel, bool removeObject)
	{
		// Unlike most routines this gate excludes only the visiting-neighbour mode, so every other
		// mode records train orders.
		if (SCGameState.sharedGameState().getGameMode()!= sc_kGameMode.sc_kGameModeVisitingNeighbor)
		{
			ELArray trainOrders = (ELArray)putDataMap_.getValueForKey("train_orders");
			if (trainOrders == null)
			{
				trainOrders = new ELArray();
				putDataMap_.setKeyValue("train_orders",trainOrders);
			}
			addModelToMap(trainOrders, orderModel, "train_orders");
		}
	}
	
	private void updateTrainModel(ELMap trainModel, bool removeObject)
	{
		if (SCGameState.sharedGameState().getGameMode()!= sc_kGameMode.sc_kGameModeVisitingNeighbor)
		{
			putDataMap_.setKeyValue("train",trainModel);
		}
	}
	
	private void updateMakerOperation(ELMap operationModel, bool removeObject)
	{
		
		// In sc_kGameModeMyFarm mode only. Removals go to the current counter sub-map of
		// deleteDataMap_; adds go to the top-level array of putDataMap_.
		if( SCGameState.sharedGameState().getGameMode()==sc_kGameMode.sc_kGameModeMyFarm)
		{
			ELArray makerOperations = null;
			if (removeObject)
			{
				ELMap map = getCurrentCounterMapForMap(deleteDataMap_);
				 makerOperations = (ELArray)map.getValueForKey(GConstants.kG_KEY_MAKER_OPERATIONS);
				if (makerOperations == null)
				{
					makerOperations = new ELArray();
					map.setKeyValue(GConstants.kG_KEY_MAKER_OPERATIONS,makerOperations);
				}
				// The delete entry keeps just the client id and maker id, defaulting each to
				// GConstants.kG_DEFAULT_STRING_VAL when missing.
				string clientId =operationModel.getStringValueForKey(GConstants.kG_KEY_CLIENT_ID,GConstants.kG_DEFAULT_STRING_VAL);
				string makerId = operationModel.getStringValueForKey(GConstants.kG_KEY_MAKER_ID,GConstants.kG_DEFAULT_STRING_VAL);	
				ELMap deleteMap = new ELMap();
				deleteMap.setKeyValue(GConstants.kG_KEY_CLIENT_ID,new ELString(clientId));
				deleteMap.setKeyValue(GConstants.kG_KEY_MAKER_ID,new ELString(makerId));
				deleteObject(makerOperations,deleteMap, clientId, GConstants.kG_KEY_MAKER_OPERATIONS);	
				// If deleteObject cancelled a pending put instead of recording a delete, a newly
				// created array is left empty; removing the key keeps empty arrays out of the
				// delete map.
				if (makerOperations.count() == 0)
				{
					map.deleteValueForKey(GConstants.kG_KEY_MAKER_OPERATIONS);
				}			
			}
			else
			{
				 makerOperations = (ELArray)putDataMap_.getValueForKey(GConstants.kG_KEY_MAKER_OPERATIONS);
				if (makerOperations == null)
				{
					makerOperations = new ELArray();
					putDataMap_.setKeyValue(GConstants.kG_KEY_MAKER_OPERATIONS,makerOperations);
				}
				addModelToMap(makerOperations, operationModel, GConstants.kG_KEY_MAKER_OPERATIONS);	
				if (makerOperations.count() == 0)
				{
					putDataMap_.deleteValueForKey(GConstants.kG_KEY_MAKER_OPERATIONS);
				}													
			}
		}
	}
	
	private void updateMakerOutput(ELMap outputModel, bool removeObject)
	{
		if( SCGameState.sharedGameState().getGameMode()==sc_kGameMode.sc_kGameModeMyFarm)
		{
			ELArray makerOutputs = null;
			// Same split as maker operations, but the delete-side array is not pruned when it ends
			// up empty.
			if (removeObject)
			{
				ELMap map = getCurrentCounterMapForMap(deleteDataMap_);
				makerOutputs = (ELArray)map.getValueForKey(GConstants.kG_KEY_MAKER_OUTPUTS);
				if (makerOutputs == null)
				{
					makerOutputs = new ELArray();
					map.setKeyValue(GConstants.kG_KEY_MAKER_OUTPUTS,makerOutputs);
				}
				string clientId = outputModel.getStringValueForKey(GConstants.kG_KEY_CLIENT_ID,GConstants.kG_DEFAULT_STRING_VAL);
				string makerId = outputModel.getStringValueForKey(GConstants.kG_KEY_MAKER_ID,GConstants.kG_DEFAULT_STRING_VAL);	
				ELMap deleteMap = new ELMap();
				deleteMap.setKeyValue(GConstants.kG_KEY_CLIENT_ID,new ELString(clientId));
				deleteMap.setKeyValue(GConstants.kG_KEY_MAKER_ID,new ELString(makerId));		
				deleteObject(makerOutputs, deleteMap, clientId, GConstants.kG_KEY_MAKER_OUTPUTS);
			}
			else
			{
				makerOutputs = (ELArray)putDataMap_.getValueForKey(GConstants.kG_KEY_MAKER_OUTPUTS);
				if (makerOutputs == null)
				{
					makerOutputs = new ELArray();
					putDataMap_.setKeyValue(GConstants.kG_KEY_MAKER_OUTPUTS,makerOutputs);
				}
				addModelToMap(makerOutputs, outputModel, GConstants.kG_KEY_MAKER_OUTPUTS);	
				if (makerOutputs.count() == 0)
				{
					putDataMap_.deleteValueForKey(GConstants.kG_KEY_MAKER_OUTPUTS);
				}													
			}
		}
	}
	
	/// <summary>
	/// Resolves a removal against pending puts. If the object is still queued in putDataMap_
	/// (top-level under modelType, or else in grid_objs under modelType), that put is dropped and
	/// no delete entry is recorded; otherwise the delete entry replaces an earlier one with the
	/// same cid or is appended. Example: removing obstacle cid "o7" while "o7" is queued just
	/// removes it from the put array; when it is not queued, modelArray gains the delete entry.
	/// </summary>
	private void deleteObject(ELArray modelArray, ELMap delMap, string clientId, string modelType)
	{
		ELArray existingPutItems = null;
		existingPutItems = (ELArray)putDataMap_.getValueForKey(modelType);
		// The grid_objs fallback requires that sub-map to exist when modelType is not a top-level
		// key.
		if (existingPutItems == null)
		{
			ELMap gridObjs = (ELMap)putDataMap_.getValueForKey(GConstants.kG_KEY_GRID_OBJECTS);
			existingPutItems = (ELArray)gridObjs.getValueForKey(modelType);
		}
		int index = getArrayIndexOfObject(existingPutItems, clientId);
		int delIndex = getArrayIndexOfObject(modelArray, clientId);	
		if (index > -1)
		{
			existingPutItems.deleteValueAtIndex(index);
			// Once the pending array is empty its top-level key is removed from putDataMap_.
			if (existingPutItems.count() <= 0)
			{
				putDataMap_.deleteValueForKey(modelType);
			}			
		}
		else
		if (delIndex > -1)
		{
			// Replacing rather than appending keeps one delete entry per client id.
			modelArray.replaceValueAtIndex(delIndex,delMap);	
		}
		else
		{
			modelArray.addValue(delMap);	
		}
	}
	
	/// <summary>
	/// Returns the sub-map of parentMap stored under the current counter key, creating it when
	/// absent; with the counter "0" a delete lands in deleteDataMap_["0"][type].
	/// </summary>
	private ELMap getCurrentCounterMapForMap(ELMap parentMap)
	{
		return getCurrentMapForCounter(parentMap, currentDeltaSessionCounterStr_);
	}
	
	private ELMap getCurrentMapForCounter(ELMap parentMap, string counter)
	{
		// The lookup uses counter but a new map is stored under currentDeltaSessionCounterStr_;
		// the only caller passes that same string, so the two keys agree.
		ELMap map = (ELMap)parentMap.getValueForKey(counter);
		if (map == null)
		{
			map = new ELMap();
			parentMap.setKeyValue(currentDeltaSessionCounterStr_,map);
		}
		return map;
	}
	
	private void updateOrders(ELMap orderModel, bool removeObject)
	{
		if (SCGameState.sharedGameState().getGameMode()==sc_kGameMode.sc_kGameModeMyFarm)
		{
			ELArray orders = (ELArray)putDataMap_.getValueForKey(GConstants.kG_KEY_ORDERS);
			if (orders == null)
			{
				orders = new ELArray();
				putDataMap_.setKeyValue(GConstants.kG_KEY_ORDERS,orders);
			}
			addModelToMap(orders,orderModel, GConstants.kG_KEY_ORDERS);
		}
	}
	
	private void updateTreeRevivalRequest(ELMap treeRevivalModel, bool removeObject)
	{
		ELArray revivedTrees =  null;
		// Tree revivals are kept in the counter sub-map of putDataMap_, not its top level, and
		// this sub-map is created even on the remove path.
		ELMap map = getCurrentCounterMapForMap(putDataMap_);
		// There is no game-mode check, so revivals are recorded in any mode.
		if (removeObject)
		{
			ELMap delMap = getCurrentCounterMapForMap(deleteDataMap_);
			revivedTrees =(ELArray)delMap.getValueForKey("tree_revival");
			if (revivedTrees == null)
			{
				revivedTrees = new ELArray();
				delMap.setKeyValue("tree_revival",revivedTrees);
			}
			string clientId = treeRevivalModel.getStringValueForKey("cid",string.Empty);
			ELMap deleteMap = new ELMap();
			deleteMap.setKeyValue("cid",new ELString(clientId));		
			
			// Unlike deleteObject, a pending put is cancelled and a delete entry is still recorded
			// below, so the removal reaches the delete map either way.
			ELArray existingPutRequests = (ELArray)map.getValueForKey("tree_revival");
			int index = getArrayIndexOfObject(existingPutRequests, clientId);
			int delIndex = getArrayIndexOfObject(revivedTrees, clientId);	
			if (index > -1)
			{
				existingPutRequests.deleteValueAtIndex(index);
				if (existingPutRequests.count() == 0)
				{
					// The key is dropped once its last pending request is gone.
					map.deleteValueForKey("tree_revival");
				}
			}
			if (delIndex > -1)
			{
				revivedTrees.replaceValueAtIndex(delIndex,deleteMap);	
			}
			else
			{
				revivedTrees.addValue(deleteMap);	
			}
		}
		else
		{
			revivedTrees =(ELArray)map.getValueForKey("tree_revival");
			if (revivedTrees == null)
			{
				revivedTrees = new ELArray();
				map.setKeyValue("tree_revival",revivedTrees);
			}
			
			// After an upsert the array holds at least one entry.
			addModelToMap(revivedTrees,treeRevivalModel,"tree_revival");
			if (revivedTrees.count() == 0)
			{
				map.deleteValueForKey("tree_revival");
			}			
		}
	}
	
	private void updateTree(ELMap treeModel, bool removeObject)
	{
		if( SCGameState.sharedGameState().getGameMode()==sc_kGameMode.sc_kGameModeMyFarm)
		{
			ELArray trees = null;
			// The counter sub-map of deleteDataMap_ is fetched, and created if missing, on both
			// the add and remove paths.
			ELMap map = getCurrentCounterMapForMap(deleteDataMap_);
			trees = (ELArray)map.getValueForKey("trees");
			// Trees sit in grid_objs["trees"] of the put map, while their delete entries go to the
			// counter sub-map of deleteDataMap_.
			ELMap gridObjs = (ELMap)putDataMap_.getValueForKey("grid_objs");
			if (removeObject)
			{
				if (trees == null)
				{
					trees = new ELArray();
					map.setKeyValue("trees",trees);
				}
				string clientId = treeModel.getStringValueForKey("cid",string.Empty);
				ELMap deleteMap = new ELMap();
				deleteMap.setKeyValue("cid",new ELString(clientId));		

				// A pending put for the same cid is removed, but the delete entry is recorded
				// regardless, and an emptied grid array keeps its key.
				ELArray existingPutItems = (ELArray)gridObjs.getValueForKey("trees");
				int index = getArrayIndexOfObject(existingPutItems, clientId);
				int delIndex = getArrayIndexOfObject(trees, clientId);	
				if (index > -1)
				{
					existingPutItems.deleteValueAtIndex(index);
				}	
				// At most one delete entry per cid: an earlier one is replaced.
				if (delIndex > -1)
				{
					trees.replaceValueAtIndex(delIndex,deleteMap);	
				}
				else
				{
					trees.addValue(deleteMap);	
				}
			}
			else
			{
				// Adds upsert into grid_objs["trees"], creating the array on first use.
				trees =(ELArray)gridObjs.getValueForKey("trees");
				if (trees == null)
				{
					trees = new ELArray();
					gridObjs.setKeyValue("trees",trees);
				}
				addModelToMap(trees,treeModel,"trees");
			}
		}
	}
	
	private void updateTruckOrder(ELMap truckModel, bool removeObject)
	{
		// Single slot overwritten on every call, in any mode and for either flag.
		putDataMap_.setKeyValue(GConstants.kG_KEY_TRUCK,truckModel);
	}
	
	private void updateObstacle(ELMap obstacleModel, bool removeObject)
	{
		if( SCGameState.sharedGameState().getGameMode()==sc_kGameMode.sc_kGameModeMyFarm)
		{
			ELArray obstacles = null;
			// Only removals are recorded; an add of an obstacle changes nothing.
			if (removeObject)
			{
				ELMap map = getCurrentCounterMapForMap(deleteDataMap_);
				 obstacles  =  (ELArray)map.getValueForKey(GConstants.kG_KEY_OBSTACLES);
				if (obstacles == null)
				{
					obstacles = new ELArray();
					map.setKeyValue(GConstants.kG_KEY_OBSTACLES,obstacles);
				}
				string clientId = obstacleModel.getStringValueForKey("cid",string.Empty);
				ELMap deleteMap = new ELMap();
				deleteMap.setKeyValue("cid",new ELString(clientId));		
				// Passes the literal "obstacles" as the put key to search, while the delete array
				// itself sits under GConstants.kG_KEY_OBSTACLES.
				deleteObject(obstacles, deleteMap, clientId, "obstacles");
				// Pruned so that a removal which only cancelled a pending put leaves no empty
				// array behind.
				if (obstacles.count() == 0)
				{
					map.deleteValueForKey(GConstants.kG_KEY_OBSTACLES);
				}
			}
		}
	}
	
	private void updateDecoration(ELMap decorationModel, bool removeObject)
	{
		if (SCGameState.sharedGameState().getGameMode()==sc_kGameMode.sc_kGameModeMyFarm)
		{
			ELArray decorations = null;
			// Fetched before branching, so the delete counter sub-map is created even when only
			// adding.
			ELMap map = getCurrentCounterMapForMap(deleteDataMap_);
			ELMap gridObjs = (ELMap)putDataMap_.getValueForKey("grid_objs");

			
			if (removeObject)
			{
				decorations = (ELArray)map.getValueForKey("decorations");
				if (decorations == null)
				{
					decorations = new ELArray();
					map.setKeyValue("decorations",decorations);
				}
				string clientId = decorationModel.getStringValueForKey("cid",string.Empty);
				ELMap deleteMap = new ELMap();
				deleteMap.setKeyValue("cid",new ELString(clientId));		
				
				// As with trees: the pending grid put is removed if present, and the delete entry
				// is still recorded.
				ELArray existingPutItems = (ELArray)gridObjs.getValueForKey("decorations");
				int index = getArrayIndexOfObject(existingPutItems, clientId);
				int delIndex = getArrayIndexOfObject(decorations, clientId);	
				if (index > -1)
				{
					existingPutItems.deleteValueAtIndex(index);
				}	
				if (delIndex > -1)
				{
					decorations.replaceValueAtIndex(delIndex,deleteMap);	
				}
				else
				{
					decorations.addValue(deleteMap);	
				}
			}
			else
			{
				// Adds upsert into grid_objs["decorations"], creating the array on first use.
				decorations = (ELArray)gridObjs.getValueForKey("decorations");
				if (decorations == null)
				{
					decorations = new ELArray();
					gridObjs.setKeyValue("decorations",decorations);
				}															
				addModelToMap(decorations, decorationModel, "decorations");
			}
		}
	}
	
	private void updateQuest(ELMap questModel, bool removeObject)
	{	
		ELArray questArray = null;	
		if (SCGameState.sharedGameState().getGameMode() == sc_kGameMode.sc_kGameModeMyFarm)
		{
			if (removeObject)
			{
				// Quests are stored under "achievements" in both the put and delete maps.
				ELMap map = getCurrentCounterMapForMap(deleteDataMap_);
				 questArray = (ELArray)map.getValueForKey("achievements");
				if (questArray == null)
				{
					questArray = new ELArray();
					map.setKeyValue("achievements",questArray);
				}
				string clientId =questModel.getStringValueForKey("cid",string.Empty);
				ELMap deleteMap = new ELMap();
				deleteMap.setKeyValue("cid",new ELString(clientId));
				// deleteObject first looks for a top-level "achievements" array in putDataMap_ to
				// cancel.
				deleteObject(questArray, deleteMap, clientId, "achievements");	
				
			}
			else
			{
				 questArray = (ELArray)putDataMap_.getValueForKey("achievements");
				if (questArray == null)
				{
					questArray = new ELArray();
					putDataMap_.setKeyValue("achievements",questArray);
				}
				addModelToMap(questArray, questModel, "achievements");					
			}
		}
	}
	
	private void updateInventoryItem(ELMap inventoryItemModel, bool removeObject)
	{
		ELArray inventory = (ELArray)putDataMap_.getValueForKey("inventory");
		if (inventory == null)
		{
			inventory = new ELArray();
			putDataMap_.setKeyValue("inventory",inventory);
		}
		addModelToMap(inventory, inventoryItemModel, "inventory");	
	}
	
	private void updateExpansion(ELMap expansionModel, bool removeObject)
	{
		if (SCGameState.sharedGameState().getGameMode() == sc_kGameMode.sc_kGameModeMyFarm)
		{
			ELArray expansion = null;		
			if (removeObject)
			{
				// Only removals are recorded for expansions; adds are ignored.
				ELMap map = getCurrentCounterMapForMap(deleteDataMap_);
				 expansion = (ELArray)map.getValueForKey(GConstants.kG_KEY_EXPANSION);
				if (expansion == null)
				{
					expansion = new ELArray();
					map.setKeyValue(GConstants.kG_KEY_EXPANSION,expansion);
				}
				string clientId =expansionModel.getStringValueForKey("cid",string.Empty);
				ELMap deleteMap = new ELMap();
				deleteMap.setKeyValue("cid",new ELString(clientId));
				// An expansion already in the delete list is left untouched rather than replaced,
				// so the first delete entry for a cid stands.
				if(getArrayIndexOfObject(expansion, clientId) < 0)
					deleteObject(expansion, deleteMap, clientId, GConstants.kG_KEY_EXPANSION);	
			}
		}
	}
	
	/// <summary>
	/// Shop slots live in the counter sub-maps of both delta maps; removals carry the shop id along
	/// with the cid.
	/// </summary>
	private void updateShopSlot(ELMap shopSlotModel, bool removeObject)
	{
		ELArray shopSlotArray = null;
		if (SCGameState.sharedGameState().getGameMode() == sc_kGameMode.sc_kGameModeMyFarm)
		{
			ELMap map = getCurrentCounterMapForMap(deleteDataMap_);
			// This delete counter sub-map is also used on the add path to cancel a pending delete.
			if (removeObject)
			{
				 shopSlotArray = (ELArray)map.getValueForKey("shop_items");
				if (shopSlotArray == null)
				{
					shopSlotArray = new ELArray();
					map.setKeyValue("shop_items",shopSlotArray);
				}
				string clientId =shopSlotModel.getStringValueForKey("cid",string.Empty);
				string shopId =shopSlotModel.getStringValueForKey("shop_id",string.Empty);
				ELMap deleteMap = new ELMap();
				deleteMap.setKeyValue("cid",new ELString(clientId));
				deleteMap.setKeyValue("shop_id",new ELString(shopId));
				deleteObject(shopSlotArray, deleteMap, clientId, "shop_items");	
				if (shopSlotArray.count() == 0)
				{
					map.deleteValueForKey("shop_items");
				}
			}
			else
			{
				// Adds go into the counter sub-map of putDataMap_ under "shop_items".
				ELMap map1 = getCurrentCounterMapForMap(putDataMap_);
				 shopSlotArray = (ELArray)map1.getValueForKey("shop_items");
				if (shopSlotArray == null)
				{
					shopSlotArray = new ELArray();
					map1.setKeyValue("shop_items",shopSlotArray);
				}
				string clientId =shopSlotModel.getStringValueForKey("cid",string.Empty);
				// Despite its name, this array comes from the delete map: adding a slot first
				// withdraws any pending delete for the same cid, the mirror of deleteObject.
				ELArray existingPutItems = (ELArray)map.getValueForKey("shop_items");
				int index = getArrayIndexOfObject(existingPutItems, clientId);
				int delIndex = getArrayIndexOfObject(shopSlotArray, clientId);	
				if (index > -1)
				{
					existingPutItems.deleteValueAtIndex(index);
				}
				// Then the slot map is upserted into the put array by cid.
				if (delIndex > -1)
				{
					shopSlotArray.replaceValueAtIndex(delIndex,shopSlotModel);	
				}
				else
				{
					shopSlotArray.addValue(shopSlotModel);	
				}
			}
		}
	}
	
	/// <summary>
	/// Public, unlike the other type routines; callers can record a pet map directly without going
	/// through addObject.
	/// </summary>
	public void updatePets(ELMap petModel, bool removeObject)
	{
		if (SCGameState.sharedGameState().getGameMode()==sc_kGameMode.sc_kGameModeMyFarm)
		{
			ELArray pets = (ELArray)putDataMap_.getValueForKey("pet");
			if (pets == null)
			{
				pets = new ELArray();
				putDataMap_.setKeyValue("pet",pets);
			}
			addModelToMap(pets,petModel,"pet");
		}
	}
	
	private void updatePetHouse(ELMap petHouseModel, bool removeObject)
	{
		if (SCGameState.sharedGameState().getGameMode()==sc_kGameMode.sc_kGameModeMyFarm)
		{
			ELMap gridObjs = (ELMap)putDataMap_.getValueForKey("grid_objs");
			ELArray petHouses = (ELArray)gridObjs.getValueForKey("pet_houses");
			if (petHouses == null)
			{
				petHouses = new ELArray();
				gridObjs.setKeyValue("pet_houses",petHouses);
			}
			addModelToMap(petHouses,petHouseModel,"pet_houses");
		}
	}
	
	/// <summary>
	/// The mole mine is a single grid slot, overwritten on each call.
	/// </summary>
	private void updateMineItems(ELMap mineModel, bool removeObject)
	{
		if (SCGameState.sharedGameState().getGameMode()==sc_kGameMode.sc_kGameModeMyFarm)
		{
			ELMap gridObjs = (ELMap)putDataMap_.getValueForKey("grid_objs");
			// Writes into the grid_objs map held by putDataMap_, so no reassignment of the key is
			// needed.
			gridObjs.setKeyValue("mole_mine",mineModel);
		}
	}
	
	private void updateNPCVisitors(ELMap npcVisitorModel, bool removeObject)
	{
		if (SCGameState.sharedGameState().getGameMode()==sc_kGameMode.sc_kGameModeMyFarm)
		{
			ELArray npcVisitors = (ELArray)putDataMap_.getValueForKey("npc_visitors");
			if (npcVisitors == null)
			{
				npcVisitors = new ELArray();
				putDataMap_.setKeyValue("npc_visitors",npcVisitors);
			}
			addModelToMap(npcVisitors,npcVisitorModel,"npc_visitors");
		}
	}
	
	/// <summary>
	/// Only adds are recorded; a removal leaves the offer list as it is.
	/// </summary>
	private void updateSpecialOffer(ELMap specialOfferModel, bool removeObject)
	{
		if (!removeObject)
		{
			ELArray specialOfferArray = (ELArray)putDataMap_.getValueForKey("special_offer_list");
			if (specialOfferArray == null)
			{
				specialOfferArray = new ELArray();
				putDataMap_.setKeyValue("special_offer_list",specialOfferArray);
			}
			addModelToMap(specialOfferArray, specialOfferModel, "special_offer_list");
		}
	}
	
	private void updateFeatureItem(ELMap featureItemModel, bool removeObject)
	{
		if (SCGameState.sharedGameState().getGameMode()==sc_kGameMode.sc_kGameModeMyFarm)	
		{
			ELMap gridObjs = (ELMap)putDataMap_.getValueForKey("grid_objs");
			ELArray featureItemArray = (ELArray)gridObjs.getValueForKey("featured_items");
			if (featureItemArray == null)
			{
				featureItemArray = new ELArray();
				gridObjs.setKeyValue("featured_items",featureItemArray);
			}
			addModelToMap(featureItemArray, featureItemModel, "featured_items");
		}
	}
	
	/// <summary>
	/// Single slot, written only on the add path; a removal leaves any earlier peddler map in
	/// place.
	/// </summary>
	private void updatePeddler(ELMap peddlerModel, bool removeObject)
	{
		if (SCGameState.sharedGameState().getGameMode()==sc_kGameMode.sc_kGameModeMyFarm)		
		{
			if (!removeObject)
			{
				putDataMap_.setKeyValue("peddler",peddlerModel);
			}
		}
	}
	
	/// <summary>
	/// For this and the three pack routines below, removal just deletes the pending put key;
	/// nothing is written to deleteDataMap_.
	/// </summary>
	private void updateStarterPackModel(ELMap starterPackModel, bool removeObject)
	{
		if (SCGameState.sharedGameState().getGameMode()==sc_kGameMode.sc_kGameModeMyFarm)
		{
			if (removeObject)
			{
				// Deleting a key that is not present leaves the map unchanged.
				putDataMap_.deleteValueForKey("starter_pack_model");
			}
			else
			{
				Debug.Log ("updating starter pack model");
				putDataMap_.setKeyValue("starter_pack_model", starterPackModel);
			}
		}
	}
		
	/// <summary>
	/// Add overwrites the single "offer_pack_model" slot; remove clears it.
	/// </summary>
	private void updateOfferPackModel(ELMap offerPackModel, bool removeObject)
	{
		if (SCGameState.sharedGameState().getGameMode()==sc_kGameMode.sc_kGameModeMyFarm)
		{
			if (removeObject)
			{
				putDataMap_.deleteValueForKey("offer_pack_model");
			}
			else
			{
				putDataMap_.setKeyValue("offer_pack_model", offerPackModel);
			}
		}
	}
	
	/// <summary>
	/// Stored under the key spelled "muliplier_pack", both when writing and when deleting.
	/// </summary>
	private void updateMultiplierOfferPackModel(ELMap multiOfferkModel, bool removeObject)
	{
		if (SCGameState.sharedGameState().getGameMode()==sc_kGameMode.sc_kGameModeMyFarm)
		{
			if (removeObject)
			{
				putDataMap_.deleteValueForKey( "muliplier_pack" );
			}
			else
			{
				putDataMap_.setKeyValue( "muliplier_pack", multiOfferkModel );
			}
		}	
	}
	
	/// <summary>
	/// Uses Constants.KEY_MEGA_SALE_PACK rather than a GConstants key.
	/// </summary>
	private void updateMegaSaleOfferPackModel(ELMap megaSaleOfferkModel, bool removeObject)
	{
		if (SCGameState.sharedGameState().getGameMode()==sc_kGameMode.sc_kGameModeMyFarm)
		{
			if (removeObject)
			{
				putDataMap_.deleteValueForKey( Constants.KEY_MEGA_SALE_PACK );
			}
			else
			{
				putDataMap_.setKeyValue( Constants.KEY_MEGA_SALE_PACK, megaSaleOfferkModel );
			}
		}	
	}
	
	/// <summary>
	/// Pet bowls are a top-level array upserted by cid, recorded only in sc_kGameModeMyFarm.
	/// </summary>
	private void updatePetBowls(ELMap bowlModel, bool removeObject)
	{
		if (SCGameState.sharedGameState().getGameMode()==sc_kGameMode.sc_kGameModeMyFarm)
		{
			ELArray bowlArray = (ELArray)putDataMap_.getValueForKey("pet_house_bowl");
			if (bowlArray == null)
			{
				bowlArray = new ELArray();
				putDataMap_.setKeyValue("pet_house_bowl",bowlArray);
			}
			addModelToMap(bowlArray,bowlModel,"pet_house_bowl");
		}
	}
	
}
