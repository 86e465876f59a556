/*
 * Runs the NPC visitors who come to the player's storage to buy items. Each visitor is a
 * SCNpcVisitorModel kept in npcVisitorModels_ and keyed by client id, with a SCNpcVisitorUI in
 * npcVisitors_ that walks the shared coming and going paths. generateNpc gives a new visitor a
 * random unused visitor type, a success or failure outcome, a free standing point and an arrival
 * time. updateVisitorWithRequestedItem later fills in the demanded item, quantity and coins from a
 * per-level probability map, which is filtered against storage counts and the level's coin bounds.
 * On a trade, doTradeWithNPCVisitor awards the rewards, frees the standing point and generates a
 * replacement visitor under the same client id; model changes are recorded through SCDeltaManager.
 */
using UnityEngine;
using System.Collections.Generic;

public  class SCNpcVisitorManager  
{
	/// <summary>
	/// Keys into the NPC constants map from getNPCConstants. Every lookup in this class passes -1
	/// as the fallback value.
	/// </summary>
	public  string STRING_KEY_UNLOCK_LEVEL = "unlock_level";
	public  string STRING_KEY_MAX_NPC ="max_npc";
	public  string STRING_KEY_MAX_TIME_INTERVAL ="max_time_interval";
	public  string STRING_KEY_MIN_TIME_INTERVAL ="min_time_interval";
	public  string STRING_KEY_MAX_COINS ="max_coins";
	public  string STRING_KEY_MIN_COINS ="min_coins";
	public  string STRING_KEY_XP_AWARDED ="xp_awarded";
	public  string STRING_KEY_INVALID_ITEMS="invalid_items";
	public  string STRING_KEY_COINS_AWARDED ="coins_awarded";
	
	public  string  STRING_KEY_MAX_TREIS = "max_tries";
	
	/// <summary>
	/// Six standing points for visitors. An entry's index, as a string, is its key in
	/// AVAILABLE_STANDING_POINTS and is the value stored as a model's current standing point index.
	/// </summary>
	public  string NPC_STANDING_POINTS = "[{\"pos_x\":36,\"pos_y\":26},{\"pos_x\":36,\"pos_y\":23},{\"pos_x\":36,\"pos_y\":22},{\"pos_x\":35,\"pos_y\":26},{\"pos_x\":35,\"pos_y\":23},{\"pos_x\":35,\"pos_y\":22}]";
	/// <summary>
	/// Store and category pairs scanned by getUnlockedNPCProductsTillLevelR: store_key 3 with five
	/// category keys.
	/// </summary>
	public  string NPC_APPLICABLE_CATEGORIES = "[{\"store_key\":3,\"category_key\":1},{\"store_key\":3,\"category_key\":2},{\"store_key\":3,\"category_key\":3},{\"store_key\":3,\"category_key\":4},{\"store_key\":3,\"category_key\":6}]";
	
	public  string STRING_KEY_NPC = "NPC";
	
	/// <summary>
	/// Number of parsed standing points, six with the string above. It bounds the random pick and
	/// the checks that release a point.
	/// </summary>
	private  int totalStandingPoints;
	/// <summary>
	/// Holds the min_coins and max_coins bounds for the player's level. It stays null until
	/// updateVisitorWithRequestedItem sets it, and filterProbabilityMap and getCountForDemandedItem
	/// read it, so they must run after that assignment.
	/// </summary>
	ELMap coinsMap_;
	/// <summary>
	/// Item key to weight map for the current request. It is replaced only when
	/// assembleItemProbabilityMapForCurrentLevel finds a level entry.
	/// </summary>
	private  ELMap itemProbabilityMapForCurrentLevel_;
	
	private  int  currentIndex_;
	private  ELArray goingPath_;
	private  ELArray  comingPath_;
	/// <summary>
	/// UI components of spawned visitors, emptied by resetNPCVisitor.
	/// </summary>
	private  List< SCNpcVisitorUI > npcVisitors_;
	/// <summary>
	/// Holds at most one model per client id, because addObject replaces a model whose id matches.
	/// The count sets the next client id and how many visitors schedualNewNPC still adds.
	/// </summary>
	private  ELArray npcVisitorModels_;
	/// <summary>
	/// True when assembleItemProbabilityMapForCurrentLevel turned a success order into a failure.
	/// It makes the failed branch of getCountForDemandedItem return minCount, and it is cleared at
	/// the start of each updateVisitorWithRequestedItem.
	/// </summary>
	private  bool resultChangedFromSuccessToFailuer_;
	private  ELArray npcStandingPositions;
	/// <summary>
	/// Maps a standing point index string to an ELBool, true when a visitor holds that point.
	/// </summary>
	private ELMap AVAILABLE_STANDING_POINTS;

	/// <summary>
	/// The standing points must be parsed before initStandingPointsMap, because that method loops
	/// over totalStandingPoints.
	/// </summary>
	public SCNpcVisitorManager ()
	{
		goingPath_  = null;
		comingPath_ = null;
		currentIndex_ = -1;
		
		npcVisitors_  		= new List<SCNpcVisitorUI>();
		npcVisitorModels_ 	= new ELArray();
		
		coinsMap_ = null;
		
		createPaths();
		itemProbabilityMapForCurrentLevel_ = null;
		
		npcStandingPositions = ELJsonUtil.createELArrayFromString(NPC_STANDING_POINTS);
		totalStandingPoints = npcStandingPositions.count();
		initStandingPointsMap();
	}
	
	
	/// <summary>
	/// Adds server visitor entries to npcVisitorModels_. It returns false at the first entry that
	/// fails to populate, and models added before that entry stay in the list. Example: with
	/// entries [A with meta_id "2_8_2", B], A is deleted, i drops back to 0 and B gets cid "1".
	/// </summary>
	public bool loadArrayFromServer( ELArray npcVisitors )
	{
		int count = npcVisitors.count();
		for ( int i = 0; i < npcVisitors.count(); i++)
		{
			ELMap valueObject = ( ELMap ) npcVisitors.getValueAtIndex( i );
			SCNpcVisitorModel visitorModel = new SCNpcVisitorModel();
			bool isSuccess = visitorModel.populate( valueObject );
			if ( isSuccess == false )
			{
				return false;
			}
			// This is to deal with the legacy case.
			if(valueObject.getStringValueForKey("meta_id", "2_8_1") != "2_8_2")
			{
				// The cid is rewritten as the 1-based position in the array after any deletions.
				// With isInit true, getAvailaleNPCPosition claims a free point without releasing
				// whatever index the model held before.
				valueObject.setKeyValue("cid", new ELString((i+1).ToString()));
				GridPoint availableLocation = getAvailaleNPCPosition(visitorModel, true);
				visitorModel.setLocation(availableLocation);
				addObject(visitorModel);
			}
			else
			{
				// Deleting from the caller's array shifts the next entry into slot i. The
				// decrement makes the loop visit that entry instead of skipping it.
				npcVisitors.deleteValueAtIndex(i);
				i--;
			}
		}

		return true;
	}
	
