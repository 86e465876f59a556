using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists what the player is short of (up to three entries from SCResourceChecker) and offers to
/// cover it with gems. Store items are bought here: the gems are charged and the missing items
/// put into storage. Coin, voucher and ticket shortfalls are only priced here; the layer that
/// asked charges them through its shortcut purchase when told the player agreed. Either way the
/// asking layer hears the outcome through resourceNeededCallback with the gems the shortfall costs.
/// </summary>
public class SCResourceNeedPopUpLayer : SCBasePopUp
{
	public static SCResourceNeedPopUpLayer Instance = null;

	// The entry key SCResourceChecker uses for a coin shortfall.
	const string COINS_ITEM_KEY = "2_2_1";

	SCLayer refObj_;

	ELArray resources_;

	[SerializeField]
	Text titleLabel;
	[SerializeField]
	Text messageLabel;
	[SerializeField]
	Text gemsCostLabel;
	[SerializeField]
	Text buyButtonLabel;

	[Header("Items")]
	[SerializeField]
	Image itemImage1;
	[SerializeField]
	Text itemCountLabel1;
	[SerializeField]
	Image itemImage2;
	[SerializeField]
	Text itemCountLabel2;
	[SerializeField]
	Image itemImage3;
	[SerializeField]
	Text itemCountLabel3;

	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}
	}

	public SCResourceNeedPopUpLayer getInstance(ELArray resources, SCLayer obj)
	{
		Instance.refObj_ = obj;
		Instance.resources_ = resources;

		titleLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("RESOURCE_NEEDED_TITLE");
		messageLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("RESOURCE_NEEDED_MESSAGE");
		buyButtonLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TEXT_BUY_NOW_ONE_LINE);

		renderItem(0, itemImage1, itemCountLabel1);
		renderItem(1, itemImage2, itemCountLabel2);
		renderItem(2, itemImage3, itemCountLabel3);

		gemsCostLabel.text = getTotalGemsRequired().ToString();

		return Instance;
	}

	public void setMessage(string message)
	{
		messageLabel.text = message;
	}

	void renderItem(int index, Image itemImage, Text countLabel)
	{
		int count = resources_ != null ? resources_.count() : 0;
		if (index >= count)
		{
			itemImage.enabled = false;
			countLabel.text = string.Empty;
			return;
		}
		SCResourceNeededInfo info = (SCResourceNeededInfo)resources_.getValueAtIndex(index);
		itemImage.sprite = SCUtil.LoadSprite(SCUtil.getThumnailImagePath(info.getRequireItemKey()));
		itemImage.enabled = true;
		countLabel.text = "x" + info.getRequireItemCount();
	}

	/// <summary>
	/// Coin and voucher entries already carry the gems for the whole shortfall, tickets carry the
	/// gems per ticket, and store items carry their unit price: gem prices are paid as they are,
	/// coin prices are converted at the game's gems-to-coins rate, rounding up.
	/// </summary>
	int getGemsRequiredForInfo(SCResourceNeededInfo info)
	{
		int count = info.getRequireItemCount();
		int currency = info.getCurrency();
		if (info.getRequireItemKey() == COINS_ITEM_KEY)
		{
			return currency;
		}
		switch (info.getBuyType())
		{
		case kGPremiumItemType.kItemVoucher:
			return currency;
		case kGPremiumItemType.kItemTickets:
		case kGPremiumItemType.kItemGem:
			return currency * count;
		case kGPremiumItemType.kItemCoin:
			float gemsToCoins = SCGameConstants.sharedGameConstants().getGemsToCoinsConversion();
			return Mathf.CeilToInt(currency * count / gemsToCoins);
		default:
			return currency * count;
		}
	}

	int getTotalGemsRequired()
	{
		int total = 0;
		int count = resources_ != null ? resources_.count() : 0;
		for (int i = 0; i < count; i++)
		{
			total += getGemsRequiredForInfo((SCResourceNeededInfo)resources_.getValueAtIndex(i));
		}
		return total;
	}

	bool isStoreItem(SCResourceNeededInfo info)
	{
		if (info.getRequireItemKey() == COINS_ITEM_KEY)
		{
			return false;
		}
		kGPremiumItemType buyType = info.getBuyType();
		return buyType != kGPremiumItemType.kItemVoucher && buyType != kGPremiumItemType.kItemTickets;
	}

	/// <summary>
	/// Without enough gems the gem store opens (as the resource checker does) and the asking layer
	/// is told the player did not buy.
	/// </summary>
	public void buyButtonPressed()
	{
		SCGameState.sharedGameState().getPopUpManager().removeCurrentPopUp(true);

		int gemsRequired = getTotalGemsRequired();
		SCResourceChecker checker = new SCResourceChecker(refObj_);
		if (!checker.canPurchaseItemWithPrice(gemsRequired, kGPremiumItemType.kItemGem, true))
		{
			if (refObj_)
			{
				refObj_.resourceNeededCallback(false, 0);
			}
			return;
		}

		int storeItemsGems = 0;
		int count = resources_ != null ? resources_.count() : 0;
		for (int i = 0; i < count; i++)
		{
			SCResourceNeededInfo info = (SCResourceNeededInfo)resources_.getValueAtIndex(i);
			if (isStoreItem(info))
			{
				storeItemsGems += getGemsRequiredForInfo(info);
			}
		}
		if (storeItemsGems > 0)
		{
			checker.performPurchaseActionWithPrice(storeItemsGems, kGPremiumItemType.kItemGem, "RESOURCENEEDED", false);
		}
		for (int i = 0; i < count; i++)
		{
			SCResourceNeededInfo info = (SCResourceNeededInfo)resources_.getValueAtIndex(i);
			if (isStoreItem(info))
			{
				SCCentralStorageWrapper.sharedStorageWrapper().addItem(info.getRequireItemKey(), info.getRequireItemCount());
			}
		}

		SoundManager.sharedSoundManager().playButtonTapMusic();
		if (refObj_)
		{
			refObj_.resourceNeededCallback(true, gemsRequired);
		}
	}

	public void closeButtonPressed()
	{
		SoundManager.sharedSoundManager().playCancelEffect();
		SCGameState.sharedGameState().getPopUpManager().removeCurrentPopUp(true);
		if (refObj_)
		{
			refObj_.resourceNeededCallback(false, 0);
		}
	}
}
