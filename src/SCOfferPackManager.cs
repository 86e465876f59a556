/*
 * Manages a time-limited bundle offer of coins, gems and five items, following the same pattern as
 * the multiplier offer. SCOfferPackMeta holds the server-configured terms, and
 * checkAndPersistOfferPackModel copies them into an SCOfferPackModel stamped with server time and
 * registers it with the delta manager. The manager derives visibility and remaining time from that
 * model. When the offer runs out, and after a successful purchase, control passes to the
 * multiplier manager's checkAndPersistMultiPackModel so the multiplier offer can start. A purchase
 * grants the model's currencies and items while posting is paused, then closes the offer UI.
 */
using System;
using UnityEngine;

public class SCOfferPackManager:ELObject
{
	public SCInAppOverlayDelegate SCInAppOverlayDelegate_;

	SCOfferPackMeta offerPackMeta_;

	SCOfferPackModel offerPackModel_;

	/// <summary>
	/// Hands off to the multiplier offer, whose check returns early when a multiplier status is
	/// stored, the mode is not story, or a multiplier model already exists.
	/// </summary>
	private void populateNextOffer(){
		SCGameState.sharedGameState(true).getMultiplicationOfferManager().checkAndPersistMultiPackModel();
	}

	private void loadMetaModelFromServerJson( ){
		ELMap metaMap = SCGameConstants.sharedGameConstants(true).getOfferPackMap();

		offerPackMeta_ = new SCOfferPackMeta();
		offerPackMeta_.populate(metaMap);
	}

	private void loadOfferPackModelFromServer(ELMap offerPackMap){
		if(offerPackMap != null && offerPackMap.count() > 0){
			offerPackModel_ = new SCOfferPackModel();
			offerPackModel_.populate(offerPackMap);
		}
	}

	/// <summary>
	/// An unset status reads as 3, which is the only value that allows showing, and 4 or 5 hide the
	/// offer. Showing also requires a model with time left. The multiplier offer checks this result
	/// and shows itself only when it is false.
	/// </summary>
	public bool shouldShowOfferPack(){
		int key = ELUserDefaults.sharedInstance().getIntForKey(Constants.OFFER_PACK_KEY_STATUS, 3);
		if(key == 5 || key == 4){
			return false;
		}
		if(offerPackModel_ != null){
			int offerTime = (int)getPackageRemainingTime();
			if(offerTime > 0 && key == 3){
				return true;
			}
		}
		return false;
	}

