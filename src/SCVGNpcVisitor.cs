/*
 * Holds an NPC visitor row: dialog text, walking speed, idle interval, success rate and coin
 * multiplier. populate reads these five columns after the base columns, in the order getQueryCols
 * lists them. Null columns fall back to defaults.
 */
using System.Data;


public class SCVGNpcVisitor : VGItem
{
	private string dialog_text;
	private double walking_Speed;
	private double idle_interval;
	private int success_rate;
	private double coin_multiplier;

	public SCVGNpcVisitor()
	{
	}

	public static new string getQueryCols()
	{
		// The five appended names must keep the order of the reads in populate.
		return VGItem.getQueryCols() + ",dialog_text, walking_speed, idle_interval, success_rate, coin_multiplier";
	}

	public static new int getQueryColCount()
	{
		return VGObject.getQueryColCount() + 5;
	}
	
	public override void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, object aParentRef, object aCustomObj)
	{
		base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);

		// Reading starts at VGObject's column count, which is also what getQueryColCount builds
		// on.
		int queryColCount = VGObject.getQueryColCount();
		dialog_text = getStringVal(aRowResult, queryColCount++, string.Empty);
		// Null columns give 1.0 for the doubles, 1 for success rate and an empty string for dialog
		// text.
		walking_Speed = getDoubleVal(aRowResult, queryColCount++, 1.0);
		idle_interval = getDoubleVal(aRowResult, queryColCount++, 1.0);
		success_rate = getIntVal(aRowResult, queryColCount++, 1);
		coin_multiplier = getDoubleVal(aRowResult, queryColCount++, 1.0);
	}

	#region Accessors
	public string getDialogText()
	{
		return this.dialog_text;
	}

	public double getWalkingSpeed()
	{
		return this.walking_Speed;
	}

	public double getIdleInterval()
	{
		return this.idle_interval;
	}
	
	public int getSuccessRate()
	{
		return this.success_rate;
	}
	
	public double getCoinMultiplier()
	{
		return this.coin_multiplier;
	}

	/// <summary>
	/// RTL ids get "/2/". Any other id gets the grid product resource name plus the medium resource
	/// version.
	/// </summary>
	public override string getResourceCheckPath(int aResourceId)
	{
		switch ((kGResourcesVersionType)aResourceId)
		{
			case kGResourcesVersionType.kGResourcesVersionTypeRTL:
			{
				return "/2/";
			}
			default:
			{
				return GConstants.G_GRID_PRODUCT_RESOURCE_1_NAME + this.getResourceVersion((int)kGResourcesVersionType.kGResourcesVersionTypeMedium);
			}
		}
		
	}

	#endregion
}
