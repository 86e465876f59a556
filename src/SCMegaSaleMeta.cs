/*
 * Holds one mega sale offer read from a config map: gem and coin amounts, eleven item keys, price,
 * offer type, required level, bundle id and duration. populate copies the values without checking
 * them, and the getters return them unchanged.
 */
using UnityEngine;
using System;


public class SCMegaSaleMeta : ELObject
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
	private String packageBundleId_;
	private long packageExpireAfter_;

	public SCMegaSaleMeta()
	{
	}





	/// <summary>
	/// A null or empty map leaves every field at its C# default. Missing keys fall back to -1 for
	/// gems, coins, offer type, price and duration, to 4 for the required level, and to an empty
	/// string for the item keys and bundle id. Unlike SCMegaSaleModel.populate, this rejects
	/// nothing.
	/// </summary>
	public void populate(ELMap pMap)
	{
		if ((pMap != null) && pMap.count() > 0)
		{
			numberOfGems_ = pMap.getIntValueForKey(Constants.KEY_GEMS, -1);
			numberOfCoins_ = pMap.getIntValueForKey(Constants.KEY_COINS, -1);
			offerType_ = pMap.getIntValueForKey(Constants.KEY_OFFER_TYPE, -1);
			packagePrice_ = pMap.getFloatValueForKey(Constants.KEY_PRICE, -1f);
			levelRequired_ = pMap.getIntValueForKey(Constants.OFFER_PACK_KEY_LEVEL_REQUIRED, 4);
			keyItemOne_ = pMap.getStringValueForKey(Constants.ITEM_KEY1, System.String.Empty);
			keyItemTwo_ = pMap.getStringValueForKey(Constants.ITEM_KEY2, System.String.Empty);
			// Each ITEM_KEYn fills the field with the matching number, so getItemNkey returns
			// the ITEM_KEYn value.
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
			packageExpireAfter_ = pMap.getLongValueForKey(Constants.OFFER_DURATION, -1L);
		}
	}

	/// <summary>
	/// Raw int offer type, or -1 if the key was missing.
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

	/// <summary>
	/// -1 marks a price missing from the map.
	/// </summary>
	public float getPackagePrice()
	{
		return packagePrice_;
	}

	/// <summary>
	/// 4 when the map gave no level.
	/// </summary>
	public int getLevelRequired()
	{
		return levelRequired_;
	}

	/// <summary>
	/// -1 if populate found no duration key, or 0 if populate never received a non-empty map.
	/// </summary>
	public long getPackageExpireAfter()
	{
		return packageExpireAfter_;
	}
}
