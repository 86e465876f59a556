/*
 * Holds the player's session in a lazily created shared object: the constructor builds the user,
 * the user state and most feature managers, and loadGameStateFromServer fills them from a server
 * response in a fixed order. That load stops at the first sub-load that reports failure.
 * initializeManagers runs at the start of each load and creates the farm, tree revival and
 * neighbour objects that the constructor does not. Posting goes through the MonoBehaviour handler:
 * startPostMechanism and getPostDataStatus use the static SCGameStateHandler instance, and that
 * handler's Awake also stores itself in gameStateHanlder_ here. The game mode decides which
 * sections of the response are read.
 */
using System;
using UnityEngine;

public class SCGameState
{
	private static SCGameState shared_instance = null;
	
	SCUser user_;
	SCUserState userState_;
	sc_kGameMode gameMode_;

    //Management Stuff
    SCAnimalManager     animalManager_;
    int                 consumedAxeCount_;                  //an item
    int                 consumedDynamiteCount_;             //an item
    SCInventoryManager  inventoryManager_;
    SCMakerOperationManager     makerOperationManager_  ;
    SCMakerOutputManager        makerOutputManager_     ;
    SCDecorationItemSaleManager decorationItemSaleManager_;
    SCPopUpContainer            popUpStack;
    SCPopUpManager              popUpManager_;
    SCTutorialManager           tutorialManager;
    SCTruckOrderManager         truckOrderManager_;
    SCNewsPanelManager          newsPanelManager_;
    /// <summary>
    /// Nesting count for stopPosting and resumePosting: each stop adds one and each resume removes
    /// one, and the value never drops below zero. loadGameStateFromServer resets it to 0.
    /// </summary>
    int                         pauseCounter_;
    string                      json_;
    bool                        neighbourLiked;
    SCUser                      neighborUser_;
    int                         friendNeighborIndex_;
    ELMap                       postData_;
    bool                        socialPostInProgress_;
    int                         isLiked_;
    int                         following_;
    int                         followCount_;
    ELMap                       inventoryMap_;
    SCQuestManager              questManager_;
    Coroutine                   scheduler_;
    SCPetBowlManager            petBowlManager_;
    SCFarmManager               farmManager_;
    SCPetManager                petManager_;
    /// <summary>
    /// Public so SCGameStateHandler.Awake can store the surviving handler here; getGameStateHandler
    /// falls back to creating one when it is still null.
    /// </summary>
    public SCGameStateHandler   gameStateHanlder_;
    SCMoleMineManager           moleMineManager_;
    SCTreeRevivalManager        treeRevivalManager_;
    SCMultiplierPkgManager      multiplicationManager_;
    SCSponsorPayOffersManager   sponsorPayManager_;
    SCOfferPackManager          offerPackManager_;
    SCDailyLoginManager         dailyLoginManager_;           
    SCCustomOfferManager        customOfferManager_;
    SCStarterPackManager        starterPackManager_;
    SCRateUsManager             rateUsManager_;     
    SCTrainOrderManager         trainOrderManager_;
    SCTrainOrderJsonManager     trainOrderJsonManager_;
    SCNpcVisitorManager         npcVisitorManager_;
    SCRacoon dailyBonusRacoon_ ;

    public SCGameState()
    {   
        Initialize();             
    }

    /// <summary>
    /// Sets the mode to normal, zeroes the consumed counts and replaces the user, the user state
    /// and each listed manager with fresh objects, discarding anything loaded earlier. The farm
    /// manager, tree revival manager and neighbour user are not created here; initializeManagers
    /// supplies them before a server load.
    /// </summary>
    public void Initialize(){
        gameMode_ = sc_kGameMode.sc_kGameModeNormal;
        consumedAxeCount_ = 0;
        consumedDynamiteCount_ = 0;
        user_ = new SCUser();
        userState_ = new SCUserState();
        inventoryManager_ = new SCInventoryManager();
        popUpManager_ = new SCPopUpManager ();
        truckOrderManager_ = new SCTruckOrderManager();
        makerOperationManager_ = new SCMakerOperationManager();
        makerOutputManager_ = new SCMakerOutputManager();
        tutorialManager = new SCTutorialManager ();
        animalManager_ = new SCAnimalManager();
        questManager_ = new SCQuestManager();
        decorationItemSaleManager_ = new SCDecorationItemSaleManager();
        customOfferManager_ = new SCCustomOfferManager ();
        petManager_ = new SCPetManager ();
        petBowlManager_ = new SCPetBowlManager ();
        rateUsManager_ = new SCRateUsManager ();

		newsPanelManager_ = new SCNewsPanelManager();
        moleMineManager_ = new SCMoleMineManager();

        trainOrderManager_ = new SCTrainOrderManager();

        trainOrderJsonManager_ = new SCTrainOrderJsonManager();

        npcVisitorManager_ = new SCNpcVisitorManager();

        dailyLoginManager_ = new SCDailyLoginManager ();

		starterPackManager_ = new SCStarterPackManager();

        dailyBonusRacoon_ = new SCRacoon();
    }


