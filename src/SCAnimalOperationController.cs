/*
 * Builds the map of actions and a progress timer for the currently selected habitat, reading the
 * selection from SCMainController on every step rather than storing it. The constructor resolves
 * touchedAnimal_ once and plays the first animal's select sound. getOperationItems then fills
 * returnable_ with an "Inputs" map, holding the feed thumbnail plus a collect action when an
 * animal is productive. After a tutorial step it also adds a "Timer" map, taken from
 * touchedAnimal_ when set, otherwise from the productive animal that has waited longest since
 * feeding. returnable_ is created only on demand, so the first call returns null if no habitat is
 * selected.
 */
using UnityEngine;
using System.Collections.Generic;


public class SCAnimalOperationController : ELObject
{

    /// <summary>
    /// Result map handed out by getOperationItems; the same instance is reused and refilled on
    /// later calls rather than rebuilt.
    /// </summary>
    ELMap returnable_;

	/// <summary>
	/// Chooses in populateInputOutputItems whether the timer describes this animal or the habitat's
	/// longest-waiting productive animal.
	/// </summary>
	SCUIAnimal touchedAnimal_;

	public SCAnimalOperationController(Vector2 touchLocation)
    {
        returnable_ = null;

        touchedAnimal_ = getAnimalAt(touchLocation);

    }
    public ELMap getOperationItems()
    {
        populateInputOutputItems();
        return returnable_;
    }

	/// <summary>
	/// Looks only at the current selection, not at touchLocation: if it is a habitant, the first
	/// animal in its UI list triggers the "Select" sound effect keyed by that animal's store key,
	/// and the loop stops there.
	/// </summary>
	SCUIAnimal getAnimalAt(Vector2 touchLocation)
	{
		SCUIObject obj = SCMainController.sharedMainController().selectedObject_;

		if(obj == null)
		{
			return null;
		}
		if(obj.getObjectType() != sc_kObjectType.sc_kObjectTypeHabitant)
		{
			return null;
		}

		SCUIAnimal touchedAnimal = null;

		SCUIHabitant habitant = (SCUIHabitant)obj;
		if(habitant)
		{
			List<SCUIAnimal> animals = habitant.getAnimalsArray();

			if(animals != null)
			{
				int totalCount = animals.Count;
				SCAnimal animal = null ;
				for(int i = 0 ; i < totalCount ; i++)
				{   
					object obj1 = animals [i];
					SCUIAnimal animalUi = (SCUIAnimal)obj1;

					if(i == 0)
					{

						animal = (SCAnimal) animalUi.modelObject_;

						SoundManager.sharedSoundManager().playAnimalEffect(animal.getStoreKey(),"Select");

						break;
					}
				}
			}
		}
		return touchedAnimal	;
	}

    /// <summary>
    /// Order matters: the feed entry and the optional collect entry both go into inputs before it
    /// is stored under "Inputs", and the timer is added afterwards only once the chicken-feed
    /// tutorial step is done.
    /// </summary>
    void populateInputOutputItems()
    {
        SCUIObject obj = SCMainController.sharedMainController().selectedObject_;

		SCUIHabitant habitant = (SCUIHabitant)obj;
		// With no selection this returns before returnable_ is created, so a first
		// getOperationItems call yields null.
		if(habitant == null)
		{
			return;
		}

		SCHabitant model = (SCHabitant)habitant.modelObject_;
        ELMap inputs = new ELMap();

        if (returnable_ == null)
        {
            returnable_ = new ELMap();
        }

        ELArray feedItemArray = habitant.getFeedInfoArray();

        // Only the first feed info is shown; further entries in the array are ignored.
        SCVGFeedInfo vgFeedInfo = (SCVGFeedInfo)feedItemArray.getValueAtIndex(0);


        VGProduct feed = VGObject.getProduct(vgFeedInfo.getStoreId(),vgFeedInfo.getCategoryId(),vgFeedInfo.getProductId());


        string feedThumbPath = SCUtil.getThumnailImagePath(feed.getKey());

        inputs.setKeyValue(feed.getKey(), new ELString(feedThumbPath));

        bool speedupEggingDone = SCGameState.sharedGameState().getTutorialManager().isDone(kTutorialStep.kTutorialSpeedUpEggAction);
        // The collect action is offered only after the speed-up-egg tutorial step is finished.
        if (speedupEggingDone)
        {

            ELArray animalList = ((SCHabitant)habitant.getobjectModel()).getAnimalsArray();

			ELArray outputInfoArray = habitant.getOutputInfoArray();

			for(int i = 0; i < animalList.count() ; i++)
            {
                SCAnimal animal = (SCAnimal)animalList.getValueAtIndex(i);

               	// State is evaluated against the habitat's store key; one productive animal is
               	// enough, so the loop breaks after adding a single collect entry whose thumbnail
               	// comes from the first output info.
               	if (animal.getCurrentstate(model.getStoreKey()) == sc_kAnimalState.sc_kAnimalStateProductive)
                {
					SCVGOutputInfo vgOutputInfo = (SCVGOutputInfo)outputInfoArray.getValueAtIndex(0);


					VGObject output = VGObject.getObjectForKey (vgOutputInfo.getId());

					string thumbPath = SCUtil.getResource(output, "2/Collect");

					inputs.setKeyValue(Constants.KEY_COLLECT_ACTION, new ELString(thumbPath));
                    break;
                }
            }
        }

        returnable_.setKeyValue("Inputs", inputs);

        bool chicketFeedingDone = SCGameState.sharedGameState().getTutorialManager().isDone(kTutorialStep.kTutorialChickenFeedAction);
        if (chicketFeedingDone)
        {


			if(touchedAnimal_)
			{
				calulateProgressForTouchOnAnimal();
			}
			else
			{
				calulateProgressForTouchOnHabitate();
			}
        }
       
	}

