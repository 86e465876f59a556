using System.Collections.Generic;

/// <summary>
/// Builds the offer list and the sale pack from server data. It starts store purchases and grants
/// the bought contents.
/// </summary>
public class SCCustomOfferManager : ELObject, SCInAppOverlayDelegate  {

	private SCInAppOverlayDelegate SCInAppOverlayDelegate_;

	static private int MEGA_OFFER_ITEM_COUNT = 10;
	private List<string> inAppIDS = new List<string>();
	private int version;
	private ELArray offerModels_;
	private bool showNotification;
	private bool isShowingPackage_;
	private kSCOfferType offerPopUpType_;
	private SCMegaSaleMeta megaSaleMeta_;
	private SCMegaSaleModel megaSaleModel_;
	private SCCustomOfferModel buyingModel_;


	public SCCustomOfferManager () {
	}

	//Load the Meta file Offers availble with probability
	public void loadMetaModelFromServerJson()
	{
		ELMap metaMap = SCGameConstants.sharedGameConstants().getMegaSalePackMap();
		megaSaleMeta_ = new SCMegaSaleMeta();
		megaSaleMeta_.populate(metaMap);
	}


	//Load the server map and create the downloadable model from there
	public void loadModelFromServer(ELMap pMap)
	{
		// A null or empty map leaves any existing megaSaleModel_ in place.
		if (pMap!=null && pMap.count()>0)
		{
			megaSaleModel_ = new SCMegaSaleModel();
			bool isExists =  megaSaleModel_.populate(pMap);
			
			if (!isExists)
			{
			}
		}
	}

	//Load the server map and create the downloadable model from there
	public void populateOffersData(ELArray pMap, int pVer)
	{
		// The version must be stored before setNotificationStatus, which compares it with the
		// saved "offerV".
		version = pVer;
		setNotificationStatus();
		
		if (pMap != null && pMap.count()>0) {
			if (offerModels_==null) {
				offerModels_ = new ELArray();
			}
			// Each call replaces the previous list rather than appending to it.
			inAppIDS.Clear();
			offerModels_.emptyVector();
			ELMap metaMap;
			for (int i=0, j=pMap.count(); i<j; i++) {
				metaMap = (ELMap)pMap.getValueAtIndex(i);
				SCCustomOfferModel modelObj = new SCCustomOfferModel();
				bool success = modelObj.populate(metaMap);	
				// Models that fail to populate are dropped. Offer type 4 is never listed.
				if (success && modelObj.getOfferType() != 4 ) {
					offerModels_.addValue(modelObj);
					
				}
			}
		}
	}

	//Set the Popup is Removed if at offers tab
	public void setPopUpRemoved()
	{
		isShowingPackage_ = false;
	}
	
	//This is called from offer tab 
	//What package is pressed
	//Show appropriate popups 
	//Animate
	public void handleCellTap(SCCustomOfferModel pModel)
	{
		// Taps are ignored while a package is being shown.
		if(!isShowingPackage_)
		{
			if(pModel != null)
			{
				buyingModel_ = pModel;
				// This manager is passed as the overlay delegate, so a successful purchase arrives
				// at inAppPurchaseSuccessForIdentifier and awards buyingModel_.
				SCInAppOverlay.sharedInstance().buyItem(buyingModel_.getPackageBundleId(),this);
			}
			return;
		}
	}

	public void showMegaSalePopUp()
	{
		//This will call on offer pop up play button
		offerPopUpType_ = (kSCOfferType)megaSaleModel_.getOfferType();
	}

	//This is called to set tabs notification status
	public void updateNotificationStatus()
	{
		updateVersionNumber();
		showNotification = false;
		SCControlLayer.sharedControlLayer().showNotificationIcons();
	}
	
	//This function return the status of the notification visibility
	public bool shouldShowOfferNotification()
	{
		return showNotification;
	}

