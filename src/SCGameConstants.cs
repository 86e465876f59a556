/*
 * Holds tunable game settings in one lazily created shared object: the private constructor seeds
 * defaults, populateCustomObj overwrites them from the CustomConfig section of a server map, and
 * the getters hand back whatever values are current. For the tg upgrade and expansion weights,
 * populateCustomObj keeps only one of three variant maps, picked at random by
 * getReleventMapFromArrayR, so each run can keep a different variant. The level reward lookups
 * read maps whose keys are inclusive level ranges written as start_end. Values read before
 * populateCustomObj runs are the constructor defaults, or zero or null for fields the constructor
 * leaves unset.
 */
using System;
using UnityEngine;

public class SCGameConstants
{
	/// <summary>
	/// Backing field for sharedGameConstants; it stays null until the first call to that method
	/// that allows creation.
	/// </summary>
	volatile private static SCGameConstants shared_instance_ = null;

	int tgZRange_ ;
	int tgSubCount_ ;
	int inventoryLimit_ ;
    int deltaPostInterval_ ;
    int tgLevelMultiplier_;
    int presetOrdersMaxLevel_;
    int boostUpLevelRequired_;
    int gemsToCoinsConversion_;
    int voucherToGemsConversion_;
    int limitAchievementCompleteStageOne_;
    int limitAchievementCompleteStageTwo_ ;
    int updatePopupOnRestartDely_ ;
    int amazonAdRefreshInterval_ ;

    string tgAxeKey_ ;
    string tgDynamiteKey_ ;
    string feedBackEmailAddress_;
    string recoveryEmailAddress_;
    string appStoreUrl_;
    string country_;

    Vector3 homeLocation_ ;

    ELMap marketingSdksMap_;
    ELMap sponsorPayOffers_;
    ELMap appStoreShortUrlsMap_;
    ELMap topperMap_ ;
    ELMap npcMap_ ;
    ELMap offerPackMap_;
    ELMap ozDiscountMap_;
    ELMap spcialOfferMap_;
    ELMap starterPackMap_;
    ELMap megaSalePackMap_;
    ELMap specialItemSaleMap_;
    ELMap gemsLevelMap_;
    ELMap dailyLoginMap_;
    ELMap coinsLevelMap_;
    ELMap tgProbabilityMap_;
    ELMap mulitplierOfferMap_;
    ELMap notEnoughGemsOfferMap_;
    ELMap tgUpgradeProbabilityMap_;
    ELMap tgExpansionProbabilityMap_;
    ELMap decorationSaleMap_;

    ELArray inMobiNativeAdsProbs_;
    ELArray ozDiscountMapArr_;
    ELArray cropsListStaticImagesTouch_;
	

    /// <summary>
    /// Private, so instances come only from sharedGameConstants. The level reward maps are built
    /// here from inline JSON, so level lookups work before any server config arrives.
    /// </summary>
    private SCGameConstants()
    {
        this.tgZRange_ = 20;
        this.tgAxeKey_ = "3_5_2";
        this.tgSubCount_ = 50;
        this.tgDynamiteKey_ = "3_5_1";
        this.boostUpLevelRequired_ = 0;
        this.dailyLoginMap_ = null;
        this.mulitplierOfferMap_ = null;
        this.inventoryLimit_ = 99;
        this.cropsListStaticImagesTouch_ = null;
        this.tgProbabilityMap_ = null;
        this.notEnoughGemsOfferMap_ = null;
        this.tgUpgradeProbabilityMap_ = null;
        this.tgExpansionProbabilityMap_ = null;
        this.decorationSaleMap_ = null;
     	this.country_ = "PAK";
		this.feedBackEmailAddress_ = "feedback@farmstudio.example";

		this.deltaPostInterval_ = 1;
		this.tgLevelMultiplier_ = 2; 
		this.gemsToCoinsConversion_ = 20;
		this.voucherToGemsConversion_ = 20;      
		// Keys are inclusive level ranges read by getGemsValueForLevel: level 45 falls in 40_49
		// and yields 2, level 50 matches only 50_50 and yields 10, and level 6 matches no key and
		// yields 0.
		this.gemsLevelMap_ = ELJsonUtil.createELMapFromString("{\"3_5\":1,\"7_39\":1,\"40_49\":2,\"50_50\":10,\"51_66\":3}");
        // Verbatim string with doubled quotes; 2_2 covers only level 2, so level 2 yields 100 and
        // level 3 yields 0.
        this.coinsLevelMap_ = ELJsonUtil.createELMapFromString(@"{""2_2"":100,""6_6"":500}");       
    }

