using UnityEngine;

/// <summary>
/// Attribute window cell for an object being placed or moved: put it in the inventory (sc_move),
/// delete it (sc_delete) or turn it (sc_rotate). The action runs when the cell is released.
/// </summary>
public class SCManipulationOperation : SCOperation
{
	private sc_kManipulationType operationType_;

	public SCManipulationOperation spriteWithImageR(string name)
	{
		initWithImage(name);
		return this;
	}

	public void setOperationType(sc_kManipulationType type)
	{
		operationType_ = type;
	}

	public override void handleTouchEnd(Vector2 pos)
	{
		SCUIObject proposedObject = SCMainController.sharedMainController(true).proposedObject_;
		if (proposedObject == null)
		{
			return;
		}
		switch (operationType_)
		{
		case sc_kManipulationType.sc_move:
			proposedObject.removeSelfFromGrid(sc_kRemoveOperationType.sc_kRemoveOperationTypeInventory);
			break;
		case sc_kManipulationType.sc_delete:
			SCAttributeWindow.Instance.openDeleteObjectPopup();
			break;
		case sc_kManipulationType.sc_rotate:
			proposedObject.rotateClockWise();
			break;
		}
	}
}
