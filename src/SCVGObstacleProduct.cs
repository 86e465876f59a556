/*
 * Adds one integer type column after the storage operation product's columns, with 0 when the
 * column is null.
 */
using System.Data;

public class SCVGObstacleProduct : SCVGOperationProduct
{
	private int type_;     //0 - coin; 1 - bucks/Cash
	
	#region init
	
	public SCVGObstacleProduct()
	{

	}

	
	public static new string getQueryCols()
	{
		return SCVGStorageOperationProduct.getQueryCols() + ",type";
	}

	
	public static new int getQueryColCount()
	{
		return SCVGStorageOperationProduct.getQueryColCount() + 1;
	}

	
	public override void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, object aParentRef, object aCustomObj)
	{
		base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);

		// Reads the column at the index where getQueryCols appended "type".
		int queryColCount = SCVGStorageOperationProduct.getQueryColCount();

		this.type_ = getIntVal(aRowResult, queryColCount++, 0);
	}
	#endregion
}