	/// <summary>
	/// Marks every standing point index as free.
	/// </summary>
	private void initStandingPointsMap()
	{
		AVAILABLE_STANDING_POINTS = new ELMap();
		for(int i = 0 ; i<totalStandingPoints ; i++)
			AVAILABLE_STANDING_POINTS.setKeyValue(i.ToString(), new ELBool(false));
	}
	
	/// <summary>
	/// Sets coinsMap_ first, then builds the item map (which may turn a success order into a
	/// failure), picks the item, and prices it as max sell price times the visitor's coin
	/// multiplier. The total is truncated: price 12.5 and count 3 give 37, and a count of -1 gives
	/// -12. The store key of the model is passed as the visitor key for the multiplier lookup.
	/// </summary>
	public  void  updateVisitorWithRequestedItem( SCNpcVisitorModel model )
	{
		int level = SCGameState.sharedGameState().getUser().getLevel();
		resultChangedFromSuccessToFailuer_ = false;
		coinsMap_ 						= getCoinsMapForOneNPCForLevel( level );
		
		assembleItemProbabilityMapForCurrentLevel( model );
		
		string itemKey = getDemandedItemKey();
		double pricePerItem = getPricePerItem( model.getStoreKey(), itemKey );
		
		int count = getCountForDemandedItem( itemKey, pricePerItem, model.getOrderStatus());
		int totalAmount = (int)( pricePerItem * count );
		
		model.setItemId( itemKey );
		model.setcoinRewarded( totalAmount );
		model.setQuantity( count );
		
		SCDeltaManager.sharedDeltaManager().addObject( model, model.getObjectType() );
	}
	
	/// <summary>
	/// Returns without doing anything while the player is below the unlock level. Item, coins and
	/// quantity are stored as empty or -1 until updateVisitorWithRequestedItem fills them. The
	/// model is added under cid (replacing any model with the same id), recorded as a delta and
	/// spawned on screen.
	/// </summary>
	public void generateNpc( string cid,long delay,string defaultVisitorKey = "2_8_1" )
	{
		int level = SCGameState.sharedGameState().getUser().getLevel();
		if(getNPCUnlockLevel() > level)
		{
			return;
		}
		//	setting the NPCVisitorModel Object
		SCNpcVisitorModel visitorModel = new SCNpcVisitorModel();
		
		//	generation of visitor Key based on probability
		string visitorKey = getVisitorKey();
		// Empty when every visitor type in the NPC category already has a model, or the category
		// has no items.
		if(visitorKey == string.Empty) 
			visitorKey = defaultVisitorKey;
		
		
		//	generation of the order type
		sc_kNPCVisitorsOrderType orderType = getOrderResult( visitorKey );
		
		//	generation of the position where the npc should STAND
		GridPoint position = getAvailaleNPCPosition(visitorModel);

		long serverTime = VGGameLoader.sharedInstance().getServerTime();
		// Arrival is scheduled as server time plus the delay.
		long sceduledArrivalTime = serverTime + delay;
	
		ELMap data = new ELMap();
		
		data.setKeyValue( "cid", new ELString( cid ) );
		data.setKeyValue( "meta_id", new ELString( visitorKey ) );
		data.setKeyValue( "pos_x", new ELInt( position.x ) );
		data.setKeyValue( "pos_y", new ELInt( position.y ) );
		data.setKeyValue( "item_meta_id", new ELString( string.Empty ) );
		data.setKeyValue( "coins", new ELInt( -1 ) );
		data.setKeyValue( "status", new ELInt( (int) orderType ) );
		data.setKeyValue( "quantity", new ELInt ( -1 ) );
		data.setKeyValue( "arrival_time", new ELLong (sceduledArrivalTime) );
		
		visitorModel.populate( data );
		
		addObject( visitorModel );
		
		SCDeltaManager.sharedDeltaManager().addObject( visitorModel, visitorModel.getObjectType() );
		
		displayNPCCharactor( visitorModel, sc_kNPCVisitorPosition.sc_kNPCVisitorPositionNew );
	}

	
	//getter
	public string    getDemandedItemKey()
	{
		string itemKey = string.Empty;
		// Weighted pick from the map built by assembleItemProbabilityMapForCurrentLevel; the
		// result is empty when that map is still null.
		itemKey = getRandomKeyFromProbabilityMap( itemProbabilityMapForCurrentLevel_ );
		return itemKey;
	}
	
