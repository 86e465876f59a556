/*
 * A pet animal that tracks its last XP collection time, an eat flag and its previous grid cell.
 * Its energy falls linearly from 100 to 0 over the product's energy duration, counted from the
 * last feed time. canEatFood and isEnergyLow compare that energy with the product's high and low
 * thresholds. The thresholds, the XP cooling time and its reward all come from the pet product
 * model. setLocation records the old cell for getPrevLocation, where -1,-1 means no previous cell
 * is known yet.
 */
using UnityEngine;

public class SCPet : SCAnimal
{
		long last_xp_collection_time_;
		bool eatFlag_ = false;
		GridPoint prevLocation_;

		public SCPet ()
		{
				prevLocation_ = new GridPoint (-1, -1);
				last_xp_collection_time_ = 0;
		}
	
		/// <summary>
		/// A pet created in code starts its XP collection clock at the current server time; the
		/// parameterless constructor uses 0.
		/// </summary>
		public SCPet (string clientId, GridPoint loc, string key, sc_kObjectType type)
				: base (clientId, loc, key, type)
		{
				prevLocation_ = new GridPoint (-1, -1);
				last_xp_collection_time_ = VGGameLoader.sharedInstance ().getServerTime ();
		}


		/// <summary>
		/// Reads the pet key before base.populate: a missing collection time becomes 0, and the eat
		/// flag is reset. On success the previous cell is set to the loaded location, so
		/// getPrevLocation starts out returning where the pet is.
		/// </summary>
		public override bool populate (ELMap aMap)
		{
				last_xp_collection_time_ = aMap.getLongValueForKey ("last_xp_collection_time", -1L);
				if (last_xp_collection_time_ == -1L) {
						last_xp_collection_time_ = 0;
				}
				eatFlag_ = false;
				bool retVal = base.populate (aMap);
				if (retVal) {
						prevLocation_ = getLocation ();
				}
				return retVal;
		}
		

		#region Packing and Unpacking
		public ELMap getMapR ()
		{
				ELMap retMap = base.getMapR ();
				retMap.setKeyValue ("last_xp_collection_time", new ELLong (last_xp_collection_time_));
				return retMap;
		}
		#endregion

		/// <summary>
		/// Returns 0 when the pet was never fed (feed time 0 or less). For example, with a duration
		/// of 600 and feeding 150 s ago, 100 - 150/600*100 gives 75. Past the duration the result
		/// goes negative and is clamped to 0, and the cast to int truncates any fraction.
		/// </summary>
		public int getEnergy ()
		{
				long feedTime = getFeedTime ();
				if (feedTime <= 0) {
						return 0;
				}
		
				SCVGPetProduct petProduct = ((SCVGPetProduct)getVGObject ());
				int energyLastDurationTime = petProduct.getEnergyLastDurationTime ();
				long currentServerTime = VGGameLoader.sharedInstance ().getServerTime ();
		
				float elapsedTime = currentServerTime - feedTime;
				float retVal = (float)100 - (float)(elapsedTime / energyLastDurationTime * 100);
				return retVal < 0 ? 0 : (int)retVal;
		}

		/// <summary>
		/// True while energy is below the high threshold; for example, energy 75 with a threshold
		/// of 80 can still eat.
		/// </summary>
		public bool canEatFood ()
		{
				int currentEnergy = getEnergy ();
				float highEneryThershold = getHighEnergyThreshold ();
		
				bool retVal = currentEnergy < highEneryThershold;
		
				return retVal;
		}

		/// <summary>
		/// True while energy is below the low threshold; for example, energy 15 with a threshold of
		/// 20 is low.
		/// </summary>
		public bool isEnergyLow ()
		{
				int currentEnergy = getEnergy ();
				float lowEnergyThreshold = getLowEnergyThreshold ();
		
				bool retVal = currentEnergy < lowEnergyThreshold;

				return retVal;
		}

		public float getLowEnergyThreshold ()
		{
				SCVGPetProduct petProduct = ((SCVGPetProduct)getVGObject ());
				float retVal = petProduct.getLowEnergyThreshold ();
		
				return retVal;
		}

		public float getHighEnergyThreshold ()
		{
				SCVGPetProduct petProduct = ((SCVGPetProduct)getVGObject ());
				float retVal = petProduct.getHighEnergyThreshold ();
		
				return retVal;
		}

		public int getRequiredXpCoolingTime ()
		{
				SCVGPetProduct petProduct = ((SCVGPetProduct)getVGObject ());
				int retVal = petProduct.getXpCoolingTime ();
		
				return retVal;
		}

		public int getXpCoolingTimeRewardXps ()
		{
				SCVGPetProduct petProduct = ((SCVGPetProduct)getVGObject ());
				int retVal = petProduct.getXpCoolingTimeRewardXps ();
		
				return retVal;
		}

		public void setEatFlag (bool flag)
		{
				eatFlag_ = flag;
		}

		public void setLastXpCollectionTime (long time)
		{
				last_xp_collection_time_ = time;
		}

		public long getLastXpCollectionTime ()
		{
				return last_xp_collection_time_;
		}

		public bool getEatFlag ()
		{
				return eatFlag_;
		}

		/// <summary>
		/// Returns none when the product model is null.
		/// </summary>
		public sc_kAnimalType getAnimalType ()
		{
				SCVGPetProduct petProduct = ((SCVGPetProduct)getVGObject ());
		
				if (petProduct == null) {
						return sc_kAnimalType.sc_kAnimalTypeNone;
				}
				return (sc_kAnimalType)petProduct.getAnimalType ();
		
		}

		/// <summary>
		/// A pet always occupies a single grid cell.
		/// </summary>
		public override GridSize getSize ()
		{
				GridSize retVal = new GridSize (1, 1);
				return retVal;
		}

		/// <summary>
		/// The point -1,-1 means no previous cell is known, so the current location is returned
		/// instead.
		/// </summary>
		public GridPoint getPrevLocation ()
		{
				if (prevLocation_.x == -1 && prevLocation_.y == -1) {
						return base.getLocation ();
				}
				return prevLocation_;
		}

		/// <summary>
		/// Saves the current cell before moving, so after moves from A to B to C, getPrevLocation
		/// returns B.
		/// </summary>
		public override void  setLocation (GridPoint loc)
		{
				prevLocation_ = getLocation ();
				base.setLocation (loc);
		}
}
