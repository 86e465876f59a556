/*
 * Fills and closes the popup shown after a barn or silo upgrade. initViewFor picks barn or silo
 * text and reads the new capacity from a storage info object that SCStorageController fills for a
 * storage view. When visiting a neighbour, that view is built from the visited farm's first silo.
 * The OK button removes the current popup if the manager allows it and, outside neighbour visits,
 * opens the storage panel for the same type.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class SCUpgradeStorageConfirm : SCBasePopUp
{	
	public static SCUpgradeStorageConfirm Instance;
    [SerializeField]
    Text titleLabel;
    [SerializeField]
    Text descLabel;

    [SerializeField]
    Text storageLabel;
    [SerializeField]
    Text upgradeVal;

	kGStorageType		storageType_;

    [SerializeField]
    Text okButtonLabel;

    [SerializeField]
    Image backgroundSprite_;
	
    void Awake()
    {
        // Only the first instance to wake is kept.
        if (SCUpgradeStorageConfirm.Instance == null)
        {
            SCUpgradeStorageConfirm.Instance = this;
        }
    }

    /// <summary>
    /// Fills this popup for the given type and plays the upgrade sound, then returns the static
    /// Instance.
    /// </summary>
    public SCUpgradeStorageConfirm getInstance(kGStorageType storageType)
    {

        this.initViewFor(storageType);

        SoundManager.sharedSoundManager(true).playStorageUpgradeEffect();

        return Instance;
    }
	
	private void initViewFor(kGStorageType storageType)
	{
		// Kept for okButtonPressed, which opens the panel for this type.
		storageType_ = storageType;
        okButtonLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("NETWORK_ACTION_OK");
        storageLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("NEW_STORAGE_LABEL");
		// Any type other than kStorageBarn gets the silo text.
		if (storageType == kGStorageType.kStorageBarn)
		{
            titleLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("BARN_UPGRADE_UI_TITLE");
			
            descLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("BARN_UPGRADE_DONE_LABEL");
		}
		else
		{	
            titleLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("SILO_UPGRADE_UI_TITLE");

            descLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("SILO_UPGRADE_DONE_LABEL");
		}
		
		SCStorageController storageController = SCStorageController.sharedSCStorageController(true);
		SCUIObject storageObject = storageController.getStorageUIObject(storageType_);
		// When visiting a neighbour, the controller's storage is not the one shown, so a view is
		// built from the visited farm's first silo. For a barn, storages stays null and no view
		// is built.
		bool isVisiting = (SCGameState.sharedGameState(true).getGameMode() == sc_kGameMode.sc_kGameModeVisitingNeighbor) ? true : false;
		if (isVisiting)
		{
			ELArray storages = null;
			if (storageType_ == kGStorageType.kStorageBarn)
			{
			}
			else
			{
				storages = SCGameState.sharedGameState(true).getFarmManager().getCurrentFarm().getSilos();
			}
			storageObject = (storages != null) ? SCUIObjectFactory.createUIObjectFromModelR((SCStorage)storages.getValueAtIndex(0)) : null;
		}

		// Without a storage view, the capacity label keeps whatever text it had before.
		if (storageObject == null) return;
		SCStoragePopUpInfo storageInfo = new SCStoragePopUpInfo();
		storageController.populateStorageInfo(storageInfo, storageObject, false);
		if (storageObject == null) return;
		// The cap reported after populateStorageInfo is shown as the value being upgraded to.
		int upgradingTo = storageInfo.getStorageCap();
        upgradeVal.text =  upgradingTo.ToString();
	}
	
	private void playConfettiEffect(float dt)
	{
	}
	
	public void okButtonPressed()
	{

        SCPopUpManager popUpManager = SCGameState.sharedGameState(true).getPopUpManager();
        // Removal is skipped when there is no manager or when it refuses to remove the current
        // popup.
        if (popUpManager != null && popUpManager.canRemoveCurrentPopUp())
        {
            popUpManager.removeCurrentPopUp(true);
        }

        if (SCGameState.sharedGameState(true).getGameMode() != sc_kGameMode.sc_kGameModeVisitingNeighbor)
			SCControlLayer.sharedControlLayer(true).openStoragePanel(storageType_, false);
	}
}