    /// <summary>
    /// Undoes one stopPosting, and the clamp absorbs extra resumes: a stop followed by two resumes
    /// gives 1, then 0, then -1 clamped to 0.
    /// </summary>
    public void resumePosting()
    {
        pauseCounter_ --;

        pauseCounter_ = pauseCounter_ <= 0 ? 0 : pauseCounter_;
    }

    public SCMoleMineManager getMoleMineManager()
    {
        return moleMineManager_;
    }

    public SCGameStateHandler getGameStateHandler()
    {
        if (gameStateHanlder_ == null)
        {
            gameStateHanlder_ = new SCGameStateHandler();
        }
        return gameStateHanlder_;
    }

    public SCQuestManager getQuestManager()
    {
        return  questManager_;
    }
    public SCInventoryManager getInventoryManager()
    {
        return inventoryManager_;
    }

    public SCRateUsManager getRateUsManager(){
    return  rateUsManager_;
    }
    /// <summary>
    /// Builds an id for a new object from either the neighbour or the local user. It concatenates
    /// the user id, an underscore, the current max object id and the low 32 bits of
    /// DateTime.Now.Ticks cast to int, which can be negative, with no separator before the tick
    /// part. As a side effect the user's max object id goes up by one. For user id u and max id 7
    /// the result starts u_7 and continues with the tick digits. It returns an empty string when
    /// the chosen user is null.
    /// </summary>
    public string getClientId(bool forNeighbourUser)
    {
        SCUser aUser = null;
        
        if (forNeighbourUser)
        {
            aUser = neighborUser_;
        }
        else
        {
            aUser = user_;
        }

        if (aUser != null)
        {
            int newObjId = aUser.getObjectMaxId();
            aUser.setObjectMaxId(newObjId + 1);
            string clientId = aUser.getUserId() + "_" + newObjId + (int)System.DateTime.Now.Ticks;
            return clientId;
        }
        return string.Empty;
    }

    /// <summary>
    /// Each call must be matched by one resumePosting to bring the counter back to its earlier
    /// value.
    /// </summary>
    public void stopPosting()
    {
        pauseCounter_ ++;
    }

    /// <summary>
    /// Passing false returns the current instance without creating one, so the result can be null.
    /// Creation runs the constructor and therefore Initialize.
    /// </summary>
    static public SCGameState sharedGameState (bool createInstanceIfNull = true)
    {
        if (createInstanceIfNull && shared_instance == null)
        {
            shared_instance = new SCGameState();
        }
        return shared_instance;
    }

    public SCUser getNeighborUser()
    {
        return null;
    }
    public SCNpcVisitorManager getNPCVisitorManager()
    {
        return npcVisitorManager_;
    }
    public SCFarmManager getFarmManager()
    {
        return farmManager_;
    }
    public int getIsFollowing()
    {
        return 0;
    }

    public SCPetBowlManager getPetBowlManager()
    {
        return petBowlManager_;
    }
    public SCPetManager getPetManager()
    {
        return petManager_;
    }
    public SCTrainOrderJsonManager getTrainOrdersJsonManager(){
        return trainOrderJsonManager_;
    }
    public SCUser getUser()
    {
        return user_;
    }

    public SCTrainOrderManager getTrainOrdersManager()
    {
        return trainOrderManager_;
    }
    public SCTruckOrderManager getOrdersManager()
    {
        return truckOrderManager_;
    }

    public void stopPostMechanism()
    {
    }

    public bool isPostingDisabled()
    {
        bool isPostRunning = false;
        return isPostRunning;
    }

