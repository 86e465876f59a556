/*
 * Holds an output product with processing time, order rewards and train order data in five extra
 * columns after the storage operation product's. populate reads them in query order. The accessors
 * override the base class versions, so callers that hold a base reference get these values.
 */
using System.Data;

public class SCVGOutputProducts : SCVGStorageOperationProduct
{
    private int processing_time_; //only for anaimls
    private int orderRewardCoins_;
    private int orderRewardXps_;
    private int trainOrderCarType_;
    private string trainOrderGroup_;

    #region init
    public SCVGOutputProducts()
    {
    }

    public static new string getQueryCols()
    {
        // The query lists XP before coins, and populate reads orderRewardXps_ first to match.
        return SCVGStorageOperationProduct.getQueryCols() + ",processing_time,order_reward_xp_,order_reward_coins_,train_order_car_type_,train_order_group_";
    }

    public static new int getQueryColCount()
    {
        // Five, matching the names appended in getQueryCols.
        return SCVGStorageOperationProduct.getQueryColCount() + 5;
    }

    public override void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, object aParentRef, object aCustomObj)
    {
        base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);
        // These fields start where the storage operation product's columns end.
        int queryColCount = SCVGStorageOperationProduct.getQueryColCount();

        this.processing_time_ = getIntVal(aRowResult, queryColCount++, 0);
        this.orderRewardXps_ = getIntVal(aRowResult, queryColCount++, 0);
        this.orderRewardCoins_ = getIntVal(aRowResult, queryColCount++, 0);
        this.trainOrderCarType_ = getIntVal(aRowResult, queryColCount++, 0);
        // A null group column yields an empty string. Null integer columns yield 0.
        this.trainOrderGroup_ = getStringVal(aRowResult, queryColCount++, string.Empty);
    }
    #endregion

    #region accessors
    public override int getOrderRewardXps()
    {
        return this.orderRewardXps_;
    }

    public override int getOrderRewardCoins()
    {
        return this.orderRewardCoins_;
    }

    public override int getTrainOrderCarType()
    {
        return this.trainOrderCarType_;
    }

    public override string getTrainOrderGroup()
    {
        return this.trainOrderGroup_;
    }
    #endregion
}
