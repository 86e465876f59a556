/*
 * Holds one mega sale offer and converts it to and from a config map. populate reads the values
 * and returns false when a required one is missing. getMapR writes each field except isEnable_
 * back under the key it was read from, start time included, so the model can be rebuilt from its
 * own map. The getters return fields as stored.
 */
using UnityEngine;
using System;

public class SCMegaSaleModel : ELObject
{
	private int numberOfGems_;
	private int numberOfCoins_;
	private String keyItemOne_;
	private String keyItemTwo_;
	private String keyItemTen_;
	private String keyItemSix_;
	private String keyItemNine_;
	private String keyItemFour_;
	private String keyItemFive_;
	private String keyItemSeven_;
	private String keyItemEight_;
	private String keyItemThree_;
	private String keyItemEleven_;
	private bool isEnable_;
	private int offerType_;
	private int levelRequired_;
	private float packagePrice_;
	private long packageStartsAt_;
	private String packageBundleId_;
	private long packageExpireAfter_;


	public SCMegaSaleModel()
	{
	}





	/// <summary>
	/// Returns false at the first required field that fails: price -1, offer type -1, empty bundle
	/// id, start time -1 or duration -1. Fields read before that failure keep their new values. A
	/// null or empty map skips all of this and returns true with fields at their defaults.
	/// </summary>
	public bool populate(ELMap pMap)
	{
		if ((pMap != null) && pMap.count() > 0)
		{
			numberOfGems_ = pMap.getIntValueForKey(Constants.KEY_GEMS, -1);
			numberOfCoins_ = pMap.getIntValueForKey(Constants.KEY_COINS, -1);
			packagePrice_ = pMap.getFloatValueForKey(Constants.KEY_PRICE, -1f);
			if (packagePrice_ == -1f)
			{
				return false;
			}
			// A missing offer type defaults to 2, so only an explicit -1 fails here.
			offerType_ = pMap.getIntValueForKey(Constants.KEY_OFFER_TYPE, 2);
			if (offerType_ == -1)
			{
				return false;
			}
			// Level and item keys are optional, becoming 4 and empty strings when absent.
			levelRequired_ = pMap.getIntValueForKey(Constants.OFFER_PACK_KEY_LEVEL_REQUIRED, 4);
			keyItemOne_ = pMap.getStringValueForKey(Constants.ITEM_KEY1, System.String.Empty);
			keyItemTwo_ = pMap.getStringValueForKey(Constants.ITEM_KEY2, System.String.Empty);
			// Each numbered key lands in the field of the same number, e.g. ITEM_KEY3
			// into keyItemThree_.
			keyItemThree_ = pMap.getStringValueForKey(Constants.ITEM_KEY3, System.String.Empty);
			keyItemFour_ = pMap.getStringValueForKey(Constants.ITEM_KEY4, System.String.Empty);
			keyItemFive_ = pMap.getStringValueForKey(Constants.ITEM_KEY5, System.String.Empty);
			keyItemSix_ = pMap.getStringValueForKey(Constants.ITEM_KEY6, System.String.Empty);
			keyItemSeven_ = pMap.getStringValueForKey(Constants.ITEM_KEY7, System.String.Empty);
			keyItemEight_ = pMap.getStringValueForKey(Constants.ITEM_KEY8, System.String.Empty);
			keyItemNine_ = pMap.getStringValueForKey(Constants.ITEM_KEY9, System.String.Empty);
			keyItemTen_ = pMap.getStringValueForKey(Constants.ITEM_KEY10, System.String.Empty);
			keyItemEleven_ = pMap.getStringValueForKey(Constants.ITEM_KEY11, System.String.Empty);
			packageBundleId_ = pMap.getStringValueForKey(Constants.BUNDLE_ID, System.String.Empty);
			if (packageBundleId_.CompareTo(System.String.Empty) == 0)
			{
				return false;
			}
			// Start time and duration are both required. -1 is the default passed in, so it marks
			// a missing key.
			packageStartsAt_ = pMap.getLongValueForKey(Constants.KEY_OFFER_STARTS, -1L);
			if (packageStartsAt_ == -1L)
			{
				return false;
			}
			packageExpireAfter_ = pMap.getLongValueForKey(Constants.OFFER_DURATION, -1L);
			if (packageExpireAfter_ == -1L)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Builds a new map on each call. A model filled by a successful populate of a non-empty map
	/// yields a map that populate accepts again, since price, offer type, bundle id, start and
	/// duration all passed their checks.
	/// </summary>
	public ELMap getMapR()
	{
		ELMap result = new ELMap();
		result.setKeyValue(Constants.KEY_OFFER_STARTS, new ELLong(packageStartsAt_));
		result.setKeyValue(Constants.KEY_GEMS, new ELInt(numberOfGems_));
		// ITEM_KEY6 is written from keyItemSix_, which populate filled from ITEM_KEY6, so read and
		// write key pairs match.
		result.setKeyValue(Constants.ITEM_KEY6, new ELString(keyItemSix_));
		result.setKeyValue(Constants.KEY_COINS, new ELInt(numberOfCoins_));
		result.setKeyValue(Constants.ITEM_KEY1, new ELString(keyItemOne_));
		result.setKeyValue(Constants.ITEM_KEY2, new ELString(keyItemTwo_));
		result.setKeyValue(Constants.KEY_OFFER_TYPE, new ELInt(offerType_));
		result.setKeyValue(Constants.OFFER_PACK_KEY_LEVEL_REQUIRED, new ELInt(levelRequired_));
		result.setKeyValue(Constants.ITEM_KEY4, new ELString(keyItemFour_));
		result.setKeyValue(Constants.ITEM_KEY5, new ELString(keyItemFive_));
		result.setKeyValue(Constants.ITEM_KEY9, new ELString(keyItemNine_));
		result.setKeyValue(Constants.ITEM_KEY10, new ELString(keyItemTen_));
		result.setKeyValue(Constants.KEY_PRICE, new ELFloat(packagePrice_));
		result.setKeyValue(Constants.ITEM_KEY3, new ELString(keyItemThree_));
		result.setKeyValue(Constants.ITEM_KEY7, new ELString(keyItemSeven_));
		result.setKeyValue(Constants.ITEM_KEY8, new ELString(keyItemEight_));
		result.setKeyValue(Constants.ITEM_KEY11, new ELString(keyItemEleven_));
		result.setKeyValue(Constants.BUNDLE_ID, new ELString(packageBundleId_));
		result.setKeyValue(Constants.OFFER_DURATION, new ELLong(packageExpireAfter_));
		return result;
	}

	/// <summary>
	/// Offer type is 2 when the map omitted it.
	/// </summary>
	public int getOfferType()
	{
		return offerType_;
	}

	public int getNumberGems()
	{
		return numberOfGems_;
	}

	public int getNumberCoins()
	{
		return numberOfCoins_;
	}

	public String getItem1key()
	{
		return keyItemOne_;
	}

	public String getItem2key()
	{
		return keyItemTwo_;
	}

	public String getItem3key()
	{
		return keyItemThree_;
	}

	public String getItem4key()
	{
		return keyItemFour_;
	}

	public String getItem5key()
	{
		return keyItemFive_;
	}

	public String getItem6key()
	{
		return keyItemSix_;
	}

	public String getItem7key()
	{
		return keyItemSeven_;
	}

	public String getItem8key()
	{
		return keyItemEight_;
	}

	public String getItem9key()
	{
		return keyItemNine_;
	}

	public String getItem10key()
	{
		return keyItemTen_;
	}

	public String getItem11key()
	{
		return keyItemEleven_;
	}

	public String getPackageBundleId()
	{
		return packageBundleId_;
	}

	public bool isEnable()
	{
		return isEnable_;
	}

	public float getPackagePrice()
	{
		return packagePrice_;
	}

	public int getLevelRequired()
	{
		return levelRequired_;
	}

	/// <summary>
	/// Never -1 after a populate of a non-empty map that returned true.
	/// </summary>
	public long getPackageExpireAfter()
	{
		return packageExpireAfter_;
	}

	/// <summary>
	/// Read from KEY_OFFER_STARTS. Like the duration, it is never -1 after a successful populate of
	/// a non-empty map.
	/// </summary>
	public long getPackageStartTime()
	{
		return packageStartsAt_;
	}
}