	/// <summary>
	/// Each key of coins_awarded is split on the separator constant into a lower and an upper
	/// level. The first inclusive range containing level wins: with bounds 1 and 10, level 7
	/// matches and level 11 moves on to the next key. With no match, the map under the last key
	/// visited is returned. A key with fewer than two parts throws IndexOutOfRangeException, and a
	/// part that isn't numeric makes int.Parse throw.
	/// </summary>
	public  ELMap  getCoinsMapForOneNPCForLevel( int level)
	{
		SCVGGameConstants gameConstant = SCUtil.getGameConstants();
		ELMap NPCConstants 			   = gameConstant.getNPCConstants();
		ELMap coinsMapForLevels= ( ELMap ) NPCConstants.getValueForKey(STRING_KEY_COINS_AWARDED);
		ELArray LevelKeys     = coinsMapForLevels.getAllKeysN();
		int totalLevelKeys    = LevelKeys.count();
		string key = string.Empty;
		
		for(int i = 0; i < totalLevelKeys; i++)
		{
			key = LevelKeys.getStringValueAtIndex(i, string.Empty);
			if(key != string.Empty)
			{
				string[] keysInArray = key.Split(new char[] { VGConstants.VG_PARSE_UNDER_SCORE_SEPERATOR }, System.StringSplitOptions.RemoveEmptyEntries);
				int index = key.LastIndexOf("_");
				if(index < 0) index = 0;
				string lowerLevel =  keysInArray[0];
				string upperLevel =  keysInArray[1];
				int startLevel = int.Parse(lowerLevel);
				int endLevel   = int.Parse(upperLevel);
				
				if(level >= startLevel && level <= endLevel)
				{
					return ( ELMap ) coinsMapForLevels.getValueForKey(key);
				}
			}
		}
		return ( ELMap ) coinsMapForLevels.getValueForKey(key);
	}
	
	/// <summary>
	/// minCount is ceil(minCoin/price), and maxCount is floor(maxCoin/price), raised to at least 1.
	/// Example: minCoin 100, maxCoin 500 and price 30 give 4 and 16. With storage 10, a success
	/// draws between 4 and 10, which the stock covers, and a failure draws between 11 and 16, which
	/// exceeds it. Order types other than success and failed return 0.
	/// </summary>
	public int   getCountForDemandedItem( string   metaKey, double pricePerItem, sc_kNPCVisitorsOrderType result)
	{
		int count 					= 0;

		int maxCoin = coinsMap_.getIntValueForKey(STRING_KEY_MAX_COINS, -1);
		int minCoin = coinsMap_.getIntValueForKey(STRING_KEY_MIN_COINS, -1);
		
		int currentCountInStorage   = SCCentralStorageWrapper.sharedStorageWrapper().getCountForKey( metaKey );
		
		int minCount         		= Mathf.CeilToInt((float)(minCoin/pricePerItem));
		int maxCount            	= Mathf.FloorToInt((float)(maxCoin/pricePerItem));
		maxCount = maxCount < 1 ? 1 : maxCount;
		
		// Storage lies in [minCount, maxCount), so the range can be split at the stored count.
		if ( minCount <= currentCountInStorage  &&  ( currentCountInStorage < maxCount) )
		{
			switch( result)
			{
			case sc_kNPCVisitorsOrderType.sc_kNPCVisitorsOrderTypeSuccess:
				count = SCUtil.getRandomNumberInRange(minCount , currentCountInStorage, 123);
				break;
			case sc_kNPCVisitorsOrderType.sc_kNPCVisitorsOrderTypeFailed:
				count = SCUtil.getRandomNumberInRange(currentCountInStorage + 1, maxCount, 123);
				break;
			default:
				break;
			}
		}
		else
		{
			switch( result)
			{
			case sc_kNPCVisitorsOrderType.sc_kNPCVisitorsOrderTypeSuccess:
				// Storage at or above maxCount covers any count in the full range. Storage below
				// minCount can't meet the coin minimum, so -1 is returned.
				if(currentCountInStorage >= maxCount)
				{
					count = SCUtil.getRandomNumberInRange(minCount , maxCount, 123);
				}
				else
				{
					count = -1;// customer will automatically decline to buy 
				}
				break;
			case sc_kNPCVisitorsOrderType.sc_kNPCVisitorsOrderTypeFailed:
				// After a downgrade from success, the smallest count is used instead of a random
				// one.
				if(resultChangedFromSuccessToFailuer_ == true)
				{
					count = minCount;
				}
				else
				{
					count = SCUtil.getRandomNumberInRange(minCount , maxCount, 123);
				}
				break;
			default:
				break;
			}
		}
		
		return count;
	}
	
	/// <summary>
	/// Returns -1.0 when metaKey has no product object. Otherwise it returns the item's max sell
	/// price times the visitor's coin multiplier, for example 20 × 1.5 = 30.
	/// </summary>
	public  double getPricePerItem( string visitorKey, string metaKey )
	{
		SCVGStorageOperationProduct itemObject = ( SCVGStorageOperationProduct ) VGObject.getObjectForKey( metaKey );
		if ( itemObject == null )
		{
			return -1.0;
		}
		SCVGNpcVisitor visitorObject = ( SCVGNpcVisitor ) VGObject.getObjectForKey( visitorKey );
		int maxPriceOfItem = itemObject.getMaxSellPrice();
		double multiplier  = visitorObject.getCoinMultiplier();
		double pricePerItem = maxPriceOfItem * multiplier;
		return pricePerItem;
	}
	
