/*
 * Holds one inventory entry, an item client id with a count, and converts it to and from a map and
 * a short JSON string. populate rejects a map whose id or count equals the shared default value.
 */
using UnityEngine;

public class SCInventoryItemModel : ELObject
{
	private string clientId_;

	private int count_;

	public SCInventoryItemModel()
	{
	}

	public SCInventoryItemModel(string key, int pCount)
	{
		this.clientId_ = key;
		this.count_ = pCount;
	}

	public int getCount()
	{
		return this.count_;
	}

	public void setCount(int pCount)
	{
		this.count_ = pCount;
	}

	public bool populate(ELMap aMap)
	{
		this.clientId_ = aMap.getStringValueForKey(GConstants.kG_KEY_CLIENT_ID, GConstants.kG_DEFAULT_STRING_VAL);
		if (this.clientId_ == GConstants.kG_DEFAULT_STRING_VAL)
		{
			return false;
		}
		// The default int doubles as the "missing" marker, so a stored count equal to it is
		// rejected as well.
		int intValueForKey = aMap.getIntValueForKey(GConstants.kG_KEY_COUNT, GConstants.kG_DEFAULT_INT_VAL);
		if (intValueForKey == GConstants.kG_DEFAULT_INT_VAL)
		{
			return false;
		}
		this.setCount(intValueForKey);
		return true;
	}

	public string getClientId()
	{
		return this.clientId_;
	}

	public ELMap getMapR()
	{
		this.verifyHack();
		ELMap map = new ELMap();
		map.setKeyValue(GConstants.kG_KEY_CLIENT_ID, new ELString(this.clientId_));
		map.setKeyValue(GConstants.kG_KEY_COUNT, new ELInt(this.count_));
		return map;
	}

	public string getAsJSON()
	{
		// Builds the JSON by concatenation: id abc with count 3 gives {"cid":"abc","count":3}.
		string text = "{\"cid\":\"" + this.clientId_ + "\",\"count\":" + this.count_ + "}";
		return text;
	}

	private int getHashCode()
	{
		string text = this.count_.ToString();
		return -1;
	}

	private void verifyHack()
	{
	}
}
