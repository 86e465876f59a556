/// <summary>
/// Carries the outcome of a database step as a status code plus a message, and can map a code to a
/// fixed description.
/// </summary>
public struct ELSqliteStatus
{
	/// <summary>
	/// Set by the database manager after each step; Ok means the last step succeeded.
	/// </summary>
	public kELSqliteDbstatusCode statusCode;
	/// <summary>
	/// Can hold SQLite's or the open call's own error text, or the fixed text written by
	/// getStatusDescriptoin.
	/// </summary>
	public string statusDescription_;
	/// <summary>
	/// Every instance starts with the given code, None by default.
	/// </summary>
	public ELSqliteStatus (kELSqliteDbstatusCode dbSatusCode = kELSqliteDbstatusCode.kELSqliteDbstatusCodeNone)
	{
		statusCode = dbSatusCode;
		statusDescription_ = string.Empty;
	}
	/// <summary>
	/// Overwrites statusDescription_ with the fixed text for the current code and returns it. For
	/// ErrorMsgBySqlite, the message stored during query execution is returned unchanged. Codes
	/// without a case, such as None and InvalidData, get the undefined-status text.
	/// </summary>
	string getStatusDescriptoin ()
	{
		switch (statusCode) {
		case kELSqliteDbstatusCode.kELSqliteDbstatusCodeOk:
			statusDescription_ = "ELSqlite Status: OK";
			break;
		case kELSqliteDbstatusCode.kELSqliteDbstatusCodeUnknownError:
			statusDescription_ = "ELSqlite Status: Unknown Error occured";
			break;
		case kELSqliteDbstatusCode.kELSqliteDbstatusCodeDbNotFound:
			statusDescription_ = "ELSqlite Status: Database file not found";
			break;
		case kELSqliteDbstatusCode.kELSqliteDbstatusCodeOpenDbFail:
			statusDescription_ = "ELSqlite Status: Database file can not be open";
			break;
		case kELSqliteDbstatusCode.kELSqliteDbstatusCodeEmptyQueryString:
			statusDescription_ = "ELSqlite Status: Empty query string";
			break;
		case kELSqliteDbstatusCode.kELSqliteDbstatusCodeNotSelectQuery:
			statusDescription_ = "ELSqlite Status: Not A Select Query";
			break;
		case kELSqliteDbstatusCode.kELSqliteDbstatusCodeErrorMsgBySqlite:
			//We already set this in query execution
			break;
		case kELSqliteDbstatusCode.kELSqliteDbstatusCodePopulateException:
			statusDescription_ = "ELSqlite Status: Populating Failed";
			break;
		default:
			statusDescription_ = "ELSqlite Status: Undefined status code";
			break;
		}
		return statusDescription_;
	}
}
