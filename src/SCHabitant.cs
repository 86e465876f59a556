/*
 * A placed habitant whose animals are looked up by its client id in the shared game state's animal
 * manager. getAnimalCount and getAnimalsArray give nothing while the object has no product model.
 * getCurrentstate builds on getAnimalsArray to report empty, output-ready or filled. populate sets
 * the object type to habitant before the base reads the map. getImagesPath caches a resource path
 * taken from the product model.
 */
using System;

public class SCHabitant : SCObject
{
		string folderPath_ = string.Empty;

		public SCHabitant (string clientId, GridPoint loc, string key, sc_kObjectType type)
				: base (clientId, loc, key, type)
		{
				
		}

		public SCHabitant ()
		{
		}
	
	
		public override bool populate (ELMap aMap)
		{
				objectType_ = sc_kObjectType.sc_kObjectTypeHabitant;
				return base.populate (aMap);
		}

		/// <summary>
		/// Returns the none animal type when there is no product model. Otherwise it casts the
		/// model to the habitant product and converts that product's animal type.
		/// </summary>
		public virtual sc_kAnimalType getHabitatType ()
		{

				sc_kAnimalType habType = sc_kAnimalType.sc_kAnimalTypeNone;
				VGObject obj = getVGObject ();
		
				if (obj == null) {
						return habType;
				}
		
				SCVGHabitantProduct habObject = (SCVGHabitantProduct)obj;
		
				habType = (sc_kAnimalType)habObject.getAnimalType ();
				return habType;

		}

		/// <summary>
		/// The count is 0 when there is no product model or when the manager returns no array for
		/// this client id.
		/// </summary>
		public virtual int getAnimalCount ()
		{

				int count = 0;
		
				VGObject obj = getVGObject ();
		
				if (obj == null) {
						return count;
				}
		
				ELArray animals = null;
				SCAnimalManager _mgr = SCGameState.sharedGameState (true).getAnimalManager ();
		
				animals = _mgr.getAnimalsOfHabitat (getClientId ());
				  
				if (animals != null) {
						count = animals.count ();
				}
		
				return count;
		}

		public virtual ELArray getAnimalsArray ()
		{

				ELArray animals = null;
		
				VGObject obj = getVGObject ();
		
				if (obj == null) {
						return animals;
				}
		
				SCAnimalManager _mgr = SCGameState.sharedGameState (true).getAnimalManager ();
		
				animals = _mgr.getAnimalsOfHabitat (getClientId ());
		
				return animals;
		}

		/// <summary>
		/// The path is cached only once it is found. With no product model the method returns empty
		/// and looks the path up again on the next call.
		/// </summary>
		public override string getImagesPath (sc_kObjectOrientation pOrientation)
		{
				
				if (folderPath_.Equals (string.Empty)) {
						VGObject obj = getVGObject ();
						if (obj != null) {
								folderPath_ = VGLoadUtil.getResourcePath (obj, obj.getResourceCheckPath (1));
						}
				}
				
				return folderPath_;
		}

		/// <summary>
		/// Returns empty when there are no animals, and output-ready as soon as any animal is
		/// productive for this object's store key; otherwise it returns filled. For example, with
		/// three animals where the second is productive, the loop stops after checking two.
		/// </summary>
		public virtual sc_kHabitantState getCurrentstate ()
		{
				ELArray animals = getAnimalsArray ();
				int count = 0;
		
				if (animals != null) {
		
						count = animals.count ();
				}
		
				if (count <= 0) {
						return sc_kHabitantState.sc_kHabitantStateEmpty;
				}
		
				for (int i = 0; i < count; i++) {
						SCAnimal animalObj = (SCAnimal)animals.getValueAtIndex (i);
				
						if (animalObj.getCurrentstate (getStoreKey ()) == sc_kAnimalState.sc_kAnimalStateProductive) {
								return sc_kHabitantState.sc_kHabitantStateOutputReady;
						}
				}
		
				return sc_kHabitantState.sc_kHabitantStateFilled;
		}

		#region Packing And Unpacking
		public ELMap getMapR ()
		{
				ELMap retVal = base.getMapR ();
				return retVal;
		}

		/// <summary>
		/// Adds only the closing brace, because a habitant writes no JSON fields beyond the base's.
		/// </summary>
		public override string getAsJSON ()
		{
				string retVal = base.getAsJSON () + "}";
				return retVal;
		}
		#endregion
		
}