	public bool checkAndPersistOfferPackModel(){
		// The default -1 means no status is stored, and any stored value blocks creating a new
		// model.
		int status = ELUserDefaults.sharedInstance().getIntForKey(Constants.OFFER_PACK_KEY_STATUS, -1);
		if(status != -1){
			return false;
		}
		Debug.Log("1");
		SCGameState gameState = SCGameState.sharedGameState(true);
		if(gameState.getGameMode() != sc_kGameMode.sc_kGameModeStory) {
			return false;
		}
		Debug.Log("2");
		if(offerPackModel_ != null){
			return false;
		}
		Debug.Log("3");
		if(offerPackMeta_ != null){
			bool isEnabled = offerPackMeta_.isEnable();
			Debug.Log("4");
			if(!isEnabled){
				return false;
			}
			// Assigned before validation, so the field stays non-null even when populate fails,
			// and later calls return at the null check above.
			offerPackModel_ = new SCOfferPackModel();
			long startTime = VGGameLoader.sharedInstance().getServerTime();
			// The cid is built from the start time, so server time 1500 gives offer_pack_1500, and
			// populate rejects an empty cid.
			string cid = "offer_pack_"+startTime;

			ELMap modelMap = new ELMap();
			modelMap.setKeyValue("cid", new ELString(cid));
			modelMap.setKeyValue(Constants.OFFER_PACK_GEMS, new ELInt(offerPackMeta_.getGems()));
			modelMap.setKeyValue(Constants.OFFER_PACK_COINS, new ELInt(offerPackMeta_.getCoins()));
			modelMap.setKeyValue(Constants.OFFER_PACK_ITEM_1_KEY, new ELString(offerPackMeta_.getItem1key()));
			modelMap.setKeyValue(Constants.OFFER_PACK_ITEM_2_KEY, new ELString(offerPackMeta_.getItem2key()));
			modelMap.setKeyValue(Constants.OFFER_PACK_ITEM_3_KEY, new ELString(offerPackMeta_.getItem3key()));
			modelMap.setKeyValue(Constants.OFFER_PACK_ITEM_4_KEY, new ELString(offerPackMeta_.getItem4key()));
			modelMap.setKeyValue(Constants.OFFER_PACK_ITEM_5_KEY, new ELString(offerPackMeta_.getItem5key()));
			modelMap.setKeyValue(Constants.OFFER_PACK_PRICE, new ELFloat(offerPackMeta_.getPackagePrice()));
			modelMap.setKeyValue(Constants.OFFER_PACK_BUNDLE_ID, new ELString(offerPackMeta_.getPackageBundleId()));
			modelMap.setKeyValue(Constants.OFFER_PACK_START_AT, new ELLong(startTime));
			// The expiry is a duration counted from startTime, not an absolute end time.
			modelMap.setKeyValue(Constants.OFFER_PACK_EXPIRE_AFTER, new ELLong(offerPackMeta_.getPackageExpireAfter()));
			
			bool success = offerPackModel_.populate(modelMap);
			if(success){
				putOfferPackInDelta();
			}
			return success;
		}
		
		return false;
	}
	
	public void putOfferPackInDelta(){
		if(offerPackModel_ != null) {
			SCDeltaManager.sharedDeltaManager(true).addObject(offerPackModel_, sc_kObjectType.sc_kObjectTypeOfferPackModel);
		}
	}
	
	/// <summary>
	/// Returns the expiry minus the elapsed time. Example: start 2000, server time 2100 and expiry
	/// 300 return 200. Once the elapsed time exceeds the expiry, the method returns 0 and calls
	/// populateNextOffer, and it does so on each such call.
	/// </summary>
	public long getPackageRemainingTime(){
        if(offerPackModel_ != null){


            long currentTime = VGGameLoader.sharedInstance().getServerTime();
            long offerStartTime = offerPackModel_.getPackageStartAt();
            long timePassedSinceStarted = currentTime - offerStartTime;
            long offerExpiresAfter = offerPackModel_.getPackageExpireAfter();

            if(timePassedSinceStarted <= offerExpiresAfter)
            {
                return (offerExpiresAfter - timePassedSinceStarted);
            }
            else
            {
                populateNextOffer();
            }
        }
        return 0;
	}
	
	public SCOfferPackModel getOfferPackModel(){
		return offerPackModel_;
	}

	/// <summary>
	/// Removes the model from the delta manager only, and offerPackModel_ itself stays set.
	/// </summary>
	public void deleteOfferPAckFromUserState(){
		if(offerPackModel_ != null){
			SCDeltaManager.sharedDeltaManager(true).removeObject(offerPackModel_, sc_kObjectType.sc_kObjectTypeOfferPackModel);
		}
	}

	public void purchaseOfferPack(){
		if(offerPackModel_ != null){
			string offerIdentifier = offerPackModel_.getPackageBundleId();
		}
	}

