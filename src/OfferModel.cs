/*
 * Holds one purchasable offer package and exposes it through plain getters: title, bundle id,
 * price and discount values, timing fields, item key arrays and a raw map. It also has an
 * overridable inAppSuccess hook and computes the time left on the offer against server time.
 */
using UnityEngine;

public class OfferModel : ELObject
{
    public string title_;
    public string packageBundleId_;
    public float packagePrice_;
    public int packageDiscountRate_;
    public float packageDiscountedPrice_;
    public long packageStartAt_;//start timestamp
    public long packageExpireAfter_; //expire timestamp
    public string cid_;
    public ELArray itemKeys_;
    public ELArray itemKeyCount_;
    public ELMap offerMap;

    public OfferModel() { }

    public string getPackageTitle()
    {
        return title_;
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
    public float getGackageDiscountedPrice()
    {
        return packageDiscountedPrice_;
    }
    public long getPackageStartAt()
    {
        return packageStartAt_;
    }
    public long getPackageExpireAfter()
    {
        return packageExpireAfter_;
    }

    public ELArray getGetItemKeys()
    {
        // Both branches return the same value; null means the offer carries no item keys.
        if (itemKeys_ != null)
        {
            return itemKeys_;
        }
        return null;
    }

    public ELArray getItemKeyCount()
    {
        if (itemKeyCount_ != null)
        {
            return itemKeyCount_;
        }
        return null;
    }

    public ELMap getMapR()
    {
        return offerMap;
    }
    //MARK: callback functions
    public virtual void inAppSuccess(){
		
	}

    /// <summary>
    /// The code treats packageExpireAfter_ as a duration counted from packageStartAt_. With start
    /// 1000, expire-after 3600 and server time 2000, elapsed is 1000 and 2600 is returned. Once
    /// elapsed exceeds 3600 the result is 0, never negative.
    /// </summary>
    public long getPackageRemainingTime()
    {
        long currentTimeStamp = VGGameLoader.sharedInstance().getServerTime();
        long timeElapsed = currentTimeStamp - getPackageStartAt();
        long timeAfterExpire = getPackageExpireAfter();
        if (timeElapsed <= timeAfterExpire)
        {
            return timeAfterExpire - timeElapsed;
        }
        return 0;
    }
}
