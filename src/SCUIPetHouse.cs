/*
 * Manages a pet house on the farm, the pets living in it and their three food bowls. Both the
 * constructor and Initialize call startCCBAnimation. That call instantiates an animation prefab
 * under this object and stores its SCPetHouseAnimUI in petHouseAnimNode_, so it must run before
 * any bowl method. Pets and bowls are restored from the pet and bowl managers, matched by the
 * house's client id, and new pets add a bowl. Feeding runs through foodDragAction or
 * resourceNeededCallback into performFeedAction. That method consumes stored food, fills the first
 * empty bowl and records the bowl status, quest progress and analytics.
 */
using System.Collections.Generic;
using UnityEngine;

public class SCUIPetHouse : SCUIObject
{
	/// <summary>
	/// Set when the tap animation starts and cleared in animationCompleteCallback, so repeated taps
	/// do not restart it.
	/// </summary>
	bool animInProgress_;
	SCPetHouseAnimUI petHouseAnimNode_;
	/// <summary>
	/// Initialized at the field, so the list exists whichever constructor or Initialize path is
	/// used.
	/// </summary>
	List<SCUIPet> petsArray_ = new List<SCUIPet>();

	public SCUIPetHouse()
	{
		this.animInProgress_ = false;
		this.petHouseAnimNode_ = null;
	}

	public SCUIPetHouse (SCPetHouse model ,Vector3 position) : base((SCObject)model,(Vector2)position,(int)sc_ZIndex.sc_kZIndexPetHouse)
	{
		animInProgress_ = false;
		petHouseAnimNode_ = null;
		//loading ccbi file on start
		startCCBAnimation ();
		updateOrientationOnLoad (modelObject_.getOrientation());
	}
	

	public override void Initialize (SCObject pModelObject,Vector2 position, int ZIndexOffset = (int)sc_ZIndex.sc_kZIndexPetHouse)
	{
		base.Initialize (pModelObject,position, ZIndexOffset);
		animInProgress_ = false;
		petHouseAnimNode_ = null;
		
		//loading ccbi file on start
		startCCBAnimation ();
		updateOrientationOnLoad (modelObject_.getOrientation());
	}

	public void populatePetsFromServer()
	{
		SCPetManager petManager =  SCGameState.sharedGameState(true).getPetManager();
		if(petManager == null)
			return;

		// Pets are looked up by this house's client id, which addPetToPetHouse stores on each pet
		// as its habitat id.
		ELArray pets = petManager.getAnimalsOfHabitat(modelObject_.getClientId());
		if(pets == null)
			return;
		
		SCMainController maicCtrl = SCMainController.sharedMainController(true);
		int countPets = pets.count();

		for(int i = 0; i < countPets; ++i)
		{
			//Retreive the pet from database
			SCPet pet = (SCPet) pets.getValueAtIndex(i);


			//Convert Pet into SCUIPet
			SCUIPet uiPet = (SCUIPet)SCUIObjectFactory.createUIObjectFromModelR(pet);
			Vector2 posAtGridPoint =
				SCSettings.GetPositionAtGridPoint(uiPet.getObjectLocation());

			// Each restored pet is linked to this house, animated, tracked in petsArray_, moved to
			// the pet sorting layer and registered on the pets grid at its location and size.
			uiPet.setParentDelegate( this);
			uiPet.startCCBAnimation();
			
			//Add Pet to current array
			petsArray_.Add(uiPet);

			uiPet.reOrder((int)sc_ZIndex.sc_kZIndexPetLayer);
			((SCGridController)SCPetsGridController.sharedSCPetsGridController()).updateObjectAreaGrid(uiPet,uiPet.getObjectLocation(),uiPet.getObjectSize() );
		}
	}

