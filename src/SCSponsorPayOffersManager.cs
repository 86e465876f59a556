/*
 * Stores the rewarded video, offer wall and interstitial sub-maps taken from a server offers map.
 */
using UnityEngine;


public class SCSponsorPayOffersManager : ELObject
{
    ELMap offerWallMeta_;
    ELMap interstitialMeta_;
    ELMap rewardedVideoMeta_;
    private bool isRewardedVideoAvailable_;



    public SCSponsorPayOffersManager()
    {

    }

    public void loadFromServer(ELMap sponsorPayOffersMap)
    {
        // A null or empty map leaves the previously stored sub-maps unchanged.
        if (sponsorPayOffersMap != null && sponsorPayOffersMap.count() > 0)
        {
            rewardedVideoMeta_ = (ELMap)sponsorPayOffersMap.getValueForKey("rewarded_video");
            offerWallMeta_ = (ELMap)sponsorPayOffersMap.getValueForKey("offer_wall");
            interstitialMeta_ = (ELMap)sponsorPayOffersMap.getValueForKey("interstitial");

        }
    }

    public void awardPendingGems()
    {
    }
}
