/*
 * Loads this store's categories from "store{id}cats", creating an SCVGOperationsCategory for each
 * row with this store as its parent.
 */
using System.Data;


public class SCVGOperationsStore : VGStore
{
	public SCVGOperationsStore()
	{
	}

	public override void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, object aParentRef, object aCustomObj)
	{
		base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);
	}

	public override void processQuery(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, object aParentRef, object aCustomObj)
	{
		//Cats
		string query = "select " + VGCategory.getQueryCols() + " from store" + this.id_ + "cats";
		aDbManager.execSelectQuery<SCVGOperationsCategory>(query, pSqliteStatus, this, null);
	}
}