    /// <summary>
    /// Picks one of the sub-maps stored under the string keys "0", "1" and "2". It returns an empty
    /// map rather than null when the input is null or the chosen key is missing, so the tg
    /// probability fields always hold a map after populateCustomObj has run with a CustomConfig
    /// section.
    /// </summary>
    ELMap getReleventMapFromArrayR(ELMap probabilityMap)
    {
        // The int overload of Random.Range excludes its upper bound, so the draw is 1 to 100 and %
        // 3 maps it to 0, 1 or 2; for example 7 % 3 = 1 selects the "1" map. Of the 100 possible
        // draws, 34 give 1 and 33 each give 0 and 2.
        int index = UnityEngine.Random.Range(1, 101) % 3;       
        if (probabilityMap == null)
        {
            return new ELMap();
        }
        if (probabilityMap.getValueForKey("" + index) == null)
        {
            return new ELMap();
        }
        else
        {
            ELMap retMap = (ELMap)probabilityMap.getValueForKey("" + index);
            return retMap;
        }
    }

    /// <summary>
    /// Does nothing when aMap is null or has no CustomConfig map. Inside the section, each scalar
    /// read supplies its own default, so a missing key resets that field to the default rather than
    /// keeping an earlier value. Map values such as the daily login, multiplier, starter pack and
    /// decoration sale entries are assigned directly, so a missing key sets them to null. A value
    /// of the wrong type makes its cast throw InvalidCastException.
    /// </summary>
    public void populateCustomObj(ELMap aMap)
    {
        if (aMap == null)
        {
            return;
        }
        ELMap aCustomConfigMap = (ELMap)aMap.getValueForKey("CustomConfig");
        if (aCustomConfigMap != null)
        {
            tgDynamiteKey_ = aCustomConfigMap.getStringValueForKey("tg_dynamite_key", "3_5_1");
            tgAxeKey_ = aCustomConfigMap.getStringValueForKey("tg_axe_key", "3_5_2");
            tgZRange_ = aCustomConfigMap.getIntValueForKey("tg_z_range", 20);
            tgSubCount_ = aCustomConfigMap.getIntValueForKey("tg_sub_count", 50);
            // Before this method runs the field is 0, since the constructor does not set it;
            // afterwards a missing key gives 6.
            presetOrdersMaxLevel_ = aCustomConfigMap.getIntValueForKey("preset_orders_max_level", 6);
            deltaPostInterval_ = aCustomConfigMap.getIntValueForKey("delta_post_interval", 1);
            // The constructor sets 0, but a config section without this key gives 1.
            boostUpLevelRequired_ = aCustomConfigMap.getIntValueForKey("boostUpLevelRequired", 1);
            dailyLoginMap_ = (ELMap)aCustomConfigMap.getValueForKey(Constants.DAILY_LOGIN_PKG);
			mulitplierOfferMap_ = (ELMap)aCustomConfigMap.getValueForKey("muliplier_pack");
			starterPackMap_ = (ELMap)aCustomConfigMap.getValueForKey("starter_pack_model");
            inventoryLimit_ = aCustomConfigMap.getIntValueForKey("inventory_limit", 99);
            cropsListStaticImagesTouch_ = (ELArray)aCustomConfigMap.getValueForKey("static_images_crops_list");
            // An absent list becomes an empty ELArray, so the getter stops returning null once a
            // CustomConfig section has been read.
            if (cropsListStaticImagesTouch_ == null)
            {
                cropsListStaticImagesTouch_ = new ELArray();
            }
			limitAchievementCompleteStageOne_ = aCustomConfigMap.getIntValueForKey ("limit_achievement_complete_1", 5);
			limitAchievementCompleteStageTwo_ = aCustomConfigMap.getIntValueForKey ("limit_achievement_complete_2", 15);

            tgProbabilityMap_ = (ELMap)aCustomConfigMap.getValueForKey("tg_category_probability");
            // Absent category weights fall back to 65 for tool items, 35 for upgrade items and 0
            // for expansion items.
            if (tgProbabilityMap_ == null)
            {
                tgProbabilityMap_ = ELJsonUtil.createELMapFromString(@"{""tool_items"":65, ""upgrade_items"" : 35, ""expansion_items"" : 0}");
            }

            // Both branches end the same way: the server or built-in map holds three variants
            // under "0" to "2", and getReleventMapFromArrayR keeps one of them, so the field never
            // holds the whole three-variant map.
            ELMap probabilityMap = (ELMap)aCustomConfigMap.getValueForKey("tg_upgrade_probability");
            if (probabilityMap == null)
            {
                probabilityMap = ELJsonUtil.createELMapFromString(@"{""0"" : {""3_5_3"" : 10, ""3_5_4"" : 20, ""3_5_5"" : 20, ""3_5_6"" : 10, ""3_5_7"" : 20, ""3_5_8"" : 20}, ""1"" : {""3_5_3"" : 20, ""3_5_4"" : 10, ""3_5_5"" : 20, ""3_5_6"" : 20, ""3_5_7"" : 10, ""3_5_8"" : 20}, ""2"" : {""3_5_3"" : 20, ""3_5_4"" : 20, ""3_5_5"" : 10, ""3_5_6"" : 20, ""3_5_7"" : 20, ""3_5_8"" : 10}}");
                tgUpgradeProbabilityMap_ = getReleventMapFromArrayR(probabilityMap);
            }
            else
            {
                tgUpgradeProbabilityMap_ = getReleventMapFromArrayR(probabilityMap);
            }

            // The same local is reused for the expansion weights, which follow the same
            // three-variant pattern as the upgrade weights.
            probabilityMap = (ELMap)aCustomConfigMap.getValueForKey("tg_expansion_probability");
            if (probabilityMap == null)
            {
                probabilityMap = ELJsonUtil.createELMapFromString(@"{""0"" : {""3_5_9"" : 20, ""3_5_10"" : 40, ""3_5_11"" : 40}, ""1"" : {""3_5_9"" : 40, ""3_5_10"" : 20, ""3_5_11"" : 40}, ""2"" : {""3_5_9"" : 40, ""3_5_10"" : 40, ""3_5_11"" : 20}}");
                tgExpansionProbabilityMap_ = getReleventMapFromArrayR(probabilityMap);
            }
            else
            {
                tgExpansionProbabilityMap_ = getReleventMapFromArrayR(probabilityMap);
            }

            gemsToCoinsConversion_ = aCustomConfigMap.getIntValueForKey("gems_to_coins_conversion", 20);
            voucherToGemsConversion_ = aCustomConfigMap.getIntValueForKey("voucher_to_gems_conversion", 20);
            tgLevelMultiplier_ = aCustomConfigMap.getIntValueForKey("tg_level_multiplier", 2);
            feedBackEmailAddress_ = aCustomConfigMap.getStringValueForKey("feedback_email", "feedback@farmstudio.example");
            recoveryEmailAddress_ = aCustomConfigMap.getStringValueForKey("recovery_email", "recovery@farmstudio.example");
            // Unlike the scalar settings above, the level reward maps are replaced only when the
            // server supplies them, so the constructor maps survive a config that omits these
            // keys.
            probabilityMap = (ELMap)aCustomConfigMap.getValueForKey("level_coins_map");
            if (probabilityMap != null)
            {
                coinsLevelMap_ = probabilityMap;
            }

            probabilityMap = (ELMap)aCustomConfigMap.getValueForKey("level_gems_map");
            if (probabilityMap != null)
            {
                gemsLevelMap_ = null;
                gemsLevelMap_ = probabilityMap;
            }

            decorationSaleMap_ = (ELMap)aCustomConfigMap.getValueForKey("decoration_items_sale");
        }
    }
    /// <summary>
    /// Passing false returns the current instance without creating one, which is null if no earlier
    /// call used the default argument.
    /// </summary>
    static public SCGameConstants sharedGameConstants (bool createInstanceIfNull = true)
    {
        if (createInstanceIfNull && shared_instance_ == null)
        {
            shared_instance_ = new SCGameConstants();
        }
        return shared_instance_;
    }

