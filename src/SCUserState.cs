/*
 * Holds one user's counters, timestamps and stat maps between server syncs. loadFromServerMap
 * fills the fields from a server map, with a default for each missing key, and getMapR builds a
 * fresh map under GConstants keys to send back. Mutators set isUserStatsChanged so a caller can
 * tell when the state needs saving, and only setStatsFlag clears it. Rate-us stats are kept per
 * platform, keyed by the name of the previous platform taken from SCGameState, so that state must
 * be reachable whenever the rate map is loaded or created.
 */
using UnityEngine;

public class SCUserState
{

	//Reward state
	private int rated_;
	private int rate_count_;
	private int inAppCount_;	
	private string userMessageId;
	private ELMap userMessageIds;
	private int userMessageCount;
	private int rate_popUp_count;
	private long serverVouchers_;
	private int maxGemsPurchased_;
	private int maxCoinsPurchased_;
	/// <summary>
	/// Loading does not reset this flag, so a caller clears it with setStatsFlag(false) after
	/// saving.
	/// </summary>
	private bool isUserStatsChanged;
	private bool shouldShowLikeSprite;
	private long trainPoints_;
	private ELMap userMessageCountMap;
	private string lastRewardTimeStamp_;
	private long lastFreeAdUseTime_;
	private ulong dailyLoginUseTime_;
	private long social_msg_ts = 0L;
	private long last_liked_ts_ = 0L;
	private long latest_liked_ts_ = 0L;
	private long social_update_ts = 0L;
	private long followerParsedTime_ = 0L;
	private int orderIndex_;
	private ELMap rateUsMapStats_;
	private ELMap itemsProbablityUsedCountMap_;
	private ELMap userRewardsMap;
	public SCUserState() {

	}

	public bool isStatsChanged() {
		return isUserStatsChanged;
	}

	/// <summary>
	/// Overwrites each scalar field, and a missing key gives its default: with no "rated" entry,
	/// rated_ becomes 0. Returns true on every path.
	/// </summary>
	public bool loadFromServerMap(ELMap userStateMap)
	{
	
		rated_ = userStateMap.getIntValueForKey ("rated", 0);
	
		rate_count_ = userStateMap.getIntValueForKey ("rate_count", 0);
	
		inAppCount_ = userStateMap.getIntValueForKey ("inapp_count", 0);
	
		trainPoints_ = userStateMap.getLongValueForKey ("train_points", 0);
	
		last_liked_ts_ = userStateMap.getLongLongValueForKey ("last_liked_time", 0);
		
		serverVouchers_ = userStateMap.getLongValueForKey("server_vouchers", (long) 0);
	

		rate_popUp_count = userStateMap.getIntValueForKey("rate_popup_count", (int) 0);
	
		userMessageId = userStateMap.getStringValueForKey("message_id", "0");
	
		userMessageCount = userStateMap.getIntValueForKey("message_counter", (int) 0);
	
		maxGemsPurchased_ = userStateMap.getIntValueForKey("maxpurchasedgems", (int) 0);
	
		maxCoinsPurchased_ = userStateMap.getIntValueForKey("maxpurchasedcoins", (int) 0);
	
		lastFreeAdUseTime_ = userStateMap.getLongValueForKey("last_free_ad_usage", (int) 0);
	
		// A stored negative value wraps on the cast to ulong, so -1 becomes 18446744073709551615.
		dailyLoginUseTime_ = (ulong) userStateMap.getLongValueForKey("last_login_bonus_time", 0);
		

		social_msg_ts = userStateMap.getLongLongValueForKey("social_msgs_ts", (int) 0);
	
		// One stored timestamp seeds both fields.
		followerParsedTime_ = social_update_ts = userStateMap.getLongLongValueForKey("social_update_ts", (int) 0);
	
		lastRewardTimeStamp_ = userStateMap.getStringValueForKey("last_reward_ts","");
		//rateUsMapStats_ should be loaded here.

		ELMap aRateUsMap = (ELMap) userStateMap.getValueForKey("rate_us_map");
		// A stored rate map is reused as it is and only gets a zeroed entry for the previous
		// platform when that key is absent. With no stored map, one is built from the rated,
		// rate_count and rate_popup_count values read above, which is why those reads come first.
		if (aRateUsMap != null)
		{
			rateUsMapStats_ = aRateUsMap;
			kELDevicePlatform aPlatform = SCGameState.sharedGameState(true).getUser().getPreviousPlatform();
		
			if (rateUsMapStats_.getValueForKey(aPlatform.ToString()) == null)
            {
                checkAndCreateRateMapForPlatform(aPlatform);
            }
		}
		else
		{
			createRateUsMap();
		}
	
		// Replaced only when present, so a missing entry keeps whatever map this object already
		// held.
		ELMap aItemProbMap = (ELMap) userStateMap.getValueForKey("items_probablity_map");
		if(aItemProbMap != null)
		{
			itemsProbablityUsedCountMap_ = aItemProbMap;
		}
		
		// Assigned even when null, so a load without rewards clears any earlier reward entries.
		userRewardsMap = (ELMap)userStateMap.getValueForKey("user_rewards");
		if(userRewardsMap != null){
			
		}

		return true;
	}

