/*
 * Keeps a list of help-request models and switches the game's data posting on or off depending on
 * a handler queue. loadFromServer adds each entry that populates as an SCHelpModel, and
 * removeObject drops the first model with a matching client id. updateHandlerQueue creates the
 * queue when needed and then calls startRequestPostMechanism. That method starts posting when the
 * queue is empty (except while visiting a neighbour) and stops it otherwise. Fields are set up in
 * Unity's Start, where -1 coordinates and an empty message mean no error message is pending.
 */
using System.Collections.Generic;
using UnityEngine;

public class SKAskHelpManager : MonoBehaviour
{
	private ELArray helpsArray_;

	private List<object> handlerQueue_;

	protected string message_;

	protected Vector2 position_;

	public SKAskHelpManager()
	{
	}

	private void Start()
	{
		helpsArray_ = new ELArray();
		handlerQueue_ = null;
		position_ = new Vector2(-1f, -1f);
		message_ = string.Empty;
	}

	private void Update()
	{
	}

	public bool loadFromServer(ELArray helpArray)
	{
		int count = helpArray.count();
		for (int i = 0; i < count; i++)
		{
			ELMap helpMap = (ELMap)helpArray.getValueAtIndex(i);
			SCHelpModel helpModel = new SCHelpModel();
			bool populated = helpModel.populate(helpMap);
			if (populated)
			{
				addObject(helpModel);
			}
		}
		// Always reports true; entries that fail to populate are skipped.
		return true;
	}

	public void addObject(SCHelpModel helpModel)
	{
		if (helpsArray_ == null)
		{
			helpsArray_ = new ELArray();
		}
		helpsArray_.addValue(helpModel);
	}

	public void releaseHelpItems()
	{
	}

	public void removeObject(SCHelpModel helpModel)
	{
		if (helpsArray_ == null || helpsArray_.count() == 0)
		{
			return;
		}
		int index = -1;
		int count = helpsArray_.count();
		for (int i = 0; i < count; i++)
		{
			SCHelpModel item = (SCHelpModel)helpsArray_.getValueAtIndex(i);
			// Only the first match is removed; string == compares by value.
			if (item.getClientID() == helpModel.getClientID())
			{
				index = i;
				break;
			}
		}
		if (index >= 0)
		{
			helpsArray_.deleteValueAtIndex(index);
		}
	}

	public ELArray getHelpItems()
	{
		return helpsArray_;
	}

	public void updateHandlerQueue()
	{
		if (handlerQueue_ == null)
		{
			handlerQueue_ = new List<object>();
		}
		startRequestPostMechanism();
	}

	public void startRequestPostMechanism()
	{
		SCGameState gameState = SCGameState.sharedGameState();
		if (handlerQueue_ == null || handlerQueue_.Count == 0)
		{
			if (gameState.getGameMode() == sc_kGameMode.sc_kGameModeVisitingNeighbor)
			{
				return;
			}
			gameState.startPostMechanism();
			return;
		}
		// A non-empty queue stops posting and only logs the current post status.
		gameState.stopPostMechanism();
		sc_kPostDataStatus postDataStatus = gameState.getPostDataStatus();
		SC.Log("postSatatus : " + postDataStatus);
	}

	public void showErrorMessage(float dt)
	{
		// Both coordinates and the message must differ from the unset values Start gives them.
		if (!(message_ == string.Empty) && !(position_.x == -1f) && !(position_.y == -1f))
		{
			SCMainController.sharedMainController().addBubbleLabel(message_, position_, 0f, 350f, false, Color.white);
		}
	}

	public void askHelpSuccessCallback(ELMap response, sc_kHelpRequestErrorCode status, int tag)
	{
		if (handlerQueue_.Count == 0)
		{
			startRequestPostMechanism();
		}
	}

	public void waitAndWatchForGamePostStatus(float dt)
	{
		SCGameState gameState = SCGameState.sharedGameState();
		sc_kPostDataStatus postDataStatus = gameState.getPostDataStatus();
		SC.Log("postSatatus :" + postDataStatus);
		if (postDataStatus != sc_kPostDataStatus.sc_kPostDataStatusCantPost && postDataStatus != sc_kPostDataStatus.sc_kPostDataStatusInProgress)
		{
			waitAndWatchForGamePostStatus(0f);
		}
	}

	public void gameStatePostSuccess()
	{
	}
}
