using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class SCGridController : ELObject
{
	/// <summary>
	/// A grid slot holds the same object reference for every tile that object covers. A null slot
	/// means the tile is free in this grid.
	/// </summary>
	public SCUIObject[,] objectGrid_ = new SCUIObject[71, 71];
	private static SCGridController shared_instance;
	/// <summary>
	/// Caches the last tile that was probed by touch and whether an object was found there, so
	/// repeated misses on one tile return early.
	/// </summary>
	private GridPoint lastModelPoint_;
	private bool lastModelPointResult_;
	private int SC_TOUCH_WINDOW_HEIGHT = 4;
	private int SC_TOUCH_WINDOW_WIDTH = 4;
	private int SC_FENSE_WINDOW_HEIGHT = 3;
	private int SC_FENSE_WINDOW_WIDTH = 3;

	public SCGridController ()
	{
		lastModelPointResult_ = false;
		lastModelPoint_ = new GridPoint (-1, -1);
	}

	public static SCGridController sharedSCGridController ()
	{
		if (shared_instance == null) {
			shared_instance = new SCGridController ();
		}
		return shared_instance;
	}

	// Iterates through all points of the object to remove it from the object grid.
	public void removeObject (SCObject obj)
	{
		int offset = 1;
		
		GridPoint point = obj.getLocation ();
		GridSize gridSize = obj.getSize ();
		GridPoint gridPoint = new GridPoint (point.x - gridSize.width + offset, 
		                                     point.y - gridSize.height + offset);

		if (!SCSettings.isModelPointValid (gridPoint) || !SCSettings.isModelPointValid (point)) {
			return;
		}
		
		// Object is removed column wise. Removes it from the object grid.
		for (int i = point.x; i >= gridPoint.x; i--) {
			for (int j = point.y; j >= gridPoint.y; j--) {
				SCUIObject gridObject = objectGrid_ [i, j];
			
				if (gridObject != null) {
					// If the object being deleted is selected object in gamecontroller
					if (SCMainController.sharedMainController (true).selectedObject_ == gridObject) {
						SCMainController.sharedMainController (true).selectedObject_ = null;
					}
					// Destroys its gameobject and stops all associated Coroutines
					gridObject.StopAllCoroutines ();
					SCMainController.sharedMainController (true).Destroy1 (gridObject.gameObject);
				}
				// Removes the UI object from the object grid.
				objectGrid_ [i, j] = null;
			}
		}
	}

	// This function initialises the object grid.
	private void initializeGridObjects ()
	{
		for (int i = 0; i < 71; i++) {
			for (int j = 0; j < 71; j++) {
				// Every point in the grid is initialised to null.
				objectGrid_ [i, j] = null;
			}
		}
	}

	// This function moves the selected UI Object from one grid point to another.
	// It first removes the object from being in the initial position, then places the object in new position.
	public void moveSCUIObjectInObjectAreaGrid (GridPoint fromLocation, GridPoint toLocation)
	{
		if (fromLocation.x == toLocation.x && fromLocation.y == toLocation.y) {
			return;
		}
		
		SCUIObject uiObject = getUIObjectAtModelPoint (fromLocation);
		
		if (uiObject == null) {
			return;
		}
		
		GridSize objectSize = uiObject.getObjectSize ();
		updateObjectAreaGrid (null, new GridPoint (fromLocation.x, fromLocation.y), objectSize);
		updateObjectAreaGrid (uiObject, new GridPoint (toLocation.x, toLocation.y), objectSize);
	}

	// Iterate though all points for the object, starting from the point of collision.
	public void updateObjectAreaGrid (SCUIObject obj, GridPoint point, GridSize size)
	{
		int offset = 1;
		GridPoint gridPoint = new GridPoint (point.x - size.width + offset, 
		                                     point.y - size.height + offset);
		
		if (!SCSettings.isModelPointValid (gridPoint) || !SCSettings.isModelPointValid (point)) {
			return;
		}
	
		// Check object presence in all corners of its area according to the point of collision column wise.
		for (int i = point.x; i >= gridPoint.x; i--) {
			for (int j = point.y; j >= gridPoint.y; j--) {
				SCUIObject gridObject = objectGrid_ [i, j];
				if (gridObject != null) {
					GridManager.instance.SetTileStatus (i, j, false);
				}
				
				// Remove the object from the grid point.
				objectGrid_ [i, j] = null;
				
				if (obj != null) {
					//Set the new object in the grid
					objectGrid_ [i, j] = obj;
					
					GridManager.instance.SetTileStatus (i, j, true);
				}
			}
		}
	}

	// Finds the UI Object at a particular GridPoint.
	public SCUIObject getUIObjectAtModelPoint (GridPoint point)
	{
		if (point.x < 0 || point.x >= 71 || point.y < 0 || point.y >= 71) {
			return null;
		}
		
		int i = point.x; 
		int j = point.y; 
		
		SCUIObject uiObject = objectGrid_ [i, j];
		return uiObject;
	}

	// This function finds an available grid point in the object area grid.
	public GridPoint getAvailableModelPointInObjectAreaGrid (bool ignoreExpansion, bool getRandom, ELMap restrictedPoints)
	{
		ELMap expansionPoints = null;
		// Array holds all available points after considering restricted points.
		ELArray availablePointsArrayR = new ELArray ();
		// If expansion points are to be left out.
		if (ignoreExpansion) {
			// Gets the expansion points map.
			expansionPoints = SCExtendedGridController.sharedSCExtendedGridController ().getExpansionAreaGridPointsMapR ();
		}
	
		bool isAvailablePoint = false;
		bool isExpansionPoint = false;
		bool isRestrictedPoint = false;
		
		// Iterate over all grid points in grid.
		for (int i = 0; i < 71; i++) {
			for (int j = 0; j < 71; j++) {
				if (objectGrid_ [i, j] == null) {

					// If expansion points are to be left out.
					if (ignoreExpansion) {
						string key = i + "_" + j;
						isExpansionPoint = expansionPoints.getBoolValueForKey (key, 0);
					}

					// If there are any restricted points.
					if (restrictedPoints != null) {
						isRestrictedPoint = restrictedPoints.getBoolValueForKey (i + "_" + j, 0);
					}

					// Checks if the point needs to be added into the available points array.
					isAvailablePoint = !isExpansionPoint && !isRestrictedPoint;
					
					if (isAvailablePoint) {
						ELMap point = new ELMap ();
						point.setKeyValue ("pos_x", new ELInt (i));
						point.setKeyValue ("pos_y", new ELInt (j));
						availablePointsArrayR.addValue (point);
					}
				}
			}
		}
		
		// Throws or misbehaves when no tile is available, because index 0 is read from an empty
		// array.
		int index = 0;
		if (getRandom) {
			// Finds a random point from the available point array.
			int range = availablePointsArrayR.count () - 1;
			// The range upper bound is count-1 so the drawn index stays inside the array. The
			// third argument of 123 is passed as given.
			index = SCUtil.getRandomNumberInRange (0, range, 123);
		}
		// Gets the map which has value for the index.
		ELMap map = (ELMap)availablePointsArrayR.getValueAtIndex (index);
		int posXx = map.getIntValueForKey ("pos_x", 0);
		int posY = map.getIntValueForKey ("pos_y", 0);
		
		// Returns the actual gridpoint for the available point.
		GridPoint gridPoint = new GridPoint (posXx, posY);
		return gridPoint;
	}

	
	// Function checks whether the selected object can be allowed to be moved to the grid point.
	public bool isValidLocationToMove (GridPoint modelPoint, SCUIObject obj)
	{
		GridSize gridSize = obj.getObjectSize ();
		int offset = 1;

		GridPoint gridPoint = new GridPoint (modelPoint.x - gridSize.width + offset, modelPoint.y - gridSize.height + offset);
		
		// Check points for validitiy. Points are valid if they are inside the grid.
		if (!SCSettings.isModelPointValid (modelPoint) || !SCSettings.isModelPointValid (gridPoint)) {
			return false;
		}

		for (int x = modelPoint.x; x >= gridPoint.x; x--) {
			for (int y = modelPoint.y; y >= gridPoint.y; y--) {
				// Check if Road is underneath.
				if (SCSettings.isModelPointOnRoadPath (new GridPoint (x, y))) {
					return false;
				}
				// Check if there is an Object under the existing object.
				SCUIObject gridObject = objectGrid_ [x, y];
				if (gridObject != null && obj != gridObject) {
					return false;
				}
			}
		}
		return true;
	}
	
	public SCUIObject findObjectInGridTouchWindowNearModelPointAndTouchPoint (GridPoint modelPoint, Vector2 pixelPoint)
	{
		// A tile that found nothing last time is not searched again until the touch moves to
		// another tile.
		if (lastModelPointResult_ == false && modelPoint.x == lastModelPoint_.x && modelPoint.y == lastModelPoint_.y) {
			return null;
		}
		
		lastModelPointResult_ = false;
		lastModelPoint_ = new GridPoint (modelPoint.x, modelPoint.y);
		SCUIObject res = null;
		res = SCExtendedGridController.sharedSCExtendedGridController ().getUIObjectAtModelPoint (modelPoint);
		
		// Expansion areas take the touch straight away and skip the per-pixel test.
		if (res) {
			lastModelPointResult_ = true;
			if (res.getObjectType () == sc_kObjectType.sc_kObjectTypeExpansion) {
				return res;
			}
		}
		
		List<SCUIObject> uiobjects = getSortedUIObjectsInGridTouchWindowNearModelPointR (modelPoint);
		// iterate through uiobjects...then check isMyTouch
		
		if (uiobjects == null) {
			return null;
		}
		
		int uiObjectCount = uiobjects.Count;
		SCUIObject uiObject = null;
		SCUIObject candidateUIObject = null;
		
		for (int i = 0; i < uiObjectCount; i++) {
			uiObject = (SCUIObject)uiobjects [i];
			// Also tests 25 pixels lower, so touches slightly above an object's sprite still hit
			// it.
			if (uiObject.isMyTouch (pixelPoint) || uiObject.isMyTouch (new Vector2 (pixelPoint.x, pixelPoint.y - 25))) {
				candidateUIObject = uiObject;
				break;
			}
		}
		
		// if we got a valid uiobject grid is to be marked now...else let it be cached...
		if (candidateUIObject != null) {
			lastModelPointResult_ = true;
		}
		
		return candidateUIObject;
	}

	// This function gets all the UI objects in a touch window
	// It finds objects in a window, sorts this array in z axis.
	public List<SCUIObject> getSortedUIObjectsInGridTouchWindowNearModelPointR (GridPoint modelPoint)
	{
		List<SCUIObject> array = null;

		// Gets all the UI objects in the window.
		for (int i = SC_TOUCH_WINDOW_WIDTH; i >= -1; i--) {
			for (int j = SC_TOUCH_WINDOW_HEIGHT; j >= -1; j--) {
				// Passes the gridpoint and returns whatever object is present there.
				GridPoint gridPoint = new GridPoint (modelPoint.x + i, modelPoint.y + j);
				SCUIObject gridObject = null;
				gridObject = SCExtendedGridController.sharedSCExtendedGridController ().getUIObjectAtModelPoint (gridPoint);
				if (gridObject) {
					// In case the array is null.
					if (array == null) {
						array = new List<SCUIObject> ();
					}
					// In case object is not present in the array.
					if (array.IndexOf (gridObject) == -1) {
						// Adds the UI object into the array according to its zIndex_.
						addObjectAccordingToZIndex (array, gridObject);
					}
				}
			}
		}
		return array;
	}

	// This function adds the given object into the input array according to the output z index.
	private void addObjectAccordingToZIndex (List<SCUIObject> array, SCUIObject object1)
	{
		int arrayCount = array.Count;
		
		if (arrayCount == 0) {
			array.Add (object1);
			return;
		}
		
		int index = 0;
		for (index = 0; index < arrayCount; index++) {
			SCUIObject obj = (SCUIObject)array [index];
			if (object1.zIndex_ >= obj.zIndex_) {
				break;
			}
		}
		
		array.Insert (index, object1);
	}

	// This function finds all the fence objects in the window with gridpoint of fence at the center.
	public Dictionary<sc_kFencePosition,SCUIObject> findDecorationsForKeyInGridTouchWindowNearModelPointR (SCUIDecoration self, GridPoint modelPoint, string storeKey)
	{
		Dictionary<sc_kFencePosition,SCUIObject> array = null;
		for (int i = 0; i < SC_FENSE_WINDOW_WIDTH; i++) {
			for (int j = 0; j < SC_FENSE_WINDOW_HEIGHT; j++) {
		
				// Gets the corresponding fence position from the window.
				sc_kFencePosition position = getFencePosition (i, j);
				if (position != sc_kFencePosition.sc_kFencePositionNone) {
					SCUIObject uiObject = null;
					GridPoint gridPoint = new GridPoint (modelPoint.x + (i - 1), modelPoint.y + (j - 1));
				
					SCUIObject proposedObject = SCMainController.sharedMainController (true).proposedObject_;
					// If there is a proposed object at this grid point, it is used.
					if (proposedObject && proposedObject.getCurrentLocation ().x == gridPoint.x && proposedObject.getCurrentLocation ().y == gridPoint.y) {
						uiObject = proposedObject;
					} else {
						// Otherwise the grid is got at the normal way.
						uiObject = getUIObjectAtModelPoint (gridPoint);
						// Any object which is proposed but was rejected and put back to grid, does not need to be considered.
						if (uiObject && (uiObject == proposedObject)) {
							if (proposedObject.getCurrentLocation ().x != uiObject.getObjectLocation ().x || proposedObject.getCurrentLocation ().y != uiObject.getObjectLocation ().y) {
								uiObject = null;
							}
						}
					}
					
					if (uiObject && uiObject != self && !uiObject.getIsDeleted ()) {
						// Only objects with the same storeKey are collected.
						string theStoreKey = uiObject.getobjectModel ().getStoreKey ();
						if (theStoreKey.Equals(storeKey)) {
							if (array == null) {
								array = new Dictionary<sc_kFencePosition,SCUIObject> ();
							}
							
							// Each position comes from a distinct (i,j) cell, so no key repeats
							// within one call.
							array.Add (position, uiObject);
						}
					}
				}
			}
		}
		return array;
	}

	// This function gets the fence position depending on the matrix point.
	private sc_kFencePosition getFencePosition (int i, int j)
	{
		// Cell index is row-major over the 3x3. The centre and corners only count if the enum
		// happens to define them, which gives them Top, Left, Right or Bottom; any other value
		// maps to None.
		int position = j * SC_FENSE_WINDOW_WIDTH + i;
		switch ((sc_kFencePosition)position) {
		case sc_kFencePosition.sc_kFencePositionTop:
			return sc_kFencePosition.sc_kFencePositionTop;
		case sc_kFencePosition.sc_kFencePositionLeft:
			return sc_kFencePosition.sc_kFencePositionLeft;
		case sc_kFencePosition.sc_kFencePositionRight:
			return sc_kFencePosition.sc_kFencePositionRight;
		case sc_kFencePosition.sc_kFencePositionBottom:
			return sc_kFencePosition.sc_kFencePositionBottom;
		default:
			return sc_kFencePosition.sc_kFencePositionNone;
		}
	}

	// This function checks if the GridPoint is empty.
	public bool getIsValidAndEmptyPoint (GridPoint point, bool ignoreGridObjects = false)
	{
		if (point.x < 0 || point.x >= 71 || point.y < 0 || point.y >= 71) {
			return false;
		}
		
		bool truckMode = SCOrderTruck.sharedInstance ().getIsTruckAvailable ();
		if (!ignoreGridObjects && truckMode) {
			GridPoint truckPoint = SCOrderTruck.sharedInstance ().getTruckStopPoint ();
			// Blocks a 4x1 strip next to the truck stop: x from stop-1 to stop+2 at y stop+1.
			if (point.x > truckPoint.x - 2 && point.x < truckPoint.x + 3 && point.y > truckPoint.y && point.y < truckPoint.y + 2) {
				return false;
			}
		}
	
	
		int i = point.x; 
		int j = point.y; 
		SCUIObject uiObject = SCExtendedGridController.sharedSCExtendedGridController ().getUIObjectAtModelPoint (new GridPoint (i, j));
		// For the building types listed, only the tiles on the object's outline are refused. Tiles
		// inside it count as empty.
		if (checkObjectTypeForBoundaryCheck (uiObject)) {
			return !checkBoundaryWithObject (uiObject, point);
		
		} else if (!ignoreGridObjects) {
		
			// Patches, decorations and obstacles do not block movement.
			return uiObject == null || uiObject.getObjectType () == sc_kObjectType.sc_kObjectTypePatch || uiObject.getObjectType () == sc_kObjectType.sc_kObjectTypeDecoration || uiObject.getObjectType () == sc_kObjectType.sc_kObjectTypeObstacle;
		}
		bool valid = true;
		if (uiObject && uiObject.getObjectType () == sc_kObjectType.sc_kObjectTypeExpansion) {
			valid = false;
		}
		return valid;

	}

	// This function checks if the UI object needs to be checked for boundary condition.
	private bool checkObjectTypeForBoundaryCheck (SCUIObject obj)
	{
		if (obj) {
			if (obj.getObjectType () == sc_kObjectType.sc_kObjectTypeMaker || obj.getObjectType () == sc_kObjectType.sc_kObjectTypePetHouse || obj.getObjectType () == sc_kObjectType.sc_kObjectTypeDecorationBarn || obj.getObjectType () == sc_kObjectType.sc_kObjectTypeDecorationStorage || obj.getObjectType () == sc_kObjectType.sc_kObjectTypeRoadSideShop || obj.getObjectType () == sc_kObjectType.sc_kObjectTypeHome) {
				return true;
			}
		}
		return false;
	}

	// This function checks if the another point falls under the boundaries of the UI object.
	private bool checkBoundaryWithObject (SCUIObject obj, GridPoint point)
	{
		int x = point.x;
		int y = point.y;
		
		GridPoint location = obj.getObjectLocation ();
		GridSize size = obj.getObjectSize ();
		bool invalid = false;
	
		// The outline spans location down to location minus size plus one on each axis, matching
		// the footprint. For location (10,10) sized 2x2, the edges are x or
		// y equal to 10 or 9.
		if (x == location.x && y <= location.y && y >= location.y - size.height + 1) {
			invalid = true;
		
		} else if (y == location.y && x <= location.x && x >= location.x - size.width + 1) {
			invalid = true;
		
		} else if (x == location.x - size.width + 1 && y <= location.y && y >= location.y - size.height + 1) {
			invalid = true;
		
		} else if (y == location.y - size.height + 1 && x <= location.x && x >= location.x - size.width + 1) {
			invalid = true;
		
		}
		
		return invalid;
	}

	// This function gets all the unoccupied points in the immediate neighborhood of the selected object.
	public ELArray getVacantNeighborPointsForR (GridPoint currentPoint, bool ignoreGridObjects)
	{
		// Array of all neighbourhood points to return.
		ELArray array = new ELArray ();
		
		// Compute all the 8 points in the neighborhood.
		GridPoint below = new GridPoint (currentPoint.x, currentPoint.y - 1);
		GridPoint leftt = new GridPoint (currentPoint.x - 1, currentPoint.y);
		GridPoint right = new GridPoint (currentPoint.x + 1, currentPoint.y);
		GridPoint up = new GridPoint (currentPoint.x, currentPoint.y + 1);
		
		GridPoint bLeft = new GridPoint (currentPoint.x - 1, currentPoint.y - 1);
		GridPoint bRight = new GridPoint (currentPoint.x + 1, currentPoint.y - 1);
		GridPoint aLeft = new GridPoint (currentPoint.x - 1, currentPoint.y + 1);
		GridPoint aRight = new GridPoint (currentPoint.x + 1, currentPoint.y + 1);
	
		// Add valid and empty points.
		addPointsToArray (array, below, ignoreGridObjects);
		addPointsToArray (array, leftt, ignoreGridObjects);
		addPointsToArray (array, right, ignoreGridObjects);
		addPointsToArray (array, up, ignoreGridObjects);
		
		// A diagonal neighbour is only offered when the two orthogonal tiles beside it are not
		// split as one blocking object and one empty tile.
		if (canAddDiagonalPointBetweenPoints (below, leftt, bLeft)) {
			addPointsToArray (array, bLeft, ignoreGridObjects);
		}
	
		if (canAddDiagonalPointBetweenPoints (below, right, bRight)) {
			addPointsToArray (array, bRight, ignoreGridObjects);
		}
	
		if (canAddDiagonalPointBetweenPoints (leftt, up, aLeft)) {
			addPointsToArray (array, aLeft, ignoreGridObjects);
		}
	
		if (canAddDiagonalPointBetweenPoints (right, up, aRight)) {
			addPointsToArray (array, aRight, ignoreGridObjects);
		}
	
		return array;
	}

	// Add valid and empty points.
	private void addPointsToArray (ELArray array, GridPoint mPoint, bool ignoreGridObjects)
	{
		if (getIsValidAndEmptyPoint (mPoint, ignoreGridObjects)) {		
			SCPoint point = new SCPoint (mPoint.x, mPoint.y);
			array.addValue (point);
		}
	}

	// Helper function for getVacantNeighborPoints. A diagonal point cannot be added
	// if exactly one of the exterior adjacent points holds an object that is not an obstacle.
	// The diagonal point itself must be valid & empty.
	private bool canAddDiagonalPointBetweenPoints (GridPoint objPoint1, GridPoint objPoint2, GridPoint addPoint)
	{
		if (!isPointInsideGridArea (addPoint) || !isPointInsideGridArea (objPoint1) || !isPointInsideGridArea (objPoint2)) {
			return false;
		}
		
		SCUIObject uiObj = objectGrid_ [addPoint.x, addPoint.y];
		if (uiObj != null && !isIgnoredObjectType (uiObj)) {  // addPoint MUST be empty and valid
			return false;
		}
		
		// Get UIObjects for points being added
		SCUIObject uiObj1 = objectGrid_ [objPoint1.x, objPoint1.y];
		SCUIObject uiObj2 = objectGrid_ [objPoint2.x, objPoint2.y];
		
		// Initial assumption
		bool val = true;
	
		// Validation code
		if ((uiObj1 != null && !isIgnoredObjectType (uiObj1) && uiObj2 == null) || 
			(uiObj1 == null && uiObj2 != null && !isIgnoredObjectType (uiObj2))) {
			// If one of the two exterior points is empty
			// and the other one is NOT isIgnoredObjectType
			// Then the diagonal point is NOT valid
			val = false;
		}
		
		return val;
	}

	// This function checks if the GridPoint  lies inside the grid.
	private bool isPointInsideGridArea (GridPoint point)
	{
		if (point.x < 0 || point.x >= 71 || point.y < 0 || point.y >= 71) {
			return false;
		}
		return true;
	}

	// This function checks if the UIObject is an obstacle, which is ignored.
	private bool isIgnoredObjectType (SCUIObject obj)
	{
		return (obj.getObjectType () == sc_kObjectType.sc_kObjectTypeObstacle);
	}
}