    public int getBoostUpLevelUpRequired(){
        return boostUpLevelRequired_;
    }
	public string getCountry()
	{
		return country_;
	}
    public string getTGDynamiteKey()
    {
        return tgDynamiteKey_;
    }
    public string getTGAxeKey()
    {
        return tgAxeKey_;
    }
    public int getTGZRange()
    {
        return tgZRange_;
    }
    public int getTGSubCount()
    {
        return tgSubCount_;
    }
    public int getPresetOrdersMaxLevel()
    {
        return presetOrdersMaxLevel_;
    }
    public int getInventoryLimit()
    {
        return inventoryLimit_;
    }
    public ELArray getCropsListStaticImagesTouch()
    {
        return cropsListStaticImagesTouch_;
    }

    public ELMap getTGProbabilityMap()
    {
        return tgProbabilityMap_;
    }
    public ELMap getTGUpgradeProbabilityMap()
    {
        return tgUpgradeProbabilityMap_;
    }
    public int getGemsToCoinsConversion()
    {
        return gemsToCoinsConversion_;
    }

    public int getVoucherToGemsConversion()
    {
        return voucherToGemsConversion_;
    }

    public ELMap getTGExpansionProbabilityMap()
    {
        return tgExpansionProbabilityMap_;
    }

    public ELMap getDailyLoginMap()
    {
        return dailyLoginMap_;
    }

