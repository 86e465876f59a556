/*
 * Shows what upgrading a barn or silo, or removing a land expansion, costs, and lets the player
 * buy missing items with gems before confirming. A caller first calls getInstance, which turns all
 * three item bars back on, and then updateUiForStorageType, which stores the UI object and
 * required-items map and draws the capacity bar. updateItems then walks the map's keys and fills
 * up to three item rows, hiding a row's bar and showing a tick once that item is in stock. The
 * three increasePriceButton handlers buy the missing amount of one row and redraw.
 * confirmButtonPressed performs the upgrade or the removal and closes the popup.
 */
using System;
using UnityEngine;

using UnityEngine.EventSystems;
using UnityEngine.UI;


public class SCStorageUpgradePopUp : SCBasePopUp
{	
	[SerializeField]
	Text titleLabel_;
	
	[Header("Storage Bar")]
	[SerializeField]
	Image statusBar;
	[SerializeField]
	Image statusBarMid;
	[SerializeField]
	Text statusLabel;
	/// <summary>
	/// Holds the label's color from the prefab, so updateProgressBarText can restore it after
	/// showing the low-space color.
	/// </summary>
	Color statusLabelColor;
	
	[Header("Upgrade Storage")]
	[SerializeField]
	Text upgradeVal;

	[Header("Ticks")]
	[SerializeField]
	Image ticke1_;
	[SerializeField]
	Image ticke2_;
	[SerializeField]
	Image ticke3_;

	[Header("Bar")]
	[SerializeField]
	Image item1Bar;
	[SerializeField]
	Image item2Bar;
	[SerializeField]
	Image item3Bar;
	[SerializeField]
	Button confirmButton;

	[Header("Price")]
	[SerializeField]
	Text pricelbl1_;
	[SerializeField]
	Text pricelbl2_;
	[SerializeField]
	Text pricelbl3_;

	[Header("Required Items")]
	[SerializeField]
	Image requiredItemImage1_;
	[SerializeField]
	Image requiredItemImage2_;
	[SerializeField]
	Image requiredItemImage3_;

	[Header("Required Count")]
	[SerializeField]
	Text requiredItemsCountLabel1_;
	[SerializeField]
	Text requiredItemsCountLabel2_;
	[SerializeField]
	Text requiredItemsCountLabel3_;

	/// <summary>
	/// Key of the required-item image that is currently enlarged; the touch-end handlers use it to
	/// find which image to shrink back.
	/// </summary>
	string selectImgKey;
	/// <summary>
	/// Map from item key to the count the upgrade needs. Its key order decides which of the three
	/// rows each item lands in.
	/// </summary>
	ELMap itemsInfo_;
	SCUIObject uiObj_;
	
	/// <summary>
	/// Holds the first popup to wake; getInstance returns it even when called on a different copy.
	/// </summary>
	public static SCStorageUpgradePopUp instance;

	void Awake()
	{
		// The color must be read before any update changes it, so it is taken in Awake.
		statusLabelColor = statusLabel.color;

		if( instance == null)
			instance = this;
	}

	public SCStorageUpgradePopUp getInstance()
	{
		// Each bar is turned back on because updateItemsForIndex hides the bar of every item
		// already in stock, and that would otherwise carry over from the last time the popup was
		// shown.
		item1Bar.gameObject.SetActive(true);
		item2Bar.gameObject.SetActive(true);
		item3Bar.gameObject.SetActive(true);
		return instance;
	}

