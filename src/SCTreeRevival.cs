/// <summary>
/// Holds one tree-revival help record on top of SCHelpModel: getMapR and populate defer wholly to
/// the base, and getObjectType tags it as a tree revival. getSendGiftDataR wraps a one-unit
/// voucher, addressed from the current user's id and name to this record's helper id, under the
/// voucher key. The other request builders return empty maps.
/// </summary>
public class SCTreeRevival : SCHelpModel
{
	public SCTreeRevival()
	{
	}
	
	public new ELMap getMapR()
	{
		ELMap dict = base.getMapR();
		return dict;
	}
	
	
	public bool populate(ELMap aMap)
	{
		return base.populate(aMap);
	}
	
	private sc_kObjectType getObjectType()
	{
	    return sc_kObjectType.sc_kObjectTypeTreeRevival;
	}
	
	private ELMap getSendGiftDataR()
	{
		SCUser user = SCGameState.sharedGameState(true).getUser();
		ELMap dict = new ELMap();
		ELMap voucherData = new ELMap();
		voucherData.setKeyValue(GConstants.kG_KEY_VOUCHER_AMOUNT, new ELInt(1));
		voucherData.setKeyValue(GConstants.kG_KEY_RECEIVER_ID, new ELString(getHelperID()));
		voucherData.setKeyValue(GConstants.kG_KEY_SENDER_ID, new ELString(user.getUserId()));
		voucherData.setKeyValue(GConstants.kG_KEY_SENDER_NAME, new ELString(user.getUserName()));
		dict.setKeyValue(GConstants.kG_KEY_VOUCHER, voucherData);
		return dict;
	}
	
	private ELMap getHelpRequestDataR()
	{
		ELMap dict = new ELMap();
		return dict;
	}
	
	private ELMap getCancelRequestDataR()
	{
		ELMap dict = new ELMap();
		return dict;
	}
	
	private ELMap getHelpNeighbourDataR()
	{
		ELMap dict = new ELMap();
		return dict;
	}
}
