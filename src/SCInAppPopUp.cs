/*
 * Shows the premium currency store as a scrolling grid of coin or gem packs and handles purchase
 * taps. getInstance, which the two tab handlers also call, rebuilds inAppItems from the store
 * categories, keeps only displayable items that fit the app version, sorts them by display order,
 * then sets the tab art and the balance header. EnhancedScroller pulls rows through
 * GetNumberOfCells and GetCellView, with three items per row. A completed tap sends a bundle
 * identifier to SCInAppOverlay with this popup as its delegate, and the overlay's success callback
 * awards points according to the item's premium type.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;
public class SCInAppPopUp : SCBasePopUp,IEnhancedScrollerDelegate, SCInAppOverlayDelegate 
{
	public SCInAppCell cellViewPrefab;
	public EnhancedScroller scroller;
	/// <summary>
	/// Holds the filtered, sorted items for the current tab. initViewFor rebuilds it, and the
	/// scroller callbacks read it in groups of three.
	/// </summary>
	private ELArray inAppItems = new ELArray();
	private string bundleIdentifier;
	/// <summary>
	/// The cell under the current press. It is set outside this class and cleared on pointer up and
	/// on close.
	/// </summary>
	public SCInAppCell selectedCell;
	/// <summary>
	/// The item being bought. The success callback reads its points and premium type.
	/// </summary>
	private SCVGInAppItem currentSelectedInAppItem;
	private kGPremiumItemType itemType_;
	
	[SerializeField]
	private Text titleLabel;
	[SerializeField]
	private Image currencyImageIcon_;
	[SerializeField]
	private Text currencyStatLabel_;
	[SerializeField]
	private Button offerWallBtn_;
	[SerializeField]
	private Text earnCurrencyLabel_;
	[Header("Tabs")]
	public Image gemPress;
	public Image gemUnpress;
	public Image coinPress;
	public Image coinUnpress;



	/// <summary>
	/// Shared instance. Awake keeps the first one created, and getInstance works through it.
	/// </summary>
	public static SCInAppPopUp instance_;

	void Awake()
	{
		if(instance_ == null)
			instance_ = this;
		
		// As delegate, this popup supplies the scroller's row count, row height and row views.
		scroller.Delegate = this;

	}

	private bool init() {
		return true;
	}

	/// <summary>
	/// Rebuilds the list for the chosen type and switches the tab art. For gems, the gem tab shows
	/// pressed and the coin tab unpressed, and the coin type does the reverse. The pressed tab's
	/// parent moves to last sibling so it draws above the other tab. Any other type leaves the tab
	/// images and the earn-currency label text as they were.
	/// </summary>
	public SCInAppPopUp getInstance(kGPremiumItemType premiumItemType)
	{

		UnityEngine.Debug.Log("sc in app popup");
		instance_.initViewFor(premiumItemType);

		instance_.earnCurrencyLabel_.enabled = true;
		if (premiumItemType == kGPremiumItemType.kItemGem)
		{	
			instance_.earnCurrencyLabel_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_FREE_GEMS);
			coinUnpress.enabled= true;
			coinPress.enabled = false;
            gemPress.enabled = true;
            gemUnpress.enabled = false;
            gemPress.transform.parent.SetAsLastSibling();
		}
		else if(premiumItemType ==  kGPremiumItemType.kItemCoin)
		{
			instance_.earnCurrencyLabel_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_FREE_COINS);
            coinPress.enabled = true;
            coinUnpress.enabled = false;
            gemPress.enabled = false;
            gemUnpress.enabled = true;
            coinPress.transform.parent.SetAsLastSibling();
		}
		// itemType_ must be set before refreshCurrencyTab, which picks the icon and balance from
		// it.
		instance_.itemType_ = premiumItemType;
		instance_.refreshCurrencyTab();

		return instance_;
	}

	void createTableView()
	{

		int count = (this.inAppItems != null) ? this.inAppItems.count() : 0;
	}

	void initViewFor(kGPremiumItemType premiumItemType)
	{

		ELArray categoryMapToDisplay;
		// Clears the previous tab's items so switching tabs does not append to the old list.
		if (inAppItems.count() > 0)
		{
			inAppItems.emptyVector();
		}
		VGStore storeObj = (VGStore) VGObject.getObjectForKey(2.ToString());
		if (storeObj != null)
		{
			ELMapI catLists = storeObj.getCategories();
			if (catLists.count() > 0)
			{
				categoryMapToDisplay = catLists.getAllValuesN();
				int totalCategoryCount = categoryMapToDisplay.count();
				// The category is picked by position, at the type's numeric value minus one, so
				// that value must map to an existing index. Nothing loads unless there are at
				// least two categories.
				if (totalCategoryCount > 1)
				{
					VGCategory categoryToDisplay = (VGCategory)categoryMapToDisplay.getValueAtIndex((int)premiumItemType - 1);
					ELArray itemsToShow = categoryToDisplay.getItems().getAllValuesN();
					int itemCount = itemsToShow.count();
					for(int itemIndex = 0; itemIndex < itemCount; itemIndex++)
					{
						SCVGInAppItem item = (SCVGInAppItem) itemsToShow.getValueAtIndex(itemIndex);
						float currentVersion = ELUtil.getBundledVersion();
						// Skips items flagged as hidden and items whose min/max version range
						// excludes the bundled app version.
						if (!item.getShouldDisplay() || !SCUtil.doVersionExistsBetween(currentVersion, item.getMinmumVersion(), item.getMaximumVersion()))
						{
							continue;
						}
						this.inAppItems.addValue(item);                    
					}
				}
			}
		}
		if(premiumItemType == kGPremiumItemType.kItemCoin)
		{
			titleLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_GET_COINS);
		}
		else
		{
			titleLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_GET_GEMS);
		}

	
		// Sorting runs after filtering. The tab handlers call ReloadData only after this whole
		// rebuild.
		sortInappItems();
		createTableView();
	}

	/// <summary>
	/// Bubble sort into ascending display order. Each pass moves the largest remaining order to the
	/// end, so the inner bound shrinks by one per pass, and the sort stops after a pass with no
	/// swap. A null entry compares as Constants.FLAG_COUNT_MIN_UNLOCKLEVEL, and equal orders are
	/// never swapped. Example: orders 3,1,2 become 1,3,2 and then 1,2,3 in the first pass, and the
	/// second pass swaps nothing and ends.
	/// </summary>
	void sortInappItems()
	{
		int iterationCount = 0;
		bool swapped = true;
		int totalItems = inAppItems.count();
		while (swapped)
		{
			iterationCount++;
			swapped = false;
			for (int itemIndex = 0; itemIndex < (totalItems - iterationCount); itemIndex++)
			{
				SCVGInAppItem currentItem = (SCVGInAppItem)inAppItems.getValueAtIndex(itemIndex);
				int currentOrder = Constants.FLAG_COUNT_MIN_UNLOCKLEVEL;
				if (currentItem != null)
				{
					currentOrder = currentItem.getDisplayOrder();
				}
				SCVGInAppItem itemToSwap = (SCVGInAppItem)inAppItems.getValueAtIndex(itemIndex + 1);
				int swappableOrder = Constants.FLAG_COUNT_MIN_UNLOCKLEVEL;
				if (itemToSwap != null)
				{
					swappableOrder = itemToSwap.getDisplayOrder();
				}
				if (currentOrder > swappableOrder)
				{
					inAppItems.replaceValueAtIndex(itemIndex, itemToSwap);
					inAppItems.replaceValueAtIndex(itemIndex + 1, currentItem);
					swapped = true;
				}
			}
		}
	}

	void reloadTableView(float dt)
	{
	}

	/// <summary>
	/// Shows the balance for itemType_, coins for the coin tab and bucks for the gem tab, each cast
	/// to int, next to the matching icon.
	/// </summary>
	void refreshCurrencyTab()
	{
		int count = 0;
		string imagePath = string.Empty;
		if(itemType_ == kGPremiumItemType.kItemCoin)
		{
			imagePath = "Common/coin_icon";
			count = (int)SCGameState.sharedGameState(true).getUser().getCoins();
		}
		else if(itemType_ == kGPremiumItemType.kItemGem)
		{
			imagePath = "Common/gem_icon";
			count = (int)SCGameState.sharedGameState(true).getUser().getBucks();
		}
		
		string balanceCount = count.ToString();

		currencyStatLabel_.text = balanceCount;
		currencyImageIcon_.sprite = SCUtil.LoadSprite(imagePath);
	}

	void restoreInAppPressed()
	{
	}

	/// <summary>
	/// Returns any pressed cell's icon to normal scale and clears the selection before removing the
	/// current popup.
	/// </summary>
	public void closeButtonPressed()
	{
		SoundManager.sharedSoundManager(true).playCancelEffect();
		if (selectedCell)
		{
			selectedCell.cellIconScaleDown(false);
			selectedCell = null;
		}
		SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
	}

	/// <summary>
	/// Replaces this popup with the earn-currency popup. If getInstance yields no popup, nothing
	/// changes.
	/// </summary>
	public void showOfferWallPressed()
	{
		SCEarnCurrencyPopUp earnScene = SCEarnCurrencyPopUp.getInstance();
		if (earnScene)
		{
			SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
			SCGameState.sharedGameState(true).getPopUpManager().addAndShowPopUp(earnScene);
		}
	}

	/// <summary>
	/// Requires selectedCell to be set before the press arrives.
	/// </summary>
	public void InAppCell_PointerDown()
	{
		selectedCell.cellIconScaleDown(true);
	}

	/// <summary>
	/// Completes a tap. It restores the icon scale and, when the icon is visible and the cell has
	/// an item, starts a purchase. The selection is cleared afterwards whether or not a purchase
	/// started.
	/// </summary>
	public void InAppCell_PointerUp()
	{
		if (selectedCell)
		{
			selectedCell.cellIconScaleDown(false);
			if (selectedCell.isCellIconVisible())
			{
				SCVGInAppItem inAppItem = selectedCell.getSelectedInAppItem();
				if (inAppItem != null)
				{
					currentSelectedInAppItem = inAppItem;
					// canRemove stays false while a purchase is in flight. Each overlay callback
					// below sets it back to true.
					canRemove = false;
					bundleIdentifier = inAppItem.getBundleIdentifier();
					SCInAppOfferModel offerToServe = SCInAppOffersManager.sharedInstance().getOfferDataForInAppItemR(inAppItem);
					// A sale offer buys a different product ID: the identifier gets "_sale_" plus
					// the offer rate, so with rate 50, "pack" becomes "pack_sale_50".
					if (offerToServe.getOfferType() == kInAppOfferType.kOfferTypeSale)
					{
						string modifier = "_sale_" + offerToServe.getOfferRate();
						bundleIdentifier = bundleIdentifier + modifier;
					}
					SCInAppOverlay.sharedInstance().buyItem(this.bundleIdentifier, this);
				}
			}
			currentSelectedInAppItem = null;
			selectedCell = null;
		}
	}

	void removePopUp()
	{
		SCInAppOverlay.sharedInstance().removeDelegate();
	}

	void onSponsorPayActivityResponse(kSCSponsorPayRequest activityName, int response)
	{
		SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
		SCGameState.sharedGameState(true).getSponsorPayManager().awardPendingGems();
	}

	//Inapp Interface
	public void inAppRestoreFailed()
	{
		canRemove = true;
		UnityEngine.Debug.Log("Native Dialog here! ----- CCMessageBox");
	}

	public void inAppRestoreSuccess()
	{
		canRemove = true;
		SCInAppOverlay.sharedInstance().setDelegateNil();
		UnityEngine.Debug.Log("Native Dialog here! ----- CCMessageBox");
	}

	void SCInAppOverlayDelegate.inAppFailedForIdentifier()
	{
		canRemove = true;
	}

	/// <summary>
	/// Awards the bought pack. Coins go through updateAndLogCurrency tagged INAPPCOINS and into the
	/// user's purchased-coins count, and gems go the same way tagged INAPPGEMS and into purchased
	/// bucks. The HUD and balance header then refresh, and the overlay delegate is cleared.
	/// </summary>
	public void inAppSuccessForIdentifier()
	{
		int points = currentSelectedInAppItem.getPoints();
		UnityEngine.Debug.Log("Awarding " + points);
		SCUser user = SCGameState.sharedGameState(true).getUser();
		SCUserState user_stat = SCGameState.sharedGameState(true).getUserStats();
		if (currentSelectedInAppItem.getPremiumItemType() == kGPremiumItemType.kItemCoin)
		{					
			SCMainController.sharedMainController(true).updateAndLogCurrency(points, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemCoin, "INAPPCOINS", System.String.Empty);
			user.updatePurchasedCoins(kGArithmaticOperationType.kGArithmaticAdd, points);
		}
		else if(currentSelectedInAppItem.getPremiumItemType() == kGPremiumItemType.kItemGem)
		{					
			SCMainController.sharedMainController(true).updateAndLogCurrency(points, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemGem, "INAPPGEMS", System.String.Empty);
			user.updatePurchasedBucks(kGArithmaticOperationType.kGArithmaticAdd, points);
		}
		SCControlLayer.sharedControlLayer(true).updatePlayerHud(0.0f);
		canRemove = true;
		refreshCurrencyTab();
		SCInAppOverlay.sharedInstance().setDelegateNil();
	}

	/// <summary>
	/// Uses the same award path as inAppSuccessForIdentifier.
	/// </summary>
	void SCInAppOverlayDelegate.inAppSuccessForIdentifierBeforeForcePost()
	{
		this.inAppSuccessForIdentifier();
	}

	void onMunerisProcessEnded()
	{
	}

	void munerisProcessStarted()
	{
	}

	void munerisProcessEnded()
	{
		this.onMunerisProcessEnded();
	}

	void onVideoAdResponse(int response)
	{
		UnityEngine.Debug.Log("Native Dialog here! ----- CCMessageBox");
	}

	void onOfferWallAdResponse(int credit, int type)
	{		
		UnityEngine.Debug.Log("Native Dialog here! ----- CCMessageBox");
	}

	/// <summary>
	/// Reads the stored offer wall gem count, or 0 if it was never set.
	/// </summary>
	int getOfferWallRewardedGemCount()
	{
		return ELUserDefaults.sharedInstance().getIntForKey(Constants.KEY_OFFER_WALL_GEM_COUNT, 0);
	}

	void updateOfferWallRewardedGemCount(int pCount)
	{
		ELUserDefaults.sharedInstance().setKeyValue(Constants.KEY_OFFER_WALL_GEM_COUNT, pCount);
	}

	public void inAppPurchaseSuccessForIdentifier()
	{
		canRemove = true;
		refreshCurrencyTab();
		SCInAppOverlay.sharedInstance().setDelegateNil();
	}

	/// <summary>
	/// Rebuilds the data through getInstance before ReloadData so the scroller reads the new list.
	/// </summary>
	public void gemTabPressed()
	{
		getInstance(kGPremiumItemType.kItemGem);
		scroller.ReloadData();
	}

	public void CoinTabPressed()
	{
		getInstance(kGPremiumItemType.kItemCoin);
		scroller.ReloadData();
	}

	/// <summary>
	/// Counts rows of three, rounded up: 7 items give 3 rows and 6 give 2.
	/// </summary>
	public int GetNumberOfCells(EnhancedScroller scroller)
	{
		int count = (this.inAppItems != null) ? this.inAppItems.count() : 0;
		return Mathf.CeilToInt(count/3f);
	}

	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
	{
		// Every row has the same fixed height, so dataIndex is ignored.
		return 230f;
	}

	/// <summary>
	/// Fills one row with the items at dataIndex*3, +1 and +2. In the last row, a remainder of 1
	/// leaves the center and right slots empty, and a remainder of 2 leaves the right slot empty.
	/// Example: 7 items give 3 rows and remainder 1, so loopIterations is 2 and row 2 shows only
	/// item 6.
	/// </summary>
	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		int index = (dataIndex);


		// Asks the scroller for a cell built from the prefab, which it may reuse from earlier
		// rows.
		SCInAppCell cellView = scroller.GetCellView(cellViewPrefab) as SCInAppCell;

		int totalCellItems = inAppItems.count();

		int quotientItems = Mathf.CeilToInt(totalCellItems/3f); // no of rows
		int remainderItems = totalCellItems % 3;
		int loopIterations = 0;
		if (remainderItems != 0)
		{
			loopIterations = 3 - (remainderItems);
		}

		SCVGInAppItem leftItem = (SCVGInAppItem) inAppItems.getValueAtIndex(index*3);
		SCVGInAppItem centerItem;
		SCVGInAppItem rightItem;
		if (loopIterations == 1 && index == quotientItems - 1)
		{
			centerItem = (SCVGInAppItem)inAppItems.getValueAtIndex((index*3) + 1);
			rightItem = null;
		}
		else if (loopIterations == 2 && index == quotientItems - 1)
		{
			centerItem = null;
			rightItem = null;
		}
		else
		{
			centerItem = (SCVGInAppItem) inAppItems.getValueAtIndex((index*3) + 1);
			rightItem = (SCVGInAppItem) inAppItems.getValueAtIndex((index*3) + 2);
		}
		cellView.updateCell(leftItem , centerItem, rightItem);        

		return cellView;
	}


}