	#region UIMethod
	/// <summary>
	/// Does nothing when uiObj is null. The title comes from the object type: barn, silo, or
	/// anything else, which is treated as an expansion.
	/// </summary>
	public void updateUiForStorageType(SCUIObject uiObj, ELMap itemsInfo)
	{
		if(uiObj == null)
		{
			return ;
		}
		uiObj_ = uiObj;

		if(uiObj_.getObjectType() == sc_kObjectType.sc_kObjectTypeDecorationBarn)
		{
			titleLabel_.text = ELLocaleManager.EL_LOCAL_VALUE ("BARN_UPGRADE_UI_TITLE");
		}
		else if(uiObj_.getObjectType() == sc_kObjectType.sc_kObjectTypeDecorationStorage)
		{
			titleLabel_.text = ELLocaleManager.EL_LOCAL_VALUE ("SILO_UPGRADE_UI_TITLE");
		}
		else
		{
			titleLabel_.text = ELLocaleManager.EL_LOCAL_VALUE ("EXPAND_LAND_TITLE");
		}

		#region setStorageInf()
		sc_kObjectType type = uiObj_.getObjectType();
		
		// Expansions have no capacity, so the bar and the upgrade value are hidden for them.
		// They are shown again on a later storage use.
		if(uiObj_.getObjectType() != sc_kObjectType.sc_kObjectTypeExpansion)
		{
			upgradeVal.enabled = true;
			statusBar.gameObject.SetActive(true);
			SCStorageController storageController = SCStorageController.sharedSCStorageController(true);
			SCStoragePopUpInfo storageInfo = new SCStoragePopUpInfo();
			// The flag passed as true here is passed as false when SCStorageFullPopUpLayer reads
			// the same info.
			storageController.populateStorageInfo(storageInfo, uiObj_, true);
			
			int usedCap = storageInfo.getUsedCap();
			int maxCap 	= storageInfo.getStorageCap();
			int upgCap 	= storageInfo.getUpgradedCap();
			
			//Update Progress Bar
			updateProgressBar(usedCap, maxCap);
			updateProgressBarText(usedCap, maxCap);
			
			//Update Upgrade Label
			upgradeVal.text = "Increase Storage to: "+upgCap.ToString();
		}
		else
		{
			upgradeVal.enabled = false;
			statusBar.gameObject.SetActive(false);
		}
		#endregion
		
		// A null map keeps the previous itemsInfo_, so the rows are redrawn from the earlier
		// requirements.
		if(itemsInfo != null)
		{
			itemsInfo_ = itemsInfo;
		}
		
		SoundManager.sharedSoundManager(true).playButtonTapMusic();
		
		// Also run after each gem purchase, so the rows and the confirm button always follow the
		// current stock.
		updateItems();
	}
	
	/// <summary>
	/// For each key it compares the required count with what central storage holds and fills the
	/// row at the key's position. A row's index is the key's index, so skipped keys leave their row
	/// as it was, and keys past index 2 have no row.
	/// </summary>
	private void updateItems()
	{
		if(itemsInfo_ == null)
		{
			return ;
		}

		SCCentralStorageWrapper storageWrapper = SCCentralStorageWrapper.sharedStorageWrapper(true);
		ELArray keys = itemsInfo_.getAllKeysN();
		
		if(keys == null)
		{
			return ;
		}

		// Stays true only if no row is short. If every key is skipped, it stays true and the
		// confirm button is enabled.
		bool completed = true;
		
		for(int index= 0;index<keys.count();index++)
		{
			string key = keys.getStringValueAtIndex(index, string.Empty);
			
			// Empty keys and the expansion marker are not items, so they get no row.
			if((key == string.Empty ) || (key.Equals("expansion_key")))
			{
				continue;
			}

			int count = itemsInfo_.getIntValueForKey(key, 0);
			
			if(count <= 0)
			{
				continue;
			}
			
			int availableItemCount = storageWrapper.getCountForKey(key);
			// A positive value is the number still needed. For example, with 10 required and 4 in
			// stock, 6 are missing; with 12 in stock the result is negative and the row shows a
			// tick.
			int missItemCount = count-availableItemCount;
			
			if(missItemCount > 0 && completed)
			{
				completed = false;
			}
			
			SCVGObstacleProduct pro = (SCVGObstacleProduct) VGObject.getObjectForKey(key);
			
			string imgPath = SCUtil.getThumnailImagePath(key);
			
			kGPremiumItemType currencyType = SCUtil.getBuyCurrencyType(pro);
		
			// The price covers only the missing part. For example, 6 missing at a buy value of 3
			// in the item's currency gives 18.
			int price = missItemCount * pro.getBuyBucketForCurrency((int)currencyType).getValue();
			
			updateItemsForIndex(index,missItemCount,price,count,availableItemCount,imgPath);
		}
		
		if(completed)
			confirmButton.interactable = true;
		else
			confirmButton. interactable = false;
	}
	
