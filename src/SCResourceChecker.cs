/*
 * Checks whether the player can pay for something and then applies the payment, for three kinds of
 * cost: a price in one currency, a map of ticket meta ids to counts, and a map of stored item keys
 * to counts. The can/check methods compare against the user's balances or central storage and, on
 * a shortfall, build SCResourceNeededInfo entries and show a popup tied to refObj_. The
 * perform/deduct methods subtract through SCMainController.updateAndLogCurrency or the storage
 * wrapper, and the currency ones refresh the HUD. The perform methods do not recheck balances
 * themselves, except to size a gem shortcut.
 */
using System;

using UnityEngine.SceneManagement;

using UnityEngine;

public class SCResourceChecker:ELObject
{
	/// <summary>
	/// Layer passed as the popup owner and, when present, used for the screen position stored in
	/// shortage info.
	/// </summary>
	SCLayer refObj_;
	public SCResourceChecker(SCLayer obj)
	{
		refObj_ = obj;
	}
	
	
	/// <summary>
	/// Builds title, message and button text for a currency shortage; any type other than coin or
	/// voucher gets the gem wording.
	/// </summary>
	SCResourceNeededInfo getResourceNeededInfoR(kGPremiumItemType itemPriceType)
	{
		SCResourceNeededInfo costInfo = new SCResourceNeededInfo();
		string resourceWillBuyText;
		string itemText = string.Empty;
		if(itemPriceType == kGPremiumItemType.kItemCoin)
		{
			resourceWillBuyText = ELLocaleManager.EL_LOCAL_VALUE("NOT_ENOUGH_COINS");
			itemText = ELLocaleManager.EL_LOCAL_VALUE("COINS_TEXT");
		}
		else if(itemPriceType == kGPremiumItemType.kItemVoucher)
		{
			resourceWillBuyText = ELLocaleManager.EL_LOCAL_VALUE("NOT_ENOUGH_VOUCHERS");
			itemText = ELLocaleManager.EL_LOCAL_VALUE("VOUCHER_TEXT");
		}
		else
		{
			resourceWillBuyText = ELLocaleManager.EL_LOCAL_VALUE("NOT_ENOUGH_GEMS");
			itemText = ELLocaleManager.EL_LOCAL_VALUE("GEMS");
		}
		
		
		string messageToShow = ELLocaleManager.EL_LOCAL_VALUE("NOT_ENOUGH_CURRENCY")+" "+itemText;
		string buttonText = ELLocaleManager.EL_LOCAL_VALUE("BUY_MORE_CURRENCY");
		
		
		costInfo.setMessageText(messageToShow);
		costInfo.setTitleText(resourceWillBuyText);
		costInfo.setButtonText(buttonText);
		costInfo.setBuyType(itemPriceType);
		return costInfo;
	}
	/// <summary>
	/// Shortage entry for a stored item: count is the missing amount, and the currency figure is
	/// the product's buy bucket value for the currency that SCUtil picks for that product.
	/// </summary>
	SCResourceNeededInfo getResourceNeededInfoR(string key, int count)
	{
		SCResourceNeededInfo costInfo = new SCResourceNeededInfo();
		
		VGProduct product = (VGProduct)VGObject.getObjectForKey(key);
		
		kGPremiumItemType itemPriceType = SCUtil.getBuyCurrencyType(product);
		
	
		costInfo.setTitleText(product.getName());	
		costInfo.setRequireItemCount(count);
		costInfo.setCurrency(product.getBuyBucketForCurrency((int)itemPriceType).getValue());
		costInfo.setBuyType(itemPriceType);
		costInfo.setRequireItemKey(key);
		return costInfo;
	}
	
