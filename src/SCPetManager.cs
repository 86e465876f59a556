/*
 * Handles pet models: loading them from server data, finding their houses and placing a newly
 * bought pet into a house with room. Placement goes through checkAndGetPetHouseForHabitantType,
 * which checks the grid location first. It then scans the current farm's pet houses of the pet's
 * type for one whose view reports a limit above its pet count, optionally showing a bubble message
 * when none is found. checkAndAddPet then adds the pet to that house, updates the pets grid and
 * completes the purchase.
 */
using UnityEngine;

public class SCPetManager : SCAnimalManager
{
	public SCPetManager()
	{
	}
	
	/// <summary>
	/// An empty array returns true. At the first pet that fails to populate it returns false,
	/// keeping the pets added before it.
	/// </summary>
	public bool loadPetsArrayFromServer(ELArray petsArray)
	{

		int count = petsArray.count();
		
		bool success = false;
		for(int i = 0; i < count; i++){
			ELMap petsInfo = (ELMap)(petsArray.getValueAtIndex(i));
			SCPet pet = new SCPet();
			
			success = pet.populate(petsInfo);
			
			if(success == false){
				return false;
			}
			this.addAnimalFromServer(pet);
		}

		return true;
	}

	/// <summary>
	/// Returns null when no house matches.
	/// </summary>
	public SCPetHouse getHouseModel(sc_kAnimalType type, string habitatId)
	{
		SCPetHouse findHouse = null;
		
		ELArray petHousesArray = SCGameState.sharedGameState(true).getFarmManager().getCurrentFarm().getPetHousesR();
		int count = petHousesArray == null ? 0 : petHousesArray.count();
		
		for (int i = 0; i < count; i++)
		{
			SCPetHouse house = (SCPetHouse)petHousesArray.getValueAtIndex(i);
			if (house.getHabitatType() == type && house.getClientId() == habitatId)
			{
				findHouse = house;
				break;
			}
			
		}
		return findHouse;
	}
	
	public bool checkAndAddPet(SCUIPet petAnimal, GridPoint modelPoint)
	{
		bool hasPetHouseSpace = false;
		
		SCPet petAnimalModel = (   SCPet)(petAnimal.modelObject_);
		SCPetHouse petHouse = this.checkAndGetPetHouseForHabitantType((int)petAnimalModel.getAnimalType(), modelPoint, petAnimal, false);
		SCMainController mainController = SCMainController.sharedMainController(true);
		
		if(petHouse != null)
		{
			SCUIPetHouse petHouseView = (SCUIPetHouse)mainController.getGridController().getUIObjectAtModelPoint(petHouse.getLocation());
			if(petHouseView != null)
			{
				int petCount = petHouse.getAnimalCount();
				int limitCount = petHouseView.getPetLimitCount();
				
				if(petCount < limitCount)
				{
					SCGameState.sharedGameState(true).stopPosting();
					
					petHouseView.addPetToPetHouse(petAnimal);
					petAnimal.petPlacementSuccess();
					((SCGridController)SCPetsGridController.sharedSCPetsGridController()).updateObjectAreaGrid(petAnimal, petAnimal.getObjectLocation(), petAnimal.getObjectSize());
					
					
					mainController.purchaseProposedObject();
					
					SCGameState.sharedGameState(true).resumePosting();
					
					
					// Reports whether room remains after this pet: with a limit of 3, a count of 1
					// gives true and a count of 2 gives false.
					hasPetHouseSpace = (petCount + 1 < limitCount);
				}
			}
		}
		return hasPetHouseSpace;
	}
	
	public bool checkPetAnimalPlacment(SCUIPet petAnimal, GridPoint modelPoint)
	{
		SCPet pet = (SCPet)(petAnimal.modelObject_);
		// The location is written to the model before the check, so it stays set even when
		// placement fails.
		pet.setLocation(modelPoint);
		
		SCPetHouse petHouse = checkAndGetPetHouseForHabitantType((int)(pet.getAnimalType()), modelPoint, petAnimal, true);
		if(petHouse == null){
			return false;
		}
		return true;
	}
	
	//---------------------------------------------------------//
	//check for pethouse and model                             //
	//---------------------------------------------------------//   
	private SCPetHouse checkAndGetPetHouseForHabitantType(int animalType,GridPoint modelPoint,SCUIPet petAnimal,bool displayMsg)
	{
		SCMainController mainController = SCMainController.sharedMainController(true);
		
		Vector2 point = SCSettings.GetPositionAtGridPoint(modelPoint);
		
		// The checks run in order and the first failure decides the message: no space at the
		// location, no houses at all, or no fitting house.
		bool isValid = mainController.getExtendedGridController().isValidLocationToMove(modelPoint, petAnimal);
		if(!isValid)
		{
			if(displayMsg)
			{
				mainController.addBubbleLabel(ELLocaleManager.EL_LOCAL_VALUE_CHAR("NOT_ENOUGH_SPACE"), point, 0f, 350f, false, default(Color), false);
			}
			return null;
		}
		
		string noHouseError = ELLocaleManager.EL_LOCAL_VALUE_CHAR("NO_PET_HOUSE_AVAILABLE");
		
		ELArray petHouseArray = SCGameState.sharedGameState(true).getFarmManager().getCurrentFarm().getPetHousesR();
		if(petHouseArray == null)
		{
			if(displayMsg)
			{
				mainController.addBubbleLabel(noHouseError, point, 0f, 350f, false, default(Color), false);
			}
			return null;
		}
		
		
		
		int count = (petHouseArray != null) ? petHouseArray.count() : 0;
		for (int i = 0; i < count; ++i)
		{
			SCPetHouse house = (SCPetHouse)petHouseArray.getValueAtIndex(i);
			// Houses of another type, or without a view at their location, are skipped.
			if (house != null && (int)house.getHabitatType() == animalType)
			{
				GridPoint houseLocation = house.getLocation();
				SCUIPetHouse petHouseView = (SCUIPetHouse)(SCGridController.sharedSCGridController().getUIObjectAtModelPoint(houseLocation));
				if(petHouseView != null){
					int limitCount = petHouseView.getPetLimitCount();
					int petCount = house.getAnimalCount();
					if(limitCount > petCount)
					{
						return house;
					}
					// Once a matching house turns out to be full, the final message says the house
					// has no room rather than that no house exists.
					noHouseError = ELLocaleManager.EL_LOCAL_VALUE_CHAR("NO_ADDITIONAL_SPACE_IN_PET_HOUSE");
				}
			}
		}
		
		if(displayMsg)
		{
			mainController.addBubbleLabel(noHouseError, point, 0f, 350f, false, default(Color), false);
		}
		
		return null;
	}
	
}