	/// <summary>
	/// Draws one of three fixed rows. When items are missing, the price is shown, the tick is
	/// hidden and the count uses the low color. Otherwise the bar is hidden and the tick is shown.
	/// Any index above 2 changes nothing.
	/// </summary>
	private void updateItemsForIndex(int index,int missItmCount,int itmCost,int reqItmCount,int availableItmCount,string imgPath)
	{
		switch(index)
		{
		case 0:
			if(missItmCount > 0)
			{
				pricelbl1_.enabled = true;
				ticke1_.enabled = false;
				
				pricelbl1_.text = itmCost.ToString();
				
				requiredItemsCountLabel1_.color = SCMainController.sharedMainController(true).itemCountLowTextColor;
			}
			else
			{
				item1Bar.gameObject.SetActive(false);
				ticke1_.enabled = true;
				
				requiredItemsCountLabel1_.color = SCMainController.sharedMainController(true).itemNormalTextColor;
			}
			requiredItemImage1_.sprite =  SCUtil.LoadSprite(imgPath);
			
			// The row reads as "in stock / required", for example "4 / 10".
			requiredItemsCountLabel1_.text = availableItmCount.ToString() +" / "+ reqItmCount; 
			break;
		case 1:
			if(missItmCount > 0)
			{
				pricelbl2_.enabled = true;
				ticke2_.enabled = false;
				
				pricelbl2_.text = itmCost.ToString();
				
				requiredItemsCountLabel2_.color = SCMainController.sharedMainController(true).itemCountLowTextColor;
			}
			else
			{
				item2Bar.gameObject.SetActive(false);
				ticke2_.enabled = true;
				
				requiredItemsCountLabel2_.color = SCMainController.sharedMainController(true).itemNormalTextColor;
			}
			
			requiredItemImage2_.sprite = SCUtil.LoadSprite(imgPath);
			requiredItemsCountLabel2_.text = availableItmCount.ToString() +" / "+ reqItmCount; 
			break;
		case 2:
			if(missItmCount > 0)
			{
				pricelbl3_.enabled = true;
				ticke3_.enabled = false;
				
				pricelbl3_.text = itmCost.ToString();
				requiredItemsCountLabel3_.color = SCMainController.sharedMainController(true).itemCountLowTextColor;
			}
			else
			{
				item3Bar.gameObject.SetActive(false);
				ticke3_.enabled = true;
				
				requiredItemsCountLabel3_.color = SCMainController.sharedMainController(true).itemNormalTextColor;
			}
			requiredItemImage3_.sprite =  SCUtil.LoadSprite(imgPath);
			requiredItemsCountLabel3_.text = availableItmCount.ToString() +" / "+ reqItmCount.ToString(); 
			break;
		}
	}
	
	public void closeButtonPressed()
	{
		SoundManager.sharedSoundManager(true).playCancelEffect();
		SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
	}
	
	/// <summary>
	/// Upgrades the barn or silo, or removes the expansion, and then closes this popup. For a
	/// storage it also opens that storage's panel when the popup manager can add another popup.
	/// </summary>
	public void confirmButtonPressed()
	{
		bool status= false;
		
		if(uiObj_.getObjectType() != sc_kObjectType.sc_kObjectTypeExpansion)
		{
			// Any object type other than the silo type is treated as the barn.
			kGStorageType storageType = (uiObj_.getObjectType() == sc_kObjectType.sc_kObjectTypeDecorationStorage) ? kGStorageType.kStorageSilo : kGStorageType.kStorageBarn;
			
			// The returned status only decides whether the tap sound plays at the end.
			status = SCMainController.sharedMainController(true).upgradeStorage(uiObj_);
			SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
			
			SCUpgradeStorageConfirm confirmPopUp = SCUpgradeStorageConfirm.Instance.getInstance(storageType);
			
			if(SCGameState.sharedGameState(true).getPopUpManager().canAdd())
			{
				SCControlLayer.sharedControlLayer(true).openStoragePanel(storageType, true);
			}
		}
		else
		{
			((SCUIExpansion) uiObj_).removeExpansion();

			// In this expansion branch status stays false, so the tap sound also plays after the
			// removal.
			SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
		}
		
		if(!status)
		{
			SoundManager.sharedSoundManager(true).playButtonTapMusic();
		}
	}
	
