/*
 * Wraps one SQLite connection opened from a file path and runs SQL text on it, recording the
 * outcome of each step in the sqliteStatus_ field. Callers get an instance from getNewInstance,
 * which returns null unless the open succeeded, and then read each step's outcome through
 * getSqliteStatus. Statements without results go through executeQuery. Reads go through
 * execSelectQuery, which either returns a raw reader or, in its generic form, turns each row into
 * a new object by calling that object's populate method. The private insert, create, update,
 * delete, table-check and transaction helpers are thin layers over these two.
 */
using System.Data;
using System;
using Mono.Data.Sqlite;


using System.IO;
using System.Reflection;

public class ELSqliteDbManager : ELObject
{
	/// <summary>
	/// Assigned before Open is tried, so it is non-null even when opening failed; check
	/// sqliteStatus_ or the connection State instead.
	/// </summary>
	private IDbConnection sqliteDB_;
	private string dbFilePath_;
	/// <summary>
	/// A struct held by value, so getSqliteStatus hands out a copy, and later calls do not change
	/// copies already returned.
	/// </summary>
	private ELSqliteStatus sqliteStatus_;
	/// <summary>
	/// Set by transactionStart and cleared by transactionEnd after executeQuery returns, whatever
	/// status that call left.
	/// </summary>
	private bool isTransaction;
	
	/// <summary>
	/// Private, so instances come only from getNewInstance or createAndOpenDbConnection; the
	/// connection is opened during construction.
	/// </summary>
	private ELSqliteDbManager(string pDbpath, int pSqliteOpenFlags)
	{
		sqliteDB_ = null;
		isTransaction = false;
		
		dbFilePath_ = pDbpath;
		
		initDBConection(pSqliteOpenFlags);
	}
	
	private void initDBConection(int pSqliteOpenFlags)
	{		
		// Builds a Mono.Data.Sqlite connection string from the path, e.g. data/store.db gives
		// URI=file:data/store.db.
		string connection = "URI=file:" + dbFilePath_.ToString();
		sqliteDB_  = (IDbConnection) new SqliteConnection(connection);
		try
		{
			sqliteDB_.Open();
		}
		catch (Exception openEx)
		{
			// An open failure is recorded rather than thrown: the code becomes OpenDbFail with the
			// exception text, and the early return skips the Ok assignment at the end.
			sqliteStatus_.statusCode = kELSqliteDbstatusCode.kELSqliteDbstatusCodeOpenDbFail;
			sqliteStatus_.statusDescription_ = openEx.Message;
			SC.Log(openEx.Message);
			return;
		}
		
		// Covers an Open that returned without throwing but left the connection closed; no
		// description is set in this case.
		if(sqliteDB_.State != ConnectionState.Open)
		{
			sqliteStatus_.statusCode = kELSqliteDbstatusCode.kELSqliteDbstatusCodeOpenDbFail;
			return;
		}
		
		sqliteStatus_.statusCode = kELSqliteDbstatusCode.kELSqliteDbstatusCodeOk;
	}
	
	/// <summary>
	/// Opens a second, independent instance for a path and returns it only when its status is Ok,
	/// else null; being an instance method, it needs an existing manager to be called on.
	/// </summary>
	private ELSqliteDbManager createAndOpenDbConnection(string pDbFilePath, ELSqliteStatus pSqliteStatus)
	{
		// Read-write and create open flags
		ELSqliteDbManager temp = new ELSqliteDbManager(pDbFilePath , 6);
		
		SC.Log ("DB Path : " + pDbFilePath.ToString());
		
		pSqliteStatus = temp.sqliteStatus_;
		
		if(pSqliteStatus.statusCode == kELSqliteDbstatusCode.kELSqliteDbstatusCodeOk)
		{
			return temp;
		}
		
		return null;
		 
	}
	
	/// <summary>
	/// Public factory: builds and opens an instance, copies its status into the caller's variable,
	/// and returns the instance only when the code is Ok, else null.
	/// </summary>
	public static ELSqliteDbManager getNewInstance(string pDbFilePath, int pSqliteOpenFlags, ref ELSqliteStatus pSqliteStatus)
	{
	    SC.Log ("ELSqliteDbManager:getNewInstance");
		
		ELSqliteDbManager temp = new ELSqliteDbManager(pDbFilePath, pSqliteOpenFlags);
		
		SC.Log ("DB Path : " + pDbFilePath);
		
		// This parameter is ref, so the caller receives the open status even when null is
		// returned.
		pSqliteStatus = temp.sqliteStatus_;
		if(pSqliteStatus.statusCode == kELSqliteDbstatusCode.kELSqliteDbstatusCodeOk)
		{
			return temp;
		}
		
		return null;
	}
	
	
	/// <summary>
	/// Returns a copy of the latest status; read it right after the operation of interest, because
	/// the next call overwrites the field.
	/// </summary>
	public ELSqliteStatus getSqliteStatus()
	{
		return sqliteStatus_;
	}
	