	/// <summary>
	/// Builds a new map on each call, and the client id is always 1. It can create rateUsMapStats_
	/// as a side effect. The rewards and item-probability maps are added only when they exist.
	/// </summary>
	public ELMap getMapR()
	{
		ELMap aElMap = new ELMap();
		aElMap.setKeyValue(GConstants.kG_KEY_CLIENT_ID, new ELInt(1));
			aElMap.setKeyValue(GConstants.kG_KEY_RATED, new ELInt(rated_));
		
			aElMap.setKeyValue(GConstants.kG_KEY_RATE_COUNT, new ELInt(rate_count_));
		
			aElMap.setKeyValue(GConstants.kG_KEY_INAPP_COUNT, new ELInt(inAppCount_));
		
			aElMap.setKeyValue(GConstants.kG_KEY_TRAIN_POINTS, new ELLong(trainPoints_));
		
			aElMap.setKeyValue(GConstants.kG_KEY_LIKE_PARSE_TIME, new ELLong(last_liked_ts_));
		
			aElMap.setKeyValue(GConstants.kG_KEY_SERVER_VOUCHERS, new ELLong(serverVouchers_));
		
			aElMap.setKeyValue(GConstants.kG_KEY_USER_MESSAGE_IDS_LIST, userMessageIds);
		
			aElMap.setKeyValue(GConstants.kG_KEY_USER_MESSAGE_COUNT_LIST, userMessageCountMap);
		
			aElMap.setKeyValue(GConstants.kG_KEY_RATE_POPUP_COUNT, new ELInt(rate_popUp_count));

			aElMap.setKeyValue(GConstants.kG_KEY_SOCIAL_MSG_TIME, new ELLong(social_msg_ts));
		
			aElMap.setKeyValue(GConstants.kG_KEY_USER_MESSAGE_COUNT, new ELInt(userMessageCount));
		
			aElMap.setKeyValue(GConstants.kG_KEY_MAX_PURCHASED_GEMS, new ELInt(maxGemsPurchased_));
		
			aElMap.setKeyValue(GConstants.kG_KEY_MAX_PURCHASED_COINS, new ELInt(maxCoinsPurchased_));

			aElMap.setKeyValue(GConstants.kG_KEY_LAST_FREE_AD_USAGE, new ELLong(lastFreeAdUseTime_));

			// Casts back to long, the reverse of the cast made on load.
			aElMap.setKeyValue(GConstants.kG_KEY_DAILY_LOGIN_USE_TIME, new ELLong((long)dailyLoginUseTime_));

			aElMap.setKeyValue(GConstants.kG_KEY_SOCIAL_UPDATE_TIMESTAMP, new ELLong(social_update_ts));

			aElMap.setKeyValue(GConstants.kG_KEY_LAST_REWARDS_TIMESTAMP, new ELString(lastRewardTimeStamp_));
		
			aElMap.setKeyValue(GConstants.kG_KEY_ORDER_INDEX, new ELInt(orderIndex_));
		
		if(userRewardsMap != null){
			aElMap.setKeyValue("user_rewards", userRewardsMap);
		}
		
		if (rateUsMapStats_ == null)
		{
			createRateUsMap();
		}
		aElMap.setKeyValue(GConstants.kG_KEY_RATE_US_MAP, rateUsMapStats_);
		
		if (itemsProbablityUsedCountMap_ != null)
		{
			aElMap.setKeyValue(GConstants.kG_KEY_ITEMS_PROB_MAP, itemsProbablityUsedCountMap_);
		}
		return aElMap;
	}

