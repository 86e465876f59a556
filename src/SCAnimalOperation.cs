/*
 * Applies a dragged habitat operation to animals. When the collided object is a habitant whose
 * habitat type matches the selected habitant's, handleMultiCollision runs the operation on that
 * habitant's animals one by one through handleCollisionOnObject. A success records whether the
 * action was collecting (output) or feeding (input) and updates the item count. A resource-low or
 * overflow result ends the pass. animalCollided_ and collisionResult_ carry state between drag
 * events until handleTouchEnd clears them and closes or refreshes the attribute window.
 */
using System.Collections.Generic;
using UnityEngine;

public class SCAnimalOperation : SCOperation
{
	private SCUIAnimal animalCollided_;

	private sc_kAnimalOperationType operationType;

	private bool isFeeding_;

	public SCAnimalOperation()
	{
		collisionResult_ = kGOperationCollisionResult.kCollisionFail;
	}

	/// <summary>
	/// Any key other than the collect action is forced off when the selected habitant has no hungry
	/// animals. The selected object is cast to SCUIHabitant, so this expects a habitant to be
	/// selected.
	/// </summary>
	public override void setEnabled(bool shouldEnable)
	{
		if (getKey() != Constants.KEY_COLLECT_ACTION)
		{
			SCUIHabitant habitant = (SCUIHabitant)SCMainController.sharedMainController().selectedObject_;
			if (habitant.getTotalHungryAnimals() <= 0)
			{
				shouldEnable = false;
			}
		}
		// thisImg is enabled exactly when the operation is disabled, and a disabled operation also
		// ignores movement and hides its count.
		thisImg.enabled = !shouldEnable;
		stopOperationMovement = !shouldEnable;
		if (!shouldEnable && countParent != null)
		{
			countParent.SetActive(false);
		}
	}

	public override void handleCollision()
	{
	}

	public void handleTouchEnd()
	{
		SCHand_TutorialActions.instance.disableHandAnimation();
		animalCollided_ = null;
		if (collisionResult_ == kGOperationCollisionResult.kCollisionResourceLow || collisionResult_ == kGOperationCollisionResult.kCollisionResourceOverFlow)
		{
			SCMainController.sharedMainController().removeAttributeWindow();
		}
		else
		{
			isFeeding_ = false;
			SCMainController.sharedMainController().refreshAttributeWindow();
		}
		// Resetting to fail means the next drag starts without a stale result.
		collisionResult_ = kGOperationCollisionResult.kCollisionFail;
	}

	public override void handleMultiCollision(Vector2 touchLoaction)
	{
		if (stopOperationMovement)
		{
			return;
		}
		bool sameHabitat = false;
		bool isHabitant = collidedObject.getObjectType() == sc_kObjectType.sc_kObjectTypeHabitant;
		if (isHabitant)
		{
			SCHabitant collidedHabitant = (SCHabitant)collidedObject.modelObject_;
			SCUIObject selectedObject = SCMainController.sharedMainController().selectedObject_;
			if (selectedObject != null)
			{
				SCHabitant selectedHabitant = (SCHabitant)selectedObject.modelObject_;
				if (selectedHabitant != null && collidedHabitant != null)
				{
					sc_kAnimalType selectedType = selectedHabitant.getHabitatType();
					sc_kAnimalType collidedType = collidedHabitant.getHabitatType();
					sameHabitat = (selectedType == collidedType);
				}
			}
		}
		if (!sameHabitat)
		{
			return;
		}
		List<SCUIAnimal> animalsArray = ((SCUIHabitant)collidedObject).getAnimalsArray();
		for (int i = 0; i < animalsArray.Count; i++)
		{
			object item = animalsArray[i];
			SCUIAnimal animal = (SCUIAnimal)item;
			// Skips only the animal tried last, which may be left over from an earlier call, so a
			// repeated move does not retry it straight away.
			if (animal != animalCollided_)
			{
				animalCollided_ = animal;
				kGOperationCollisionResult result = animal.handleCollisionOnObject(getOperaitionType(), this, getKey());
				if (result == kGOperationCollisionResult.kCollisionSuccess)
				{
					if (getKey().Equals(Constants.KEY_COLLECT_ACTION))
					{
						setOperationType(sc_kAnimalOperationType.sc_kAnimalOperation_output);
					}
					else
					{
						setOperationType(sc_kAnimalOperationType.sc_kAnimalOperation_input);
					}
					isFeeding_ = (getOperaitionType() != sc_kAnimalOperationType.sc_kAnimalOperation_output);
					updateItemCount();
				}
				if (collisionResult_ != result)
				{
					collisionResult_ = result;
				}
				// Stops at the first animal that reports low or overflowing resources, so the
				// animals after it are left untouched in this pass.
				if (collisionResult_ == kGOperationCollisionResult.kCollisionResourceLow || collisionResult_ == kGOperationCollisionResult.kCollisionResourceOverFlow)
				{
					SCGameState.sharedGameState().resumePosting();
					break;
				}
			}
		}
	}

	public SCAnimalOperation spriteWithImage(string name)
	{
		initWithImage(name);
		return this;
	}

	private void setOperationType(sc_kAnimalOperationType type)
	{
		operationType = type;
	}

	private sc_kAnimalOperationType getOperaitionType()
	{
		return operationType;
	}
}