	/// <summary>
	/// Starts from all visitor types in the NPC category and removes one matching entry for each
	/// existing model, so a type already present is not picked again. The survivors are shuffled
	/// and one is chosen at a random index. The result is empty when none are left.
	/// </summary>
	public  string   getVisitorKey( )
	{
		string key;

		VGCategory npcOrderCategory 		= VGObject.getCategory( Constants.STRING_NPC_VISITORS_STORE_KEY, Constants.STRING_NPC_VISITORS_CATEGORY_KEY );
		ELArray productsInCategory   		= npcOrderCategory.getItems().getAllValuesN();

		if( npcVisitorModels_ != null && npcVisitorModels_.count() > 0 )
		{
			for ( int i = npcVisitorModels_.count(), j = 0; j < i; j++ )
			{
				SCNpcVisitorModel model    = ( SCNpcVisitorModel ) npcVisitorModels_.getValueAtIndex(j);
				SCVGNpcVisitor visitorObj  = ( SCVGNpcVisitor )	model.getVGObject();
				key = visitorObj.getKey();
				
				for ( int productTotal = productsInCategory.count(), k = 0; k < productTotal; k++)
				{
					SCVGNpcVisitor obj = (SCVGNpcVisitor) productsInCategory.getValueAtIndex( k );
					if ( key == ( ( SCVGNpcVisitor )obj ).getKey() )
					{
						productsInCategory.deleteValueAtIndex( k );
						break;
					}
				}
			}
		}
		SCUtil.shuffleArray( productsInCategory );
		key = string.Empty;
		
		int totalProducts = productsInCategory.count();
		if ( totalProducts > 0 )
		{
			int index = Random.Range( 0, totalProducts );
			key = ( ( SCVGNpcVisitor ) productsInCategory.getValueAtIndex( index ) ).getKey();
		}
		return key;
	}

	
	/// <summary>
	/// The success weight is the visitor's success rate and the failure weight is 100 minus it, out
	/// of a total of 100. A rate of 70 gives a 70/30 split. Any key other than "success" counts as
	/// a failure.
	/// </summary>
	public  sc_kNPCVisitorsOrderType   getOrderResult( string visitorKey )
	{
		sc_kNPCVisitorsOrderType orderType = sc_kNPCVisitorsOrderType.sc_kNPCVisitorsOrderTypeNone;
		
		SCVGNpcVisitor visitorObj = ( SCVGNpcVisitor ) VGObject.getObjectForKey( visitorKey );
		double successRate  	  = visitorObj.getSuccessRate();
		double failureRate      = 100 - successRate;
		
 		ELMap probabilityMap	   = new ELMap();
		
		string successKey  		  = "success";
		string failureKey  		  = "failed";
		probabilityMap.setKeyValue ( successKey, new ELDouble( successRate ) );
		probabilityMap.setKeyValue ( failureKey, new ELDouble( failureRate ) );
		
		string   key 		   	   = SCUtil.getByProbability( probabilityMap, 100, false );
		if ( key == successKey )
		{
			orderType = sc_kNPCVisitorsOrderType.sc_kNPCVisitorsOrderTypeSuccess;
		}
		else if ( key == failureKey )
		{
			orderType = sc_kNPCVisitorsOrderType.sc_kNPCVisitorsOrderTypeFailed;
		}
		else
		{
			orderType = sc_kNPCVisitorsOrderType.sc_kNPCVisitorsOrderTypeFailed;
		}
		
		return orderType;
	}

	/* This function is called only when we enter the game at first time, 
	 * We are creating the NPC visitors objects that are already present in user's storage 
	 * and also calling the schedule functions for the future NPC visitors as per the rule 
	 * decided by planner */
	public  void  loadNPCs()
	{
		// Each stored model gets its prefab from its resource folder plus "1", is placed at the
		// character generation grid point, and receives the shared paths and its walking speed. A
		// model whose prefab fails to load gets no UI.
		SCNpcVisitorModel  visitor = null;

		if ( npcVisitorModels_ != null )
		{
			for ( int i = npcVisitorModels_.count(), j = 0; j < i; j++ )
			{
				visitor = ( SCNpcVisitorModel ) npcVisitorModels_.getValueAtIndex(j);
				SCVGNpcVisitor visitorObj = ( SCVGNpcVisitor ) visitor.getVGObject();
				string resourceFolder         = SCUtil.getResourceFolderPath( visitorObj, kGResourceType.kGResourceTypeZip );
				string visitorPath            = resourceFolder + "1";
				//create the visitors and store it in the form of a list.
				GameObject npcVisitor = SCUtil.LoadGameObject( visitorPath );
				
				if ( npcVisitor != null )
				{
					GameObject visitorObjectFromStorage = (GameObject)GameObject.Instantiate(npcVisitor);
					visitorObjectFromStorage.transform.position = SCSettings.GetPositionAtGridPoint( Constants.characterGenerationGridPoint);
					visitorObjectFromStorage.name = visitorObj.getName();
					SCNpcVisitorUI visitorUI = visitorObjectFromStorage.GetComponent< SCNpcVisitorUI >();
					visitorUI.Initialize( visitor );
					SCVGNpcVisitor visitorObject = ( SCVGNpcVisitor ) visitor.getVGObject();
					visitorUI.setPaths( goingPath_, comingPath_, visitorObject.getWalkingSpeed());
					visitorUI.scheduleNPCArrival();

					npcVisitors_.Add( visitorUI );
				}
			}
		}
		
		// Adds new visitors up to the maximum after the stored ones are restored.
		schedualNewNPC();
	}

	/* This function is called when we want to schedule a new NPC visitor for loading onto the storage
	 * Basically Called when we loaded the NPCs that are already present into the storage
	 * Factors on which the NPCs random loading depends :
	 * Max number of NPCs can be loaded at a time
	 * Minimum time to bring the NPC visitor
	 * Maximum time to bring the NPC visitor */ 
	public  void  schedualNewNPC()
	{
		// Returns without scheduling while the player is below the unlock level.
		int level = SCGameState.sharedGameState().getUser().getLevel();
		if(getNPCUnlockLevel() > level)
		{
			return;
		}
		
		ELMap constants 	= SCUtil.getGameConstants().getNPCConstants();
		int maxNPCs 		= constants.getIntValueForKey( STRING_KEY_MAX_NPC, -1 );
		// Zero or negative when the maximum is already reached, so the loop does not run.
		int npcToLoad   	= maxNPCs - getCurrentNPCCount();

		int  delay = 0;
		for ( int i = 0; i < npcToLoad; i++ )
		{
			int minTimeInterval	= constants.getIntValueForKey( STRING_KEY_MIN_TIME_INTERVAL, -1 );
			int maxTimeInterval = constants.getIntValueForKey( STRING_KEY_MAX_TIME_INTERVAL, -1 );
			int timeReducingFactor = getNPCTimeReducingFactor();
			// The delays add up so arrivals are staggered: draws of 30 and then 45 give delays of
			// 30 and 75. The divisor is 1, from getNPCTimeReducingFactor.
			delay += SCUtil.getRandomNumberInRange( minTimeInterval, maxTimeInterval/timeReducingFactor, 123 );
			// generateNpc adds a model before the next pass, so getNPCCID returns a higher id on
			// each pass.
			generateNpc(getNPCCID(), delay);
		}
	}
	
	public int getNPCUnlockLevel()
	{
		ELMap constants 	= SCUtil.getGameConstants().getNPCConstants();
		return constants.getIntValueForKey( STRING_KEY_UNLOCK_LEVEL, -1 );
	}
	
