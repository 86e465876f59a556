/*
 * Builds a starter pack offer from a map. populate copies each field into the OfferModel state in
 * turn and returns false at the first value that fails its check; otherwise it keeps the map as
 * offerMap. inAppSuccess hands a completed purchase on to SCStarterPackManager.
 */
using System;
using UnityEngine;

public class SCStarterPackModel : OfferModel
{
   public SCStarterPackModel()
   {
   }

    public bool populate(ELMap starterPackModelMap)
    {
        // A null or empty map skips every check and still returns true, with offerMap set to that
        // map.
        if (starterPackModelMap != null && starterPackModelMap.count() > 0)
        {
            // Fields are written as they are read, so a failure partway through leaves the earlier
            // fields already replaced.
            title_ = starterPackModelMap.getStringValueForKey(Constants.KEY_TEXT_TITLE, string.Empty);

            if (title_.CompareTo(string.Empty) == 0)    //Input check for title of starterPackOffer 
            {
                return false;
            }

            cid_ = starterPackModelMap.getStringValueForKey("cid", string.Empty);

            if (cid_.CompareTo(string.Empty) == 0)          //Input check for cId of starterPackOffer
            {
                return false;
            }

            packagePrice_ = starterPackModelMap.getFloatValueForKey(Constants.STARTER_PACK_PRICE, -1);

            // The -1 default is the sentinel: -1 or below fails, while 0 passes, so a free pack is
            // accepted.
            if (packagePrice_ <= -1)    //Input check for price of starterPackOffer
            {
                return false;
            }

            packageBundleId_ = starterPackModelMap.getStringValueForKey(Constants.STARTER_PACK_BUNDLE_ID, string.Empty);

            if (packageBundleId_.CompareTo(string.Empty) == 0)      //Input check for bundaleId of starterPackOffer
            {
                return false;
            }

            packageDiscountRate_ = starterPackModelMap.getIntValueForKey(Constants.STARTER_PACK_DISCOUNT_RATE, -1);

            if (packageDiscountRate_ <= -1)     //Input check for discountRate of starterPackOffer
            {
                return false;
            }

            packageDiscountedPrice_ = starterPackModelMap.getFloatValueForKey(Constants.STARTER_PACK_DISCOUNTED_PRICE, -1);

            if (packageDiscountedPrice_ <= -1)      //Input check for discountedPrice for starterPackOffer
            {
                return false;
            }

            packageStartAt_ = starterPackModelMap.getLongValueForKey(Constants.STARTER_PACK_START_AT, -99);

            // Start time uses -99 instead, so any value from -98 upward passes and only -99 or
            // below fails.
            if (packageStartAt_ <= -99)   //Input check for  time-startTime for starterPackOffer 
            {
                return false;
            }

            packageExpireAfter_ = starterPackModelMap.getLongValueForKey(Constants.STARTER_PACK_EXPIRE_AFTER, -1);

            if (packageExpireAfter_ <= -1)  //Input check for time-endTime for starterPackOffer
            {
                return false;
            }

            itemKeys_ = (ELArray)starterPackModelMap.getValueForKey(Constants.KEY_ITEM_KEYS);

            // Both arrays need at least one entry; their lengths are not compared with each other.
            if (itemKeys_ == null || itemKeys_.count() <= 0)            //Input check for itemKeys in starterPackOffer 
            {
                return false;
            }

            itemKeyCount_ = (ELArray)starterPackModelMap.getValueForKey(Constants.KEY_ITEM_COUNT);

            if (itemKeyCount_ == null || itemKeyCount_.count() <= 0)    //Input checked fro itemKeyCount in starterPackOffer
            {
                return false;
            }
        }
        offerMap = starterPackModelMap;
        
        return true;
    }

    public override void inAppSuccess()
    {
        UnityEngine.Debug.Log("starter pack model in app success");
        // The manager sets the purchased status, removes the current popup and hides the control
        // layer's offer.
        SCGameState.sharedGameState(true).getStarterPackManager().inAppSuccessForIdentifier();
    }

    public void UpdateOfferStartTime(long pTime)
    {
        // Replaces only the start time; the manager's remaining-time calculation measures from
        // this value.
        packageStartAt_ = pTime;
    }
}