	void calulateProgressForTouchOnAnimal()
	{
		if(touchedAnimal_ != null)
		{
			SCAnimal animal = (SCAnimal)touchedAnimal_.getobjectModel();
			populateTimer(animal);
			return;
		}

	}

	/// <summary>
	/// Scans the UI animal list and keeps the productive animal with the largest elapsed time since
	/// its feed time, also marking it as the habitat's selected animal. Example: server time 200
	/// with feed times 100 and 40 gives 100 and 160, so the second animal wins; on a tie the
	/// earlier animal stays because the comparison is strict.
	/// </summary>
	void calulateProgressForTouchOnHabitate()
	{
		SCUIObject obj = SCMainController.sharedMainController().selectedObject_;

		SCUIHabitant habitant = (SCUIHabitant)obj;

		SCHabitant model = (SCHabitant)habitant.modelObject_;

		int progressTime = 0;

		SCAnimal earliestProductive = null;

		long currentTime = VGGameLoader.sharedInstance().getServerTime();

		bool firstAnimalCheck = true;
		List<SCUIAnimal> animalUIList = habitant.getAnimalsArray();

		int totalAnimal = animalUIList.Count;

		for(int i = 0 ; i < totalAnimal; i++)
		{
			object obj1 = animalUIList [i];
			SCUIAnimal animalUi = (SCUIAnimal)obj1;
			SCAnimal animal = (SCAnimal) animalUi.modelObject_;

			if((int)animal.getCurrentstate(model.getStoreKey()) == (int)sc_kAnimalState.sc_kAnimalStateProductive)

			{
				if (firstAnimalCheck)
				{
					int productionTime = (int)(currentTime - animal.getFeedTime()); 
					progressTime = productionTime;
					habitant.setSelectedAnimal(animalUi);
					earliestProductive = animal;
					firstAnimalCheck = false;
				}
				else
				{
					int productionTime = (int)(currentTime - animal.getFeedTime());
					if (productionTime > progressTime)
					{
						progressTime = productionTime;

						earliestProductive = animal;
						habitant.setSelectedAnimal(animalUi);
					}
				}
			}
		}

		// With no productive animal, no Timer entry is written on this call.
		if (earliestProductive != null)
		{
			populateTimer(earliestProductive);
		}
	}

    /// <summary>
    /// Collects display data for one animal: its status text for the habitat's store key and its
    /// product key, plus the habitat's speed-up cost, currency type and production time, with the
    /// animal's feed time stored as Start_Time.
    /// </summary>
    void populateTimer(SCAnimal pEarliestProductiveAnimal)
    {
		
        if (returnable_ == null)
        {
            returnable_ = new ELMap();
        }

        ELMap timerMap = new ELMap();

        SCUIObject obj = SCMainController.sharedMainController().selectedObject_;

        SCUIHabitant habitant = (SCUIHabitant)obj;


       SCVGAnimalProduct animalObject = (SCVGAnimalProduct)pEarliestProductiveAnimal.getVGObject();
			
        string storeKey = habitant.modelObject_.getStoreKey();
		string state = pEarliestProductiveAnimal.getStatusTextForCurrentState(storeKey);
        timerMap.setKeyValue("Status_Text", new ELString(state));
        timerMap.setKeyValue("Id", new ELString(animalObject.getKey()));
		timerMap.setKeyValue("SpeedUp_Cost", new ELInt(habitant.getSpeedupCost()));
        timerMap.setKeyValue("Total_Time", new ELInt(habitant.getProductionTime()));
        timerMap.setKeyValue("Start_Time", new ELLong(pEarliestProductiveAnimal.getFeedTime()));
		timerMap.setKeyValue("SpeedUp_Currency_Type", new ELInt(habitant.getSpeedUpCurrencyType()));
	
        returnable_.setKeyValue("Timer", timerMap);
    }
}
