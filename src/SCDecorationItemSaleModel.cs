/// <summary>
/// Holds a decoration's sale result: the meta key, the discounted price and the discount rate, all
/// set at once by populate. Until then the key is empty and both numbers are -1. Note that populate
/// takes the price before the rate.
/// </summary>
public class SCDecorationItemSaleModel : ELObject
{
		string metaKey_;
		int discountRate_;
		int discountedPrice_;

		public SCDecorationItemSaleModel ()
		{
				metaKey_ = string.Empty;
				discountedPrice_ = -1;
				discountRate_ = -1;
		}

		public void populate (string metaKey, int discountedPrice, int discountRate)
		{
				metaKey_ = metaKey;
				discountRate_ = discountRate;
				discountedPrice_ = discountedPrice;
		}

		public string getMetaKey ()
		{
				return metaKey_;
		}

		public int getDiscountedPrice ()
		{
				return discountedPrice_;
		}

		public int getDiscountRate ()
		{
				return discountRate_;
		}
}
