/*
 * Loads a table of peddler settings keyed by level range (base coins, per-level increment,
 * excluded items) and answers lookups by player level. The constructor loads the table from a JSON
 * file found through the resource folder of meta object "2_4_10". If the file reads as empty, a
 * built-in JSON string is used instead. getLevelInfoForLevel finds the entry for a level and
 * records the matched bounds in firstIndex_ and SecondIndex_. getMaxCoinsForLevel reads
 * firstIndex_ right after its own lookup.
 */
using System;
using System.Runtime;
using UnityEngine;

public class SCPeddlerJsonManager : ELObject
{
    // map to peddler levels json
    private ELMap levelInfoMap_;
    private int firstIndex_;
    private int SecondIndex_;

    public SCPeddlerJsonManager()
    {

        levelInfoMap_ = null;
        firstIndex_ = 1;
        SecondIndex_ = 0;
        updateLevelInfoData();

    }

    private void populateLevelInfoMap(string json)
    {
        levelInfoMap_ = ELJsonUtil.createELMapFromString(json);
    }
    public ELMap getLevelInfoMap()
    {
        return levelInfoMap_;
    }
    public void setLevelInfoMap(ELMap map)
    {
        levelInfoMap_ = map;
    }

    public void updateLevelInfoData()
    {
        SCVGMetaJson jsonObj = (SCVGMetaJson)VGObject.getObjectForKey("2_4_10");
        string resourceDirPath = SCUtil.getResourceFolderPath(jsonObj, kGResourceType.kGResourceTypeZip);
        string resDir = resourceDirPath + Constants.STRING_LEVEL_PEDDLER_COINS_JSON;

        string json = ELFileUtil.getStringFromFile(Application.dataPath + "/Resources/" + resDir);
        // Only an exactly empty string triggers the fallback; the built-in table uses the same key
        // layout of level ranges.
        if (json == string.Empty)
        {
            json = "{\"1_7\":{\"base_coins\":100,\"increment_coins\":0,\"excluded_items\":[]},\"8_9\":{\"base_coins\":100,\"increment_coins\":50,\"excluded_items\":[]},\"10_11\":{\"base_coins\":200,\"increment_coins\":50,\"excluded_items\":[\"3_2_1\",\"3_2_2\",\"3_2_3\"]},\"12_33\":{\"base_coins\":300,\"increment_coins\":100,\"excluded_items\":[\"3_2_1\",\"3_2_2\",\"3_2_3\"]},\"33_76\":{\"base_coins\":2500,\"increment_coins\":0,\"excluded_items\":[\"3_2_1\",\"3_2_2\",\"3_2_3\"]}}";
        }
        populateLevelInfoMap(json);
    }

    /// <summary>
    /// Looks up the range that holds the given level, and records the matched range start in
    /// firstIndex_.
    /// </summary>
    public ELMap getLevelInfoForLevel(int plevel){
        int userLevel = plevel;
        string strValue = userLevel.ToString();
        ELMap returnable_ = null;
        
        // A missing table is reloaded once; if it is still null, null is returned.
        if (levelInfoMap_ == null)
        {
            updateLevelInfoData();
        }
        if (levelInfoMap_ == null)
        {
			return null;
		}
		
        ELArray keyArray = levelInfoMap_.getAllKeysN();
        int count = keyArray.count();

        if (count <= 0)
        {
            return null;
        }

        for (int i = 0; i < count; i++)
        { 
        	// Keys are checked in the map's key order and the first one containing the level wins,
        	// so overlapping ranges resolve by that order.
        	string key = keyArray.getStringValueAtIndex(i, string.Empty);
        	if(key.Equals(string.Empty)){
                continue;
        	}

            // if the given level needs to match in a certain range
            // Eg: for range 8 -11 key would be 8_11
            int index = key.IndexOf('_');

            // Range bounds are inclusive, so key "8_9" matches levels 8 and 9. A key with a
            // non-numeric part makes Convert.ToInt32 throw.
            if (index != -1)
            {
                string leftPart = key.Substring(0, index);
                int firstValue = Convert.ToInt32(leftPart);
                leftPart = key.Substring(index + 1);
                int secondValue = Convert.ToInt32(leftPart);

                if (userLevel >= firstValue && userLevel <= secondValue)
                {
                    returnable_ = (ELMap)(levelInfoMap_.getValueForKey(key));
                    firstIndex_ = firstValue;
                    SecondIndex_ = secondValue;
                    break;
                }
            }
            else
            {
                int currLevel = Convert.ToInt32(key);
                if (userLevel == currLevel)
                {
					// Single-level keys match only exactly, and the value is fetched by the
					// level's string, which equals the key here.
					returnable_ = (ELMap)(levelInfoMap_.getValueForKey(strValue));
					firstIndex_ = currLevel;
                    SecondIndex_ = 0;
                    break;
                }
            }
        }

		return returnable_;
    }

    public int getMaxCoinsForLevel(int level)
    {
        ELMap eachLevelInfo = getLevelInfoForLevel(level);
        if (eachLevelInfo == null)
        {
            // -1 means no entry covers the level.
            return -1;
        }
    	int baseCoin = eachLevelInfo.getIntValueForKey("base_coins", 100);
    	int IncrCoin = eachLevelInfo.getIntValueForKey("increment_coins", 0);
        // Worked example from the built-in table: level 9 matches "8_9", with base 100 and
        // increment 50. firstIndex_ is 8, so the factor is 9 - 8 + 1 = 2 and the result is 100 +
        // 50 × 2 = 200. With increment 0 the base is returned unchanged.
        int calculatedLevelFactor = level - firstIndex_ + 1;
        int finalCoin = baseCoin;

        if (IncrCoin > 0 && calculatedLevelFactor > 0)
        {
            finalCoin = baseCoin + IncrCoin * calculatedLevelFactor;
        
        }
        return finalCoin;
    }

    public ELArray getExcludedItemsForLevel(int level)
    {
        ELMap eachLevelInfo = getLevelInfoForLevel(level);
        if (eachLevelInfo == null)
        {
            return null;
        }
        // The cast expects the entry's excluded_items value to be an array.
        ELArray excludedListForCurrentLevel = (ELArray)eachLevelInfo.getValueForKey("excluded_items");

        return excludedListForCurrentLevel;
    }
}
