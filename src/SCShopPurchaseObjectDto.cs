/// <summary>
/// Carries a shop purchase through the resource check: the product being bought, its object type
/// and the grid point it was dropped on. SCMainController creates it on its own GameObject and
/// destroys it when the purchase is confirmed or dropped.
/// </summary>
public class SCShopPurchaseObjectDto : SCLayer
{
	private VGObject vgObject_;
	private sc_kObjectType objectType_;
	private GridPoint location_;

	public void Initialize(VGObject vgObject, sc_kObjectType objectType, GridPoint location)
	{
		vgObject_ = vgObject;
		objectType_ = objectType;
		location_ = location;
	}

	/// <summary>
	/// When the shortfall was bought, the proposed object is placed on the drop point as paid for;
	/// otherwise it is dropped with this record.
	/// </summary>
	public override void resourceNeededCallback(bool result, int gemUsed)
	{
		SCMainController mc = SCMainController.sharedMainController();
		if (result)
		{
			mc.applyCurrentActionOnTouchesEndAfterMoveAtModelPoint(location_, true);
			return;
		}
		mc.proposedObject_.removeBorders();
		mc.removeObjectHighlightOnConfirmPosition();
		mc.removeProposedObject();
		mc.proposedObject_ = null;
		mc.setPurchaseObjInfo(null);
		Destroy(gameObject);
	}
}
