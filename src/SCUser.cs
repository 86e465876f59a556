/*
 * Holds one player's saved profile: currencies, XP and level, tutorial progress, ticket counts,
 * language and device data. loadFromServerMap fills the fields from a server ELMap, applies
 * defaults for absent keys and rejects incomplete or mismatched data. The update and set methods
 * change fields and mostly raise isUserChanged_. That flag stays set until setIsUserChanged clears
 * it. getMapR turns the state back into an ELMap for saving, and getLogMapR builds a smaller
 * analytics map.
 */
using System;

using UnityEngine;

public class SCUser
{
	/// <summary>
	/// Read from the "cid" key; an empty value makes loadFromServerMap return false before any
	/// other field is read.
	/// </summary>
	private string userId_;
	private string emailId_;
	/// <summary>
	/// Only setUserName changes userName_. The other defaults here are never reassigned in this
	/// class, yet getMapR still writes them out.
	/// </summary>
	private string userName_ = "username";
	private string farmName_ = "farmname";
	private string facebookId_ = "myid";

	private long vouchers_;
	private long voucher_ts_;
	private long firstLogInTime_;
	private long lastGemPurchaseTime_;

	private long exp_;
	private long coins_;
	private long bucks_;
	private long updated_;
	private long created_;
	private int sessionNum_;
	private long logCount_;

	/// <summary>
	/// Maps a ticket meta id to an ELInt count. It stays null until the first ticket add, a load or
	/// initTicketsMap, and getMapR leaves out the tickets key while it is null.
	/// </summary>
	private ELMap ticketsMap_;
	private int level_;
	private string deviceToken_ = "a";
	private string languageCode_ = "en";
	private string facebookName_ = "fbname";
	private int objectMaxId_ = 1;

	private int platform_;
	private int offerBucks_;
	private int offerCoins_;
	private int tutorialStep_;
	private int tutorialFlag_; 
	private int tutorialFlag2_;
	private int deductedCoins_;
	private int deductedBucks_;
	private long jsonVersion_;
	
	private int purchasedBucks_;
	private int purchasedCoins_;

	// is changed flags
	private bool isUserChanged_;
	/// <summary>
	/// On every load that gets this far, this is replaced by the bundled version if the two differ.
	/// </summary>
	private float versionNumber_;
	private int tutorialCounter_;
	private int toolGenerationCount_;
	private bool isFacebookConnected_;
	private int multiplicationFactor_;
	/// <summary>
	/// Set only when the server map carries a platform value; otherwise it keeps its previous
	/// value.
	/// </summary>
	private kELDevicePlatform previousPlatform_;

	private int friendInviteIncentivesRewarded_;
	private bool showDoubleBonus_;
	
	private string userInviteCode_ = "invitecode";

	public SCUser()
	{

	}

	private int getHashCode()
	{
		int hashCode = 0;
        return hashCode;	
    }

	/// <summary>
	/// Builds a new analytics map from level, bucks as gem balance, coins, user id, created_ as
	/// registration date and the current server time as activity date. Unlike getMapR, it changes
	/// no field.
	/// </summary>
	public ELMap getLogMapR()
	{
		ELMap resMap = new ELMap();
		long currentTime = VGGameLoader.sharedInstance().getServerTime();
		ELInt objLevel = new ELInt(level_);
		ELLong objBuck = new ELLong(bucks_);
	    ELLong objCoin = new ELLong(coins_);
	    ELLong objDate = new ELLong(currentTime);
	    ELLong objRegDate = new ELLong(created_);
	    ELString objPlayerId = new ELString(userId_);
		resMap.setKeyValue(Constants.ANALYTICS_LOG_LEVEL, objLevel);
		resMap.setKeyValue(Constants.ANALYTICS_LOG_ACT_DATE, objDate);
		resMap.setKeyValue(Constants.ANALYTICS_LOG_REG_DATE, objRegDate);
		resMap.setKeyValue(Constants.ANALYTICS_LOG_GEM_BALANCE, objBuck);
		resMap.setKeyValue(Constants.ANALYTICS_LOG_PLAYER_ID, objPlayerId);
		resMap.setKeyValue(Constants.ANALYTICS_LOG_COIN_BALANCE, objCoin);
		
		return resMap;
	}

	public int getMulitplicatinFactor ()
	{
		return multiplicationFactor_;
	}

	public int getLevel()
 	{
		return level_;
	}