	private bool doesTableExists(string pTableName, ELSqliteStatus pSqliteStatus)
	{
		 
		bool isTableOnDB = false;
		// The table name is quoted as a SQL string literal, so single quotes are doubled and null
		// becomes an empty name: o'brien is sent as name='o''brien'.
		string statement = "SELECT name FROM sqlite_master WHERE type='table' AND name='" + (pTableName ?? string.Empty).Replace("'", "''") + "'";
		
		SC.LogQuery(statement);
		
		IDataReader sqReader = execSelectQuery(statement);
		
		
		// Any returned row means sqlite_master lists a table under that name.
		if(sqReader.Read())
		{
			isTableOnDB = true;
		}
		 
		
		pSqliteStatus = sqliteStatus_;
		
		return isTableOnDB;
	}
	
	/// <summary>
	/// Treats a query as valid when SQLite accepts it: only the status after execSelectQuery
	/// decides, and no rows are read.
	/// </summary>
	private bool isSchemaValid(string pQuery, ELSqliteStatus pSqliteStatus)
	{
		IDataReader sqReader = execSelectQuery(pQuery);
		pSqliteStatus = sqliteStatus_;
		
		if(sqliteStatus_.statusCode == kELSqliteDbstatusCode.kELSqliteDbstatusCodeOk)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Runs a statement that returns no rows. Only null is rejected up front, so an empty string
	/// goes on to SQLite. Any exception, not only SqliteException, becomes ErrorMsgBySqlite with
	/// its message.
	/// </summary>
	public  void executeQuery(string pQuery)
	{
		if(pQuery == null)
		{
			sqliteStatus_.statusCode = kELSqliteDbstatusCode.kELSqliteDbstatusCodeEmptyQueryString;
			return;
		}
		try 
		{
			IDbCommand dbCmd = sqliteDB_.CreateCommand();
			dbCmd.CommandText = pQuery;
			int idReader = (int)dbCmd.ExecuteNonQuery();
			sqliteStatus_.statusCode = kELSqliteDbstatusCode.kELSqliteDbstatusCodeOk;
		} 
		catch (Exception sqex) 
        {
            sqliteStatus_.statusCode = kELSqliteDbstatusCode.kELSqliteDbstatusCodeErrorMsgBySqlite;
			sqliteStatus_.statusDescription_ = sqex.Message;
			SC.Log(sqex.Message);
        }
	}
	
	/// <summary>
	/// Runs the statement through executeQuery and returns true only when the resulting status is
	/// Ok.
	/// </summary>
	private bool executeInsertQuery(string pQuery, ELSqliteStatus pSqliteStatus)
	{
		executeQuery(pQuery);
		
		pSqliteStatus = sqliteStatus_;
		
		if(pSqliteStatus.statusCode == kELSqliteDbstatusCode.kELSqliteDbstatusCodeOk)
		{
			return true;
		}
		
		return false;
	}
	/// <summary>
	/// Same wrapper as executeInsertQuery.
	/// </summary>
	private bool executeCreateQuery(string pQuery, ELSqliteStatus pSqliteStatus)
	{
		executeQuery(pQuery);
		
		pSqliteStatus = sqliteStatus_;
		
		if(pSqliteStatus.statusCode == kELSqliteDbstatusCode.kELSqliteDbstatusCodeOk){
			return true;
		}
		
		return false;    
	}
	
	private bool executeUpdateQuery(string pQuery, ELSqliteStatus pSqliteStatus)
	{
		executeQuery(pQuery);
		
		pSqliteStatus = sqliteStatus_;
		
		if(pSqliteStatus.statusCode == kELSqliteDbstatusCode.kELSqliteDbstatusCodeOk){
			return true;
		}
		
		return false;    
	}
	
	/// <summary>
	/// Runs the statement through executeQuery without returning a result; the outcome stays in
	/// sqliteStatus_.
	/// </summary>
	private void executeDeleteQuery(string pQuery, ELSqliteStatus pSqliteStatus)
	{
		executeQuery(pQuery);
		 
		pSqliteStatus = sqliteStatus_;
	}
	/// <summary>
	/// Runs a select and maps each row to a new T. T needs a parameterless constructor and a method
	/// named populate that accepts this manager, the reader, the status, parentObj and anEchoObj.
	/// populate is called once per row while the reader is positioned on that row.
	/// </summary>
	public void execSelectQuery<T>(string pQuery, ELSqliteStatus pSqliteStatus, object parentObj, object anEchoObj = null)
	where T:class,new()
	{
		T temp;
		
	    IDataReader dataReader = null;
		SC.LogQuery(pQuery);
		
		try
		{
			dataReader = execSelectQuery(pQuery);
			// A failed query is turned into a throw so it reaches the catch below. There the code
			// becomes PopulateException in place of ErrorMsgBySqlite, while statusDescription_
			// keeps the SQLite message.
			if(sqliteStatus_.statusCode != kELSqliteDbstatusCode.kELSqliteDbstatusCodeOk)
			{
				pSqliteStatus =  sqliteStatus_;
				throw new SqliteException ("Global Exception ELSqliteDbManager");
			}
			
			if(dataReader == null)
			{
				pSqliteStatus = sqliteStatus_;
				return;
			}
			
 		    while(dataReader.Read())
		    {
				temp = (T)Activator.CreateInstance(typeof(T));
				temp.GetType().InvokeMember ("populate",
						System.Reflection.BindingFlags.InvokeMethod,
						null,
						temp,
						
						new object[]{this, dataReader, pSqliteStatus, parentObj, anEchoObj});
				 
		    }

			if(pSqliteStatus.statusCode != kELSqliteDbstatusCode.kELSqliteDbstatusCodeOk)
			{
				throw new SqliteException ("Global Exception ELSqliteDbManager"); 
			}
		    
			sqliteStatus_.statusCode = kELSqliteDbstatusCode.kELSqliteDbstatusCodeOk;
		}
		catch (SqliteException sqlEX)
		{
			// InvalidData is kept when the local status already carries it; every other failure
			// caught here is reported as PopulateException.
			if(pSqliteStatus.statusCode == kELSqliteDbstatusCode.kELSqliteDbstatusCodeInvalidData)
			{
				sqliteStatus_.statusCode = kELSqliteDbstatusCode.kELSqliteDbstatusCodeInvalidData;
			}
			else
			{
				sqliteStatus_.statusCode = kELSqliteDbstatusCode.kELSqliteDbstatusCodePopulateException;
			}
			SC.Log("Exception is  " + sqlEX.Message);
			// Returning here skips the final status copy below; the finally block still disposes
			// the reader.
			return;
		}
		finally
		{
			// The reader is disposed on every path, so populate must copy out whatever it needs
			// from the row during its own call.
			if(dataReader != null)
			{
				dataReader.Dispose();
			}
		}
		  
		 
		pSqliteStatus = sqliteStatus_;
	}
	
	/// <summary>
	/// Returns an open reader positioned before the first row, or null when the query is null or
	/// SQLite throws. The caller owns a returned reader and must dispose it.
	/// </summary>
	public IDataReader execSelectQuery(string pQuery) 
	{
	    IDataReader  dataReader = null;
		 if(pQuery == null)
		 {
			sqliteStatus_.statusCode = kELSqliteDbstatusCode.kELSqliteDbstatusCodeEmptyQueryString;
		    return null;
		 }
		
		 try {
		      IDbCommand dbCmd = sqliteDB_.CreateCommand();
			  dbCmd.CommandText = pQuery;
			  dataReader = (IDataReader) dbCmd.ExecuteReader();
			  sqliteStatus_.statusCode = kELSqliteDbstatusCode.kELSqliteDbstatusCodeOk;
			 
		     } catch (SqliteException sqex) {
		      sqliteStatus_.statusCode = kELSqliteDbstatusCode.kELSqliteDbstatusCodeErrorMsgBySqlite;
		      sqliteStatus_.statusDescription_ = sqex.Message;
		      SC.Log(sqex.Message);
		     } 
		
		 return dataReader;
	}
	 
	/// <summary>
	/// Sends BEGIN; statements run through executeQuery afterwards belong to the transaction until
	/// COMMIT or ROLLBACK is sent.
	/// </summary>
	private void transactionStart()
	{
	  executeQuery("BEGIN"); 
	  isTransaction = true;
	}
	 
	private void transactionEnd()
	{
	  executeQuery("COMMIT"); 
	  isTransaction = false;
	}
	 
	/// <summary>
	/// Sends ROLLBACK through executeQuery, discarding changes made since BEGIN.
	/// </summary>
	private void transactionRollback()
	{
	  executeQuery("ROLLBACK"); 
	}
	 
}
