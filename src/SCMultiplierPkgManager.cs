/*
 * Manages a time-limited multiplier purchase offer. SCMultiplierMeta holds the server-configured
 * terms, SCMultiplierModel holds the player's active copy with its own start time, and
 * SCMultiplierPkgManager connects the two. The meta is loaded from game constants first.
 * checkAndPersistMultiPackModel then copies its terms into a new model stamped with server time
 * and registers it with the delta manager, while loadMultiPackModelFromServer rebuilds a model
 * from a saved map. Visibility and expiry come from the model against server time, and the integer
 * under MULTIPLIER_KEY_STATUS records status 1 after purchase, restore or deletion and 2 after
 * expiry.
 */
using System;
using UnityEngine;

public class SCMultiplierMeta : ELObject
{
	public SCMultiplierMeta() : base()
	{
	}

	bool isEnable_;

	int multiFactor;

	int levelRequired_;

	float packagePrice_;

	long packageStartAt_;

	string packageBundleId_;

	long packageExpireAfter_;

/// <summary>
/// Copies offer terms from a server map, and a null or empty map leaves every field at its type
/// default. Missing keys fall back to values that a later model check rejects: factor 1, price -1,
/// empty bundle id and expiry -1. Start falls back to 0 and required level to 4.
/// </summary>
public void populate(ELMap mutiplierPackMetaMap){
		if (mutiplierPackMetaMap != null && mutiplierPackMetaMap.count() > 0) {
			packagePrice_ = mutiplierPackMetaMap.getFloatValueForKey(Constants.KEY_PRICE, -1.0f);
			multiFactor = mutiplierPackMetaMap.getIntValueForKey(Constants.MULTIPLIER_FACTOR, 1);
			packageBundleId_ = mutiplierPackMetaMap.getStringValueForKey(Constants.KEY_BUNDLE_ID, "");
			packageStartAt_ = mutiplierPackMetaMap.getLongValueForKey(Constants.MULTIPLIER_OFFER_STARTS, 0);
			levelRequired_ = mutiplierPackMetaMap.getIntValueForKey(Constants.OFFER_PACK_KEY_LEVEL_REQUIRED, 4);
            packageExpireAfter_ = mutiplierPackMetaMap.getLongValueForKey(Constants.MULTIPLIER_OFFER_ENDS, -1);
		}
	}

	public int getMulitpierFactor(){
		return multiFactor;
	}

