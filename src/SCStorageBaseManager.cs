/// <summary>
/// Keeps stored item counts in a two-level map, from a storage's client id to a map from item meta
/// id to its SCStorageItemModel. Each changed model is recorded with the delta manager as a barn or
/// silo item. Which storages exist comes from getStorageObjects, which returns null here and is
/// supplied by a subclass; capacity, lookup and consumption walk that list in order. Server loads
/// merge duplicates by keeping the larger count, while addItem and consumption adjust counts in
/// place.
/// </summary>
public class SCStorageBaseManager : ELObject {
	
	protected ELMap storageMap_;
	
	public SCStorageBaseManager()
	{
		storageMap_ = new ELMap();
		SC.Log("SCStorageBaseManager Constructor");
	}
	
	public SCUIObject getUIObject()
	{
		ELArray silos = getStorageObjects();
		if(silos != null && silos.count() > 0)
		{
			SCStorage silo = (SCStorage)(silos.getValueAtIndex(0));
			SCMainController mController = SCMainController.sharedMainController(true);
			return mController.getGridController().getUIObjectAtModelPoint(silo.getLocation());
		}
		return null;
	}
	
	public int getAvailableStorageCount()
	{
		ELArray silos = getStorageObjects();
		if(silos != null && silos.count() > 0)
		{
			SCStorage silo = (SCStorage)(silos.getValueAtIndex(0));
			 
			// Free space is the first storage's capacity minus the sum of its positive item
			// counts: capacity 50 holding 10 and 15 leaves 25.
			int currentCapacity = silo.getCurrentCapacity();
			int consumedSlotsCount = getConsumedSlotsCount(silo.getClientId());
			
			return currentCapacity - consumedSlotsCount;
			
		}
		return 0;
	}
	
	//----------------user need to get storageobjets , so that he can modify the count ---//  
	public void addItem(string key, int count, string storageKey)
	{
		if(storageMap_ == null)
		{
			storageMap_ = new ELMap();
		}
		
		// Inner maps are created on first use, so a new storage id needs no setup.
		ELMap map = (ELMap)(storageMap_.getValueForKey(storageKey));
		
		if(map == null) {
			map = new ELMap();
			storageMap_.setKeyValue(storageKey, map);
		}
		
		SCStorageItemModel storageItemModel = (SCStorageItemModel)(map.getValueForKey(key));
		if(storageItemModel == null)
		{
			storageItemModel = new SCStorageItemModel(key, count, storageKey);
			map.setKeyValue(key, storageItemModel);
		}else{
			
			// The count is added to the existing one with no bound, so a negative value lowers it.
			int newCount = storageItemModel.getCount() + count;
			storageItemModel.setCount(newCount);
		}
		
		persistData(storageItemModel, key);
		
	}

	public void emptyStorage()
	{
		if(storageMap_ != null)
		{
			storageMap_.emptyMap();
		}
	}
	
	private void persistData(SCStorageItemModel prevModel, string key)
	{
		// The product type decides the delta object kind; types other than barn and silo are not
		// recorded.
		SCVGStorageOperationProduct sProd = (SCVGStorageOperationProduct)VGObject.getObjectForKey(key);
		switch(sProd.getStorageType())
		{
		case kGStorageType.kStorageBarn:
			SCDeltaManager.sharedDeltaManager(true).addObject(prevModel, sc_kObjectType.sc_kObjectTypeBarnItem);
			break;
		case kGStorageType.kStorageSilo:
			SCDeltaManager.sharedDeltaManager(true).addObject(prevModel, sc_kObjectType.sc_kObjectTypeSiloItem);
			break;
		default:
			break;
		}
	}
	
	/**
	 * This function is used during server request. the model return by server
	 * is used here to build the local model
     */
	private void addObject(SCStorageItemModel opModel)
	{
		if(storageMap_ == null)
		{
			storageMap_ = new ELMap();
		}
		
		string storageId = opModel.getStorageId();
		ELMap map = (ELMap)(storageMap_.getValueForKey(storageId));
		if(map == null)
		{
			map = new ELMap();
			storageMap_.setKeyValue(storageId, map);
		}
		
		string metaId = opModel.getMetaId();
		SCStorageItemModel storageItemModel = (SCStorageItemModel)(map.getValueForKey(metaId));
		// A first model for this meta id is stored as it is, so the map keeps the server's
		// instance.
		if(storageItemModel == null)
		{
			map.setKeyValue(metaId,opModel);
		}else{
			// something wrong at server
			if(opModel.getCount() <= 0)
			{
				return;
			}
			
			// Keeps the larger count, so existing 4 and incoming 7 gives 7. The incoming model is
			// then zeroed, and both are recorded between stopPosting and resumePosting.
			int cnt = storageItemModel.getCount() > opModel.getCount() ? storageItemModel.getCount() : opModel.getCount();
			storageItemModel.setCount(cnt);
			opModel.setCount(0);
			SCGameState.sharedGameState(true).stopPosting();
			
			persistData(opModel, metaId);
			persistData(storageItemModel, metaId);
			SCGameState.sharedGameState(true).resumePosting();
		}
	}
	
	public bool loadFromServer(ELArray storageArray)
	{	 
		bool success = true; 
		// Stops at the first item that fails to populate and returns false; items added before it
		// stay in the map.
		for(int i=0; i < storageArray.count(); i++)
		{
			success = true;
			ELMap detailsDic = (ELMap)(storageArray.getValueAtIndex(i));
			SCStorageItemModel item = new SCStorageItemModel();
			success = item.populate(detailsDic);
			if(!success)
			{
				return false;
			}
			
			// user -meta
			this.addObject(item);
			
		}
		return true;
	}
	
