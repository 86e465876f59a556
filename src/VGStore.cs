/*
 * Root of the catalog tree loaded from SQLite. populate registers the store in the shared stores
 * map by id and in the access map under its key, then creates categories_. It then calls
 * processQuery, which loads every row of "store{id}cats" as a VGCategory child that adds itself to
 * categories_. The store key is just the id, so it prefixes every category and item key.
 */
using LitJson;
using System.Data;

public class VGStore : VGObject
{
	// map to all the categories of this store
	public ELMapI categories_;

	public VGStore()
	{
		this.categories_ = null;
	}
	
	public static string getQueryCols()
	{
		return VGObject.getQueryCols();
	}
	
	public override void processQuery(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, System.Object aParentRef, System.Object aCustomObj)
	{
		string qString = "select " + VGCategory.getQueryCols() + " from store" + id_ + "cats";
		SC.LogQuery(qString);
		aDbManager.execSelectQuery<VGCategory>(qString, pSqliteStatus, this);
	}
	
	public override void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, System.Object aParentRef, System.Object aCustomObj)
	{
		base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);
		VGObject.sVGStoresMap_.setKeyValue(id_, this);
		VGObject.sVGAccessMap_.setKeyValue(getKey(), this);
		// categories_ must exist before processQuery runs, because each category's populate
		// inserts itself into it.
		categories_ = new ELMapI();
		
		this.processQuery(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);
		SC.Log ("VGStore:populate");
	}

	void populate (JsonData aJsonObj)
	{
	}
	
	string toJson ()
	{
		return string.Empty;
	}
	
	public virtual ELMapI getCategories()
	{
		return this.categories_;
	}
	
	ELMapI getItemsForCategory(int aCatId)
	{
		VGCategory cat = (VGCategory)this.categories_.getValueForKey(aCatId) ;
		
		if(cat!=null){
			
			ELMapI itemMap =  cat.getItems() ;
			
			int count = itemMap.count();
			
			// An existing category with no items returns null, the same as a missing category, so
			// callers cannot tell the two apart.
			if(count == 0){
				return null;
			}
			
			return itemMap;
		}else {
			return null;
		}

	}
	
	public override string getKey ()
	{
		string key = this.getID().ToString();
		return key;
	}
}