	/// <summary>
	/// Buys the missing amount of the first required item. It returns early on a null map, null
	/// keys, an empty key or a required count of zero or less. If nothing is missing, it only hides
	/// row one's bar.
	/// </summary>
	public void increasePriceButton1pressed()
	{
		if(itemsInfo_ == null)
		{
			return ;
		}
		
		ELArray keys = itemsInfo_.getAllKeysN();
		
		if(keys == null)
		{
			return ;
		}
		
		string key = keys.getStringValueAtIndex(0,string.Empty);
		
		if(key == string.Empty)
		{
			return ;
		}
		
		int reqItemCount = itemsInfo_.getIntValueForKey(key, 0);

		if(reqItemCount <= 0)
		{
			return;
		}
		
		SCCentralStorageWrapper storageWrapper = SCCentralStorageWrapper.sharedStorageWrapper(true);
		int availableItemCount = storageWrapper.getCountForKey(key);
		
		// Same missing count and price as updateItems, so the charge matches the price shown in
		// the row.
		int missItemCount = reqItemCount - availableItemCount;
		
		if(missItemCount > 0)
		{
			SCVGObstacleProduct pro = (SCVGObstacleProduct)VGObject.getObjectForKey(key);
			
			kGPremiumItemType cType = SCUtil.getBuyCurrencyType(pro);
			
			int price = missItemCount * pro.getBuyBucketForCurrency((int)cType).getValue();
			
			SCResourceChecker checker = new SCResourceChecker(null);
			// The price is checked and charged in gems, whatever currency type was used to compute
			// it.
			bool canPurchase = checker.canPurchaseItemWithPrice(price,kGPremiumItemType.kItemGem,true, false);
			
			if(canPurchase)
			{
				// The missing items are added to central storage first and the gems charged after,
				// both while posting is stopped. Posting resumes after the charge.
				SCGameState.sharedGameState(true).stopPosting();
				
				SCCentralStorageWrapper.sharedStorageWrapper(true).addItem(key,missItemCount);
				
				string key2 = "STORAGEUPGRADE-"+key+"-BUY";
				// For a key k, the purchase is tagged "STORAGEUPGRADE-k-BUY".
				checker.performPurchaseActionWithPrice(price, kGPremiumItemType.kItemGem, key2,false);
				
				SCGameState.sharedGameState(true).resumePosting();
				
				// Redrawing turns the bought row into a tick and can enable the confirm button.
				updateItems();
			}
			else
			{
				// Without enough gems, this popup is closed and the gem purchase popup opens in
				// its place.
				SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
				
				SCControlLayer.sharedControlLayer(true).openGemInAppPopup();
			}
			
			SoundManager.sharedSoundManager(true).playSpeedUpEffect();
		}
		else
		{
			item1Bar.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Same flow as increasePriceButton1pressed, but for the item at key index 1.
	/// </summary>
	public void increasePriceButton2pressed()
	{
		if(itemsInfo_ == null)
		{
			return ;
		}

		ELArray keys = itemsInfo_.getAllKeysN();
		
		if(keys == null)
		{
			return ;
		}
		
		// Returns early when the map has fewer than two keys, since row two then has no item.
		if(keys.count() < 2)
		{
			return ;
		}
		
		string key = keys.getStringValueAtIndex(1, string.Empty);
		
		if(key == string.Empty)
		{
			return ;
		}
		
		int reqItemCount = itemsInfo_.getIntValueForKey(key, 0);

		if(reqItemCount <= 0)
		{
			return;
		}
		
		SCCentralStorageWrapper storageWrapper = SCCentralStorageWrapper.sharedStorageWrapper(true);
		int availableItemCount = storageWrapper.getCountForKey(key);
		
		int missItemCount = reqItemCount-availableItemCount;
		
		if(missItemCount > 0)
		{
			SCVGObstacleProduct pro = (SCVGObstacleProduct) VGObject.getObjectForKey(key);
			
			kGPremiumItemType cType = SCUtil.getBuyCurrencyType(pro);
			
			int price = missItemCount*pro.getBuyBucketForCurrency((int)cType).getValue();
			
			SCResourceChecker checker = new SCResourceChecker(null);
			bool canPurchase = checker.canPurchaseItemWithPrice(price,kGPremiumItemType.kItemGem,true, false);
			
			if(canPurchase)
			{
				SCGameState.sharedGameState(true).stopPosting();
				
				SCCentralStorageWrapper.sharedStorageWrapper(true).addItem(key,missItemCount);
				
				string key2 = "STORAGEUPGRADE-"+ key+"-BUY";
				checker.performPurchaseActionWithPrice(price, kGPremiumItemType.kItemGem, key2,false);
				
				SCGameState.sharedGameState(true).resumePosting();
				
				updateItems();
			}
			else
			{
				SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
				
				SCControlLayer.sharedControlLayer(true).openGemInAppPopup();
			}
			
			SoundManager.sharedSoundManager(true).playSpeedUpEffect();
		}
		else
		{
			item2Bar.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Same flow as increasePriceButton1pressed, but for the item at key index 2, and only when
	/// there are at least three keys.
	/// </summary>
	public void increasePriceButton3pressed()
	{
		if(itemsInfo_ == null)
		{
			return ;
		}
		
		ELArray keys = itemsInfo_.getAllKeysN();
		
		if(keys == null)
		{
			return ;
		}
		
		if(keys.count() < 3)
		{
			return ;
		}
		
		string key = keys.getStringValueAtIndex(2, string.Empty);
		
		if(key == string.Empty)
		{
			return ;
		}
		
		int reqItemCount = itemsInfo_.getIntValueForKey(key, 0);
		
		if(reqItemCount <= 0)
		{
			return ;
		}
		
		SCCentralStorageWrapper storageWrapper = SCCentralStorageWrapper.sharedStorageWrapper(true);
		int availableItemCount = storageWrapper.getCountForKey(key);
		
		int missItemCount = reqItemCount-availableItemCount;
		
		if(missItemCount > 0)
		{
			SCVGObstacleProduct pro = (SCVGObstacleProduct) VGObject.getObjectForKey(key);
			
			kGPremiumItemType cType = SCUtil.getBuyCurrencyType(pro);
			
			int price = missItemCount * pro.getBuyBucketForCurrency((int)cType).getValue();
			
			SCResourceChecker checker = new SCResourceChecker(null);
			bool canPurchase = checker.canPurchaseItemWithPrice(price,kGPremiumItemType.kItemGem,true, false);
			
			if(canPurchase)
			{
				SCGameState.sharedGameState(true).stopPosting();
				
				SCCentralStorageWrapper.sharedStorageWrapper(true).addItem(key,missItemCount);
				
				string key2 = "STORAGEUPGRADE-"+ key+"-BUY";
				
				checker.performPurchaseActionWithPrice(price, kGPremiumItemType.kItemGem, key2,false);
				
				SCGameState.sharedGameState(true).resumePosting();
				
				updateItems();
			}
			else
			{
				SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
				
				SCControlLayer.sharedControlLayer(true).openGemInAppPopup();
			}
			
			SoundManager.sharedSoundManager(true).playSpeedUpEffect();
		}
		else
		{
			item3Bar.gameObject.SetActive(false);
		}
	}
	#endregion
	
	#region Private Method
	/// <summary>
	/// Sets the middle bar's fill to the used share of capacity. For example, 30 used of 50 gives
	/// 1/50 = 0.02 per unit, so the fill is 0.6. Zero or negative usage gives an empty bar. Usage
	/// above the total matches no branch, so the fill keeps its previous value.
	/// </summary>
	private void updateProgressBar(int currentCapacity,int totalCapacity)
	{
		float percent = 1.0f/totalCapacity;
		
		if(currentCapacity < 1)
		{
			statusBarMid.fillAmount =0.0f;
			
		}
		else if(currentCapacity > 0 && currentCapacity < totalCapacity)
		{
			statusBarMid.fillAmount =  currentCapacity * percent;
		}
		else if(currentCapacity == totalCapacity)
		{
			statusBarMid.fillAmount =  currentCapacity * percent;
		}
	}
	
	/// <summary>
	/// Writes "used/total", for example "48/50". The low color is used when two more items would
	/// reach the total: 48 + 2 ≥ 50 turns it low, while 47 + 2 = 49 keeps the prefab color.
	/// </summary>
	private void updateProgressBarText(int currentCapacity,int totalCapacity)
	{
		string c = currentCapacity.ToString();
		string t = "/"+totalCapacity.ToString();
		
		statusLabel.text = c + t;
		
		if((currentCapacity+2) >= totalCapacity)
		{
			statusLabel.color = SCMainController.sharedMainController(true).itemCountLowTextColor;
		}
		else
		{
			statusLabel.color = statusLabelColor;
		}
	}
	#endregion
	
	#region TouchEvent
	private bool ccTouchBegan()
	{
		bool canTouch = false;
		
		if(canTouch)
		{
			int index = 1; //selected image index
			
			ELArray keys = itemsInfo_.getAllKeysN();
			
			if(keys == null)
			{
				return true;
			}
			
			if(keys.count() < index+1)
			{
				return true;
			}
			
			string key = keys.getStringValueAtIndex(index, string.Empty);
			
			if(key == string.Empty)
			{
				return true;
			}
			
			switch(index)
			{
			case 0:
				selectImgKey = key;
				requiredItemImage1_.transform.localScale = new Vector3(1.3f,1.3f,1.3f);
				SCControlLayer.sharedControlLayer(true).showInformationBox(key,transform.position, kInformationView.kDescriptiveView,1);
				break;
			case 1:
				selectImgKey = key;
				requiredItemImage2_.transform.localScale = new Vector3(1.3f,1.3f,1.3f);
				SCControlLayer.sharedControlLayer(true).showInformationBox(key,transform.position, kInformationView.kDescriptiveView,1);
				break;
			case 2:
				selectImgKey =key;
				requiredItemImage3_.transform.localScale = new Vector3(1.3f,1.3f,1.3f);
				SCControlLayer.sharedControlLayer(true).showInformationBox(key,transform.position, kInformationView.kDescriptiveView,1);
				
				break;
			}
		}

		return true;
	}

	/// <summary>
	/// Shrinks the image whose key matches selectImgKey back to normal scale, clears the selection
	/// and hides the information box. The loop stops at the first empty key.
	/// </summary>
	private void ccTouchEnded()
	{
		if(itemsInfo_ == null)
		{
			return ;
		}
		
		ELArray keys = itemsInfo_.getAllKeysN();
		
		if(keys == null)
		{
			return ;
		}
		
		for(int index = 0;index<keys.count();index++)
		{
			string key = keys.getStringValueAtIndex(index, string.Empty) ;
			
			if(key == string.Empty)
			{
				break;
			}

			if(selectImgKey == key)
			{
				switch(index)
				{
				case 0:
					requiredItemImage1_.transform.localScale = Vector3.one;
					
					break;
				case 1:
					requiredItemImage2_.transform.localScale = Vector3.one;
					
					break;
				case 2:
					requiredItemImage3_.transform.localScale = Vector3.one;
					
					break;
				}
				
				// Clearing the key means a later touch end does not rescale any image until a new
				// selection is made.
				selectImgKey = string.Empty;
				break;
			}
		}
		
		SCControlLayer.sharedControlLayer(true).hideInformationBox(false);
	}
	
	/// <summary>
	/// Same reset as ccTouchEnded, for a touch the system cancels.
	/// </summary>
	private void ccTouchCancelled()
	{
		if(itemsInfo_ == null)
		{
			return ;
		}
		
		ELArray keys = itemsInfo_.getAllKeysN();
		
		if(keys == null)
		{
			return ;
		}
		
		for(int index = 0;index<keys.count();index++)
		{
			string key = keys.getStringValueAtIndex(index,string.Empty);
			
			if(key == string.Empty)
			{
				break;
			}
			
			if(selectImgKey == key)
			{
				switch(index)
				{
				case 0:
					requiredItemImage1_.transform.localScale = Vector3.one;
					break;
				case 1:
					requiredItemImage2_.transform.localScale = Vector3.one;
					break;
				case 2:
					requiredItemImage3_.transform.localScale = Vector3.one;
					break;
				}
				
				selectImgKey = string.Empty;
				break;
			}
		}
		
		SCControlLayer.sharedControlLayer(true).hideInformationBox(false);
	}
	#endregion
}
