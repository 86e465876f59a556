/*
 * Shows the "barn full" or "silo full" popup with the image of the storage's next upgrade, and
 * from its tick button leads to either the upgrade popup or the storage panel. The storage type
 * chosen in initViewFor is kept in storageType_ so tickButtonPressed can act on the same storage
 * later. When visiting a neighbor, the silo shown comes from the visited farm's first silo, not
 * from the storage controller. Start keeps the first instance as the static Instance.
 */
using UnityEngine;

using UnityEngine.UI;

public class SCStorageFullPopUpLayer : SCBasePopUp
{	
	[SerializeField]
	Text descLabel;
	[SerializeField]
	Image itemImage;
	[SerializeField]
	Button tickButton_;
	kGStorageType storageType_;
	
	[SerializeField]
	Text storageTitleLbl_;
	
	public static SCStorageFullPopUpLayer Instance;
	
	/// <summary>
	/// Starts with no UI references and the silo type, until the serialized fields and initViewFor
	/// fill them.
	/// </summary>
	public SCStorageFullPopUpLayer()
	{
		descLabel = null;
		itemImage = null;
		tickButton_ = null;
		storageTitleLbl_ = null;
		storageType_ = kGStorageType.kStorageSilo;
	}
	
	// Use this for initialization
	void Start ()
	{
		// Only the first popup to start becomes Instance; later ones leave it unchanged.
		if(Instance == null)
		{
			Instance = this;
		}
	}
	
	bool init()
	{
		return true;
	}
	
	/// <summary>
	/// Fills the view on the object it is called on, plays the "items missing" sound and returns
	/// the static Instance.
	/// </summary>
	public SCStorageFullPopUpLayer getInstance(kGStorageType storageType)
	{
		initViewFor(storageType);
		SoundManager.sharedSoundManager(true).playOrderItemsMissingEffect();
		return Instance;
	}
	
	void initViewFor(kGStorageType storageType)
	{
		storageType_ = storageType;
		
		if(storageType == kGStorageType.kStorageBarn)
		{
			storageTitleLbl_.text = ELLocaleManager.EL_LOCAL_VALUE ("BARN_FULL_LABEL");
			descLabel.text = ELLocaleManager.EL_LOCAL_VALUE ("BARN_FULL_DESC");
		}
		else
		{
			storageTitleLbl_.text = ELLocaleManager.EL_LOCAL_VALUE ("SILO_FULL_LABEL");
			descLabel.text = ELLocaleManager.EL_LOCAL_VALUE ("SILO_FULL_DESC");
		}
		
		SCStorageController storageController = SCStorageController.sharedSCStorageController(true);
		SCUIObject uiObj = storageController.getStorageUIObject(storageType_);
		
		// In visit mode a silo's UI object is built from the visited farm's first silo; for the
		// barn, silos stays null and the controller's own object is kept.
		bool isVisitMode = (SCGameState.sharedGameState(true).getGameMode() == sc_kGameMode.sc_kGameModeVisitingNeighbor) ? true : false;
		
		if(isVisitMode)
		{
			ELArray silos = null;
			if(storageType_ == kGStorageType.kStorageBarn)
			{
			}
			else
			{
				silos = SCGameState.sharedGameState(true).getFarmManager().getCurrentFarm().getSilos();
			}
			if(silos != null)
			{
				uiObj = SCUIObjectFactory.createUIObjectFromModelR((SCStorage)silos.getValueAtIndex(0));
			}
		}
		
		// With no UI object the titles are set but the image keeps its previous sprite.
		if(uiObj == null)
		{
			return ;
		}
		
		// The picture shows the storage's next upgrade level, not the current one.
		string img = storageController.getNextUpgradeStorageImage(uiObj);
		itemImage.sprite = SCUtil.LoadSprite(img); 
	}

	public void crossButtonPressed()
	{
		SoundManager.sharedSoundManager(true).playButtonTapMusic();
		SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
	}

	public void tickButtonPressed()
	{
		SCStorageController storageController = SCStorageController.sharedSCStorageController(true);
		kGStorageType storageType = storageType_;
		// Rebuilds the same UI object as initViewFor, using the stored storageType_, so the
		// upgrade acts on the storage the popup was opened for.
		SCUIObject uiObj = storageController.getStorageUIObject(storageType);
		
		bool isVisitMode = (SCGameState.sharedGameState(true).getGameMode() == sc_kGameMode.sc_kGameModeVisitingNeighbor) ? true : false;
		
		if(isVisitMode)
		{
			ELArray silos = null;
			if(storageType_ == kGStorageType.kStorageBarn)
			{
			}
			else
			{
				silos = SCGameState.sharedGameState(true).getFarmManager().getCurrentFarm().getSilos();
			}
			uiObj = SCUIObjectFactory.createUIObjectFromModelR((SCStorage)silos.getValueAtIndex(0));
			
		}
		if(uiObj == null)
		{
			return ;
		}
		
		SCStoragePopUpInfo storageInfo = new SCStoragePopUpInfo();
		storageController.populateStorageInfo(storageInfo, uiObj, false);
		
		// This popup is removed before the next one is added, so the upgrade popup or the storage
		// panel replaces it.
		SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
		
		// When the storage has another level, the upgrade popup is filled with that level's
		// required items; when it doesn't, the storage panel opens.
		bool isNextLevelExist = storageInfo.isNextLevelExist();
		if(isNextLevelExist)
		{
			SCStorageUpgradePopUp upgradePopUp = SCStorageUpgradePopUp.instance.getInstance();
			upgradePopUp.updateUiForStorageType(uiObj, storageInfo.getUpgradeItemsMap());
			
			if(SCGameState.sharedGameState(true).getPopUpManager().canAdd())
			{
				SCGameState.sharedGameState(true).getPopUpManager().addAndShowPopUp(upgradePopUp);
			}
		}
		else
		{
			SCControlLayer.sharedControlLayer(true).openStoragePanel(storageType, true);
		}
	}
}