	public long getExperience()
 	{
		return exp_;
	}

	/// <summary>
	/// Negative input is stored as 0, so setExperience(-5) leaves exp_ at 0. It always marks the
	/// user changed, so any load that reaches the XP step ends with isUserChanged_ true.
	/// </summary>
	public void setExperience(long exp)
 	{
		exp_ = exp;
		if (exp_<0) exp_ = 0;
		isUserChanged_ = true;
		setUniqueCode(getHashCode());
	}

	private	void setUniqueCode(int uCode)
 	{
	}

	public string getUserName()
 	{
		return userName_;
	}

	public void setUserName(string name)
 	{
		isUserChanged_ = true;
		userName_ = name;
	}

	/// <summary>
	/// Becomes true after any marking mutator or load repair and stays true until
	/// setIsUserChanged(false).
	/// </summary>
	public bool getIsUserChanged()
 	{
		return isUserChanged_;
	}
    
	public kELDevicePlatform getPreviousPlatform()
	{
		return previousPlatform_;
	}

	public void setShowDoubleBonus(bool pbool)
	{
		showDoubleBonus_ = pbool;
		isUserChanged_ = true;
    }

	public bool getShowDoubleBonus()
	{
		return showDoubleBonus_;
	}

	/// <summary>
	/// Serializes every saved field under its key. created_ goes under kG_KEY_USER_CREATED and
	/// firstLogInTime_ under kG_KEY_CREATED. The tickets entry holds the same ticketsMap_ object,
	/// not a new map.
	/// </summary>
	public ELMap getMapR()
 	{
		ELMap valMap = new ELMap();
		// Calling this getter restamps updated_ with server time, so two saves produce different
		// update times.
		updated_ = VGGameLoader.sharedInstance().getServerTime();
		valMap.setKeyValue(GConstants.kG_KEY_XP, new ELLong (exp_));
		valMap.setKeyValue(GConstants.kG_KEY_LEVEL, new ELInt (level_));
		valMap.setKeyValue(GConstants.kG_KEY_COINS, new ELLong (coins_));
		valMap.setKeyValue(GConstants.kG_KEY_BUCKS, new ELLong (bucks_));
		valMap.setKeyValue(GConstants.kG_KEY_LOGCOUNT, new ELLong (logCount_));
		valMap.setKeyValue(GConstants.kG_KEY_VOUCHERS, new ELLong (vouchers_));
		valMap.setKeyValue(GConstants.kG_KEY_CLIENT_ID, new ELString (userId_));
		valMap.setKeyValue(GConstants.kG_KEY_USER_CREATED, new ELLong (created_));
		valMap.setKeyValue(GConstants.kG_KEY_USER_UPDATED, new ELLong (updated_));
		valMap.setKeyValue(GConstants.kG_KEY_USER_NAME, new ELString (userName_));
		valMap.setKeyValue(GConstants.kG_KEY_FARM_NAME, new ELString (farmName_));
		valMap.setKeyValue(GConstants.kG_KEY_OBJ_MAX_ID, new ELInt (objectMaxId_));
		valMap.setKeyValue(GConstants.kG_KEY_OFFER_BUCKS, new ELInt (offerBucks_));
		valMap.setKeyValue(GConstants.kG_KEY_OFFER_COINS, new ELInt (offerCoins_));
		valMap.setKeyValue(GConstants.kG_KEY_USER_PLATFORM, new ELInt (platform_));
		valMap.setKeyValue(VGConstants.kG_KEY_JSON_VERSION, new ELLong(jsonVersion_));
		valMap.setKeyValue(GConstants.kG_KEY_FACEBOOK_ID, new ELString(facebookId_));
		valMap.setKeyValue(GConstants.kG_KEY_TUTORIAL_STEP, new ELInt (tutorialStep_));
		valMap.setKeyValue(GConstants.kG_KEY_DEDUCTED_BUCKS, new ELInt (deductedBucks_));
		valMap.setKeyValue(GConstants.kG_KEY_DEDUCTED_COINS, new ELInt (deductedCoins_));
		valMap.setKeyValue(GConstants.kG_KEY_VOUCHER_TIMESTAMP, new ELLong (voucher_ts_));
		valMap.setKeyValue(GConstants.kG_KEY_FACEBOOK_NAME, new ELString (facebookName_));
		valMap.setKeyValue(GConstants.kG_KEY_PURCHASED_BUCKS, new ELInt (purchasedBucks_));
		valMap.setKeyValue(GConstants.kG_KEY_PURCHASED_COINS, new ELInt (purchasedCoins_));
		valMap.setKeyValue(GConstants.kG_KEY_USER_DEVICE_TOKEN, new ELString (deviceToken_));
		valMap.setKeyValue(GConstants.kG_KEY_TUTORIAL_SUB_STEP, new ELInt (tutorialCounter_));
		valMap.setKeyValue(GConstants.kG_KEY_TOOL_GEN_COUNT, new ELInt (toolGenerationCount_));
		valMap.setKeyValue(GConstants.kG_KEY_USER_LANGUAGE_CODE, new ELString (languageCode_));
		valMap.setKeyValue(GConstants.kG_KEY_USER_INVITE_CODE, new ELString (userInviteCode_));
		valMap.setKeyValue(GConstants.kG_KEY_TUTORIAL_COMPLETION_FLAG, new ELInt (tutorialFlag_));
		valMap.setKeyValue(GConstants.kG_KEY_TUTORIAL_COMPLETION_FLAG2, new ELInt (tutorialFlag2_));
		valMap.setKeyValue(GConstants.kG_KEY_MULTIPLICATION_FACTOR, new ELInt (multiplicationFactor_));
		valMap.setKeyValue(GConstants.kG_KEY_IS_FACEBOOK_CONNECTED, new ELBool (isFacebookConnected_));
		valMap.setKeyValue(GConstants.kG_KEY_USER_GAME_VERSION, new ELFloat (versionNumber_));
	    valMap.setKeyValue(GConstants.kG_KEY_CREATED, new ELLong (firstLogInTime_));
        valMap.setKeyValue(GConstants.kG_KEY_LAST_GEM_PURCHASED, new ELLong(lastGemPurchaseTime_));

	    // The country value comes from the game constants, not from a field of this user.
	    valMap.setKeyValue("country", new ELString (SCGameConstants.sharedGameConstants().getCountry()));
        valMap.setKeyValue(Constants.kG_KEY_SHOW_DOUBLE_SPIN, new ELBool(showDoubleBonus_));
	    
	    if (ticketsMap_!=null)
 	    {
			valMap.setKeyValue(GConstants.kG_KEY_TICKETS, ticketsMap_);
		}
		valMap.setKeyValue(GConstants.kG_KEY_USER_FRIEND_INCENTIVES_REWARDED, new ELInt(friendInviteIncentivesRewarded_));
		return valMap;
	}
    
