/*
 * Product row that extends VGItem with buy and sell buckets, a release version range, audience
 * ids, new and active flags and a visible-from level. populate first lets VGItem register the
 * object. It then reads eight more columns in the order listed by getQueryCols, starting right
 * after VGObject's columns. Bucket columns hold records split by the record separator, each parsed
 * into a bucket keyed by its id. A negative bucket value sets the invalid-data status and stops
 * reading the rest of the row.
 */
using System.Data;
using LitJson;

/**
This class is the skeleton class for a product that has additional buy/sell properties.
   ___________________________________________________________
  |			PARENT PRODUCT (e.g. Roadside Shop)				  
  ---CHILD PRODUCT 1 (Corn silo,Workshop ...)
  ---CHILD PRODUCT 2 (Corn silo,Workshop ...)
  ---CHILD PRODUCT 3 (Corn silo,Workshop ...)
  ---CHILD PRODUCT 4 (Corn silo,Workshop ...)
  ---CHILD PRODUCT 5 (Corn silo,Workshop ...)
*/
using System;

public class VGProduct : VGItem
{
	/// <summary>
	/// Maps from bucket id to bucket; each stays null when its column is null.
	/// </summary>
	protected ELMapI 	buyBuckets_;
	protected ELMapI 	sellBuckets_;
    
	// releaseStartVersion
	protected float 	minVersion_;
	
	// releaseEndVersion
	protected float 	maxVersion_;
	protected bool 		isActive_;
	
	/// <summary>
	/// Keys are audience ids with ELNull values, so the map acts as a set. It is null when the
	/// listed id, or the first listed id, is 0.
	/// </summary>
	protected ELMapI	visibleTo_;
	
	protected bool 		isNew_;
	
	protected int 		visibleFromLevel_;
	
	public VGProduct()
	{
	}
	
	public ELMapI getSellBuckets()
	{
		return this.sellBuckets_;	
	}
	
