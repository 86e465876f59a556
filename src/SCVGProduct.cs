/*
 * Extends a VGProduct row with seven more columns: description, experience, object type, price
 * rate, display order, content width and content height. getQueryCols and getQueryColCount extend
 * the base select list. populate reads the extra columns starting at the index where the base
 * columns end, so the column order here and the read order in populate must match.
 */
using System.Data;

using UnityEngine;

public class SCVGProduct : VGProduct
{
	protected string description_;
    protected int experience_;
    protected sc_kObjectType type_;
    protected double price_rate_;
    protected int display_order_;

    protected int contentWidth_;
    protected int contentHeight_;
	
	public override void populate (ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, object aParentRef, object aCustomObj)
	{
		base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);
		
		// Base columns fill indices 0 to N-1, where N is VGProduct.getQueryColCount(); if N is 10,
		// the description is read at 10 and the content height at 16.
		int aNumRows = VGProduct.getQueryColCount(); 
		 
        description_ = ELSqliteDbObject.getStringVal(aRowResult, aNumRows++, string.Empty);
        experience_ = ELSqliteDbObject.getIntVal(aRowResult, aNumRows++, 0);
        type_ = (sc_kObjectType)ELSqliteDbObject.getIntVal(aRowResult, aNumRows++, 0);
        price_rate_ = ELSqliteDbObject.getDoubleVal(aRowResult, aNumRows++, 0);
        display_order_ = ELSqliteDbObject.getIntVal(aRowResult, aNumRows++, 0);
		
        contentWidth_ = ELSqliteDbObject.getIntVal(aRowResult, aNumRows++, 0);
        contentHeight_ = ELSqliteDbObject.getIntVal(aRowResult, aNumRows++, 0);
       
        // All fields are already assigned when a negative rate marks the row as invalid data
        // through the status object.
        if (price_rate_ < 0)
        {
            pSqliteStatus.statusCode = kELSqliteDbstatusCode.kELSqliteDbstatusCodeInvalidData;
            return;
        }
	}
	
	public static string getQueryCols()
	{
        return VGProduct.getQueryCols() + VGLoadUtil.getLocalName(",description_") + ",xp_,type_,price_rate_, display_order_, content_width_, content_height_";
    }
	
	public static int getQueryColCount()
	{
		// The 7 must equal the number of columns appended in getQueryCols, or populate reads at
		// the wrong indices.
		return VGProduct.getQueryColCount () + 7;
	}

    public string getDescription()
    {
        return description_;
    }

    public override sc_kObjectType getType()
    {
        return type_;
    }

    public int getDisplayOrder()
    {
        return display_order_;
    }

    public override string getResourceCheckPath(int aResourceId)
    {
        // Id 2 gets a fixed path; every other id gets the same path, built with resource version
        // 1.
        if (aResourceId == 2)
            return "/2/";
        else
            return GConstants.G_GRID_PRODUCT_RESOURCE_1_NAME + getResourceVersion(1);
    }

    public int getXP()
    {
        return experience_;
    }

    public int getContentWidth()
    {
        return contentWidth_;
    }

    public int getContentHeight()
    {
        return contentHeight_;
    }

}