	public void populatePetBowls()
	{
		SCPetBowlManager petBowlManager = SCGameState.sharedGameState(true).getPetBowlManager();
		ELArray bowlsArray = petBowlManager.getBowlsForPetHouseR( modelObject_.getClientId());
		if(bowlsArray == null)
			return;

		int countBowl = bowlsArray.count();
		for(int i = 0; i < countBowl; ++i)
		{
			SCPetBowl petBowlObj = (SCPetBowl) bowlsArray.getValueAtIndex(i);
			bool isFoodAvailable = false;
			// A bowl shows food only when its stored state is Filled.
			if(petBowlObj.getState() ==  sc_kPetBowlStatus.sc_kPetBowlStatusFilled)
				isFoodAvailable = true;

			// The bowl manager derives the bowl slot from the bowl's client id using "_" as the
			// separator, and the result is cast to sc_kPetBowl.
			int bowlPos = petBowlManager.truncateAndGetBowlPos(petBowlObj.getClientId(),"_");
			petHouseAnimNode_.updateBowlForBowlId(true,(sc_kPetBowl)bowlPos,isFoodAvailable);
		}
	}

	public void addPetToPetHouse(SCUIPet petObject)
	{
		if(petObject == null)
			return;
		
		// The pet is added to petsArray_ before its model is checked. The setup below runs only
		// when the model is non-null.
		petsArray_.Add(petObject);
		SCPet pet = (SCPet)petObject.modelObject_;
		
		if(pet != null)
		{
			petObject.setParentDelegate(this);
			// The feed time starts at the current server time.
			long serverTime = VGGameLoader.sharedInstance().getServerTime();
			pet.setFeedTime(serverTime);

			petObject.startCCBAnimation();  
			// A newly revealed bowl starts empty. When all three bowls are already shown,
			// sc_kPetBowlNone is passed to the bowl manager.
			sc_kPetBowl bowlPos = petHouseAnimNode_.addPetBowl();
			SCGameState.sharedGameState(true).getPetBowlManager().addPetBowl(bowlPos, modelObject_.getClientId());

			// The habitat id is set before addAnimal saves the pet, so populatePetsFromServer can
			// find it later.
			pet.setHabitateCid(modelObject_.getClientId());
			
			//Add the pet in the manager and save it in db
			SCPetManager petManager = SCGameState.sharedGameState(true).getPetManager();
			petManager.addAnimal(pet);


			SCQuestManager questManager = SCGameState.sharedGameState(true).getQuestManager();
			questManager.performQuestAction(sc_kQuestAction.sc_kQuestActionBuyPets,modelObject_.getStoreKey(),1);
		}
	}

	public  sc_kHabitantState getCurrentstate()
	{
		return  ((SCPetHouse)modelObject_).getCurrentstate();
	}

	public sc_kAnimalType getHabitatType()
	{
		return ((SCPetHouse)modelObject_).getHabitatType();
	}

	/// <summary>
	/// The house's own sprite is hidden because the prefab draws the house. isCcbi_ makes isMyTouch
	/// test the prefab's house sprite instead.
	/// </summary>
	private void startCCBAnimation()
	{
		//hide this object, because animation file is showing this object
		sp_.enabled = false;

		//set the flag to true, because I am using CCBi file
		isCcbi_ = true;

		//Set the image here
		SCVGPetHouseProduct vgModelData = (SCVGPetHouseProduct)((SCPetHouse)modelObject_).getVGObject();
		string resPath = SCUtil.getResourceFolderPath (vgModelData, kGResourceType.kGResourceTypeZip);
		// The prefab path is the product's zip resource folder followed by "1".
		string ccbiFileName = resPath + "1";

		GameObject instantedGameObject = Instantiate(SCUtil.LoadGameObject(ccbiFileName), this.transform) as GameObject;
		petHouseAnimNode_ = instantedGameObject.GetComponent<SCPetHouseAnimUI>();
		//Current pet house image
		petHouseAnimNode_.updateBowls();
		petHouseAnimNode_.setParentRef(this);
	}

	public void performWhistleAction()
	{
		int count = petsArray_.Count;
		for(int i=0;i<count;++i)
		{
			SCUIPet petObj = petsArray_[i];
			// Unity's object test skips destroyed pets as well as null entries.
			if(petObj)
				petObj.rushToHouse(true);
		}
		//Play Sound
		SoundManager.sharedSoundManager(true).playPetsSoundEffect( Constants.KGAME_SOUND_PET_FETCH);

		string currentPetHouseKey = modelObject_.getStoreKey();
		SCAnalyticsManager.sharedSCAnalyticsManager(true).Log ("PETFETCH"+currentPetHouseKey);
	}

