/*
 * Adds storage, sell price and completion XP data to a VGProduct read from a SQLite row.
 * getQueryCols lists six extra columns after the base ones, and populate reads them in that same
 * order starting at the base column count. A negative price or count factor marks the row invalid.
 * The order reward and train order fields are never assigned in this class, so their virtual
 * getters return 0 or null unless a subclass overrides them.
 */
using System;
using UnityEngine;
using System.Data;

public class SCVGStorageOperationProduct : VGProduct 
{
			
	//variable
	protected kGStorageType storage_type_;
	protected kGPremiumItemType sell_price_type_;
	protected int min_sell_price_;
	protected int avg_sell_price_;
	protected int max_sell_price_;
	protected int sell_price_count_factor_;
	protected string description_;
	protected int completion_xp_;

	protected int order_reward_coins_;
	protected int order_reward_xps_;
	protected int train_order_car_type_;
	protected string train_order_group_;
	
	//function

	//construction function
	public SCVGStorageOperationProduct()
	{
	}
	
	/// <summary>
	/// Six matches the columns appended in getQueryCols; the two must change together.
	/// </summary>
	public static new int getQueryColCount()
	{
		return (VGProduct.getQueryColCount() +6);
	}
	    
	public static string getQueryCols()
	{
		// The description column name is passed through VGLoadUtil.getLocalName.
		return (VGProduct.getQueryCols() + ",storage_type_,sell_price_type_,sell_price_range_,sell_price_count_factor_" 
				+ VGLoadUtil.getLocalName(",description_") + ",completion_xp_");
	}
	
	public override  void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, System.Object aParentRef, System.Object aCustomObj)
    {
        base.populate(aDbManager,aRowResult,pSqliteStatus,aParentRef,aCustomObj);

        // Reading starts right after the base columns, so the order below must match getQueryCols.
        int queryCol = VGProduct.getQueryColCount();
		
		storage_type_ = (kGStorageType)getIntVal(aRowResult, queryCol++, 0);	
		sell_price_type_ =(kGPremiumItemType)getIntVal(aRowResult, queryCol++, 0);	
		
		string min_max = null;
		// queryCol++ advances inside the condition, which is why GetString reads queryCol-1. A DB
		// null becomes an empty string and leaves all three prices at 0.
		if (aRowResult.IsDBNull(queryCol++) == false)
			min_max = aRowResult.GetString(queryCol-1);
		else
			min_max = string.Empty;
			
		if (string.IsNullOrEmpty(min_max) == false)
		{
			
			// The split drops empty entries, and the row needs at least three parts in the order
			// min, avg, max: "10", "20", "30" joined by the separator gives min 10, avg 20, max
			// 30.
			String[] min_max_avg_Str = min_max.Split(new char[]{VGConstants.VG_PARSE_FIELD_SEPERATOR}, StringSplitOptions.RemoveEmptyEntries);
			min_sell_price_ = VGUtil.getIntField(min_max_avg_Str[0]);
			avg_sell_price_ = VGUtil.getIntField(min_max_avg_Str[1]);
			max_sell_price_ = VGUtil.getIntField(min_max_avg_Str[2]);
		}
			
		sell_price_count_factor_ = getIntVal(aRowResult, queryCol++, 0);	
        
		// On a negative value the status is set and the method returns before description and
		// completion XP are read, so they keep their defaults.
		if ((min_sell_price_<0)||(max_sell_price_<0)||(sell_price_count_factor_<0)||(avg_sell_price_<0))
		{
		    pSqliteStatus.statusCode = kELSqliteDbstatusCode.kELSqliteDbstatusCodeInvalidData;
		    return;
		}
		
		description_ = getStringVal(aRowResult, queryCol++, string.Empty);
		completion_xp_ = getIntVal(aRowResult, queryCol++, 0);	
        
    }
	    
	public string getDescription() 
	{
		return (description_);
	}
        
    public virtual int getProcessingTime()
    {
        return (0);
    }
	
	/// <summary>
	/// Resource 2 gets a fixed path. Every other id gets the resource 1 name plus the version of
	/// resource 1, whatever argument was passed.
	/// </summary>
	public override string getResourceCheckPath(int aResourceId = 1)
	{
		if (aResourceId == 2)
			return ("/2/");

		return (GConstants.G_GRID_PRODUCT_RESOURCE_1_NAME + getResourceVersion(1));
	}
	
	public int getCompletionXp()
	{
		return (completion_xp_);
	}

	public kGStorageType getStorageType()
	{
		return (storage_type_);
	}

	public virtual int getOrderRewardCoins ()
	{
		return order_reward_coins_;
	}

	public virtual int getOrderRewardXps ()
	{
		return order_reward_xps_;
	}

	public virtual int getTrainOrderCarType ()
	{
		return train_order_car_type_;
	}
	
	public virtual string getTrainOrderGroup ()
	{
		return train_order_group_;
	}
	
	public int getMinSellPrice()
	{
		return (min_sell_price_);
	}
	
	public int getMaxSellPrice()
	{
		return (max_sell_price_);
	}
	
	public int getDefaultSellPrice()
	{
		return (avg_sell_price_);
	}
	
	public int getSellPriceCountFactor()
	{
		return (sell_price_count_factor_);
	}
	
	public kGPremiumItemType getSellPriceType()
	{
		return (sell_price_type_);
	}
}