	public int getNPCXPAwarded()
	{
		ELMap constants 	= SCUtil.getGameConstants().getNPCConstants();
		return constants.getIntValueForKey( STRING_KEY_XP_AWARDED, -1 );
	}

	public int getCurrentNPCCount()
	{
		// A missing list counts as zero visitors.
		if ( npcVisitorModels_ == null  )
		{
			return 0;
		}
		return npcVisitorModels_.count();
	}

	//Getting the Client ID to assign to the NPC visitor which will be shortly generated. 
	public string getNPCCID()
	{
		ELArray npcVisitors = npcVisitorModels_;
		if(npcVisitors == null || npcVisitors.count() == 0)
		{
			return "1";
		}
		
		int count = npcVisitors.count();
		// One more than the number of models: 3 models give "4".
		string cid =  (count+1).ToString();

		return cid;
	}
	
	
	/* This function is called to find out the basket position (standing position) of NPC visitor using random function. 
	 * This function will ensure that there will be no clashes between NPCs in other words there will not be any NPCs 
	 * at the point where the new NPC is going to be loaded into the storage */
	public GridPoint getAvailaleNPCPosition(SCNpcVisitorModel visitor, bool isInit = false)
	{
		// Example: with points 2 and 3 taken and a random pick of 2, the upward scan settles on 4.
		// If nothing above is free, the downward scan starts just below the original pick. If
		// every point is taken, both scans fail and the original random index is claimed again.
		int randomPosition = Random.Range(0, totalStandingPoints);
		bool isInUse = AVAILABLE_STANDING_POINTS.getBoolValueForKey(randomPosition.ToString());

		if(isInUse)
		{
			for(int i = randomPosition+1; i < totalStandingPoints ; i ++)
			{
				isInUse = AVAILABLE_STANDING_POINTS.getBoolValueForKey(i.ToString());
				if(!isInUse)
				{
					randomPosition = i;
					break;
				}
			}
			
			if(isInUse)
			{
				for(int i = randomPosition-1; i >= 0 ; i --)
				{
					isInUse = AVAILABLE_STANDING_POINTS.getBoolValueForKey(i.ToString());
					if(!isInUse)
					{
						randomPosition = i;
						break;
					}
				}
			}
		}
		
		// The visitor's earlier point is freed unless isInit is true, and only when its index is
		// below the point count.
		int prevPosition = visitor.getCurrentStandingPointIndex();
		if(prevPosition < totalStandingPoints && !isInit)
			AVAILABLE_STANDING_POINTS.setKeyValue(prevPosition.ToString(), new ELBool(false));

		visitor.setCurrentStandingPointIndex(randomPosition);
		AVAILABLE_STANDING_POINTS.setKeyValue(randomPosition.ToString(), new ELBool(true));

		ELMap position = (ELMap) npcStandingPositions.getValueAtIndex(randomPosition);
		int pos_x = position.getIntValueForKey("pos_x", -1);
		int pos_y = position.getIntValueForKey("pos_y", -1);
	 	return( new GridPoint(pos_x, pos_y) );
	}
	
	//	Method that populates the path pointed that the npc will use to come and go to the storage .
	public  void  createPaths()
	{
		// The coming path holds three points in arrival order and the going path holds three in
		// leaving order. The same two arrays are handed to every visitor UI through setPaths.
		goingPath_  = new ELArray();
		comingPath_ = new ELArray();
	
		
		SCVGPathPoints pathPoints = new SCVGPathPoints( 66, 120 ); 
		comingPath_.addValue( pathPoints );
		
		pathPoints = new SCVGPathPoints( 66, 27 );
		comingPath_.addValue( pathPoints );

		
		pathPoints = new SCVGPathPoints( 38, 27 );
		
		comingPath_.addValue( pathPoints );
		
		pathPoints = new SCVGPathPoints( 36, 23 );
		goingPath_.addValue( pathPoints );

		pathPoints = new SCVGPathPoints( 72, 23 );
		goingPath_.addValue( pathPoints );

		pathPoints = new SCVGPathPoints( 72, 120 );
		goingPath_.addValue( pathPoints );
	}

	public  ELArray getGoingPath()
	{
		return goingPath_;
	}
	
	public  ELArray getComingPath()
	{
		return comingPath_;
	}
	
