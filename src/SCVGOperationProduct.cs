/*
 * Adds processing time, speed-up cost and currency, output count, order rewards and train order
 * fields to a storage-operation product, read from a database row. populate reads seven columns in
 * the order getQueryCols lists them, starting right after the base class's columns.
 * getQueryColCount lets subclasses find where their own columns begin. getPath maps a product key
 * to a controller path.
 */
using System;
using UnityEngine;
using LitJson;
using System.Data;

public class SCVGOperationProduct : SCVGStorageOperationProduct
{
    private int processing_time_;
    private int speedup_currency_type_;
    private int speedup_cost_;
    private int output_count_;
    private int order_reward_xp_;
    
    public SCVGOperationProduct() : base() { }

    public override int getProcessingTime()
    {
        return processing_time_;
    }

    public int getOutputCount()
    {
        return output_count_;
    }

    public int getSpeedUpCost()
    {
        return speedup_cost_;
    }

    public override int getOrderRewardCoins()
    {
        return order_reward_coins_;
    }

    public override int getOrderRewardXps()
    {
        return order_reward_xp_;
    }

    public int getSpeedUpCurrencyType()
    {
        return speedup_currency_type_;
    }

    public override void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, System.Object aParentRef, System.Object aCustomObj)
    {
        base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);
        int dbValueIndex = SCVGStorageOperationProduct.getQueryColCount();

        processing_time_ = getIntVal(aRowResult, dbValueIndex++, 0);

        string speedUpCurrry;
        // The index is advanced before the read, so GetString uses dbValueIndex - 1 to reach the
        // speed-up column.
        if (aRowResult.IsDBNull(dbValueIndex++))
        {
            speedUpCurrry = string.Empty;
        }
        else
        {
            speedUpCurrry = aRowResult.GetString(dbValueIndex - 1);
        }

        if (!string.IsNullOrEmpty(speedUpCurrry))
        {
            // Only the first record is used: its first field is the currency type and its second
            // the cost. A record with fewer than two fields throws on the index.
            string[] speedUpParts = speedUpCurrry.Split(new char[] { VGConstants.VG_PARSE_RECORD_SAPERTOR }, StringSplitOptions.RemoveEmptyEntries);
            string[] speedUpCurrency = speedUpParts[0].Split(new char[] { VGConstants.VG_PARSE_FIELD_SEPERATOR }, StringSplitOptions.RemoveEmptyEntries);
            speedup_currency_type_ = VGUtil.getIntField(speedUpCurrency[0]);
            speedup_cost_ = VGUtil.getIntField(speedUpCurrency[1]);
            // A negative cost marks the row invalid and returns before the remaining four columns
            // are read, leaving those fields at their defaults.
            if (speedup_cost_ < 0)
            {
                pSqliteStatus.statusCode = kELSqliteDbstatusCode.kELSqliteDbstatusCodeInvalidData;
                return;
            }
        }

        output_count_ = getIntVal(aRowResult, dbValueIndex++, 0);

        order_reward_xp_ = getIntVal(aRowResult, dbValueIndex++, 0);
        order_reward_coins_ = getIntVal(aRowResult, dbValueIndex++, 0);
        train_order_car_type_ = getIntVal(aRowResult, dbValueIndex++, 0);
        train_order_group_ = getStringVal(aRowResult, dbValueIndex++, string.Empty);
    }

    public static string getQueryCols()
    {
        return SCVGStorageOperationProduct.getQueryCols() + ",processing_time,speedup_cost,output_count,order_reward_xp_,order_reward_coins_,train_order_car_type_,train_order_group_";
    }

    public static int getQueryColCount()
    {
        // This count must equal the number of names appended in getQueryCols (seven) and the
        // number of reads in populate.
        return SCVGStorageOperationProduct.getQueryColCount() + 7;
    }
    
    public override string getPath(string key)
    {
        switch (key)
        {
            case "3_2_1":
                return "Controller/1";

            case "3_2_2":
                return "Controller/2";

            case "3_2_3":
                return "Controller/3";

            case "3_2_4":
                return "Controller/4";

            case "3_2_5":
                return "Controller/5";

            case "3_2_6":
                return "Controller/6";

            // Any key outside 3_2_1 to 3_2_6 gets the same path as 3_2_1.
            default:
                return "Controller/1";
        }
    }
}
