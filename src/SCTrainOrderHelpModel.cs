/// <summary>
/// Help request for a train order; every payload is built from its own SCHelpModel fields.
/// </summary>
public class SCTrainOrderHelpModel : SCHelpModel
{
	public SCTrainOrderHelpModel()
	{
	}

	/// <summary>
	/// Serialises the inherited fields: session number, client id, helper id, help status as an
	/// int, and the helper's social id and name.
	/// </summary>
	public override ELMap getMapR()
	{
		ELMap map = new ELMap();
		map.setKeyValue("session_num", new ELInt(sessionNum_));
		map.setKeyValue("cid", new ELString(clientID_));
		map.setKeyValue("helper_id", new ELString(helperID_));
		map.setKeyValue("help_status", new ELInt((int)helpStatus_));
		map.setKeyValue("helper_facebook_id", new ELString(helperFbId_));
		map.setKeyValue("helper_name", new ELString(helperName_));
		return map;
	}

	public override bool populate(ELMap aMap)
	{
		return base.populate(aMap);
	}

	public sc_kObjectType getObjectType()
	{
		return sc_kObjectType.sc_kObjectTypeTrainHelpModel;
	}

	public override ELMap getSendGiftDataR()
	{
		// Gift of one voucher from the current user to this request's helper, wrapped under
		// "voucher".
		SCUser user = SCGameState.sharedGameState().getUser();
		ELMap map = new ELMap();
		ELMap voucherMap = new ELMap();
		voucherMap.setKeyValue(GConstants.kG_KEY_VOUCHER_AMOUNT, new ELInt(1));
		voucherMap.setKeyValue(GConstants.kG_KEY_RECEIVER_ID, new ELString(getHelperID()));
		voucherMap.setKeyValue(GConstants.kG_KEY_SENDER_ID, new ELString(user.getUserId()));
		map.setKeyValue("voucher", voucherMap);
		return map;
	}

	public override ELMap getHelpRequestDataR()
	{
		ELMap map = new ELMap();
		// The help request carries only the order's client id.
		map.setKeyValue("cid", new ELString(getClientID()));
		return map;
	}

	public override ELMap getCancelRequestDataR()
	{
		// Full order map plus train_order_cid, which repeats the client id under another key.
		ELMap map = getMapR();
		map.setKeyValue("train_order_cid", new ELString(getClientID()));
		return map;
	}

	/// <summary>
	/// Wraps this order map under train_orders, tagged with the user id of the neighbour being
	/// visited as helped_uid.
	/// </summary>
	public override ELMap getHelpNeighbourDataR()
	{
		SCGameState gameState = SCGameState.sharedGameState();
		string userId = gameState.getNeighborUser().getUserId();
		ELMap map = new ELMap();
		ELMap orderMap = getMapR();
		map.setKeyValue("helped_uid", new ELString(userId));
		map.setKeyValue("train_orders", orderMap);
		return map;
	}
}