	public void setIsUserChanged(bool val)
	{
		isUserChanged_ = val;
	}

	public int getObjectMaxId()
 	{
		return objectMaxId_;
	}

	public void setObjectMaxId(int mId)
 	{
	    isUserChanged_ = true;
		objectMaxId_ = mId;
	}
    
	public string getUserId()
 	{
		return userId_;
	}

	public long getCoins()
 	{
		return coins_;
	}

	public long getBucks()
 	{
		return bucks_;
	}

	public long getVouchers()
 	{
		return vouchers_;
	}

	/// <summary>
	/// Returns 0 when the map is null, the id is null or empty, or the key is absent.
	/// </summary>
	public int getTicketsCountForMetaId(string tcktMetaId)
 	{
		if ((ticketsMap_ == null) || string.IsNullOrEmpty(tcktMetaId))
 		{
			return 0;
		}
			
		int tcktCount = ticketsMap_.getIntValueForKey(tcktMetaId, 0);
		return tcktCount;		
	}

	public ELMap getTicketsMap()
 	{
		return ticketsMap_;
	}

	/// <summary>
	/// Marks the user changed and bumps logCount_ before the switch, so an operation type other
	/// than add or subtract still counts. The count is added to a long, and setCoins clamps the
	/// result at 0: 10 coins minus 25 gives 0.
	/// </summary>
	public void updateCoins(kGArithmaticOperationType operationType, int count)
 	{
		isUserChanged_ = true;
		// logCount_ counts coin, buck and voucher updates and is saved by getMapR.
		logCount_++;
		switch (operationType)
 		{
		case kGArithmaticOperationType.kGArithmaticAdd:
			setCoins (coins_+count);
			break;
		case kGArithmaticOperationType.kGArithmaticSubtract:
			setCoins (coins_-count);
			break;
		}
	}

