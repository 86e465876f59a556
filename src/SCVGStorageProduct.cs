/*
 * Extends a grid product row with two columns: an initial storage capacity and a packed list of
 * upgrade levels. populate reads them after SCVGGridProduct's columns, parses each upgrade record
 * into SCVGUpgradeInfo, and stores it under its level as a string key. A negative item count in
 * any record sets the invalid-data status and stops parsing. The map then keeps only the records
 * before it.
 */
using System;
using System.Data;
using UnityEngine;

public class SCVGStorageProduct : SCVGGridProduct 
{
	protected int initial_storage_capacity_;
    /// <summary>
    /// Null until populate sees a non-empty storage_upgrade_info column. Keys are the upgrade
    /// levels as strings, so level 3 is stored under "3".
    /// </summary>
    protected ELMap upgrade_info_;

    public SCVGStorageProduct()
	{
	}
	/// <summary>
	///  override to provide the columns required by child class
	/// </summary>
	/// <returns></returns>
	new public static string getQueryCols()
	{
        // This string and getQueryColCount's +2 must stay in step with the two reads in populate.
        return SCVGGridProduct.getQueryCols() + ",initial_storage_capacity, storage_upgrade_info";
	}
	
	/// <summary>
	///  override to provide the number of columns required by child class(for populating)
	/// </summary>
	/// <returns></returns>
	new public static int getQueryColCount()
	{
        return SCVGGridProduct.getQueryColCount() + 2;
	}
	
	/// <summary>
	///  populate,custom data retrival
	/// </summary>  
	/// <param name="aDbManager"></param> 
	/// <param name="aRowResult"></param> 
	/// <param name="pSqliteStatus"></param>
	/// <param name="aParentRef"></param>
	/// <param name="aCustomObj"></param>
	override public void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult , ELSqliteStatus pSqliteStatus , System.Object aParentRef , System.Object aCustomObj)
	{
        base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);

        // Reading starts right after the grid product's own columns.
        int index = SCVGGridProduct.getQueryColCount();

        initial_storage_capacity_ = getIntVal(aRowResult, index++, 0);
                
        //process upgrade_info
        string upgradeInfo;
        // index++ inside the test skips the column either way, so the read uses index - 1.
        if (!aRowResult.IsDBNull(index++))
		{
            upgradeInfo = aRowResult.GetString(index - 1);
		}
		else
		{
            upgradeInfo = string.Empty;
		}

        if (false == string.IsNullOrEmpty(upgradeInfo))
        {
            upgrade_info_ = new ELMap();
            string[] upgradeInfoRecords =  upgradeInfo.Split(new char[] { VGConstants.VG_PARSE_RECORD_SAPERTOR }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < upgradeInfoRecords.Length; i++)
            {
                SCVGUpgradeInfo upgradeInfoModel = new SCVGUpgradeInfo(upgradeInfoRecords[i]);
                // Any of the three item counts below zero rejects the record. The status is
                // written to the caller's pSqliteStatus, which the caller is left to check.
                if (upgradeInfoModel.getItem1Count() < 0 || upgradeInfoModel.getItem2Count() < 0 || upgradeInfoModel.getItem3Count() < 0)
                {
                    pSqliteStatus.statusCode = kELSqliteDbstatusCode.kELSqliteDbstatusCodeInvalidData;
                    return;
                }
                int level = upgradeInfoModel.getUpgradeLevel();
                string levelStr = level.ToString();
                upgrade_info_.setKeyValue(levelStr, upgradeInfoModel);
            }

            
        }
	}

    /// <summary>
    /// Returns null when the upgrade column was null or empty.
    /// </summary>
    public ELMap getUpgradeInfo()
    {
        return upgrade_info_;
    }
}
