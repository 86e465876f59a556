using System;
using System.Data;
using UnityEngine;

public class SCVGTicketItem : VGItem
{
    private int probability_;
    private int gemsCost_;
    private string description_;

    public SCVGTicketItem()
	{
	
	}
	/// <summary>
	///  override to provide the columns required by child class
	/// </summary>
	/// <returns></returns>
	new public static string getQueryCols()
	{
        return VGItem.getQueryCols() + ",description,probability,gems_cost";
	}
	
	/// <summary>
	///  override to provide the number of columns required by child class(for populating)
	/// </summary>
	/// <returns></returns>
	new public static int getQueryColCount()
	{
        // Counted from VGObject rather than VGItem, which matches the index where populate starts;
        // keep both in step with the three added columns.
        return VGObject.getQueryColCount() + 3;
    }
	
	/// <summary>
	///  populate,custom data retrival
	/// </summary>  
	/// <param name="aDbManager"></param> 
	/// <param name="aRowResult"></param> 
	/// <param name="pSqliteStatus"></param>
	/// <param name="aParentRef"></param>
	/// <param name="aCustomObj"></param>
	override public void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, System.Object aParentRef, System.Object aCustomObj)
	{
		base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);
		
		int index = VGObject.getQueryColCount();

        description_ = getStringVal(aRowResult, index++, string.Empty);

        probability_ = getIntVal(aRowResult, index++, 0);
        
		//gem cost
        gemsCost_ = (int)getDoubleVal(aRowResult, index++, 0.0);
        // A negative cost flags the row as invalid; the value stays stored on the object.
        if (gemsCost_ < 0)
        {
            pSqliteStatus.statusCode = kELSqliteDbstatusCode.kELSqliteDbstatusCodeInvalidData;
            return;
        }
	}
	
	/// <summary>
	///  return resource path
	/// </summary>
	/// <param name="aResourceId"></param>
	/// <returns></returns>
	override public string getResourceCheckPath(int aResourceId)
	{
		if(2 == aResourceId)
		{
			return "/2/";
		}
		
		return  GConstants.G_GRID_PRODUCT_RESOURCE_1_NAME + getResourceVersion(1);
	}

    public int getGemsCost()
    {
        return gemsCost_;
    }
 }