	/// <summary>
	/// Does not mark the user changed itself. loadFromServerMap passes -1 when the coins key is
	/// absent, which becomes 0 here.
	/// </summary>
	private void setCoins(long aCoins)
 	{
		coins_ = aCoins;
		if (coins_<0) coins_ = 0;
		setUniqueCode(getHashCode());
	}

	/// <summary>
	/// Follows the same steps as updateCoins, but routes through setBucks and its range check.
	/// </summary>
	public void updateBucks(kGArithmaticOperationType operationType, int count)
 	{
		isUserChanged_ = true;
		logCount_++;
		switch (operationType)
 		{
		case kGArithmaticOperationType.kGArithmaticAdd:
			setBucks (bucks_+count);
			break;
		case kGArithmaticOperationType.kGArithmaticSubtract:
			setBucks (bucks_-count);
			break;
		}
	}
    
	public int getTutorialStep()
 	{
		return tutorialStep_;
	}

	public int getTutorialFlag()
 	{
		return tutorialFlag_;
	}

	public int getTutorialFlag2()
 	{
		return tutorialFlag2_;
	}

	public void updateTutorialFlag(int flagValue)
 	{
		isUserChanged_ = true;
		tutorialFlag_ = flagValue;
	}

	public void updateTutorialFlag2(int flagValue)
 	{
		isUserChanged_ = true;
		tutorialFlag2_ = flagValue;
	}

	public void updateTutorialCounter(int counter)
 	{
		isUserChanged_ = true;
		tutorialCounter_ = counter;
	}

	public void updateTutorialStep(int step)
 	{
		isUserChanged_ = true;
		tutorialStep_ = step;
	}

	/// <summary>
	/// A value outside 0 to MAX_BUCKS_LIMIT is reset to 0, not clamped to the limit: both -3 and
	/// MAX_BUCKS_LIMIT + 1 end as 0.
	/// </summary>
	private void setBucks (long aBucks)
 	{
		bucks_ = aBucks;
		if (bucks_<0 || bucks_>Constants.MAX_BUCKS_LIMIT) bucks_ = 0;
		setUniqueCode (getHashCode());
	}

