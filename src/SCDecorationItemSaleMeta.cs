/*
 * Holds one decoration sale entry: a meta key, a discount rate, and start and end times, all set
 * together by populate. Until populate runs, the key is empty, both times are -99 and the rate is
 * -1.
 */
using UnityEngine;

public class SCDecorationItemSaleMeta : ELObject
{
		string metaKey_;
		int discountRate_;
		long startTime_, endTime_;

		public SCDecorationItemSaleMeta ()
		{
				endTime_ = -99;
				metaKey_ = string.Empty;
				startTime_ = -99;
				discountRate_ = -1;
		}

		public void populate (string metaKey, int discountRate, long startTime, long endTime)
		{
				endTime_ = endTime;
				metaKey_ = metaKey;
				startTime_ = startTime;
				discountRate_ = discountRate;
		}

		public string getMetaKey ()
		{
				return metaKey_;
		}

		public int getDiscountRate ()
		{
				return discountRate_;
		}

		public long getStartTime ()
		{
				return startTime_;
		}

		public long getEndTime ()
		{
				return endTime_;
		}
}
