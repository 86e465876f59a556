/*
 * Extends a grid product row with eight tree columns: growing time, speed-up cost, growing XP,
 * harvest frequency, output, withered operation, polygon points and tree type. populate reads them
 * in that order, starting at SCVGGridProduct.getQueryColCount(). It turns the packed columns into
 * a list of SCVGOutputInfo, one ObstacleOperation and a list of SCPoint. The int columns are read
 * with GetInt32 directly, so they must hold values. getOutputString and getOutputCount summarize
 * the output list.
 */
using System;
using System.Data;
using UnityEngine;

public class SCVGTreeProduct : SCVGGridProduct
{
    /// <summary>
    /// Null when the output column is empty; otherwise holds SCVGOutputInfo entries in record
    /// order.
    /// </summary>
    protected ELArray output_;
    protected int treeType_;
    /// <summary>
    /// Null unless poly_points has records; holds one SCPoint per record.
    /// </summary>
    protected ELArray polyPoints_;
    protected string output_string_;
    protected int growing_time_;                    //in seconds
    protected int growing_xp_;
    protected int speedup_cost_;
    protected int harvest_frequency_;               //in seconds
    /// <summary>
    /// Taken from the first field of the first speed-up record; it keeps its default when that
    /// column is empty.
    /// </summary>
    private kGPremiumItemType speedup_currecny_;
    /// <summary>
    /// Null when the withered_operation column is empty.
    /// </summary>
    ObstacleOperation withered_operation_;

    public SCVGTreeProduct()
    {
    }
    /// <summary>
    ///  override to provide the columns required by child class
    /// </summary>
    /// <returns></returns>
    new public static string getQueryCols()
    {
	    // The order here must match populate's reads, and the eight names must match the +8 in
	    // getQueryColCount.
	    return SCVGGridProduct.getQueryCols() + 
        ",growing_time" + 
        ",speedup_cost" + 
        ",growing_xp" + 
        ",harvest_frequency" + 
        ",output"+
        ",withered_operation"           +
        ",poly_points"                  +
        ",tree_type";
    }
    