	public bool foodDragAction()
	{
		SCVGFeedInfo feedInfo1 = getFeedInfo();
		
		// The method returns before posting is paused, so no resume is needed on this path.
		if(feedInfo1 == null){
			return false;
			
		}
		
		// The food key joins store, category and product ids with "_". For example, 2, 5 and 7
		// give "2_5_7".
		string foodIdString1 = feedInfo1.getStoreId() + "_" + feedInfo1.getCategoryId() + "_" + feedInfo1.getProductId();
		int feedItemCount1 = feedInfo1.getQuantity();
		
		// Posting stays paused through the resource check and the feed, and is resumed before
		// returning.
		SCGameState.sharedGameState(true).stopPosting();
		SCResourceChecker resourceChecker1 = new SCResourceChecker(this);
		SCMainController.sharedMainController(true).showResourceNeedOnCollide = true;

		
		string alert1 = ELLocaleManager.EL_LOCAL_VALUE_CHAR("NOT_ENOUGH_RESOURCES");
		bool enoughResource = resourceChecker1.checkResourcesAvailablity(foodIdString1,feedItemCount1,alert1);
		
		// When resources are short, nothing is fed here and the method returns false.
		if(enoughResource == true)
		{
			performFeedAction(foodIdString1, feedItemCount1);
		}
		SCGameState.sharedGameState(true).resumePosting();
		return enoughResource;
	}
	
	public List<SCUIPet> getPetsArray()
	{	return petsArray_;	}
	
	private void animationCompleteCallback(string name)
	{
		animInProgress_ = false;
	}
	
	public override bool handelClickOnObject()
	{
		if(petHouseAnimNode_ != null)
		{
			if(animInProgress_==false)
			{
				animInProgress_=true;
				petHouseAnimNode_.changeState("tap");
			}
			
		}
		return true;
	}
	
	public override void resourceNeededCallback(bool result, int gemUsed)
	{
		// On success the food key is rebuilt and feeding proceeds. Posting is resumed whether or
		// not the result succeeded.
		if(result == true)
		{
			SCVGFeedInfo feedInfo= getFeedInfo();
			
			if(feedInfo == null){
				
				return;	//for the case where your pets are full and you are still trying to Drag with food
				
			}
			
			string foodIdString = feedInfo.getStoreId() + "_" + feedInfo.getCategoryId() + "_" + feedInfo.getProductId();
			int feedItemCount = feedInfo.getQuantity();
			performFeedAction(foodIdString, feedItemCount);
		}
		SCGameState.sharedGameState(true).resumePosting();
	}
	
	public SCVGFeedInfo getFeedInfo()
	{		
		SCVGPetHouseProduct petHouseProduct = (SCVGPetHouseProduct)((SCPetHouse)modelObject_).getVGObject();
		
		ELArray arr = petHouseProduct.getFeedInfo();
		
		if(arr == null)
			return null;
		
		//count is always 1
		SCVGFeedInfo feedInfo = (SCVGFeedInfo)arr.getValueAtIndex(0);
		
		return feedInfo;
	}

	public bool isEmptyBowlExist()
	{
		if( petHouseAnimNode_)
		{
			return petHouseAnimNode_.isEmptyBowlExist();
		}
		return false;
	}

	public int getPetLimitCount()
	{
		SCVGPetHouseProduct petHouseProduct = (SCVGPetHouseProduct)modelObject_.getVGObject();
		if(petHouseProduct == null)
		{
			// A missing product gives a limit of 0.
			return 0;
		}
		return petHouseProduct.getLimitCount();
	}
	
