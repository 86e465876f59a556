/*
 * Draws border tiles around expansion areas and removes them again. A single lazily created
 * instance keeps, per area client id, the border UI objects it built. Drawing makes bottom, top,
 * left and right rows from the area's location and size, places each tile in the shared grid
 * controller, and stores the list. Removal plays an explode animation on each stored tile and
 * drops the entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class SCExpansionBorderManager : ELObject
{
	/// <summary>
	/// Keyed by the area model's client id; each value holds every border tile built for that area
	/// in one draw call.
	/// </summary>
	private Dictionary<string, List<SCUIObject>> bordersMap_;
	public static SCExpansionBorderManager shared_instance;

	/// <summary>
	/// Private, so the only instance comes from sharedExpansionBorderManager.
	/// </summary>
	private SCExpansionBorderManager ()
	{
		bordersMap_ = new Dictionary<string, List<SCUIObject>> ();
	}

	public static SCExpansionBorderManager sharedExpansionBorderManager ()
	{
		// Created on the first request and reused by every later call.
		if (shared_instance == null) {
			shared_instance = new SCExpansionBorderManager ();
		}
	
		return shared_instance;
	}

	public void drawBorderAroundObject (SCUIObject uiObject)
	{
		// A null object draws nothing and leaves the map unchanged.
		if (uiObject == null) {
			return;
		}

		GridPoint gridPoint = uiObject.getObjectLocation ();
		GridSize gridSize = uiObject.getObjectSize ();
		List<SCUIObject> borders = new List<SCUIObject> ();
		int i = 0;

		// The bottom row has width + 1 tiles at y + 1. For location (10,10) and size 2x2, tiles go
		// at x = 10, 9, 8 with y = 11.
		for (i = 0; i <= gridSize.width; i++) {
			GridPoint borderLocation = new GridPoint (gridPoint.x - i, gridPoint.y + 1);

			// Border is constructed at the bottom of the expansion area.
			SCExpansionBorder border = new SCExpansionBorder ();
			border.setLocation (borderLocation);
			SCUIExpansionBorder uiBorder = (SCUIExpansionBorder)SCUIObjectFactory.createUIObjectFromModelR (border);
			uiBorder.setRandomBorderImage (sc_kExpansionBorder.sc_kExpansionBorderBottom);
			uiBorder.reOrder (5041);
			SCGridController.sharedSCGridController ().updateObjectAreaGrid (uiBorder, uiBorder.getObjectLocation (), uiBorder.getObjectSize ());
			borders.Add (uiBorder);
		}
	
		// For the same 2x2 area at (10,10), the top row is x = 9, 8 at y = 10 - 2 + 1 = 9.
		for (i = 0; i < gridSize.width; i++) {
			GridPoint borderLocation = new GridPoint (gridPoint.x - i - 1, gridPoint.y - gridSize.height + 1);

			// Border is constructed at the top of the expansion area.
			SCExpansionBorder border = new SCExpansionBorder ();
			border.setLocation (borderLocation);
			SCUIExpansionBorder uiBorder = (SCUIExpansionBorder)SCUIObjectFactory.createUIObjectFromModelR (border);
			uiBorder.setRandomBorderImage (sc_kExpansionBorder.sc_kExpansionBorderTop);
			uiBorder.reOrder (5041);
			SCGridController.sharedSCGridController ().updateObjectAreaGrid (uiBorder, uiBorder.getObjectLocation (), uiBorder.getObjectSize ());
			borders.Add (uiBorder);
		}
		
		// For the same area, the left column is x = 10 - 2 = 8 at y = 10, 9.
		for (i = 0; i < gridSize.height; i++) {
			int gridX = gridPoint.x - gridSize.width;
			int gridY = gridPoint.y - i;
			GridPoint borderLocation = new GridPoint (gridX, gridY);

			// Border is constructed at the left of the expansion area.
			SCExpansionBorder border = new SCExpansionBorder ();
			border.setLocation (borderLocation);
			SCUIExpansionBorder uiBorder = (SCUIExpansionBorder)SCUIObjectFactory.createUIObjectFromModelR (border);
			uiBorder.setRandomBorderImage (sc_kExpansionBorder.sc_kExpansionBorderLeft);
			uiBorder.reOrder (5041);
			SCGridController.sharedSCGridController ().updateObjectAreaGrid (uiBorder, uiBorder.getObjectLocation (), uiBorder.getObjectSize ());
			borders.Add (uiBorder);
		}

		// For the same area, the right column is x = 10 at y = 10, 9.
		for (i = 0; i < gridSize.height; i++) {
			int gridX = gridPoint.x;
			int gridY = gridPoint.y - i;
			GridPoint borderLocation = new GridPoint (gridX, gridY);
			
			// Border is constructed at the right of the expansion area.
			SCExpansionBorder border = new SCExpansionBorder ();
			border.setLocation (borderLocation);
			SCUIExpansionBorder uiBorder = (SCUIExpansionBorder)SCUIObjectFactory.createUIObjectFromModelR (border);
			uiBorder.setRandomBorderImage (sc_kExpansionBorder.sc_kExpansionBorderRight);
			uiBorder.reOrder (5041);
			SCGridController.sharedSCGridController ().updateObjectAreaGrid (uiBorder, uiBorder.getObjectLocation (), uiBorder.getObjectSize ());
			borders.Add (uiBorder);
		}
		string clientId = uiObject.getobjectModel ().getClientId ();
		// Drawing again (the farm loaded anew after a reload) replaces the area's earlier borders.
		bordersMap_[clientId] = borders;
	}

	public bool removeBordeFromObject (SCUIObject uiObject)
	{
		if (uiObject == null) {
			return false;
		}

		string clientId = uiObject.getobjectModel ().getClientId ();
		return removeBorderByCID (clientId, uiObject.getObjectLocation (), uiObject.getObjectSize ());
	}

	/// <summary>
	/// Returns false for a null or unknown id. Otherwise it animates every stored tile with the
	/// given area location and size, forgets the id and returns true.
	/// </summary>
	public bool removeBorderByCID (string cid, GridPoint expLoc, GridSize expSize)
	{
		List<SCUIObject> borders = null;
		if (cid != null) {
			bordersMap_.TryGetValue (cid, out borders);
		}
		
		if (borders != null) {
			int count = borders.Count;
			
			for (int i = 0; i < count; i++) {
				SCUIExpansionBorder border = (SCUIExpansionBorder)borders [i];

				bool needsCheck = false;
				needsCheck = true;
				
				if (border != null) {
					border.addExplodAnimation (needsCheck, expLoc, expSize);
				}
			}
			
			// Removing the entry means a second call with the same id returns false.
			bordersMap_.Remove (cid);
			return true;
		}
		return false;
	}

	public void removeAllBorders ()
	{
		// The keys are copied first because removeBorderByCID deletes entries, and enumerating the
		// live Keys collection while removing would throw.
		List<string> cids = new List<string> (bordersMap_.Keys);
		if (cids == null) {
			return;
		}
		
		int cidCount = cids.Count;
		for (int i = 0; i < cidCount; i++) {
			// No area is known here, so a zero location and size are passed to the animations.
			removeBorderByCID (cids [i], new GridPoint (0, 0), new GridSize (0, 0));
		} 
	}
}
