/*
 * A roadside shop placed on the grid, holding its facing, its count of available slots, and its
 * social and premium unlock indexes. populate reads these after the base fields, and getMapR
 * writes all four back under shared key constants. Most accessors here have no access modifier, so
 * they are private to the class.
 */
using UnityEngine;

public class SCRoadsideShop : SCObject
{
		sc_kObjectOrientation orientation_;
		int socialUnlockIndex_;
		int premiumUnlockIndex_;
		int avaliableSlotsCount_;
		string floderPath_ = string.Empty;
		
		protected sc_kObjectType objectType_;
	
		public SCRoadsideShop (string clientId, GridPoint loc, string key, sc_kObjectType type)
				: base (clientId, loc, key, type)
		{
				SC.Log ("SCRoadsideShop Custom Constructor 2");
		}

		public SCRoadsideShop ()
		{
				objectType_ = sc_kObjectType.sc_kObjectTypeRoadSideShop;
				SC.Log ("SCRoadsideShop Constructor");
		
		}
	
		/// <summary>
		/// Casts the object's product model to the roadside shop product type.
		/// </summary>
		SCVGRoadsideShopProduct getMetaModel ()
		{
				return ((SCVGRoadsideShopProduct)getVGObject ());
		}
	
		/// <summary>
		/// Orientation falls back to front-left when it equals the none member. Each of the three
		/// counts uses -1 to mean missing, and the first missing one makes populate return false,
		/// with earlier fields already set.
		/// </summary>
		public override bool populate (ELMap aMap)
		{
				bool retVal = base.populate (aMap);
				if (retVal == false) {
						return false;
				}
			
				orientation_ = (sc_kObjectOrientation)aMap.getIntValueForKey (GConstants.kG_KEY_ORIENTATION, -1);
				if (orientation_ == sc_kObjectOrientation.sc_kObjectOrientationNone) {
						orientation_ = sc_kObjectOrientation.sc_kObjectOrientationFrontLeft;
				}
				premiumUnlockIndex_ = aMap.getIntValueForKey (GConstants.kG_KEY_PREMIUM_SLOT_UNLOCK_INDEX, -1);
				if (premiumUnlockIndex_ == -1) {
						return false;
				}
				socialUnlockIndex_ = aMap.getIntValueForKey (GConstants.kG_KEY_SOCIAL_SLOT_UNLOCK_INDEX, -1);
				if (socialUnlockIndex_ == -1) {
						return false;
				}
				avaliableSlotsCount_ = aMap.getIntValueForKey (GConstants.kG_KEY_SHOP_SLOTS_COUNT, -1);
				if (avaliableSlotsCount_ == -1) {
						return false;
				}
				return true;
		}
	
		void setAvaliableSlotCount (int count)
		{
				avaliableSlotsCount_ = count;
		}

		sc_kObjectOrientation getOrientation ()
		{
				return orientation_;
		}

		int getSocialUnlockIndex ()
		{
				return socialUnlockIndex_;
		}

		int getPremiumUnlockIndex ()
		{
				return premiumUnlockIndex_;
		}

		void setOrientation (sc_kObjectOrientation orientation)
		{
				orientation_ = orientation;
		}

		void setSocialUnlockIndex (int index)
		{
				socialUnlockIndex_ = index;
		}

		void setPremiumUnlockIndex (int index)
		{
				premiumUnlockIndex_ = index;
		}

		int getAvaliableSlotsCount ()
		{
				return avaliableSlotsCount_;
		}
	
	
		/// <summary>
		/// Adds orientation, slot count and both unlock indexes to the base map under the same
		/// constants populate reads.
		/// </summary>
		ELMap getMapR ()
		{
				ELMap retVal = base.getMapR ();
				retVal.setKeyValue (GConstants.kG_KEY_ORIENTATION, new ELInt ((int)orientation_));
				retVal.setKeyValue (GConstants.kG_KEY_SHOP_SLOTS_COUNT, new ELInt (avaliableSlotsCount_));
				retVal.setKeyValue (GConstants.kG_KEY_PREMIUM_SLOT_UNLOCK_INDEX, new ELInt (premiumUnlockIndex_));
				retVal.setKeyValue (GConstants.kG_KEY_SOCIAL_SLOT_UNLOCK_INDEX, new ELInt (socialUnlockIndex_));
				return retVal;
		}
	}
