/*
 * Coordinates tree-revival help for the farm. loadFromServer turns a server array into
 * SCTreeRevival models. getTreeByCID maps a tree's client id to its on-grid SCUITree through the
 * current farm and the grid controller. The two status checks go on to delta preparation only when
 * the shared game state allows posting.
 */
using UnityEngine;

public class SCTreeRevivalManager
{
	helpRequestTag currentTag_;
	bool deltaPreperationInProgress_;
	SCTreeRevival currentTreeModel_;

	public SCTreeRevivalManager()
	{
	}

	public bool loadFromServer(ELArray helpArray)
	{
		// The count is read once before the loop, and every entry must be an ELMap or the cast
		// throws.
		for (int i = helpArray.count(), j = 0; j < i; j++)
		{
			ELMap map = (ELMap)helpArray.getValueAtIndex(j);
			SCTreeRevival model = new SCTreeRevival();
			bool ret = model.populate(map);
		}
		return true;
	}

	public SCTreeRevival getRevivalModelByCID(string cid)
	{
		return null;
	}

	/// <summary>
	/// Scans the current farm's trees and returns the grid object at the first match's location.
	/// Returns null when the farm has no tree array or no tree has that client id.
	/// </summary>
	SCUITree getTreeByCID(string cid)
	{
		SCUITree spriteObject = null;
		ELArray trees = SCGameState.sharedGameState(true).getFarmManager().getCurrentFarm().getTreesR();
		if(trees==null)
		{
			return null;
		}

		for(int i=trees.count(), j=0; j<i; j++)
		{
			SCTrees treeObject = (SCTrees)trees.getValueAtIndex(j);
			if(treeObject.getClientId() == cid)
			{
				spriteObject = (SCUITree)SCMainController.sharedMainController(true).getGridController().getUIObjectAtModelPoint(treeObject.getLocation());
				break;
			}
		}

		return spriteObject;
	}

	void displayHelpNotificationICons()
	{

	}
	
	bool askForHelpForTree(SCTrees model)
	{

		return true;
	}
	
	
	public void reviveNeighborTree(SCTrees model)
	{
	}

	bool removeHelpRequiredTree(SCTrees model, bool sendGift)
	{

		return false;
	}
	
	public SCTreeRevival getTreeRevivalModelByTreeObject(SCTrees treeModel)
	{	

		return null;
	}

	void handleServerUpdates(ELArray updates)
	{

	}
	
	void prepareDeltaAndGenrateHandler()
	{

	}

	/// <summary>
	/// Same gate as checkAndCreateHandler, shaped as a timed callback: any status but cannot-post
	/// goes on to delta preparation.
	/// </summary>
	void waitAndWatchGamePostStatus(float dt)
	{
		SCGameState state = SCGameState.sharedGameState(true);
		sc_kPostDataStatus status = state.getPostDataStatus();
		if(status != sc_kPostDataStatus.sc_kPostDataStatusCantPost)
		{
			prepareDeltaAndGenrateHandler();
		}
	}

	void checkAndCreateHandler() 
	{
		SCGameState state = SCGameState.sharedGameState(true);
		sc_kPostDataStatus status = state.getPostDataStatus();
		if(status == sc_kPostDataStatus.sc_kPostDataStatusCantPost)
		{
			return;
		}
		else
		{
			prepareDeltaAndGenrateHandler();
		}
	}

	void askHelpSuccessCallback(SCAskHelpHandler handler,ELMap response,sc_kHelpRequestErrorCode status,int tag)
	{
	}
}
