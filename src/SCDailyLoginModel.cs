/*
 * Holds a daily login offer read from an ELMap: a package price and bundle id, plus a price and
 * bundle id for the double spin. populate fills the four fields from the map, and getMapR writes
 * back only the package price and bundle id.
 */
using System;
using UnityEngine;


public class SCDailyLoginModel : ELObject
{

    string packageBundleId_;
    float packagePrice_;
    float priceForDoubleSpin;
    string bundleIdForDoubleSpin;

    public SCDailyLoginModel()
    {
    }

    /// <summary>
    /// A null or empty map returns true and leaves every field at its default. Otherwise each key
    /// is read in turn, and the first missing one returns false with the earlier fields already
    /// set. Prices default to -1, so a missing price fails while a price of 0 passes.
    /// </summary>
    public bool populate(ELMap starterPackModelMap)
    {
        if(starterPackModelMap!= null && starterPackModelMap.count() > 0)
        {
            packagePrice_ = starterPackModelMap.getFloatValueForKey(Constants.KEY_PRICE, -1.0f);
            
            if(packagePrice_ <= -1)
            {
                return false;
            }

            packageBundleId_ = starterPackModelMap.getStringValueForKey (Constants.KEY_BUNDLE_ID, string.Empty);

            if(packageBundleId_.CompareTo(string.Empty) == 0)
            {
                return false;
            }

            priceForDoubleSpin = starterPackModelMap.getFloatValueForKey ("double_spin_price", -1);
            if (priceForDoubleSpin <= -1)
            {
                return false;
            }

            bundleIdForDoubleSpin = starterPackModelMap.getStringValueForKey ("double_spin_id", string.Empty);

            if (bundleIdForDoubleSpin.CompareTo(string.Empty) == 0)
            {
                return false;
            }
        }
        return true;
    }

    public ELMap getMapR()
    {
        ELMap packmap_ = new ELMap();

        packmap_.setKeyValue (Constants.KEY_PRICE, new ELFloat (packagePrice_));
        packmap_.setKeyValue (Constants.KEY_BUNDLE_ID, new ELString (packageBundleId_));

        return packmap_;
    }

    public float getPackagePrice()
    {

        return this.packagePrice_;
    }

    public string getPackageBundleId()
    {
        return this.packageBundleId_;
    }

    public float getPriceForDoubleSpin() {

        return this.priceForDoubleSpin;
    }

    public string getBundleIdForDoubleSpin() {

        return this.bundleIdForDoubleSpin;
    }
}
