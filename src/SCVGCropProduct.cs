/*
 * Extends the operation product with a crop's total number of states. The value is read from one
 * extra database column, total_states, which comes after all of SCVGOperationProduct's columns.
 */
using System;
using UnityEngine;
using LitJson;
using System.Data;

public class SCVGCropProduct : SCVGOperationProduct
{
    private int totalStates_;

    public SCVGCropProduct(short totalstates) : base() 
    {
        totalStates_ = totalstates;
    }

    public SCVGCropProduct() : base() { }

    public int getTotalStates()
    {
        return totalStates_;
    }

    public override void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, System.Object aParentRef, System.Object aCustomObj)
    {
        base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);
        // The parent's column count is the index of this class's first column, so the read order
        // here must match getQueryCols.
        int dbValueIndex = SCVGOperationProduct.getQueryColCount();

        totalStates_ = getIntVal(aRowResult, dbValueIndex++, 0);
    }

    public static string getQueryCols()
    {
        return SCVGOperationProduct.getQueryCols() + ",total_states";
    }

    public static int getQueryColCount()
    {
        return SCVGOperationProduct.getQueryColCount() + 1;
    }
}