	/// <summary>
	/// Posting is stopped for the whole update and resumed at the end. Accepting gives the quest
	/// action, the coins (times the event multiplier) with a drop and coin animation, XP when the
	/// constant is above 0, and takes the quantity out of storage. Declining only goes through the
	/// shared steps that follow.
	/// </summary>
	public  void doTradeWithNPCVisitor(SCNpcVisitorModel visitor, 
	                                      sc_kNPCVisitorsOrderTradeType tradeStatus, float goingTime)
	{
		SCGameState.sharedGameState().stopPosting();
		
		visitor.setStatus( sc_kNPCVisitorsStatus.sc_kNPCVisitorsStatusIdle );
		
		switch( tradeStatus )
		{
		case sc_kNPCVisitorsOrderTradeType.sc_kNPCVisitorsOrderTradeAccept:
			SCQuestManager questManager = SCGameState.sharedGameState().getQuestManager();
			questManager.performQuestAction(sc_kQuestAction.sc_kQuestActionSellToNPCvisitors, Constants.KEY_COLLECT_ACTION, 1);
			
			int xpToAward = SCUtil.getGameConstants().getNPCConstants().getIntValueForKey(STRING_KEY_XP_AWARDED, -1);
			int totalCoins = visitor.getcoinRewarded();
			
			int coinMultiplier = getCoinsMultiplierAndUpdateEventPointsForEvent(visitor);
			totalCoins *= coinMultiplier;			
			
			SCMainController.sharedMainController().updateAndLogCurrency(totalCoins,kGArithmaticOperationType.kGArithmaticAdd,kGPremiumItemType.kItemCoin,"NPCVISITOR", string.Empty);
			
			GameObject go = new GameObject();
			SCBezierEffectControlLayer bezierEffect = (SCBezierEffectControlLayer) go.AddComponent(typeof(SCBezierEffectControlLayer));
			GridPoint location = visitor.getLocation();
			Vector3 visitorPos = SCSettings.GetPositionAtGridPoint(location);
			// The item icon drops 50 units right of and above the visitor's position.
			Vector3 UIIconDropPoint = new Vector3( visitorPos.x+50, visitorPos.y+50);
			
			string itemPic = SCUtil.getThumnailImagePath(visitor.getItemId());
			SCMainController.sharedMainController().UIDropAnimation(itemPic, visitor.getQuantity(), UIIconDropPoint);
			bezierEffect.createBezierStars( visitorPos, totalCoins, kBezierEffectType.kBezierEffectTypeCoin, "Common/coin_icon", 1.5f);
			
			if(xpToAward > 0)
			{
				SCMainController mainCon = SCMainController.sharedMainController();
				Vector2 xpPosition = SCSettings.GetPositionAtGridPoint(visitor.getLocation());
				SCLevelController.sharedSCLevelController().updateExperienceLevel( xpToAward, xpPosition);
			}
			
			SCCentralStorageWrapper.sharedStorageWrapper().consumeItemForKey(visitor.getItemId(), visitor.getQuantity());
    		break;
		case sc_kNPCVisitorsOrderTradeType.sc_kNPCVisitorsOrderTradeDecline:
    		break;
    	default:
    		break;
		}
		
		SCDeltaManager.sharedDeltaManager().addObject( visitor, visitor.getObjectType() );
		
		ELMap constants = SCUtil.getGameConstants().getNPCConstants();
		int minTimeInterval	= constants.getIntValueForKey(STRING_KEY_MIN_TIME_INTERVAL, -1);
		int maxTimeInterval	= constants.getIntValueForKey(STRING_KEY_MAX_TIME_INTERVAL, -1);
		int timeReducingFactor = getNPCTimeReducingFactor();
		// Uses the same interval rule as schedualNewNPC, with goingTime truncated to whole units
		// and added on top.
		int delay = SCUtil.getRandomNumberInRange(minTimeInterval, maxTimeInterval/timeReducingFactor, 123);

		delay += (int)goingTime;
		// The point is freed before generateNpc, so the replacement visitor can take the same
		// spot.
		int prevPosition = visitor.getCurrentStandingPointIndex();
		if(prevPosition < totalStandingPoints)
			AVAILABLE_STANDING_POINTS.setKeyValue(prevPosition.ToString(), new ELBool(false));
		// Reusing the client id makes addObject replace this visitor's model. The store key is
		// passed as the fallback visitor key.
		generateNpc(visitor.getClientId(), delay, visitor.getStoreKey());

		SCGameState.sharedGameState().resumePosting();
	}
	
	/// <summary>
	/// Collects the products up to level from each listed category whose version range includes the
	/// bundled version. It returns null only when the category JSON fails to parse, and pairs with
	/// a key of 0 or less are skipped.
	/// </summary>
	public ELArray getUnlockedNPCProductsTillLevelR(int level)
	{
			
		ELArray categoryMap = ELJsonUtil.createELArrayFromString(NPC_APPLICABLE_CATEGORIES);

		if ( categoryMap == null )
		{
			return null;
		}
		
		int totalCategories = categoryMap.count();
		ELArray vgProducts = new ELArray();
		for ( int i = 0; i < totalCategories; i++ )
		{
			ELMap categoryObject = ( ELMap ) categoryMap.getValueAtIndex( i );
			if ( categoryObject != null )
			{
				float bundledVersion = ELUtil.getBundledVersion();
				int storeKey        = ( int ) categoryObject.getIntValueForKey( "store_key", -1 );
				int categoryKey     = ( int ) categoryObject.getIntValueForKey( "category_key", -1 );
				if ( storeKey > 0 && categoryKey > 0 )
				{
					VGCategory category = VGObject.getCategory( storeKey, categoryKey );
					ELMapI products     = category.getProductsTillLevelN( level );
					if ( products != null )
					{
						ELArray listOfProducts = products.getAllValuesN();
						for ( int j = listOfProducts.count(), k = 0; k < j; k++)
						{
							VGProduct vgProduct = ( VGProduct ) listOfProducts.getValueAtIndex( k );
							if ( SCUtil.doVersionExistsBetween( bundledVersion, vgProduct.getMinVersion(),
							                                   vgProduct.getMaxVersion()) == false )
							{
								continue;
							}
							vgProducts.addValue( vgProduct );
						}
					}
				}
			}
		}
		return vgProducts;
	}
	
	/* This function is called on tutorial, where we don't want to schedule NPCs from anywhere */
	public void unscheduleNPCGeneration()
	{
		//Does nothing
	}

	/// <summary>
	/// Spawns the visitor's prefab at the character generation grid point, wires the shared paths
	/// and the walking speed, schedules the arrival and keeps the UI.
	/// </summary>
	public void displayNPCCharactor(SCNpcVisitorModel model, sc_kNPCVisitorPosition position)
	{
		Debug.Log("Display NPC Visitor");
		SCVGNpcVisitor  visitorObj       = ( SCVGNpcVisitor ) model.getVGObject();
		string resourceFolder            = SCUtil.getResourceFolderPath( visitorObj, kGResourceType.kGResourceTypeZip );
		string visitorPath               = resourceFolder + "1";
		//create the visitors and store it in the form of a list.

		GameObject visitorObjectFromStorage = GameObject.Instantiate(SCUtil.LoadGameObject( visitorPath ));
		visitorObjectFromStorage.transform.position = SCSettings.GetPositionAtGridPoint( Constants.characterGenerationGridPoint);
		SCNpcVisitorUI visitorUI = visitorObjectFromStorage.GetComponent< SCNpcVisitorUI >();
		visitorUI.Initialize( model );
		visitorObjectFromStorage.name = visitorObj.getName();
		SCVGNpcVisitor visitorObject = ( SCVGNpcVisitor ) model.getVGObject();
		visitorUI.setPaths( goingPath_, comingPath_, visitorObject.getWalkingSpeed());
		visitorUI.scheduleNPCArrival();
		npcVisitors_.Add( visitorUI );
	}
	