	private void performFeedAction(string foodKey, int count)
	{
		bool isConsumed = SCCentralStorageWrapper.sharedStorageWrapper(true).consumeItemForKey(foodKey,count , (Vector2)transform.position);
		// Nothing happens unless the storage consumed the food.
		if(isConsumed == true)
		{
			if(petHouseAnimNode_)
			{
				sc_kPetBowl currentBowl = petHouseAnimNode_.addFoodToEmptyBowl();
				// If no bowl is empty, no sound plays and no bowl status is saved, but the quest
				// and analytics below are still recorded.
				if(currentBowl != sc_kPetBowl.sc_kPetBowlNone)
				{
					//Play Sound
					SoundManager.sharedSoundManager(true).playAnimalFeedEffect();
					SCGameState.sharedGameState(true).getPetBowlManager().updatePetBowlStatus(currentBowl, sc_kPetBowlStatus.sc_kPetBowlStatusFilled,modelObject_.getClientId());
				}
			}

			//Quest will ape performed,(in game quests : feed all the pets)
			SCQuestManager questManager = SCGameState.sharedGameState(true).getQuestManager();
			questManager.performQuestAction(sc_kQuestAction.sc_kQuestActionFeedPets,modelObject_.getStoreKey(),1);

			string currentPetHouseKey = modelObject_.getStoreKey();
			SCAnalyticsManager.sharedSCAnalyticsManager(true).Log ("PETFEED" + currentPetHouseKey);
		}
	}
	
	
	public SCUIPet getLowEnergyPetToFeed()
	{
		if(petsArray_ == null)
			return null;
		
		int count = petsArray_.Count;
		if(count < 1)
			return null;
		
		int ixMin = 0;
		SCUIPet tempPet= petsArray_[ixMin];
		int minEnergy= ((SCPet)tempPet.modelObject_).getEnergy();
		
		// Linear scan for the lowest energy. Strict < keeps the earliest pet on ties, so energies
		// [30,10,10] pick index 1.
		for(int i=1;i<count;++i)
		{
			SCUIPet uiPet = petsArray_[i];
			int tempEnergy = ((SCPet)uiPet.modelObject_).getEnergy();
			
			if(tempEnergy < minEnergy)
			{	minEnergy = tempEnergy;
				ixMin = i;
			}
		}
		
		SCUIPet minPetObj = petsArray_[ixMin];
		
		// Only the lowest-energy pet is offered. If it cannot eat, null is returned even when
		// another pet could.
		if(((SCPet)minPetObj.modelObject_).canEatFood())
			return minPetObj;
		
		return null;
	}
	
	public void rotateObject(bool rotate)
	{
		SC.Log("Flip Here SCUIPETHOUSE");
	}

	
	public bool isMyTouch(Vector3 pixelPoint)
	{
		
		sc_kTouchType touchType = SCMainController.sharedMainController(true).getTouchDetectionType();
		bool transparent = true;
		// Pixel transparency is tested only in the GLReadPixel touch mode. In other modes
		// transparent stays true.
		if(touchType == sc_kTouchType.sc_kTouchTypeGLReadPixel)
		{
			if(isCcbi_)
			{
				transparent = SCSettings.isTransparentWithSprite(petHouseAnimNode_.getHouseSprite(),pixelPoint) ;
			}
			else
			{
				transparent = SCSettings.isTransparentWithSprite(sp_,pixelPoint);
			}
		}
		else
		{
			string path = modelObject_.getImagesPath(sc_kObjectOrientation.sc_kObjectOrientationFrontLeft);
		}
		
		// The touch belongs to this house when the pixel under it is not transparent.
		return transparent == true ? false : true;
	}

	public void updateBowlForBowlId(bool isVisible, sc_kPetBowl bowl, bool isFoodAvailable = false)
	{
		petHouseAnimNode_.updateBowlForBowlId(isVisible, bowl, isFoodAvailable);
	}

	//This method returns the popup info key for pet house purchase event
	//	**This is required by the corresponding popup menu**	//
	//	**Do not Delete Return and paramerter**	//
	public string populateLogInfoAngReturnBuyingEventKey( ELMap map)
	{
		SCObject obj = modelObject_;
		
		ELString hcId = new ELString( obj.getStoreKey()) ;
		ELInt val;
		
		SCVGGridProduct petHouseProduct = (SCVGGridProduct)obj.getVGObject();
		kGPremiumItemType currencyType = SCUtil.getBuyCurrencyType(petHouseProduct);
		int shopVal = petHouseProduct.getBuyBucketForCurrency((int)currencyType).getValue();
		val = new ELInt( shopVal);
		string key = "coins_paid";
		if( currencyType == kGPremiumItemType.kItemGem)
		{
			key = "gems_paid";
		}
		
		
		map.setKeyValue( key, val);
		map.setKeyValue( "pethouse_id", hcId);
		
		
		string popupKey = "SHOPPETHOUSE";
		return popupKey;
	}
	
}