	/// <summary>
	/// Ticket shortage entry; the currency field holds the ticket's gem cost as read, not
	/// multiplied by count.
	/// </summary>
	SCResourceNeededInfo getResourceNeededInfoForTicketR(string ticketMetaId, int count)
	{
		SCVGTicketItem ticketVgItem = (SCVGTicketItem) VGObject.getObjectForKey(ticketMetaId);
		SCResourceNeededInfo costInfo = new SCResourceNeededInfo();
		costInfo.setTitleText(ticketVgItem.getName());
		costInfo.setRequireItemCount(count);
		costInfo.setCurrency(ticketVgItem.getGemsCost());
		costInfo.setRequireItemKey(ticketMetaId);
		costInfo.setBuyType(kGPremiumItemType.kItemTickets);
		return costInfo;
	}
	
	
	/// <summary>
	/// cost maps ticket meta ids to required counts. Each ticket type spends min(required, owned)
	/// tickets, and the missing part is priced in gems. Example: 5 required, 3 owned and a gem cost
	/// of 4 subtract 3 tickets and add 8 to gemsUsed.
	/// </summary>
	public void performPurchaseActionWithTicketCost(ELMap cost, string actionPerformed, bool isShorcutUsed)
	{
		if(cost == null)
		{
			return;
		}
		ELArray keys = cost.getAllKeysN();
		if(keys == null)
		{
			return;
		}
		int keyCount = keys.count();
		SCUser user = SCGameState.sharedGameState().getUser();
		SCMainController mcInstance = SCMainController.sharedMainController();
		int gemsUsed = 0;
		if(isShorcutUsed)
		{
			// The suffix is appended before the loop, so the ticket deductions are logged with it
			// too.
			actionPerformed += "SHORTCUT";
		}
		for(int i=0;i<keyCount;i++)
		{
			string ticketMetaId = keys.getStringValueAtIndex(i);
			if(ticketMetaId != string.Empty)
			{
				int ticketsCount = user.getTicketsCountForMetaId(ticketMetaId);
				int cmaskRequired = cost.getIntValueForKey(ticketMetaId, 0);
				SCVGTicketItem ticketItem = (SCVGTicketItem) VGObject.getObjectForKey(ticketMetaId);
				int gemCost = ticketItem.getGemsCost();
				int ticketUsingCount = cmaskRequired > ticketsCount ? ticketsCount : cmaskRequired;
				
				if(cmaskRequired > ticketsCount)
				{
					gemsUsed += gemCost * (cmaskRequired - ticketsCount);
				}
				if(ticketUsingCount > 0)
				{
					mcInstance.updateAndLogCurrency(ticketUsingCount,kGArithmaticOperationType.kGArithmaticSubtract,kGPremiumItemType.kItemTickets,actionPerformed,ticketMetaId);
				}
			}
		}
		// Gems for missing tickets are charged only on the shortcut path; otherwise only the owned
		// tickets are spent.
		if(isShorcutUsed && gemsUsed > 0)
		{
			mcInstance.updateAndLogCurrency(gemsUsed,kGArithmaticOperationType.kGArithmaticSubtract,kGPremiumItemType.kItemGem,actionPerformed,string.Empty);

		}
		SCControlLayer.sharedControlLayer().updatePlayerHud();
		
	}
	
	/// <summary>
	/// Returns false for a null cost, null keys, or any ticket type whose required count exceeds
	/// the owned count. The popup lists each shortfall and appears only when showErrorDialogue is
	/// set and the popup manager can take another.
	/// </summary>
	public bool canPurchaseItemWithTicketCost(ELMap cost, bool showErrorDialogue, bool showShortCut)
	{
		if(cost == null)
		{
			return false;
		}
		ELArray keys = cost.getAllKeysN();
		if(keys == null)
		{
			return false;
		}
		int keyCount = keys.count();
		SCUser user = SCGameState.sharedGameState().getUser();
		ELArray shortResources = new ELArray();
		bool hasEnoughResources = true;
		for(int i=0;i<keyCount;i++)
		{
			string ticketMetaId = keys.getStringValueAtIndex(i);
			if(ticketMetaId != string.Empty)
			{
				int ticketsCount = user.getTicketsCountForMetaId(ticketMetaId);
				int cmaskRequired = cost.getIntValueForKey(ticketMetaId, 0);
				if(cmaskRequired > ticketsCount)
				{
					SCResourceNeededInfo costInfo = getResourceNeededInfoForTicketR(ticketMetaId, cmaskRequired - ticketsCount);
					shortResources.addValue(costInfo);
					hasEnoughResources = false;
				}
			}
		}
		if(!hasEnoughResources && showErrorDialogue && shortResources.count() > 0)
		{
			SCResourceNeedPopUpLayer resourceNeedPopUp = SCResourceNeedPopUpLayer.Instance.getInstance(shortResources, refObj_);
			string msg = ELLocaleManager.EL_LOCAL_VALUE(Constants.LOCALIZE_KEY_NOT_ENOUGH_TICKETS);
			resourceNeedPopUp.setMessage(msg);
			if(SCGameState.sharedGameState().getPopUpManager().canAdd())
			{
				SCGameState.sharedGameState().getPopUpManager().addAndShowPopUp(resourceNeedPopUp);
			}
		}
		return hasEnoughResources;
		
	}
	