	/// <summary>
	/// Throws if no model is loaded. Each currency gets three updates: the maximum purchased total,
	/// a logged currency change tagged INAPPCOINS or INAPPGEMS, and the user's purchased balance,
	/// with gems going to updatePurchasedBucks. Posting is stopped before the in-app count, the HUD
	/// update and the five item grants, and resumed after them.
	/// </summary>
	public void addItemToUserState(){
		int coins = offerPackModel_.getCoins();
		int gems = offerPackModel_.getGems();
		string item1Key = offerPackModel_.getItem1Key();
		string item2Key = offerPackModel_.getItem2Key();
		string item3Key = offerPackModel_.getItem3Key();
		string item4Key = offerPackModel_.getItem4Key();
		string item5Key = offerPackModel_.getItem5Key();
		SCUser user = SCGameState.sharedGameState(true).getUser();
		SCUserState userState = SCGameState.sharedGameState(true).getUserStats();
		
		userState.updateMaxPurchasedCoins(coins);
		SCMainController.sharedMainController(true).updateAndLogCurrency(coins, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemCoin, "INAPPCOINS", "");
		user.updatePurchasedCoins(kGArithmaticOperationType.kGArithmaticAdd, coins);
		
		userState.updateMaxPurchasedGems(gems);
		SCMainController.sharedMainController(true).updateAndLogCurrency(gems, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemGem, "INAPPGEMS", "");
		user.updatePurchasedBucks(kGArithmaticOperationType.kGArithmaticAdd, gems);
		
		SCGameState.sharedGameState(true).getUserStats().incrementInappCount();
		SCGameState.sharedGameState(true).stopPosting();
		SCControlLayer.sharedControlLayer(true).updatePlayerHud(0.0f);
		
		// Each of the five item keys is added with the same arguments, and the model's populate
		// guarantees that none of them is empty.
		SCCentralStorageWrapper.sharedStorageWrapper(true).addItem(item1Key, 5, new Vector2(0.0f,0.0f), false, 1.0f);
		SCCentralStorageWrapper.sharedStorageWrapper(true).addItem(item2Key, 5, new Vector2(0.0f,0.0f), false, 1.0f);
		SCCentralStorageWrapper.sharedStorageWrapper(true).addItem(item3Key, 5, new Vector2(0.0f,0.0f), false, 1.0f);
		SCCentralStorageWrapper.sharedStorageWrapper(true).addItem(item4Key, 5, new Vector2(0.0f,0.0f), false, 1.0f);
		SCCentralStorageWrapper.sharedStorageWrapper(true).addItem(item5Key, 5, new Vector2(0.0f,0.0f), false, 1.0f);
		
		SCGameState.sharedGameState(true).resumePosting();
	}
	
	public void inAppSuccessForIdentifier(){
		inAppPurchaseSuccessForIdentifier();
	}
	
	public void inAppFailedForIdentifier(){

	}

	public void inAppSuccessForIdentifierBeforeForcePost(){
		inAppPurchaseSuccessForIdentifier();
	}

	/// <summary>
	/// Grants the items first, then starts the next offer, then closes the pop-up and hides the
	/// pack offer.
	/// </summary>
	public void inAppPurchaseSuccessForIdentifier(){
		addItemToUserState();
		populateNextOffer();
		SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
		SCControlLayer.sharedControlLayer(true).hidePackOffer();
	}


};

public class SCOfferPackMeta : ELObject
{
	int gems_;
	
	int coins_;
	
	string Item1_Key;
	
	string Item2_Key;
	
	string Item3_Key;
	
	string Item4_Key;
	
	string Item5_Key;
	
	string packageBundleId_;
	
	float packagePrice_;
	
	long packageExpireAfter_;
	
	bool isEnable_;
	
	int levelRequired_;