	//Take the data from server and persist all offers
	public bool checkAndPersistSalePackModel()
	{
		SCGameState gameState_ = SCGameState.sharedGameState();
		
		//Distregard this sale if its not in main
		sc_kGameMode gameMode = gameState_.getGameMode();
		// Packs are only created in the main game mode.
		if(gameMode != sc_kGameMode.sc_kGameModeMain)
		{
			return false;
		}
		
		// Check if any packages are created 
		if(megaSaleModel_ != null)
		{
			return false;
		}
		// Check if any pack is available
		if(megaSaleMeta_ != null)
		{
			
			bool isMegaSaleEnabled = megaSaleMeta_.isEnable();
			if(isMegaSaleEnabled)
			{
				ELMap packMap = new ELMap();
				// The start time is the server time, which getPackageRemainingTime later measures
				// against.
				long currtime = VGGameLoader.sharedInstance().getServerTime();
				packMap.setKeyValue(Constants.KEY_OFFER_STARTS, new ELLong(currtime));
				packMap.setKeyValue(Constants.KEY_GEMS, new ELInt(megaSaleMeta_.getNumberGems()));
				packMap.setKeyValue(Constants.KEY_COINS, new ELInt(megaSaleMeta_.getNumberCoins()));
				packMap.setKeyValue(Constants.ITEM_KEY1, new ELString(megaSaleMeta_.getItem1key()));
				packMap.setKeyValue(Constants.ITEM_KEY2, new ELString(megaSaleMeta_.getItem2key()));
				packMap.setKeyValue(Constants.ITEM_KEY3, new ELString(megaSaleMeta_.getItem3key()));
				packMap.setKeyValue(Constants.ITEM_KEY4, new ELString(megaSaleMeta_.getItem4key()));
				packMap.setKeyValue(Constants.ITEM_KEY5, new ELString(megaSaleMeta_.getItem5key()));
				packMap.setKeyValue(Constants.ITEM_KEY6, new ELString(megaSaleMeta_.getItem6key()));
				packMap.setKeyValue(Constants.ITEM_KEY7, new ELString(megaSaleMeta_.getItem7key()));
				packMap.setKeyValue(Constants.ITEM_KEY8, new ELString(megaSaleMeta_.getItem8key()));
				packMap.setKeyValue(Constants.ITEM_KEY9, new ELString(megaSaleMeta_.getItem9key()));
				packMap.setKeyValue(Constants.KEY_IS_ENABLED, new ELBool(megaSaleMeta_.isEnable()));
				packMap.setKeyValue(Constants.ITEM_KEY10, new ELString(megaSaleMeta_.getItem10key()));
				packMap.setKeyValue(Constants.ITEM_KEY11, new ELString(megaSaleMeta_.getItem11key()));
				packMap.setKeyValue(Constants.KEY_PRICE, new ELFloat(megaSaleMeta_.getPackagePrice()));
				packMap.setKeyValue(Constants.KEY_OFFER_TYPE, new ELInt(megaSaleMeta_.getOfferType()));
				packMap.setKeyValue(Constants.BUNDLE_ID, new ELString(megaSaleMeta_.getPackageBundleId()));
				packMap.setKeyValue(Constants.OFFER_DURATION, new ELLong(megaSaleMeta_.getPackageExpireAfter()));
								
				megaSaleModel_ = new SCMegaSaleModel();
				
				// The pack goes to the delta only if populate succeeds. The model stays assigned
				// either way, so later calls return false.
				bool success = megaSaleModel_.populate(packMap);	
				if(success)
				{
					putMegaSalePackInDelta();
				}
				else
				{
				}
				return success;
			}
		}
		return false;
	}

	//This is called from offer details popup
	//Pressing buy button 
	public void purchaseMegaSalePack()
	{
		if(buyingModel_ != null)
		{
		}
	}

