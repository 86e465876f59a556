/*
 * Runs a short-lived effect, hosted on its own game object, that flies items to a HUD target.
 * createBezierStars stores the effect settings and starts one SCUIStar from the start position.
 * When bezierEffectCallback is invoked, it waits 0.8 seconds and then updates the control-layer
 * display that matches the effect type. Start destroys the host object 5 seconds after it begins,
 * so a callback must arrive before then. The XP path reads the fields set by setUserXps and
 * setUserLevel together with count_, so those setters must run before the callback.
 */
using UnityEngine;
using System.Collections;

public class SCBezierEffectControlLayer : SCLayer
{
	long userXps_;
	long totalXps_;
	long userCoins_;
	long userBucks_;
	long reqTotalXps_;
	int level_;

	Vector2 startPos_; 
	Vector2 endPos_; 
	kBezierEffectType effectType_;
	int count_;
	int index_ ;
	string imagePath_;

    void Start()
	{
		StartCoroutine(destroyObject());
	}

	/// <summary>
	/// Builds a single star from the stored image path. XP stars pass 0.5 as the last argument and
	/// every other type passes 0.
	/// </summary>
	void createStarScheduler(float animInterval,int count, string bezierType)
	{  
		SCUIStar star_ = new SCUIStar(imagePath_, this);
		if(effectType_==kBezierEffectType.kBezierEffectTypeXp)
		{
			if( star_ != null )
			{
				star_.applyBezierEffect(effectType_, startPos_, animInterval, count, 0.5f);
			}
		}
		else{
			if( star_ != null )
			{
				star_.applyBezierEffect(effectType_, startPos_, animInterval, count, 0);
			}
		}
	}

	public void createBezierStars(Vector2 startPos, int count,kBezierEffectType effectType, string imgPath, float animInterval = 0)
	{
		count_ = count;
		startPos_ = startPos;
		effectType_ = effectType;
		imagePath_=imgPath;
		index_ = 0;
		// Barn and silo effects ask the control layer to show their storage icon before the star
		// is created.
		if (effectType == kBezierEffectType.kBezierEffectTypeBarn) {
			SCControlLayer.sharedControlLayer().showBarn();
		} else if (effectType == kBezierEffectType.kBezierEffectTypeSilo) {
			SCControlLayer.sharedControlLayer().showSilo();
		}
		createStarScheduler(animInterval, count,  imgPath );
    }

	IEnumerator destroyObject()
	{
		// The host object is destroyed after 5 seconds whether or not the delayed callback has
		// finished, and Unity stops any coroutine still running on it.
		yield return new WaitForSeconds(5);
		if( gameObject != null )
		{
			Destroy(gameObject);
		}
	}
	IEnumerator showDelayedCallback(){
		
		yield return new WaitForSeconds((float)0.8);

		// Coin and buck read the user's live totals and XP recomputes progress. Train and event
		// points share one handler, while deco and ticket do nothing further.
		switch(effectType_)
		{
		case kBezierEffectType.kBezierEffectTypeCoin:
			coinStarCallBack();
			break;
		case kBezierEffectType.kBezierEffectTypeBuck:
			buckStarCallBack();
			break;
		case kBezierEffectType.kBezierEffectTypeXp:
			xpStarCallBack();
			SCControlLayer.sharedControlLayer().xpCallBackforBubbleEffect();
			break;
		case kBezierEffectType.kBezierEffectTypeBarn:
			SCControlLayer.sharedControlLayer().barnCallback();
			break;
		case kBezierEffectType.kBezierEffectTypeSilo:
			SCControlLayer.sharedControlLayer().siloCallback();
			break;
		case kBezierEffectType.kBezierEffectTypeDeco:
			break;
		case kBezierEffectType.kBezierEffectTypeTrainPoint:
			SCControlLayer.sharedControlLayer().trainPointsCallback();
			break;
		case kBezierEffectType.kBezierEffectTypeEventPoint:
			SCControlLayer.sharedControlLayer().trainPointsCallback();
			break;
		case kBezierEffectType.kBezierEffectTypeTrainTicket:
			break;
		}
		
	}

	public void bezierEffectCallback()
	{		
        StartCoroutine(showDelayedCallback());
	}