	/// <summary>
	/// A null or empty map leaves the fields at their type defaults. Missing gems, coins, price or
	/// expiry fall back to -1, and missing item or bundle keys fall back to empty strings, all of
	/// which make SCOfferPackModel.populate reject the copied terms. The required level defaults to
	/// 4.
	/// </summary>
	public void populate(ELMap starterPackMetaMap){
		if(starterPackMetaMap != null && starterPackMetaMap.count() > 0){
			gems_ = starterPackMetaMap.getIntValueForKey(Constants.OFFER_PACK_GEMS, -1);
			coins_ = starterPackMetaMap.getIntValueForKey(Constants.OFFER_PACK_COINS, -1);
			Item1_Key = starterPackMetaMap.getStringValueForKey(Constants.OFFER_PACK_ITEM_1_KEY, "");
			Item2_Key = starterPackMetaMap.getStringValueForKey(Constants.OFFER_PACK_ITEM_2_KEY, "");
			Item3_Key = starterPackMetaMap.getStringValueForKey(Constants.OFFER_PACK_ITEM_3_KEY, "");
			Item4_Key = starterPackMetaMap.getStringValueForKey(Constants.OFFER_PACK_ITEM_4_KEY, "");
			Item5_Key = starterPackMetaMap.getStringValueForKey(Constants.OFFER_PACK_ITEM_5_KEY, "");
			packagePrice_ = starterPackMetaMap.getFloatValueForKey(Constants.OFFER_PACK_PRICE, -1.0f);
			packageBundleId_ = starterPackMetaMap.getStringValueForKey(Constants.OFFER_PACK_BUNDLE_ID, "");
			packageExpireAfter_ = starterPackMetaMap.getLongValueForKey(Constants.OFFER_PACK_EXPIRE_AFTER, -1);
			levelRequired_ = starterPackMetaMap.getIntValueForKey(Constants.OFFER_PACK_KEY_LEVEL_REQUIRED, 4);
		}
	}

	public int getGems(){
		return gems_;
	}
	public int getCoins(){
		return coins_;
	}
	public string getItem1key(){
		return Item1_Key;
	}
	public string getItem2key(){
		return Item2_Key;
	}
	public string getItem3key(){
		return Item3_Key;
	}
	public string getItem4key(){
		return Item4_Key;
	}
	public string getItem5key(){
		return Item5_Key;
	}
	public float getPackagePrice(){
		return packagePrice_;
	}
	public string getPackageBundleId(){
		return packageBundleId_;
	}
	public long getPackageExpireAfter(){
		return packageExpireAfter_;
	}
	public bool isEnable(){
		return isEnable_;
	}
	public int getLevelRequired(){
		return levelRequired_;
	}
};

public class SCOfferPackModel : ELObject
{
	int gems_;
	
	int coins_;
	
	string Item1_Key_;
	
	string Item2_Key_;
	
	string Item3_Key_;
	
	string Item4_Key_;
	
	string Item5_Key_;
	
	string packageBundleId_;
	
	float packagePrice_;
	
	long packageStartAt_;

	long packageExpireAfter_;

	string cid_;

	/// <summary>
	/// Checks cid, gems, coins, the five item keys, price, bundle id, start and expiry in that
	/// order, returning false at the first failure and leaving earlier fields assigned. Gems and
	/// coins must be at least 0, the price above -1, the start above -99, the expiry above -1, and
	/// the strings non-empty. Example: gems 50 and coins 0 pass, but a missing coins key reads -1
	/// and fails. A null or empty map returns true with nothing set.
	/// </summary>
	public bool populate(ELMap offerPackModelMap){
		if(offerPackModelMap != null && offerPackModelMap.count() > 0){
			cid_ = offerPackModelMap.getStringValueForKey("cid",string.Empty);
			if(cid_.CompareTo(string.Empty) == 0){
				return false;
			}
			gems_ = offerPackModelMap.getIntValueForKey(Constants.OFFER_PACK_GEMS,-1);
			if(gems_ <= -1){
				return false;
			}
			coins_ = offerPackModelMap.getIntValueForKey(Constants.OFFER_PACK_COINS,-1);
			if(coins_ <= -1){
				return false;
			}
			Item1_Key_ = offerPackModelMap.getStringValueForKey(Constants.OFFER_PACK_ITEM_1_KEY,"");
			if(Item1_Key_.CompareTo("") == 0){
				return false;
			}
			Item2_Key_ = offerPackModelMap.getStringValueForKey(Constants.OFFER_PACK_ITEM_2_KEY,"");
			if(Item2_Key_.CompareTo("") == 0){
				return false;
			}
			Item3_Key_ = offerPackModelMap.getStringValueForKey(Constants.OFFER_PACK_ITEM_3_KEY,"");
			if(Item3_Key_.CompareTo("") == 0){
				return false;
			}
			Item4_Key_ = offerPackModelMap.getStringValueForKey(Constants.OFFER_PACK_ITEM_4_KEY,"");
			if(Item4_Key_.CompareTo("") == 0){
				return false;
			}
			Item5_Key_ = offerPackModelMap.getStringValueForKey(Constants.OFFER_PACK_ITEM_5_KEY,"");
			if(Item5_Key_.CompareTo("") == 0){
				return false;
			}
			packagePrice_ = offerPackModelMap.getFloatValueForKey(Constants.OFFER_PACK_PRICE, -1.0f);
			if(packagePrice_ <= -1){
				return false;
			}
			packageBundleId_ = offerPackModelMap.getStringValueForKey(Constants.OFFER_PACK_BUNDLE_ID,"");
			if(packageBundleId_.CompareTo("") == 0){
				return false;
			}
			packageStartAt_ = offerPackModelMap.getLongValueForKey(Constants.OFFER_PACK_START_AT, -99);
			if(packageStartAt_ <= -99){
				return false;
			}
			packageExpireAfter_ = offerPackModelMap.getLongValueForKey(Constants.OFFER_PACK_EXPIRE_AFTER, -1);
			if(packageExpireAfter_ <= -1){
				return false;
			}
		}
		return true;
	}

