/// <summary>
/// Holds one maker order (client, meta and maker ids, order position and boost factor) and converts
/// it to and from ELMap and JSON text. populate fails when cid, maker_id or meta_id is empty or
/// order_id is missing, and defaults boostUpFactor to 1. Fields read before a failing check stay
/// overwritten.
/// </summary>
public class SCMakerOperationModel : ELObject
{
	private string clientId_;

	private string metaId_;

	private string makerId_;

	private int orderId_;

	private int boostUpFactor_;

	private int count_;

	public SCMakerOperationModel()
	{
		clientId_ = string.Empty;
		orderId_ = 0;
		makerId_ = string.Empty;
		metaId_ = string.Empty;
		boostUpFactor_ = 1;
		count_ = 0;
	}

	public bool populate(ELMap aMap)
	{
		if (aMap == null)
		{
			return false;
		}
		clientId_ = aMap.getStringValueForKey("cid", string.Empty);
		if (clientId_ == string.Empty)
		{
			return false;
		}
		// -1 is the missing marker, so an order_id of 0 is accepted.
		orderId_ = aMap.getIntValueForKey("order_id", -1);
		if (orderId_ == -1)
		{
			return false;
		}
		makerId_ = aMap.getStringValueForKey("maker_id", string.Empty);
		if (makerId_ == string.Empty)
		{
			return false;
		}
		metaId_ = aMap.getStringValueForKey("meta_id", string.Empty);
		if (metaId_ == string.Empty)
		{
			return false;
		}
		boostUpFactor_ = aMap.getIntValueForKey("boostUpFactor", 1);
		return true;
	}

	public int getBoostUpFactor()
	{
		return boostUpFactor_;
	}

	public string getClientId()
	{
		return clientId_;
	}

	public string getMakerId()
	{
		return makerId_;
	}

	public string getMetaId()
	{
		return metaId_;
	}

	public int getOrderId()
	{
		return orderId_;
	}

	public void setOrderId(int orderId)
	{
		orderId_ = orderId;
	}

	public void setBoostUpFactor(int factor)
	{
		boostUpFactor_ = factor;
	}

	public ELMap getMapR()
	{
		ELMap map = new ELMap();
		map.setKeyValue("cid", new ELString(clientId_));
		map.setKeyValue("meta_id", new ELString(metaId_));
		map.setKeyValue("maker_id", new ELString(makerId_));
		map.setKeyValue("order_id", new ELInt(orderId_));
		map.setKeyValue("boostUpFactor", new ELInt(boostUpFactor_));
		return map;
	}

	public string getAsJSON()
	{
		// Built by concatenation, with ids quoted and numbers bare; e.g. order 2 and boost 1 end
		// the text with "order_id":2,"boostUpFactor":1}.
		string result = "{\"cid\":\"" + clientId_ + "\",\"meta_id\":\"" + metaId_ + "\",\"maker_id\":\"" + makerId_ + "\",\"order_id\":" + orderId_ + ",\"boostUpFactor\":" + boostUpFactor_ + "}";
		return result;
	}
}
