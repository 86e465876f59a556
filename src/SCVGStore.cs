/*
 * Store whose processQuery selects its category rows from a table named after its id, and has the
 * database manager build SCVGCategory objects with this store as their parent.
 */
using System.Data;

using UnityEngine;

public class SCVGStore : VGStore
{	
	public void populate ()
	{
		SC.Log("Yahooo");
	}
	
	public override void processQuery(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, object aParentRef, object aCustomObj)
	{		
		// For an id_ of 3 the table read is store3cats.
		string aQuery = "select " + VGCategory.getQueryCols () + " from store" + id_ + "cats";
		aDbManager.execSelectQuery<SCVGCategory>(aQuery, pSqliteStatus, this, null);
    }
	
	public new void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, 
			ELSqliteStatus pSqliteStatus, object aParentRef, object aCustomObj)
	{
		base.populate (aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);

		SC.Log ("SCVGStore:populate");

	}
	
}
