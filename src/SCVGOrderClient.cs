/*
 * Holds an order client row with XP and coin multipliers read after the base columns. Each
 * multiplier defaults to 1.0 when null. It also provides a resource check path keyed by a short
 * resource id.
 */
using System.Data;

public class SCVGOrderClient : VGItem
{
	private double xp_multiplier;
	private double coin_multiplier;

	public SCVGOrderClient()
	{
	}

	public static new string getQueryCols()
	{
		// Two names, in the same order populate reads them.
		return VGItem.getQueryCols() + ",xp_multiplier, coin_multiplier";
	}

	public static new int getQueryColCount()
	{
		return VGObject.getQueryColCount() + 2;
	}
	
	public override void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, object aParentRef, object aCustomObj)
	{
		base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);

		// Reading starts at VGObject's column count, the same base used by getQueryColCount.
		int queryColCount = VGObject.getQueryColCount();
		xp_multiplier = getDoubleVal(aRowResult, queryColCount++, 1.0);
		coin_multiplier = getDoubleVal(aRowResult, queryColCount++, 1.0);
	}

	#region Accessors
	public double getXpMultiplier()
	{
		return this.xp_multiplier;
	}

	public double getCoinMultiplier()
	{
		return this.coin_multiplier;
	}
	#endregion

    /// <summary>
    /// Takes a short, so overload resolution picks it only for short arguments. RTL gives "/2/" and
    /// any other id gives the grid product resource name plus the medium version.
    /// </summary>
    public virtual string getResourceCheckPath(short aResourceId)
    {
        switch (aResourceId)
        {
            case (short)kGResourcesVersionType.kGResourcesVersionTypeRTL:
                {
                    return "/2/";
                }
            default:
                {
                    return GConstants.G_GRID_PRODUCT_RESOURCE_1_NAME + this.getResourceVersion((int)kGResourcesVersionType.kGResourcesVersionTypeMedium);
                }
        }
    }
}
