/*
 * Helper for storage buildings (barn and silo), reached through a lazily created shared instance.
 * Upgrade data is looked up in the product's upgrade map using the next level as a decimal string,
 * e.g. level 3 uses key "4". upgradeStorage checks that central storage holds the three required
 * item counts. It then sets the sprite, level, capacity and image level, records the storage with
 * the delta manager, and consumes the items, all between stopPosting and resumePosting. Image
 * paths are folderPath + level + "/1", where the level is the last one that changed the image
 * unless the next upgrade requires a new image.
 */
using UnityEngine;

public class SCStorageController : ELObject {
	

	private static SCStorageController shared_instance = null;

	public SCStorageController () {
	}

	/// <summary>
	/// Passing false returns null if no instance exists yet; the constructor is public, so other
	/// instances can also be made.
	/// </summary>
	public static SCStorageController sharedSCStorageController(bool createInstanceIfNull = true) {
		if ( createInstanceIfNull && shared_instance == null) {
			shared_instance = new SCStorageController();
		}
		
		return shared_instance;
	}

	
	public bool upgradeStorage(SCUIObject uiObj){
		string clientId = uiObj.modelObject_.getClientId();
		SCStorage storage = (SCStorage)uiObj.modelObject_;
		
		string folderPath = storage.getFolderPath();
		SCVGStorageProduct product = (SCVGStorageProduct)storage.getVGObject();
		int originalLevel = storage.getCurrentLevel();
		
		ELMap upgradeInfoMap = product.getUpgradeInfo();
		// A null entry means there is no next level, and the method returns false without changing
		// anything.
		SCVGUpgradeInfo upgradeInfo = (SCVGUpgradeInfo) upgradeInfoMap.getValueForKey((originalLevel+1).ToString());
		
		if (upgradeInfo == null)
			return false;
		
		SCCentralStorageWrapper csWrapper = SCCentralStorageWrapper.sharedStorageWrapper(true);
		int isum1 = csWrapper.getCountForKey(upgradeInfo.getItem1Key());
		int isum2 = csWrapper.getCountForKey(upgradeInfo.getItem2Key());
		int isum3 = csWrapper.getCountForKey(upgradeInfo.getItem3Key());
		
		int i1 = upgradeInfo.getItem1Count();
		int i2 = upgradeInfo.getItem2Count();
		int i3 = upgradeInfo.getItem3Count();
		
		// A positive value means the item is short, e.g. 5 required and 3 held gives 2, which
		// blocks the upgrade.
		int item1needed = i1 - isum1;
		int item2needed = i2 - isum2;
		int item3needed = i3 - isum3;
		
		if (item1needed > 0 ||
		    item2needed > 0 ||
		    item3needed > 0 )
			return false;
		
		// The sprite keeps the last image level unless this upgrade requires a new image, in which
		// case the new upgrade level is used.
		string imgPath = folderPath + storage.getLastImgReplacedLevel() + "/1";
		if (upgradeInfo.isImageUpdateRequired()) {
			imgPath = folderPath + upgradeInfo.getUpgradeLevel() + "/1";
		}
		
		// Every state change and item consumption below happens between stopPosting and
		// resumePosting.
		SCGameState.sharedGameState(true).stopPosting();
		
		uiObj.sp_.sprite = SCUtil.LoadSprite(imgPath);
		
		storage.setUpgradeTimeStart(0);
		storage.setCurrentLevel(originalLevel + 1);
		storage.setCurrentCapacity(upgradeInfo.getUpgradeCapacity());
		if (upgradeInfo.isImageUpdateRequired()) {
			storage.setLastImgReplacedLevel(upgradeInfo.getUpgradeLevel());
		}
		
		
		// Recorded after level and capacity are set and before the items are consumed.
		SCDeltaManager.sharedDeltaManager(true).addObject(storage, uiObj.getObjectType());
		
		// The full required counts are consumed, not the shortfall values computed above.
		SCCentralStorageWrapper.sharedStorageWrapper(true).consumeItemForKey(upgradeInfo.getItem1Key(), i1, Vector2.zero);
		SCCentralStorageWrapper.sharedStorageWrapper(true).consumeItemForKey(upgradeInfo.getItem2Key(), i2, Vector2.zero);
		SCCentralStorageWrapper.sharedStorageWrapper(true).consumeItemForKey(upgradeInfo.getItem3Key(), i3, Vector2.zero);
		
		SCGameState.sharedGameState(true).resumePosting();
		
		return true;
	}
	
	/// <summary>
	/// Uses the same path rule as upgradeStorage without changing anything; at max level it returns
	/// the current image.
	/// </summary>
	public string getNextUpgradeStorageImage(SCUIObject uiObj){
		if (uiObj == null) {
			return string.Empty;
		}
		
		SCUIObject pStorage = (SCUIObject) uiObj;
		SCStorage storage = (SCStorage) pStorage.modelObject_;
		
		string folderPath = storage.getFolderPath();
		SCVGStorageProduct product = (SCVGStorageProduct) storage.getVGObject();

		string imgPath = folderPath + storage.getLastImgReplacedLevel() + "/1";
		int originalLevel = storage.getCurrentLevel();
		
		ELMap upgradeInfoMap = product.getUpgradeInfo();
		SCVGUpgradeInfo upgradeInfo = (SCVGUpgradeInfo) upgradeInfoMap.getValueForKey((originalLevel+1).ToString());
		
		if (upgradeInfo != null && upgradeInfo.isImageUpdateRequired()) {
			imgPath = folderPath + upgradeInfo.getUpgradeLevel() + "/1";
		}
		
		return imgPath;
	}
	