	//We can get this call directly as store will demand so
	//Directly give user items
	public void megaSalePurchased()
	{
		// The items are granted before the status is marked purchased. The status key defaults to
		// the winter sale key unless the type is a mega sale.
		addMegaSaleItemToUserState();
		string key = Constants.KEY_WINTER_SALE_STATUS;

		
		if(megaSaleModel_.getOfferType().ToString().CompareTo(kSCOfferType.kSCOfferTypeMegaSale.ToString()) == 0)
		{
			key = Constants.KEY_MEGA_SALE_STATUS;
		}		
		ELUserDefaults.sharedInstance().setKeyValue(key, kcOfferPackStatus.kcOfferPackStatusPurchased.ToString());

		SCGameState.sharedGameState().getPopUpManager().removeAllPopUps();

	}

	//Used to modify the models.... Currently not using
	public void updateOfferModels()
	{
	}

	//This adds all the Mega Sale Offer Items to user
	//This function is called from main controller
	//when timer ends and also when purchase is complete
	public void addMegaSaleItemToUserState()
	{
		// With no pack loaded, nothing is granted.
		if(megaSaleModel_ != null)
		{
			int numGems = megaSaleModel_.getNumberGems();
			
			int numCoins = megaSaleModel_.getNumberCoins();
			
			
			
			string key1 = megaSaleModel_.getItem1key();
			
			string key2 = megaSaleModel_.getItem2key();
			
			string key3 = megaSaleModel_.getItem3key();
			
			string key4 = megaSaleModel_.getItem4key();
			
			string key5 = megaSaleModel_.getItem5key();
			
			string key6 = megaSaleModel_.getItem6key();
			
			string key7 = megaSaleModel_.getItem7key();
			
			string key8 = megaSaleModel_.getItem8key();
			
			string key9 = megaSaleModel_.getItem9key();
			
			string key10 = megaSaleModel_.getItem10key();
			
			string key11 = megaSaleModel_.getItem11key();
			
			//Get basic references
			SCUser user = SCGameState.sharedGameState().getUser();
			
			SCUserState userState = SCGameState.sharedGameState().getUserStats();
			
			//Update and log Coins
			userState.updateMaxPurchasedCoins(numCoins);
			// Each currency is both logged through the main controller and added to the user's
			// purchased totals.
			SCMainController.sharedMainController().updateAndLogCurrency(numCoins, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemCoin, "INAPPCOINS", string.Empty);
			user.updatePurchasedCoins(kGArithmaticOperationType.kGArithmaticAdd, numCoins);
			
			//Update and log Bucks
			userState.updateMaxPurchasedGems(numGems);
			SCMainController.sharedMainController().updateAndLogCurrency(numGems, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemGem, "INAPPGEMS", string.Empty);
			user.updatePurchasedBucks(kGArithmaticOperationType.kGArithmaticAdd, numGems);
			SCGameState.sharedGameState().getUserStats().incrementInappCount();
			
			//Stop the posting
			SCGameState.sharedGameState().stopPosting();
			
			//Update playerHUD to reflect balance changes
			SCControlLayer.sharedControlLayer().updatePlayerHud(0);
			
			//Get the item as ten
			SCCentralStorageWrapper.sharedStorageWrapper().addItem(key1, MEGA_OFFER_ITEM_COUNT, new UnityEngine.Vector2(0,0), false, 1.0f);
			SCCentralStorageWrapper.sharedStorageWrapper().addItem(key2, MEGA_OFFER_ITEM_COUNT, new UnityEngine.Vector2(0,0), false, 1.0f);
			SCCentralStorageWrapper.sharedStorageWrapper().addItem(key3, MEGA_OFFER_ITEM_COUNT, new UnityEngine.Vector2(0,0), false, 1.0f);
			SCCentralStorageWrapper.sharedStorageWrapper().addItem(key4, MEGA_OFFER_ITEM_COUNT, new UnityEngine.Vector2(0,0), false, 1.0f);
			SCCentralStorageWrapper.sharedStorageWrapper().addItem(key5, MEGA_OFFER_ITEM_COUNT, new UnityEngine.Vector2(0,0), false, 1.0f);
			SCCentralStorageWrapper.sharedStorageWrapper().addItem(key6, MEGA_OFFER_ITEM_COUNT, new UnityEngine.Vector2(0,0), false, 1.0f);
			SCCentralStorageWrapper.sharedStorageWrapper().addItem(key7, MEGA_OFFER_ITEM_COUNT, new UnityEngine.Vector2(0,0), false, 1.0f);
			SCCentralStorageWrapper.sharedStorageWrapper().addItem(key8, MEGA_OFFER_ITEM_COUNT, new UnityEngine.Vector2(0,0), false, 1.0f);
			SCCentralStorageWrapper.sharedStorageWrapper().addItem(key9, MEGA_OFFER_ITEM_COUNT, new UnityEngine.Vector2(0,0), false, 1.0f);
			SCCentralStorageWrapper.sharedStorageWrapper().addItem(key10, MEGA_OFFER_ITEM_COUNT, new UnityEngine.Vector2(0,0), false, 1.0f);
			SCCentralStorageWrapper.sharedStorageWrapper().addItem(key11, MEGA_OFFER_ITEM_COUNT, new UnityEngine.Vector2(0,0), false, 1.0f);
			
			//Resume posting
			SCGameState.sharedGameState().resumePosting();
		}
	}
	
