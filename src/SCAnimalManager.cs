/*
 * Holds every animal grouped by habitat. animalsMap_ maps a habitat id to an ELArray of SCAnimal,
 * and each array is created when its habitat gets its first animal. Server loading parses maps
 * into animals and files them without change tracking, while addAnimal also registers the animal
 * with the delta manager. Counting and JSON export walk every habitat key and its array.
 */
using System;
 

using System.Linq;

 
 
 
 
using UnityEngine;



 
public class SCAnimalManager : ELObject
 
{
	private  ELMap animalsMap_;

	public SCAnimalManager ()
	{
        animalsMap_ = new ELMap();
	}

	
	//Load all animal from server
	public virtual bool loadAnimalsArrayFromServer(ELArray animalsArray)
	{
		// Entries are cast to ELMap one by one. The first animal whose populate fails stops the
		// loop and returns false, and animals added before it stay in place. An empty array
		// returns true.
		int animalCount = animalsArray.count ();
		bool returnVal;

		for (int i = 0; i < animalCount; i++) 
		{
			ELMap animalMap = (ELMap)(animalsArray.getValueAtIndex (i));

			SCAnimal animal = new SCAnimal();
            returnVal = animal.populate(animalMap);

			if(returnVal == false){

				return false; // Error
			}

			addAnimalFromServer(animal);
		}
		return true;	
	} 
	
	/// <summary>
	/// Files the animal under its habitat id without passing anything to the delta manager; null is
	/// ignored.
	/// </summary>
	public virtual void addAnimalFromServer(SCAnimal animal)
	{	
		if(animal == null)
			return;

		string habitatId = animal.getHabitatId();
		
		ELArray animalArray = (ELArray)(animalsMap_.getValueForKey(habitatId));

		// For a habitat's first animal, the array is created and stored under the habitat id
		// before the animal is appended.
		if(animalArray == null)
		{
			animalArray = new ELArray();
			animalsMap_.setKeyValue(habitatId, animalArray);
		}

		animalArray.addValue(animal);


	}


	
	// Add animal to User and master data
	public virtual void addAnimal(SCAnimal animal)
	{	
		if(animal == null)
			return;
		
		string habitatId = animal.getHabitatId();
		
		ELArray animalArray = (ELArray)(animalsMap_.getValueForKey(habitatId));
		
		if(animalArray == null)
		{
			animalArray = new ELArray();
			animalsMap_.setKeyValue(habitatId, animalArray);
		}
		
		animalArray.addValue(animal);

		// Registering with the delta manager is the only difference from addAnimalFromServer:
		// animals added here reach the delta manager, while server-loaded ones do not.
		SCDeltaManager.sharedDeltaManager(true).addObject(animal, animal.getObjectType());


	}


	public virtual ELArray getAnimalsOfHabitat(string habitatId)
	{
		// Returns null, not an empty array, for a habitat with no animals yet.
		return (ELArray)(animalsMap_.getValueForKey(habitatId));
	}
	

    
	//Get Animal Map
	public virtual ELMap getAnimalsMap()
	{
		return animalsMap_;
	}
	
	
    /// <summary>
    /// Builds one entry per non-empty habitat. The id comes from the habitat's first animal and the
    /// number from the whole array: a habitat with three animals yields animal_id set to the first
    /// animal's store key and animal_num 3. Empty or missing arrays are skipped.
    /// </summary>
    public ELArray getAllAnimalsJsonR()
    {
        ELArray animalEntriesJson = new ELArray();
        ELArray animalsHabitatDictionary = animalsMap_.getAllKeysN();

        if(animalsHabitatDictionary == null || animalsHabitatDictionary.count() <= 0)
        {
            return animalEntriesJson;
        }

        int habitatkeyCount = animalsHabitatDictionary.count();
        for(int kcounter=0; kcounter <habitatkeyCount ; kcounter++)
        {
            var key = animalsHabitatDictionary.getStringValueAtIndex(kcounter, String.Empty);
           
            ELArray animalForKey = (ELArray)(animalsMap_.getValueForKey(key));
            
            if(animalForKey == null || animalForKey.count() <= 0)
            {
                continue;
            }
            
            ELMap singleAnimalEntryJson = new ELMap();
            SCAnimal firstAnimalOfThisKey = (SCAnimal)animalForKey.getValueAtIndex(0);
            singleAnimalEntryJson.setKeyValue("animal_id", new ELString(firstAnimalOfThisKey.getStoreKey()));
            singleAnimalEntryJson.setKeyValue("animal_num", new ELInt( animalForKey.count()));
            animalEntriesJson.addValue(singleAnimalEntryJson);
        }
        return animalEntriesJson;
    }

	/// <summary>
	/// Sums array sizes across all habitats and returns 0 when there are none.
	/// </summary>
	public virtual int getAllAnimalsCount()
    {
	    ELArray animalsHabitatDictionary = animalsMap_.getAllKeysN();

        if (animalsHabitatDictionary == null || animalsHabitatDictionary.count() <= 0) 
		{
            return 0;
        }

        int animalCount = 0;
        int habitatkeyCount = animalsHabitatDictionary.count();
        for(int kcounter=0; kcounter <habitatkeyCount ; kcounter++)
        {
            string key = animalsHabitatDictionary.getStringValueAtIndex(kcounter, String.Empty);
           
            ELArray animalForKey = (ELArray)(animalsMap_.getValueForKey(key));

            if (animalForKey != null) 
			{
				animalCount += animalForKey.count();
            }
        }

	    return animalCount;
	}

    /// <summary>
    /// Counts animals in every habitat whose store key equals storeKey exactly; returns 0 when no
    /// habitats exist.
    /// </summary>
    public virtual int getAnimalsCountByKey(string storeKey)
    {
       ELArray animalsHabitatDictionary = animalsMap_.getAllKeysN();
       
       if (animalsHabitatDictionary == null || animalsHabitatDictionary.count() <= 0) 
       {
           return 0;
       }
       
       int animalCount = 0;
       int habitatkeyCount = animalsHabitatDictionary.count();
       for(int kcounter=0; kcounter <habitatkeyCount ; kcounter++)
       {
           var key = animalsHabitatDictionary.getStringValueAtIndex(kcounter, String.Empty);
           
           ELArray animalForKey = (ELArray)(animalsMap_.getValueForKey(key));

           if (animalForKey != null) 
           {
               int users_habitat_animal_count = animalForKey.count ();

               for (int aCounter=0; aCounter<users_habitat_animal_count; aCounter++) 
               {
                   SCAnimal animal = (SCAnimal)(animalForKey.getValueAtIndex (aCounter));
                   var tempStoreKey = animal.getStoreKey();

                   if (tempStoreKey == storeKey) 
                   {
                       animalCount++;
                   }

               }
           }
           
       }

       return animalCount;

    }//End of method getAnimalsCountByKey
 
 

 
}
