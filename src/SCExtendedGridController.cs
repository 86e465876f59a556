using UnityEngine;

/// <summary>
/// A second grid of the same 71x71 shape that holds expansion areas. Lookups fall back to the base
/// controller's grid when this one is empty.
/// </summary>
public class SCExtendedGridController : SCGridController
{
	public static SCExtendedGridController sharedSCExtendedGridController ()
	{
		// This static hides the base class's shared_instance, so this singleton and
		// SCGridController's are separate objects with separate grids.
		if (shared_instance == null) {
			shared_instance = new SCExtendedGridController ();
		}
		
		return shared_instance;
	}
	
	private static SCExtendedGridController shared_instance = null;
	
	public SCExtendedGridController ()
	{
	}

	public SCUIObject getUIObjectAtModelPoint (GridPoint point)
	{
		if (point.x < 0 || point.x >= 71 || point.y < 0 || point.y >= 71) {
			return null;
		}
	
		int i = point.x;
		int j = point.y;
		// A hit in the expansion grid wins over whatever the base grid has at the same tile.
		SCUIObject uiObject = objectGrid_ [i, j];
		if (uiObject == null) {
			return SCGridController.sharedSCGridController ().getUIObjectAtModelPoint (point);
		}
		return uiObject;
	}

	// This function checks whether the selected object can actually be moved in this particular grid point.
	public bool isValidLocationToMove (GridPoint modelPoint, SCUIObject obj)
	{
		GridSize gridSize = obj.getObjectSize ();
		int offset = 1;
		
		GridPoint gridPoint = new GridPoint (modelPoint.x - gridSize.width + offset, 
		                                     modelPoint.y - gridSize.height + offset);
		
		if (!SCSettings.isModelPointValid (modelPoint) || !SCSettings.isModelPointValid (gridPoint)) {
			return false;
		}
		// Checks all the four corner points of the selected object to check if there is overlap.
		// Column wise checking is performed.
		for (int x = modelPoint.x; x >= gridPoint.x; x--) {
			for (int y = modelPoint.y; y >= gridPoint.y; y--) {
				// If the selected object overlaps the road, the object cannot be moved.
				if (SCSettings.isModelPointOnRoadPath (new GridPoint (x, y))) {
					return false;
				}

				SCUIObject gridObject = objectGrid_ [x, y];
				// If the selected object overlaps any other object, the object cannot be moved.
				if (gridObject != null && obj != gridObject) {
					return false;
				}
			}
		}
		return SCGridController.sharedSCGridController ().isValidLocationToMove (modelPoint, obj);
	}

	// This function generates and returns a map of all the occupied expansion area gridpoints.
	public ELMap getExpansionAreaGridPointsMapR ()
	{
		ELMap map = new ELMap ();
		
		for (int i = 0; i < 71; i++) {
			for (int j = 0; j < 71; j++) {
				if (objectGrid_ [i, j] != null) {
					string key = i + "_" + j;
					map.setKeyValue (key, new ELBool (true));
				}
			}
		}
		return map;
	}

	// This function checks if an UI object is connected to already open land.
	public bool isConnectedWithUnlockLand (SCUIObject obj1)
	{
		GridPoint m1 = obj1.getObjectLocation ();
		GridSize s1 = obj1.getObjectSize ();
		
		int i = 1, y, yMax, x, minX;
	
		int width = s1.width, height = s1.height;
		
		// Here we check left column x axis
		y = m1.y + i;
		minX = m1.x - width + i;
		for (x = m1.x; x >= minX; x--) { //m1.x - unlocked area position
			GridPoint p = new GridPoint (x, y);
			if (!SCSettings.isModelPointValid (p) || SCSettings.isModelPointOnRoadPath (p)) {
				break;
			}
			
			if (objectGrid_ [x, y] == null) {
				return true;
			}
		}
		
		// Check y axis compare to top column.
		x = m1.x + i; // x axis is fixed to top column.
		yMax = m1.y - height + i;
		for (y = m1.y; y >= yMax; y--) { // m1.y is unlocked area position.
			GridPoint p = new GridPoint (x, y);
			if (!SCSettings.isModelPointValid (p) || SCSettings.isModelPointOnRoadPath (p) || SCSettings.isTopBottomBorderPoint (p)) {
				break;
			}
			
			if (objectGrid_ [x, y] == null) {
				return true;
			}
		}
		
		
		// Check x axis of right border.
		y = m1.y - height;
		minX = m1.x - width + i;
		for (x = m1.x; x >= minX; x--) {
			GridPoint p = new GridPoint (x, y);
			if (!SCSettings.isModelPointValid (p) || SCSettings.isModelPointOnRoadPath (p)) {
				break;
			}
			
			if (objectGrid_ [x, y] == null) {
				return true;
			}
		}
		
		// Check left border y axis
		x = m1.x - width;
		yMax = m1.y - height + i;
		for (y = m1.y; y >= yMax; y--) {
			GridPoint p = new GridPoint (x, y);
			if (!SCSettings.isModelPointValid (p) || SCSettings.isModelPointOnRoadPath (p) || SCSettings.isTopBorderPoint (p)) {
				break;
			}
			
			if (objectGrid_ [x, y] == null) {
				
				return true;
			}
		}
		return false;
	}

	// This function determines if a expansion point is present on the given grid point.
	public bool isExpansionAreaOnGridPoint (GridPoint point)
	{
		if (!SCSettings.isModelPointValid (point) || SCSettings.isModelPointOnRoadPath (point)) {
			return false;
		}

		int i = point.x;
		int j = point.y;
		
		if (objectGrid_ [i, j] != null) {
			return true;
		} else {
			return false;
		}
	}
}