	//This function return Model Array of offers
	public ELArray getOffersData()
	{
		updateOfferModels();
		return offerModels_;
	}

	//This function return all in-app IDs
	public List<string> getAllInAppIDs()
	{
		return inAppIDS;
	}

	//Put the Data in Delta
	public void putMegaSalePackInDelta()
	{
		if(megaSaleModel_ != null)
		{
			SCDeltaManager.sharedDeltaManager().addObject(megaSaleModel_, sc_kObjectType.sc_kObjectTypeMegaSalePackModel);
		}
	}

	//Function To get Remaining Time of MegaSale to display in timeron LearnF_Tab 1 and on Sale Timer Button
	public long getPackageRemainingTime()
	{
		// Remaining time equals expiry minus elapsed time. For example, with start 1000, now 1300
		// and expiry 600, the result is 300. Once past expiry, or with no pack, the result is 0.
		if(megaSaleModel_ != null)
		{
			long currTime = VGGameLoader.sharedInstance().getServerTime();
			long packTime = megaSaleModel_.getPackageStartTime();
			long timeDiff = currTime - packTime;
			long timeExpiry = megaSaleModel_.getPackageExpireAfter();
			
			if(timeDiff <= timeExpiry)
			{
				return (timeExpiry - timeDiff);
			}
			else
			{
				string key = Constants.KEY_WINTER_SALE_STATUS;
				if(megaSaleModel_.getOfferType().ToString().CompareTo(kSCOfferType.kSCOfferTypeMegaSale.ToString()) == 0)
				{
					key = Constants.KEY_MEGA_SALE_STATUS;
				}
			}
		}
		return 0;
	}

	//Function used to remove Mega Sale pack from user state profile
	//Would be used by both now and winter sale in their respective timer over cases
	public void deleteMegaSalePackFromUserState()
	{
		if(megaSaleModel_ != null)
		{
			string key = Constants.KEY_WINTER_SALE_STATUS;
			if(megaSaleModel_.getOfferType().ToString().CompareTo(kSCOfferType.kSCOfferTypeMegaSale.ToString()) == 0)
			{
				key = Constants.KEY_MEGA_SALE_STATUS;
			}
			SCDeltaManager.sharedDeltaManager().removeObject(megaSaleModel_, sc_kObjectType.sc_kObjectTypeMegaSalePackModel);
		}
	}
	  