    public ELMap getMultiplierOfferMap()
    {
        return mulitplierOfferMap_;
    }

    public int getTGLevelMultiplier()
    {
        return tgLevelMultiplier_;
    }
    public string getRecoveryEmailAddress()
    {
        return recoveryEmailAddress_;
    }
    public string getFeedBackEmailAddress()
    {
        return feedBackEmailAddress_;
    }

    /// <summary>
    /// Scans every key of gemsLevelMap_, splits it at its last underscore into start and end
    /// levels, and returns the value of the first key in getAllKeysN order whose inclusive range
    /// contains level. It returns 0 when there are no keys or no range matches. With "40_49",
    /// LastIndexOf gives 2, so start is "40" and end is "49", and levels 40 through 49 return that
    /// key's value.
    /// </summary>
    public int getGemsValueForLevel(int level)
    {
        ELArray allkeys = gemsLevelMap_.getAllKeysN();

        if (allkeys == null)
        {
            return 0;
        }
        for (int i = 0; i < allkeys.count(); i++)
        {
            string key = allkeys.getStringValueAtIndex(i, string.Empty);
            if (key != string.Empty)
            {
                // A key without an underscore gets index 0, which leaves startLevel empty so
                // int.Parse throws FormatException; every key must be two integers joined by an
                // underscore.
                int indexOfUnderScore = key.LastIndexOf("_");
                if (indexOfUnderScore < 0)
                {
                    indexOfUnderScore = 0;
                }
                string startLevel = key.Substring(0, indexOfUnderScore);
                string endLevel = key.Substring(indexOfUnderScore + 1, key.Length - (indexOfUnderScore + 1));

                int startFrom = int.Parse(startLevel);
                int endsAt = int.Parse(endLevel);
                if (level >= startFrom && level <= endsAt)
                {
                    return gemsLevelMap_.getIntValueForKey(key, 0);
                }
            }
        }
        return 0;
    }
    /// <summary>
    /// The same range lookup as getGemsValueForLevel, run over coinsLevelMap_. With the constructor
    /// map, level 6 returns 500 from 6_6 and level 3 returns 0.
    /// </summary>
    public int getCoinsValueForLevel(int level)
    {
        ELArray allkeys = coinsLevelMap_.getAllKeysN();

        if (allkeys == null)
        {
            return 0;
        }
        for (int i = 0; i < allkeys.count(); i++)
        {
            string key = allkeys.getStringValueAtIndex(i, string.Empty);
            if (key != string.Empty)
            {
                int indexOfUnderScore = key.LastIndexOf("_");
                if (indexOfUnderScore < 0)
                {
                    indexOfUnderScore = 0;
                }
                string startLevel = key.Substring(0, indexOfUnderScore);
                string endLevel = key.Substring(indexOfUnderScore + 1, key.Length - (indexOfUnderScore + 1));
                int startFrom = int.Parse(startLevel);
                int endsAt = int.Parse(endLevel);
                if (level >= startFrom && level <= endsAt)
                {
                    return coinsLevelMap_.getIntValueForKey(key, 0);
                }
            }
        }
        return 0;
    }

    public int getLimitAchievementCompleteStageOne()
    {
		return limitAchievementCompleteStageOne_;
    }

    public int getLimitAchievementCompleteStageTwo()
    {
		return limitAchievementCompleteStageTwo_;
    }

    public int getDeltaPostInterval()
    {
        return deltaPostInterval_;
    }

    public ELMap getNotEnoughGemsOfferMap()
    {
        return notEnoughGemsOfferMap_;
    }
    
    public ELMap getDecorationSaleMap()
    {
        return decorationSaleMap_;
    }
    public ELMap getNpcMap()
    {
        return npcMap_;
    }

    public ELMap getSpecialOfferMap()
    {
        return spcialOfferMap_;
    }

    public ELMap getSpecialItemSaleMap()
    {
        return specialItemSaleMap_;
    }
    public ELMap getStarterPackMap()
    {
        return starterPackMap_;
    }
    public ELMap getOfferPackMap()
    {
        return offerPackMap_;
    }
    
    public ELMap getMegaSalePackMap()
    {
        return megaSalePackMap_;
    }
    public ELMap getOzDiscountMap()
    {
        return ozDiscountMap_;
    }
    public ELArray getOzDiscountMapArray()
    {
        return ozDiscountMapArr_;
    }

    public ELMap getMarketingSdksMap()
    {
        return marketingSdksMap_;
    }
    public ELMap getTopperMap()
    {
        return topperMap_;
    }
	public string getHelpURL ()
	{    
        string helpUrl = string.Empty;          
		return helpUrl;
	}
	
}
