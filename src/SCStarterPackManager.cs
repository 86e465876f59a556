/*
 * Manages the starter pack offer. loadMetaModelFromServerJson reads its configuration from
 * SCGameConstants. A model is either restored through loadStarterPackModelFromServer or created by
 * checkAndPersistStarterPackModel once the player reaches the required level, and a newly created
 * model is recorded in SCDeltaManager. Remaining time is measured against the server time from
 * VGGameLoader. A successful purchase stores status 1 under STARTER_PACK_KEY_STATUS, which stops
 * the offer being shown or created.
 */
using UnityEngine;

public class SCStarterPackManager : ELObject
{
    SCStarterPackMeta starterPackMeta_;
    SCStarterPackModel starterPackModel_;

    public SCStarterPackManager()
    {
    }

    private void populateNextOffer()
    { }

    public void loadMetaModelFromServerJson()
    {
        ELMap starterPackMap = SCGameConstants.sharedGameConstants(true).getStarterPackMap();
        starterPackMeta_ = new SCStarterPackMeta();
        starterPackMeta_.populate(starterPackMap);
    }

    public void loadStarterPackModelFromServer(ELMap starterPackMap)
    {
        if (starterPackMap != null && starterPackMap.count() > 0)
        {
            // The restored model is kept even when its populate returns false, since that result
            // is not checked here.
            starterPackModel_ = new SCStarterPackModel();
            starterPackModel_.populate(starterPackMap);
        }
        return;
    }

    public bool shouldShowStarterPack()
    {
        if (starterPackModel_ != null)
        {
            // An unset status reads as 0 here, so the offer shows until a purchase writes 1.
            int packageStatus = ELUserDefaults.sharedInstance().getIntForKey(Constants.STARTER_PACK_KEY_STATUS, 0);
            int packageRemainingTimeMillis = (int)starterPackModel_.getPackageRemainingTime();

            if (packageRemainingTimeMillis > 0 && packageStatus == 0)
            {
                return true;
            }
        }
        return false;
    }

    public bool checkAndPersistStarterPackModel(int fromLevel, int toLevel)
    {
        // Here an unset status reads as -1, and any stored value, 0 included, stops a new model
        // from being created.
        int packageStatus = ELUserDefaults.sharedInstance().getIntForKey(Constants.STARTER_PACK_KEY_STATUS, -1);

        if (packageStatus != -1)
        {
            return false;
        }

        SCGameState gameState = SCGameState.sharedGameState(true);
        sc_kGameMode modeOfState = gameState.getGameMode();


        if (modeOfState != sc_kGameMode.sc_kGameMode_Normal)
        {
            return false;
        }
        // Only one model is allowed: an existing one, whether restored or created, blocks another.
        if (starterPackModel_ != null)
        {
            return false;
        }
        if (starterPackMeta_ != null)
        {
            bool isEnabled = starterPackMeta_.isEnable();
            int levelRequired = starterPackMeta_.getLevelRequired();

            // Example: with level 4 required, a move from level 3 to 4 creates the model, as does
            // any toLevel of 4 or more.
            if (isEnabled && levelRequired <= toLevel)
            {
                starterPackModel_ = new SCStarterPackModel();
                long serverTime = VGGameLoader.sharedInstance().getServerTime();

                // The id carries the server time, e.g. "starter_pack_12345".
                string cid = "starter_pack_" + serverTime.ToString();

                ELMap offerMap = new ELMap();
                offerMap.setKeyValue(Constants.KEY_TEXT_TITLE, new ELString(starterPackMeta_.getOfferName()));
                offerMap.setKeyValue("cid", new ELString(cid));
                offerMap.setKeyValue(Constants.STARTER_PACK_PRICE, new ELFloat(starterPackMeta_.getPackagePrice()));
                offerMap.setKeyValue(Constants.STARTER_PACK_BUNDLE_ID, new ELString(starterPackMeta_.getPackageBundleId()));
                offerMap.setKeyValue(Constants.STARTER_PACK_DISCOUNT_RATE, new ELInt(starterPackMeta_.getPackageDiscountRate()));
                offerMap.setKeyValue(Constants.STARTER_PACK_DISCOUNTED_PRICE, new ELFloat(starterPackMeta_.getPackageDiscountedPrice()));
                offerMap.setKeyValue(Constants.STARTER_PACK_START_AT, new ELLong(serverTime));
                offerMap.setKeyValue(Constants.STARTER_PACK_EXPIRE_AFTER, new ELLong(starterPackMeta_.getPackageExpireAfter()));
                offerMap.setKeyValue(Constants.KEY_ITEM_KEYS, starterPackMeta_.getItemKeys());
                offerMap.setKeyValue(Constants.KEY_ITEM_COUNT, starterPackMeta_.getItemKeyCount());

                // When validation fails nothing is recorded, but starterPackModel_ stays set, so
                // later calls return false at the check above.
                bool returnValue = starterPackModel_.populate(offerMap);

                if (returnValue)
                {
                    //	persist to delta manager
                    putStarterPackInDelta();
                }
                return returnValue;
            }
        }
        return false;
    }

    private void putStarterPackInDelta()
    {
        if (starterPackModel_ != null)
        {
            SCDeltaManager.sharedDeltaManager(true).addObject(starterPackModel_, sc_kObjectType.sc_kObjectTypeStarterPackModel);
        }
    }

    public long getPackageRemainingTime()
    {
        if (starterPackModel_ != null)
        {
            long serverTime = VGGameLoader.sharedInstance().getServerTime();
            long packageStartAt = starterPackModel_.getPackageStartAt();
            long timeElapsed = serverTime - packageStartAt;
            long packageMaxDuration = starterPackModel_.getPackageExpireAfter();

            // Example: a pack started at 1000 with an expiry of 500 has 300 left at server time
            // 1200; from 1500 on, the method returns 0.
            if (timeElapsed <= packageMaxDuration)
            {
                return packageMaxDuration - timeElapsed;
            }
            else
            {
                populateNextOffer();
            }
        }
        return 0;
    }

    public SCStarterPackModel getStarterPackModel()
    {
        return starterPackModel_;
    }

    public void deleteStarterPAckFromUserState()
    {
    }

    public void purchaseStarterPack()
    {
        if (starterPackModel_ != null)
        {
            string bundleId = starterPackModel_.getPackageBundleId();
        }
    }

    public void inAppSuccessForIdentifier()
    {
        // Status 1 makes shouldShowStarterPack return false and makes
        // checkAndPersistStarterPackModel return early.
        ELUserDefaults.sharedInstance().setKeyValue(Constants.STARTER_PACK_KEY_STATUS, 1);
        populateNextOffer();
        SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
        SCControlLayer.sharedControlLayer(true).hideStarterPackOffer();
    }

}
