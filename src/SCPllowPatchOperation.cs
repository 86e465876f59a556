/*
 * Applies a dragged crop or knife tool to plow patches and resets the drag when the pointer is
 * released. A collision counts only after the tool has touched the currently selected patch. From
 * then on, crop operations skip filled patches and knife operations act only on filled ones. Each
 * successful hit updates the item count and, during a tutorial, clears that patch's tutorial mode.
 * On release during the seeding or harvesting tutorial step, the first idle or fully grown patch
 * is selected, focused and given its attribute window.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// SCPllowPatchOperation class used for growing and harvesting of crops.
/// </summary>
public class SCPllowPatchOperation : SCOperation
{
	/// <summary>
	/// Cleared by Initialize and set by the first collision that passes the type checks.
	/// </summary>
	private bool is_attribute_window_removed_; 
	/// <summary>
	/// Latches true when the drag touches the selected patch and is not cleared in this class, so
	/// later collisions with other patches also proceed.
	/// </summary>
	private bool hasCropCollidedWithSelectedPatch = false; 
	/// <summary>
	/// Crop is the default until setOperationType changes it.
	/// </summary>
	private sc_kPllowOperationType operationType = sc_kPllowOperationType.sc_crop;

	public SCPllowPatchOperation()
	{
	} 
    public void Initialize()
    {
        // Base setup runs first, then the attribute-window flag starts out false.
        base.Initialize();
        is_attribute_window_removed_ = false;

  
    }
    public override void handleCollision()
	{		 
		// Only patches react; a collision with any other object ends handling here.
		if (collidedObject.getObjectType() != sc_kObjectType.sc_kObjectTypePatch)
		{
			return;
		}

		SCUIPllowPatch patch = (SCUIPllowPatch)collidedObject;

		if (collidedObject == SCMainController.sharedMainController(true).selectedObject_)
		{
			hasCropCollidedWithSelectedPatch = true;
		}

		if (!hasCropCollidedWithSelectedPatch)
			return;

		sc_kPllowOperationType type = getOperaitionType();

		// A filled patch cannot take another crop.
		if (type == sc_kPllowOperationType.sc_crop && patch.getCurrentstate() == sc_kPatchState.sc_kPatchStateFilled)
		{
			return;
		}

		// The knife only works on a filled patch.
		if (type == sc_kPllowOperationType.sc_Knife && patch.getCurrentstate() != sc_kPatchState.sc_kPatchStateFilled)
		{
			return;
		}

		if (!is_attribute_window_removed_)
		{ 
			is_attribute_window_removed_ = true;
		}

		// The patch applies the operation. Only kCollisionSuccess leads to the tutorial and
		// item-count updates, and the result is kept in collisionResult_.
		collisionResult_ = patch.handleCollisionOnObject(getOperaitionType(), this, getKey());
		if (kGOperationCollisionResult.kCollisionSuccess == collisionResult_)
		{
			/**
			 * @mechanic Tutorial 
			 * @description If any patch is tap for crop harvesting or crop seeding then disable tutorial mode for this patch.
			 */
			if (SCGameState.sharedGameState(true).getTutorialManager().isTutorialActive())
			{
				collidedObject.setTutorialMode(false);
			}

			updateItemCount();
		}
	}  



	private sc_kPllowOperationType getOperaitionType()
	{
		return this.operationType;
	}

	/// <summary>
	/// Loads the sprite and returns this instance, so a new operation can be set up in one
	/// expression.
	/// </summary>
	public SCPllowPatchOperation spriteWithImage(string name)
	{
		initWithImage(name);
		return this;
	}

	public void setOperationType(sc_kPllowOperationType type)
	{
		this.operationType = type;
	}


	
	#region Pointer Event Callbacks

	public override void onPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
    {
		SCControlLayer.Instance.hideInformationBox();
		// Scale and the attribute window's main comb are restored only when the operation is
		// enabled; the reset below always runs.
		if (isEnabled())
		{
			endCounterRotation();
            LeanTween.scale(gameObject, Vector3.one, 0.2f);
			SCAttributeWindow.Instance.MainComb.SetActive(true);
		} 
		SCControlLayer.Instance.hideInformationBox();
		SCMainController.sharedMainController(true).selectedOperation_ = null;
		handleTouchEnd(eventData.position);
		SCMainController.sharedMainController(true).showResourceNeedOnCollide = true;
        // Marking the sprite ungrabbed and dropping collidedObject makes the next drag start with
        // no collision target.
        m_state = tagSpriteState.kSpriteStateUngrabbed;
        collidedObject = null;

		/**
		 * @skill Tutorial Behaviour 
		 * @description show attribute window of selected plow patch patch during farm tutorial 
		 */
		SCTutorialManager tutorialManager = SCGameState.sharedGameState(true).getTutorialManager();
		if (tutorialManager.isTutorialActive())
		{
			// The tutorial step decides which patch state to look for; any other step leaves
			// patches null, and nothing is selected.
			kTutorialStep step = (kTutorialStep)SCGameState.sharedGameState(true).getUser().getTutorialStep();
			List<SCUIObject> patches = null;
			if (step == kTutorialStep.kTutorialCropsSeedingAction)
			{
				//crop seeding
				patches = SCGameState.sharedGameState(true).getFarmManager().getPlowPatchesByStateR(sc_kPatchState.sc_kPatchStateIdle);
			}
			else if (step == kTutorialStep.kTutorialCropsHarvestingAction)
			{
				//crop harvesting
				patches = SCGameState.sharedGameState(true).getFarmManager().getPlowPatchesByStateR(sc_kPatchState.sc_kPatchStateFullyGrown);
			}

			if (patches != null && patches.Count > 0)
			{
				// Takes the first matching patch.
				SCUIObject uiPatch = patches[0];
				if (uiPatch != null)
				{
					uiPatch.setObjectTouchState(sc_kObjectTouchState.sc_kObjectTouchStateShowAttribute);
					SCMainController.sharedMainController(true).selectedObject_ = uiPatch;
					BitBenderGames.FocusCameraOnItem.Instance.FocusCameraOnTarget(uiPatch.getCentrePosition(), 400.0f);
					SCMainController.sharedMainController(true).createAttributeWindow(uiPatch.transform.position);
				}
			}
		} 
	}

	#endregion




}
