/*
 * Runs the storage popup that lists barn or silo contents in a scroller, three items per row, with
 * used versus total capacity and upgrade controls. getInstance loads the item list for the chosen
 * type and sets the labels, then updatePanel pulls capacity data from the storage controller into
 * an SCStoragePopUpInfo. The scroller calls back through the IEnhancedScrollerDelegate methods,
 * which split storageItems into rows and hand each row to an SCStorageCell. Toggling, selling and
 * closing all go back through these steps, with storageItems and storageType_ as the state they
 * share.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

public class SCStoragePopUp : SCBasePopUp, IEnhancedScrollerDelegate, SCItemSaleDelegate
{
	#region VARIABLES
    /// <summary>
    /// Items of the current storage type; null until initViewFor runs, and every count check treats
    /// null as zero items.
    /// </summary>
    ELArray storageItems = null;

	SCStoragePopUpInfo info;

	kGStorageType storageType_;

	/// <summary>
	/// Cell whose icon is enlarged; closing or ending a touch scales it back and clears it.
	/// </summary>
	SCStorageCell selectedCell;

    SCItemSaleLayer saleLayer = null;
    
    [SerializeField]
	Image timerBar;
    [SerializeField]
    Image statusBar;
    
    [SerializeField]
    Text titleLabel;
    [SerializeField]
    Text noItemLabel;
    [SerializeField]
    Text upgradeLabel;
    [SerializeField]
    Button upgradeButton;
    [SerializeField]
    Text noUpgradeLabel;
    [SerializeField]
    Image backgroundSprite_;
    [SerializeField]
    Image statusBarMid;

    [Header("Storage")]
    [SerializeField]
    Text storageLabel;
    [SerializeField]
    Text statusLabel;
    [SerializeField]
    Text statusLeftLabel;

    [Header("Storage Type Toggles")]
    public GameObject barnToggle;
    public GameObject siloToggle;

    public SCStorageCell cellViewPrefab;
    public EnhancedScroller scroller;

    /// <summary>
    /// Set by the first Awake; SCStorageCell.cellclicked passes it to the sale layer.
    /// </summary>
    public static SCStoragePopUp Instance;
    #endregion

	//-------------------------Load Popup--------------------------------
    #region INITIAL METHODS

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        // Registers this popup so the scroller asks it for the cell count, row size and cell
        // views.
        scroller.Delegate = this;
    }
    
	public  SCStoragePopUp getInstance(kGStorageType storageType, bool playeSound)
	{
		initViewFor(storageType);
		
		// initViewFor gets the type as an argument, but updatePanel reads storageType_ to find the
		// storage UI object, so the field must be set before that call.
		this.storageType_ = storageType;
		
		if(playeSound)
		{
			SoundManager.sharedSoundManager(true).playButtonTapMusic(); 
		}
		
		updatePanel();
		
		return this;
	}
	
	void initViewFor(kGStorageType storageType)
	{
		int itemCount = storageItems != null ? storageItems.count() : 0;
		
		//Empty the EL Array if there are some elements already in it
		if(itemCount > 0)
		{
			// The old list is emptied before the new list for the chosen type replaces it below.
			storageItems.emptyVector();
		}

        upgradeLabel.text = ELLocaleManager.EL_LOCAL_VALUE("UPGRADE_LABEL");
        storageLabel.text = ELLocaleManager.EL_LOCAL_VALUE("STORAGE_LABEL");
        noItemLabel.text = ELLocaleManager.EL_LOCAL_VALUE("NO_ITEM_AVAILABLE");
		noUpgradeLabel.text = ELLocaleManager.EL_LOCAL_VALUE("NO_MORE_UPGARDE_AVAILABLE");

        // Each view hides its own toggle and shows the other type's, so the visible toggle always
        // switches to the other storage.
        if (storageType == kGStorageType.kStorageBarn)
        {
            titleLabel.text = ELLocaleManager.EL_LOCAL_VALUE("BARN_UI_TITLE");
            storageItems = SCBarnManager.sharedBarnManager(true).getAllStorageItemsForStorageIdR("3");
            barnToggle.SetActive(false);
            siloToggle.SetActive(true);
        }
        else
        {
            titleLabel.text = ELLocaleManager.EL_LOCAL_VALUE("SILO_UI_TITLE");
            storageItems = SCStorageManager.sharedStorageManager(true).getAllStorageItemsForStorageIdR("2");
            siloToggle.SetActive(false);
            barnToggle.SetActive(true);
        }

        // Only sets the empty-list label; rows are built later, when the scroller loads its data.
        createTableView();
	}

    void createTableView()
    {
        int itemCount = storageItems != null ? storageItems.count() : 0;
        if (itemCount <= 0)
        {
            noItemLabel.enabled = true;
        }
        else
        {
            noItemLabel.enabled = false;
        }
    }
	
	void hideUpgradeButton()
	{
		upgradeButton.enabled = false;
        upgradeLabel.enabled = false;
	}
	
	void showNoUpgradeAvailable()
	{
        string messageString = ELLocaleManager.EL_LOCAL_VALUE(Constants.LOCALIZE_KEY_NO_MORE_UPGRADE_AVAILABLE);
        noUpgradeLabel.text  = messageString;
        noUpgradeLabel.enabled = true;
	}

	void updateProgressBar(int currentCapacity, int totalCapacity)
	{
		// Fill is the used share of capacity: 30 used of 50 gives 30 × 0.02 = 0.6. A used count
		// below 1 gives 0, and a count above the total matches no branch, so the bar keeps its
		// last fill.
		float percent = 1.0F/totalCapacity;
		if (currentCapacity < 1)
		{
			statusBarMid.fillAmount = 0.0F;
		}
		else if (currentCapacity > 0 && currentCapacity < totalCapacity)
		{
			statusBarMid.fillAmount = currentCapacity * percent ;
		}
		else if (currentCapacity == totalCapacity)
		{
			statusBarMid.fillAmount = currentCapacity * percent ;
		}

	}

	public void updateProgressBarText(int currentCapacity, int totalCapacity)
	{
		string mycurrentCapacity = currentCapacity.ToString();
		// Produces text such as "30 / 50".
		string myTotalCap = " / " + totalCapacity.ToString();
		statusLeftLabel.text = mycurrentCapacity + myTotalCap;
	}

	public void updatePanel()
	{
        SCStorageController controller = SCStorageController.sharedSCStorageController(true);
		SCUIObject obj = controller.getStorageUIObject(storageType_);
		
		//------------------------
		//Since all attribute popup are being populate by lazyly on demand,
		//therefore will wait for the relevant attribute popup to get opened.
		//------------------------
		if(obj == null)
		{
			// With no UI object for this type, the bar, text and upgrade controls keep their
			// previous state.
			return;
		}
		
		// The info object is created once and refilled on every later call.
		if(info == null)
		{
			info = new SCStoragePopUpInfo();
		}
		
		controller.populateStorageInfo(info, obj, false);
		
		int cap = info.getUsedCap();
		int totalCap = info.getStorageCap();

		bool nextExist = info.isNextLevelExist();
		
		updateProgressBar(cap, totalCap);
        updateProgressBarText(cap, totalCap);

			// The upgrade controls are hidden when there is no next level and shown again otherwise.
			if(!nextExist)
			{
				showNoUpgradeAvailable();
                hideUpgradeButton();
			}
			else
			{
				// Re-enabled explicitly because an earlier call for a type with no next level may
				// have disabled them.
				upgradeButton.enabled = true;
				upgradeLabel.enabled = true;
				noUpgradeLabel.enabled = false;
			}
	}

    public void closeButtonPressed()
    {
        // Unity's object test is false for both a null cell and a destroyed one.
        if (selectedCell)
        {
            selectedCell.cellIconScaleUp(false);
            selectedCell = null;
        }
        SCControlLayer.sharedControlLayer(true).hideInformationBox(false);
        SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
        SCMainController.sharedMainController(true).removeAttributeWindow(false);
        SCMainController.sharedMainController(true).selectedObject_ = null;
        SoundManager.sharedSoundManager(true).playCancelEffect();
    }

    public void leftToggle()
    {
        getInstance(kGStorageType.kStorageSilo, false);
        // ReloadData makes the scroller ask again for the cell count and views of the new list.
        scroller.ReloadData();
    }

    public void rightToggle()
    {
        getInstance(kGStorageType.kStorageBarn, false);
        scroller.ReloadData();
    }

    public void upgradeButtonPressed()
    {
        // The storage popup is removed with false here, unlike the true in closeButtonPressed,
        // before the upgrade popup for the same type opens.
        SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(false);
        SCControlLayer.sharedControlLayer(true).openUpgradeStoragePopup(storageType_);
    }

    void ccTouchEnded()
	{
		if(selectedCell != null)
		{
			selectedCell.cellIconScaleUp(false);
			selectedCell = null;
		}
		SCControlLayer.sharedControlLayer(true).hideInformationBox(false);
	}
    
    void ccTouchCancelled()
	{
		if(selectedCell != null)
		{
			selectedCell.cellIconScaleUp(false);
			selectedCell = null;
		}
		SCControlLayer.sharedControlLayer(true).hideInformationBox(false);
	}

	public void onHideAlert()
	{
        if (saleLayer)
        {
            saleLayer = null;
        }
	}
    public void onSellButtonPressed()
    {
        // After a sale the capacity is refreshed first, then the item list for the same type is
        // fetched again.
        updatePanel();
        initViewFor(storageType_);
        onHideAlert();
    }
    #endregion

    #region Enhanced Scroller Handlers

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        int itemCount = storageItems != null ? storageItems.count() : 0;
        // Rows needed at three items each: 7 items give ceil(7 / 3) = 3 rows, and no items give 0.
        return (int)Mathf.Ceil((float)itemCount / 3);
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Every row has the same fixed height.
        return 100f;
    }

    // This is the heart of displaying the cells of data. All we do here is ask
    // what cell we are going to display (passed in via the dataIndex), create it, then give
    // it something to display (in this case updateCell).
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        // The cell index serves as the row number, so row r shows items 3r, 3r+1 and 3r+2.
        int dataItemIndex = cellIndex;

        // The scroller hands out a cell of the prefab's type that may be a reused one, which is
        // why updateCell resets every slot.
        SCStorageCell cell = scroller.GetCellView(cellViewPrefab) as SCStorageCell;
        cell.name = "Cell " + dataIndex.ToString();

        //Finding Items to show in a cell
        int sItemCount = storageItems.count();
        int rowCount = Mathf.CeilToInt((float)sItemCount / 3);
        // With 7 items, rowCount is 3, lastItems 1 and blankSpaces 2, so row 2 gets item 6 and two
        // nulls; with 8 items blankSpaces is 1 and row 2 gets items 6 and 7.
        int lastItems = sItemCount % 3;
        int blankSpaces = 0;

        if (lastItems != 0)
        {
            blankSpaces = 3 - lastItems;
        }

        SCStorageItemModel storItm1, storItm2, storItm3;
        
        storItm1 = ((SCStorageItemModel)storageItems.getValueAtIndex(dataItemIndex * 3));

        // Padding applies only to the last row; every earlier row reads all three indexes.
        if (blankSpaces == 1 && dataItemIndex == rowCount - 1)
        {
            storItm2 = ((SCStorageItemModel)storageItems.getValueAtIndex(dataItemIndex * 3 + 1));
            storItm3 = null;
        }
        else if (blankSpaces == 2 && dataItemIndex == rowCount - 1)
        {
            storItm2 = null;
            storItm3 = null;
        }
        else
        {
            storItm2 = ((SCStorageItemModel)storageItems.getValueAtIndex(dataItemIndex * 3 + 1));
            storItm3 = ((SCStorageItemModel)storageItems.getValueAtIndex(dataItemIndex * 3 + 2));
        }
        
        cell.updateCell(storItm1, storItm2, storItm3);

        return cell;

    }

    #endregion
}
