/*
 * Dock sprite in the world that mirrors the train repair status and turns taps into the train
 * orders screen. Awake enforces a single instance, and init caches the leaderboard singleton.
 * updateStationState maps status codes to sprites and shows construction workers while repairing.
 * handleSingleTouchEvent hit-tests the tap against contentNode. displayNotificationIcon shows a
 * badge when orders are pending.
 */
using System;
using UnityEngine;

public class SCTrainStation : MonoBehaviour
{
	private SpriteRenderer stationUiCurrent_;
	public SpriteRenderer contentNode;
	public GameObject constructionWorkers;
	public SpriteRenderer notificationIcon_;

	private SCTrainStationLeaderboard leaderBoard_;

	//singleton object
	private static SCTrainStation _instance;

	private void Awake()
	{
		if (_instance == null) 
		{
			_instance = this;
		}
		else if (_instance != this)
		{
			Destroy (gameObject);
		}
	}

	// Use this for initialization
	void Start ()
	{
		stationUiCurrent_ = GetComponent<SpriteRenderer>();
	}

	public bool init()
	{
		leaderBoard_ = SCTrainStationLeaderboard.getInstance();
		return true;
	}

	public static SCTrainStation getInstance()
	{
		return _instance;
	}

	/// <summary>
	/// The renderer is fetched again here because this can run before Start has cached it. Workers
	/// are toggled only in the repairing and repaired branches; other states leave them as they
	/// are. Unknown codes fall back to the destroyed sprite.
	/// </summary>
	public	void updateStationState(int trainRepairStatus)
	{
		if (stationUiCurrent_ == null) {
			stationUiCurrent_ = GetComponent<SpriteRenderer> ();
		}

		if ((trainRepairStatus == Constants.kgTrainLocked) || (trainRepairStatus == Constants.kgTrainReadyToRepair) || (trainRepairStatus == Constants.kgTrainInitial)) 
		{
			stationUiCurrent_.sprite = Resources.Load<Sprite> ("ShipDock/dock_destroyed");
		} 
		else if (trainRepairStatus == Constants.kgTrainRepairing) 
		{
			stationUiCurrent_.sprite = Resources.Load<Sprite> ("ShipDock/dock_destroyed");
			constructionWorkers.SetActive (true);
		} 
		else if (trainRepairStatus == Constants.kgTrainRepaired) 
		{
			stationUiCurrent_.sprite = Resources.Load<Sprite> ("ShipDock/dock_complete");
			constructionWorkers.SetActive (false);
		} 
		else if (trainRepairStatus == Constants.kgTrainCalled) 
		{
			stationUiCurrent_.sprite = Resources.Load<Sprite> ("ShipDock/dock_repaired");
		}
		else 
		{
			stationUiCurrent_.sprite = Resources.Load<Sprite> ("ShipDock/dock_destroyed");
		}

		// Re-enabled in every branch, so a hidden dock becomes visible after any status update.
		stationUiCurrent_.enabled = true;
	}
	
	public	void completedAnimationSequenceNamed(string name)
	{
	}

	public	sc_kObjectType getObjectType()
	{
		return sc_kObjectType.sc_kObjectTypeNone;
	}

	public bool handleSingleTouchEvent(GridPoint modelPoint, Vector2 touchLocation)
	{
		bool result = false;

		if (isMyTouch (touchLocation, false)) 
		{
			SCGameState.sharedGameState (true).getTrainOrdersManager ().showTrainOrders (modelPoint);
			result = true;
		}
		
		return result;
	}

	public bool isMyTouch(Vector2 pixelPoint, bool isLeaderBoard) 
	{
		// Converts the screen point to world space through the main camera and drops z, so the
		// bounds check is done in 2D on the x/y plane.
		Vector3 mousePos = Camera.main.ScreenToWorldPoint(pixelPoint);
		Vector2 worldPoint = new Vector2(mousePos.x, mousePos.y);

		bool returnValue = contentNode.bounds.Contains(worldPoint);

		return returnValue;
	}

	public void playAnimation(string state)
	{
	}

	public	void displayNotificationIcon(bool display)
	{
		// In tutorial mode the icon is left exactly as it was.
		if(SCGameState.sharedGameState(true).getGameMode() == sc_kGameMode.kGamePlayModeTutorial)
		{
			return;
		}

		int orderRequested = SCGameState.sharedGameState(true).getTrainOrdersManager().getCurrentlyRequestedOrderCount();

		if (display && orderRequested > 0) 
		{
			// If the manager says no display is required, the icon keeps its current state instead
			// of being hidden.
			if(!SCGameState.sharedGameState(true).getTrainOrdersManager().isDisplayRequiredOnNeighbour(false))
			{
				return;
			}

			notificationIcon_.enabled = true;
		} 
		else if (notificationIcon_ != null)
		 {

			notificationIcon_.enabled = false;
		}
	}//end function

}
