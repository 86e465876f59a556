/*
 * Holds the starter pack configuration read from a server map; SCStarterPackManager copies these
 * values into the offer map from which SCStarterPackModel is built.
 */
using UnityEngine;

public class SCStarterPackMeta : ELObject
{
    string title_;
    int gems_;
    int coins_;
    string decoItemKey_;
    string packageBundleId_;
    float packagePrice_;
    int packageDiscountRate_;
    float packageDiscountedPrice_;
    long packageExpireAfter_;
    bool isEnable_;
    int levelRequired_;
    ELArray itemKeys_;
    ELArray itemCount;

    public SCStarterPackMeta()
    {
    }

    public void populate(ELMap starterPackMetaMap)
    {

        // A null map is only logged; a null or empty map leaves every field at its previous value.
        if (starterPackMetaMap == null)
        {
            UnityEngine.Debug.Log("its null");
        }
        if (starterPackMetaMap != null && starterPackMetaMap.count() > 0)
        {
            // A missing title gives an empty string, which the model also rejects.
            title_ = starterPackMetaMap.getStringValueForKey(Constants.KEY_TEXT_TITLE, string.Empty);
            isEnable_ = starterPackMetaMap.getBoolValueForKey(Constants.STARTER_PACK_IS_ENABLE, 0);
            // Missing price, discount rate, discounted price and expiry default to -1, which
            // SCStarterPackModel.populate rejects, so a meta without them cannot produce a starter
            // pack model.
            packagePrice_ = starterPackMetaMap.getFloatValueForKey(Constants.STARTER_PACK_PRICE, -1);
            packageBundleId_ = starterPackMetaMap.getStringValueForKey(Constants.STARTER_PACK_BUNDLE_ID, string.Empty);
            packageDiscountRate_ = starterPackMetaMap.getIntValueForKey(Constants.STARTER_PACK_DISCOUNT_RATE, -1);
            packageDiscountedPrice_ = starterPackMetaMap.getFloatValueForKey(Constants.STARTER_PACK_DISCOUNTED_PRICE, -1);
            packageExpireAfter_ = starterPackMetaMap.getLongValueForKey(Constants.STARTER_PACK_EXPIRE_AFTER, -1);
            // Without this key, the required level is 4.
            levelRequired_ = starterPackMetaMap.getIntValueForKey(Constants.STARTER_PACK_KEY_LEVEL_REQUIRED, 4);
            // Both arrays are passed on to the model unchanged, and the model requires each to be
            // non-empty.
            itemKeys_ = (ELArray)starterPackMetaMap.getValueForKey(Constants.KEY_ITEM_KEYS);
            itemCount = (ELArray)starterPackMetaMap.getValueForKey(Constants.KEY_ITEM_COUNT);
        }
        return;
    }

    public string getOfferName()
    {
        return title_;
    }

    public int getGems()
    {
        return gems_;
    }

    public int getCoins()
    {
        return coins_;
    }

    public string getDecoItemKey()
    {
        return decoItemKey_;
    }

    public float getPackagePrice()
    {
        return packagePrice_;
    }

    public string getPackageBundleId()
    {
        return packageBundleId_;
    }

    public int getPackageDiscountRate()
    {
        return packageDiscountRate_;
    }

    public float getPackageDiscountedPrice()
    {
        return packageDiscountedPrice_;
    }

    public long getPackageExpireAfter()
    {
        return packageExpireAfter_;
    }

    public bool isEnable()
    {
        return isEnable_;
    }

    public int getLevelRequired()
    {
        return levelRequired_;
    }
    
    public ELArray getItemKeys()
    {
        return itemKeys_;
    }

    public ELArray getItemKeyCount()
    {
        return itemCount;
    }
}
