/*
 * Singleton grid controller that lets several pets share one grid cell. When a move targets a
 * point that the base grid already occupies, the moved object is recorded in alreadyStoredObjects_
 * instead of the base grid. Clearing a point promotes one of those stored objects into the base
 * grid, if there is one. For touch lookup it gathers objects in a window around the model point
 * sorted by zIndex, takes the first whose touch area contains the pixel point, and then compares
 * that pick with the shared base controller's pick by sprite sortingOrder.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class SCPetsGridController : SCGridController {	
	
	/// <summary>
	/// Outer key is the point as "x_y", inner key is the model's client id; created on first
	/// addition, and emptied inner maps are kept.
	/// </summary>
	private Dictionary<string, Dictionary<string, SCUIObject>> alreadyStoredObjects_;
	private static SCPetsGridController shared_instance = null;
	
	/// <summary>
	/// The touch window runs from -1 to these values on each axis, so 1 and 1 give a 3x3 block of
	/// cells.
	/// </summary>
	private int SC_PET_TOUCH_WINDOW_HEIGHT = 1;
	private int SC_PET_TOUCH_WINDOW_WIDTH = 1 ;
	
	private SCPetsGridController () {
		alreadyStoredObjects_ = null;
	}
	
	
	public static SCPetsGridController sharedSCPetsGridController() {
		if (shared_instance == null) {
			shared_instance = new SCPetsGridController();
		}
		return shared_instance;
	}
		
	public void moveSCUIObjectInObjectAreaGrid(string objClientId, GridPoint fromLocation, GridPoint toLocation) {
		
		// An empty id or a move to the same point does nothing.
		if (objClientId == string.Empty)
		{
			return;
		}
		
		if (fromLocation.x == toLocation.x && fromLocation.y == toLocation.y) {
			return;	
		}
	
		// A stored (overflow) object at the source is removed from the store and placed at the
		// destination; otherwise the base grid occupant is taken, its cell cleared, and then
		// placed.
		SCUIObject uiObj = getAlreadyStoredObjectAtPoint(fromLocation, objClientId);
		if (uiObj != null) {
			
			GridSize uiObjectSize = uiObj.getObjectSize();
			
			updateAlreadyStoredObjects(uiObj, false, fromLocation);
			
			updateObjectAreaGrid(uiObj, new GridPoint(toLocation.x, toLocation.y), uiObjectSize);
		}else {
			uiObj = getUIObjectAtModelPoint(fromLocation);			
			
			if (!uiObj) {
				return;
			}
				
			GridSize uiObjectSize = uiObj.getObjectSize();
			
			// Passing null clears the point, or promotes a stored object there, before the move.
			updateObjectAreaGrid(null, new GridPoint(fromLocation.x, fromLocation.y), uiObjectSize);
			updateObjectAreaGrid(uiObj, new GridPoint(toLocation.x, toLocation.y), uiObjectSize);
		}
	}
	
	private void updateObjectAreaGrid(SCUIObject obj, GridPoint point, GridSize size){
		
		// With a null object, a stored object at the point takes over the base grid cell and
		// leaves the store; only if none exists is the cell set to null.
		if (obj == null) {
			// An empty id makes the lookup return the first id stored at that point.
			SCUIObject objectStored =getAlreadyStoredObjectAtPoint(point, string.Empty);
			if(objectStored != null) {
				updateAlreadyStoredObjects(objectStored,false,point);
				base.updateObjectAreaGrid(objectStored, point, size);
			}else {
				base.updateObjectAreaGrid(obj, point, size);
			}
			
			return ;
		}
		
		// If the destination already has a base grid occupant, obj goes into the overflow store
		// instead of replacing it.
		SCUIObject uiObject = getUIObjectAtModelPoint(point);
		if(uiObject) {
			updateAlreadyStoredObjects(obj,true,point);
		}else {
			base.updateObjectAreaGrid(obj, point, size);
		}		
	}
	
	public SCUIObject findObjectInGridTouchWindowNearModelPointAndTouchPoint(GridPoint modelPoint,Vector2 pixelPoint)
	 {
		List<SCUIObject> listObjUI =  getSortedUIObjectsInGridTouchWindowNearModelPointR(modelPoint);
 		// No object in the window means the base controller's answer is used unchanged.
 		if(listObjUI == null){
			return SCGridController.sharedSCGridController().findObjectInGridTouchWindowNearModelPointAndTouchPoint(modelPoint, pixelPoint);
		}
 		int length = listObjUI.Count;
		SCUIObject objUI = null;
		SCUIObject retObj = null;
		for (int i = 0; i < length; i++) {
			objUI = (SCUIObject) listObjUI[i];
			// The second test checks a point 25 pixels higher in y.
			if (objUI.isMyTouch(pixelPoint) || objUI.isMyTouch(new Vector2(pixelPoint.x, pixelPoint.y + 25))) 
			{
				retObj = objUI;
				break;
			}
		}
		
		SCUIObject retNbr = SCGridController.sharedSCGridController().findObjectInGridTouchWindowNearModelPointAndTouchPoint(modelPoint, pixelPoint);
		
		// && binds tighter than ||: the base pick wins when nothing matched here, or when it is
		// non-null and its sortingOrder is strictly higher.
		if (retObj == null || (bool)retNbr && retNbr.GetComponent<SpriteRenderer>().sortingOrder > retObj.GetComponent<SpriteRenderer>().sortingOrder){
			return retNbr;
		}
		return retObj;


	}
	private List<SCUIObject> getSortedUIObjectsInGridTouchWindowNearModelPointR(GridPoint modelPoint)
	{
		List<SCUIObject> sortedUiObjectsArray = null;

		// Offsets run from the window size down to -1, so sizes of 1 visit offsets 1, 0, -1 on
		// each axis.
		for (int i = SC_PET_TOUCH_WINDOW_WIDTH; i >= -1; i--) {
			for (int j = SC_PET_TOUCH_WINDOW_HEIGHT; j >= -1; j--) {
				GridPoint mPToCheck = new GridPoint(modelPoint.x + i, modelPoint.y + j);
				
				SCUIObject	uiObjectToCheck = null;
				
				uiObjectToCheck = getUIObjectAtModelPoint(mPToCheck);
				if((bool)uiObjectToCheck)
				{		
					if (sortedUiObjectsArray == null){	sortedUiObjectsArray = new List<SCUIObject>();}
						// An object covering several cells in the window is added once.
						if (sortedUiObjectsArray.IndexOf(uiObjectToCheck) == -1)
						{//not contained yet
							addObjectAccordingToZIndex(sortedUiObjectsArray,uiObjectToCheck);
						}						
					
					
				}
			}
		}
		
		return sortedUiObjectsArray;
	}
	
	/// <summary>
	/// Keeps the list in descending zIndex; a new object goes before the first element whose zIndex
	/// is not larger, e.g. inserting 3 into [5, 3, 1] gives [5, 3(new), 3, 1].
	/// </summary>
	private void addObjectAccordingToZIndex(List<SCUIObject> array ,SCUIObject object1){
		int	length = array.Count;
		if (length == 0){array.Add(object1);return;}//add it, if array is empty
		
		int i = 0;
		for(;i < length; i++){		
			if(object1.zIndex_ >= array[i].zIndex_){
				break;
			}	
		}
		array.Insert(i,object1);
	}		
	
	private SCUIObject getAlreadyStoredObjectAtPoint(GridPoint modelPoint, string objClientId) {
		
		if (alreadyStoredObjects_ == null) {
			return null;
		}
		
		Dictionary<string, SCUIObject> returnedObject;
		alreadyStoredObjects_.TryGetValue(modelPoint.x+"_"+modelPoint.y, out returnedObject);
		
		SCUIObject returnObj;
		if(returnedObject == null){
			return null;
		}
		
		var keys = returnedObject.Keys;
		if (keys == null || keys.Count <= 0) {
			return null;
		}
		
		// Without an id, the first key in the inner dictionary's enumeration order is used.
		if (objClientId == string.Empty) {
			string tKey = keys.First();
			if (tKey == null) {
				return null;
			}
			
			objClientId = tKey;
		}
		
		// Leaves returnObj null when the id is not stored at this point.
		returnedObject.TryGetValue(objClientId, out returnObj);
		return returnObj;
	}
	
	private void updateAlreadyStoredObjects(SCUIObject obj, bool isAddition, GridPoint point) {
		
		if (obj == null) {
			return;
		}
		
		if (alreadyStoredObjects_ == null) {
			alreadyStoredObjects_ = new Dictionary<string, Dictionary<string, SCUIObject>>();
		}
		
		string tClientId = obj.modelObject_.getClientId();
		string tModelPoint = point.x + "_" + point.y;
		
		Dictionary<string, SCUIObject> property;
		alreadyStoredObjects_.TryGetValue(tModelPoint, out property);
		
		
		if (isAddition && property == null) {
			Dictionary<string, SCUIObject> dic_ = new Dictionary<string,SCUIObject>();
			dic_.Add(tClientId, obj);
			alreadyStoredObjects_.Add(tModelPoint, dic_);
		}else if (property != null) {
			if (isAddition) {
				// Dictionary.Add throws if this client id is already recorded at the point.
				property.Add(tClientId, obj);
			}else {
				// Removing the last id leaves an empty inner map, which the lookup treats as no
				// stored object.
				property.Remove(tClientId);
			}			
		}
	}
}
