/*
 * Sits between the game and an in-app purchase wrapper as a single shared object. It receives the
 * wrapper's product-load, purchase, consume and restore callbacks, credits coins or gems to the
 * user, and reports each outcome to one caller-supplied delegate. On construction it indexes store
 * items into a coin map and a gem map by bundle identifier, then sends every identifier, with
 * sale, daily-login and custom-offer identifiers, to the wrapper. buyItem records the product and
 * delegate and clears two cycle flags, and the completion, failure and dialog paths later set them
 * back. Pending amounts, the current transaction and the award message are shared fields that
 * award methods fill and later steps read and reset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MEC;

public class SCInAppOverlay : SCAlertLayerDelegate, ELInAppCWrapperDelegate, SCGameStateDelegate, ELDialogDelegate
{
	/// <summary>
	/// The one shared instance, created by the first sharedInstance call and returned by every
	/// later call.
	/// </summary>
	private static SCInAppOverlay sinstance_;

	/// <summary>
	/// Prefix that getInAppItem cuts from the front of product identifiers before it looks them up;
	/// setBundleString replaces it.
	/// </summary>
	private string bundleID_ = "default";

	/// <summary>
	/// The single receiver of outcomes. buyItem and restorePurchases overwrite it, so a newer call
	/// takes over the notifications of an earlier one, and most failure paths null it after
	/// notifying.
	/// </summary>
	private SCInAppOverlayDelegate delegate_;

	/// <summary>
	/// Pending gem amount for the current award. Award methods and onAddGems fill it, and it is
	/// zeroed after crediting or after the credit dialog.
	/// </summary>
	private int gems_;

	/// <summary>
	/// Pending coin amount, handled the same way as gems_. It can also be rewritten with a
	/// bonus-adjusted value in updateCurrency.
	/// </summary>
	private int coins_;

	private string bonus_;

	private bool isRestartGame_;

	private bool isCunsumeable_;

	private bool isStarterPack_;

	/// <summary>
	/// True while a buy or restore started here is in flight. vgRequestFailed hides progress only
	/// when it is set, and each outcome path clears it.
	/// </summary>
	private bool isNewBuyItem_;

	private string dialogTitle;

	private string dialogMessage;

	/// <summary>
	/// Display message taken from the transaction. When it is empty, scRequestSucess builds the
	/// credit text from the pending amount instead.
	/// </summary>
	private string awardCurrencyMsg_;

	/// <summary>
	/// Separates paid awards from free ones. updateCurrency uses it to choose the item-based path,
	/// and forcePostGameState uses it to choose the post that also updates in-app status.
	/// </summary>
	private bool isPurchasedCurrency_;

	/// <summary>
	/// Both cycle flags are cleared when a purchase starts and set again by any completion, failure
	/// or reset path; getPurchaseConsumeCycleCompleted exposes the second one.
	/// </summary>
	private bool isPurchaseCycleCompleted_;

	/// <summary>
	/// Transaction ids gathered on server verification success. scRequestSucess empties it after
	/// the credit dialog, and getAuthenticatedTransactionIdsArrayR exposes it.
	/// </summary>
	private ELArray transactionIdArray_;

	private ELDialogView dialogAlert_;

	private ELInAppCTransaction currInAppTransaction_;

	private VGRequestHandler requestHandler_;

	private VGRequestHandler inappRequestHandler_;

	private bool purchaseConsumeCycleCompleted_;

	private ELMap inAppCoinsItems;

	private ELMap inAppGemsItems;

	/// <summary>
	/// May still carry the bundle prefix and a "_sale_&lt;n&gt;" suffix; getInAppItem strips both
	/// before any map lookup.
	/// </summary>
	private string currentProductIdentifier;

	private int TOP_LAYER_Z_INDEX = 10010;

	/// <summary>
	/// Compared with the request handler's tag so vgRequestSucess and vgRequestFailed can tell
	/// verification replies from completion replies.
	/// </summary>
	private int INAPP_VERIFY_TAG = 100;

	private int INAPP_COMPLETE_TAG = 101;

	/// <summary>
	/// The maps must exist before populateInAppItems fills them. The fill must also come before
	/// configureProducts, which sends the filled keys to the wrapper.
	/// </summary>
	public SCInAppOverlay()
	{
		this.gems_ = 0;
		this.coins_ = 0;
		this.inAppCoinsItems = new ELMap();
		this.inAppGemsItems = new ELMap();
		this.transactionIdArray_ = new ELArray();
		this.populateInAppItems();
		this.configureProducts();
		// Starts true, meaning no purchase or consume cycle is in flight yet.
		this.purchaseConsumeCycleCompleted_ = true;
		this.isStarterPack_ = false;
		this.isNewBuyItem_ = false;
	}

	public void onAlertOkButtonPressed()
	{
	}

	public void onAlertTickButtonPressed()
	{
	}

	/// <summary>
	/// Lazy creation means the store lookup and product configuration in the constructor run only
	/// once, on the first call.
	/// </summary>
	public static SCInAppOverlay sharedInstance()
	{
		if (SCInAppOverlay.sinstance_ == null)
		{
			SCInAppOverlay.sinstance_ = new SCInAppOverlay();
		}
		return SCInAppOverlay.sinstance_;
	}

	/// <summary>
	/// Always returns null.
	/// </summary>
	public string getPendingItem()
	{
		return null;
	}

	/// <summary>
	/// Returns null until a consume or award callback has stored a transaction.
	/// </summary>
	public string getReceiptData()
	{
		string result;
		if (this.currInAppTransaction_)
		{
			result = this.currInAppTransaction_.getTransactionReceipt();
		}
		else
		{
			result = null;
		}
		return result;
	}

	public string getTransactionId()
	{
		string result;
		if (this.currInAppTransaction_)
		{
			result = this.currInAppTransaction_.getTransactionIdentifier();
		}
		else
		{
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Adds one "&lt;bundle&gt;_sale_&lt;n&gt;" identifier for each positive entry in the item's
	/// sale list. For example, bundle "gems_small" with sale entries [20, 0, 50] adds
	/// "gems_small_sale_20" and "gems_small_sale_50". Zero entries are skipped, and a null or empty
	/// list adds nothing.
	/// </summary>
	public void appendSalesItemsInArray(ELArray refArray, SCVGInAppItem refItem)
	{
		string text = refItem.getBundleIdentifier();
		ELArray availableSaleSku = refItem.getAvailableSaleSku();
		int num = (availableSaleSku == null) ? 0 : availableSaleSku.count();
		if (num > 0)
		{
			for (int i = 0; i < num; i++)
			{
				int intValueAtIndex = availableSaleSku.getIntValueAtIndex(i, 0);
				if (intValueAtIndex > 0)
				{
					string text2 = string.Concat(new object[]
					{
						text,
						"_sale_",
						intValueAtIndex
					});
					refArray.addValue(new ELString(text2));
				}
			}
		}
	}

	/// <summary>
	/// Builds the full product list in this order: each coin key followed by its sale variants,
	/// then each gem key with its variants, then the daily-login package id, then every custom
	/// offer id. The whole list goes to the wrapper in one call.
	/// </summary>
	public void configureProducts()
	{
		ELArray eLArray = new ELArray();
		if (this.inAppCoinsItems != null)
		{
			ELArray allKeysN = this.inAppCoinsItems.getAllKeysN();
			int num = allKeysN.count();
			int num2 = 0;
			while (num2 < num)
			{
				string stringValueAtIndex = allKeysN.getStringValueAtIndex(num2, string.Empty);
				// Empty keys are skipped; getStringValueAtIndex returns the empty default for
				// entries that are not strings.
				if (string.Compare(stringValueAtIndex, string.Empty) != 0)
				{
					eLArray.addValue(new ELString(stringValueAtIndex));
					SCVGInAppItem refItem = (SCVGInAppItem)this.inAppCoinsItems.getValueForKey(stringValueAtIndex);
					this.appendSalesItemsInArray(eLArray, refItem);
				}
				num2++;
			}
		}
		if (this.inAppGemsItems != null)
		{
			ELArray allKeysN = this.inAppGemsItems.getAllKeysN();
			int num3 = allKeysN.count();
			int num4 = 0;
			while (num4 < num3)
			{
				string stringValueAtIndex2 = allKeysN.getStringValueAtIndex(num4, string.Empty);
				if (string.Compare(stringValueAtIndex2, string.Empty) != 0)
				{
					eLArray.addValue(new ELString(stringValueAtIndex2));
					SCVGInAppItem refItem2 = (SCVGInAppItem)this.inAppGemsItems.getValueForKey(stringValueAtIndex2);
					this.appendSalesItemsInArray(eLArray, refItem2);
				}
				num4++;
			}
		}
		ELMap ozDiscountMap = SCGameConstants.sharedGameConstants(true).getOzDiscountMap();
		// The daily-login meta model is reloaded from the server JSON before its package bundle id
		// is read, so the id matches the loaded model.
		SCGameState.sharedGameState(true).getDailyLoginManager().loadMetaModelFromServerJson();
		SCDailyLoginModel dailyLoginModel = SCGameState.sharedGameState(true).getDailyLoginManager().getDailyLoginModel();
		eLArray.addValue(new ELString(dailyLoginModel.getPackageBundleId()));
		SCGameState.sharedGameState(true).getStarterPackManager().loadMetaModelFromServerJson();
		List<string> allInAppIDs = SCGameState.sharedGameState(true).getCustomOfferManager().getAllInAppIDs();
		if (allInAppIDs.Count > 0)
		{
			for (int i = 0; i < allInAppIDs.Count; i++)
			{
				string s = allInAppIDs[i];
				eLArray.addValue(new ELString(s));
			}
		}
		ELInAppCWrapper.sharedInstance().configureProducts(eLArray);
	}

	/// <summary>
	/// Only arms state and stores the delegate; the wrapper is not called here.
	/// productRestoredSuccessfully and failedToRestoreProduct later report to this delegate.
	/// </summary>
	public void restorePurchases(SCInAppOverlayDelegate aDelegate)
	{
		this.isNewBuyItem_ = true;
		this.delegate_ = aDelegate;
		this.purchaseConsumeCycleCompleted_ = false;
		this.isPurchaseCycleCompleted_ = false;
	}

	/// <summary>
	/// The cycle flags are cleared and the identifier recorded before the wrapper is asked to buy.
	/// Wrapper callbacks rely on currentProductIdentifier and delegate_ being set for this
	/// purchase.
	/// </summary>
	public void buyItem(string bundleIdentifier, SCInAppOverlayDelegate aDelegate)
	{
		this.logItems();
		this.isNewBuyItem_ = true;
		this.purchaseConsumeCycleCompleted_ = false;
		this.isPurchaseCycleCompleted_ = false;
		this.delegate_ = aDelegate;
		this.currentProductIdentifier = bundleIdentifier;
		this.logItems();
		ELInAppCWrapper.sharedInstance().buyProductWithIdentifier(bundleIdentifier, this);
	}

	/// <summary>
	/// Rebuilds both maps from the store object's categories. The category at index 1 fills the
	/// coin map and the one at index 0 fills the gem map. With no store, or fewer than two
	/// categories, both maps are left empty.
	/// </summary>
	public void populateInAppItems()
	{
		if (this.inAppCoinsItems.count() > 0)
		{
			this.inAppCoinsItems.emptyMap();
		}
		if (this.inAppGemsItems.count() > 0)
		{
			this.inAppGemsItems.emptyMap();
		}
		VGStore vGStore = (VGStore)VGObject.getObjectForKey(2.ToString());
		if (vGStore != null)
		{
			ELMapI categories = vGStore.getCategories();
			if (categories.count() > 0)
			{
				ELArray allValuesN = categories.getAllValuesN();
				int num = allValuesN.count();
				if (num > 1)
				{
					VGCategory vGCategory = (VGCategory)allValuesN.getValueAtIndex(1);
					ELArray allValuesN2 = vGCategory.getItems().getAllValuesN();
					int num2 = allValuesN2.count();
					for (int i = 0; i < num2; i++)
					{
						SCVGInAppItem sCVGInAppItem = (SCVGInAppItem)allValuesN2.getValueAtIndex(i);
						this.inAppCoinsItems.setKeyValue(sCVGInAppItem.getBundleIdentifier(), sCVGInAppItem);
					}
					VGCategory vGCategory2 = (VGCategory)allValuesN.getValueAtIndex(0);
					ELArray allValuesN3 = vGCategory2.getItems().getAllValuesN();
					int num3 = allValuesN3.count();
					for (int j = 0; j < num3; j++)
					{
						SCVGInAppItem sCVGInAppItem2 = (SCVGInAppItem)allValuesN3.getValueAtIndex(j);
						this.inAppGemsItems.setKeyValue(sCVGInAppItem2.getBundleIdentifier(), sCVGInAppItem2);
					}
				}
			}
		}
	}

	public void setBundleString(string bundleId)
	{
		this.bundleID_ = bundleId;
	}

	/// <summary>
	/// Normalizes an identifier and then looks it up. Everything up to and including the last
	/// occurrence of bundleID_ is dropped, then everything from the last "_sale_" on is dropped.
	/// With prefix "pre." the identifier "pre.coins_1_sale_30" becomes "coins_1". That key is tried
	/// in the coin map first, then the gem map, and null is returned if neither has it.
	/// </summary>
	private SCVGInAppItem getInAppItem(string productIdentifier)
	{
		Debug.Log("Prod identifier " + productIdentifier);
		string text = this.bundleID_;
		int num = 0;
		num = productIdentifier.LastIndexOf(text);
		Debug.Log("id index " + num);
		if (num != -1)
		{
			string text2 = productIdentifier.Substring(num + text.Length);
			productIdentifier = text2;
		}
		int num2 = productIdentifier.LastIndexOf("_sale_");
		if (num2 != -1)
		{
			string text3 = productIdentifier.Substring(0, num2);
			productIdentifier = text3;
		}
		SCVGInAppItem sCVGInAppItem = null;
		sCVGInAppItem = (SCVGInAppItem)this.inAppCoinsItems.getValueForKey(productIdentifier);
		if (sCVGInAppItem == null)
		{
			sCVGInAppItem = (SCVGInAppItem)this.inAppGemsItems.getValueForKey(productIdentifier);
		}
		return sCVGInAppItem;
	}

	/// <summary>
	/// Drops only the delegate and leaves the cycle flags untouched, unlike setDelegateNil.
	/// </summary>
	public void removeDelegate()
	{
		if (this.delegate_ != null)
		{
			this.delegate_ = null;
		}
	}

	/// <summary>
	/// Forgets the stored transaction only when the last award was a paid one.
	/// </summary>
	public void consumeAllPendingPurchases()
	{
		if (this.isPurchasedCurrency_)
		{
			this.currInAppTransaction_ = null;
			this.isPurchasedCurrency_ = false;
		}
	}

	/// <summary>
	/// Pending amounts go to the alert as strings, left empty when zero. After the popup is queued,
	/// the pending amounts, bonus and message are reset and both cycles are marked complete, which
	/// ends a successful credit.
	/// </summary>
	private void showMessageDialogAlert()
	{
		string arg_2C_0 = string.Empty;
		string arg_32_0 = string.Empty;
		if (this.gems_ > 0)
		{
			arg_2C_0 = this.gems_.ToString();
		}
		if (this.coins_ > 0)
		{
			arg_32_0 = this.coins_.ToString();
		}
		SCAlertLayer obj = SCAlertLayer.instance_.getInstance(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_THANK_YOU_TITLE), ELLocaleManager.EL_LOCAL_VALUE_CHAR("INAPP_CREDIT_POPUP_MSG"), arg_2C_0, arg_32_0, this.bonus_, this);
		SCGameState.sharedGameState(true).getPopUpManager().addAndShowPopUp(obj);
		this.awardCurrencyMsg_ = string.Empty;
		this.isPurchaseCycleCompleted_ = true;
		this.purchaseConsumeCycleCompleted_ = true;
		this.coins_ = 0;
		this.gems_ = 0;
		this.bonus_ = string.Empty;
	}

	/// <summary>
	/// Shows dialogTitle and dialogMessage, so callers must set both before calling it; it then
	/// marks both cycles complete.
	/// </summary>
	private void showErrorDialogAlert()
	{
		SCAlertLayer obj = SCAlertLayer.instance_.getInstance(this.dialogTitle, this.dialogMessage, this);
		SCGameState.sharedGameState(true).getPopUpManager().addAndShowPopUp(obj);
		this.awardCurrencyMsg_ = string.Empty;
		this.isPurchaseCycleCompleted_ = true;
		this.purchaseConsumeCycleCompleted_ = true;
	}

	private void hideDialogAlert()
	{
		if (this.dialogAlert_)
		{
			this.dialogAlert_ = null;
		}
	}

	public void productsLoadedSuccessfully()
	{
		Debug.Log("  Products loaded successfully");
	}

	/// <summary>
	/// The delegate is notified and dropped before the error popup is built.
	/// </summary>
	public void failedToLoadProducts()
	{
		this.isPurchaseCycleCompleted_ = true;
		this.purchaseConsumeCycleCompleted_ = true;
		this.isNewBuyItem_ = false;
		Debug.Log("  Products loading failed");
		if (this.delegate_ != null)
		{
			this.delegate_.inAppFailedForIdentifier();
			this.delegate_ = null;
		}
		this.dialogTitle = ELLocaleManager.EL_LOCAL_VALUE_CHAR("Error !!!");
		this.dialogMessage = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.KG_L_INAPP_PRODUCT_LOAD_FAILED);
		this.showErrorDialogAlert();
	}

	/// <summary>
	/// Stores the transaction, marks the award as paid and opens the consume cycle. It then runs
	/// updatePurchasesOnSuccess, which bumps the in-app count and resumes posting; no coins or gems
	/// are credited here.
	/// </summary>
	public void productConsumedSuccessfully(ELInAppCTransaction transaction)
	{
		this.isPurchasedCurrency_ = true;
		this.currInAppTransaction_ = transaction;
		this.currentProductIdentifier = transaction.getProductIdentifier();
		this.purchaseConsumeCycleCompleted_ = false;
		this.authenticatePurchaseOnServer();
		Debug.Log("  productConsumedSuccessfully()");
		this.updatePurchasesOnSuccess();
	}

	public void authenticatePurchaseOnServer()
	{
	}

	public void failedToRestoreProduct()
	{
		Debug.Log(" failedToRestoreProduct");
		this.isPurchaseCycleCompleted_ = true;
		this.purchaseConsumeCycleCompleted_ = true;
		this.isNewBuyItem_ = false;
		if (this.delegate_ != null)
		{
			this.delegate_.inAppRestoreFailed();
			this.delegate_ = null;
		}
	}

	/// <summary>
	/// The multiplier pack is restored whenever the identifier matches that manager's package id,
	/// even without a delegate. The cycle is closed and the delegate told only when shouldRemove is
	/// set, so only the callback flagged that way ends a restore.
	/// </summary>
	public void productRestoredSuccessfully(string transaction, bool shouldRemove)
	{
		Debug.Log(" productRestoredSuccessfully :  " + transaction);
		if (string.Compare(transaction, SCGameState.sharedGameState(true).getMultiplicationOfferManager().getPackageBunddleIdentifier()) == 0)
		{
			SCGameState.sharedGameState(true).getMultiplicationOfferManager().restoreMultiplierPack();
		}
		if (this.delegate_ != null && shouldRemove)
		{
			this.isPurchaseCycleCompleted_ = true;
			this.purchaseConsumeCycleCompleted_ = true;
			this.isNewBuyItem_ = false;
			this.delegate_.inAppRestoreSuccess();
			this.delegate_ = null;
		}
	}

	/// <summary>
	/// Closes both cycles, then notifies and drops the delegate.
	/// </summary>
	public void failedToConsumeProduct(ELInAppCTransaction transaction)
	{
		this.isPurchaseCycleCompleted_ = true;
		this.purchaseConsumeCycleCompleted_ = true;
		this.isNewBuyItem_ = false;
		if (this.delegate_ != null)
		{
			this.delegate_.inAppFailedForIdentifier();
			this.delegate_ = null;
		}
	}

	/// <summary>
	/// Replaces any pending coin amount and credits it at once; updateCoins zeroes it afterwards.
	/// </summary>
	public void onAddCoins(int coins)
	{
		this.coins_ = coins;
		this.updateCoins();
	}

	public void onAddGems(int gems)
	{
		this.gems_ = gems;
		this.updateGems();
	}

	/// <summary>
	/// A currency type containing "Gems" sets only gems_, and any other type sets only coins_.
	/// Nothing is credited here: the award is only staged as paid, and a later verification success
	/// can credit it through updateCurrency.
	/// </summary>
	public void awardCurrency(ELInAppCTransaction transaction)
	{
		Debug.Log(" awardCurrency");
		this.logItems();
		this.currInAppTransaction_ = transaction;
		this.currentProductIdentifier = transaction.getProductIdentifier();
		if (transaction.getCurrencyType().LastIndexOf("Gems") != -1)
		{
			this.gems_ = transaction.getCurrency();
			this.coins_ = 0;
			this.bonus_ = string.Empty;
		}
		else
		{
			this.gems_ = 0;
			this.bonus_ = string.Empty;
			this.coins_ = transaction.getCurrency();
		}
		this.isPurchasedCurrency_ = true;
		this.awardCurrencyMsg_ = transaction.getDisplayMsg();
		this.purchaseConsumeCycleCompleted_ = false;
		this.authenticatePurchaseOnServer();
	}

	/// <summary>
	/// Unlike awardCurrency, this credits right away with isPurchasedCurrency_ false, so
	/// updateCurrency takes the plain gem or coin branch instead of the item lookup.
	/// </summary>
	public void awardFreeCurrency(ELInAppCTransaction transaction)
	{
		Debug.Log(" awardFreeCurrency ");
		this.purchaseConsumeCycleCompleted_ = false;
		this.currInAppTransaction_ = transaction;
		this.currentProductIdentifier = transaction.getProductIdentifier();
		if (transaction.getCurrencyType().LastIndexOf("Gems") != -1)
		{
			this.gems_ = transaction.getCurrency();
			this.coins_ = 0;
			this.bonus_ = string.Empty;
		}
		else
		{
			this.gems_ = 0;
			this.coins_ = transaction.getCurrency();
			this.bonus_ = string.Empty;
		}
		this.isPurchasedCurrency_ = false;
		this.awardCurrencyMsg_ = transaction.getDisplayMsg();
		this.updateCurrency();
	}

	/// <summary>
	/// When both amounts are positive, updateCurrency credits only the gems because it checks gems
	/// first. For example, coins 100 and gems 5 credits 5 gems.
	/// </summary>
	public void awardFreeCurrency(int coins, int gems, string msg)
	{
		Debug.Log(" awardFreeCurrency ");
		this.gems_ = gems;
		this.coins_ = coins;
		this.bonus_ = string.Empty;
		this.awardCurrencyMsg_ = msg;
		this.isPurchasedCurrency_ = false;
		this.updateCurrency();
	}

	/// <summary>
	/// Picks one amount and type and credits it. A paid award uses the current product's item: a
	/// coin item credits coins_ after any bonus offer, and a gem item credits gems_. A free award
	/// prefers gems over coins. If the item is not found, or the amount is zero, num stays 0.
	/// coins_ and gems_ are left set so scRequestSucess can show them.
	/// </summary>
	public void updateCurrency()
	{
		int num = 0;
		string eSCurrencyType = "INAPPCOINS";
		kGPremiumItemType kGPremiumItemType = kGPremiumItemType.kItemCoin;
		SCUser user = SCGameState.sharedGameState(true).getUser();
		SCUserState userStats = SCGameState.sharedGameState(true).getUserStats();
		if (this.isPurchasedCurrency_)
		{
			SCVGInAppItem inAppItem = this.getInAppItem(this.currentProductIdentifier);
			if (inAppItem != null)
			{
				kGPremiumItemType = inAppItem.getPremiumItemType();
				string bundleIdentifier = inAppItem.getBundleIdentifier();
				SCInAppOfferModel offerDataForInAppItemR = SCInAppOffersManager.sharedInstance().getOfferDataForInAppItemR(inAppItem);
				if (kGPremiumItemType == kGPremiumItemType.kItemCoin && this.coins_ > 0)
				{
					num = this.coins_;
					// The purchased-coin maximum is recorded from the amount before any bonus is
					// applied.
					userStats.updateMaxPurchasedCoins(num);
					if (offerDataForInAppItemR.getOfferType() == kInAppOfferType.kOfferTypeBonus)
					{
						int offerRate = offerDataForInAppItemR.getOfferRate();
						num = (int)SCUtil.getInAppBonusAmount(num, offerRate);
						// coins_ is overwritten with the bonus-adjusted amount, so the later
						// credit dialog shows what was actually added.
						this.coins_ = num;
					}
				}
				else if (kGPremiumItemType == kGPremiumItemType.kItemGem && this.gems_ > 0)
				{
					num = this.gems_;
				}
			}
		}
		else if (this.gems_ > 0)
		{
			num = this.gems_;
			kGPremiumItemType = kGPremiumItemType.kItemGem;
			eSCurrencyType = "INAPPGEMS";
		}
		else if (this.coins_ > 0)
		{
			num = this.coins_;
			kGPremiumItemType = kGPremiumItemType.kItemCoin;
			eSCurrencyType = "INAPPCOINS";
		}
		SCMainController.sharedMainController(true).updateAndLogCurrency(num, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType, "INAPPGEMS", string.Empty);
		if (this.delegate_ != null)
		{
			this.delegate_.inAppSuccessForIdentifierBeforeForcePost();
		}
		SCControlLayer.sharedControlLayer(true).updatePlayerHud(0f);
		SCGameState.sharedGameState(true).resumePosting();
	}

	/// <summary>
	/// Only a positive amount does anything. It is credited, added to the user's purchased coins,
	/// the HUD is refreshed, posting is resumed and a forced state post is requested before the
	/// amount is zeroed.
	/// </summary>
	public void updateCoins()
	{
		if (this.coins_ > 0)
		{
			SCUser user = SCGameState.sharedGameState(true).getUser();
			SCUserState userStats = SCGameState.sharedGameState(true).getUserStats();
			userStats.updateMaxPurchasedCoins(this.coins_);
			SCMainController.sharedMainController(true).updateAndLogCurrency(this.coins_, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemCoin, "INAPPCOINS", string.Empty);
			user.updatePurchasedCoins(kGArithmaticOperationType.kGArithmaticAdd, this.coins_);
			SCControlLayer.sharedControlLayer(true).updatePlayerHud(0f);
			SCGameState.sharedGameState(true).resumePosting();
			this.forcePostGameState();
			this.coins_ = 0;
		}
	}

	/// <summary>
	/// Same as updateCoins for gems, but it does not update purchased-coin stats and does not force
	/// a state post.
	/// </summary>
	public void updateGems()
	{
		if (this.gems_ > 0)
		{
			SCUser user = SCGameState.sharedGameState(true).getUser();
			SCUserState userStats = SCGameState.sharedGameState(true).getUserStats();
			SCMainController.sharedMainController(true).updateAndLogCurrency(this.gems_, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemGem, "INAPPGEMS", string.Empty);
			SCControlLayer.sharedControlLayer(true).updatePlayerHud(0f);
			SCGameState.sharedGameState(true).resumePosting();
			this.gems_ = 0;
		}
	}

	/// <summary>
	/// Wraps the bare identifier in a new transaction holding only the product id and runs the
	/// consume path, which already calls updatePurchasesOnSuccess once. Starter-pack items also
	/// notify the starter pack manager. The delegate gets a purchase-success call; with no
	/// delegate, updatePurchasesOnSuccess runs here instead.
	/// </summary>
	public void productPurchasedSuccessfully(string transaction)
	{
		this.currentProductIdentifier = transaction;
		ELInAppCTransaction eLInAppCTransaction = new ELInAppCTransaction();
		eLInAppCTransaction.setProductIdentifier(transaction);
		this.productConsumedSuccessfully(eLInAppCTransaction);
		SCVGInAppItem inAppItem = this.getInAppItem(this.currentProductIdentifier);
		if (inAppItem != null && inAppItem.getPremiumItemType() == kGPremiumItemType.kItemStarterPack)
		{
			Debug.Log("  productPurchasedSuccessfully() 2");
			SCGameState.sharedGameState(true).getStarterPackManager().inAppSuccessForIdentifier();
		}
		if (this.delegate_ != null)
		{
			Debug.Log("  productPurchasedSuccessfully is called");
			this.delegate_.inAppPurchaseSuccessForIdentifier();
		}
		else
		{
			this.updatePurchasesOnSuccess();
		}
	}

	public void updatePurchasesOnSuccess()
	{
		if (this.delegate_ != null)
		{
			this.delegate_.inAppSuccessForIdentifierBeforeForcePost();
		}
		SCGameState.sharedGameState(true).getUserStats().incrementInappCount();
		SCGameState.sharedGameState(true).resumePosting();
	}

	/// <summary>
	/// While a post is in progress or posting is disabled, this schedules a retry one second later.
	/// Because each retry calls back into this method, retries continue every second until posting
	/// is possible. Paid awards use the post that also updates in-app status when the config asks
	/// for in-app authentication.
	/// </summary>
	public void forcePostGameState()
	{
		if (SCGameState.sharedGameState(true).getGameStateHandler().getPostInProgress() || SCGameState.sharedGameState(true).isPostingDisabled())
		{
			Debug.Log("  forcePostGameState() inProgress");
			this.secondRootForForcePostGameState();
		}
		else
		{
			Debug.Log("  forcePostGameState() posting");
			if (this.isPurchasedCurrency_ && VGGameConfig.sharedInstance().shouldAuthenticateInApp())
			{
				SCGameState.sharedGameState(true).getGameStateHandler().forcePostGameStateAndUpdateInappStatus(this, true);
			}
			else
			{
				SCGameState.sharedGameState(true).getGameStateHandler().forcePostGameState(this, true);
			}
		}
	}

	private void unsechaduleSelector()
	{
		this.delegate_ = null;
	}

	/// <summary>
	/// Runs the retry as a coroutine on the MEC timing system.
	/// </summary>
	private void secondRootForForcePostGameState()
	{
		Debug.Log("  secondRootForForcePostGameState()");
		Timing.RunCoroutine(this.retryForcePostGameState());
	}

	private IEnumerator<float> retryForcePostGameState()
	{
		yield return Timing.WaitForSeconds(1f);
		this.forcePostGameState();
	}

	/// <summary>
	/// Closes both cycles and notifies the delegate but keeps it set.
	/// </summary>
	public void failedToPurchaseProduct(string transaction)
	{
		this.isPurchaseCycleCompleted_ = true;
		this.purchaseConsumeCycleCompleted_ = true;
		this.isNewBuyItem_ = false;
		if (this.delegate_ != null)
		{
			this.delegate_.inAppFailedForIdentifier();
		}
	}

	public void inAppShowProgress()
	{
		Debug.Log("  Show Progress");
	}

	public void inAppHideProgress()
	{
		Debug.Log("  Hide Progress");
	}

	/// <summary>
	/// Full reset: drops the delegate and marks no buy or cycle in flight.
	/// </summary>
	public void setDelegateNil()
	{
		this.delegate_ = null;
		this.isNewBuyItem_ = false;
		this.isPurchaseCycleCompleted_ = true;
		this.purchaseConsumeCycleCompleted_ = true;
	}

	/// <summary>
	/// Builds a new array on each call, with one single-entry map per stored id under
	/// KEY_TRANSACTION_DATA_ID. It is empty when no ids were collected.
	/// </summary>
	public ELArray getAuthenticatedTransactionIdsArrayR()
	{
		ELArray eLArray = new ELArray();
		for (int i = 0; i < this.transactionIdArray_.count(); i++)
		{
			ELMap eLMap = new ELMap();
			eLMap.setKeyValue(Constants.KEY_TRANSACTION_DATA_ID, this.transactionIdArray_.getValueAtIndex(i));
			eLArray.addValue(eLMap);
		}
		return eLArray;
	}

	public void logItems()
	{
		if (this.inAppGemsItems != null)
		{
			ELArray allKeysN = this.inAppGemsItems.getAllKeysN();
			int num = allKeysN.count();
			for (int i = 0; i < num; i++)
			{
				string stringValueAtIndex = allKeysN.getStringValueAtIndex(i, string.Empty);
				if (string.Compare(stringValueAtIndex, string.Empty) != 0)
				{
					SCVGInAppItem sCVGInAppItem = (SCVGInAppItem)this.inAppGemsItems.getValueForKey(stringValueAtIndex);
				}
			}
		}
	}

	/// <summary>
	/// Runs after a successful post. It finishes the wrapper's buy, then shows the credit dialog if
	/// an amount is pending, and that dialog zeroes the amounts and closes the cycles. Next it
	/// notifies the delegate without dropping it, logs analytics when the item and transaction are
	/// known, and restarts the post mechanism.
	/// </summary>
	public void scRequestSucess(VGRequestHandler aRequestHandler)
	{
		string eSCurrencyType = string.Empty;
		Debug.Log(" InApp Posting success.");
		ELInAppCWrapper.sharedInstance().finishProductBuy();
		SCVGInAppItem inAppItem = this.getInAppItem(this.currentProductIdentifier);
		this.isNewBuyItem_ = false;
		if (this.coins_ > 0 || this.gems_ > 0)
		{
			if (this.awardCurrencyMsg_.Length == 0)
			{
				int num = 0;
				string text = null;
				if (this.gems_ > 0)
				{
					num = this.gems_;
					text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("GEMS");
				}
				else if (this.coins_ > 0)
				{
					num = this.coins_;
					text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("COINS_TEXT");
				}
				// Gems take precedence over coins. For example, gems_ 50 gives the localized
				// credit text, then " 50 ", then the localized gems word.
				string dialogMessage = ELLocaleManager.EL_LOCAL_VALUE_CHAR("INAPP_CREDIT_MSG") + " " + num + " " + text;
				this.dialogMessage = dialogMessage;
			}
			else
			{
				this.dialogMessage = this.awardCurrencyMsg_;
			}
			this.showMessageDialogAlert();
			this.transactionIdArray_.emptyVector();
		}
		eSCurrencyType = "GEMS";
		string text2 = Constants.ANALYTICS_LOG_EVID_INAPPGEMS;
		// When a delegate is set, gem purchases are logged under the second gem event id.
		if (this.delegate_ != null)
		{
			if (this.delegate_ != null)
			{
				text2 = Constants.ANALYTICS_LOG_EVID_INAPPGEMS2;
				eSCurrencyType = "GEMS2";
			}
			this.delegate_.inAppSuccessForIdentifier();
		}
		if (inAppItem != null && this.currInAppTransaction_ != null)
		{
			kGPremiumItemType premiumItemType = inAppItem.getPremiumItemType();
			string text3;
			if (premiumItemType == kGPremiumItemType.kItemCoin)
			{
				text3 = Constants.ANALYTICS_LOG_EVID_INAPPCOINS;
			}
			else if (premiumItemType == kGPremiumItemType.kItemGem)
			{
				text3 = Constants.ANALYTICS_LOG_EVID_INAPPGEMS;
			}
			else
			{
				text3 = Constants.ANALYTICS_LOG_EVID_INAPPSTARTERPACK;
			}
			SCInAppOfferModel offerDataForInAppItemR = SCInAppOffersManager.sharedInstance().getOfferDataForInAppItemR(inAppItem);
			double num2 = inAppItem.getDefaultPrice();
			// A sale offer replaces the default price with the price for the offer rate.
			if (offerDataForInAppItemR.getOfferType() == kInAppOfferType.kOfferTypeSale)
			{
				int offerRate = offerDataForInAppItemR.getOfferRate();
				num2 = inAppItem.getOfferValueForRate(offerRate);
			}
			if (this.isPurchasedCurrency_)
			{
				bool flag = false;
				if (premiumItemType == kGPremiumItemType.kItemCoin)
				{
					SCAnalyticsManager.sharedSCAnalyticsManager(true).logInApp(Constants.ANALYTICS_LOG_EVID_INAPPCOINS + inAppItem.getBundleIdentifier() + true);
					flag = true;
					eSCurrencyType = "COINS";
				}
				else if (premiumItemType == kGPremiumItemType.kItemGem)
				{
					SCAnalyticsManager.sharedSCAnalyticsManager(true).logInApp(text2 + inAppItem.getBundleIdentifier() + false);
					flag = true;
				}
				else if (premiumItemType == kGPremiumItemType.kItemStarterPack)
				{
					SCStarterPackModel starterPackModel = SCGameState.sharedGameState(true).getStarterPackManager().getStarterPackModel();
					if (starterPackModel != null)
					{
						ELArray getItemKeys = starterPackModel.getGetItemKeys();
						ELArray itemKeyCount = starterPackModel.getItemKeyCount();
						int intValueAtIndex = itemKeyCount.getIntValueAtIndex(0, 0);
						int intValueAtIndex2 = itemKeyCount.getIntValueAtIndex(1, 0);
						string stringValueAtIndex = getItemKeys.getStringValueAtIndex(2, string.Empty);
						SCAnalyticsManager.sharedSCAnalyticsManager(true).logInApp(Constants.ANALYTICS_LOG_EVID_INAPPSTARTERPACK + inAppItem.getBundleIdentifier() + intValueAtIndex + intValueAtIndex2 + stringValueAtIndex);
						flag = true;
						eSCurrencyType = "STARTER_PACK_GEMS";
					}
				}
			}
			// The starter pack manager is notified for starter-pack items whether or not the award
			// was paid.
			if (premiumItemType == kGPremiumItemType.kItemStarterPack)
			{
				SCGameState.sharedGameState(true).getStarterPackManager().inAppSuccessForIdentifier();
			}
		}
		SCGameState.sharedGameState(true).stopPostMechanism();
		SCGameState.sharedGameState(true).startPostMechanism();
	}

	/// <summary>
	/// Hides progress, closes both cycles, and notifies and drops the delegate.
	/// </summary>
	public void scRequestFailed(VGRequestHandler aRequestHandler, int astatusCode)
	{
		this.inAppHideProgress();
		this.isNewBuyItem_ = false;
		Debug.Log(" InApp Posting failed.");
		this.isPurchaseCycleCompleted_ = true;
		this.purchaseConsumeCycleCompleted_ = true;
		if (this.delegate_ != null)
		{
			this.delegate_.inAppFailedForIdentifier();
			this.delegate_ = null;
		}
	}

	/// <summary>
	/// An abort is handled as a failure with no handler and status 0.
	/// </summary>
	public void scRequestAbort()
	{
		Debug.Log(" InApp scRequestAbort.");
		this.scRequestFailed(null, 0);
	}

	/// <summary>
	/// A verification success records a transaction id, using the order id or, when that is empty,
	/// "&lt;timestamp&gt;.&lt;userId&gt;" (for example "12345.u9"). It then credits through
	/// updateCurrency when the config check is set, or otherwise only bumps the count and resumes
	/// posting. Completion-tag replies do nothing.
	/// </summary>
	private void vgRequestSucess(VGRequestHandler aRequestHandler)
	{
		if (aRequestHandler.getTag() == this.INAPP_VERIFY_TAG)
		{
			Debug.Log(" authentication on server success");
			this.isPurchasedCurrency_ = true;
			if (this.currInAppTransaction_ != null)
			{
				string text = this.currInAppTransaction_.getOrderId();
				if (string.IsNullOrEmpty(text))
				{
					text = this.currInAppTransaction_.getTransactionTimeStamp().ToString() + "." + SCGameState.sharedGameState(true).getUser().getUserId();
				}
				this.transactionIdArray_.addValue(new ELString(text));
			}
			if (VGGameConfig.sharedInstance().isMunerisIntegrated())
			{
				this.updateCurrency();
			}
			else
			{
				this.updatePurchasesOnSuccess();
			}
			Debug.Log("  productConsumedSuccessfully()");
		}
		else if (aRequestHandler.getTag() == this.INAPP_COMPLETE_TAG)
		{
		}
		else
		{
			Debug.Log(" vgRequestSucess() called");
		}
	}

	/// <summary>
	/// For verification failures with status 1018, the transaction id and state are read from the
	/// response's "action_data" map. A missing response, map or key leaves the id empty and the
	/// state None. Any other status marks a restart, drops the delegate without notifying it, and
	/// sets connection-lost error text.
	/// </summary>
	private void vgRequestFailed(VGRequestHandler aRequestHandler, int astatusCode)
	{
		if (aRequestHandler.getTag() == this.INAPP_VERIFY_TAG)
		{
			if (this.isNewBuyItem_)
			{
				this.inAppHideProgress();
				this.isNewBuyItem_ = false;
			}
			if (astatusCode == 1018)
			{
				VGResponse response = aRequestHandler.getResponse();
				string text = string.Empty;
				kSCTransactionState kSCTransactionState = kSCTransactionState.kSCTransactionStateNone;
				if (response != null)
				{
					ELMap responseMap = response.getResponseMap();
					if (responseMap != null)
					{
						ELMap eLMap = (ELMap)responseMap.getValueForKey("action_data");
						if (eLMap != null)
						{
							text = eLMap.getStringValueForKey(Constants.KEY_TRANSACTION_DATA_ID, string.Empty);
							// The state arrives as a string and is parsed to an int, with "0" used
							// when the key is absent.
							kSCTransactionState = (kSCTransactionState)int.Parse(eLMap.getStringValueForKey(Constants.KEY_TRANSACTION_DATA_STATE, "0"));
						}
					}
				}
				if (kSCTransactionState == kSCTransactionState.kSCTransactionStatePending)
				{
					if (string.IsNullOrEmpty(text))
					{
						this.transactionIdArray_.addValue(new ELString(text));
						if (VGGameConfig.sharedInstance().isMunerisIntegrated())
						{
							this.updateCurrency();
						}
						else
						{
							this.updatePurchasesOnSuccess();
						}
					}
				}
				else
				{
					// Any non-pending state closes both cycles, notifies and drops the delegate,
					// sets the error text by state, and finishes the wrapper's buy.
					this.isPurchaseCycleCompleted_ = true;
					this.purchaseConsumeCycleCompleted_ = true;
					if (this.delegate_ != null)
					{
						this.delegate_.inAppFailedForIdentifier();
						this.delegate_ = null;
					}
					if (kSCTransactionState == kSCTransactionState.kSCTransactionStateInvalid)
					{
						this.dialogMessage = "Transaction authentication failed!";
					}
					else
					{
						this.dialogMessage = "This transaction has already been consumed";
					}
					this.dialogTitle = ELLocaleManager.EL_LOCAL_VALUE_CHAR("Error !!!");
					ELInAppCWrapper.sharedInstance().finishProductBuy();
				}
			}
			else
			{
				this.isRestartGame_ = true;
				this.delegate_ = null;
				this.isPurchaseCycleCompleted_ = true;
				this.purchaseConsumeCycleCompleted_ = true;
				this.dialogTitle = ELLocaleManager.EL_LOCAL_VALUE_CHAR("Error !!!");
				this.dialogMessage = ELLocaleManager.EL_LOCAL_VALUE_CHAR("NETWORK_MESSAGE_CONNECTION_LOST");
			}
		}
		else if (aRequestHandler.getTag() == this.INAPP_COMPLETE_TAG)
		{
			this.isPurchaseCycleCompleted_ = true;
			this.purchaseConsumeCycleCompleted_ = true;
		}
		else
		{
			this.isPurchaseCycleCompleted_ = true;
			this.purchaseConsumeCycleCompleted_ = true;
		}
	}

	/// <summary>
	/// On a dialog tagged 1, button 0 retries the current product with the same delegate. Any other
	/// dialog reports success to the delegate if one is set.
	/// </summary>
	public void clickButtonAtIndex(int buttonIndex, ELDialogView pSenderObject)
	{
		this.isNewBuyItem_ = false;
		this.hideDialogAlert();
		if (pSenderObject.tag == 1)
		{
			if (buttonIndex == 0)
			{
				this.buyItem(this.currentProductIdentifier, this.delegate_);
			}
		}
		else if (this.delegate_ != null)
		{
			this.delegate_.inAppSuccessForIdentifier();
		}
	}

	public void inAppFlowStarted()
	{
		Debug.Log(" inAppFlowStarted() called");
	}

	public void inAppFlowEnded()
	{
		this.onInappEnd();
		Debug.Log("  inAppFlowEnded");
	}

	private void onInappEnd()
	{
		Debug.Log(" onInappEnd() called");
	}

	/// <summary>
	/// True when no purchase or consume cycle is in flight; it is cleared by buyItem,
	/// restorePurchases and the consume or award paths.
	/// </summary>
	public bool getPurchaseConsumeCycleCompleted()
	{
		return this.purchaseConsumeCycleCompleted_;
	}
}