	/// <summary>
	/// Coins, gems and vouchers are each compared with itemPrice; a shortfall returns false, and
	/// unknown price types fail without any popup. Coins without showShortCut fail silently, while
	/// gem and voucher shortfalls open their popups.
	/// </summary>
	public bool canPurchaseItemWithPrice(int itemPrice, kGPremiumItemType priceType, bool showErrorDialogue=true, bool showShortCut = false)	
	{
		long buckBalance = SCGameState.sharedGameState().getUser().getBucks();
		long currBalance = SCGameState.sharedGameState().getUser().getCoins();
		long vouchersBalance;
		bool hasEnoughResource = true;
		switch(priceType)
		{
			case kGPremiumItemType.kItemCoin:
				if(currBalance < itemPrice)
				{
					if(showShortCut)
					{
						// Gems needed = ceil(coin shortfall / rate). Example: price 1000 with 750
						// coins and a rate of 100 gives a shortfall of 250 and ceil(2.5) = 3 gems.
						int coinShort = (int)(itemPrice - currBalance);
						float coinsToGemConversion = SCGameConstants.sharedGameConstants().getGemsToCoinsConversion();
						int gemRequiredForShortCut = (int)Mathf.CeilToInt(coinShort / coinsToGemConversion);
						// With enough gems the shortcut popup is shown; otherwise the coin store
						// opens if a popup may be added, and if neither happens control falls
						// through to a plain false.
						if(buckBalance >= gemRequiredForShortCut)
						{
							showCoinsShortPopup(coinShort);
							return false;
						}
						else if(SCGameState.sharedGameState().getPopUpManager().canAdd())
						{
							SCControlLayer.sharedControlLayer().openCoinInAppPopup();
							return false;						
						}
					}
					hasEnoughResource = false;
				}
				break;
			case kGPremiumItemType.kItemGem:
				if(buckBalance < itemPrice)
				{
					hasEnoughResource =false;
					// The store popup depends on canAdd, but the result is false either way.
					if(SCGameState.sharedGameState().getPopUpManager().canAdd())
					{
						SCControlLayer.sharedControlLayer().openGemInAppPopup();
					}
					return false; 
				}
				break;
			case kGPremiumItemType.kItemVoucher:
				vouchersBalance = SCGameState.sharedGameState().getUser().getVouchers();
				if(vouchersBalance < itemPrice)
				{
					// The missing voucher count goes to the popup, which prices it in gems.
					showVoucherShortPopUp((int)(itemPrice - vouchersBalance));
					return false;
				}
				break;

			default:
				hasEnoughResource = false;
				showErrorDialogue = false;
				break;
		}
		return hasEnoughResource;
	}
	
	/// <summary>
	/// With the shortcut, a coin or voucher shortfall is paid in gems and itemPrice drops to the
	/// current balance, so only that balance is subtracted in the original currency. Example: price
	/// 1000 with 750 coins and a rate of 100 subtracts 3 gems, then 750 coins.
	/// </summary>
	public void performPurchaseActionWithPrice(
		int itemPrice, 
		kGPremiumItemType currencyType, 
		string actionPer, bool isShorcutUsed = false)
	{
		SCUser user = SCGameState.sharedGameState().getUser();
		
		// Without the shortcut, the full price is subtracted in the switch below with no balance
		// check here.
		if(isShorcutUsed)
		{
			if(currencyType == kGPremiumItemType.kItemCoin || currencyType == kGPremiumItemType.kItemVoucher)
			{
				int gemsCost = 0;
				float coinsToGemConversion = 0;
				
				long balance = 0;
				long short1 = 0;
				if(currencyType == kGPremiumItemType.kItemCoin)
				{
					balance = user.getCoins();
					short1 = itemPrice - user.getCoins();
					coinsToGemConversion = SCGameConstants.sharedGameConstants().getGemsToCoinsConversion();
					// Coins divide the shortfall by the rate, while the voucher branch multiplies.
					gemsCost = (int)Mathf.CeilToInt(short1 / coinsToGemConversion);
				}
				else if(currencyType == kGPremiumItemType.kItemVoucher)
				{
					balance = user.getVouchers();
					// For vouchers the gap is multiplied by the rate, e.g. 3 vouchers short at
					// 2.5 gems each costs 8 gems.
					short1 = itemPrice - balance;
					coinsToGemConversion = SCGameConstants.sharedGameConstants().getVoucherToGemsConversion();
					gemsCost = (int)Mathf.CeilToInt(short1 * coinsToGemConversion);
				}
				// With no shortfall there is no gem charge, and itemPrice stays as given.
				if(short1 > 0)
				{
					itemPrice = (int) balance;
					SCMainController.sharedMainController().updateAndLogCurrency(gemsCost,kGArithmaticOperationType.kGArithmaticSubtract,kGPremiumItemType.kItemGem,actionPer+"SHORTCUT",string.Empty);
				}		
			}			
		}
		switch(currencyType)
		{
			case kGPremiumItemType.kItemCoin:
				SCMainController.sharedMainController().updateAndLogCurrency(itemPrice,kGArithmaticOperationType.kGArithmaticSubtract,kGPremiumItemType.kItemCoin,actionPer,string.Empty);
				break;
			case kGPremiumItemType.kItemGem:
				SCMainController.sharedMainController().updateAndLogCurrency(itemPrice,kGArithmaticOperationType.kGArithmaticSubtract,kGPremiumItemType.kItemGem,actionPer,string.Empty);
				break;
			case kGPremiumItemType.kItemVoucher:
				SCMainController.sharedMainController().updateAndLogCurrency(itemPrice,kGArithmaticOperationType.kGArithmaticSubtract,kGPremiumItemType.kItemVoucher,actionPer,string.Empty);
				break;
			default:
				break;
		}
		
		SCControlLayer.sharedControlLayer().updatePlayerHud();

	}
	