    override public void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, System.Object aParentRef, System.Object aCustomObj)
    {
        base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);

        int index = SCVGGridProduct.getQueryColCount();

        // This int column is read without a null check, unlike the string columns around it.
        growing_time_  = aRowResult.GetInt32(index++);
        //speedup cost
        string speedUpCost;
        if (!aRowResult.IsDBNull(index++))
        {
            speedUpCost = aRowResult.GetString(index - 1);
        }
        else
        {
            speedUpCost = string.Empty;
        }

        if (false == string.IsNullOrEmpty(speedUpCost))
        {
            // Only the first record is used. Its first field is the premium currency type and its
            // second the cost, so fields "1" and "50" give type 1 and cost 50. Later records are
            // ignored.
            string[] itemRecords = speedUpCost.Split(new char[] { VGConstants.VG_PARSE_RECORD_SAPERTOR }, StringSplitOptions.RemoveEmptyEntries);

            string[] fields = itemRecords[0].Split(new char[] { VGConstants.VG_PARSE_FIELD_SEPERATOR }, StringSplitOptions.RemoveEmptyEntries);
            speedup_currecny_ = (kGPremiumItemType)VGUtil.getIntField(fields[0]);
            speedup_cost_ = VGUtil.getIntField(fields[1]);
            
            // A negative cost sets invalid-data and returns before growing_xp and later columns
            // are read, so those fields keep their defaults.
            if (speedup_cost_ < 0)
            {
                pSqliteStatus.statusCode = kELSqliteDbstatusCode.kELSqliteDbstatusCodeInvalidData;
                return;
            }
        }
        growing_xp_ = aRowResult.GetInt32(index++);
        harvest_frequency_ = aRowResult.GetInt32(index++);

        //process output
        string output;
        if (!aRowResult.IsDBNull(index++))
        {
            output = aRowResult.GetString(index - 1);
        }
        else
        {
            output = string.Empty;
        }

        if (false == string.IsNullOrEmpty(output))
        {
            // output_ stays null when the column is empty, and getOutputString and getOutputCount
            // then treat it as having no entries.
            output_ = new ELArray();
            string[] outputRecords = output.Split(new char[] { VGConstants.VG_PARSE_RECORD_SAPERTOR }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < outputRecords.Length; i++)
            {
                // Each output record is parsed whole by SCVGOutputInfo.
                SCVGOutputInfo outputInfo = new SCVGOutputInfo(outputRecords[i]);
                output_.addValue(outputInfo);
            }
        }

        string withered_opn;
        if (!aRowResult.IsDBNull(index++))
        {
            withered_opn = aRowResult.GetString(index - 1);
        }
        else
        {
            withered_opn = string.Empty;
        }

        if (false == string.IsNullOrEmpty(withered_opn))
        {
            // Only the first withered-operation record is kept.
            string[] opnRecords = withered_opn.Split(new char[] { VGConstants.VG_PARSE_RECORD_SAPERTOR }, StringSplitOptions.RemoveEmptyEntries);
            withered_operation_ = new ObstacleOperation(opnRecords[0]);
        }

        //process poly points
        string polyPoints;
        if (!aRowResult.IsDBNull(index++))
        {
            polyPoints = aRowResult.GetString(index - 1);
        }
        else
        {
            polyPoints = string.Empty;
        }

        if (false == string.IsNullOrEmpty(polyPoints))
        {
            polyPoints_ = new ELArray();
            string[] pointRecords = polyPoints.Split(new char[] { VGConstants.VG_PARSE_RECORD_SAPERTOR }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < pointRecords.Length; i++)
            {
                string[] fields = pointRecords[i].Split(new char[] { VGConstants.VG_PARSE_FIELD_SEPERATOR }, StringSplitOptions.RemoveEmptyEntries);
                // Each record is x then y as floats, so fields "1.5" and "2" give SCPoint(1.5, 2).
                float x = VGUtil.getFloatField(fields[0]);
                float y = VGUtil.getFloatField(fields[1]);
                SCPoint aPoint = new SCPoint(x,y);
                polyPoints_.addValue(aPoint);
            }
        }
        // Tree type is the last of the eight columns.
        treeType_ = aRowResult.GetInt32(index++);
    }

    public ObstacleOperation getWitheredOperation()
    {
        return withered_operation_;
    }

    public int getTreeType()
    {
        return treeType_;
    }
    
    public ELArray getPolyPoints()
    {
        return polyPoints_;
    }

    public kGPremiumItemType getSpeedupCurrencyType()
    {
        return speedup_currecny_;
    }
    
    public int getSpeedupCost()
    {
        return speedup_cost_;
    }

	public int getGrowingTime()
    {
       return growing_time_;
    }

    public int getHarvestFrequency()
    {
        return harvest_frequency_;
    }

    public int getGrowingXP()
    {
        return growing_xp_;
    }

    /// <summary>
    /// The loop overwrites the result on each pass, so it returns the id of the last output entry.
    /// Outputs with ids "a" then "b" give "b", and an empty or null list gives an empty string.
    /// </summary>
    public string getOutputString()
    {
        int count = output_ != null ? output_.count() : 0;
        string outputString = string.Empty;
        for (int i = 0; i < count; i++)
        {
            outputString = ((SCVGOutputInfo)output_.getValueAtIndex(i)).getId();
        }
        return outputString;
    }

	/// <summary>
	/// Sums the quantities of every output entry, so quantities 2 and 3 give 5; returns 0 with no
	/// output.
	/// </summary>
	public int getOutputCount()
	{
        int count = output_ != null ? output_.count() : 0;
        int outputCount = 0; 
        for (int i = 0; i < count; i++)
        {
            outputCount += ((SCVGOutputInfo)output_.getValueAtIndex(i)).getQuantity();
        }
        return outputCount;
	}

    /// <summary>
    /// 8 is the number of columns appended in getQueryCols.
    /// </summary>
    new public static int getQueryColCount()
    {
        return SCVGGridProduct.getQueryColCount() + 8;
    }
}