    public SCUserState getUserStats()
    {
        return userState_;
    }

    public sc_kGameMode getGameMode()
    {
        return gameMode_;
    }

    /// <summary>
    /// Uses the static handler that SCGameStateHandler.Awake sets, not the instance field; when no
    /// handler has woken yet, this does nothing.
    /// </summary>
    public void startPostMechanism()
    {
        if ( SCGameStateHandler.gameStateHanlder_ != null)
        {
            SCGameStateHandler.gameStateHanlder_.startPostMechanism();
        }
    }

    /// <summary>
    /// Reports None when no handler exists; otherwise it returns the handler's own status check.
    /// </summary>
    public sc_kPostDataStatus getPostDataStatus()
    {
        if (SCGameStateHandler.gameStateHanlder_ != null)
        {
            return SCGameStateHandler.gameStateHanlder_.getPostDataStatus();
        }
        return sc_kPostDataStatus.sc_kPostDataStatusNone;
    }

    /// <summary>
    /// Creates only the objects that are still null, so repeated loads keep the existing farm, tree
    /// revival, train order and decoration sale managers and their state, and each section's loader
    /// then updates them.
    /// </summary>
    void initializeManagers()
    {
        if (neighborUser_ == null)
        {
            neighborUser_ = new SCUser();
        }
        if (farmManager_ == null)
        {
            farmManager_ = new SCFarmManager();
        }

        if (decorationItemSaleManager_ == null)
        {
            decorationItemSaleManager_ = new SCDecorationItemSaleManager();
        }

        if (treeRevivalManager_ == null)
        {
            treeRevivalManager_ = new SCTreeRevivalManager();
        }

        if (trainOrderManager_ == null)
        {
            trainOrderManager_ = new SCTrainOrderManager();
        }
    }
    public void setUserGainXpsOnNeighbour(long xps)
    {
    }

    public void setUserLevelBeforeVisitNeighbour(int level)
    {
    }

    public SCTreeRevivalManager getTreeRevivalManager()
    {
        return treeRevivalManager_;
    }
    public SCPopUpManager getPopUpManager()
    {     
		return popUpManager_;
    }
    /// <summary>
    /// Delegates to popUpManager_, which the constructor always creates, so no null check is needed
    /// here.
    /// </summary>
    public bool canRemoveCurrentPopUp()
    {
        return popUpManager_.canRemoveCurrentPopUp();
    }
    public SCMakerOperationManager getMakerOperationManager()
    {
        return makerOperationManager_;
    }
    public SCTutorialManager getTutorialManager (){      
        return tutorialManager;
    }

    public SCNewsPanelManager getNewsPanelmanager()
    {
        return newsPanelManager_;
    }
    public SCMakerOutputManager getMakerOutputManager()
    {
        return makerOutputManager_;
    }

    public SCTruckOrderManager getTruckOrderManager()
    {
        return truckOrderManager_;
    }
    public SCAnimalManager getAnimalManager()
    {
        return animalManager_;
    }
    public SCRacoon getDailyBonusRaccon()
    {
        return SCRacoon.getInstance();
    }

    public int getConsumedAxeCount()
    {
        return consumedAxeCount_;
    }
    public int getConsumedDynamiteCount()
    {
        return consumedDynamiteCount_;
    }

    /// <summary>
    /// Negative counts are clamped to 0, so -3 stores 0; no upper limit is applied.
    /// setConsumedDynamiteCount follows the same rule.
    /// </summary>
    public void setConsumedAxeCount (int newCount)
    {
        if (newCount < 0)
        {
            consumedAxeCount_ = 0;
            return;
        }
        consumedAxeCount_ = newCount;
    }
    public void setConsumedDynamiteCount(int newCount)
    {
        if (newCount < 0)
        {
            consumedDynamiteCount_ = 0;
            return;
        }
        consumedDynamiteCount_ = newCount;
    }

    public SCMultiplierPkgManager getMultiplicationOfferManager()
    {
        return multiplicationManager_;
    }

    public SCSponsorPayOffersManager getSponsorPayManager()
    {
        return sponsorPayManager_;
    }

	public SCStarterPackManager getStarterPackManager()
    {
        return starterPackManager_;
    }

    public SCDailyLoginManager getDailyLoginManager()
    {
        return dailyLoginManager_;
    }

