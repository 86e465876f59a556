/*
 * Keeps the list of pet bowls, loading them from server data, creating and updating them, and
 * recording each change with the delta manager. Bowls are tied to a pet house through their client
 * id, built as the house id, an underscore and the bowl position. Lookups recover the house part
 * and the position by cutting that string apart. checkAndApplyFeedAction ties these together: it
 * finds a filled bowl for the house, empties it and makes the pet eat from it.
 */
using System;

public class SCPetBowlManager : ELObject
{
	private ELArray bowlsArray_;
	
	public SCPetBowlManager()
	{
		bowlsArray_ = null;
	}
	
	/// <summary>
	/// Appends to any bowls already held. Null entries are skipped, and the first entry that fails
	/// to populate returns false with earlier bowls kept.
	/// </summary>
	public bool loadPetsBowlsArrayFromServer(ELArray petBowls)
	{
		if(petBowls == null){
			return false;
		}
		
		int count = petBowls.count();
		if(bowlsArray_ == null) {	
			
			bowlsArray_ = new ELArray();
		}
		
		for(int i = 0; i < count; i++)
		{
			
			ELMap petBowlDetails = (ELMap)(petBowls.getValueAtIndex(i));
			if(petBowlDetails != null)
			{
				SCPetBowl petBowl = new SCPetBowl();
				bool success = petBowl.populate(petBowlDetails);
				if(success)
				{
					bowlsArray_.addValue(petBowl);

				}
				else
				{
					return false;
				}
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// Returns the first filled bowl whose house part of the id matches, or null.
	/// </summary>
	public SCPetBowl getPetBowlWithFoodAvaibleForPetHouse(string petHouseId)
	{
		if (bowlsArray_ == null)
		{
			return null;
		}
		
		int count = bowlsArray_.count();
		
		for(int i = 0; i < count; i++){
			SCPetBowl petBowl = (SCPetBowl)(bowlsArray_.getValueAtIndex(i));
			
			if(petBowl != null && petBowl.getState() == sc_kPetBowlStatus.sc_kPetBowlStatusFilled)
			{
				string truncatedHabId = this.truncateAndGetPetHouseKey(petBowl.getClientId(), "_");
				if(truncatedHabId.Length > 0 && truncatedHabId == petHouseId)
				{
					return petBowl;
				}
			}
		}
		return null;
	}
	
	public ELArray getBowlsForPetHouseR(string petHouseId)
	{
		if(bowlsArray_ == null){
			
			return null;

		}
		
		int count = bowlsArray_.count();
		
		ELArray petBowlArray = new ELArray();
		
		for(int i = 0; i < count; i++){
			
			SCPetBowl petBowl = (SCPetBowl)(bowlsArray_.getValueAtIndex(i));
			
			string truncatedHabId = this.truncateAndGetPetHouseKey(petBowl.getClientId(), "_");
			
			if(truncatedHabId.Length > 0 && truncatedHabId == petHouseId){
				petBowlArray.addValue(petBowl);
			}
		}
		
		return petBowlArray;
		
	}
	
	/// <summary>
	/// Keeps everything before the last separator except the three characters just ahead of it; for
	/// example "house99_b_2" has its last "_" at index 9, giving "house9".
	/// </summary>
	public string truncateAndGetPetHouseKey(string key, string separator)
	{
		if(key == string.Empty)
		{
			return string.Empty;
		}
		int index = key.LastIndexOf(separator);
		if(index < 0){
			index = 0;
		}
		string truncatedString;
		truncatedString = key.Substring(0, index - 3);
		
		return truncatedString;
	}
	
	/// <summary>
	/// The separator is not used: only the final character is parsed, so "house99_b_2" gives 2.
	/// </summary>
	public int truncateAndGetBowlPos(string key, string separator)
	{
		string position = key.Substring(key.Length - 1);
		return int.Parse(position);
	}

	/// <summary>
	/// Adds a new empty bowl without checking for an existing one with the same id.
	/// </summary>
	public void addPetBowl(sc_kPetBowl bowlPos, string petHouseId)
	{
		string bowlId = petHouseId + "_" + bowlPos;
		
		SCPetBowl bowl = new SCPetBowl();
		bowl.setClientId(bowlId);
		bowl.setHabitatId(petHouseId);
		bowl.setState(sc_kPetBowlStatus.sc_kPetBowlStatusEmpty);
		
		if(bowlsArray_ == null)
		{
			bowlsArray_ = new ELArray();
		}
		
		bowlsArray_.addValue(bowl);
		
		SCDeltaManager.sharedDeltaManager(true).addObject(bowl, sc_kObjectType.sc_kObjectTypePetBowl);
		
	}
	
	public void updatePetBowlStatus(sc_kPetBowl bowlPos, sc_kPetBowlStatus status, string petHouseId)
	{
		if(bowlsArray_ == null)
		{
			return;
		}
		
		int count = bowlsArray_.count();
		string bowlId = petHouseId + "_" + bowlPos;
		
		for(int i = 0; i < count; i++)
		{
			SCPetBowl bowl = (SCPetBowl)(bowlsArray_.getValueAtIndex(i));
			if(bowl != null && bowl.getClientId() == bowlId)
			{
				bowl.setState(status);
				SCDeltaManager.sharedDeltaManager(true).addObject(bowl, sc_kObjectType.sc_kObjectTypePetBowl);
				return;
			}
		}
	}
	
	
	public bool checkAndApplyFeedAction(string petHouseId, SCUIPet pet)
	{
		bool actionPerformed = false;
		
		SCPetBowl bowl = this.getPetBowlWithFoodAvaibleForPetHouse(petHouseId);
		if(bowl != null)
		{
			int bowlPos = this.truncateAndGetBowlPos(bowl.getClientId(), "_");
			// The pet eats only if it is the lowest-energy pet its parent reports, compared by
			// client id. The bowl is emptied before the feed action, and both run between
			// stopPosting and resumePosting.
			SCUIPet petWithLowestEnergyLevel = pet.getParentDelegate().getLowEnergyPetToFeed();
			if(petWithLowestEnergyLevel != null && petWithLowestEnergyLevel.modelObject_.getClientId() == pet.modelObject_.getClientId()){
				
				SCGameState.sharedGameState(true).stopPosting();
				this.updatePetBowlStatus((sc_kPetBowl)bowlPos, sc_kPetBowlStatus.sc_kPetBowlStatusEmpty, petHouseId);
				pet.performFeedAction((sc_kPetBowl)bowlPos);
				SCGameState.sharedGameState(true).resumePosting();
				
				actionPerformed = true;
				
				
			}
		}
		
		return actionPerformed;
	}
}
