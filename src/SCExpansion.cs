/// <summary>
/// Models an expansion area on the grid that loads and serializes only the base object's fields,
/// always draws the same transparent-layer image, and takes its object type from its store item's
/// catalog entry on each call.
/// </summary>
public class SCExpansion : SCObject {

	public SCExpansion ()
	{
	}

	public SCExpansion(string clientId, GridPoint loc, string key, sc_kObjectType type):base(clientId, loc, key, type){
	}


	public override bool populate (ELMap aMap)
	{
		if (base.populate (aMap) == false)
		{
			return false;
		}
		return true;
	}

	public override string getImagesPath (sc_kObjectOrientation pOrientation)
	{
		return "Common/coinsGemsTransparentLayer";
	}
	
	public SCVGExpansionItem getMetaModel()
	{
		return (SCVGExpansionItem)getVGObject();
	}
	
	public override string getAsJSON()
	{
		// Closes the JSON object the base serializer leaves open.
		string json=base.getAsJSON()+"}";
		return json;
	}

	public override sc_kObjectType getObjectType ()
	{
		SCVGGridItem vgItem=(SCVGGridItem)VGObject.getObjectForKey(getStoreKey());
		return vgItem.getType();
	}
}
