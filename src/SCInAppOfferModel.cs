/// <summary>
/// Holds one offer's rate and offer type as a changeable pair. The offers manager builds one for
/// each lookup, with rate 0 and kOfferTypeNone when no offer applies.
/// </summary>
public class SCInAppOfferModel : ELObject
{
	private int offerRate_;

	private kInAppOfferType offerType_;

	public SCInAppOfferModel(int offerRate, kInAppOfferType offerType)
	{
		this.offerRate_ = offerRate;
		this.offerType_ = offerType;
	}

	public int getOfferRate()
	{
		return this.offerRate_;
	}

	public kInAppOfferType getOfferType()
	{
		return this.offerType_;
	}

	public void setOfferRate(int offerRate)
	{
		this.offerRate_ = offerRate;
	}

	public void getOfferType(kInAppOfferType offerType)
	{
		this.offerType_ = offerType;
	}
}