	/// <summary>
	/// i never increases, because each pass removes the first entry after unscheduling its arrival.
	/// The loop ends when the list is empty, and the models in npcVisitorModels_ are left as they
	/// are.
	/// </summary>
	public  void resetNPCVisitor()
	{
		for(int i = 0 ; i < npcVisitors_.Count ; )
		{
			SCNpcVisitorUI visitor = npcVisitors_[ i ];
			visitor.unScheduleNPCArrival();
			npcVisitors_.Remove( visitor );
		}
	}
	
	public  ELArray  getNPCVisitors( )
	{
		return npcVisitorModels_;
	}
	
	/// <summary>
	/// A model whose client id matches an existing one replaces it in place. Other models are
	/// appended, and a null model or list is ignored.
	/// </summary>
	public  void addObject( SCNpcVisitorModel  visitorModel)
	{
		if ( npcVisitorModels_ != null  && visitorModel != null)
		{
			for( int i = 0 ; i < npcVisitorModels_.count() ; i ++)
			{
				SCNpcVisitorModel visitorModelInList = (SCNpcVisitorModel)npcVisitorModels_.getValueAtIndex(i);
				if(visitorModelInList.getClientId() == visitorModel.getClientId())
				{
					npcVisitorModels_.replaceValueAtIndex(i, visitorModel);
					return;
				}
			}
			npcVisitorModels_.addValue( visitorModel );
		}
	}
	
	/// <summary>
	/// Removes product keys whose version range excludes the bundled version. The key array is
	/// taken before the loop, so deleting keys does not disturb the iteration.
	/// </summary>
	public void applyFilterVersionBasedOnMap(ELMap probabilityMapForCurrentLevel)
	{
		if ( probabilityMapForCurrentLevel == null || probabilityMapForCurrentLevel.count() == 0)
		{
			return;
		}
		
		ELArray products = probabilityMapForCurrentLevel.getAllKeysN();
		if ( products == null || ( products != null && products.count() <= 0 ) )
		{
			return;
		}
		
		int totalProducts = products.count();
		float bundledVersion = ELUtil.getBundledVersion();
		for ( int i = 0; i < totalProducts; i++ )
		{
			string key = products.getStringValueAtIndex( i, string.Empty );
			
			SCVGStorageOperationProduct vgProductObject   = ( SCVGStorageOperationProduct ) VGObject.getObjectForKey( key );
			if ( SCUtil.doVersionExistsBetween( bundledVersion, vgProductObject.getMinVersion(),
			                                   vgProductObject.getMaxVersion()) == false )
			{
				probabilityMapForCurrentLevel.deleteValueForKey( key );
			}
		}
	}
	
	/// <summary>
	/// Loads the per-level NPC JSON named from the resource folder, "NPC" and a level suffix, and
	/// reads the entry whose key is the level number. Resources.Load returns null for a missing
	/// asset, so reading .text then throws. If the map or the level entry is missing, the previous
	/// item map is kept.
	/// </summary>
	public void assembleItemProbabilityMapForCurrentLevel(SCNpcVisitorModel model)
	{
		int level = SCGameState.sharedGameState().getUser().getLevel();
		string suffix = SCUtil.getNPCJsonSuffixByLevel(level);
		
		SCVGMetaJson metaJson = (SCVGMetaJson ) VGObject.getObjectForKey("2_4_8");
		string resourceFolder = SCUtil.getResourceFolderPath( metaJson, kGResourceType.kGResourceTypeZip );
		string resourceName   = resourceFolder + STRING_KEY_NPC + suffix;
		string data = Resources.Load<TextAsset>(resourceName).text;
		ELMap mapAtLevelN     = ELJsonUtil.createELMapFromString( data );
		if ( mapAtLevelN != null)
		{
			ELMap probabilityMapForCurrentLevel = ( ELMap ) mapAtLevelN.getValueForKey(level.ToString());
			if(probabilityMapForCurrentLevel != null)
			{
				// This filters the loaded level map itself, so the clones below start from the
				// version-filtered copy.
				applyFilterVersionBasedOnMap(probabilityMapForCurrentLevel);
				ELMap copyMapFornextLevel = SCUtil.cloneMap(probabilityMapForCurrentLevel);
				
				filterProbabilityMap(copyMapFornextLevel, model);
				// Some items fit both the stock and the coin bounds, so items that other visitors
				// already demand are removed from them.
				if(copyMapFornextLevel.count() > 0 )
				{
					itemProbabilityMapForCurrentLevel_ = copyMapFornextLevel;
					removeAlreadyDemandedItem(itemProbabilityMapForCurrentLevel_);
				}
				else
				{
					// No item fits, so a success order is turned into a failure. The unfiltered
					// clone is then used, minus demanded and out-of-stock items.
					if(model.getOrderStatus() == sc_kNPCVisitorsOrderType.sc_kNPCVisitorsOrderTypeSuccess)
					{
						model.setOrderStatus(sc_kNPCVisitorsOrderType.sc_kNPCVisitorsOrderTypeFailed);
						resultChangedFromSuccessToFailuer_ = true;
					}
					itemProbabilityMapForCurrentLevel_ = SCUtil.cloneMap(probabilityMapForCurrentLevel);
					removeAlreadyDemandedItem(itemProbabilityMapForCurrentLevel_, true);
				}
				
				// If even that leaves nothing, the version-filtered level map itself is used, with
				// no stock or demand checks.
				if(itemProbabilityMapForCurrentLevel_.count() <= 0)
				{
					if(model.getOrderStatus() == sc_kNPCVisitorsOrderType.sc_kNPCVisitorsOrderTypeSuccess)
					{
						model.setOrderStatus(sc_kNPCVisitorsOrderType.sc_kNPCVisitorsOrderTypeFailed);
						resultChangedFromSuccessToFailuer_ = true;
					}
					itemProbabilityMapForCurrentLevel_ = probabilityMapForCurrentLevel;
				}
			}
		}
	}
	