	/// <summary>
	/// Wraps one key and count in a map and delegates to the map overload, with the last-crop check
	/// enabled.
	/// </summary>
	public bool checkResourcesAvailablity(string storeKey, int count, string errorDialogueMsg="default_msg")
	{
		ELMap storeItemsMap = new ELMap();
		
		ELInt eCount = new ELInt(count);
		storeItemsMap.setKeyValue(storeKey, eCount);	
		bool isEnoughAvailabe = checkResourcesAvailablity(storeItemsMap,errorDialogueMsg);
		
		return isEnoughAvailabe;
	}
	
	
	/// <summary>
	/// Required items are the barn product's inputs, keyed by input id with their quantities.
	/// </summary>
	public bool checkResourcesAvailablity(SCOperation operation, string errorDialogueMsg="default_msg")
	{
		ELInt eCount = null;
		
		ELMap storeItemsMap = new ELMap();
		
		SCVGBarnProduct vgProduct =(SCVGBarnProduct)VGObject.getObjectForKey(operation.getKey());
		
		ELArray inputs = vgProduct.getInput();
		int inputCount = inputs.count(); 
		for(int i=0; i<inputCount;i++)
		{
			 SCVGInputInfo input = (SCVGInputInfo)inputs.getValueAtIndex(i);
			eCount = new ELInt(input.getQuantity());
			storeItemsMap.setKeyValue(input.getId(),eCount);
		}
		
		bool isEnoughAvailabe = checkResourcesAvailablity(storeItemsMap,errorDialogueMsg);
		
		return isEnoughAvailabe;
	}

	

	
	/// <summary>
	/// Returns false for a null map, null keys or any shortfall. Popups appear only when
	/// errorDialogueMsg is non-empty, and it is cleared when showResourceNeedOnCollide is off,
	/// turning this into a silent check.
	/// </summary>
	public bool checkResourcesAvailablity(ELMap storeItemsMap, string errorDialogueMsg, bool ignoreLastCropCheck = false)
	{
		if(storeItemsMap == null)
		{
			return false;
		}
		if(!SCMainController.sharedMainController().showResourceNeedOnCollide)
		{
			errorDialogueMsg = string.Empty;
		}
		ELArray keys = storeItemsMap.getAllKeysN();
		if(keys == null)
		{
			return false;
		}
		

		ELArray shortResources = new ELArray();
		ELArray shortResourcesForLastCrops = new ELArray();
		
		int keyCount = keys.count(); 
		for(int i=0; i<keyCount;i++)
		{
			string storeKey = keys.getStringValueAtIndex(i);
			if(storeKey != string.Empty)
			{
				int count = storeItemsMap.getIntValueForKey(storeKey);	//count required		
				int centralStorageCount = SCCentralStorageWrapper.sharedStorageWrapper().getCountForKey(storeKey);
				
				SCFarmManager fm = SCGameState.sharedGameState().getFarmManager();	
				bool isCropSeeded = fm.isCropSeededOnPatch(storeKey);
				
				// A crop key for which isCropSeededOnPatch is false, and whose stock is non-zero
				// but not above the requirement, goes to the last-crop list even with no
				// shortfall: needing 3 with 3 stored gives an entry for 0 and a false result.
				// Other items, and crops with nothing stored, count only when stock is below the
				// requirement.
				if(!ignoreLastCropCheck && isCropKey(storeKey) && !isCropSeeded && centralStorageCount != 0 && centralStorageCount <= count)
				{
					SCResourceNeededInfo costInfoForLC = getResourceNeededInfoR(storeKey, count - centralStorageCount);
					shortResourcesForLastCrops.addValue(costInfoForLC);
				}
				else if(centralStorageCount < count)	
				{
					SCResourceNeededInfo costInfo = getResourceNeededInfoR(storeKey, count - centralStorageCount);
					shortResources.addValue(costInfo);
				}
			}
		}
		bool  hasEnoughResources = true;
		if((shortResources.count() > 0) || (shortResourcesForLastCrops.count() > 0))
		{
			hasEnoughResources = false;
		}
		bool showPopUp = !errorDialogueMsg.Equals(string.Empty);
		// The last-crop popup takes precedence; the general popup appears only when there are no
		// last-crop entries.
		if(showPopUp && (shortResourcesForLastCrops.count() > 0))
		{
			hasEnoughResources = false;

			SCUseLastCrop  useLastCropPopUp = SCUseLastCrop.Instance.getInstance(shortResourcesForLastCrops, refObj_,storeItemsMap,errorDialogueMsg);
			SCGameState.sharedGameState().getPopUpManager().addAndShowPopUp(useLastCropPopUp);

		}
		else if(showPopUp && !hasEnoughResources)
		{
			SCResourceNeedPopUpLayer resourceNeedPopUp = SCResourceNeedPopUpLayer.Instance.getInstance(shortResources, refObj_);
			// The "default_msg" sentinel keeps the popup's own message.
			if(!errorDialogueMsg.Equals("default_msg"))
			{
				resourceNeedPopUp.setMessage(errorDialogueMsg);
			}
			if(SCGameState.sharedGameState().getPopUpManager().canAdd())
			{
				SCGameState.sharedGameState().getPopUpManager().addAndShowPopUp(resourceNeedPopUp);
			}
		}	
		return hasEnoughResources;
	}
	
	
	
