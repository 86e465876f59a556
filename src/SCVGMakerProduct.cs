/*
 * Holds one maker product row, read from the grid product columns plus twelve of its own. populate
 * reads those twelve columns in the order getQueryCols lists them. It splits the delimited text
 * columns into operation records, slot records, a speed-up cost and an output point. The results
 * are exposed through read-only getters. When a negative cost or slot price is found, the status
 * is set to invalid data and reading stops early.
 */
using System.Data;
using UnityEngine;
using System;

public class SCVGMakerProduct : SCVGGridProduct
{
    #region
    
    private int total_slots_;
    private int available_slots_;
    private int construction_time_;
    private int boostUpDuration_;   //reduction percentage in boostup duration 0-100
    private int boostUpPrice_;
    private int boostUpFactor_;
    private int makers_type_;
    private ELArray slots_info_;
    private ELArray operations_;
    private int max_count_;
    private kGPremiumItemType construction_speedup_cost_type_;
    private int construction_speedup_cost_;
    private Vector2 output_location_;
    #endregion

    #region init
    
    public SCVGMakerProduct()
    {

    }

    
    /// <summary>
    /// The twelve names appended here must keep the same order as the reads in populate, and their
    /// count must match getQueryColCount.
    /// </summary>
    public static new string getQueryCols()
    {
        return SCVGGridProduct.getQueryCols() + ",total_slots,available_slots,operations,construction_time,construction_speedup_cost,makers_type,slots_info,max_count,_boostUpDuration,_boostUpPrice,_boostUpFactor,output_location";
    }

    
    public static new int getQueryColCount()
    {
        // 12 is the number of names appended in getQueryCols. Adding a column means changing both
        // methods and populate together.
        return SCVGGridProduct.getQueryColCount() + 12;
    }

    
    public override void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, object aParentRef, object aCustomObj)
    {
        base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);

        // The base class fills the first columns, so this class's fields start at the base column
        // count.
        int queryColCount = SCVGGridProduct.getQueryColCount();
        total_slots_ = getIntVal(aRowResult, queryColCount++, 0);
        available_slots_ = getIntVal(aRowResult, queryColCount++, 0);


        // IsDBNull advances the index first, so GetString reads the same column through
        // queryColCount - 1. A null column becomes an empty string.
        string operations = aRowResult.IsDBNull(queryColCount++) ? "" : aRowResult.GetString(queryColCount - 1);
        if (!string.IsNullOrEmpty(operations))
        {
            // operations_ stays null when the column is null or empty, so callers of getOperations
            // must handle null.
            operations_ = new ELArray();
            string[] operationsList = operations.Split(new char[] { VGConstants.VG_PARSE_RECORD_SAPERTOR }, StringSplitOptions.RemoveEmptyEntries);

            for (int operationIndx = 0; operationIndx < operationsList.Length; operationIndx++)
            {
                SCVGMakerOperations curOper = new SCVGMakerOperations(operationsList[operationIndx]);
                operations_.addValue(curOper);
            }
        }

        this.construction_time_ = getIntVal(aRowResult, queryColCount++, 0);

        string costDetails = aRowResult.IsDBNull(queryColCount++) ? "" : aRowResult.GetString(queryColCount - 1);
        if (!string.IsNullOrEmpty(costDetails))
        {           
            string[] costDetailsList = costDetails.Split(new char[] { VGConstants.VG_PARSE_RECORD_SAPERTOR }, StringSplitOptions.RemoveEmptyEntries);

            // Only the first record is used, as "type,cost". The first field is cast to
            // kGPremiumItemType and the second is the amount.
            string[] costs = costDetailsList[0].Split(new char[] { VGConstants.VG_PARSE_FIELD_SEPERATOR }, StringSplitOptions.RemoveEmptyEntries);
            this.construction_speedup_cost_type_ = (kGPremiumItemType)VGUtil.getIntField(costs[0]);
            this.construction_speedup_cost_ = VGUtil.getIntField(costs[1]);
            // A negative cost flags invalid data and returns at once. Makers type, slots, max
            // count, boost values and output location are then left at their defaults.
            if (construction_speedup_cost_ < 0)
            {
                pSqliteStatus.statusCode = kELSqliteDbstatusCode.kELSqliteDbstatusCodeInvalidData;
                return;
            }
        }      

       
        this.makers_type_ = getIntVal(aRowResult, queryColCount++, 0);

        string slotsInfo = aRowResult.IsDBNull(queryColCount++) ? "" : aRowResult.GetString(queryColCount - 1);
        if (!string.IsNullOrEmpty(slotsInfo))
        {
            slots_info_ = new ELArray();
            string[] slotsInfoList = slotsInfo.Split(new char[] { VGConstants.VG_PARSE_RECORD_SAPERTOR }, StringSplitOptions.RemoveEmptyEntries);

            for (int slotIndx = 0; slotIndx < slotsInfoList.Length; slotIndx++)
            {
                SCVGSlotsInfo curSlot = new SCVGSlotsInfo(slotsInfoList[slotIndx]);
                // A negative slot price stops the parse the same way. Slots added before it stay
                // in slots_info_.
                if (curSlot.getPrice() < 0)
                {
                    pSqliteStatus.statusCode = kELSqliteDbstatusCode.kELSqliteDbstatusCodeInvalidData;
                    return;
                }
                slots_info_.addValue(curSlot);
            }
        }

        this.max_count_ = getIntVal(aRowResult, queryColCount++, 0);
        // The column is read as a double and truncated toward zero, so 12.9 becomes 12.
        this.boostUpDuration_ = (int)getDoubleVal(aRowResult, queryColCount++, 0);
        this.boostUpPrice_ = getIntVal(aRowResult, queryColCount++, 0);
        this.boostUpFactor_ = getIntVal(aRowResult, queryColCount++, 0);

        string outputLication = aRowResult.IsDBNull(queryColCount++) ? "" : aRowResult.GetString(queryColCount - 1);
        if(!string.IsNullOrEmpty(outputLication))
        {
            string[] points = outputLication.Split(new char[] { VGConstants.VG_PARSE_FIELD_SEPERATOR }, StringSplitOptions.RemoveEmptyEntries);
            // Uses float.Parse, so each coordinate must parse in the current culture's number
            // format or it throws. An empty column leaves output_location_ at (0,0).
            this.output_location_ = new Vector2(float.Parse(points[0]), float.Parse(points[1]));
        }
    }
    #endregion

    #region accessors
    
    public Vector2 getOutputLocation()
    {
        return this.output_location_;
    }

    
    public int getTotalSlots()
    {
        return this.total_slots_;
    }

    
    public int getAvailableSlots()
    {
        return this.available_slots_;
    }

    
    public int getConstructionTime()
    {
        return this.construction_time_;
    }

    
    public int getBoostUpDuration()
    {
        return this.boostUpDuration_ ;
    }

    
    public int getBoostUpPrice()
    {
        return this.boostUpPrice_;
    }

    
    public int getBoostUpFactor()
    {
        return this.boostUpFactor_;
    }

    
    public int getMakersType()
    {
        return this.makers_type_;
    }

    
    public ELArray getOperations()
    {
        return operations_;
    }

    
    public ELArray getSlotsInfo()
    {
        return this.slots_info_;
    }

    
    public int getMaxCount()
    {
        return this.max_count_;
    }

    
    public int getConstructionSpeedupCost()
    {
        return this.construction_speedup_cost_;
    }

    
    public kGPremiumItemType getConstructionSpeedupCostType()
    {
        return this.construction_speedup_cost_type_;
    }
    #endregion
}