	/// <summary>
	/// Adds a zeroed entry for the platform only when one is missing, so an existing entry's counts
	/// are never reset.
	/// </summary>
	private void checkAndCreateRateMapForPlatform(kELDevicePlatform platform)
	{
		
		//Another step add the platform key if not exists.
		ELMap aRatePlatformMap = (ELMap)rateUsMapStats_.getValueForKey(platform.ToString());
		if (aRatePlatformMap == null) {
			aRatePlatformMap = new ELMap();
			aRatePlatformMap.setKeyValue("rated", new ELInt(0));
			aRatePlatformMap.setKeyValue("rate_count", new ELInt(0));
			aRatePlatformMap.setKeyValue ("rate_popup_count", new ELInt (0));
			rateUsMapStats_.setKeyValue((platform.ToString()), aRatePlatformMap);
			
		}
		
	}	


	/// <summary>
	/// Replaces the whole rate map with a single entry for the previous platform, seeded from the
	/// scalar counters.
	/// </summary>
	private void createRateUsMap() {
			kELDevicePlatform prevPlatform = SCGameState.sharedGameState(true).getUser().getPreviousPlatform();
		ELMap rateMap = new ELMap();

		rateMap.setKeyValue(GConstants.kG_KEY_RATED, new ELInt(rated_));
			rateMap.setKeyValue (GConstants.kG_KEY_RATE_COUNT, new ELInt (rate_count_));
			rateMap.setKeyValue (GConstants.kG_KEY_RATE_POPUP_COUNT, new ELInt (rate_popUp_count));
			
			rateUsMapStats_ = new ELMap();
		rateUsMapStats_.setKeyValue(prevPlatform.ToString(), rateMap);
	}

	public ulong getDailyLoginUseTime() {
			return dailyLoginUseTime_;
		}

	public void setDailyLoginUseTime(ulong ptime) {
        isUserStatsChanged = true;
		dailyLoginUseTime_ = ptime;
	}

	public void setStatsFlag(bool flag) {
		isUserStatsChanged = flag;
	}


	public void setOrderIndex(int orderIndex) {
		orderIndex_ = orderIndex;
		isUserStatsChanged = true;
	}

	public int getOrderIndex() {
		return orderIndex_;
	}
	
	
	/// <summary>
	/// A code counts as rewarded when its key holds a non-empty string. A missing key falls back to
	/// the empty default and gives false.
	/// </summary>
	public bool isRewardedAlready (string code){
		
        bool isRewarded = false;
		if(userRewardsMap != null){
			string tempVal = userRewardsMap.getStringValueForKey(code,string.Empty);
			if(!tempVal.Equals(string.Empty)){
				isRewarded = true;
			}
		}

		return isRewarded;
	}
	
	public void updateRewardMap(string pId){

  		if(userRewardsMap == null){
  			userRewardsMap = new ELMap();
  		}
  
   		// Stores the id as its own value so isRewardedAlready sees a non-empty string. Calling
   		// this twice changes nothing but still marks the stats changed.
   		userRewardsMap.setKeyValue(pId,new ELString(pId));
	  	isUserStatsChanged = true;
  }
	public int getInappCount() {
			return inAppCount_;
	}
	/// <summary>
	/// Each call adds one and marks the stats for saving, and nothing caps the count.
	/// </summary>
	public void incrementInappCount() {
		inAppCount_++;
		isUserStatsChanged = true;
	}