	/// <summary>
	/// Splits on '_' and reads the first two parts as integers; a key is a crop when they are 3 and
	/// 2, so "3_2_7" is true and "3_1_7" false. Keys with fewer than two parts, or with non-numeric
	/// parts, throw from the index or from int.Parse.
	/// </summary>
	public bool isCropKey(string key)
	{
		string[] components = key.Split(new char[]{'_'});
		int itemAtComponentCount = int.Parse(components[0]);
		int categoryId = int.Parse(components[1]);
		bool isCrop = (itemAtComponentCount == 3 && categoryId == 2);
		return isCrop;
	}
	
	
	/// <summary>
	/// Builds a one-entry popup for missing coins priced at ceil(coinShort / rate) gems; a
	/// shortfall below 1 shows nothing.
	/// </summary>
	private void showCoinsShortPopup(int coinShort)
	{
		if(coinShort < 1)
		{
			return;
		}
		float coinsToGemConversion = SCGameConstants.sharedGameConstants().getGemsToCoinsConversion();
		int gemRequiredForShortCut = (int)Mathf.CeilToInt(coinShort / coinsToGemConversion);
		
		SCResourceNeededInfo costInfo = new SCResourceNeededInfo();
		
		costInfo.setTitleText(ELLocaleManager.EL_LOCAL_VALUE("COINS_TEXT"));
		
		
		costInfo.setRequireItemCount(coinShort);
		costInfo.setCurrency(gemRequiredForShortCut);
		costInfo.setRequireItemKey("2_2_1");
		if(refObj_)
		{
			costInfo.setObjectPosition(refObj_.transform.position);
		}
		ELArray costArray = new ELArray();
		costArray.addValue(costInfo);
		SCResourceNeedPopUpLayer resourceNeedPopUp = SCResourceNeedPopUpLayer.Instance.getInstance(costArray, refObj_);
		
		string msg = ELLocaleManager.EL_LOCAL_VALUE(Constants.LOCALIZE_KEY_RESOURCE_NEEDED_COIN_SHORT_MESSAGE_1)+"\n"+ELLocaleManager.EL_LOCAL_VALUE(Constants.LOCALIZE_KEY_RESOURCE_NEEDED_COIN_SHORT_MESSAGE_2);		
		resourceNeedPopUp.setMessage(msg);
		Debug.Log("Show coins Short popup");
		// The popup is added only when the manager can take another.
		if(SCGameState.sharedGameState().getPopUpManager().canAdd())
		{
			Debug.Log("adding popup");
			SCGameState.sharedGameState().getPopUpManager().addAndShowPopUp(resourceNeedPopUp);
		}
	}
	
	
	/// <summary>
	/// Voucher counterpart of the coin popup: gems = ceil(shortfall × rate), and the entry is
	/// tagged as a voucher purchase.
	/// </summary>
	private void showVoucherShortPopUp(int voucherShort)
	{
		if(voucherShort < 1)
		{
			return;
		}
		float voucherToGemsConversion = SCGameConstants.sharedGameConstants().getVoucherToGemsConversion();
		int gemRequiredForShortCut = (int)Mathf.CeilToInt(voucherShort * voucherToGemsConversion);
		
		SCResourceNeededInfo costInfo = new SCResourceNeededInfo();
		
		costInfo.setCurrency(gemRequiredForShortCut);
		costInfo.setBuyType(kGPremiumItemType.kItemVoucher);
		costInfo.setRequireItemCount(voucherShort);
		costInfo.setRequireItemKey(Constants.STRING_VOUCHER_STORE_KEY);
		costInfo.setTitleText(ELLocaleManager.EL_LOCAL_VALUE("VOUCHER_TEXT"));
		if(refObj_)
		{
			costInfo.setObjectPosition(refObj_.transform.position);
		}
		ELArray costArray = new ELArray();
		costArray.addValue(costInfo);
		SCResourceNeedPopUpLayer resourceNeedPopUp = SCResourceNeedPopUpLayer.Instance.getInstance(costArray, refObj_);
		
		string msg = ELLocaleManager.EL_LOCAL_VALUE("RESOURCE_NEEDED_VOUCHERS_SHORT_MESSAGE_1") +"\n"+ ELLocaleManager.EL_LOCAL_VALUE(Constants.LOCALIZE_KEY_RESOURCE_NEEDED_COIN_SHORT_MESSAGE_2);		
		resourceNeedPopUp.setMessage(msg);
		SCGameState.sharedGameState().getPopUpManager().addAndShowPopUp(resourceNeedPopUp);
	}
	
