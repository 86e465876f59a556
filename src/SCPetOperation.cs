/*
 * Handles dragging a pet operation, fetch or feed, from a selected pet house onto another pet
 * house. handleMultiCollision and handleCollision set collisionResult_ while the touch moves.
 * handleTouchEnd acts only when that result is success, the target has the selection's client id
 * and both houses share a habitat type. The operation key picks the action: pets_fetch_key
 * whistles and any other key feeds.
 */
using UnityEngine;

public class SCPetOperation : SCOperation
{
  private SCUIAnimal animalCollided_;
  private sc_kAnimalOperationType operationType;
  private bool isFeeding_;

  #region Initialization & Touch Handling

  public SCPetOperation()
  {
  }

  public override void handleTouchEnd(Vector2 pos) 
  {
    SCUIObject uiObject = SCMainController.sharedMainController(true).selectedObject_;
    
    // A collided object and a selection are both required; otherwise nothing changes, including
    // collisionResult_.
    if (!(collidedObject && uiObject != null))
      return;

    // Borders are reset before the result check, so this happens even when the drop fails.
    uiObject.updateBorders(new Color(255f, 255f, 255f));

    if (collisionResult_ != kGOperationCollisionResult.kCollisionSuccess || 
        collidedObject.modelObject_.getClientId() != uiObject.modelObject_.getClientId())
      return;

    bool isInSameGroup = false;
    bool isCollededObjPetHouse = collidedObject.getObjectType() == sc_kObjectType.sc_kObjectTypePetHouse;
    
    
    // Both model objects are cast to SCPetHouse only when the collided object is a pet house.
    if(isCollededObjPetHouse)
    {
      SCPetHouse petHouse = (SCPetHouse)collidedObject.modelObject_;
      if(uiObject != null)
      {
        SCPetHouse selectedPetHouse = (SCPetHouse)uiObject.modelObject_;
        if(selectedPetHouse != null && petHouse != null)
        {
          sc_kAnimalType a1 = selectedPetHouse.getHabitatType();
          sc_kAnimalType a2 = petHouse.getHabitatType();
          
          isInSameGroup = a1 == a2;
        }
      }
    }
    
    if(isInSameGroup)
    {
        SC.Log("=========Pet House Touched");
        SCUIPetHouse petHouse = (SCUIPetHouse)collidedObject;
        
        if(getKey().Equals("pets_fetch_key"))
        {
            petHouse.performWhistleAction();
            SCMainController.sharedMainController(true).removeAttributeWindow(false);
        }
        else
        {
            // A successful feed keeps the attribute window open and refreshes it; a failed one
            // closes it.
            bool foodDragResult = petHouse.foodDragAction();
            if(foodDragResult) {
                SCMainController.sharedMainController(true).refreshAttributeWindow();
            } else {
                SCMainController.sharedMainController(true).removeAttributeWindow(false);
            }
        }
    }
    
    // Resetting the result means a second touch end without a new collision does nothing.
    collisionResult_ = kGOperationCollisionResult.kCollisionFail;
    
  }

  #endregion

  #region Collision Handling

  /// <summary>
  /// The result is success unless there is a selection and the collided object is missing or has a
  /// different client id; with no selection it stays success.
  /// </summary>
  public override void handleCollision() 
  {
    SCUIObject o = SCMainController.sharedMainController(true).selectedObject_;
    collisionResult_ = kGOperationCollisionResult.kCollisionSuccess;

    if (o) 
    {
        if (collidedObject == null || 
            collidedObject.modelObject_.getClientId() != o.modelObject_.getClientId())
        {
            collisionResult_ = kGOperationCollisionResult.kCollisionFail;
        }
    }
  }

  public override void handleTouchMovedOutsideCollision() 
  {
    collisionResult_ = kGOperationCollisionResult.kCollisionFail;
  }

  /// <summary>
  /// Also records the direction of the operation, output for the fetch key and input for any other
  /// key. Success requires matching habitat types.
  /// </summary>
  public override void handleMultiCollision(Vector2 touchLoaction) 
  {
    if(stopOperationMovement) return;

    bool isInSameGroup = false;
    bool isCollededObjPetHouse = collidedObject.getObjectType() == sc_kObjectType.sc_kObjectTypePetHouse;
    
    
    if(isCollededObjPetHouse)
    {
      SCPetHouse petHouse = (SCPetHouse)collidedObject.modelObject_;
      SCUIObject uiObject = SCMainController.sharedMainController(true).selectedObject_;
      if(uiObject != null)
      {
        SCPetHouse selectedPetHouse = (SCPetHouse)uiObject.modelObject_;
        if(selectedPetHouse != null && petHouse != null)
        {
          sc_kAnimalType a1 = selectedPetHouse.getHabitatType();
          sc_kAnimalType a2 = petHouse.getHabitatType();
          
          isInSameGroup = a1 == a2;
        }
      }
    }
    
    if(getKey().Equals("pets_fetch_key"))
    {
      setOperationType(sc_kAnimalOperationType.sc_kAnimalOperation_output);
    }
    else
    {
      setOperationType(sc_kAnimalOperationType.sc_kAnimalOperation_input);
    }
    
    if(isInSameGroup)
    {
        SC.Log("=========Pet House Touched");
        
        collisionResult_ = kGOperationCollisionResult.kCollisionSuccess;
    } 
    else 
    {
        collisionResult_ = kGOperationCollisionResult.kCollisionFail;
    }  
  }

  #endregion

  #region Useful Methods
  /// <summary>
  /// Returns this so creation can be chained.
  /// </summary>
  public SCPetOperation spriteWithImage(string name) {
    initWithImage(name);
    return this;
  }
  #endregion
  public void setOperationType(sc_kAnimalOperationType type)
  {
    operationType = type;
  }
  public sc_kAnimalOperationType getOperaitionType()
  {
    return operationType;
  }
}
