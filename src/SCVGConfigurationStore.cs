/*
 * Store whose categories are loaded as SCVGConfigurationCategory objects from the "store{id}cats"
 * table, so each category then reads configuration items rather than products.
 */
using UnityEngine;
using System.Data;

public class SCVGConfigurationStore : VGStore
{
	public SCVGConfigurationStore ()
	{
	}
	public override void processQuery(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, System.Object aParentRef, System.Object aCustomObj)
	{
		// Unlike VGStore.processQuery, this query is not logged.
		string qStmt = "select " + VGCategory.getQueryCols() + " from store" + id_ + "cats";
		aDbManager.execSelectQuery<SCVGConfigurationCategory>(qStmt, pSqliteStatus, this);
	}
	
	public override void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, System.Object aParentRef, System.Object aCustomObj)
	{
		base.populate(aDbManager, aRowResult,pSqliteStatus, aParentRef, aCustomObj);
	}
}