	public int getGems(){
		return gems_;
	}

	public int getCoins(){
		return coins_;
	}

	public string getItem1Key(){
		return Item1_Key_;
	}
	
	public string getItem2Key(){
		return Item2_Key_;
	}

	public string getItem3Key(){
		return Item3_Key_;
	}

	public string getItem4Key(){
		return Item4_Key_;
	}

	public string getItem5Key(){
		return Item5_Key_;
	}

	public float getPackagePrice(){
		return packagePrice_;
	}
	public string getPackageBundleId(){
		return packageBundleId_;
	}
	public long getPackageStartAt(){
		return packageStartAt_;
	}
	public long getPackageExpireAfter(){
		return packageExpireAfter_;
	}

	/// <summary>
	/// Writes every field that populate reads, cid included, so the map passes populate whenever
	/// the current fields do.
	/// </summary>
	public ELMap getMapR(){
		ELMap map = new ELMap();

		map.setKeyValue(Constants.OFFER_PACK_GEMS, new ELInt(gems_));
		map.setKeyValue(Constants.OFFER_PACK_COINS, new ELInt(coins_));
		map.setKeyValue(Constants.OFFER_PACK_ITEM_1_KEY, new ELString(Item1_Key_));
		map.setKeyValue(Constants.OFFER_PACK_ITEM_2_KEY, new ELString(Item2_Key_));
		map.setKeyValue(Constants.OFFER_PACK_ITEM_3_KEY, new ELString(Item3_Key_));
		map.setKeyValue(Constants.OFFER_PACK_ITEM_4_KEY, new ELString(Item4_Key_));
		map.setKeyValue(Constants.OFFER_PACK_ITEM_5_KEY, new ELString(Item5_Key_));
		map.setKeyValue(Constants.OFFER_PACK_PRICE, new ELFloat(packagePrice_));
		map.setKeyValue(Constants.OFFER_PACK_BUNDLE_ID, new ELString(packageBundleId_));
		map.setKeyValue(Constants.OFFER_PACK_START_AT, new ELLong(packageStartAt_));
		map.setKeyValue(Constants.OFFER_PACK_EXPIRE_AFTER, new ELLong(packageExpireAfter_));
		map.setKeyValue("cid", new ELString(cid_));
		return map;
	}
	/// <summary>
	/// Only the start moves, so the expiry duration is then measured from the new time.
	/// </summary>
	public void updateOfferStartTime(long pTime){
		packageStartAt_ = pTime;
	}
};
