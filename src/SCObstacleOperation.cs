/*
 * Drag tool for clearing obstacles. ccTouchMoved finds obstacles near the touch whose sprite
 * bounds contain it, starting a collision on a new one or handing repeated contact to
 * handleMultiCollision. handleCollision acts only on the selected obstacle while it is not already
 * being removed, passing this operation to the obstacle and updating the item count on success.
 * Once such a collision has happened, handleTouchEnd removes the attribute window.
 */
using System.Collections.Generic;
using UnityEngine;

public class SCObstacleOperation : SCOperation
{
	private bool is_collided_;

	public SCObstacleOperation()
	{
		is_collided_ = false;
	}

	private void removeObject()
	{
	}

	public override void handleCollision()
	{
		if (collidedObject.getObjectType() == sc_kObjectType.sc_kObjectTypeObstacle)
		{
			SCUIObstacle obstacle = (SCUIObstacle)collidedObject;
			if (obstacle.getCurrentState() != sc_kObstacleState.sc_kObstacleStateRemoving && collidedObject == SCMainController.sharedMainController().selectedObject_)
			{
				is_collided_ = true;
				removeObject();
				collisionResult_ = obstacle.handleCollisionOnObject(this);
				if (collisionResult_ == kGOperationCollisionResult.kCollisionSuccess)
				{
					updateItemCount();
				}
				SCMainController.sharedMainController().hideAttributeWindow();
			}
		}
	}

	public void handleTouchEnd()
	{
		if (is_collided_)
		{
			removeObject();
			SCMainController.sharedMainController().removeAttributeWindow();
		}
	}

	public override void ccTouchMoved(Vector2 touch)
	{
		if (stopOperationMovement || shouldBePurchased)
		{
			return;
		}
		SCMainController mainController = SCMainController.sharedMainController();
		GridPoint gridPoint = SCSettings.GetGridPointFromScreenPosition(touch);
		List<SCUIObject> nearObjects = mainController.getGridController().getSortedUIObjectsInGridTouchWindowNearModelPointR(gridPoint);
		SCUIObject touchedObject = null;
		if (nearObjects == null)
		{
			return;
		}
		int count = nearObjects.Count;
		SCUIObject candidate = null;
		// The loop does not stop at the first hit, so every listed obstacle containing the touch
		// is handled, in list order.
		for (int i = 0; i < count; i++)
		{
			candidate = nearObjects[i];
			if (candidate.getObjectType() != sc_kObjectType.sc_kObjectTypeObstacle)
			{
				continue;
			}
			Vector3 worldPoint = Camera.main.ScreenToWorldPoint(touch);
			Vector2 worldPoint2D = new Vector2(worldPoint.x, worldPoint.y);
			// Converting through Vector2 puts the point at z = 0, so it must also fall inside the
			// bounds' z range.
			bool containsTouch = ((Renderer)((SCUIObstacle)candidate).sp_).bounds.Contains((Vector3)worldPoint2D);
			if (containsTouch)
			{
				touchedObject = candidate;
				if (!(touchedObject == null))
				{
					if (collidedObject == touchedObject)
					{
						handleMultiCollision(touch);
					}
					else
					{
						collidedObject = touchedObject;
						handleCollision();
					}
				}
			}
		}
	}

	public SCObstacleOperation spriteWithImage(string name)
	{
		initWithImage(name);
		return this;
	}
}
