/*
 * Handles a locked expansion tile on the farm grid. A tap checks the tile's unlock level, the
 * player's level and whether it touches unlocked land. If all pass, the tap fills resourcesMap_
 * with the required item keys and quantities and opens the upgrade popup. removeExpansion then
 * spends those resources and deletes the tile. It reads the map filled by an earlier tap and does
 * nothing while that map is null. The two methods share state only through resourcesMap_.
 */
using UnityEngine;

public class SCUIExpansion : SCUIObject {

	ELMap resourcesMap_;
	/// <summary>
	/// An unlock level equal to -1 marks an expansion that is not yet offered.
	/// </summary>
	float EXPANSION_NOT_AVAILABLE_LEVEL = -1;
	
	public SCUIExpansion()
	{
		resourcesMap_ = null;
	}
	
	/// <summary>
	/// The stone border is drawn as soon as the tile is constructed, and removeStoneBorder takes it
	/// away on removal.
	/// </summary>
	public SCUIExpansion (SCExpansion expansion , Vector2 position ,  int ZIndexOffset) : base((SCObject)expansion,position, ZIndexOffset)
	{
		//set expanded border around the object
		SCExpansionBorderManager.sharedExpansionBorderManager().drawBorderAroundObject(this);
		resourcesMap_ = null;
	}
	
	//function handling expansion delete
	public void removeExpansion()
	{
		SCVGExpansionItem vgModel = ((SCExpansion)getobjectModel()).getMetaModel();
		
		// Removal requires an available expansion whose unlock level the player has reached (see
		// getIsDeletable).
		if(getIsDeletable() ==true)
		{
			if(resourcesMap_ == null)
				return;
			
			ELArray keys = resourcesMap_.getAllKeysN();
			// Posting is paused for the whole batch of consumes and removals and resumed at the
			// end, so the changes are grouped together.
			SCGameState.sharedGameState(true).stopPosting();
			int totalKeys = keys.count();
			
			//Delete the items and currency which were consumed in buying the object
			for(int i = 0; i < totalKeys; ++i)
			{
				string key = keys.getStringValueAtIndex(i, string.Empty);
				int count = 0;
				// expansion_key holds the expansion's own key as an ELString, not a quantity, so
				// it is skipped along with empty keys.
				if(key == string.Empty || key.CompareTo("expansion_key") == 0)
				{
					continue;
				}
				// Example: for the map {coins:500, expansion_key:"x"}, only 500 of coins is
				// consumed. A missing count reads as 0.
				count = resourcesMap_.getIntValueForKey( key,0);
				
				SCCentralStorageWrapper.sharedStorageWrapper(true).consumeItemForKey(key ,count , default(Vector2));
			}


			removeStoneBorder();

			SCQuestManager questManager = SCGameState.sharedGameState(true).getQuestManager();
			questManager.performQuestAction(sc_kQuestAction.sc_kQuestActionExpandFarm,Constants.KEY_COLLECT_ACTION,1);
			
			//remove object from the database
			SCDeltaManager.sharedDeltaManager(true).removeObject(getobjectModel(),getObjectType());
			
			SCMainController.sharedMainController(true).removeExpandadObject(this);
			SCMainController.sharedMainController(true).proposedObject_ = null;
			
			SCGameState.sharedGameState(true).resumePosting();
		}
	}
	