	void xpStarCallBack()
	{
		
		SCUser user_ = SCGameState.sharedGameState().getUser();
		int currentLevel = level_;
		int nextLevel = level_;
        bool levelTrigger = false;
		bool lockTrigger = false;

		SCLevelManager levelsManager_ = SCLevelManager.sharedSCLevelManager();

        // Each level's required XP is treated as XP counted from the start of that level, so the
        // surplus over it carries into the next level.
        long oldTotalXps = levelsManager_.getRequiredXpsForLevel(currentLevel);
		long reqTotalXps = oldTotalXps;

		long userXps_IN = userXps_ + count_;

        // Example: level_ is 3, level 3 needs 100, userXps_ is 90 and count_ is 30, so the total
        // is 120. Since 120 >= 100 and level 4 exists, the loop moves to level 4 (needing, say,
        // 250) and leaves 20. The loop stops because 250 > 20. If a needed next level does not
        // exist, lockTrigger is set and the leftover is not reduced.
        if ((userXps_IN >= oldTotalXps) && levelsManager_.isLevelExist(currentLevel + 1))
        {
			levelTrigger = true;
			while(reqTotalXps <= userXps_IN)
			{
				if (userXps_IN >= reqTotalXps)
				{
					nextLevel++;
					if (levelsManager_.isLevelExist(nextLevel))
					{
						reqTotalXps = levelsManager_.getRequiredXpsForLevel(nextLevel);
						userXps_IN = userXps_IN - oldTotalXps;
						oldTotalXps = reqTotalXps;
					}
					else
					{
						lockTrigger = true;
						break;
					}
				}
			}
		}

        //Reset level only if there is level up
		level_ = levelTrigger ? user_.getLevel() : level_;

		// Outside train mode the level-up flag is cleared, so the progress bar is told that no
		// level-up happened, even though level_ may already have been reset from the user.
		if ( SCGameState.sharedGameState().getGameMode() != sc_kGameMode.kTrainMode)
		{
			levelTrigger = false;
		}
        // The bar receives the XP left within the reached level, that level's requirement, and, as
        // the last argument, the level held before this update.
        SCControlLayer.sharedControlLayer().updateXpProgressBarWithEffect(userXps_IN, reqTotalXps, level_, levelTrigger && !lockTrigger, currentLevel);
	}   

	void coinStarCallBack()
	{ 
        SoundManager.sharedSoundManager().playCoinsCollectEffect();
		SCUser user_ = SCGameState.sharedGameState().getUser();
	
		// The value comes from the game state's user, not from the value stored by setUserCoins.
		SCControlLayer.sharedControlLayer().updateCoinsBarWithEffect(user_.getCoins());
	}
	void buckStarCallBack()
	{
		SCUser user_ = SCGameState.sharedGameState().getUser();
		SCControlLayer.sharedControlLayer().updateBucksBarWithEffect(user_.getBucks());
	}

	public void setUserXps(long xps)
	{
		userXps_ = xps;
	}

	public void setTotalXps(long xps)
	{
		totalXps_ = xps;
	}

	public void setRequiredTotalXps(long xps)
	{
		reqTotalXps_ = xps;
	}

	public void setUserLevel(int level)
	{
		level_ = level;
	}

	public void setUserCoins(long coins)
	{
		userCoins_ = coins;
	}

	public void setUserBucks(long bucks)
	{
		userBucks_ = bucks;
	}

	/// <summary>
	/// Train and event points share the trophy position. Any type without a case falls back to the
	/// fixed point (300, 560).
	/// </summary>
	public Vector2 getEndPointForType(  kBezierEffectType type)
	{
		Vector2 vector_ ;
		switch(type)
		{
		case kBezierEffectType.kBezierEffectTypeCoin:
			vector_ = SCControlLayer.sharedControlLayer().getCoinSpritePosition();
			break;
		case kBezierEffectType.kBezierEffectTypeBuck:
			vector_ = SCControlLayer.sharedControlLayer().getGemSpritePosition();
			break;
		case kBezierEffectType.kBezierEffectTypeXp:
			vector_ = SCControlLayer.sharedControlLayer().getStarSpritePosition();
			break;
		case kBezierEffectType.kBezierEffectTypeBarn:
			vector_ = SCControlLayer.sharedControlLayer().getBarnSpritePosition();
			break;
		case kBezierEffectType.kBezierEffectTypeSilo:
			vector_ = SCControlLayer.sharedControlLayer().getSiloSpritePosition();
			break;
        case kBezierEffectType.kBezierEffectTypeDeco:
            vector_ = SCControlLayer.sharedControlLayer().getShopButtonPosition();
            break;
		case kBezierEffectType.kBezierEffectTypeTrainPoint:
			vector_ = SCControlLayer.sharedControlLayer().getTrainTrophiePosition();
			break;
		case kBezierEffectType.kBezierEffectTypeEventPoint:
			vector_ = SCControlLayer.sharedControlLayer().getTrainTrophiePosition();
			break;
		case kBezierEffectType.kBezierEffectTypeTrainTicket:
			vector_ = SCControlLayer.sharedControlLayer().getTicketSpritePosition();
			break;
		default:
			vector_ = new Vector2(300,560);
			break;
		}
		
		return  vector_;
	}

	void setCount(int count)
	{
		count_ = count;
	}
	int getCount()
	{
		return count_;	
	}
}