	/// <summary>
	/// Vouchers have no clamping, so 3 minus 5 leaves -2.
	/// </summary>
	public void updateVouchers(kGArithmaticOperationType operationType, int count)
 	{
		isUserChanged_ = true;
		logCount_++;
		switch (operationType)
 		{
		case kGArithmaticOperationType.kGArithmaticAdd:
			vouchers_ = vouchers_+count;
			break;
		case kGArithmaticOperationType.kGArithmaticSubtract:
			vouchers_ = vouchers_-count;
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// A null or empty id, or a count of 0 or less, returns at once without marking the user
	/// changed. Add creates the map if needed. Subtract on a null map returns unmarked. Subtract is
	/// not clamped: 2 minus 5 stores -3.
	/// </summary>
	public void updateTicketsByMetaId(string tcktMetaId, kGArithmaticOperationType operationType, int count)
 	{
		if ((string.IsNullOrEmpty(tcktMetaId)) || (count<=0))
 		{
			return;
		}

		switch (operationType)
 		{
		case kGArithmaticOperationType.kGArithmaticAdd:
		{
			if (ticketsMap_ == null)
 			{
				ticketsMap_ = new ELMap();
			}
				
			int currCount = ticketsMap_.getIntValueForKey(tcktMetaId, 0);
			int finalCount = currCount + count;
			ticketsMap_.setKeyValue(tcktMetaId, new ELInt(finalCount));
			break;
		}
		case kGArithmaticOperationType.kGArithmaticSubtract:
		{
			if (ticketsMap_ == null)
 			{
				return;
			}

			int currCount = ticketsMap_.getIntValueForKey(tcktMetaId, 0);
			int finalCount = currCount - count;
			ticketsMap_.setKeyValue(tcktMetaId, new ELInt(finalCount));
			break;
		}
		default:
			break;
		}

		isUserChanged_ = true;
	}

	/// <summary>
	/// Returns true only when every required key is present and no exception occurs. Each early
	/// false leaves the fields assigned up to that point in place, so the object may hold partial
	/// data.
	/// </summary>
	public bool loadFromServerMap(ELMap userInfoMap)
 	{
		if (userInfoMap == null)
 		{
			return false;
		}

		try
 		{
			userId_ = userInfoMap.getStringValueForKey("cid",string.Empty);

			if (userId_ == string.Empty)
 			{
				return false;
			}

			// In play mode, a copy-paste action whose new_userid is set and differs from cid
			// rejects the whole load.
			if (SCGameState.sharedGameState().getGameMode() == sc_kGameMode.kSCGameModePlay)
 			{
				// If "actions" holds something other than an ELArray, the cast throws and the
				// catch below returns false.
				ELArray userActions = (ELArray)userInfoMap.getValueForKey("actions");
				if ((userActions != null) && (userActions.count() > 0))
 				{
					for (int i = 0; i < userActions.count(); i++)
 					{
						ELMap actMap = (ELMap)userActions.getValueAtIndex(i);
						
						if ((actMap != null) && (actMap.count() > 0))
 						{
							int actionType = (int)actMap.getIntValueForKey("action_type", 0);
							if (actionType == (int)kSCActionType.kSCActionTypeCopyPaste)
 							{
								ELMap actionData = (ELMap)actMap.getValueForKey("action_data"); // this is action data
								if ((actionData != null) && (actionData.count()>0))
 								{
									string newContentUserId = actionData.getStringValueForKey("new_userid",string.Empty);
									if ((string.IsNullOrEmpty(newContentUserId) == false) && (string.CompareOrdinal(newContentUserId,userId_) != 0)) 
 									{
										return false;
									}
								}
							}
						}
					}
				}
			}

			// The -1 default marks a missing key, which becomes 0; last_gem_purchase is handled
			// the same way.
			firstLogInTime_ = userInfoMap.getLongValueForKey("created", -1);
			if (firstLogInTime_ == -1)
 			{
				firstLogInTime_ = 0;
			}

            lastGemPurchaseTime_ = userInfoMap.getLongValueForKey("last_gem_purchase", -1);
            if(lastGemPurchaseTime_ == -1)
            {
                lastGemPurchaseTime_ = 0;
            }

			// A missing multi_factor means a factor of 1.
			multiplicationFactor_ = userInfoMap.getIntValueForKey("multi_factor", -1);
			if (multiplicationFactor_ == -1)
 			{
				multiplicationFactor_ = 1;
			}

			long coins = userInfoMap.getLongValueForKey(GConstants.kG_KEY_COINS, -1L);
			setCoins(coins);

			// Goes through setBucks, so a stored value above MAX_BUCKS_LIMIT loads as 0.
			long bucks = userInfoMap.getLongValueForKey(GConstants.kG_KEY_BUCKS, (long)GConstants.kG_DEFAULT_INT_VAL);
			setBucks(bucks);

			// The kG_DEFAULT_INT_VAL sentinel marks an absent key, and most optional counters
			// below replace it with 0.
			vouchers_ = userInfoMap.getLongValueForKey(GConstants.kG_KEY_VOUCHERS, (long)GConstants.kG_DEFAULT_INT_VAL);
			if (vouchers_ == GConstants.kG_DEFAULT_INT_VAL)
 			{
				vouchers_ = 0;
			}
				
			logCount_ = userInfoMap.getLongValueForKey(GConstants.kG_KEY_LOGCOUNT, (long)GConstants.kG_DEFAULT_INT_VAL);
			if (logCount_ == GConstants.kG_DEFAULT_INT_VAL)
 			{
				logCount_ = 0;
			}
				
			voucher_ts_ = userInfoMap.getLongValueForKey(GConstants.kG_KEY_VOUCHER_TIMESTAMP, (long)GConstants.kG_DEFAULT_INT_VAL);
			if (voucher_ts_ == GConstants.kG_DEFAULT_INT_VAL)
 			{
				voucher_ts_ = 0;
			}
				
			long exp = userInfoMap.getLongValueForKey(GConstants.kG_KEY_XP, (long)GConstants.kG_DEFAULT_INT_VAL);
			setExperience(exp);

			// A missing level fails the load, and the 1 assigned to the local is never stored. A
			// present level goes through setLevel, which does no range check.
			int level = userInfoMap.getIntValueForKey(GConstants.kG_KEY_LEVEL, GConstants.kG_DEFAULT_INT_VAL);
			if (level == GConstants.kG_DEFAULT_INT_VAL)
 			{
				level = 1;
				return false;

			}
			setLevel(level);
				
			// A missing object max id stores 1000 and then fails the load.
			objectMaxId_ = userInfoMap.getIntValueForKey(GConstants.kG_KEY_OBJ_MAX_ID, GConstants.kG_DEFAULT_INT_VAL);
			if (objectMaxId_ == GConstants.kG_DEFAULT_INT_VAL)
 			{
				objectMaxId_ = 1000;
				return false;
			}
				
			offerBucks_ = userInfoMap.getIntValueForKey(GConstants.kG_KEY_OFFER_BUCKS, GConstants.kG_DEFAULT_INT_VAL);
			if (offerBucks_ == GConstants.kG_DEFAULT_INT_VAL)
 			{
				offerBucks_ = 0;
			}
				
			offerCoins_ = userInfoMap.getIntValueForKey(GConstants.kG_KEY_OFFER_COINS, GConstants.kG_DEFAULT_INT_VAL);
			if (offerCoins_ == GConstants.kG_DEFAULT_INT_VAL)
 			{
				offerCoins_ = 0;
			}

			purchasedBucks_ = userInfoMap.getIntValueForKey(GConstants.kG_KEY_PURCHASED_BUCKS, GConstants.kG_DEFAULT_INT_VAL);
			if (purchasedBucks_ == GConstants.kG_DEFAULT_INT_VAL)
 			{
				purchasedBucks_ = 0;
			}

			purchasedCoins_ = userInfoMap.getIntValueForKey(GConstants.kG_KEY_PURCHASED_COINS, GConstants.kG_DEFAULT_INT_VAL);
			if (purchasedCoins_ == GConstants.kG_DEFAULT_INT_VAL)
 			{
				purchasedCoins_ = 0;
			}

			deductedBucks_ = userInfoMap.getIntValueForKey(GConstants.kG_KEY_DEDUCTED_BUCKS, GConstants.kG_DEFAULT_INT_VAL);
			if (deductedBucks_ == GConstants.kG_DEFAULT_INT_VAL)
 			{
				deductedBucks_ = 0;
			}

			deductedCoins_ = userInfoMap.getIntValueForKey(GConstants.kG_KEY_DEDUCTED_COINS, GConstants.kG_DEFAULT_INT_VAL);
			if (deductedCoins_ == GConstants.kG_DEFAULT_INT_VAL)
 			{
				deductedCoins_ = 0;
			}

			toolGenerationCount_ = userInfoMap.getIntValueForKey(GConstants.kG_KEY_TOOL_GEN_COUNT, GConstants.kG_DEFAULT_INT_VAL);
			if (toolGenerationCount_ == GConstants.kG_DEFAULT_INT_VAL)
 			{
				toolGenerationCount_ = 0;
			}

			// A missing tutorial step or sub-step fails the load. The two completion flags simply
			// default to 0.
			tutorialStep_ = userInfoMap.getIntValueForKey(GConstants.kG_KEY_TUTORIAL_STEP, GConstants.kG_DEFAULT_INT_VAL);
			if (tutorialStep_ == GConstants.kG_DEFAULT_INT_VAL)
 			{
				tutorialStep_ = 0;
				return false;
			}

			tutorialFlag_ = userInfoMap.getIntValueForKey(GConstants.kG_KEY_TUTORIAL_COMPLETION_FLAG, 0);
			tutorialFlag2_ = userInfoMap.getIntValueForKey(GConstants.kG_KEY_TUTORIAL_COMPLETION_FLAG2, 0);
			tutorialCounter_ = userInfoMap.getIntValueForKey(GConstants.kG_KEY_TUTORIAL_SUB_STEP, GConstants.kG_DEFAULT_INT_VAL);
			if (tutorialCounter_ == GConstants.kG_DEFAULT_INT_VAL)
 			{
				tutorialCounter_ = 0;
				return false;
			}

			// A missing platform leaves previousPlatform_ unchanged and marks the user changed, so
			// the next save writes platform_.
			platform_ = userInfoMap.getIntValueForKey(GConstants.kG_KEY_USER_PLATFORM, GConstants.kG_DEFAULT_INT_VAL);
			if (platform_ != GConstants.kG_DEFAULT_INT_VAL)
 			{
				previousPlatform_ = (kELDevicePlatform)platform_;
			}
			else
 			{
				isUserChanged_ = true;
			}

			deviceToken_ = userInfoMap.getStringValueForKey(GConstants.kG_KEY_USER_DEVICE_TOKEN, GConstants.kG_DEFAULT_STRING_VAL);
			if (deviceToken_ == GConstants.kG_DEFAULT_STRING_VAL)
 			{
				isUserChanged_ = true;
			}

			// A zero updated or created time is replaced with the current server time and marks
			// the user changed.
			updated_ = userInfoMap.getLongValueForKey(GConstants.kG_KEY_USER_UPDATED, 0L);
			if (updated_ == 0)
 			{
				updated_ =  VGGameLoader.sharedInstance().getServerTime();
				isUserChanged_ = true;
			}

			created_ = userInfoMap.getLongValueForKey(GConstants.kG_KEY_USER_CREATED, 0L);
			if (created_ == 0)
 			{
				created_ =  VGGameLoader.sharedInstance().getServerTime();
				isUserChanged_ = true;
			}

            showDoubleBonus_ = userInfoMap.getBoolValueForKey(Constants.kG_KEY_SHOW_DOUBLE_SPIN, 0);
            
			// A missing or zero session number becomes 1 and marks the user changed.
			sessionNum_ = userInfoMap.getIntValueForKey(GConstants.kG_KEY_USER_SESSION_NUM, 0);
			if (sessionNum_ == 0)
 			{
				sessionNum_ = 1;
				isUserChanged_ = true;
			}

			isFacebookConnected_ = userInfoMap.getBoolValueForKey(GConstants.kG_KEY_IS_FACEBOOK_CONNECTED, 0);

			languageCode_ = userInfoMap.getStringValueForKey(GConstants.kG_KEY_USER_LANGUAGE_CODE, GConstants.kG_DEFAULT_STRING_VAL);
            // A language saved locally under USER_SELECTED_LANGUAGE overrides the server value;
            // the server value is only the fallback.
            languageCode_ = PlayerPrefs.GetString("USER_SELECTED_LANGUAGE", languageCode_);
			Debug.Log("Lang code " + languageCode_);
			// In play mode a saved language that differs from the game's becomes the game's; with
			// none saved the user takes the game's. The version, JSON version, invite rewards and
			// tickets below are loaded either way.
			if (SCGameState.sharedGameState().getGameMode() == sc_kGameMode.kSCGameModePlay)
 			{
				kVGLangugaeCode LanguageCodeFromServer = VGUtil.getLanguageCodeFromString(languageCode_);
				kVGLangugaeCode LangugeCodeSetinGame = VGGameLoader.sharedInstance().getLangugeCodeNum();
				if ((LanguageCodeFromServer != LangugeCodeSetinGame) || (languageCode_ == GConstants.kG_DEFAULT_STRING_VAL))
 				{
					if (languageCode_ == GConstants.kG_DEFAULT_STRING_VAL)
 					{
						setLanguageCode(VGUtil.getLanguageStringFromCode(LangugeCodeSetinGame));
						bool changed = SCUtil.changeCurrentLanguageWith(LangugeCodeSetinGame);
						if (changed == true)
 						{
							SCGameState.sharedGameState().getTutorialManager().performLanguageChangedTasks();
						}
					}
					else
 					{
						bool changed = SCUtil.changeCurrentLanguageWith(LanguageCodeFromServer);
						if (changed == true)
 						{
							SCGameState.sharedGameState().getTutorialManager().performLanguageChangedTasks();
						}
					}
				}
			}

			// The comparison is exact, so a stored 1.2 with bundled 1.3 is replaced by 1.3 and
			// marks the user changed.
			versionNumber_ = userInfoMap.getFloatValueForKey(GConstants.kG_KEY_USER_GAME_VERSION, 0.0f);
			if (versionNumber_ != ELUtil.getBundledVersion())
 			{
				versionNumber_ = ELUtil.getBundledVersion();
				isUserChanged_ = true;
			}
				
			// Read as a float and truncated, so 3.9 becomes 3.
			jsonVersion_ = (long)userInfoMap.getFloatValueForKey(VGConstants.kG_KEY_JSON_VERSION, 0.0f);
			
			friendInviteIncentivesRewarded_ = userInfoMap.getIntValueForKey(GConstants.kG_KEY_USER_FRIEND_INCENTIVES_REWARDED, 0);

			// Server counts are copied into ticketsMap_. Keys already in ticketsMap_ but absent on
			// the server keep their values. With no tickets key at all, initTicketsMap seeds the
			// map instead.
			ELMap ticketsMap = (ELMap)userInfoMap.getValueForKey("tickets");
			ELArray keys = null;
			if (ticketsMap!=null)
 			{
				keys = ticketsMap.getAllKeysN();
				if (ticketsMap_ == null)
 				{
					ticketsMap_ = new ELMap();
				}
				int count = keys.count();
				for (int i = 0; i<count; i++)
 				{
					string tcktMetaId = keys.getStringValueAtIndex(i, string.Empty);
					if (!string.IsNullOrEmpty(tcktMetaId))
 					{
						int tcktCount = ticketsMap.getIntValueForKey(tcktMetaId, 0);
						ticketsMap_.setKeyValue(tcktMetaId, new ELInt(tcktCount));
					} 
				}
			}
			else
 			{
				initTicketsMap();
			}
		} catch (Exception)
 		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Seeds a 0 count for each item in category (2, 11). It returns quietly if the category, its
	/// items or its value array is missing, and leaves the map null when there are no items.
	/// </summary>
	public void initTicketsMap()
 	{
		VGCategory category = VGObject.getCategory(2, 11);
		if (category == null)
 		{
			return;
		}

		ELMapI items = category.getItems();
		if (items == null)
 		{
			return;
		}
			
		ELArray allValues = items.getAllValuesN();
		if (allValues == null)
 		{
			return;
		}

		int count = allValues.count();
		if ((count > 0) && (ticketsMap_ == null))
 		{
			ticketsMap_ = new ELMap();
		}

		for(int i = 0; i < count; i++)
 		{
			// Each value must be a VGItem; its key becomes the ticket meta id.
			VGItem anItem = (VGItem)allValues.getValueAtIndex(i);
			ticketsMap_.setKeyValue(anItem.getKey(), new ELInt(0));
		}
	}

	public void setLevel(int level)
 	{
		isUserChanged_ = true;
		level_ = level;
		setUniqueCode(getHashCode());
	}

	public int getToolGenerationCount()
 	{
		return toolGenerationCount_;
	}
    
	public int getTutorialCounter()
 	{
		return tutorialCounter_;
	}
    
	public void updateToolGenerationCount(int count)
 	{
		isUserChanged_ = true;
		toolGenerationCount_ = count;
	}

    public long getLastGemPurchaseTime()
    {
        return lastGemPurchaseTime_;
    }

	public long getfirstLogInTime()
 	{
		return firstLogInTime_;
	}

	public void setMulitplicatinFactor(int pFactor)
 	{
		isUserChanged_ = true;
		multiplicationFactor_ = pFactor;
	}

	/// <summary>
	/// Unlike updateCoins, this does not bump logCount_ and does not clamp, so the total can go
	/// negative; updatePurchasedBucks works the same way.
	/// </summary>
	public void updatePurchasedCoins(kGArithmaticOperationType operationType, int count)
 	{
		isUserChanged_ = true;
		switch (operationType)
 		{
		case kGArithmaticOperationType.kGArithmaticAdd:
			purchasedCoins_ = purchasedCoins_+count;
			break;
		case kGArithmaticOperationType.kGArithmaticSubtract:
			purchasedCoins_ = purchasedCoins_-count;
			break;
		}
	}

	/// <summary>
	/// This setter does not mark the user changed, so calling it alone will not flag the profile
	/// for saving.
	/// </summary>
	public void setLastGemPurchased(long lastPurchasedTime)
    {
        lastGemPurchaseTime_ = lastPurchasedTime;
    }

	public void updatePurchasedBucks(kGArithmaticOperationType operationType, int count)
 	{
		isUserChanged_ = true;
		switch (operationType)
 		{
		case kGArithmaticOperationType.kGArithmaticAdd:
			purchasedBucks_ = purchasedBucks_+count;
			break;
		case kGArithmaticOperationType.kGArithmaticSubtract:
			purchasedBucks_ = purchasedBucks_-count;
			break;
		}
	}

	public string getLanguageCode()
 	{
		return languageCode_;
	}

	public void setLanguageCode(string langCode)
 	{
		isUserChanged_ = true;
		languageCode_ = langCode;
	}


	/// <summary>
	/// Only raises the version, and truncates it: stored 3 with 3.5 stays 3, while 4.2 gives 4. It
	/// does not mark the user changed.
	/// </summary>
	public void updateJsonVersion(float pVersion)
 	{
		if (pVersion > jsonVersion_)
 		{
			jsonVersion_ = (long)pVersion;
		}
	}
}
