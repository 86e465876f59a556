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
}