	/// <summary>
	/// Builds the same input map as the operation overload of checkResourcesAvailablity and
	/// consumes it from central storage, so a check with the same operation tests exactly what is
	/// removed here.
	/// </summary>
	public void deductItemsFromInventory(SCOperation operation, Vector2 position)
	{
		ELInt eCount = null;
		
		ELMap storeItemsMap = new ELMap();
		
		SCVGBarnProduct vgProduct = (SCVGBarnProduct)VGObject.getObjectForKey(operation.getKey());
		
		ELArray inputs = vgProduct.getInput();
		int inputCount = inputs.count(); 
		for(int i=0; i<inputCount;i++)
		{
			SCVGInputInfo input = (SCVGInputInfo)inputs.getValueAtIndex(i);
			eCount = new ELInt(input.getQuantity());
			storeItemsMap.setKeyValue(input.getId(),eCount);
		}
		deductItemsFromInventory(storeItemsMap, position);
	}
	
	void deductItemsFromInventory(ELMap storeItemsMap, Vector2 position)
	{
		if(storeItemsMap == null)
		{
			return;
		}
		ELArray keys = storeItemsMap.getAllKeysN();
		if(keys == null)
		{
			return;
		}
		
		int keyCount = keys.count(); 
		for(int i=0; i<keyCount;i++)
		{
			string storeKey = keys.getStringValueAtIndex(i);
			if(storeKey != string.Empty)
			{
				int count = storeItemsMap.getIntValueForKey(storeKey);
				// Each item's position moves 50 higher than the previous one: starting from y, the
				// first consumed item uses y+50 and the second y+100.
				position = new Vector2(position.x, position.y+50);
				SCCentralStorageWrapper.sharedStorageWrapper().consumeItemForKey(storeKey,count,position);
			}
		}
	}
}
