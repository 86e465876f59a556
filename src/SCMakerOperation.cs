/*
 * Drag handle for a maker input. A touch begins only when this operation is ungrabbed and no other
 * operation holds the controller's selectedOperation_; it then shows the ingredients information
 * box with the selected maker's boost factor. While dragging, being over the selected maker
 * highlights its input window, and leaving it clears the highlight and collidedObject. Releasing
 * over the selected maker passes this operation to handleInputOperation. During an active tutorial
 * the operation is disabled once the bread-making step is done, and moving away replays the hand
 * hint while the user is on that step.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class SCMakerOperation : SCOperation
{
	private sc_kPllowOperationType operationType;

	public SCMakerOperation()
	{
	}

	public override void setEnabled(bool shouldEnable)
	{
		// Only disabled when a tutorial is running and its bread-making step is already done;
		// outside a tutorial the passed flag is kept.
		if (SCGameState.sharedGameState().getTutorialManager().isTutorialActive() && SCGameState.sharedGameState().getTutorialManager().isDone(kTutorialStep.kTutorialBreadMakingAction))
		{
			shouldEnable = false;
		}
		thisImg.enabled = !shouldEnable;
		stopOperationMovement = !shouldEnable;
		if (!shouldEnable && countParent != null)
		{
			countParent.SetActive(false);
		}
	}

	public override bool shouldShowCount()
	{
		return true;
	}

	public override void handleCollision()
	{
		if (collidedObject == SCMainController.sharedMainController().selectedObject_)
		{
			SCAttributeWindow.Instance.makerInputWindowAnimationOnCollision(getKey());
		}
		else
		{
			SCAttributeWindow.Instance.resetHighlightOfOutputSprite();
		}
	}

	public override void handleMultiCollision(Vector2 touch)
	{
		if (collidedObject == SCMainController.sharedMainController().selectedObject_)
		{
			SCHand_TutorialActions.instance.disableHandAnimation();
		}
		else
		{
			SCAttributeWindow.Instance.resetHighlightOfOutputSprite();
			collidedObject = null;
		}
	}

	public override bool MyccTouchBegan(PointerEventData eventData)
	{
		if (m_state != tagSpriteState.kSpriteStateUngrabbed)
		{
			return false;
		}
		if ((bool)SCMainController.sharedMainController().selectedOperation_)
		{
			return false;
		}
		SCMainController.sharedMainController().selectedOperation_ = this;
		m_state = tagSpriteState.kSpriteStateGrabbed;
		if (isEnabled())
		{
			startCounterRotation();
		}
		SCUIObject selectedObject = SCMainController.sharedMainController().selectedObject_;
		// Stays 1 unless a maker is selected and currently boosting; the selected object is cast
		// to SCUIMaker.
		int boostUpFactor = 1;
		if ((bool)selectedObject && ((SCUIMaker)selectedObject).isMakerBoosting())
		{
			boostUpFactor = ((SCUIMaker)selectedObject).getBoostUpFactor();
		}
		SCControlLayer.sharedControlLayer().showInformationBox(getKey(), transform.position, kInformationView.kIngrediantsView, boostUpFactor);
		return true;
	}

	private void ccTouchMoved()
	{
	}

	public override void handleTouchMovedOutsideCollision()
	{
		collidedObject = null;
		if (SCGameState.sharedGameState().getTutorialManager().isTutorialActive())
		{
			int tutorialStep = SCGameState.sharedGameState().getUser().getTutorialStep();
			if (tutorialStep == (int)kTutorialStep.kTutorialBreadMakingAction)
			{
				SCHand_TutorialActions.instance.playBreadMakingAction();
			}
		}
		SCAttributeWindow.Instance.resetHighlightOfOutputSprite();
	}

	public SCMakerOperation spriteWithImage(string name)
	{
		initWithImage(name);
		return this;
	}

	private void setOperationType(sc_kPllowOperationType type)
	{
		operationType = type;
	}

	private sc_kPllowOperationType getOperaitionType()
	{
		return operationType;
	}

	public override void handleTouchEnd(Vector2 pos)
	{
		if (stopOperationMovement)
		{
			return;
		}
		SCAttributeWindow.Instance.resetHighlightOfOutputSprite();
		SCUIMaker maker = (SCUIMaker)SCMainController.sharedMainController().selectedObject_;
		if (!maker)
		{
			return;
		}
		SCHand_TutorialActions.instance.disableHandAnimation();
		// Only a release over the very maker that is selected feeds it; anywhere else the drag
		// ends without effect.
		if (!(collidedObject == null) && collidedObject == maker)
		{
			maker.handleInputOperation(this);
		}
	}
}
