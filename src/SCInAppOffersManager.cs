/// <summary>
/// A lazily created singleton that holds one offer window, with its start and end times, and a map
/// of offer data keyed by item. populate loads these from a config map. Before populate runs, both
/// times are 0 and the map is null, so lookups return no offer. Remaining time and offer lookups
/// are both measured against the server time from VGGameLoader.
/// </summary>
public class SCInAppOffersManager : ELObject
{
	private long endTime;

	private long startTime;

	private ELMap offersDataMap;

	public static SCInAppOffersManager instance_ = null;

	public static SCInAppOffersManager sharedInstance()
	{
		if (SCInAppOffersManager.instance_ == null)
		{
			SCInAppOffersManager.instance_ = new SCInAppOffersManager();
		}
		return SCInAppOffersManager.instance_;
	}

	/// <summary>
	/// A null or empty config leaves the earlier values unchanged, and a missing time key falls
	/// back to 0.
	/// </summary>
	public void populate(ELMap offerConfigMap)
	{
		if (offerConfigMap != null && offerConfigMap.count() > 0)
		{
			this.endTime = offerConfigMap.getIntValueForKey("end_time", 0);
			this.startTime = offerConfigMap.getIntValueForKey("start_time", 0);
			this.offersDataMap = (ELMap)offerConfigMap.getValueForKey("offer_data");
		}
	}

	public long getInAppOffersRemainingTime()
	{
		long serverTime = VGGameLoader.sharedInstance().getServerTime();
		// The result is clamped at zero. For example, an end time of 1000 and a server time of 940
		// give 60, while a server time of 1000 or later gives 0.
		long num = (this.endTime <= serverTime) ? 0L : (this.endTime - serverTime);
		return num;
	}

	/// <summary>
	/// The window includes its start time and excludes its end time. Outside it, or for an item key
	/// with no entry, the result is rate 0 with kOfferTypeNone.
	/// </summary>
	public SCInAppOfferModel getOfferDataForInAppItemR(SCVGInAppItem inAppItem)
	{
		int num = 0;
		kInAppOfferType offerType = kInAppOfferType.kOfferTypeNone;
		string text = (inAppItem != null) ? inAppItem.getKey() : string.Empty;
		long serverTime = VGGameLoader.sharedInstance().getServerTime();
		if (serverTime >= this.startTime && serverTime < this.endTime && this.offersDataMap != null)
		{
			ELMap eLMap = (ELMap)this.offersDataMap.getValueForKey(text);
			if (eLMap != null)
			{
				num = eLMap.getIntValueForKey("rate", 0);
				offerType = (kInAppOfferType)eLMap.getIntValueForKey("offer_type", 0);
				bool flag = inAppItem.isSaleSKUAddedForSalePercent(num);
				// A sale offer is dropped unless the item has a sale SKU for that rate. For
				// example, a sale rate of 30 with no matching SKU becomes rate 0 with
				// kOfferTypeNone.
				if (offerType == kInAppOfferType.kOfferTypeSale && !flag)
				{
					num = 0;
					offerType = kInAppOfferType.kOfferTypeNone;
				}
			}
		}
		SCInAppOfferModel result = new SCInAppOfferModel(num, offerType);
		return result;
	}
}
