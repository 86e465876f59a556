using System.Data;
using LitJson;

/// <summary>
/// A leaf entry of a category. It registers under its id in the category's item map and under
/// "{catKey}_{id}" in the access map.
/// </summary>
public class VGItem : VGObject
{
	public VGCategory catRef_;
	
	public VGItem()
	{
	}
	
	public override void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, System.Object aParentRef, System.Object aCustomObj)
	{
		base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);
		catRef_ = (VGCategory)aParentRef;
		
		// The parent category's items_ must already be created, which VGCategory.populate does
		// before it runs processQuery.
		catRef_.items_.setKeyValue(getID(), this);
		sVGAccessMap_.setKeyValue(getKey(), this);
	}
	
	public static string getQueryCols()
	{
		return VGObject.getQueryCols();
	}
	
	public override string getPath ()
	{
		return catRef_.getPath() + "/" + id_;
	}
	
	public override string getKey ()
	{
		string key = catRef_.getKey() + "_" + this.getID();
		return key;
	}
}