	//Function used to award Items to User based on the Item key and count
	private void awardCustomPkgItemToUser()
	{
		UnityEngine.Debug.Log("Awarding Custom Package");
		if(buyingModel_ != null)
		{
			// Each key gets its own bezier effect. The delay of 1.0f * i staggers them, so the
			// third starts at 2.0.
			ELArray itemKey = buyingModel_.getGetItemKeys();
			int itemSize = itemKey.count();
			//Stop the posting
			SCGameState.sharedGameState().stopPosting();
			for(int i=0;i<itemSize;i++)
				{
					string firstKey = itemKey.getStringValueAtIndex(i, "");
				
					UnityEngine.GameObject bezierObj = new UnityEngine.GameObject();

					SCBezierEffectControlLayer bezierObjPtr = (SCBezierEffectControlLayer)bezierObj.AddComponent(typeof(SCBezierEffectControlLayer));
				
				// "2_1_1" grants the model's gem count and "2_2_1" its coin count. Any other key
				// is added as an item, getItemsCount at a time.
				if (firstKey=="2_1_1")
				{
					//check if first key is gem or coin and call the appropriate funcitons
					bezierObjPtr.createBezierStars(UnityEngine.Vector2.zero, 2, kBezierEffectType.kBezierEffectTypeBuck, "Common/gem_icon", (1.0f * i ));
				
					SCMainController.sharedMainController().updateAndLogCurrency(buyingModel_.getNumberOfGems(), kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemGem, "CUSTOMOFFER_GEMS", string.Empty);
					
				}else if (firstKey=="2_2_1")
				{
					bezierObjPtr.createBezierStars(UnityEngine.Vector2.zero, 2, kBezierEffectType.kBezierEffectTypeCoin, "Common/coin_icon", (1.0f * i ));
				
					SCMainController.sharedMainController().updateAndLogCurrency(buyingModel_.getNumberOfCoins(), kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemCoin, "CUSTOMOFFER_COINS", string.Empty);
				}else{
					
					bezierObjPtr.createBezierStars(UnityEngine.Vector2.zero, 2, kBezierEffectType.kBezierEffectTypeBarn, SCUtil.getThumnailImagePath(firstKey), (1.0f * i ));
					UnityEngine.Debug.Log(buyingModel_.getItemsCount());
					SCCentralStorageWrapper.sharedStorageWrapper().addItem(firstKey, buyingModel_.getItemsCount() , new UnityEngine.Vector2(0,0), false, 0);
				}
			}
			//Update playerHUD to reflect balance changes
			SCControlLayer.sharedControlLayer().updatePlayerHud(0);
			
			//Resume posting
			SCGameState.sharedGameState().resumePosting();
		}
		// buyingModel_ is cleared in every case, so a repeated success callback grants nothing.
		buyingModel_ = null;
		
	}
	public void customItemPurchased()
	{
		awardCustomPkgItemToUser();
		SCGameState.sharedGameState().getPopUpManager().removeAllPopUps();
	}
	public void updateVersionNumber()
	{
		// Saves the current version as seen, which clears the notification on the next
		// setNotificationStatus.
		int updatedVersion = ELUserDefaults.sharedInstance().getIntForKey("offerV", 0);

		if (version!=updatedVersion) {
			ELUserDefaults.sharedInstance().setKeyValue("offerV", version);
		}
	}
	
	public void setNotificationStatus()
	{
		// The notification shows whenever the server version differs from the saved one, whether
		// higher or lower.
		int updatedVersion  = ELUserDefaults.sharedInstance().getIntForKey("offerV", 0);
		
		//Update only when version is not same
		if(version != updatedVersion)
		{
			showNotification = true;
		}
		else
		{
			showNotification = false;
		}
	}

	public void btnBuyOfferPressed()
	{
		if(megaSaleModel_!=null)
		{
			purchaseMegaSalePack();
		}
	}


	#region implemented interfaces
	//Not needed
	public void inAppSuccessForIdentifier ()
	{}
	//Not needed
	public void inAppFailedForIdentifier ()
	{}
	//Not needed
	public void inAppSuccessForIdentifierBeforeForcePost ()
	{}

	/// <summary>
	/// The only store callback handled. It awards the custom package and closes all popups.
	/// </summary>
	public void inAppPurchaseSuccessForIdentifier ()
	{
		customItemPurchased();
	}

	//Not needed
	public void inAppRestoreFailed ()
	{}
	//Not needed
	public void inAppRestoreSuccess ()
	{}

	#endregion
}
