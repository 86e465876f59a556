using System;
using System.Data;

using UnityEngine;

/// <summary>
/// Base for objects filled from SQLite rows. populate reads the current row, and processQuery runs
/// follow-up queries for it.
/// </summary>
public abstract class ELSqliteDbObject : ELObject
{
	/// <summary>
	/// specialized populate called definded  by each virtual goods class
	/// to populate datamembers.
	/// </summary>
	public abstract void populate(ELSqliteDbManager aDbManager, 
			IDataReader aRowResult, ELSqliteStatus pSqliteStatus, 
			object aParentRef, object aCustomObj);
	
	///<summary>
	/// Function is used for processing specialised query for the type processQuery.
	/// This function is called by execSelectQuery       
	/// </summary>
	public abstract void processQuery(ELSqliteDbManager aDbManager, 
			IDataReader aRowResult, ELSqliteStatus pSqliteStatus, 
			object aParentRef, object aCustomObj);

	/// <summary>
	/// A NULL column, a bad index or a type mismatch all yield defaultValue. Exceptions are
	/// swallowed.
	/// </summary>
	public static string getStringVal (IDataReader aRowResult, int anIndex, string defaultValue)
	{
		try
		{
			string retVal = (aRowResult.IsDBNull (anIndex) == false) ? 
					aRowResult.GetString (anIndex) : null;
			return (retVal == null) ? defaultValue : retVal;
		} 
		catch (System.Exception)
		{
		}
		
		return defaultValue;
	}
	
	public static int getIntVal (IDataReader aRowResult, int anIndex, int defaultValue)
	{
		try
		{
			// GetInt32 throws on a NULL column, so NULL also reads as defaultValue.
			return aRowResult.GetInt32 (anIndex);
		} 
		catch (System.Exception)
		{
		}
		return defaultValue;
	}
	
	public static double getDoubleVal (IDataReader aRowResult, int anIndex, double defaultValue)
	{
		try
		{
			return aRowResult.GetDouble (anIndex);
		} 
		catch (System.Exception)
		{
		}
		return defaultValue;
	}	
}
