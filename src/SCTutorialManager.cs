/*
 * Runs a step-by-step tutorial from a table of SCTutorialModel entries keyed by kTutorialStep,
 * where each entry names the step played after it. playTutorial stores the step on the user and
 * schedules performDelayedExecution with LeanTween. When the delay ends, performDelayedExecution
 * reads the step back and shows its Tutorial_Racoon bubble, arrow, popup or camera move, setting a
 * flag for each overlay it shows. Game code reports progress through updateCounter or setDone:
 * setDone stores a completion bit in one of two user integers, hides the flagged overlays, clears
 * tutorial mode on farm objects and plays the next step. Arrow and racoon positions for the patch
 * and chicken steps come from setPositionsForTutorialArrow, which must run before those steps.
 */
using UnityEngine;
using BitBenderGames;

/// <summary>
/// Has no base class and holds no scene object of its own. It reaches the user, popups, camera and
/// farm objects through the shared singletons called below, so one instance drives the whole
/// sequence.
/// </summary>
public class SCTutorialManager  {
	
	/// <summary>
	/// Step models keyed by the int value of kTutorialStep. loadTutorialMeta fills it, and
	/// performDelayedExecution, setDone, updateCounter and updateTutorialDialogMessage look models
	/// up with the same int cast.
	/// </summary>
	private ELMapI tutorialModels;
	//View properties
	private bool arrowObj;
	private bool racoonObj;
	private bool tutorialPopUp;
	/// <summary>
	/// Besides marking the message layer as shown, this flag stops a note from being queued a
	/// second time while the popup manager cannot add it yet.
	/// </summary>
	private bool messagePopUp;
	private bool commonPopUp;
	private bool cropHarvesting;
	private bool buyChicken;
	private bool breadMaker;

	//object references - needed across tutorial steps
	private SCUIObject patch;
	private SCUIObject chickenCoop;
	private SCUIObject ordersBoard;

	//position - needed across tutorial steps
	private Vector3 patchPosition;
	/// <summary>
	/// Grid anchors that performDelayedExecution and placeArrowOnGrid add fixed offsets to when
	/// they place the racoon bubble and the arrow. They are set together with the object references
	/// above.
	/// </summary>
	private GridPoint patchGridPosition;
	
	private Vector3 chickenPosition;
	private GridPoint chickenPenGridPosition;
	
	/// <summary>
	/// Converted from the order board's layer position in setPositionsForTutorialArrow. The order
	/// board tap step offsets from it for the racoon, the camera and the arrow.
	/// </summary>
	private GridPoint orderBoardGridPosition;

	private bool showDelayedTutorialMessageLayer = false;
	
	/// <summary>
	/// Builds the step table at construction, so every message and title is localized in the
	/// language active at that moment. performLanguageChangedTasks rebuilds the table later.
	/// </summary>
	public SCTutorialManager()
	{
		loadTutorialMeta();
	}
	
	/*
	 * Function: loadTutorialMeta
	 * Description: Load tutorial entries
	 */ 
	 
	private void loadTutorialMeta()
	{
		SC.Log("load tutorial meta");
		// The map is created once and reused by every later reload instead of being replaced.
		if(tutorialModels == null)
		{
			tutorialModels = new ELMapI();
		}
		
		// Clearing first removes all entries from an earlier load. Without it, a reload after the
		// reskin check stopped holding would keep the two train intro entries.
		tutorialModels.emptyMap();
		// Fetched ahead of time because it becomes the welcome note's message text below. The
		// other entries localize their text inline.
		string PressAnywhere = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_WELCOME_NOTE);
		
