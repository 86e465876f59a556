using System;

/// <summary>
/// One custom offer parsed from server data.
/// </summary>
public class SCCustomOfferModel : ELObject
{
	private int itemsCount_;
	private int numberOfGems_;
	private int numberOfCoins_;
	private ELArray itemKeys_;
	private bool isWinterSale_;
	private kSCustomItemType itemType_;
	private int offerType_;
	private string titleTxt_;
	private string imageName_;//offer_1
	private float packagePrice_;
	private float originalPrice_;
	private string descriptionTxt_;
	private string packageBundleId_;
	private string discountPercent_;

	public SCCustomOfferModel ()
	{
	}


	//Method to Populate the Model
	//Reading Map
	//Setting models
	public bool populate(ELMap pMap)
	{
		// A null or empty map returns true without setting any field.
		if(pMap != null && pMap.count() > 0)
		{

			numberOfGems_ = pMap.getIntValueForKey(Constants.KEY_GEMS, ELDefaultValue.EL_INT_NOT_SET);
			isWinterSale_ = pMap.getBoolValueForKey("isWinterSale", 0);
			numberOfCoins_ = pMap.getIntValueForKey(Constants.KEY_COINS, ELDefaultValue.EL_INT_NOT_SET);
			packagePrice_ = pMap.getFloatValueForKey(Constants.KEY_PRICE, ELDefaultValue.EL_FLOAT_NOT_SET);
			originalPrice_ = pMap.getFloatValueForKey(Constants.KEY_PRICE_ORIGINAL, ELDefaultValue.EL_FLOAT_NOT_SET);

			// Price is required, so a missing price rejects the offer.
			if (packagePrice_ == ELDefaultValue.EL_FLOAT_NOT_SET)
			{  // price is compulsary
				return false;
			}

			itemKeys_ = (ELArray)pMap.getValueForKey(Constants.KEY_ITEM_KEYS);
			itemsCount_ = pMap.getIntValueForKey(Constants.KEY_ITEM_COUNT, ELDefaultValue.EL_INT_NOT_SET);
			kVGLangugaeCode currLang;
			// Localised fields are read with a language suffix, which is "_" plus the string for
			// the saved language code.
			int currLangCode = ELUserDefaults.sharedInstance().getIntForKey("currentLangCode", -1);
			currLang = (kVGLangugaeCode)currLangCode;
			string str = "_" + VGUtil.getLanguageStringFromCode(currLang);
			
			// This defaults to 1, so the check below only fails when the map itself holds
			// EL_INT_NOT_SET.
			offerType_ = pMap.getIntValueForKey(Constants.KEY_OFFER_TYPE, 1);
			ELMap metaMap = (ELMap)pMap.getValueForKey(Constants.KEY_TEXT_DESCRIPTION);
			imageName_ = pMap.getStringValueForKey("bgName", string.Empty);

			if( metaMap != null && metaMap.count() > 0)
			{
				descriptionTxt_ = metaMap.getStringValueForKey(Constants.KEY_TEXT_DESCRIPTION + str, string.Empty);
			}

			if(offerType_ == ELDefaultValue.EL_INT_NOT_SET)
			{
				return false;
			}

			// Only discount offers read a title and a discount percent.
			if(offerType_ == (int)kSCOfferType.kSCOfferDiscount)
			{
				ELMap titleMap = (ELMap)pMap.getValueForKey(Constants.KEY_TEXT_TITLE);
				if (titleMap!=null && titleMap.count()>0)
				{
					discountPercent_ = titleMap.getStringValueForKey("off" + str, string.Empty) ;
					titleTxt_ = titleMap.getStringValueForKey(Constants.KEY_TEXT_TITLE + str, string.Empty);
				}
			}

			// An offer without a bundle id cannot be bought, so it is rejected.
			packageBundleId_ = pMap.getStringValueForKey(Constants.BUNDLE_ID, string.Empty);
			if( packageBundleId_.CompareTo(string.Empty) == 0)
			{
				return false;
			}
			
		}
		return true;
	}

	//Used to result the offer type ie Mega Sale, Discount
	public int getOfferType()
	{
		return offerType_;
	}

	//Used to result the no of gems of offer
	public int getNumberOfGems()
	{
		return numberOfGems_;
	}

	//Used to result whether the offer is a winter sale
	public bool getIsWinterSale()
	{
		return isWinterSale_;
	}

	//Used to result the no of coins of offer
	public int getNumberOfCoins()
	{
		return numberOfCoins_;
	}

	//Used to result the image name of offer
	public string getImageName()
	{
		return imageName_;
	}

	//Used to result the items count of single entity in the offer
	//20 pressure cook or 1 magnet and scopter
	public int getItemsCount()
	{
		return itemsCount_;
	}

	//Used to result the title of offer
	public string getTitleText()
	{
		return titleTxt_;
	}

	//Used to result the total price of package
	public float getPackagePrice()
	{
		return packagePrice_;
	}

	public float getOriginalPrice()
	{
		return originalPrice_;
	}

	//Used to result the first key dag of package
	public string getFirstKeyItem()
	{
		string firstKey = string.Empty;
		firstKey = itemKeys_.getStringValueAtIndex(0, string.Empty);
		return firstKey;
	}

	//Used to result the item keys of package
	public ELArray getGetItemKeys()
	{
		if (itemKeys_!=null)
		{
			return itemKeys_;
		}
		return null;
	}

	//Used to result the bundleId of package
	public string getPackageBundleId()
	{
		return packageBundleId_;
	}
	
	//return Description of product
	public string getDescriptionText()
	{
		
		return descriptionTxt_;
	}

	//return Discount percent of product
	public string getDiscountPercent()
	{
		
		return discountPercent_;
	}

	//This is used to categoize all the customs item popup when user buys 
	public kSCustomItemType getItemType(){
		return itemType_;
	}
}
