/*
 * Builds input and timer maps for the pet UI. getOperationItems goes through
 * populateInputOutputItems, which treats the selection as a pet house. It adds the feed product's
 * thumbnail only when feed info exists and a bowl is empty, always adds a fixed "pets_fetch_key"
 * entry, and plays the harvest-open sound. populateTimer is called separately with an animal,
 * treats the selection as a habitant, and writes a "Timer" entry into the same returnable_ map.
 */
using UnityEngine;

public class SCPetsOperationController : ELObject {

	private ELMap returnable_;
	public 	SCPetsOperationController(Vector3 touchLocation){
		returnable_ = null;
	}
	public ELMap getOperationItems(){
		populateInputOutputItems();
		return returnable_;
	}
	public void populateInputOutputItems()
	{
		SCUIObject selectedObject_ = SCMainController.sharedMainController(true).selectedObject_;
		SCUIPetHouse pHouseUIObj = (SCUIPetHouse) selectedObject_;
		
		ELMap input_map = new ELMap();
		if (returnable_ == null) {
			returnable_ = new ELMap();
		}

		SCVGFeedInfo feedInfo = pHouseUIObj.getFeedInfo();
		bool isEmptyBowlExist = pHouseUIObj.isEmptyBowlExist();
		if ((feedInfo != null) && isEmptyBowlExist)
		{
			// The feed product is resolved from store, category and product ids; its key serves as
			// the map key and as the thumbnail source.
			VGProduct vgProd = VGObject.getProduct(feedInfo.getStoreId(), feedInfo.getCategoryId(), feedInfo.getProductId());
			string	imgPath = SCUtil.getThumnailImagePath(vgProd.getKey());	
			input_map.setKeyValue(vgProd.getKey(), new ELString(imgPath));
		}

		// Always added, so "Inputs" is never empty.
		input_map.setKeyValue("pets_fetch_key", new ELString("Common/whistle"));
		returnable_.setKeyValue("Inputs", input_map);
		
		// The sound plays on every getOperationItems call.
		SoundManager.sharedSoundManager(true).playHarvestUIOpenEffect();
	}
	public void populateTimer(SCAnimal pEarliestProductiveAnimal){
		if (returnable_ == null) {
			returnable_ = new ELMap();
		}
		ELMap timerMap = new ELMap();		
		
		SCUIObject selectedObject_ = SCMainController.sharedMainController(true).selectedObject_;
		SCUIHabitant pHabitant_ = (SCUIHabitant) selectedObject_;					
		// The status text and start time come from the given animal, while total time, cost and
		// currency come from the habitant.
		SCVGAnimalProduct pAnimalProduct = (SCVGAnimalProduct)pEarliestProductiveAnimal.getVGObject();
		
		string storeId = pHabitant_.modelObject_.getStoreKey();
		string statusText = pEarliestProductiveAnimal.getStatusTextForCurrentState(storeId);
		timerMap.setKeyValue("Status_Text", new ELString(statusText));
		timerMap.setKeyValue("Id", new ELString(pAnimalProduct.getKey()));
		timerMap.setKeyValue("SpeedUp_Cost", new ELInt(pHabitant_.getSpeedupCost()));
		timerMap.setKeyValue("Total_Time", new ELInt(pHabitant_.getProductionTime()));
		timerMap.setKeyValue("Start_Time", new ELLong(pEarliestProductiveAnimal.getFeedTime()));
		timerMap.setKeyValue("SpeedUp_Currency_Type", new ELInt(pHabitant_.getSpeedUpCurrencyType()));
		
		returnable_.setKeyValue("Timer", timerMap);
	}
}
