/// <summary>
/// Holds one peddler visit's order and timing: item, quantity, total price, arrival time,
/// special-order flag, free special orders used, and the last two items offered. populate reads
/// these from a map and getMapR writes them under the same keys on top of the base walk model's
/// map, so a saved peddler round-trips. getPeddlerStatus derives its status from server time.
/// </summary>
public class SCPeddlerModel : SCWalkModel
{
	private bool isSpecialOrder_;
	private string lastItem_;
	private string secondlastItem_;
	private long arrivalTime_;
	private string itemId_;
	private int quantity_;
	private int price_;
	private int freeSpecialOrderConsumedCount_;
	private sc_kPeddlerStatus status_;
	public SCPeddlerModel()
	{
		arrivalTime_ = 0; 
	}
	public SCPeddlerModel(string itemId, int quantiy, int price, bool isSpecialOrder)
	{
		itemId_ = itemId; 
		quantity_ = quantiy;
		price_ = price;
		arrivalTime_ = 0;
	}
	public bool populate (ELMap aMap)
	{
		// Missing keys give an empty item and -1 coins, quantity and arrival; the UI takes these
		// values as no order and regenerates it. The method returns true in every case.
		itemId_ = aMap.getStringValueForKey ("item_meta_id", string.Empty);
		price_ = aMap.getIntValueForKey ("coins", -1);
		quantity_ = aMap.getIntValueForKey ("quantity", -1);
		arrivalTime_ = aMap.getLongLongValueForKey ("arrival_time", -1);
		isSpecialOrder_ = aMap.getBoolValueForKey (Constants.KG_KEY_IS_SPECIAL_ORDER, 0);
		freeSpecialOrderConsumedCount_ = aMap.getIntValueForKey (Constants.KG_KEY_Free_SPECIAL_ORDER_CONSUMED, 0);
		secondlastItem_ = aMap.getStringValueForKey (Constants.KG_KEY_SECOND_LAST_ITEM, string.Empty);
		lastItem_ = aMap.getStringValueForKey (Constants.KG_KEY_LAST_ITEM, string.Empty);
		return true;
	}
	public string getItemId()
	{
		return itemId_;
	}
	public int getQuantity()
	{
		return quantity_;
	}
	public int getPrice()
	{
		return price_;
	}
	public sc_kPeddlerStatus getPeddlerStatus()
	{
		sc_kPeddlerStatus status = sc_kPeddlerStatus.sc_kPeddlerStatusNone;
		long serverTime = VGGameLoader.sharedInstance().getServerTime();
		// Busy from the arrival moment on, Idle before it; e.g. arrival 500 with server time 499
		// is Idle, and the -1 arrival from populate is before any non-negative server time.
		if(serverTime >= arrivalTime_)
		{
			status = sc_kPeddlerStatus.sc_kPeddlerStatusBusy;
		}
		else
		{
			status = sc_kPeddlerStatus.sc_kPeddlerStatusIdle;
		}
		return status;
	}
	public ELMap getMapR ()
	{
		// The keys must match those read in populate for a load to restore the same order.
		ELMap vgMap = base.getMapR (); 
		vgMap.setKeyValue ("item_meta_id", new ELString (itemId_));
		vgMap.setKeyValue ("coins", new ELInt (price_));
		vgMap.setKeyValue ("arrival_time", new ELLong (arrivalTime_));
		vgMap.setKeyValue ("quantity", new ELInt (quantity_));
		vgMap.setKeyValue (Constants.KG_KEY_IS_SPECIAL_ORDER, new ELBool (isSpecialOrder_));
		vgMap.setKeyValue (Constants.KG_KEY_Free_SPECIAL_ORDER_CONSUMED, new ELInt (freeSpecialOrderConsumedCount_));
		vgMap.setKeyValue (Constants.KG_KEY_SECOND_LAST_ITEM, new ELString (secondlastItem_));
		vgMap.setKeyValue (Constants.KG_KEY_LAST_ITEM, new ELString(lastItem_));
		return vgMap;
	}
	public sc_kObjectType getObjectType ()
	{
		return sc_kObjectType.sc_kObjectTypePeddler;
	}
	void setStatus(sc_kPeddlerStatus status)
	{
		status_ = status;
	}
	public long getArrivalTime()
	{
		return arrivalTime_; 
	}
	public void setArrivalTime(long time)
	{
		arrivalTime_ = time;
	}
	public void setItemId(string itemId)
	{
		itemId_ = itemId;
	}
	public void setQuantity(int quantity)
	{
		quantity_ = quantity;
	}
	public void setPrice(int price)
	{
		price_ = price;
	}
	public bool getIsSpecialOrder()
	{
		return isSpecialOrder_;
	}
	public void setIsSpecialOrder(bool specialOrder)
	{
		isSpecialOrder_ = specialOrder;
	}
	public string getLastItem()
	{
		return lastItem_;
	}
	public string getSecondLastItem()
	{
		return secondlastItem_;
	}
	public void setLastItem(string item)
	{
		lastItem_ = item;
	}
	/// <summary>
	/// Set from the old last item before setLastItem, which keeps a two-item history.
	/// </summary>
	public void setSecondLastItem(string item)
	{
		secondlastItem_ = item;
	}
	public int getSpecialOrderConsumedCount()
	{
		return freeSpecialOrderConsumedCount_;
	}
	public void setSpecialOrderConsumedCount(int count)
	{
		freeSpecialOrderConsumedCount_ = count;
	}
	/// <summary>
	/// Each call uses up one free special order; SCPeddlerManager.getFreeSpecialOrderAvailable
	/// subtracts this count from the configured total.
	/// </summary>
	public void specialOrderConsumed()
	{
		freeSpecialOrderConsumedCount_++;
	}
	
}