	public int getCurrentStorageCapacityByType(kGStorageType storageType, bool isNeighbour)
	{
		if (isNeighbour) {
			ELArray nbStorages = null ;
			// For a neighbour, barn requests return 0 because nbStorages stays null; other types
			// read the first silo of the current farm.
			if(storageType != kGStorageType.kStorageBarn) {
				nbStorages = SCGameState.sharedGameState(true).getFarmManager().getCurrentFarm().getSilos();
			}
			if (nbStorages != null) {
				return ((SCStorage)(nbStorages.getValueAtIndex(0))).getCurrentCapacity();				
			}
			return 0;
		}
		
		// For the player's own farm, the capacity comes from the manager's UI object for that
		// type.
		SCUIObject storageObj = this.getStorageUIObject(storageType);
		
		if (storageObj == null) {
			return 0;
		}
		
		SCUIStorage uiStorage = (SCUIStorage) storageObj;
		SCStorage storagemodel = (SCStorage) uiStorage.modelObject_;
		return storagemodel.getCurrentCapacity();
	}
	
	public int getConsumedStorageCapacity(SCUIObject uiObj){
		if (uiObj == null) {
			return 0;
		}
		
		SCUIObject storageObj = uiObj;
		
		// Used slots come from the barn or storage manager by object type; any other type gives 0.
		if (storageObj.getObjectType() == sc_kObjectType.sc_kObjectTypeDecorationBarn) {
			return SCBarnManager.sharedBarnManager(true).getConsumedSlotsCount(storageObj.modelObject_.getClientId());
		}else if (storageObj.getObjectType() == sc_kObjectType.sc_kObjectTypeDecorationStorage) {
			return SCStorageManager.sharedStorageManager(true).getConsumedSlotsCount(storageObj.modelObject_.getClientId());
		}
		
		return 0;

	}
	
	public SCUIObject getStorageUIObject(kGStorageType storageType) {
		// Only barn and silo map to a UI object; any other type returns null.
		switch (storageType) {
		case kGStorageType.kStorageBarn:
			return SCBarnManager.sharedBarnManager(true).getUIObject();
		case kGStorageType.kStorageSilo:
			return SCStorageManager.sharedStorageManager(true).getUIObject();
		default:
			break;
		}
		return null;	
	}
	
	public void populateStorageInfo(SCStoragePopUpInfo info, SCUIObject uiObj, bool isUpgradeCall)
	{
		if (uiObj == null) {
			return;
		}

		SCUIObject pStorage = (SCUIObject) uiObj;
		SCStorage storage = (SCStorage) pStorage.modelObject_;
		
		string folderPath = storage.getFolderPath();
		SCVGStorageProduct product = (SCVGStorageProduct) storage.getVGObject();
		
		string imgPath = folderPath + storage.getLastImgReplacedLevel() + "/1";
		int originalLevel = storage.getCurrentLevel();
		
		ELMap upgradeInfoMap = product.getUpgradeInfo();
		SCVGUpgradeInfo upgradeInfo = (SCVGUpgradeInfo) upgradeInfoMap.getValueForKey((originalLevel+1).ToString());
		
		// At max level the current level's info is shown instead and the next level is flagged as
		// absent; if that is missing too, only the flag is set.
		if (upgradeInfo == null) {
			upgradeInfo = (SCVGUpgradeInfo) upgradeInfoMap.getValueForKey(originalLevel.ToString());
			info.setNextLevelExist(false);
		}else {
			info.setNextLevelExist(true);
		}
		
		if (upgradeInfo == null) {
			return ;
		}
		
		if (upgradeInfo.isImageUpdateRequired()) {
			imgPath = folderPath + upgradeInfo.getUpgradeLevel() + "/1";
		}
		
		ELMap upgradeItemsMap = new ELMap();
		upgradeItemsMap.setKeyValue(upgradeInfo.getItem1Key(),new ELInt(upgradeInfo.getItem1Count()));
		upgradeItemsMap.setKeyValue(upgradeInfo.getItem2Key(),new ELInt(upgradeInfo.getItem2Count()));
		upgradeItemsMap.setKeyValue(upgradeInfo.getItem3Key(),new ELInt(upgradeInfo.getItem3Count()));
		
		info.setUpgradeItemsMap(upgradeItemsMap);
		// Upgraded capacity comes from whichever info was found, so at max level it is the current
		// level's value.
		info.setUpgradedCap(upgradeInfo.getUpgradeCapacity());
		info.setStorageCap(storage.getCurrentCapacity());
		info.setUsedCap(getConsumedStorageCapacity(uiObj));
	}
	
	/// <summary>
	/// Builds the path for the current image from the last image level, without looking up upgrade
	/// info.
	/// </summary>
	private string getImageForCurrentLevel(SCUIObject uiObj) {
		if(uiObj == null) {
			return string.Empty;
		}
		SCUIStorage pStorage = (SCUIStorage) uiObj; 
		SCStorage storage = (SCStorage) pStorage.modelObject_;
		
		string folderPath = storage.getFolderPath();
		
		string imgPath = folderPath + storage.getLastImgReplacedLevel() + "/1";

		return imgPath;
	}
}
