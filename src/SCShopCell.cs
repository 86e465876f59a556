using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

/// <summary>
/// One product of the shop: its picture (dragged out onto the farm by ShopCellItemDrag), name,
/// price and, for items limited per level, how many the player has of how many allowed.
/// </summary>
public class SCShopCell : EnhancedScrollerCellView
{
	public Image itemImage;

	public SCVGProduct currentItem;

	[SerializeField]
	Text nameLabel;
	[SerializeField]
	Text priceLabel;
	[SerializeField]
	Image currencyIcon;
	[SerializeField]
	Text countLabel;
	[SerializeField]
	GameObject lockedOverlay;
	[SerializeField]
	Text lockedLabel;
	[SerializeField]
	GameObject newBubble;

	int usedCount_ = 0;

	int totalCount_ = 0;

	public void updateCell(SCVGProduct item)
	{
		currentItem = item;
		int level = SCGameState.sharedGameState().getUser().getLevel();
		string key = item.getKey();

		SCLevelManager levelMgr = SCLevelManager.sharedSCLevelManager();
		usedCount_ = levelMgr.getStoreItemUsedCountForItemAndLevel(key, (int)item.getType());
		totalCount_ = levelMgr.getStoreItemCountForItemAndLevel(key, level, "storeItems");

		nameLabel.text = item.getName();
		itemImage.sprite = SCUtil.LoadSprite(SCUtil.getThumnailImagePath(key));
		itemImage.enabled = true;

		renderPrice();

		countLabel.text = (isLimitedType() && totalCount_ > 0) ? usedCount_ + "/" + totalCount_ : string.Empty;

		bool locked = level < item.getVisibleFromLevel();
		lockedOverlay.SetActive(locked);
		lockedLabel.text = locked ? ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_FEATURE_UNLOCK_AT_LEVEL) + " " + item.getVisibleFromLevel() : string.Empty;

		ELMap bubbleCounts = SCLevelController.sharedSCLevelController().bubbleCountMap_;
		newBubble.SetActive(bubbleCounts != null && bubbleCounts.getIntValueForKey(key, 0) > 0);
	}

	/// <summary>
	/// Pets are paid in tickets (all their ticket costs added up); other items show the price of
	/// the next copy in their buy currency, with the incremental price where the reskin uses it,
	/// as the purchase charges it.
	/// </summary>
	void renderPrice()
	{
		SCVGPetProduct pet = currentItem as SCVGPetProduct;
		if (pet != null && pet.getCostInTickets() != null)
		{
			ELMap ticketCost = pet.getCostInTickets();
			ELArray ticketKeys = ticketCost.getAllKeysN();
			int tickets = 0;
			string firstTicketKey = string.Empty;
			for (int i = 0; i < ticketKeys.count(); i++)
			{
				string ticketKey = ticketKeys.getStringValueAtIndex(i, string.Empty);
				if (firstTicketKey == string.Empty)
				{
					firstTicketKey = ticketKey;
				}
				tickets += ticketCost.getIntValueForKey(ticketKey, 0);
			}
			priceLabel.text = tickets.ToString();
			currencyIcon.sprite = SCUtil.LoadSprite(SCUtil.getThumnailImagePath(firstTicketKey));
			return;
		}

		kGPremiumItemType currencyType = SCUtil.getBuyCurrencyType(currentItem);
		VGBuyBucket bucket = currentItem.getBuyBucketForCurrency((int)currencyType);
		int price = bucket != null ? bucket.getValue() : 0;
		if (VGGameConfig.sharedInstance().isGreenAcresReskin())
		{
			int incrementalCost = SCUtil.getIncrementalCostForItem(currentItem.getKey(), usedCount_ + 1, currencyType);
			if (incrementalCost > 0)
			{
				price = incrementalCost;
			}
		}
		priceLabel.text = price.ToString();
		currencyIcon.sprite = SCUtil.LoadSprite(currencyType == kGPremiumItemType.kItemGem ? "Common/gem_icon" : "Common/coin_icon");
	}

	/// <summary>
	/// Decorations and homes have no per-level limit (the level manager counts none of them in
	/// use); every other item is limited to the level's allowed count.
	/// </summary>
	bool isLimitedType()
	{
		switch (currentItem.getType())
		{
		case sc_kObjectType.sc_kObjectTypeDecoration:
		case sc_kObjectType.sc_kObjectTypeSpecialDecoration:
		case sc_kObjectType.sc_kObjectTypeHome:
		case sc_kObjectType.sc_kObjectTypeDecorationStorage:
			return false;
		default:
			return true;
		}
	}

	/// <summary>
	/// True when the item is unlocked at the player's level and, for a limited item, fewer are in
	/// use than the level allows. A level without an allowed count for the item sets no limit.
	/// </summary>
	public bool isPurchasable()
	{
		if (currentItem == null)
		{
			return false;
		}
		int level = SCGameState.sharedGameState().getUser().getLevel();
		if (level < currentItem.getVisibleFromLevel())
		{
			return false;
		}
		if (isLimitedType() && totalCount_ > 0)
		{
			return usedCount_ < totalCount_;
		}
		return true;
	}

	public bool getSepecialDecorationFlag()
	{
		return currentItem != null && currentItem.getType() == sc_kObjectType.sc_kObjectTypeSpecialDecoration;
	}
}
