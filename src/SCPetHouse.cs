/*
 * Describes a pet house that keeps its own orientation. It finds its animals by asking the pet
 * manager for those whose habitat is this object's client id. The animal type comes from the meta
 * object, read as a pet house product. getMapR adds the orientation to the base map.
 */
using UnityEngine;

public class SCPetHouse : SCHabitant
{
    private string folderPath_;
    private sc_kObjectOrientation orientation_;

    public SCPetHouse()
    {
        this.orientation_ = sc_kObjectOrientation.sc_kObjectOrientationFrontLeft;
    }

    public SCPetHouse(string clientId, GridPoint loc, string key, sc_kObjectType type) : base(clientId, loc, key, type)
    {
        this.orientation_ = sc_kObjectOrientation.sc_kObjectOrientationFrontLeft;
    }

    public override bool populate(ELMap aMap)
    {
        // The type and orientation are set before base.populate runs, and the base result is
        // returned. A missing orientation reads as 0.
        this.setObjectType(sc_kObjectType.sc_kObjectTypePetHouse);
        this.orientation_ = (sc_kObjectOrientation) aMap.getIntValueForKey("orientation", 0);
        return base.populate(aMap);
    }

    public override void setOrientation(sc_kObjectOrientation orientation)
    {
        this.orientation_ = orientation;
    }

    public override sc_kObjectOrientation getOrientation()
    {
        return this.orientation_;
    }

    /// <summary>
    /// Returns None when there is no meta object. Otherwise the meta object is cast to a pet house
    /// product and its animal type is converted to the enum.
    /// </summary>
    public sc_kAnimalType getHabitatType()
    {
        sc_kAnimalType type = sc_kAnimalType.sc_kAnimalTypeNone;
        VGObject vgObject = this.getVGObject();
        if (vgObject == null)
        {
            return type;
        }
        SCVGPetHouseProduct petHouseProduct = (SCVGPetHouseProduct) vgObject;
        return (sc_kAnimalType) petHouseProduct.getAnimalType();
    }

    /// <summary>
    /// Returns 0 when there is no meta object or the pet manager returns null; otherwise it returns
    /// the size of the array.
    /// </summary>
    public int getAnimalCount()
    {
        int animalCount = 0;
        VGObject vgObject = this.getVGObject();
        if (vgObject == null)
        {
            return animalCount;
        }
        ELArray allAnimals = null;
        SCPetManager petManager = SCGameState.sharedGameState(true).getPetManager();
        allAnimals = petManager.getAnimalsOfHabitat(this.getClientId());
        if (allAnimals != null)
        {
            animalCount = allAnimals.count();
        }
        return animalCount;
    }

    /// <summary>
    /// Returns null when there is no meta object, and may also return whatever the pet manager
    /// gives, so callers must check for null.
    /// </summary>
    public ELArray getAnimalsArray()
    {
        ELArray allAnimals = null;
        VGObject vgObject = this.getVGObject();
        if (vgObject == null)
        {
            return allAnimals;
        }
        SCPetManager petManager = SCGameState.sharedGameState(true).getPetManager();
        allAnimals = petManager.getAnimalsOfHabitat(this.getClientId());
        return allAnimals;
    }

    /// <summary>
    /// Returns Empty for a null or zero-length animal array and Filled for one or more animals.
    /// </summary>
    public sc_kHabitantState getCurrentstate()
    {
        ELArray allAnimals = this.getAnimalsArray();
        if ((allAnimals == null) || (allAnimals.count() <= 0))
        {
            return sc_kHabitantState.sc_kHabitantStateEmpty;
        }
        return sc_kHabitantState.sc_kHabitantStateFilled;
    }

    public ELMap getMapR()
    {
        ELMap element = base.getMapR();
        element.setKeyValue("orientation", new ELInt((int) this.orientation_));
        return element;
    }
}