    public SCOfferPackManager getOfferPackManager()
    {
        return offerPackManager_;
    }

    public SCCustomOfferManager getCustomOfferManager()
    {
        return customOfferManager_;
    }

    /// <summary>
    /// Returns false for a null response or a missing data or data.user map, and as soon as any
    /// checked sub-loader returns false. Sections loaded before that point stay loaded, so a false
    /// result can leave the state partly updated. A missing optional section is skipped, and its
    /// manager keeps whatever it already held.
    /// </summary>
    public bool loadGameStateFromServer(ELMap responseMap)
    {
        if (responseMap == null)
        {
            return false;
        }

        // These steps run before the data checks, so even a response that fails later leaves
        // posting unpaused and the lazily created managers in place.
        pauseCounter_ = 0;
        initializeManagers();

        ELMap aDataMap = (ELMap)responseMap.getValueForKey("data");

        if (aDataMap == null)
        {
            return false;
        }

        ELMap aUserMap = (ELMap)aDataMap.getValueForKey("user") ;

        if (aUserMap == null)
        {
            return false;
        }

        bool isParsed = true;

        if (gameMode_ == sc_kGameMode.sc_kGameModeVisitingNeighbor)
        {
        }
        else
        {
            isParsed = user_.loadFromServerMap(aUserMap);

            ELMap aStarterPackModel = (ELMap)aDataMap.getValueForKey("starter_pack_model");

            if (aStarterPackModel != null)
            {
                starterPackManager_.loadStarterPackModelFromServer(aStarterPackModel);
            }

            if (gameMode_ != sc_kGameMode.sc_kGameModeVisitingNeighbor)
            {
                // Storage is cleared before the arrays are read, so a response without barn_items
                // or silo_items leaves both stores empty rather than keeping old items.
                SCBarnManager.sharedBarnManager(true).emptyStorage();
                SCStorageManager.sharedStorageManager(true).emptyStorage();

                ELArray aBarnItemsArray = (ELArray)aDataMap.getValueForKey("barn_items");

                if (aBarnItemsArray != null)
                {
                    isParsed = SCBarnManager.sharedBarnManager(true).loadFromServer(aBarnItemsArray);
                    if (!isParsed)
                    {
                        return false;
                    }
                }

                ELArray aSiloItemsArray = (ELArray)aDataMap.getValueForKey("silo_items");

                if (aSiloItemsArray != null)
                {
                    isParsed = SCStorageManager.sharedStorageManager(true).loadFromServer(aSiloItemsArray);

                    if (!isParsed)
                    {
                        return false;
                    }
                }

                ELMap aPeddlerMap = (ELMap)aDataMap.getValueForKey("peddler");

                if (aPeddlerMap != null)
                {
                    isParsed = SCPeddlerManager.getInstance().loadPeddlerFromServer(aPeddlerMap);
                    if (!isParsed)
                    {
                        return false;
                    }
                }
            }


            // Only normal mode reads user info, train, truck order and inventory data; other modes
            // skip straight to achievements.
            if (gameMode_ == sc_kGameMode.sc_kGameModeNormal)
            {
           
                ELMap aUserInfoMap = (ELMap)aDataMap.getValueForKey("user_info");
                if (aUserInfoMap != null)
                {
                    userState_.loadFromServerMap(aUserInfoMap);
                }
                else
                {
                    // A missing user_info map is replaced by an empty one and still passed to
                    // loadFromServerMap, so userState_ is reloaded on every normal-mode load.
                    aUserInfoMap = new ELMap();
                    userState_.loadFromServerMap(aUserInfoMap);
                }

                ELMap aTrainMap = (ELMap)aDataMap.getValueForKey("train");

                if (aTrainMap != null)
                {
                    isParsed = trainOrderManager_.populateTrainModel(aTrainMap);

                    if (!isParsed)
                    {
                        return false;
                    }
                }

                ELArray aTrainOrdArr = (ELArray)aDataMap.getValueForKey("train_orders");

                if (aTrainOrdArr != null)
                {
                    isParsed = trainOrderManager_.populateTrainOrders(aTrainOrdArr);

                    if (!isParsed)
                    {
                        return false;
                    }
                }

                // Truck orders load before the inventory, which the existing note below relies on
                // for its availability check.
                ELArray aTruckOrdersArr = (ELArray)aDataMap.getValueForKey("orders");

                if (aTruckOrdersArr != null)
                {
                    isParsed = truckOrderManager_.loadArrayFromServer(aTruckOrdersArr,false);
                    if (!isParsed)
                    {
                        return false;
                    }
                }

                ELMap aTruckMap = (ELMap)aDataMap.getValueForKey("truck");
                if (aTruckMap != null)
                {
                    isParsed = truckOrderManager_.populateTruckOrder (aTruckMap);
                    if (!isParsed)
                    {
                        return false;
                    }
                }

                //inventory gets processed after orders , for availability check
                ELArray aInventoriesArr = (ELArray)aDataMap.getValueForKey("inventory");
                if (aInventoriesArr != null)
                {
                    isParsed = inventoryManager_.loadFromServer(aInventoriesArr);
                    if (!isParsed)
                    {
                        return false;
                    }
                }
            }
            // When the achievements array is absent, populateSortedVGItems runs in place of a
            // load.
            ELArray aQuestsDictArr = (ELArray)aDataMap.getValueForKey(GConstants.kG_KEY_ACHIEVEMENTS);
            if (aQuestsDictArr != null)
            {
                isParsed = questManager_.loadFromServer(aQuestsDictArr);
                if (!isParsed)
                {
                    return false;
                }
            }
            else
            {
                questManager_.populateSortedVGItems();
            }

            ELArray aPetsArray = (ELArray)aDataMap.getValueForKey("pet");
            if (aPetsArray != null)
            {
                isParsed = petManager_.loadPetsArrayFromServer(aPetsArray);
                if (!isParsed)
                {
                    return false;
                }
            }

            // The outcome of this call is not checked, so the pet bowl section cannot end the load
            // early.
            ELArray aPetBowlsArray = (ELArray)aDataMap.getValueForKey("pet_house_bowl");
            if (aPetBowlsArray != null)
            {
                petBowlManager_.loadPetsBowlsArrayFromServer(aPetBowlsArray);
            }

            ELArray aAnimalsArray = (ELArray)aDataMap.getValueForKey(GConstants.kG_KEY_ANIMALS);
            if (aAnimalsArray != null)
            {
                isParsed = animalManager_.loadAnimalsArrayFromServer(aAnimalsArray);
                if (!isParsed)
                {
                    return false;
                }
            }

            ELArray aMakerOperationsDictArr = (ELArray)aDataMap.getValueForKey(GConstants.kG_KEY_MAKER_OPERATIONS);
            if (aMakerOperationsDictArr != null)
            {
                isParsed = makerOperationManager_.loadArrayFromServer(aMakerOperationsDictArr);
                if (!isParsed)
                {
                    // The two maker sections log an error before returning false; the other
                    // failing sections return without logging.
                    Debug.LogError("Maker Operations Not Parsed");
                    return false;
                }
            }

            ELArray aMakerOutputsDictArr = (ELArray)aDataMap.getValueForKey(GConstants.kG_KEY_MAKER_OUTPUTS);
            if (aMakerOutputsDictArr != null)
            {
                isParsed = makerOutputManager_.loadArrayFromServer(aMakerOutputsDictArr);
                if (!isParsed)
                {
                    Debug.LogError("Maker Outputs Not Parsed");
                    return false;
                }
            }

            // farmManager_ is non-null here because initializeManagers created it at the start of
            // this load.
            ELMap aFarmObjMap = (ELMap)aDataMap.getValueForKey(GConstants.kG_KEY_GRID_OBJECTS);
            if (aFarmObjMap != null)
            {
                isParsed = farmManager_.loadGridObjectsFromServer(aFarmObjMap);
                if (!isParsed)
                {
                    return false;
                }
            }

            ELArray aNPCVisitorModelMapArr=(ELArray)aDataMap.getValueForKey("npc_visitors");
            if(aNPCVisitorModelMapArr!=null) {
                isParsed= npcVisitorManager_.loadArrayFromServer(aNPCVisitorModelMapArr);
                if(!isParsed) {
                    return false;
                }
            }

            if (gameMode_ != sc_kGameMode.sc_kGameModeVisitingNeighbor){
                ELArray aUserGameMsgsArr=(ELArray)aDataMap.getValueForKey("game_messages");
            }
        }

        return true;
    }

   
}
