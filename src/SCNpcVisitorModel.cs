/// <summary>
/// Extends the walk model with an NPC visitor's order: the wanted item, its quantity, the coin
/// reward, the arrival time and the order status. populate runs the base populate first and then
/// reads these keys. getMapR writes them back on top of the base map. getVisitorStatus derives busy
/// or idle by comparing the server time with the arrival time, not from a stored field.
/// </summary>
public class SCNpcVisitorModel :SCWalkModel
{

    string itemId_;
    int quantity_;
    int coinRewarded_;
    sc_kNPCVisitorsStatus status_;
    long arrivalTime_;
    int currentStandingPointIndex = -1; // Specific index at which the npc stands for buying or selling item
    sc_kNPCVisitorsOrderType orderStatus_;
    public SCNpcVisitorModel ()
	{
	    arrivalTime_ = 0;
	}
    /// <summary>
    /// Sets item, quantity and coins directly and marks the order as none, while the public
    /// constructor leaves them at their type defaults.
    /// </summary>
    private SCNpcVisitorModel (string item_id, int quantiy, int coinRewarded)
	{
	    this.itemId_ = item_id;
	    quantity_ = quantiy;
	    coinRewarded_ = coinRewarded;
	    arrivalTime_ = 0;
	    orderStatus_ = sc_kNPCVisitorsOrderType.sc_kNPCVisitorsOrderTypeNone;
	}

    ~SCNpcVisitorModel ()
    {
    }
    #region Populate
    /// <summary>
    /// Always returns true, whatever the base populate reports. Missing coins, quantity or
    /// arrival_time become -1, and a missing status becomes the none order type.
    /// </summary>
    public bool populate (ELMap aMap)
    {
	base.populate (aMap);
	
	itemId_ = aMap.getStringValueForKey ("item_meta_id", string.Empty);
		
	coinRewarded_ = aMap.getIntValueForKey ("coins", -1);
	quantity_ = aMap.getIntValueForKey ("quantity", -1);
	arrivalTime_ = aMap.getLongLongValueForKey ("arrival_time", -1L);
	int orderStatus = aMap.getIntValueForKey ("status", -1);
	if (orderStatus == -1) {
	    orderStatus_ = sc_kNPCVisitorsOrderType.sc_kNPCVisitorsOrderTypeNone;
	} else {
	    orderStatus_ = (sc_kNPCVisitorsOrderType) orderStatus;
	}

	return true;
    }

    #endregion
    #region Getters/Setters
    public string getItemId ()
    {
	return itemId_;
    }

    public int getQuantity ()
    {
	return quantity_;
    }

    public int getcoinRewarded ()
    {
	return coinRewarded_;
    }

    /// <summary>
    /// Busy once the server time has reached the arrival time, idle before it. For example, arrival
    /// 500 with server time 500 gives busy, and 499 gives idle.
    /// </summary>
    public sc_kNPCVisitorsStatus getVisitorStatus ()
    {
	sc_kNPCVisitorsStatus status = sc_kNPCVisitorsStatus.sc_kNPCVisitorsStatusNone;
	long currentTime = VGGameLoader.sharedInstance ().getServerTime ();
	if (currentTime >= arrivalTime_) {
	    status = sc_kNPCVisitorsStatus.sc_kNPCVisitorsStatusBusy;
	} else {
	    status = sc_kNPCVisitorsStatus.sc_kNPCVisitorsStatusIdle;
	}
	return status;
    }

    public void setStatus (sc_kNPCVisitorsStatus status)
    {
	status_ = status;
    }

    public long getArrivalTime ()
    {
	return arrivalTime_;
    }

    public void setArrivalTime (long time)
    {
	arrivalTime_ = time;
    }

    public sc_kNPCVisitorsOrderType getOrderStatus ()
    {
	return orderStatus_;
    }

    public void setOrderStatus (sc_kNPCVisitorsOrderType status)
    {
	orderStatus_ = status;
    }

    public void setItemId (string itemId)
    {
	itemId_ = itemId;
    }

    public void setQuantity (int quantity)
    {
	quantity_ = quantity;
    }

    public void setcoinRewarded (int coins)
    {
	coinRewarded_ = coins;
    }
    public int getCurrentStandingPointIndex ()
    {
	return currentStandingPointIndex;
    }
    public void setCurrentStandingPointIndex (int index)
    {
	currentStandingPointIndex = index;
    }
    #endregion
    #region Packing and Unpacking
    /// <summary>
    /// Adds item_meta_id, coins, arrival_time, quantity and status to the base map. The standing
    /// point index is not written.
    /// </summary>
    public ELMap getMapR ()
    {
	ELMap retMap = base.getMapR ();
	retMap.setKeyValue ("item_meta_id", new ELString (itemId_));
	retMap.setKeyValue ("coins", new ELInt (coinRewarded_));
	retMap.setKeyValue ("arrival_time", new ELLong (arrivalTime_));
	retMap.setKeyValue ("quantity", new ELInt (quantity_));
	retMap.setKeyValue ("status", new ELInt ((int)orderStatus_));
		
	return retMap;
    }
    /// <summary>
    /// Uses the key item_mId, unlike item_meta_id in getMapR, and writes coins as a quoted string.
    /// </summary>
    public string getAsJSON ()
    {
	string retVal = "{\"item_mId\":\"" + itemId_ + "\",\"coins\":" + "\"" + coinRewarded_ + "\",\"quantity\":"
		    + quantity_;
		
	return retVal;
    }

    /// <summary>
    /// Always reports the NPC visitor type.
    /// </summary>
    public sc_kObjectType getObjectType ()
    {
	return sc_kObjectType.sc_kObjectTypeNPCVisitors;
    }
    #endregion
}
