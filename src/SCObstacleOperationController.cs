/*
 * Returns an "Inputs" map whose single entry links the selected obstacle's operation key to that
 * key's thumbnail path.
 */
using UnityEngine;

public class SCObstacleOperationController : ELObject {
    private ELMap returnable_;

	public SCObstacleOperationController()
	{
    	returnable_ = null;
	}
	private void populateInputOperations() {
		// The map is created before the null checks, so a missing selection or model still yields
		// a non-null map without "Inputs".
		if (returnable_ == null) {
			returnable_ = new ELMap();
		}
		ELMap idle_items_ = new ELMap();
		
		SCUIObject selectedObject_ = SCMainController.sharedMainController(true).selectedObject_;
		if (selectedObject_ == null) {
			return;	
		}
		SCObject object_x = selectedObject_.getobjectModel();
		
		if (object_x == null) {
			return;	
		}	
		SCVGObstacleItem vgObject_ = (SCVGObstacleItem)object_x.getVGObject();
		
		string outputKey = vgObject_.getOperations().getKey();
		string imagePath = SCUtil.getThumnailImagePath(outputKey);
		idle_items_.setKeyValue(outputKey, new ELString(imagePath));
		returnable_.setKeyValue("Inputs", idle_items_);
	}

	public ELMap getOperationItems()
	{
		populateInputOperations();
		return returnable_;
	}
}