	public override bool handelClickOnObject()
	{
		SCVGExpansionItem vgModel = ((SCExpansion)getobjectModel()).getMetaModel();
		int unLockLevel = vgModel.getUnlockLevel();
		int currentLevel = SCGameState.sharedGameState(true).getUser().getLevel();

		// The branches are checked in order, so an unavailable tile shows "coming soon" even
		// before the level check.
		if(unLockLevel == EXPANSION_NOT_AVAILABLE_LEVEL)
		{
			string coming_SoonNotice = ELLocaleManager.EL_LOCAL_VALUE_CHAR("MESSAGE_EXPANSION_COMING_SOON");
			SCMainController.sharedMainController(true).addBubbleLabel(coming_SoonNotice, (Vector2)transform.position, 0.0f,350.0f,false,default(Color),false);
		}
		else if(unLockLevel > currentLevel)
		{	
			string notUnlock = ELLocaleManager.EL_LOCAL_VALUE_CHAR("UNLOCK_AT_LEVEL");
			SCMainController.sharedMainController(true).addBubbleLabel(notUnlock, (Vector2)transform.position , 0.0f,350.0f,false,default(Color),false);
		}
		else if(isConnectedWithFarm() == false)
		{
			string expansionNotConnected = ELLocaleManager.EL_LOCAL_VALUE_CHAR("EXPANSION_NOT_CONNECTED");
			SCMainController.sharedMainController(true).addBubbleLabel(expansionNotConnected, (Vector2)transform.position, 0.0f,350.0f,false,default(Color),false);
		}
		else
		{
			// The map is created on the first successful tap and reused on later taps.
			if(resourcesMap_ == null)
			{
				resourcesMap_ = new ELMap();
			}
			ELArray itemArray = vgModel.getUnlockInformation();
			int countItems = itemArray.count();
			for(int i=0; i<countItems ; ++i)
			{
				SCVGOperationInformation opInfo = (SCVGOperationInformation) itemArray.getValueAtIndex(i);
				//fetch all the keys for required items and currency to buy an expansion, resourcesMap_ contains the required items to buy an expansion
				
				resourcesMap_.setKeyValue( opInfo.getKey(), new ELInt(opInfo.getQuantity()));
			}

			// The expansion key is added under a fixed name that removeExpansion knows to skip.
			resourcesMap_.setKeyValue("expansion_key", new ELString(vgModel.getKey()));

			//show pop up upgrade window
			SCStorageUpgradePopUp upgradePopUp = SCStorageUpgradePopUp.instance.getInstance();
			upgradePopUp.updateUiForStorageType(this, resourcesMap_);
			
			// The popup is shown only if the popup manager accepts it, but the tap still counts as
			// handled.
			if(SCGameState.sharedGameState(true).getPopUpManager().canAdd()==true)
			{
				SCGameState.sharedGameState(true).getPopUpManager().addAndShowPopUp(upgradePopUp);
			}
			// Returning here skips the tap sound, so the sound plays only for the three message
			// branches.
			return true;
		}
		
		//play tap sound
		SoundManager.sharedSoundManager(true).playButtonTapMusic();
		return true;
	}
	
	public override void  resourceNeededCallback(bool result, int gemUsed)
	{
		SC.Log("Resource Needed CallBack SCUIExpansion");
	}

	public override bool getIsMovable()
	{
		//Expansion objects are not movable
		return false;
	}

	/// <summary>
	/// Example: unlock level 5 at player level 5 gives true. Unlock level -1 gives false at any
	/// level.
	/// </summary>
	public override bool getIsDeletable()
	{
		SCVGExpansionItem vgModel = ((SCExpansion)getobjectModel()).getMetaModel();
		
		int unLockLevel = vgModel.getUnlockLevel();
		int currentLevel = SCGameState.sharedGameState(true).getUser().getLevel();
		
		if(unLockLevel != EXPANSION_NOT_AVAILABLE_LEVEL &&  currentLevel >= unLockLevel)
		{
			return true;
		}
		
		return false;
	}

	public override bool getIsRotatable()
	{
		//Expansion Border is not rotatable
		return false;
	}

	public void removeStoneBorder()
	{
		//Expansion border manager
		SCExpansionBorderManager.sharedExpansionBorderManager().removeBordeFromObject(this);
	}

	public bool isConnectedWithFarm()
	{
		// The extended grid controller decides whether the tile touches already unlocked land.
		return SCExtendedGridController.sharedSCExtendedGridController().isConnectedWithUnlockLand(this);
	}
};