    public long getPackageStartAt()
    {
		return packageStartAt_;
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

public class SCMultiplierModel : ELObject
{
	public SCMultiplierModel() : base()
	{

	}
	bool isEnable_;

	int multiFactor;

	int levelRequired_;

	float packagePrice_;

	long packageStartAt_;

	string packageBundleId_;

	long packageExpireAfter_;

	/// <summary>
	/// Returns false at the first invalid field, and fields read before it stay assigned. The
	/// factor must exceed 1, the price must be above -1, the bundle id must be non-empty and the
	/// expiry must be above -1; the start time is not checked. A null or empty map skips every
	/// check and returns true with nothing set. Example: a map with factor 3, price 0.99 and no
	/// expiry key reads expiry as -1 and returns false.
	/// </summary>
	public bool populate(ELMap mutiplierPackModelMap){
		if(mutiplierPackModelMap != null && mutiplierPackModelMap.count() > 0){
			multiFactor = mutiplierPackModelMap.getIntValueForKey(Constants.MULTIPLIER_FACTOR,1);
			if(multiFactor <= 1){
				return false;
			}
			packagePrice_ = mutiplierPackModelMap.getFloatValueForKey(Constants.KEY_PRICE, -1.0f);
			if(packagePrice_ <= -1){
				return false;
			}
			packageBundleId_ = mutiplierPackModelMap.getStringValueForKey(Constants.KEY_BUNDLE_ID, "");
			if (packageBundleId_.CompareTo("") == 0) {
				return false;
			}
            packageStartAt_ = mutiplierPackModelMap.getLongValueForKey(Constants.MULTIPLIER_OFFER_STARTS, 0);

            packageExpireAfter_ = mutiplierPackModelMap.getLongValueForKey(Constants.MULTIPLIER_OFFER_ENDS, -1);
			if(packageExpireAfter_ <= -1){
				return false;
			}
		}
		return true;
	}

	public int getMulitpierFactor(){
		return multiFactor;
	}

	public float getPackagePrice(){
		return packagePrice_;
	}

	public long getPackageStartAt(){
		return packageStartAt_;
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

	private int getLevelRequired(){
		return levelRequired_;
	}

	/// <summary>
	/// Writes the same five keys that populate reads, so populate accepts this map whenever the
	/// current fields pass its checks.
	/// </summary>
	public ELMap getMapR(){
		ELMap map = new ELMap();
		
		map.setKeyValue(Constants.KEY_PRICE, new ELFloat(packagePrice_));
		map.setKeyValue(Constants.MULTIPLIER_FACTOR, new ELInt(multiFactor));
		map.setKeyValue(Constants.KEY_BUNDLE_ID, new ELString(packageBundleId_));
		map.setKeyValue(Constants.MULTIPLIER_OFFER_STARTS, new ELLong(packageStartAt_));
		map.setKeyValue(Constants.MULTIPLIER_OFFER_ENDS, new ELLong(packageExpireAfter_));
		
		return map;
		
	}
	public void updateOfferStartTime(long pTime){
		packageStartAt_ = pTime;
	}


};

public class SCMultiplierPkgManager : MonoBehaviour
{
	SCMultiplierMeta multiPackMeta_;
	SCMultiplierModel multiPackModel_;

	/// <summary>
	/// Must run before addItemToUserState, which reads the factor from this meta.
	/// </summary>
	public void loadMetaModelFromServerJson( ){
		ELMap metaMap = SCGameConstants.sharedGameConstants(true).getMultiplierOfferMap();

		multiPackMeta_ = new SCMultiplierMeta();
		multiPackMeta_.populate(metaMap);
	}

	public void loadMultiPackModelFromServer(ELMap multiPackMap){
		if(multiPackMap != null && multiPackMap.count() > 0){
			multiPackModel_ = new SCMultiplierModel();
			multiPackModel_.populate(multiPackMap);
		}
	}

    /// <summary>
    /// An unset status reads as 0 here, so a freshly persisted model counts as showable, while
    /// statuses 1 and 2 hide the offer. The method returns true only when the status is 0, the
    /// general offer pack is not showing, a model exists and time remains. getPackageRemainingTime
    /// may itself store status 2 during this check.
    /// </summary>
    public bool shoulShowdMultiOfferPack()
    {
        int key = ELUserDefaults.sharedInstance().getIntForKey(Constants.MULTIPLIER_KEY_STATUS, 0);
        if(key == 1 || key == 2)
            return false;
        bool key2 = SCGameState.sharedGameState(true).getOfferPackManager().shouldShowOfferPack();
        if(key2 == false && multiPackModel_ != null)
        {
            int num = (int)getPackageRemainingTime();
            if(num > 0 && key == 0)
            {
                return true;
            }
        }

        return false;
    }

	public bool checkAndPersistMultiPackModel(){
		// The default -1 means no status was ever stored, and once any status is written no new
		// model is created here.
		int status = ELUserDefaults.sharedInstance().getIntForKey(Constants.MULTIPLIER_KEY_STATUS, -1);
		if(status != -1){
			return false;
		}
		
		SCGameState gameState = SCGameState.sharedGameState(true);
		if(gameState.getGameMode() != sc_kGameMode.sc_kGameModeStory) {
			return false;
		}
		
		if(multiPackModel_ != null){
			return false;
		}
		
		if(multiPackMeta_ != null && multiPackMeta_.isEnable()){
				
            // The model is assigned before populate runs, so it stays non-null even when
            // validation fails, and later calls then stop at the null check above.
            multiPackModel_ = new SCMultiplierModel();
			// The start comes from the current server time rather than from the meta's start
			// value, and the expiry below is copied as a duration counted from it.
			long startTime = VGGameLoader.sharedInstance().getServerTime();
			
			ELMap modelMap = new ELMap();
            modelMap.setKeyValue(Constants.MULTIPLIER_OFFER_STARTS, new ELLong(startTime));
            modelMap.setKeyValue(Constants.KEY_PRICE, new ELFloat(multiPackMeta_.getPackagePrice()));
            modelMap.setKeyValue(Constants.KEY_BUNDLE_ID, new ELString(multiPackMeta_.getPackageBundleId()));
            modelMap.setKeyValue(Constants.MULTIPLIER_FACTOR, new ELInt(multiPackMeta_.getMulitpierFactor()));
            modelMap.setKeyValue(Constants.MULTIPLIER_OFFER_ENDS, new ELLong(multiPackMeta_.getPackageExpireAfter()));

			bool success = multiPackModel_.populate(modelMap);
			if(success){
				putMutlitplierPackInDelta();
			}
			return success;
		}
		
		return false;
	}
	
	public void putMutlitplierPackInDelta(){
		if(multiPackModel_ != null) {
			SCDeltaManager.sharedDeltaManager(true).addObject(multiPackModel_, sc_kObjectType.sc_kObjectTypeMultiplierPackModel);
		}
	}
	
	/// <summary>
	/// Grants the factor and updates the HUD the same way a purchase does, but writes status 1 last
	/// and leaves pop-ups open.
	/// </summary>
	public void restoreMultiplierPack(){
		addItemToUserState();
		SCControlLayer.sharedControlLayer(true).checkAndshowMultiplierStar();
		SCControlLayer.sharedControlLayer(true).hideMultiplierOffer();
		ELUserDefaults.sharedInstance().setKeyValue(Constants.MULTIPLIER_KEY_STATUS, 1);
	}
	
	/// <summary>
	/// Subtracts the elapsed time from the expiry duration. Example: start 1000, server time 1300
	/// and expiry 600 give elapsed 300, so 300 is returned. At server time 1700 the elapsed time is
	/// 700, so status 2 is stored and 0 is returned. With no model the result is also 0.
	/// </summary>
	public long getPackageRemainingTime(){
        if(multiPackModel_ != null)
        {
            
            long currentTime = VGGameLoader.sharedInstance().getServerTime();
            long offerStartTime = multiPackModel_.getPackageStartAt();
            long timePassedSinceStarted = currentTime - offerStartTime;
            long offerExpiresAfter = multiPackModel_.getPackageExpireAfter();
            
            if(timePassedSinceStarted <= offerExpiresAfter)
            {
                return (offerExpiresAfter - timePassedSinceStarted);
            }
            else
            {
                ELUserDefaults.sharedInstance().setKeyValue(Constants.MULTIPLIER_KEY_STATUS, 2);
            }
        }
        return 0;
	}
	
	/// <summary>
	/// The meta's bundle id wins whenever a meta is loaded, even if a model exists, and the result
	/// is an empty string when neither is present.
	/// </summary>
	public string getPackageBunddleIdentifier(){
		if(multiPackMeta_ != null){
			return multiPackMeta_.getPackageBundleId();
		}else if(multiPackModel_ != null){
			return multiPackModel_.getPackageBundleId();
		}
		return "";
	}

	public SCMultiplierModel getMultiplierPackModel(){
		return multiPackModel_;
	}

	private void deleteMultiplierPackFromUserState(){
		if(multiPackModel_ != null){
            ELUserDefaults.sharedInstance().setKeyValue(Constants.MULTIPLIER_KEY_STATUS, 1);
			SCDeltaManager.sharedDeltaManager(true).removeObject(multiPackModel_, sc_kObjectType.sc_kObjectTypeMultiplierPackModel);
		}
	}
	
	public void purchaseMutlitplierPack(){
        if (multiPackModel_ != null)
        {
            string multIdentifer = multiPackModel_.getPackageBundleId();
        }
	}
		
	/// <summary>
	/// Applies the meta's factor, not the model's, and throws a NullReferenceException if the meta
	/// was never loaded.
	/// </summary>
	public void addItemToUserState(){
		int multiFactor = multiPackMeta_.getMulitpierFactor();
		SCUser user = SCGameState.sharedGameState(true).getUser();
        user.setMulitplicatinFactor(multiFactor);
        SCGameState.sharedGameState(true).getUserStats().incrementInappCount();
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
	/// Stores status 1 before granting, so shoulShowdMultiOfferPack returns false from here on. It
	/// also closes the current pop-up, which restoreMultiplierPack does not do.
	/// </summary>
	public void inAppPurchaseSuccessForIdentifier(){
        ELUserDefaults.sharedInstance().setKeyValue(Constants.MULTIPLIER_KEY_STATUS, 1);
		addItemToUserState();
		SCControlLayer.sharedControlLayer(true).checkAndshowMultiplierStar();
		SCControlLayer.sharedControlLayer(true).hideMultiplierOffer();
		SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
	}
	
	
	public void checkAndShowUdatePopUp()
	{
	}
}