	/// <summary>
	/// For each item in the map it computes the stock value as max sell price × visitor multiplier
	/// × stored count. Out-of-stock items are always removed. A success order drops items whose
	/// stock value is below min_coins, since the stock can't pay the minimum. Any other order type
	/// drops items whose stock value is above max_coins. Example: price 10, multiplier 1.5 and
	/// stock 4 give 60, which is dropped for success with minimum 100 and kept for failure with
	/// maximum 500.
	/// </summary>
	public void filterProbabilityMap(ELMap mapForCurrentLevel, SCNpcVisitorModel model)
	{	
		if ( mapForCurrentLevel.count() <= 0)
		{
			return;
		}
		
		ELArray products = mapForCurrentLevel.getAllKeysN();
		if ( products == null || ( products != null && products.count() <= 0 ) )
		{
			return;
		}
		
		
		sc_kNPCVisitorsOrderType orderType = model.getOrderStatus();
		int maxCoin = coinsMap_.getIntValueForKey(STRING_KEY_MAX_COINS, -1);
		int minCoin = coinsMap_.getIntValueForKey(STRING_KEY_MIN_COINS, -1);
		float multiplier = (float)((SCVGNpcVisitor)model.getVGObject()).getCoinMultiplier();
		
		
		int totalProducts = products.count();
		
		int presentCount = 0;
		SCVGStorageOperationProduct  vgStorageItem = null;
		
		for ( int i = 0; i < totalProducts; i++ )
		{
			string key = products.getStringValueAtIndex( i, string.Empty );
			
			presentCount = SCCentralStorageWrapper.sharedStorageWrapper().getCountForKey(key);
			
			if(presentCount <= 0)
			{
				mapForCurrentLevel.deleteValueForKey(key);
			}
			else if(orderType == sc_kNPCVisitorsOrderType.sc_kNPCVisitorsOrderTypeSuccess)
			{
				vgStorageItem = (SCVGStorageOperationProduct) VGObject.getObjectForKey(key);
				int pricePerItem = vgStorageItem.getMaxSellPrice();
				if(minCoin > pricePerItem * multiplier * presentCount)
				{
					mapForCurrentLevel.deleteValueForKey(key);
				}
			}
			else
			{
				vgStorageItem = (SCVGStorageOperationProduct) VGObject.getObjectForKey(key);
				int pricePerItem = vgStorageItem.getMaxSellPrice();
				if(maxCoin < pricePerItem * multiplier * presentCount)
				{
					mapForCurrentLevel.deleteValueForKey(key);
				}
			}
		}
	}
	
	/// <summary>
	/// Adds up the weights of all non-empty keys (a missing value counts as 0) and passes that sum
	/// as the total to getByProbability. It returns an empty string when the map or its key list is
	/// null.
	/// </summary>
	public string getRandomKeyFromProbabilityMap(ELMap map)
	{
	
		if(map == null)
		{
			return string.Empty;
		}
		
		double totalProbability = 0;
		ELArray keys = map.getAllKeysN();
		
		if(keys == null)
		{
			return string.Empty;
		}
		
		for ( int i = 0; i < keys.count(); i++ )
		{

			string key = keys.getStringValueAtIndex( i, string.Empty );

			if ( key != string.Empty )
			{
				totalProbability += map.getDoubleValueForKey( key, 0 );
			}
		}

		string result  = string.Empty;
		result  = SCUtil.getByProbability( map , totalProbability, false);
		return result;
	}

	/// <summary>
	/// Removes every item that an existing visitor already demands. When the flag is set, it also
	/// removes items with no stock left.
	/// </summary>
	public void removeAlreadyDemandedItem(ELMap probabilityMap, bool shouldRemoveItemsWithCountZero = false)
	{
		if(npcVisitorModels_ == null && shouldRemoveItemsWithCountZero == false)
		{
			return;
		}

		if ( npcVisitorModels_ != null && npcVisitorModels_.count() > 0 )
		{
			for ( int i = npcVisitorModels_.count(), j = 0; j < i; j++ )
			{
				SCNpcVisitorModel model    = ( SCNpcVisitorModel ) npcVisitorModels_.getValueAtIndex(j);
				if(model.getItemId() != string.Empty)
				{
					probabilityMap.deleteValueForKey( model.getItemId() );
				}
			}
		}
		
		if(shouldRemoveItemsWithCountZero == false)
		{
			return;
		}
		
		ELArray products = probabilityMap.getAllKeysN();
		for ( int i = products.count(), j = 0; j < i; j++ )
		{
			string key = products.getStringValueAtIndex( j, string.Empty );
			
			int currentCountInStorage = SCCentralStorageWrapper.sharedStorageWrapper().getCountForKey(key);
			if(currentCountInStorage <= 0)
			{
				probabilityMap.deleteValueForKey(key);
			}
		}
	}

	/// <summary>
	/// Returns 1, so doTradeWithNPCVisitor leaves the coin total unchanged.
	/// </summary>
	public int getCoinsMultiplierAndUpdateEventPointsForEvent(SCNpcVisitorModel visitor)
	{
		int coinMultiplier = 1;
		
		return coinMultiplier;
	}
	
	/// <summary>
	/// Returns 1, so the maximum interval used for scheduling is not reduced.
	/// </summary>
	public int getNPCTimeReducingFactor()
	{
		int timeReducingFactor = 1;

		return timeReducingFactor;
	}
	
	/// <summary>
	/// Plays event-point stars from the visitor's grid position on a new GameObject carrying the
	/// bezier effect component.
	/// </summary>
	public void playEventPointBrazierEffectForVisitor(SCNpcVisitorModel visitor, int eventPoints)
	{
		GridPoint location = visitor.getLocation();
		
		Vector2 visitorPos = SCSettings.GetPositionAtGridPoint(location);
		
		GameObject go = new GameObject();
		SCBezierEffectControlLayer bezierEffect = (SCBezierEffectControlLayer) go.AddComponent(typeof(SCBezierEffectControlLayer));
		
		bezierEffect.createBezierStars( visitorPos, eventPoints, kBezierEffectType.kBezierEffectTypeEventPoint, "npc_event", 0.0f);
	}
}