	public int getMaxGemsPurchased() {
		return maxGemsPurchased_;
	}

	public int getMaxCoinsPurchased() {
		return maxCoinsPurchased_;
	}

	/// <summary>
	/// Keeps a running maximum. With 50 stored, 30 leaves 50 and the flag untouched, while 80
	/// replaces it and sets the flag.
	/// </summary>
	public void updateMaxPurchasedGems (int gemsPurchased){
		if (gemsPurchased > maxGemsPurchased_) {
			isUserStatsChanged = true;
			maxGemsPurchased_ = gemsPurchased;
		}
	}
	
	public void updateMaxPurchasedCoins(int coinsPurchased){
		
		if (coinsPurchased > maxCoinsPurchased_) {
			isUserStatsChanged = true;
			maxCoinsPurchased_ = coinsPurchased;
		}
	}
	public int getHasUserRated(){
		return rated_;
	}
	public void setHasUserRated(int userRated){
        isUserStatsChanged = true;
		rated_ = userRated;
	}

	public ELMap getItemsProbablityUsedCountMap(){
		return itemsProbablityUsedCountMap_;
	}
	
	/// <summary>
	/// Returns 0 when there is no probability map or no entry for the feature.
	/// </summary>
	public long getItemsProbablityTotalUsedCount(string feature){
		if(itemsProbablityUsedCountMap_ == null) {
			return 0;
		}
		ELMap featureMap = (ELMap) itemsProbablityUsedCountMap_.getValueForKey(feature);
        if (featureMap == null)
        {
            return 0;
        }
        long value = featureMap.getLongValueForKey("total_used_count", 0);
		return value;
		
	}
	/// <summary>
	/// Keeps one map per feature, with a count for each item plus total_used_count. Adding 2 for
	/// item a and then 3 for item b in one feature gives a 2, b 3 and total 5.
	/// </summary>
	public void updateItemsProbablityUsedCount(string feature, string item, int incrementVal ){
		if (itemsProbablityUsedCountMap_ == null)
        {
            itemsProbablityUsedCountMap_ = new ELMap();
        }
        ELMap featureMap = (ELMap)itemsProbablityUsedCountMap_.getValueForKey(feature);
        if (featureMap == null)
        {
            featureMap = new ELMap();
            featureMap.setKeyValue(item, new ELLong(incrementVal));
            featureMap.setKeyValue("total_used_count", new ELLong(incrementVal));
            itemsProbablityUsedCountMap_.setKeyValue(feature, featureMap);
        }
        else
        {
            long totalval = featureMap.getLongValueForKey("total_used_count", 0);
            long val = featureMap.getLongValueForKey(item, 0);
            val = val + incrementVal;
            totalval = totalval + incrementVal;
            featureMap.setKeyValue(item, new ELLong(val));
            featureMap.setKeyValue("total_used_count", new ELLong(totalval));
        }

        isUserStatsChanged = true;
	}

    /// <summary>
    /// Adds or subtracts the amount and marks the stats changed, so the points are saved with user_info.
    /// </summary>
    public void addAndUpdateTrainPoints(int amount, kGArithmaticOperationType opType)
    {
        SC.Log("Cynenex++++++ addAndUpdateTrainPoints , amount and optype" + amount + "optype" + opType);
        // Any operation type other than add subtracts, and the total can go below zero: 5 minus 8
        // gives -3.
        trainPoints_ = (opType == kGArithmaticOperationType.kGArithmaticAdd) ? trainPoints_ + amount : trainPoints_ - amount;
        isUserStatsChanged = true;
    }

	public long getTrainPoints() {
		return trainPoints_;
	}



}
