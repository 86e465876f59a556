/*
 * Handles dragging a tree tool over the map. As the touch moves, ccTouchMoved looks up UI objects
 * near the touched grid cell. For each tree found, it starts a new collision or continues a
 * multi-collision on the same tree. handleCollision acts only when that tree is also the
 * controller's selected object, is not being removed, and is fully grown or withered. It then has
 * the tree handle the collision with this operation's key, updates the item count on success,
 * hides the tool when done or out of resources, and opens an attribute window.
 */
using System.Collections.Generic;
using UnityEngine;

public class SCTreeOperation : SCOperation {

    bool is_collided_;

	public override void handleCollision(){

		if (stopOperationMovement) {

            return;
		}

        // Any collided object that is not a tree, or not the controller's selected object, is
        // ignored.
        if (collidedObject && collidedObject.getObjectType() == sc_kObjectType.sc_kObjectTypeTree && collidedObject == SCMainController.sharedMainController(true).selectedObject_)
        {

            SCUITree placeTree = (SCUITree)collidedObject;

            // Because collidedObject must equal selectedObject_, placeTree and removeTree refer to
            // the same object.
            SCUITree removeTree = (SCUITree)SCMainController.sharedMainController(true).selectedObject_;

            if (placeTree.getCurrentState() == sc_kTreeState.sc_kTreeStateRemoving)
            {

                return;

            }

            SCTrees placeTreeModel = (SCTrees)placeTree.modelObject_;

            if (placeTreeModel == null)
            {

                return;

            }

            bool isRemoveTree = false;

            // A withered tree is handled as a removal rather than a harvest.
            if (placeTreeModel.getState() == sc_kTreeState.sc_kTreeStateWithered && collidedObject == SCMainController.sharedMainController(true).selectedObject_)
            {

                isRemoveTree = true;

            }
            

            // Any state other than fully grown or withered ends the method with no effect.
            if (placeTreeModel.getState() == sc_kTreeState.sc_kTreeStateFullyGrown || isRemoveTree)
            {

                SCVGTreeProduct placeVgTreeProduct = (SCVGTreeProduct)placeTreeModel.getVGObject();

                SCTrees removeTreeModel = removeTree != null ? (SCTrees)removeTree.modelObject_ : null;

                SCVGTreeProduct removeVgTreeProduct = removeTreeModel != null ? (SCVGTreeProduct)removeTreeModel.getVGObject() : null;

                // If either product is missing or the tree types differ, the method returns before
                // any collision is recorded.
                if (placeVgTreeProduct == null || removeVgTreeProduct == null || placeVgTreeProduct.getTreeType() != removeVgTreeProduct.getTreeType())
                {

                    return;

                }

                // The flag is set before the outcome is known and is never cleared in this class.
                is_collided_ = true;

                collisionResult_ = placeTree.handleCollisionOnObject(getKey());

                if (collisionResult_ == kGOperationCollisionResult.kCollisionSuccess)
                {

                    updateItemCount();
                }

                int hitStartCutDelay = 0;

                if (!isRemoveTree)
                {

                    hitStartCutDelay = 1000;
                }

                // A done, low-resource or overflow result hides the tool sprite, while success
                // leaves it shown.
                if (collisionResult_ == kGOperationCollisionResult.kCollisionDone || collisionResult_ == kGOperationCollisionResult.kCollisionResourceLow || collisionResult_ == kGOperationCollisionResult.kCollisionResourceOverFlow)
                {

                    hideOperationSprite();
                }

                SCMainController.sharedMainController(true).createAttributeWindow(Vector3.zero);

            }

        }
	}

	public override void handleTouchEnd(Vector2 pos){

        if (is_collided_)
        {

        }

	}

	/// <summary>
	/// Initialises from the named image and returns this instance for chaining.
	/// </summary>
	public SCTreeOperation spriteWithImage(string name){

		initWithImage (name);

		return this;
	}

	public override void ccTouchMoved(Vector2 touchLoaction){

        // No tree is checked while movement is stopped or the item still needs to be purchased.
        if (!stopOperationMovement && !shouldBePurchased)
        {

         Vector2 point = touchLoaction;

            SCMainController spriteMainController = SCMainController.sharedMainController(true);

            GridPoint touchWindowIndex = SCSettings.GetGridPointFromScreenPosition(touchLoaction);

            System.Collections.Generic.List<SCUIObject> sortedArray = spriteMainController.getGridController().getSortedUIObjectsInGridTouchWindowNearModelPointR(touchWindowIndex);

            SCUIObject sortedObject = null;

            if (sortedArray != null)
            {

                int eachCount = sortedArray.Count;

                SCUIObject treeObject = null;

                // Every tree in the list is checked, not just the first.
                for (int i = 0; i < eachCount; i++)
                {

                    treeObject = sortedArray[i];

                    if (treeObject.getObjectType() == sc_kObjectType.sc_kObjectTypeTree)
                    {

                        SCPolygon polygonView = ((SCUITree)treeObject).getPolygonShap();

                        sortedObject = treeObject;

                        if (sortedObject != null)
                        {

                            if (collidedObject != sortedObject)
                            {

                                // collidedObject must be set before handleCollision, which reads
                                // it.
                                collidedObject = sortedObject;

                                handleCollision();

                            }
                            else
                            {

                                handleMultiCollision(touchLoaction);

                            }

                        }

                    }

                }

            }

        }

	}

    /// <summary>
    /// Calls the SCOperation version. The call inside handleCollision resolves to this method.
    /// </summary>
    void updateItemCount(){

        base.updateItemCount();

    }

}