	public override void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, System.Object aParentRef, System.Object aCustomObj)
	{
		base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);
		
		// get the colum values related to VGProduct object.
		// these are buy buckets, sell buckets, min version, max version,
		// is active, and is new.
		int aStartCol = VGObject.getQueryColCount();

		// Each column index is advanced right after its read, so any change to getQueryCols must
		// keep this read order in step.
		string strBuyBuckets = aRowResult.IsDBNull(aStartCol) ? null : aRowResult.GetString(aStartCol);
		aStartCol++;
		if (strBuyBuckets != null)
		{
			this.buyBuckets_ = new ELMapI();
			string[] buckArr = strBuyBuckets.Split(new char[] { VGConstants.VG_PARSE_RECORD_SAPERTOR }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < buckArr.Length; i++)
			{
				VGBuyBucket buckObj = new VGBuyBucket(buckArr[i]);
				if (buckObj.getValue() < 0)
				{
					pSqliteStatus.statusCode = kELSqliteDbstatusCode.kELSqliteDbstatusCodeInvalidData;
					// The early return leaves the remaining fields at their defaults, even though
					// VGItem.populate has already registered the item.
					return;
				}
				this.buyBuckets_.setKeyValue(buckObj.getID(), buckObj);
			}
		}
		
		string strSellBuckets = aRowResult.IsDBNull(aStartCol) ? null : aRowResult.GetString(aStartCol);
		aStartCol++;
		if (strSellBuckets != null)
		{
			this.sellBuckets_ = new ELMapI();
			string[] sellArr = strSellBuckets.Split(new char[] { VGConstants.VG_PARSE_RECORD_SAPERTOR }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < sellArr.Length; i++)
			{
				VGSellBucket buckObj = new VGSellBucket(sellArr[i]);
				if (buckObj.getValue() < 0)
				{
					pSqliteStatus.statusCode = kELSqliteDbstatusCode.kELSqliteDbstatusCodeInvalidData;
					return;
				}
				this.sellBuckets_.setKeyValue(buckObj.getID(), buckObj);
			}
		}
		
		this.minVersion_ = (float)ELSqliteDbObject.getDoubleVal(aRowResult, aStartCol++, 1.0F);
		// Minimum versions below 1.0 are raised to 1.0, e.g. 0.5 becomes 1.0 while 2.3 stays.
		if (this.minVersion_ < 1.0F) this.minVersion_ = 1.0F;
		
		this.maxVersion_ = (float)ELSqliteDbObject.getDoubleVal(aRowResult, aStartCol++, -1.0f);
		// A maximum version below 1.0 becomes -1, so both 0 and 0.9 map to -1.
		if (this.maxVersion_ < 1.0f) this.maxVersion_ = -1.0F;
		
		// The visible-to column may be typed as an integer or as text. An integer -1 leaves
		// visibleTo_ unchanged, 0 sets it to null, and any other value makes a one-entry set.
		if (aRowResult.GetFieldType(aStartCol) == typeof(Int64))
		{
			int iVisibleTo = -1;
			iVisibleTo = aRowResult.GetInt32(aStartCol++);
			if (iVisibleTo != -1)
			{
				if (iVisibleTo == 0)
				{
					this.visibleTo_ = null;
				}
				else
				{
					this.visibleTo_ = new ELMapI();
					ELNull value = new ELNull();
					this.visibleTo_.setKeyValue(iVisibleTo, value);
				}
			}	
		}
		else
		{
			string strVisibleTo = aRowResult.GetString(aStartCol++);
			if (strVisibleTo != null)
			{
				// The text form lists ids split by the record separator. If the first id is 0 the
				// whole list is dropped; otherwise a list of 3 and 7 yields keys 3 and 7.
				string[] vToArr = strVisibleTo.Split(new char[] { VGConstants.VG_PARSE_RECORD_SAPERTOR }, StringSplitOptions.RemoveEmptyEntries);
				// check if the first element is 0, if yes, visible_to is nil
				int iVisibleTo = int.Parse(vToArr[0]);
				if (iVisibleTo == 0)
				{
					this.visibleTo_ = null;
				}
				else
				{
					this.visibleTo_ = new ELMapI();
					for(int i=0; i < vToArr.Length; i++)
					{
						iVisibleTo = int.Parse(vToArr[i]);
						ELNull value = new ELNull();
						this.visibleTo_.setKeyValue(iVisibleTo, value);
					}
				}
			}
		}
		
		// Any positive value counts as true for both the new flag and the active flag.
		this.isNew_ = (aRowResult.GetInt32(aStartCol++) > 0 ? true : false);
		this.isActive_ = (aRowResult.GetInt32(aStartCol++) > 0 ? true : false);
		
		this.visibleFromLevel_ = aRowResult.GetInt32(aStartCol++);
	}

	public int getVisibleFromLevel()
	{
		return this.visibleFromLevel_;
	}

	public float getMinVersion()
	{
		return this.minVersion_;
	}

	public float getMaxVersion()
	{
		return this.maxVersion_;
	}

	public bool isActive()
	{
		return this.isActive_;
	}

	public VGBuyBucket getBuyBucketForCurrency (int currencyType)
	{
		if (this.buyBuckets_ != null)
		{
			// Returns null when there are no buy buckets or none stored under that key.
			VGBuyBucket bucket = (VGBuyBucket)this.buyBuckets_.getValueForKey (currencyType);
			if (bucket != null)
			{
				return bucket;
			}
		}
		return null;
	}

	public ELMapI getBuyBuckets ()
	{
		return this.buyBuckets_;
	}
	public static int getQueryColCount()
	{
		// The 8 counts the columns appended by getQueryCols below, from _buy_buckets to
		// _visible_from_level.
		return VGObject.getQueryColCount() + 8;
	}
	
	public static string getQueryCols()
	{
		return VGItem.getQueryCols() + ",_buy_buckets,_sell_buckets,_min_version,_max_version,_visible_to,_is_new,_is_active,_visible_from_level";
	}
}