	private bool deleteObject(string storageKey, string metaKey, int consumptionCount)
	{
		ELMap storageIdMap = (ELMap)(storageMap_.getValueForKey(storageKey));
		
		if(storageIdMap == null)
		{
			return false;
		}
		
		SCStorageItemModel metaIdModel = (SCStorageItemModel)(storageIdMap.getValueForKey(metaKey));
		if(metaIdModel != null)
		{

			int count = metaIdModel.getCount();
			// Consumption never takes more than the stored count; a shortfall leaves the count
			// untouched and returns false.
			if(count >= consumptionCount)
			{
				metaIdModel.setCount(count - consumptionCount);
				persistData(metaIdModel, metaKey);
				
				return true;
			}
		}
		return false;
	}
	
	public bool consumeItemForKey(string metaKey, int consumptionCount)
	{
		// get the silos
		ELArray silos = getStorageObjects();
		if(silos == null)
		{
			return false;
		}
		int itemCount = 0;
		int silosCount = silos.count();
		// Takes the whole amount from the first storage that holds enough and never splits it
		// across storages. With 3 in the first and 5 in the second, consuming 4 uses the second
		// and consuming 6 fails.
		for(int i = 0; i < silosCount; i++)
		{
			SCStorage silo = (SCStorage)(silos.getValueAtIndex(i));
			itemCount = getCountForStorageKey(silo.getClientId(), metaKey);
			if(itemCount >= consumptionCount)
			{
				return deleteObject(silo.getClientId(), metaKey, consumptionCount);
			}
		}
		return false;
	}
	
	private ELMap getMapforStorageId(string storageId)
	{
		return (ELMap)(storageMap_.getValueForKey(storageId));
	}
	
	private int getCountForStorageKey(string storageKey, string metaKey)
	{
		ELMap storageIdMap = (ELMap)(storageMap_.getValueForKey(storageKey));
		if(storageIdMap == null)
		{
			return 0;
		}
		SCStorageItemModel metaIdModel = (SCStorageItemModel)(storageIdMap.getValueForKey(metaKey));
		if(metaIdModel != null)
		{
			return metaIdModel.getCount();
		}
		return 0;
	}
	
	public int getCountForKey(string metaKey)
	{
		ELArray silos = getStorageObjects();
		int siloCount;
		int itemCount = 0;
		if(silos != null && (siloCount = silos.count()) > 0)
		{
			for(int i = 0; i < siloCount; i++){
				SCStorage silo = (SCStorage)(silos.getValueAtIndex(i));
				itemCount = getCountForStorageKey(silo.getClientId(), metaKey);
				// Returns the count from the first storage holding any, not a total across
				// storages.
				if(itemCount > 0)
				{
					return itemCount;
				}
			}
		}
		return 0;
	}
	
	private ELMap getStorageMap()
	{
		return storageMap_;
	}
	
	public int getConsumedSlotsCount(string cid)
	{
		if(storageMap_ == null)
		{
			return 0;
		}
		
		ELMap storageIdMap = (ELMap)(storageMap_.getValueForKey(cid));
		if(storageIdMap == null)
		{
			return 0;
		}
		
		ELArray metaKeys = storageIdMap.getAllKeysN();
		if(metaKeys == null)
		{
			return 0;
		}

		int consumedSlotsCount = 0;
		
		for(int i = 0; i < metaKeys.count(); i++)
		{
			// Keys are read as strings with an empty default, and empty keys are skipped.
			string metaKey = metaKeys.getStringValueAtIndex(i, string.Empty); 
			if(metaKey != string.Empty){
				SCStorageItemModel storageItemModel = (SCStorageItemModel)(storageIdMap.getValueForKey(metaKey));
				
				if(storageItemModel.getCount() > 0)
				{
					consumedSlotsCount += storageItemModel.getCount();
				}
			}
		}
		return consumedSlotsCount;
	}
	
	public ELArray getAllStorageItemsForStorageIdR(string storageId)
	{
		ELArray retArray = new ELArray();
		ELMap storageIdMap = (ELMap)(storageMap_.getValueForKey(storageId));
		
		int count = 0;
		if(storageIdMap != null)
		{
			count = storageIdMap.count();
		}
		
		if(count > 0)
		{
			ELArray keys = storageIdMap.getAllKeysN();
			for(int i = 0; i < count; i++)
			{
				SCStorageItemModel storageModel = (SCStorageItemModel)(storageIdMap.getValueForKey(keys.getStringValueAtIndex(i, string.Empty)));
				
				// Items whose count has dropped to zero or below stay in the map but are left out
				// of the result; a missing storage id gives an empty array.
				if(storageModel.getCount() > 0)
				{
					retArray.addValue(storageModel);
				}
			}
		}
		return retArray;
	}
	
	private ELArray getAllStorageItemsLogMapForStorageIdR(string storageId)
	{
		ELArray retArray = new ELArray();
		ELMap storageIdMap = (ELMap)(storageMap_.getValueForKey(storageId));
		
		int count = (storageIdMap != null) ? storageIdMap.count() : 0;
		if(count > 0)
		{
			ELArray keys = storageIdMap.getAllKeysN();
			for(int i = 0; i < count; i++)
			{
				SCStorageItemModel storageModel = (SCStorageItemModel)(storageIdMap.getValueForKey(keys.getStringValueAtIndex(i, string.Empty)));
				
				if(storageModel.getCount() > 0)
				{
					// Same filter as above, collecting each item's log map instead of the model.
					retArray.addValue(storageModel.getLogMapR());
				}
			}
		}
		return retArray;
	}
	
	/// <summary>
	/// The base version has no storages, so the lookups above find nothing until a subclass
	/// overrides it.
	/// </summary>
	public virtual ELArray getStorageObjects()
	{ 
		return null;
	}
}