		// Arguments are the step itself, the step that follows it (kTutorialNone ends a chain), a
		// repeat count, a display type constant, message text and title text. Visual steps carry a
		// title and leave the message blank. Note and action steps do the opposite.
		SCTutorialModel tutorial_modal_introstory= new SCTutorialModel(kTutorialStep.kTutorialIntroductionStory
		                                                             ,kTutorialStep.kTutorialWelcomeNote
		                                                             ,0               				
		                                                             ," " 
		                                                             ," "
		                                                             ," ");
		// A step with no entry here shows nothing: performDelayedExecution returns when the lookup
		// gives null, and setDone plays no follow-up step. So any new step added to kTutorialStep
		// needs its own setKeyValue call.
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialIntroductionStory, tutorial_modal_introstory); //id 31
		
		//welcome note
		SCTutorialModel tutorial_modal_welcome= new SCTutorialModel(kTutorialStep.kTutorialWelcomeNote
		                                                ,kTutorialStep.kTutorialCropsHarvestingVisual  //id=1
		                                                ,0               				
			                                            ,Constants.TUTORIAL_MESSAGE_LAYER 
			                                            ,PressAnywhere
		                                                ," ");
		// The welcome note leads into the first chain: crop harvest visual and action, seeding
		// visual and action, the take-time note, the multiply visual, the explore note, then the
		// chicken purchase, feed, speed-up and egg collect steps.
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialWelcomeNote, tutorial_modal_welcome); //id 0
		
		//harvest crop - visual
		SCTutorialModel tutorial_modal_harvest_visual = new SCTutorialModel(kTutorialStep.kTutorialCropsHarvestingVisual
													,kTutorialStep.kTutorialCropsHarvestingAction //id=2
													,0                    
													,Constants.TUTORIAL_CROPS_SEEDING   
													," "
													,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_CROPS_HARVESTING_TITLE));
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialCropsHarvestingVisual, tutorial_modal_harvest_visual); //id 1
		
		//harvest crop - action
		SCTutorialModel tutorial_modal_harvest_action = new SCTutorialModel(kTutorialStep.kTutorialCropsHarvestingAction
													,kTutorialStep.kTutorialCropsSeedingVisual //id=3
													,6  //tutorial count                   
													,Constants.TUTORIAL_RACOON  //racoon text type
													,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_CROPS_HARVESTING_ACTION)
													," ");
		// A repeat count of 6 means updateCounter must be called six times before this step is set
		// done. Between calls, updateTutorialDialogMessage shows 6 minus the stored counter as the
		// number still to go.
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialCropsHarvestingAction, tutorial_modal_harvest_action); //id 2
		
		
		//seed block - visual
		SCTutorialModel tutorial_modal_seed_visual = new SCTutorialModel(kTutorialStep.kTutorialCropsSeedingVisual
													,kTutorialStep.kTutorialCropsSeedingAction //id=4
													,0                 
													,Constants.TUTORIAL_CROPS_SEEDING
													," "
													,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_CROPS_SEEDING_TITLE));
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialCropsSeedingVisual, tutorial_modal_seed_visual); //id 3
						
		//seed block - action
		SCTutorialModel tutorial_modal_seed_action = new SCTutorialModel(kTutorialStep.kTutorialCropsSeedingAction
													,kTutorialStep.kTutorialCropsTakeTimeNote //id=5
													,6                      
													,Constants.TUTORIAL_RACOON
													,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_CROPS_SEEDING_ACTION)
													," "
													);
		// Seeding uses the same count of 6 as harvesting. Its action runs on empty patches, while
		// harvesting runs on grown ones (see setTutorialModeOnTutorialObjects).
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialCropsSeedingAction, tutorial_modal_seed_action); //id 4
		
		//crops take time note
		SCTutorialModel tutorial_modal_cropstakeTime = new SCTutorialModel(kTutorialStep.kTutorialCropsTakeTimeNote
			                                            	,kTutorialStep.kTutorialCropsMultiplyVisual  //id=6
			                                            	,0    
		                                            		,Constants.TUTORIAL_MESSAGE_LAYER
	                                            			,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_CROPS_TAKETIME_NOTE)
			                                    	        ," ");
		// Note steps have a count of 0. They never go through the counter path and are finished by
		// a direct setDone.
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialCropsTakeTimeNote, tutorial_modal_cropstakeTime); //id 5
		
		//multiple crops - visual
		SCTutorialModel tutorial_modal_multi_visual = new SCTutorialModel(kTutorialStep.kTutorialCropsMultiplyVisual
			                                            ,kTutorialStep.kTutorialExploreNote //id=7
			                                            ,0                
			                                            ,Constants.TUTORIAL_CROPS_MULTIPLY
			                                            ," "
			                                            ,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_CROPS_MULTIPLY_TITLE));
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialCropsMultiplyVisual, tutorial_modal_multi_visual); //id 6
				
		//explore note
		SCTutorialModel tutorial_modal_Explore = new SCTutorialModel(kTutorialStep.kTutorialExploreNote
		                                            ,kTutorialStep.kTutorialChickenPurchaseVisual //id=8
		                                            ,0
		                                            ,Constants.TUTORIAL_MESSAGE_LAYER
		                                            ,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_EXPLORE_FARM_NOTE)
		                                            ," ");
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialExploreNote, tutorial_modal_Explore); //id 7
		
		//purchase chicken coop - visual
		SCTutorialModel tutorial_modal_chick_visual = new SCTutorialModel(kTutorialStep.kTutorialChickenPurchaseVisual
		                                        	,kTutorialStep.kTutorialChickenPurchaseAction //id=9
			                                        ,0                
			                                        ,Constants.TUTORIAL_CHICKEN_PURCHASE
			                                        ," "
		                                      		,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_CHICKEN_PURCHASE_TITLE));
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialChickenPurchaseVisual, tutorial_modal_chick_visual); //id8
		
		//purchase chicken coop - action
		SCTutorialModel tutorial_modal_chick_action = new SCTutorialModel(kTutorialStep.kTutorialChickenPurchaseAction
		                                        	,kTutorialStep.kTutorialChickenFeedVisual //id=10
		                                        	,3                
		                                        	,Constants.TUTORIAL_RACOON
		                                        	,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_CHICKEN_PURCHASE_ACTION)
		                                        	," ");
		// Chicken purchase, feed, speed-up egg and egg collect each need three updateCounter
		// calls. For purchase and speed-up, the reskin branch of updateTutorialDialogMessage picks
		// a message by the remaining count.
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialChickenPurchaseAction, tutorial_modal_chick_action); //id 9
		
		//feed chicken coop - visual
		SCTutorialModel tutorial_modal_feed_visual = new SCTutorialModel(kTutorialStep.kTutorialChickenFeedVisual
		                                        	,kTutorialStep.kTutorialChickenFeedAction //id=11    
			                                        ,0                
			                                        ,Constants.TUTORIAL_CHICKEN_FEEDING
			                                        ," "
		                                        	,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_CHICKEN_FEED_TITLE));
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialChickenFeedVisual, tutorial_modal_feed_visual); //id 10	

		//feed chicken coop - action
		SCTutorialModel tutorial_modal_feed_action = new SCTutorialModel(kTutorialStep.kTutorialChickenFeedAction
		                                        		,kTutorialStep.kTutorialSpeedUpEggAction //id=12
			                                        	,3                
			                                        	,Constants.TUTORIAL_RACOON
			                                        	,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_CHICKEN_FEED_ACTION)
			                                        	," ");
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialChickenFeedAction, tutorial_modal_feed_action); //id 11	
		
		
		//speedup egg action
		SCTutorialModel tutorial_modal_speedup_egg_action = new SCTutorialModel(kTutorialStep.kTutorialSpeedUpEggAction
			                                  				,kTutorialStep.kTutorialEggCollectVisual //id=13
			                                       	 ,3                
			                                        ,Constants.TUTORIAL_RACOON
			                                        ,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_SPEED_UP_EGG_ACTION)
			                                        ," ");
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialSpeedUpEggAction, tutorial_modal_speedup_egg_action); //id 12
		
		
		//collect egg - visual
		SCTutorialModel tutorial_modal_egg_visual = new SCTutorialModel(kTutorialStep.kTutorialEggCollectVisual
		                                        ,kTutorialStep.kTutorialEggCollectAction //id=14
			                                    ,0                
			                                    ,Constants.TUTORIAL_EGG_COLLECT
			                                    ," "
		                                        ,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_EGG_COLLECT_TITLE));
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialEggCollectVisual, tutorial_modal_egg_visual); //id 13
		
		//collect egg - action
		SCTutorialModel tutorial_modal_egg_action = new SCTutorialModel(kTutorialStep.kTutorialEggCollectAction
		                                        ,kTutorialStep.kTutorialNone
		                                        ,3                
		                                        ,Constants.TUTORIAL_RACOON
		                                        ,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_EGG_COLLECT_ACTION)
		                                        ," ");
		// Egg collect ends its chain with kTutorialNone, so setDone plays nothing after it. The
		// bread chain below starts from a separate playTutorial of the bread making note.
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialEggCollectAction, tutorial_modal_egg_action); //id 14
		
		
		//bread making /revamp - Intro..

		//bread making  note
		SCTutorialModel tutorial_modal_bread_note = new SCTutorialModel(kTutorialStep.kTutorialBreadMakingNote
		                                            ,kTutorialStep.kTutorialBuyBreadMakerAction //id=16
		                                            ,0               
		                                            ,Constants.TUTORIAL_MESSAGE_LAYER
		                                            ,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_BREAD_MAKING_NOTE)
		                                            ," ");
		// From the bread note, one chain runs: buy bread maker, speed up construction, remove
		// cover, bread visual, bread action, speed up bread, truck arrival start and note, order
		// board info and tap, ship note, truck return wait, truck collect, thank-you note and
		// guest user note.
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialBreadMakingNote, tutorial_modal_bread_note); //id 15


		//buy bread maker - action
		SCTutorialModel tutorial_modal_buy_breadmaker_action = new SCTutorialModel(kTutorialStep.kTutorialBuyBreadMakerAction
		                                     		,kTutorialStep.kTutorialSpeedUpMakerConsAction // action speedUp //id=17
		                                   		  	,1                
		                                     	 	,Constants.TUTORIAL_RACOON
		                                     	 	,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_BUY_BREAD_MAKER_ACTION)
		                                     		," ");
		// The bread-maker action steps each use a count of 1, so a single updateCounter call
		// completes them.
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialBuyBreadMakerAction, tutorial_modal_buy_breadmaker_action); //id 16
		
		//speedup construction - action
		SCTutorialModel tutorial_modal_speedup_construction_action = new SCTutorialModel(
			                                    kTutorialStep.kTutorialSpeedUpMakerConsAction
		                                     	,kTutorialStep.kTutorialRemoveCoverAction // action Removecover
		                                   		  	,1                
		                                     	 	,Constants.TUTORIAL_RACOON
		                                     	 	,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_SPEEDUP_MAKER_CONSTRUCTION_ACTION)
		                                     		," ");
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialSpeedUpMakerConsAction, tutorial_modal_speedup_construction_action); //id 17
		
		//remove cover - action
		SCTutorialModel tutorial_modal_remove_cover_action = new SCTutorialModel(
			                                kTutorialStep.kTutorialRemoveCoverAction
		                                   	,kTutorialStep.kTutorialBreadMakingVisual // Bread making visual
		                                   		  	,1                
		                                   		  	,Constants.TUTORIAL_RACOON
		                                     ,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_REMOVE_MAKER_COVER_ACTION)
		                                     ," ");
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialRemoveCoverAction, tutorial_modal_remove_cover_action); //id 19
		
		
		//bread making  - visual
		SCTutorialModel tutorial_modal_bread_visual = new SCTutorialModel(kTutorialStep.kTutorialBreadMakingVisual
		                                    ,kTutorialStep.kTutorialBreadMakingAction // BreadMakingAction // id=20
		                                 	 ,0               
		                                  	,Constants.TUTORIAL_BREAD_MAKER
		                                  	,""
		                                  	,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_BREAD_MAKER_TITLE));
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialBreadMakingVisual, tutorial_modal_bread_visual);//18


		//bread making/revamp - action
		SCTutorialModel tutorial_modal_bread_action = new SCTutorialModel(kTutorialStep.kTutorialBreadMakingAction
		                                           ,kTutorialStep.kTutorialSpeedUpBreadAction //id=21
		                                      	  	,1                
		                                      	 	,Constants.TUTORIAL_RACOON
		                                      	 	,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_BREAD_MAKING_ACTION)
		                                        	,".");
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialBreadMakingAction, tutorial_modal_bread_action); //id 20
		
		//speed up bread - action
		SCTutorialModel tutorial_modal_SpeedUpBread_action = new SCTutorialModel(kTutorialStep.kTutorialSpeedUpBreadAction
		                                         	,kTutorialStep.kTutorialTruckArrivalStart //id-22
		                                       	  	,1                
		                                      		,Constants.TUTORIAL_RACOON
		                                      	 	,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_BREAD_SPEED_UP_ACTION)
		                                       		,".");
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialSpeedUpBreadAction, tutorial_modal_SpeedUpBread_action); //id 21

		//truck arrival -  start
		SCTutorialModel tutorial_modal_truck_arrival = new SCTutorialModel(kTutorialStep.kTutorialTruckArrivalStart
		                                        ,kTutorialStep.kTutorialTruckArrivalNote //id=23
			                                    ,0                
			                                    ,""
			                                    ,""
		                                        ,".");
		// Truck arrival start has an empty display type and empty text. performDelayedExecution
		// handles it only with a layer move, a truck reset and a camera duration change.
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialTruckArrivalStart, tutorial_modal_truck_arrival); //id 22
		
		//truck arrival - note
		SCTutorialModel tutorial_modal_truck_arrival_note = new SCTutorialModel(kTutorialStep.kTutorialTruckArrivalNote
		                                        ,kTutorialStep.kTutorialOrderBoardInfoNote     //id=24	
		                                        ,0      //tutorial count          
		                                        ,Constants.TUTORIAL_MESSAGE_LAYER
		                                        ,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_TRUCK_ARRIVAL_NOTE)
		                                        ,".");
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialTruckArrivalNote, tutorial_modal_truck_arrival_note); //id 23

		//order board - info
		SCTutorialModel tutorial_modal_order_info_note = new SCTutorialModel(kTutorialStep.kTutorialOrderBoardInfoNote
		                                        ,kTutorialStep.kTutorialOrderBoardTapAction // id=25
			                                    ,0                
			                                    ,Constants.TUTORIAL_MESSAGE_LAYER
			                                    ,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_ORDER_BOARD_INFO_NOTE)
		                                        ,".");
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialOrderBoardInfoNote, tutorial_modal_order_info_note); //id 24

		//order board - action
		SCTutorialModel tutorial_modal_order_board_action = new SCTutorialModel(kTutorialStep.kTutorialOrderBoardTapAction
		                                         ,kTutorialStep.kTutorialOrderShipNote // id=26
			                                     ,1  
		                                         ,Constants.TUTORIAL_RACOON
		                                         ,SCUtil.getLocalizedStringForReskin(Constants.LOCALIZE_KEY_TUTORIAL_ORDER_BOARD_TAP_ACTION)
				                                 ," ");
		// The order board tap text, like the daily login note, comes from
		// SCUtil.getLocalizedStringForReskin instead of ELLocaleManager.
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialOrderBoardTapAction, tutorial_modal_order_board_action); //id 25			

		//order - ship
		SCTutorialModel tutorial_modal_order_ship_note = new SCTutorialModel(kTutorialStep.kTutorialOrderShipNote
		                                 ,kTutorialStep.kTutorialTruckReturnWaitAction  // id=27
		                                   ,0                
		                                   ,Constants.TUTORIAL_MESSAGE_LAYER
		                                   ,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_ORDER_SHIP_NOTE)
		                                   ," ");
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialOrderShipNote, tutorial_modal_order_ship_note); //id 26

		//truck return - wait action
		SCTutorialModel tutorial_modal_truck_return_action = new SCTutorialModel(kTutorialStep.kTutorialTruckReturnWaitAction
		                                ,kTutorialStep.kTutorialTruckCollectAction  // id=28
		                                ,1                
		                                ,Constants.TUTORIAL_RACOON
		                                ,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_TRUCK_RETURN_WAIT_ACTION)
		                         		," ");
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialTruckReturnWaitAction, tutorial_modal_truck_return_action); //id 27

		//truck collect - action
		SCTutorialModel tutorial_modal_truck_collect_action = new SCTutorialModel(kTutorialStep.kTutorialTruckCollectAction
		                                ,kTutorialStep.kTutorialThankYouNote  // id=29  
		                                ,1                
		                                ,Constants.TUTORIAL_RACOON
		                                ,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_TRUCK_COLLECT_ACTION)
		                                ," ");
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialTruckCollectAction, tutorial_modal_truck_collect_action); //id 28

		//thankyou note
		SCTutorialModel tutorial_modal_thank_note = new SCTutorialModel(kTutorialStep.kTutorialThankYouNote
		                                         ,kTutorialStep.kTutorialGuestUserNote // id=32
		                                         ,0                
		                                         ,Constants.TUTORIAL_MESSAGE_LAYER
		                                         ,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_THANK_YOU_NOTE)
		                                         ," ");
		// The thank-you note leads to the guest user note. playTutorial does not show that note
		// but marks it done at once.
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialThankYouNote, tutorial_modal_thank_note); //id 29
		
		//guestUser
		SCTutorialModel tutorial_modal_guest_user = new SCTutorialModel(kTutorialStep.kTutorialGuestUserNote
		                                               ,kTutorialStep.kTutorialNone
		                                               ,0                
		                                               ,Constants.TUTORIAL_MESSAGE_LAYER
		                                               ,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_GUEST_USER_NOTE)
		                                               ," ");
		// This entry and the notes that follow end with kTutorialNone, so setDone plays nothing
		// after them. Each one stands alone rather than being part of a chain.
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialGuestUserNote, tutorial_modal_guest_user); //id 32
		
		//daily Message
		SCTutorialModel tutorial_modal_daily= new SCTutorialModel(kTutorialStep.kTutorialDailyLoginNote
			                                            ,kTutorialStep.kTutorialNone
			                                            ,0                
			                                            ,Constants.TUTORIAL_MESSAGE_LAYER
														,SCUtil.getLocalizedStringForReskin(Constants.LOCALIZE_KEY_TUTORIAL_DAILY_LOGIN_NOTE)
			                                            ," ");
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialDailyLoginNote, tutorial_modal_daily); //id 30

		//registration
		SCTutorialModel tutorial_modal_registration= new SCTutorialModel(kTutorialStep.kTutorialRegistrationNote 
		                                                                 ,kTutorialStep.kTutorialNone
		                                                                 ,0                
		                                                                 ,Constants.TUTORIAL_MESSAGE_LAYER
		                                                                 ,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_REGISTRATION_INTRO)
		                                                                 ," ");
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialRegistrationNote, tutorial_modal_registration); //id 34

		SCTutorialModel tutorial_modal_registration_remainder= new SCTutorialModel(kTutorialStep.kTutorialRegistrationRemainderNote 
		                                                                           ,kTutorialStep.kTutorialNone
		                                                                           ,0                
		                                                                           ,Constants.TUTORIAL_MESSAGE_LAYER
		                                                                           ,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_REGISTRATION_REAMAINDER)
		                                                                           ," ");
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialRegistrationRemainderNote, tutorial_modal_registration_remainder); //id 35

		//shop
		SCTutorialModel tutorial_modal_shop_introduction= new SCTutorialModel(kTutorialStep.kTutorialShopIntroductionNote
		                                                                      ,kTutorialStep.kTutorialNone
		                                                                      ,0                
		                                                                      ,Constants.TUTORIAL_MESSAGE_LAYER
		                                                                      ,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_SHOP_INTRO)
		                                                                      ," ");
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialShopIntroductionNote, tutorial_modal_shop_introduction); //id 36

		SCTutorialModel tutorial_modal_shop_pricequantity= new SCTutorialModel(kTutorialStep.kTutorialShopPriceAndQuantityNote
		                                                                       ,kTutorialStep.kTutorialNone
		                                                                       ,0                
		                                                                       ,Constants.TUTORIAL_MESSAGE_LAYER
		                                                                       ,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_SHOP_ADJUST_PRICE)
		                                                                       ," ");
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialShopPriceAndQuantityNote, tutorial_modal_shop_pricequantity); //id 37

		SCTutorialModel tutorial_modal_postsale_note= new SCTutorialModel(kTutorialStep.kTutorialShopPostSaleNote
		                                                                  ,kTutorialStep.kTutorialNone
		                                                                  ,0                
		                                                                  ,Constants.TUTORIAL_MESSAGE_LAYER
		                                                                  ,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_SHOP_POST_SALE)
		                                                                  ," ");
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialShopPostSaleNote, tutorial_modal_postsale_note); //id 38
		
		SCTutorialModel tutorial_modal_newspaperad_introduction= new SCTutorialModel(kTutorialStep.kTutorialNewspaperAdIntroNote
		                                                                             ,kTutorialStep.kTutorialNone
		                                                                             ,0                
		                                                                             ,Constants.TUTORIAL_MESSAGE_LAYER
		                                                                             ,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_NEWSPAPER_AD_INTRO)
		                                                                             ," ");
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialNewspaperAdIntroNote, tutorial_modal_newspaperad_introduction); //id 39
		
		
		SCTutorialModel tutorial_modal_friend_request= new SCTutorialModel(kTutorialStep.kTutorialSocialIntroFriendNote
		                                                                   ,kTutorialStep.kTutorialNone
		                                                                   ,0                
		                                                                   ,Constants.TUTORIAL_MESSAGE_LAYER
		                                                                   ,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_SOCIAL_FRIEND_INTRO)
		                                                                   ," ");
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialSocialIntroFriendNote, tutorial_modal_friend_request); //id 40
		
		
		SCTutorialModel tutorial_modal_social_connection= new SCTutorialModel(kTutorialStep.kTutorialSocialIntroFollowerNote
		                                                                      ,kTutorialStep.kTutorialNone
		                                                                      ,0                
		                                                                      ,Constants.TUTORIAL_MESSAGE_LAYER
		                                                                      ,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_SOCIAL_FOLLOWER_INTRO)
		                                                                      ," ");
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialSocialIntroFollowerNote, tutorial_modal_social_connection); //id 41


		SCTutorialModel tutorial_modal_neighbor_like= new SCTutorialModel(kTutorialStep.kTutorialNeigbourLikeAndFollowNote
		                                                                  ,kTutorialStep.kTutorialNone
		                                                                  ,0                
		                                                                  ,Constants.TUTORIAL_MESSAGE_LAYER
		                                                                  ,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_VISITING_LIKE)
		                                                                  ," ");
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialNeigbourLikeAndFollowNote, tutorial_modal_neighbor_like); //id 42
		
		SCTutorialModel tutorial_modal_achievement_Intro= new SCTutorialModel(kTutorialStep.kTutorialAchievementIntroNote
		                                                                      ,kTutorialStep.kTutorialNone
		                                                                      ,0                
		                                                                      ,Constants.TUTORIAL_MESSAGE_LAYER
		                                                                      ,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_ACHIEVEMENT_INTRO)
		                                                                      ," ");
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialAchievementIntroNote, tutorial_modal_achievement_Intro); //id 43
		
		// Train Intro Order

		if( VGGameConfig.sharedInstance().isGreenAcresReskin() )
		{
			//train - npc
			SCTutorialModel tutorial_modal_train_intro = new SCTutorialModel(kTutorialStep.kTutorialTrainIntroNPC
																			 ,kTutorialStep.kTutorialTrainIntroStation //id=51 
																			 ,1                

																			 ,Constants.TUTORIAL_RACOON
																			 ,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_TRAIN_ORDERS_INTRO_RACOON)
																			 , ".");
			// Both train intro entries exist only when the reskin check holds at load time.
			// Otherwise no model is stored for them, and performDelayedExecution returns at its
			// null check for those steps.
			tutorialModels.setKeyValue((int)kTutorialStep.kTutorialTrainIntroNPC, tutorial_modal_train_intro); //id 50

			//train - station
			SCTutorialModel tutorial_modal_train_station_intro = new SCTutorialModel(kTutorialStep.kTutorialTrainIntroStation
			                                                                              ,kTutorialStep.kTutorialNone
			                                                                              ,1                
			                                                                              ,Constants.TUTORIAL_MESSAGE_LAYER
			                                                                              ,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_TRAIN_ORDERS_INTRO_CONTINUED)
			                                                                              ,".");
			// The station step ends the train chain with kTutorialNone, even though it uses a
			// repeat count of 1 and a message layer display.
			tutorialModels.setKeyValue((int)kTutorialStep.kTutorialTrainIntroStation, tutorial_modal_train_station_intro); //id 51

		}


		SCTutorialModel tutorial_modal_train_orders_introNote= new SCTutorialModel(kTutorialStep.kTutorialTrainOrderIntroNote
			                                               ,kTutorialStep.kTutorialNone 
			                                               ,0                
			                                               ,Constants.TUTORIAL_MESSAGE_LAYER
				, ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_TRAIN_ORDERS_INTRO)
			                                               , " ");
		// The train order note is registered whatever the reskin check returns, unlike the two
		// intro steps above.
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialTrainOrderIntroNote, tutorial_modal_train_orders_introNote); //id 44
		
		//Dead Tree
		SCTutorialModel tutorial_modal_dead_tree= new SCTutorialModel(kTutorialStep.kTutorialDeadTreeIntroNote
		                                                              ,kTutorialStep.kTutorialNone 
		                                                              ,0                
		                                                              ,Constants.TUTORIAL_MESSAGE_LAYER
		                                                              ,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_DEAD_TREE_INTRO)
		                                                              ," ");
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialDeadTreeIntroNote, tutorial_modal_dead_tree); //id 46
		
		//Barn silo item sale
		SCTutorialModel tutorial_modal_barnsilo_tutorial= new SCTutorialModel(kTutorialStep.kTutorialBarnSiloItemSaleNote
			                                                                            ,kTutorialStep.kTutorialNone 
			                                                                            ,0  
		                                                                     ,Constants.TUTORIAL_MESSAGE_LAYER
		                                                                     ,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_BARNSILO_ITEM_SALE)
			                                                                   ," ");
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialBarnSiloItemSaleNote, tutorial_modal_barnsilo_tutorial); //id 54
				
		//gift catalog
		SCTutorialModel tutorial_modal_gift_catalog_info_note= new SCTutorialModel(kTutorialStep.kTutorialGiftCatalogIntroNote
			                                                                           ,kTutorialStep.kTutorialNone  
			                                                                           ,0                
			                                                                           ,Constants.TUTORIAL_MESSAGE_LAYER
			                                                                           ,ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_GIFT_CATALOG_INTRO)
			                                                                           ," ");
		// The gift catalog note is registered last. Its enum value bounds ranges used in
		// removeAndCleanObjects and resumeTutorialsIfPending.
		tutorialModels.setKeyValue((int)kTutorialStep.kTutorialGiftCatalogIntroNote, tutorial_modal_gift_catalog_info_note); //id 33

	}//End of loadTutorialMeta

	/*
	*Function: performDelayedExecution
	*Description: Called after a delay when a tutorial step is played. Shows the popups, guide, arrow and camera focus
	* needed by the current tutorial step.
	*/
	private void performDelayedExecution()  
	{
		SCGameState sharedGameInstance = SCGameState.sharedGameState();
		SCMainController sharedControllerInstance = SCMainController.sharedMainController();
		string message = " ";
		SCUser user = sharedGameInstance.getUser();
		// The step is read from the user rather than passed in, because LeanTween.delayedCall
		// invokes this with no argument. playTutorial stores the step before scheduling. So if
		// playTutorial runs twice before the first delay ends, both pending calls show the later
		// step.
		int tutorialStep = user.getTutorialStep();
		
		SCTutorialModel tutorialModal = (SCTutorialModel)(tutorialModels.getValueForKey(tutorialStep));
		// When there is no model, or the control layer reports that an update is required, nothing
		// is shown. updateTutorialDialogMessage is skipped as well.
		if((tutorialModal == null) || (SCControlLayer.sharedControlLayer().isUpdateRequired()))
		{
			return;
		}
		
		// Visual steps use this title text. Note and action steps use getMessageString instead.
		message = tutorialModal.getTitleLable();
		//reset all objects ..these obejctes are intechangeably used in various tutorial steps
		arrowObj = false;
		
		switch(tutorialStep)
		{
		// Moves the layer and resets the truck but shows no popup. The step has no text and no
		// overlay flag is set.
		case (int)kTutorialStep.kTutorialTruckArrivalStart: //22
		{
			sharedControllerInstance.removeAttributeWindow(false);
			sharedControllerInstance.isAttWindowOpenInPreviousFrame = false;
			GridPoint gridPoint = new GridPoint();
			gridPoint.x = 32;
			gridPoint.y = 45;
			sharedControllerInstance.moveLayerToModelPoint(gridPoint, 1.0f);
			// Puts the truck in its pre-turn tutorial state. The camera transition is then
			// lengthened to 2 for the camera moves that follow.
			SCOrderTruck.sharedInstance().resetTruckPosition( SCOrderTruck.kTruckStates.kSCTruckTutorialB4Turn);
			FocusCameraOnItem.Instance.TransitionDuration = 2;
			break;
		}
		case (int)kTutorialStep.kTutorialDeadTreeIntroNote:  //46
		{
			// Looks up a tree product by a fixed key and passes its harvest frequency as the
			// number filled into the note text. The other notes pass 0 here.
			SCVGTreeProduct product = (SCVGTreeProduct)VGObject.getObjectForKey("1_5_1");
			int tutorialLogic = product.getHarvestFrequency();
			SCControlLayer.Instance.Tutorial_MessageLayer.SetDescription(tutorialModal.getMessageString(), tutorialLogic, " ");
			SCGameState.sharedGameState().getPopUpManager().addAndShowPopUp(SCTutorialMessageLayer.instance.getInstance());
			messagePopUp = true;
			break;
		}
		case (int)kTutorialStep.kTutorialOrderShipNote: //26
		{
			// The ship note is shown directly, without the canAdd check the other notes use, so it
			// is never queued.
			SCControlLayer.Instance.Tutorial_MessageLayer.SetDescription(tutorialModal.getMessageString(), 0, " ");
			SCGameState.sharedGameState().getPopUpManager().addAndShowPopUp(SCTutorialMessageLayer.instance.getInstance());
			messagePopUp = true;
			break;
		}
		case (int)kTutorialStep.kTutorialWelcomeNote: //0
		{
			// Only the welcome note passes a title, which is the localized game name. The other
			// notes pass a blank title.
			string titleText = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_GAME_NAME);
			SCControlLayer.Instance.Tutorial_MessageLayer.SetDescription(tutorialModal.getMessageString(), 0, titleText);
			SCGameState.sharedGameState().getPopUpManager().addAndShowPopUp(SCTutorialMessageLayer.instance.getInstance());
			messagePopUp = true;
			break;
		}
		case (int)kTutorialStep.kTutorialCropsTakeTimeNote: // 5
		case (int)kTutorialStep.kTutorialExploreNote: // 7
		case (int)kTutorialStep.kTutorialBreadMakingNote: // 15
		case (int)kTutorialStep.kTutorialTruckArrivalNote: //23
		case (int)kTutorialStep.kTutorialOrderBoardInfoNote: //24
		case (int)kTutorialStep.kTutorialThankYouNote: //29
		case (int)kTutorialStep.kTutorialDailyLoginNote: //30
		case (int)kTutorialStep.kTutorialGuestUserNote: //32
		case (int)kTutorialStep.kTutorialGiftCatalogIntroNote: //33
		case (int)kTutorialStep.kTutorialRegistrationNote: //34
		case (int)kTutorialStep.kTutorialRegistrationRemainderNote: //35
		case (int)kTutorialStep.kTutorialShopIntroductionNote: //36
		case (int)kTutorialStep.kTutorialShopPriceAndQuantityNote: //37
		case (int)kTutorialStep.kTutorialShopPostSaleNote: //38
		case (int)kTutorialStep.kTutorialNewspaperAdIntroNote: //39
		case (int)kTutorialStep.kTutorialSocialIntroFriendNote: //40
		case (int)kTutorialStep.kTutorialSocialIntroFollowerNote: //41
		case (int)kTutorialStep.kTutorialNeigbourLikeAndFollowNote: //42
		case (int)kTutorialStep.kTutorialAchievementIntroNote: //43
		case (int)kTutorialStep.kTutorialTrainOrderIntroNote: //44
		case (int)kTutorialStep.kTutorialBarnSiloItemSaleNote: //54
		{
			// The note text is set on the shared message layer before the popup manager receives
			// it. If the layer is queued, it still shows this text when it appears later.
			SCControlLayer.Instance.Tutorial_MessageLayer.SetDescription(tutorialModal.getMessageString(), 0, " ");
			SCTutorialMessageLayer tutorialLayer = SCTutorialMessageLayer.instance.getInstance();
			if (SCGameState.sharedGameState().getPopUpManager().canAdd() == true)
			{
				// When the popup manager can add a popup, the layer is shown now, and the flag
				// lets removeAndCleanObjects close it when the step is set done.
				SCGameState.sharedGameState().getPopUpManager().addAndShowPopUp(tutorialLayer);
				messagePopUp = true;
			}
			else if(messagePopUp == false)
			{
				// When the manager cannot add the layer, it is queued, but only if the flag is not
				// already set. This keeps a repeat call from putting the same layer in the queue
				// twice.
				SCGameState.sharedGameState().getPopUpManager().addPopupInQueueToShowLater(tutorialLayer);
				messagePopUp = true;
			}
			break;
		}
		case (int)kTutorialStep.kTutorialCropsHarvestingVisual:  //1
		{
			// The crop harvest visual uses its own popup and sets cropHarvesting, so
			// removeAndCleanObjects hides that popup on setDone.
			SCControlLayer.Instance.Tutorial_HarvestCrop.SetTitle(message);		
			SCControlLayer.Instance.Tutorial_HarvestCrop.showPopUp();
			cropHarvesting = true;
			break;

		}
		
		
		case (int)kTutorialStep.kTutorialTrainIntroNPC: // 50
		{
			// Before the note is shown, the camera moves quickly to a fixed layer point with a
			// focus size of 800.
			Vector3 training_station_finder = new Vector3(2000, 500, 0);
			FocusCameraOnItem.Instance.TransitionDuration = 0.5f;
			FocusCameraOnItem.Instance.FocusCameraOnTarget(training_station_finder, 800);
			SCControlLayer.Instance.Tutorial_MessageLayer.SetDescription(tutorialModal.getMessageString(), 0, " ");
			SCTutorialMessageLayer tutorialLayer = SCTutorialMessageLayer.instance.getInstance();
			if (SCGameState.sharedGameState().getPopUpManager().canAdd() == true)
			{
				SCGameState.sharedGameState().getPopUpManager().addAndShowPopUp(tutorialLayer);
				messagePopUp = true;
			}
			else if(messagePopUp == false)
			{
				SCGameState.sharedGameState().getPopUpManager().addPopupInQueueToShowLater(tutorialLayer);
				messagePopUp = true;
			}
			
			break;
		}
		case (int)kTutorialStep.kTutorialTrainIntroStation: // 51
		{
			// The station note is skipped entirely once the train repair status is kgTrainCalled.
			// The dialog update after the switch still runs.
			if(SCGameState.sharedGameState().getTrainOrdersManager().getTrainRepairStatus() == kGTrainRepairModeType.kgTrainCalled)
			{
				break;
			}
			
			SCControlLayer.Instance.Tutorial_MessageLayer.SetDescription(tutorialModal.getMessageString(), 0, " ");
			SCTutorialMessageLayer tutorialLayer = SCTutorialMessageLayer.instance.getInstance();
			if (SCGameState.sharedGameState().getPopUpManager().canAdd() == true)
			{
				Debug.Log("Showing tut msg layer popup");
				SCGameState.sharedGameState().getPopUpManager().addAndShowPopUp(tutorialLayer);
				messagePopUp = true;
			}
			else if(messagePopUp == false)
			{
				Debug.Log("cant show tut message layer popup");
				SCGameState.sharedGameState().getPopUpManager().addPopupInQueueToShowLater(tutorialLayer);
				messagePopUp = true;
			}
			messagePopUp = true;
			break;
		}


		case (int)kTutorialStep.kTutorialCropsHarvestingAction: //2
		case (int)kTutorialStep.kTutorialCropsSeedingAction: //4
		{
			
			SCControlLayer.Instance.Tutorial_Racoon.setDescription(tutorialModal.getMessageString());
			// The racoon bubble sits four cells to the right of the patch. For a patch at grid
			// (10, 20), the bubble goes to (14, 20), the harvest arrow to (9, 19) and the seeding
			// arrow to (10, 20).
			SCControlLayer.Instance.Tutorial_Racoon.setPositionByGridPoint(new GridPoint(patchGridPosition.x + 4, patchGridPosition.y), 1.0f, 0.3f);
			
			
			SCControlLayer.Instance.Tutorial_Racoon.showPopUp();
			racoonObj = true;
			
			// Requires patch to have been set by setPositionsForTutorialArrow. The same patch
			// anchors both the harvest and the seeding steps.
			FocusCameraOnItem.Instance.FocusCameraOnTarget(patch.getTopPositon(), 400);
			if(tutorialStep == (int)kTutorialStep.kTutorialCropsHarvestingAction)
			{
				SCControlLayer.Instance.Tutorial_Arrow.ShowPopUp((kTutorialStep)tutorialStep,
					SCSettings.GetPositionAtGridPoint(new GridPoint(patchGridPosition.x - 1, patchGridPosition.y - 1)));
			}
			else
			{
				SCControlLayer.Instance.Tutorial_Arrow.ShowPopUp((kTutorialStep)tutorialStep, 
					SCSettings.GetPositionAtGridPoint(new GridPoint(patchGridPosition.x, patchGridPosition.y)));
			}
				
			
			arrowObj = true;
			break;
		}			
		case (int)kTutorialStep.kTutorialCropsMultiplyVisual: //6
		{
			// The multiply, seeding, feed and egg visual steps share one common popup. showPopUp
			// is told which step it is showing, and commonPopUp marks it for removal.
			SCControlLayer.Instance.Tutorial_CommonPopUp.setTitle(message);
			SCControlLayer.Instance.Tutorial_CommonPopUp.showPopUp(kTutorialStep.kTutorialCropsMultiplyVisual);
			commonPopUp = true;
			break;
		}			
		case (int)kTutorialStep.kTutorialCropsSeedingVisual: //3
		{

			SCControlLayer.Instance.Tutorial_CommonPopUp.setTitle(message);
			SCControlLayer.Instance.Tutorial_CommonPopUp.showPopUp(kTutorialStep.kTutorialCropsSeedingVisual);
			commonPopUp = true;
			// The seeding visual also closes any open attribute window and clears the
			// previous-frame flag, so that window does not stay open over the popup.
			SCMainController.sharedMainController().removeAttributeWindow(false);
			SCMainController.sharedMainController().isAttWindowOpenInPreviousFrame = false;
			break;
		}
		case (int)kTutorialStep.kTutorialChickenPurchaseVisual: //8
		{
		
			// The chicken purchase visual has its own popup, tracked by buyChicken.
			SCControlLayer.Instance.Tutorial_BuyChicken.setTitle(message);
			SCControlLayer.Instance.Tutorial_BuyChicken.showPopUp();
			buyChicken = true;
			
			break;
		}			
		case (int)kTutorialStep.kTutorialEggCollectVisual: //13
		{
			// The egg collect visual hides the attribute window, where the seeding visual removes
			// it.
			SCMainController.sharedMainController().hideAttributeWindow();
			SCControlLayer.Instance.Tutorial_CommonPopUp.setTitle(message);
			SCControlLayer.Instance.Tutorial_CommonPopUp.showPopUp(kTutorialStep.kTutorialEggCollectVisual);
			commonPopUp = true;
			break;
		}
			
		case (int)kTutorialStep.kTutorialChickenFeedVisual: //10
		{
			SCControlLayer.Instance.Tutorial_CommonPopUp.setTitle(message);
			SCControlLayer.Instance.Tutorial_CommonPopUp.showPopUp(kTutorialStep.kTutorialChickenFeedVisual);
			commonPopUp = true;
			break;
		}
			
		case (int)kTutorialStep.kTutorialChickenPurchaseAction: //9
		{
			SCFarmManager farmManager = SCGameState.sharedGameState().getFarmManager();
			SCUIHabitant chicken = farmManager.getHabitantForAnimalType(sc_kAnimalType.sc_kAnimalTypeHen);// fetching chicken from Farm Manager.
			Vector2 npos;
			npos = chicken.transform.position;

			FocusCameraOnItem.Instance.TransitionDuration = 1.5f;
			
			// Focuses on the hen habitant stored by setPositionsForTutorialArrow. The arrow then
			// points at the shop button's screen position instead of a grid cell.
			FocusCameraOnItem.Instance.FocusCameraOnTarget(chickenCoop.getTopPositon(),400 );
			
			SCControlLayer.Instance.Tutorial_Racoon.setDescription(tutorialModal.getMessageString());
			SCControlLayer.Instance.Tutorial_Racoon.setPositionByGridPoint(new GridPoint(chickenPenGridPosition.x + 2, chickenPenGridPosition.y - 3), 1.0f, 0.6f);
			SCControlLayer.Instance.Tutorial_Racoon.showPopUp();
			racoonObj = true;
			
			Vector3 action_finder = new Vector3(SCControlLayer.sharedControlLayer().getShopButtonPosition().x, SCControlLayer.sharedControlLayer().getShopButtonPosition().y, 0f);
			SCControlLayer.Instance.Tutorial_Arrow.ShowPopUp(kTutorialStep.kTutorialChickenPurchaseAction, action_finder);
			arrowObj = true;
		
			break;
		}
		case (int)kTutorialStep.kTutorialEggCollectAction: //14
		case (int)kTutorialStep.kTutorialSpeedUpEggAction:
		case (int)kTutorialStep.kTutorialChickenFeedAction:
		{
			
			GridPoint currentPos = chickenPenGridPosition;
			
			SCControlLayer.Instance.Tutorial_Racoon.setDescription(tutorialModal.getMessageString());
			SCControlLayer.Instance.Tutorial_Racoon.setPositionByGridPoint(new GridPoint(chickenPenGridPosition.x + 2, chickenPenGridPosition.y - 3), 1.0f, 0.5f);
			SCControlLayer.Instance.Tutorial_Racoon.showPopUp();
			racoonObj = true;
			
			// The layer scrolls to four cells up-left of the pen, and the arrow goes two cells
			// up-left. For a pen at (20, 30), that gives (16, 26) for the layer and (18, 28) for
			// the arrow.
			sharedControllerInstance.moveLayerToModelPoint(new GridPoint(currentPos.x - 4, currentPos.y - 4),1.0f);
			
			SCAttributeWindow attributeWindow = sharedControllerInstance.attributeWindow_;
			
			// The attribute window is kept open only on the speed-up egg step, and only when the
			// window offers speed-up. Every other case closes it below.
			bool isAttWindow      = (tutorialStep == (int)kTutorialStep.kTutorialSpeedUpEggAction);
			bool isSpeedUp        = (attributeWindow != null && attributeWindow.isSpeedUpOptionAvailable());
			if( isAttWindow && isSpeedUp )
			{
				SCControlLayer.Instance.Tutorial_Arrow.ShowPopUp((kTutorialStep)tutorialStep, 
					SCSettings.GetPositionAtGridPoint(new GridPoint((currentPos.x - 2), (currentPos.y - 2))));
				arrowObj = true;
			}
			else
			{
				SCControlLayer.Instance.Tutorial_Arrow.ShowPopUp((kTutorialStep)tutorialStep, 
					SCSettings.GetPositionAtGridPoint(new GridPoint((currentPos.x - 2), (currentPos.y - 2))));
				// In this branch the arrow placement is the same, but the attribute window is
				// removed so the player acts on the pen itself.
				SCMainController.sharedMainController().removeAttributeWindow(false);
				SCMainController.sharedMainController().isAttWindowOpenInPreviousFrame = false;
				arrowObj = true;
 			}
			FocusCameraOnItem.Instance.FocusCameraOnTarget(chickenCoop.getTopPositon(), 400);
			
			break;
		}
		case (int)kTutorialStep.kTutorialBreadMakingVisual: //18
		{
			SCMainController.sharedMainController().removeAttributeWindow(false);
			SCControlLayer.Instance.Tutorial_BreadMaker.setTitle(message);
			SCControlLayer.Instance.Tutorial_BreadMaker.ShowPopUp();
			breadMaker = true;
			break;
		}
		case (int)kTutorialStep.kTutorialSpeedUpMakerConsAction:  //17
		case (int)kTutorialStep.kTutorialRemoveCoverAction:  //19
		case (int)kTutorialStep.kTutorialBreadMakingAction:  //20
		case (int)kTutorialStep.kTutorialSpeedUpBreadAction:  //21
		{
			
			SCControlLayer.Instance.Tutorial_Racoon.setDescription(tutorialModal.getMessageString());
			
			SCFarmManager farmManager = SCGameState.sharedGameState().getFarmManager();
			SCUIMaker breadmaker = farmManager.getMakerForKey(Constants.KEY_BREAD_MAKER);
			// Returns with no bread maker present. This also skips updateTutorialDialogMessage at
			// the end of the method.
			if(breadmaker == null)
			{
				return;
			}
			GridPoint currentPos = breadmaker.modelObject_.getLocation();
			
			// For a maker at (40, 30), the racoon bubble goes to (42, 27) and the first arrow to
			// (37, 27).
			GridPoint destinationGridPosition = new GridPoint(currentPos.x + 2, currentPos.y - 3);
			SCControlLayer.Instance.Tutorial_Racoon.setPositionByGridPoint(destinationGridPosition, 1.0f, 0.5f);
			
			SCControlLayer.Instance.Tutorial_Racoon.showPopUp();
			racoonObj = true;
			
			SCAttributeWindow attributeWindow = sharedControllerInstance.attributeWindow_;
			
			bool isAttWindow      = (tutorialStep == (int)kTutorialStep.kTutorialSpeedUpMakerConsAction || tutorialStep == (int)kTutorialStep.kTutorialSpeedUpBreadAction) ;
			bool isSpeedUp        = (attributeWindow != null && attributeWindow.isSpeedUpOptionAvailable());
			
			SCControlLayer.Instance.Tutorial_Arrow.ShowPopUp((kTutorialStep)tutorialStep, 
				SCSettings.GetPositionAtGridPoint(new GridPoint((currentPos.x - 3), (currentPos.y - 3))));
			// On the two speed-up steps with a speed-up option open, the grid arrow just placed is
			// replaced by one at the attribute window's speed-up button.
			if( isAttWindow && isSpeedUp )
			{
				if(tutorialStep == (int)kTutorialStep.kTutorialSpeedUpBreadAction){
					SCControlLayer.Instance.Tutorial_Arrow.ShowPopUp((kTutorialStep)tutorialStep, attributeWindow.getPositionForComponent(kAttributeWindowComponentType.kComponentSpeedUpButton));
				}else{
					SCControlLayer.Instance.Tutorial_Arrow.ShowPopUp((kTutorialStep)tutorialStep, attributeWindow.getPositionForComponent(kAttributeWindowComponentType.kComponentSpeedUpButton));
				}
				
			}
			arrowObj = true;
			
			// Tutorial mode on the maker is cleared in resetTutorialModeOnTutorialObjects when
			// speed-up construction, remove cover or speed-up bread is set done.
			breadmaker.setTutorialMode(true);
			FocusCameraOnItem.Instance.FocusCameraOnTarget(breadmaker.getTopPositon(), 400);
			
			break;
		}
		
		case (int)kTutorialStep.kTutorialOrderBoardTapAction:
		{
			
			// playTutorial may already have called setTutorialModeOnTutorialObjects, which makes
			// the truck untouchable. This later call turns touch back on for the tap step.
			SCOrderTruck.sharedInstance().setTouchable(true);
			SCControlLayer.Instance.Tutorial_Racoon.setDescription(tutorialModal.getMessageString());
			SCControlLayer.Instance.Tutorial_Racoon.setPositionByGridPoint(new GridPoint(orderBoardGridPosition.x + 2, orderBoardGridPosition.y), 1.0f, 0.1f);
			
			SCControlLayer.Instance.Tutorial_Racoon.showPopUp();
			racoonObj = true;
			SCTruckOrderManager orderManager = SCGameState.sharedGameState().getOrdersManager();

			SCOrdersBoard orderBoard = orderManager.getSCOrdersBoard();
			
			// Both the camera and the arrow target the cell four up-left of the board. For a board
			// at (30, 40), that is (26, 36).
			Vector2 npos = SCSettings.GetPositionAtGridPoint( new GridPoint(orderBoardGridPosition.x - 4, orderBoardGridPosition.y - 4));
			FocusCameraOnItem.Instance.TransitionDuration = 1.0f;
			FocusCameraOnItem.Instance.FocusCameraOnTarget(npos , 500);
			SCControlLayer.Instance.Tutorial_Arrow.ShowPopUp(kTutorialStep.kTutorialOrderBoardTapAction, npos);
			arrowObj = true;
			// The main HUD is shown for this step only.
			SCControlLayer.sharedControlLayer().showMainHud(true);
			break;
		}
		case (int)kTutorialStep.kTutorialBuyBreadMakerAction:
		{
			// A fixed grid point anchors the racoon bubble. The camera targets (43, 33), seven and
			// two cells less, and the arrow points at the shop button.
			GridPoint gridpoint = new GridPoint(50, 35);
			SCControlLayer.Instance.Tutorial_Racoon.setDescription(tutorialModal.getMessageString());
			SCControlLayer.Instance.Tutorial_Racoon.setPositionByGridPoint(gridpoint, 1.0f, 0.5f);
			SCControlLayer.Instance.Tutorial_Racoon.showPopUp();
			FocusCameraOnItem.Instance.FocusCameraOnTarget(SCSettings.GetPositionAtGridPoint(new GridPoint(gridpoint.x - 7, gridpoint.y - 2)), 400);
			racoonObj = true;
			Vector2 npos = new Vector2(SCControlLayer.sharedControlLayer().getShopButtonPosition().x, SCControlLayer.sharedControlLayer().getShopButtonPosition().y);
			SCControlLayer.Instance.Tutorial_Arrow.ShowPopUp(kTutorialStep.kTutorialBuyBreadMakerAction, npos);
			arrowObj = true;
			break;
		}
		case (int)kTutorialStep.kTutorialTruckCollectAction:
		{	
			

			// The arrow is placed only while the truck is available, two cells right of its stop
			// point. Otherwise the camera is released and no arrow flag is set.
			if(SCOrderTruck.sharedInstance().getIsTruckAvailable( ))
			{
				GridPoint truckStopPoint =SCOrderTruck.sharedInstance().getTruckStopPoint();
				SCControlLayer.Instance.Tutorial_Arrow.ShowPopUp(kTutorialStep.kTutorialTruckCollectAction, SCSettings.GetPositionAtGridPoint(new GridPoint(truckStopPoint.x + 2,truckStopPoint.y )));
				arrowObj = true;
			}
			else
			{
				FocusCameraOnItem.Instance.UnfocusCameraFromTarget();
			}
			
			break;
		}
		case (int)kTutorialStep.kTutorialTruckReturnWaitAction: //27
		{	
			SCOrderTruck.sharedInstance().setTouchable(true);
			SCControlLayer.Instance.Tutorial_Racoon.setDescription(tutorialModal.getMessageString());
			
			SCFarmManager farmManager = SCGameState.sharedGameState().getFarmManager();
			SCUIMaker breadmaker = farmManager.getMakerForKey(Constants.KEY_BREAD_MAKER);
			if(breadmaker == null)
			{
				return;
			}
			GridPoint currentPos = breadmaker.modelObject_.getLocation();
			
			GridPoint destinationGridPosition = new GridPoint(currentPos.x - 2, currentPos.y + 2);
			// The bubble is placed two cells left and two cells down of the bread maker, and this
			// call passes -1.0f where the other steps pass 1.0f.
			SCControlLayer.Instance.Tutorial_Racoon.setPositionByGridPoint(destinationGridPosition, -1.0f, 0.8f);
			
			SCControlLayer.Instance.Tutorial_Racoon.showPopUp();
			racoonObj = true;
			
			FocusCameraOnItem.Instance.TransitionDuration = 1.0f;
			FocusCameraOnItem.Instance.FocusCameraOnTarget(breadmaker.getTopPositon(), 400);
			SCControlLayer.Instance.Tutorial_Arrow.ShowPopUp(kTutorialStep.kTutorialTruckReturnWaitAction, 
				SCSettings.GetPositionAtGridPoint(new GridPoint(currentPos.x - 3, currentPos.y - 3)));
			arrowObj = true;
			
			// Tutorial mode is turned on for the maker here. Completing this step clears it on the
			// order board in resetTutorialModeOnTutorialObjects, not on the maker.
			breadmaker.setTutorialMode(true);
			break;
		}
			
		}//End of switch
		// Reached after every case except the two bread-maker early returns. For counted steps, it
		// replaces the racoon text with a remaining-count message.
		updateTutorialDialogMessage((kTutorialStep)tutorialStep);
		
	}//End of performDelayedExecution 

	private void unscheduleAllSchedulers()
	{
		
	}//End of unscheduleAllSchedulers

	/// <summary>
	/// Returns the first of the two truck steps that is not yet done, or kTutorialNone once both
	/// are done. updateTutorialDialogMessage uses it when called with kTutorialNone.
	/// </summary>
	private kTutorialStep getCurrentActiveAction()
	{
		kTutorialStep retStep = kTutorialStep.kTutorialNone;
		
		if(!isDone(kTutorialStep.kTutorialTruckReturnWaitAction))
		{
			retStep = kTutorialStep.kTutorialTruckReturnWaitAction;
		}
		else if(!isDone(kTutorialStep.kTutorialTruckCollectAction))
		{  
			retStep = kTutorialStep.kTutorialTruckCollectAction;
		}
		return retStep;
	}//End of getCurrentActiveAction
	
	private void removeAndCleanObjects(kTutorialStep tutorialStep)
	{
		// Steps whose enum value lies from the gift catalog note to the dead tree note close only
		// the message layer. Every other step hides each overlay whose flag is set.
		bool isNotTutorialmessage = ((int)tutorialStep >= (int)kTutorialStep.kTutorialGiftCatalogIntroNote)
		                              && ((int)tutorialStep <= (int)kTutorialStep.kTutorialDeadTreeIntroNote);
		if(!isNotTutorialmessage)
		{
			if(racoonObj == true)
			{
				SCControlLayer.Instance.Tutorial_Racoon.hidePopUp();
				racoonObj=false;
			}
			
			if(messagePopUp == true)
			{
				// removeCurrentPopUp closes whatever popup is current. It relies on the message
				// layer being that popup when the flag is set.
				SCGameState.sharedGameState().getPopUpManager().removeCurrentPopUp(false);
				messagePopUp=false;
			}
			
			if(breadMaker == true)
			{
				SCControlLayer.Instance.Tutorial_BreadMaker.HidePopUp();
				breadMaker=false;
			}
			
			
			if(tutorialPopUp == true)
			{
				
				tutorialPopUp=false;
			}
			
			if(cropHarvesting == true)
			{
				SCControlLayer.Instance.Tutorial_HarvestCrop.hidePopUp();
				cropHarvesting=false;
			}
			
			if(arrowObj == true)
			{
				SCControlLayer.Instance.Tutorial_Arrow.HidePopUp();
				arrowObj=false;
			}
			
			if(commonPopUp == true)
			{
				SCControlLayer.Instance.Tutorial_CommonPopUp.hidePopUp();
				commonPopUp=false;
			}
			
			if(buyChicken == true)
			{
				SCControlLayer.Instance.Tutorial_BuyChicken.hidePopUp();
				buyChicken=false;
			}
		}
		else
		{
			// For the steps in that range, the racoon bubble, arrow and other popups are left as
			// they are.
			if(messagePopUp == true)
			{
				SCGameState.sharedGameState().getPopUpManager().removeCurrentPopUp(false);
				messagePopUp = false;
			}
		}
		
	}//End of removeAndCleanObjects..
	
	/*
	 * Function: removeObjectsOnGameReset
	 * Description: Remove tutorial objects when the game is reset.
	 */
	private void removeObjectsOnGameReset()
	{
		//arrow obj - remove 
		if(arrowObj == true)
		{
			// Only the arrow is hidden on game reset. The other overlay flags keep their values.
			SCControlLayer.Instance.Tutorial_Arrow.HidePopUp();
			arrowObj=false;
		}	
	}
	
	/*
	 * Function: updateTutorialDialogMessage
	 * Description: Arrive out dialog messages and add update it in speech bubble.  
	 * Update count value as some actions needs to be performed multiple times
	 * Update message after every action so that player should know what to do now.
	 * Check the current state of truck and display tutorial message accordingly..
	 */
	
	private void updateTutorialDialogMessage(kTutorialStep tutorialStep)
	{
		// The counter is left at 0 for kTutorialNone. That case does not reach the count check
		// below.
		int tutorialMaxCount = 0;
		int counter = 0;
		if(tutorialStep != kTutorialStep.kTutorialNone)
		{
			// A step other than kTutorialNone must have a model here, because its repeat count is
			// read without a null check. performDelayedExecution only calls this method after
			// confirming the model exists.
			SCTutorialModel tutorial_modal = (SCTutorialModel)tutorialModels.getValueForKey((int)tutorialStep);
			tutorialMaxCount = tutorial_modal.getTutorialRepeatationCount();
			counter = SCGameState.sharedGameState().getUser().getTutorialCounter(); // local counter for the repetaion tutorial
			
			// Turns the stored count of completed actions into the number still to do. With a
			// repeat count of 6 and 2 stored, counter becomes 4.
			counter = tutorialMaxCount - counter;
			// When nothing is stored yet, the remaining count equals the maximum, so the racoon
			// keeps the model's own message. This also covers notes, where 0 equals 0.
			if(counter == tutorialMaxCount)
			{
				return;
			}
		}
		
		string message = " ";
		
		switch(tutorialStep)
		{
		case kTutorialStep.kTutorialCropsHarvestingAction: // harvest
			// The localized text is a format string, and {0} receives the remaining count.
			message = string.Format(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_CROPS_HARVEST_MORE_MESSAGE), counter);
			break;
			
		case kTutorialStep.kTutorialCropsSeedingAction: // plow
			message = string.Format(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_CROPS_SEED_MORE_MESSAGE), counter);
			break;
			
		case kTutorialStep.kTutorialChickenPurchaseAction:  // purchase Chicken 
			// Under the reskin, only remaining counts of 2 and 1 have messages. Any other count
			// leaves the message blank, so the racoon text is not replaced.
			if(VGGameConfig.sharedInstance().isGreenAcresReskin())
			{
				switch (counter)
				{
				case 2:
					message = string.Format(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_CHICKEN_PURCHASE_TWO_MORE_MESSAGE), counter);
					break;
				case 1:
					message = string.Format(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_CHICKEN_PURCHASE_ONE_MORE_MESSAGE), counter);
					break;
				default:
					break;
				} 
			}
			else
			{
				message = string.Format(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_CHICKEN_PURCHASE_MORE_MESSAGE), counter);
			}
			break;
			
		case kTutorialStep.kTutorialChickenFeedAction: //feed
			message = string.Format(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_CHICKEN_FEED_MORE_MESSAGE), counter);
			break;
			
		case kTutorialStep.kTutorialSpeedUpEggAction: // speedUp
			if(VGGameConfig.sharedInstance().isGreenAcresReskin())
			{
				switch (counter)
				{
				case 2:
					message = string.Format(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_SPEED_UP_TWO_MORE_MESSAGE), counter);
					break;
				case 1:
					message = string.Format(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_SPEED_UP_ONE_MORE_MESSAGE), counter);
					break;
				default:
					break;
				} 
			}
			else
			{
				message = string.Format(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_SPEED_UP_MORE_MESSAGE), counter);
			}
			break;
			
		case kTutorialStep.kTutorialEggCollectAction: // collect egg action
			message = string.Format(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_EGG_COLLECT_MORE_MESSAGE), counter);
			break;
			
		// Used after a language change. It shows the message of whichever truck step is still
		// pending, taken from the freshly rebuilt models.
		case kTutorialStep.kTutorialNone:
			tutorialStep = getCurrentActiveAction();
			if(tutorialStep != kTutorialStep.kTutorialNone)
			{
				SCTutorialModel tutorial_modal = (SCTutorialModel)tutorialModels.getValueForKey((int)tutorialStep);
				message = tutorial_modal.getMessageString();
			}

			
			break;	
			
		}
		// The racoon text is replaced only while the bubble is shown and a message was chosen. A
		// single space is the "no message" value.
		if(racoonObj && message.CompareTo(" ") != 0)
		{
			SCControlLayer.Instance.Tutorial_Racoon.updateRacoonMessage(message);	
		}
	}//End of updateTutorialDialogMessage

	/*
	 * Function: setTutorialModeOnTutorialObjects
	 * Description: disable / enable certain button and object that can be used for tutorial.
	 * In case of tutorial on coop, patch It will dissable other objects of like that on other feature.
	 */
	private void setTutorialModeOnTutorialObjects(kTutorialStep tutorialStep)
	{
		//Truck should be disabled for all tutorials.
		SCOrderTruck.sharedInstance().setTouchable(false);
		
		// Every call first makes the truck untouchable and disables the control menu. The cases
		// below then enable only what the current step needs.
		SCControlLayer.sharedControlLayer().controlMenuSetEnabled(kControlMenuButtonsEnabled.kEnableNone);
		SCFarmManager farmManager = SCGameState.sharedGameState().getFarmManager();	// getting farm manager instance.
		switch(tutorialStep)
		{
		case kTutorialStep.kTutorialCropsHarvestingAction: //harvesting action
		case kTutorialStep.kTutorialCropsSeedingAction: //seeding action

			// Seeding runs on empty patches and harvesting runs on patches whose seed has grown.
			// Only patches in the chosen state are put in tutorial mode.
			sc_kPatchState patchState = (sc_kPatchState)((tutorialStep == kTutorialStep.kTutorialCropsSeedingAction) ? sc_kPatchState.sc_kPatchStateEmpty : sc_kPatchState.sc_kPatchStateSeedGrown); 
			System.Collections.Generic.List<SCUIObject> sellectedPatch = farmManager.getPlowPatchesByStateR(patchState);
			// A null list is treated as empty, so no patch is changed.
			int count = ( sellectedPatch != null) ? sellectedPatch.Count : 0;
			if(count > 0)
			{
				for(int index = 0 ; index < count ; index++)
				{
					sellectedPatch[index].setTutorialMode(true);
				}
				
			}
			
			break;
		
		case kTutorialStep.kTutorialChickenPurchaseAction: //purchase chicken coop
			// Both purchase steps leave only the shop button enabled, because the player must buy
			// from the shop.
			SCControlLayer.sharedControlLayer().controlMenuSetEnabled(kControlMenuButtonsEnabled.kEnableShopButtonOnly);
			break;
		
		case kTutorialStep.kTutorialChickenFeedAction: //chicken feed
		case kTutorialStep.kTutorialSpeedUpEggAction: //chicken speedup egg
		case kTutorialStep.kTutorialEggCollectAction: //egg action
			SCUIHabitant chicken = farmManager.getHabitantForAnimalType(sc_kAnimalType.sc_kAnimalTypeHen);
			// The implicit bool test skips the call when no hen habitant is returned.
			if(chicken)
			{
				chicken.setTutorialMode(true);
			}
			
			break;
		
		case kTutorialStep.kTutorialOrderBoardTapAction: //order board
			// For the tap step, only the order board is put in tutorial mode. Other farm objects
			// are left untouched.
			SCUIFeaturedItem orderBoard = farmManager.getFeatureItemForObjectType(sc_kObjectType.sc_kObjectTypeOrdersBoard);
			if(orderBoard)
			{
				orderBoard.setTutorialMode(true);
			}
			break;
			
		case kTutorialStep.kTutorialBuyBreadMakerAction:
			SCControlLayer.sharedControlLayer().controlMenuSetEnabled(kControlMenuButtonsEnabled.kEnableShopButtonOnly);
			break;	
		
		case kTutorialStep.kTutorialTruckReturnWaitAction:
		case kTutorialStep.kTutorialTruckCollectAction:
 		  	// The two truck steps re-enable all menu buttons, undoing the disable at the top.
 		  	SCControlLayer.sharedControlLayer().controlMenuSetEnabled(kControlMenuButtonsEnabled.kEnableAllButtons);
			break;
		} // End of switch
	}//End of setTutorialModeOnTutorialObjects

	/*
	 * Function: resetTutorialModeOnTutorialObjects
	 * Description: Reset tutorial mode on the objects used by the finished step
	 * 
	 */
	private void resetTutorialModeOnTutorialObjects(kTutorialStep tutorialStep)
	{
		
		// Clears the tutorial mode that setTutorialModeOnTutorialObjects or
		// performDelayedExecution set for the step that was just finished.
		SCFarmManager farmManager = SCGameState.sharedGameState().getFarmManager(); 	// getting farm manager instance
		switch(tutorialStep)
		{
		case kTutorialStep.kTutorialChickenPurchaseAction:
		case kTutorialStep.kTutorialSpeedUpEggAction:
		case kTutorialStep.kTutorialEggCollectAction: // Resetting the attribute window
			
			// Hides the attribute window and clears its previous-frame flag before the chicken
			// leaves tutorial mode.
			SCMainController.sharedMainController().hideAttributeWindow();
			SCMainController.sharedMainController().isAttWindowOpenInPreviousFrame = false;
				
			SCUIHabitant chicken = farmManager.getHabitantForAnimalType(sc_kAnimalType.sc_kAnimalTypeHen);
			if(chicken)
			{
				chicken.setTutorialMode(false);
			}
			
			break;
		case kTutorialStep.kTutorialSpeedUpMakerConsAction:
		case kTutorialStep.kTutorialRemoveCoverAction:
		case kTutorialStep.kTutorialSpeedUpBreadAction:
			// Clears tutorial mode on the bread maker that performDelayedExecution set for these
			// steps.
			SCUIMaker breadmaker = farmManager.getMakerForKey(Constants.KEY_BREAD_MAKER);
			if(breadmaker)
			{
				breadmaker.setTutorialMode(false);
			}
			break;
		
		case kTutorialStep.kTutorialOrderBoardTapAction:
		case kTutorialStep.kTutorialTruckReturnWaitAction:
		case kTutorialStep.kTutorialTruckCollectAction:
		case kTutorialStep.kTutorialThankYouNote:
			// The order board's tutorial mode is cleared after each of the order and truck steps
			// and the thank-you note. The call has no effect on a board that is not in tutorial
			// mode.
			SCUIFeaturedItem orderBoard = farmManager.getFeatureItemForObjectType(sc_kObjectType.sc_kObjectTypeOrdersBoard);
			if(orderBoard)
			{
				Debug.Log("Resetting order board");
				orderBoard.setTutorialMode(false);
			}
			break;
			
		case kTutorialStep.kTutorialDailyLoginNote:
			// Finishing the daily login note restores truck touch and all menu buttons.
			SCOrderTruck.sharedInstance().setTouchable(true);
			SCControlLayer.sharedControlLayer().controlMenuSetEnabled(kControlMenuButtonsEnabled.kEnableAllButtons);
			break;
		}
		
	}//End of resetTutorialModeOnTutorialObjects
	
	/// <summary>
	/// True until the truck return wait step is marked done. Steps after it, such as truck collect,
	/// do not count.
	/// </summary>
	public bool isTutorialActive()
	{ 
		bool actionsDone = isDone(kTutorialStep.kTutorialTruckReturnWaitAction);
		return (actionsDone == false);
	}	
	
	/// <summary>
	/// Places the arrow again for the current step when an arrow is showing. The grid position is
	/// computed from stored anchors or the bread maker.
	/// </summary>
	public void placeArrowOnGrid() 
	{
		if(arrowObj == true)
		{
			kTutorialStep tutorialStepKey = (kTutorialStep)SCGameState.sharedGameState().getUser().getTutorialStep();
			// The buy-bread-maker arrow points at the shop button rather than a grid cell, so it
			// is left where it is.
			if(tutorialStepKey == kTutorialStep.kTutorialBuyBreadMakerAction)
			{
				return;
			}
			
			SCControlLayer.Instance.Tutorial_Arrow.clearResolutionScale();
			
			// Steps without a case below keep this (0, 0) point, so their arrow is redrawn at grid
			// origin.
			GridPoint gridPoint = new GridPoint(0, 0);
			switch(tutorialStepKey)
			{
			case kTutorialStep.kTutorialChickenFeedAction:
			case kTutorialStep.kTutorialSpeedUpEggAction: 
			case kTutorialStep.kTutorialEggCollectAction: 
				// Three left and two up from the pen. For a pen at (20, 30), the arrow goes to
				// (17, 28), which is not where performDelayedExecution first placed it.
				gridPoint.x = chickenPenGridPosition.x - 3; 
				gridPoint.y = chickenPenGridPosition.y -2;
				break;

			case kTutorialStep.kTutorialSpeedUpMakerConsAction:
			case kTutorialStep.kTutorialRemoveCoverAction:
			case kTutorialStep.kTutorialBreadMakingAction: 
			case kTutorialStep.kTutorialSpeedUpBreadAction: 
				SCFarmManager farmManager = SCGameState.sharedGameState().getFarmManager();
				SCUIMaker breadmaker = farmManager.getMakerForKey(Constants.KEY_BREAD_MAKER);
				// The bread maker is read here with no null check, unlike performDelayedExecution.
				GridPoint currentPos = breadmaker.modelObject_.getLocation(); 
				gridPoint.x = currentPos.x - 4; 
				gridPoint.y = currentPos.y -4;
				break;				
			}
			
			SCControlLayer.Instance.Tutorial_Arrow.ShowPopUp(tutorialStepKey, SCSettings.GetPositionAtGridPoint(gridPoint));
		}	
	}
	
	public void informationBoxShown()
	{
		kTutorialStep tutorialStepKey = (kTutorialStep)SCGameState.sharedGameState().getUser().getTutorialStep();
		// Only while the order board tap step is current, showing the information box completes
		// the hold step after a 2-second delay.
		bool isOrderBoardInformation = (tutorialStepKey == kTutorialStep.kTutorialOrderBoardTapAction);
		if( isOrderBoardInformation )
		{
			setDone(kTutorialStep.kTutorialOrderBoradHoldAction, 2.0f);
		}
	}
	
	public void resumeTutorialsIfPending()
	{
		kTutorialStep tutorialStepKey = (kTutorialStep)SCGameState.sharedGameState().getUser().getTutorialStep();
		// Nothing is resumed with no current step, or with a step at or beyond the gift catalog
		// note's enum value.
		if(tutorialStepKey == kTutorialStep.kTutorialNone || ((int)tutorialStepKey >= (int)kTutorialStep.kTutorialGiftCatalogIntroNote))
		{
			return;
		}
		
		SCTutorialModel tutorialModal = (SCTutorialModel)tutorialModels.getValueForKey((int)tutorialStepKey);
		
		// An unfinished current step is replayed. A finished one hands over to its next step, if
		// it has one, with the same 2-second delay.
		if(!isDone(tutorialStepKey))
		{
			playTutorial((kTutorialStep)tutorialStepKey, 2.0f);
		}
		else
		{
			kTutorialStep nextStep = (kTutorialStep)tutorialModal.getNextTutorialId();
			if(nextStep != kTutorialStep.kTutorialNone)
			{
				playTutorial(nextStep, 2.0f);
			}
		}
	}
	
	/**
	 *  Localization Variables & Method
	 **/
	public void performLanguageChangedTasks() {
		// Rebuilding the table re-localizes every stored message and title, because the text was
		// resolved when the models were built.
		loadTutorialMeta();
		// Passing kTutorialNone refreshes the racoon text from the pending truck step, if any, in
		// the new language.
		updateTutorialDialogMessage(kTutorialStep.kTutorialNone);
	}
	
	public void setPositionsForTutorialArrow()
	{
		//farm general objects
		SCFarmManager farmManager = SCGameState.sharedGameState().getFarmManager();
		
		//patch
		System.Collections.Generic.List<SCUIObject> emptyPatch = farmManager.getPlowPatchesByStateR(sc_kPatchState.sc_kPatchStateAll);
		// Takes the first patch in any state, so the farm must have at least one patch when this
		// runs.
		patch = emptyPatch[0];
		patchPosition = emptyPatch[0].transform.position;
		patchGridPosition = patch.getCurrentLocation();
		
		//chicken
		chickenCoop = farmManager.getHabitantForAnimalType(sc_kAnimalType.sc_kAnimalTypeHen);
		// The hen habitant found here is stored as chickenCoop, and its location becomes the pen
		// anchor.
		chickenPosition = chickenCoop.transform.position; 
		chickenPenGridPosition = chickenCoop.getCurrentLocation();
		
		//order board
		SCUIFeaturedItem orderBoard = farmManager.getFeatureItemForObjectType(sc_kObjectType.sc_kObjectTypeOrdersBoard);
		Vector3 boardPos = orderBoard.transform.position; 
		// The board's layer position is converted to a grid point, whereas the patch and pen
		// anchors come from getCurrentLocation.
		orderBoardGridPosition = SCUtil.convertLayerPointToGridPoint(boardPos);
		
	}//End of setPositionsForTutorialArrow
	
	
	/**
	* Function - isDone
	* Description - To check wheather specified step is completed or not. Check the local property "tutorialFlag" of user data
	* 				in order to determine the state of completion.
	*/
	public bool isDone(kTutorialStep tutorialStepKey) {
		int tutorialFlag1 = 0;
		// Steps 0 to 31 are read from the first flag and steps 33 to 63 from the second. Any other
		// value, including 32, leaves the flag at 0, so those steps never read as done.
		if((int)tutorialStepKey >= 0 && (int)tutorialStepKey <= 31)
		{   
			tutorialFlag1= SCGameState.sharedGameState().getUser().getTutorialFlag();
		}
		else if ((int)tutorialStepKey >= 33 && (int)tutorialStepKey <= 63)
		{
			tutorialFlag1= SCGameState.sharedGameState().getUser().getTutorialFlag2();
		}
		
		// The modulo binds tighter than the shift. Step 5 tests mask 32 in the first flag, and
		// step 40 tests bit 8, mask 256, in the second. Bit 31 gives a negative mask, but the test
		// is still correct.
		return (tutorialFlag1 & (1 << (int)tutorialStepKey % 32)) != 0;
	}
	
	/**
	 * Function -setDone
	 * Description - To set step as completed, after it is done. 
	 */
	public void setDone (kTutorialStep tutorialStepKey,float delay = 0.8f) {
		// Every completion is reported as an Analytics custom event, including neighbour-like
		// notes that are not stored.
		UnityEngine.Analytics.Analytics.CustomEvent("Tutorial Step Comp:" + (int)tutorialStepKey + "  " + tutorialStepKey);
		// Finishing the truck collect step hides the arrow at once and shortens camera transitions
		// to 0.5 for later steps.
		if( tutorialStepKey == kTutorialStep.kTutorialTruckCollectAction )
		{
			SCControlLayer.Instance.Tutorial_Arrow.HidePopUp();
			FocusCameraOnItem.Instance.TransitionDuration = 0.5f;
		}
		
		//Do not mark this tutorial as done..
		if( tutorialStepKey == kTutorialStep.kTutorialNeigbourLikeAndFollowNote )
		{
			//Do not hide the popup.
			if(messagePopUp == true)
			{
				// The neighbour-like note is never stored as done, and its popup stays open. Only
				// the flag is cleared, so removeAndCleanObjects will not close it later.
				messagePopUp=false;
			}
			return;
		}

		// The order matters: the bit and the counter are stored first, then the overlays are
		// hidden, then object modes are reset, and only then is the next step scheduled.
		embedTutorialBit(tutorialStepKey);
		// Hides the overlays of the step being finished, using the flags set when it was shown.
		removeAndCleanObjects(tutorialStepKey);
		
		resetTutorialModeOnTutorialObjects(tutorialStepKey);
		
		//Special: Update PopUp : 
		if( tutorialStepKey == kTutorialStep.kTutorialOrderBoradHoldAction )
		{
			// Completing the hold step makes an existing orders popup refresh its selected order.
			SCOrdersPopup ordersPopup = SCOrdersPopup.sharedOrderPopup(false);
			if(ordersPopup)
			{
				ordersPopup.refreshViews(ordersPopup.selectedOrderIndex);
			}
		}
		//get next step ID
		SCTutorialModel tutorialModal = (SCTutorialModel)tutorialModels.getValueForKey((int)tutorialStepKey);
		// A step with no model, such as the hold step, which has no entry in loadTutorialMeta,
		// ends here with no follow-up.
		if (tutorialModal != null) {
			kTutorialStep nextStep = (kTutorialStep)tutorialModal.getNextTutorialId();
			if(nextStep != kTutorialStep.kTutorialNone)
			{
				// The next step is played after the given delay, 0.8 seconds by default.
				// updateCounter relies on that default.
				playTutorial(nextStep, delay);
			}
		}
	}// End of setDone
	

	/**
	 * Function - playTutorial
	 * Description - To start the process of playing the tutorial.
	 */			
	public void playTutorial(kTutorialStep tutorialStepKey, float delay = 2.0f)	{
		// The guest user note is never shown: it goes straight to setDone. That may start the
		// daily login note through embedTutorialBit.
		if(tutorialStepKey == kTutorialStep.kTutorialGuestUserNote){
			setDone(tutorialStepKey);
			return;
		}
		// Steps valued from the welcome note to the daily login note get object modes set before
		// being scheduled. Steps from the guest user note to 63 are only stored and scheduled.
		bool isMessageTutorial = ((int)tutorialStepKey >= (int)kTutorialStep.kTutorialWelcomeNote)
		                            && ((int)tutorialStepKey <= (int)kTutorialStep.kTutorialDailyLoginNote);
		// A step outside both ranges is ignored: the user's current step does not change and
		// nothing is scheduled.
		bool isNotMessageTutorial = ((int)tutorialStepKey >= (int)kTutorialStep.kTutorialGuestUserNote) 
		                              && ((int)tutorialStepKey <= 63);

		if(isMessageTutorial){
			setTutorialModeOnTutorialObjects((kTutorialStep)tutorialStepKey);
			SCGameState.sharedGameState().getUser().updateTutorialStep((int)tutorialStepKey);
			// The step must be stored before the call is scheduled, because
			// performDelayedExecution reads it back from the user when the delay ends.
			LeanTween.delayedCall(delay, performDelayedExecution);
		}else if(isNotMessageTutorial)
		{
			SCGameState.sharedGameState().getUser().updateTutorialStep((int)tutorialStepKey);
			LeanTween.delayedCall(delay, performDelayedExecution);
		}

	}//End of playTutorial
	
	/*
	*Function: updateCounter
	*Description: Increments the repeat counter of the current step, updates the message
	*  and sets the step done once the required count is reached.
	*/ 
	public void updateCounter(kTutorialStep currentStepValue)
	{
		SCUser user = SCGameState.sharedGameState().getUser();
		
		SCTutorialModel tutorial_modal = (SCTutorialModel)tutorialModels.getValueForKey((int)currentStepValue);
		
		// The counter is stored on the user, not here, so it is the same value that
		// updateTutorialDialogMessage and embedTutorialBit read and reset.
		int counter = user.getTutorialCounter();
		
		int actualCount = tutorial_modal.getTutorialRepeatationCount();
		
		// Incremented and saved before the message update, so the remaining count shown already
		// includes this action. With a count of 3 and 1 stored, it saves 2 and shows 1.
		user.updateTutorialCounter(++counter);
		
		// On the final action the remaining count is 0, and the message is formatted with 0 just
		// before setDone hides the bubble.
		updateTutorialDialogMessage(currentStepValue);
		// With the step's count reached, the counter goes back to 0, the attribute window and hand
		// animation are removed, and the step is set done, which schedules its next step.
		if (counter >= actualCount)
		{
			counter = 0;
			user.updateTutorialCounter(0);
			SCMainController.sharedMainController().removeAttributeWindow(false);
			SCHand_TutorialActions.instance.disableHandAnimation();
			setDone(currentStepValue);	
		}
	}//End of updateCounter
	
	
	/// <summary>
	/// Marks a step done by setting its bit, saves the flag through the user and resets the repeat
	/// counter. Some steps also trigger follow-up actions.
	/// </summary>
	public void embedTutorialBit(kTutorialStep tutorialStepKey)
	{
		string eventId;
		eventId = SCUtil.getEventIdForTutorial(tutorialStepKey);
		
		int flag=0;
		int flag2=0;
		
		// The same split as isDone: 0 to 31 go to the first flag and 33 to 63 to the second. For
		// any other value, nothing is stored, but the counter is still reset.
		bool isFirstOrBeginnig = ((int)tutorialStepKey >= 0)
		                          && ((int)tutorialStepKey <= 31);
		bool isOnOrBehind = ((int)tutorialStepKey <= 63)
		                     && ((int)tutorialStepKey >= 33);
		
		
		if(isFirstOrBeginnig)
		{
			flag = SCGameState.sharedGameState().getUser().getTutorialFlag();
			// OR-ing keeps every earlier bit. For step 3 with flag 1, the stored flag becomes 9.
			flag = flag | (1 << (int)tutorialStepKey % 32) ;
			SCGameState.sharedGameState().getUser().updateTutorialFlag(flag);//save flag in database
		}
		else if(isOnOrBehind)
		{
			flag2 = SCGameState.sharedGameState().getUser().getTutorialFlag2();
			flag2 = flag2 | (1 << (int)tutorialStepKey % 32);
			SCGameState.sharedGameState().getUser().updateTutorialFlag2(flag2);//save flag in database
		}
		
		// The counter is reset for every step, so a step that starts next begins its count at 0.
		SCGameState.sharedGameState().getUser().updateTutorialCounter(0);
		
		// Completing the daily login note opens the free currency board and asks the main
		// controller to check for the daily login racoon.
		if(tutorialStepKey == kTutorialStep.kTutorialDailyLoginNote)
		{
			SCMainController.sharedMainController().addAndShowEarnFreeCurrencyBoard();
			SCMainController.sharedMainController().checkToAddDailyLoginRaccon();
		}
		else if(tutorialStepKey == kTutorialStep.kTutorialGuestUserNote)
		{
			// After the guest user note, the daily login note is played with the default 2-second
			// delay, unless it is already done.
			bool isLoginWasDone = isDone(kTutorialStep.kTutorialDailyLoginNote);
			if(!isLoginWasDone)
			{
				playTutorial(kTutorialStep.kTutorialDailyLoginNote);
			}
		}
	}//End of embedTutorialBit
	
	/// <summary>
	/// Moves an arrow that is already showing to the given UI container. Nothing happens when no
	/// arrow is flagged.
	/// </summary>
	public void updateArrowPosition(kTutorialArrowContainerType containerType)
	{
		if(arrowObj == true)
		{
			SCControlLayer.Instance.Tutorial_Arrow.ShowUIArrow(containerType);
		}
	}
}//End of Class..
