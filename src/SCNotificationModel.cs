/*
 * Models one scheduled notification that can be filled from a map, from a SQLite row or through
 * the constructor, and written back as a map or as JSON text. In the constructor and in map
 * populate, the date is not read but derived by getDate. getDate adds the waiting time to the
 * current time and rounds down to a whole day of seconds. The map form stores the notification id
 * as a string under cid. The row form reads nine columns, including the stored date, in a fixed
 * order.
 */
using System;

public class SCNotificationModel : SCSqliteDbObject
{
    private String id_;
    private long date_;
    private String message_;
    private long waitingTime_;
    private long currentTime_;
    private long operationTime_;
    private int notificationId_;
    private sc_kObjectType operationType_;
    private int isNightTimeIncrement_;

    public SCNotificationModel ()
    {
    }

    public SCNotificationModel (string _id, string message, long waitingTime, long currentTime, long operationTime, int notificationId, sc_kObjectType operationType)
    {
	id_ = _id;
	message_ = message;
	waitingTime_ = waitingTime;
	currentTime_ = currentTime;
	operationTime_ = operationTime;
	notificationId_ = notificationId;
	operationType_ = operationType;
	isNightTimeIncrement_ = 0;
	this.date_ = getDate ();
    }

    /// <summary>
    /// Assumes times are in seconds. For example, current 100000 plus waiting 3600 gives 103600.
    /// Since 103600 % 86400 is 17200, the result is 86400, the start of that day.
    /// </summary>
    private long getDate ()
    {
	long date = currentTime_ + waitingTime_;
	long retVal = date - (date % (24L * 60L * 60L));
	return retVal;
    }

    /// <summary>
    /// Int32.Parse throws on an empty or non-numeric cid instead of returning false, and a cid of
    /// -1 fails. mo_id, waiting_time, current_time, operation_time and operation_type must all be
    /// present, and fields read before a failing key stay overwritten. The message is always
    /// cleared, and night_time defaults to 0.
    /// </summary>
    public bool populate (ELMap aMap)
    {
	notificationId_ = Int32.Parse (aMap.getStringValueForKey ("cid", string.Empty));
	if (notificationId_ == -1) {
	    return false;
	}
	message_ = string.Empty;
	
	id_ = aMap.getStringValueForKey ("mo_id", string.Empty);
	if (id_ == string.Empty) {
	    return false;
	}
	waitingTime_ = aMap.getLongValueForKey ("waiting_time", -1L);
	if (waitingTime_ == -1L) {
	    return false;
	}
	currentTime_ = aMap.getLongValueForKey ("current_time", -1L);
	if (currentTime_ == -1L) {
	    return false;
	}
	operationTime_ = aMap.getLongValueForKey ("operation_time", -1L);
	if (operationTime_ == -1L) {
	    return false;
	}

	int operationType = aMap.getIntValueForKey ("operation_type", -1);
	if (operationType == -1) {
	    return false;
	}
	operationType_ = (sc_kObjectType )operationType;

	isNightTimeIncrement_ = aMap.getIntValueForKey ("night_time", 0);
	this.date_ = getDate ();
	return true;
    }


    /// <summary>
    /// Columns must arrive in this order: id, date, message, waiting time, current time, operation
    /// time, notification id, operation type and night flag. Every numeric column is read with
    /// getIntVal and defaults to 0.
    /// </summary>
    public override void populate (ELSqliteDbManager aDbManager, System.Data.IDataReader aRowResult, ELSqliteStatus pSqliteStatus, object aParentRef, object aCustomObj)
    {
	id_ = getStringVal (aRowResult, 0, string.Empty);
	date_ = getIntVal (aRowResult, 1, 0);
	message_ = getStringVal (aRowResult, 2, string.Empty);
	waitingTime_ = getIntVal (aRowResult, 3, 0);
	currentTime_ = getIntVal (aRowResult, 4, 0);
	operationTime_ = getIntVal (aRowResult, 5, 0);
	notificationId_ = getIntVal (aRowResult, 6, 0);
	operationType_ = (sc_kObjectType)getIntVal (aRowResult, 7, 0);
	isNightTimeIncrement_ = getIntVal (aRowResult, 8, 0);
    }

    /// <summary>
    /// A notification row has no tables of its own below it, so there is nothing more to query.
    /// </summary>
    public override void processQuery (ELSqliteDbManager aDbManager, System.Data.IDataReader aRowResult, ELSqliteStatus pSqliteStatus, object aParentRef, object aCustomObj)
    {
    }
	

    #region Getters/Setters
    public string getId ()
    {
	return id_;
    }
    public string getMessage ()
    {
	return message_;
    }

    public long getWaitingTime ()
    {
	return waitingTime_;
    }
    public long getCurrentTime ()
    {
	return currentTime_;
    }
    public long getOperationTime ()
    {
	return operationTime_;
    }
    public int getNotificationId ()
    {
	return notificationId_;
    }

    /// <summary>
    /// The unique key is the notification id as text, the same form getMapR stores under cid.
    /// </summary>
    public string getUniqueKey ()
    {
	return notificationId_.ToString ();
    }

    public sc_kObjectType getOperationType ()
    {
	return operationType_;
    }
	
    public int getIsNightTimeIncrement(){
	return isNightTimeIncrement_;
    }

    public void setIsNightTimeIncrement (int isNightTime)
    {
	isNightTimeIncrement_ = isNightTime;
    }

    public void setWaitingTime (long waitingTime)
    {
	waitingTime_ = waitingTime;
    }
    #endregion

    /// <summary>
    /// Omits date and message, so a round trip through populate rebuilds the date with getDate and
    /// leaves the message empty.
    /// </summary>
    public ELMap getMapR ()
    {
	ELMap retMap = new ELMap ();
	retMap.setKeyValue ("mo_id", new ELString (id_));
	retMap.setKeyValue ("waiting_time", new ELLong (waitingTime_));
	retMap.setKeyValue ("current_time", new ELLong (currentTime_));
	retMap.setKeyValue ("operation_time", new ELLong (operationTime_));
	retMap.setKeyValue ("cid", new ELString (notificationId_.ToString ()));
	retMap.setKeyValue ("operation_type", new ELInt ((int)operationType_));
	retMap.setKeyValue ("night_time", new ELInt (isNightTimeIncrement_));
	return retMap;
    }

    /// <summary>
    /// Writes cid as a JSON number here, while getMapR stores it as a string.
    /// </summary>
    public string getAsJSON ()
    {
	string retVal = "{\"mo_id\":\"" + id_ + "\",\"waiting_time\":" + waitingTime_
		    + ",\"current_time\":" + currentTime_ + ",\"operation_time\":" + operationTime_
		    + ",\"cid\":" + notificationId_ + ",\"operation_type\":" + (int)operationType_
		    + ",\"night_time\":" + isNightTimeIncrement_ + "}";
		
	return retVal;
    }

}
