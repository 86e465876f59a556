 
 
 
 
 
 
 
 
/*
 * Adjusts per-feature item probabilities by usage history. Base probabilities come from the
 * caller's metadata map. Per-item used counts and the feature total are read from user stats under
 * the key that getFeatureString returns, and each item's probability is lowered by its share of
 * total use. The result may be expanded into equal-weight entries, and
 * updateItemsProbablityUsedCount records new uses through the same feature key.
 */
using UnityEngine;


 
 
public class SCCustomProbabilyManager : ELObject
 
{
	public SCCustomProbabilyManager ()
	{

	}


    public ELMap getUpdatedProbMapAccordingToUsedCountR(ELMap metaDataProbMap, kProbablityFeature featureType, double totalProb, bool equalProb)
    {
        // Returns null in several cases: the feature has no key, stats or metadata are missing,
        // the feature has no usage map, there are no keys, or nothing has been used yet. The zero
        // check also keeps the division below from dividing by zero.
        string featureString = getFeatureString (featureType);
        ELMap items_probablity_used_count_map_ = SCGameState.sharedGameState(true).getUserStats().getItemsProbablityUsedCountMap();

        if (items_probablity_used_count_map_ == null || metaDataProbMap == null || featureString == string.Empty) 
        {
            return null;
        }

        ELMap featureDetailsMap = (ELMap)(items_probablity_used_count_map_.getValueForKey (featureString));

        if (featureDetailsMap == null) 
        {
            return null;
        }


        long totalUsedCount = SCGameState.sharedGameState(true).getUserStats().getItemsProbablityTotalUsedCount(featureString);

        ELArray metaDataProbMapKeys = metaDataProbMap.getAllKeysN ();

        if (metaDataProbMapKeys == null || totalUsedCount == 0) 
        {
            return null;
        }

        ELMap finalProbabilityMap = new ELMap ();
        int metaDataProbMapKeysCount = metaDataProbMapKeys.count ();

        for (int i = 0; i < metaDataProbMapKeysCount; i++) 
        {
           string key = metaDataProbMapKeys.getStringValueAtIndex (i, string.Empty);

            if(key != string.Empty) 
            {
						long steppingIn = featureDetailsMap.getLongValueForKey (key, 0);
                        // Takes the share of totalProb that matches this item's share of uses.
                        // With totalProb 100, an item used 2 of 10 times and a base of 30,
                        // currentPerc is 20 and 10 remains. Items missing from usage count as 0
                        // uses and keep their base.
                        double currentPerc = ((steppingIn) * totalProb / totalUsedCount); 
                        double baseprobThisXP = metaDataProbMap.getDoubleValueForKey (key, 0);
                        double decreasingProbeThisXp = baseprobThisXP - currentPerc;
                        // Items whose probability would reach zero or below are left out of the
                        // result entirely.
                        if(decreasingProbeThisXp>0)
                        {finalProbabilityMap.setKeyValue (key, new ELDouble(decreasingProbeThisXp));}
               

            }
        }

        // getEqualProbMapR always returns a map, so with equalProb set the expanded map is the
        // result.
        if ((equalProb) && (finalProbabilityMap != null)) 
        {
            ELMap equalProbMap = getEqualProbMapR(finalProbabilityMap);
            if(equalProbMap != null)
            {return equalProbMap;}
        }

        return finalProbabilityMap;
    }//End of function getUpdatedProbMapAccordingToUsedCountR

    public void updateItemsProbablityUsedCount(kProbablityFeature featureType, string item, int incrementVal)
    {
        string featureString = getFeatureString (featureType);

        if (featureString == string.Empty) 
        {
            return;
        }

        SCGameState.sharedGameState(true).getUserStats().updateItemsProbablityUsedCount(featureString, item, incrementVal);
    }
    
    //Subquantify this probability map
    public ELMap getEqualProbMapR(ELMap  inputProbMap)
    {
        ELArray keysArr = inputProbMap.getAllKeysN();
        ELMap outputMap = new ELMap();
        if(keysArr == null)
        {
            return outputMap;
        }
        int keyCount = keysArr.count();
        for(int i=0; i<keyCount; i++)
        {
            string itemKey = keysArr.getStringValueAtIndex(i, string.Empty);
            if(itemKey != string.Empty)
            {
                // Adding 0.5 before truncating rounds half up. A value of 2.6 gives 3.1, which
                // makes three entries, item_0, item_1 and item_2, each weighted 1; 0.4 gives none.
                // A missing value defaults to -0.5, producing 0 and no entries.
                double capacity =0.5 + inputProbMap.getDoubleValueForKey(itemKey, -0.5);
            
                for (int j =0; j<(int)capacity;j++) 
                {
                    string newKey = itemKey + "_" + j; 
                    outputMap.setKeyValue(newKey, new ELDouble(1));
                }     
                
            }
            
        }
        return outputMap;
    }//End of function getEqualProbMapR
    
    
    public string getFeatureString(kProbablityFeature featureType)
    {
        // Each feature maps to its key in the user stats usage map; None and any unlisted feature
        // yield an empty string, which callers treat as no feature.
        switch(featureType)
        {   
        case kProbablityFeature.kProbablityFeatureNone:
            return string.Empty;
        case kProbablityFeature.kProbablityFeatureMysteryBox:
            return  "mystery_box_items_map";      
        case kProbablityFeature.kProbablityFeatureMoleMine:
            return  "mole_mine_items_map" ;     
        case kProbablityFeature.kProbablityFeatureTrainTickets:
            return  "train_tickets_map";    
        }   
        
        return string.Empty;
    }//End of function getFeatureString
    
    
}//End of class SCCustomProbabilyManager
