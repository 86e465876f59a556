using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the draggable operation cells of the attribute window. BigWindowImages are the cell
/// objects, five to a comb; each build puts the operation script that fits the selected object on
/// a cell. index is the next free cell (RestIndex starts over at the first) and selectedItem is
/// the holder a grabbed operation is moved under.
/// </summary>
public class SCOperationFactory : MonoBehaviour
{
	public static SCOperationFactory Instance;

	public List<GameObject> BigWindowImages;
	public Transform selectedItem;
	public int index;

	void Awake()
	{
		Instance = this;
		index = 0;
	}

	public int GetCurrentIndex()
	{
		return index;
	}

	public void RestIndex()
	{
		index = 0;
	}

	/// <summary>
	/// Shows or hides the background cell that the operation at cellIndex sits in.
	/// </summary>
	public void SetCellBG(int cellIndex, bool show)
	{
		SCOperationsReff reff = BigWindowImages[cellIndex].GetComponent<SCOperationsReff>();
		if (reff != null && reff.BGCell != null)
		{
			reff.BGCell.gameObject.SetActive(show);
		}
	}

	/// <summary>
	/// Puts the operation for the selected object on the cell of the item's position in the input
	/// list (itemIndex): a crop plot gets a seed or, for the collect key, the cutter; a pen feed
	/// or collect; a maker its recipes; a tree, obstacle or pet house their tools. key
	/// is the item's store key (or Constants.KEY_COLLECT_ACTION and the other action keys),
	/// imagePath its icon. An item above the player's level is shown locked. Other objects get
	/// no operation (null).
	/// </summary>
	public SCOperation createObjectR(string key, string imagePath, int itemIndex)
	{
		SCUIObject selectedObject = SCMainController.sharedMainController(true).selectedObject_;
		if (selectedObject == null)
		{
			return null;
		}

		GameObject cell = BigWindowImages[itemIndex];
		// Every operation on the cell goes: Destroy waits for the end of the frame, so one destroyed
		// by an earlier build in this frame is still there.
		foreach (SCOperation previous in cell.GetComponents<SCOperation>())
		{
			Destroy(previous);
		}

		SCOperation operation = null;
		switch (selectedObject.getObjectType())
		{
		case sc_kObjectType.sc_kObjectTypePatch:
		{
			SCPllowPatchOperation patchOperation = (SCPllowPatchOperation)cell.AddComponent(typeof(SCPllowPatchOperation));
			patchOperation.Initialize();
			patchOperation.spriteWithImage(imagePath);
			patchOperation.setOperationType(key == Constants.KEY_COLLECT_ACTION ? sc_kPllowOperationType.sc_Knife : sc_kPllowOperationType.sc_crop);
			operation = patchOperation;
			break;
		}
		case sc_kObjectType.sc_kObjectTypeHabitant:
		{
			SCAnimalOperation animalOperation = (SCAnimalOperation)cell.AddComponent(typeof(SCAnimalOperation));
			animalOperation.Initialize();
			operation = animalOperation.spriteWithImage(imagePath);
			break;
		}
		case sc_kObjectType.sc_kObjectTypeMaker:
		{
			SCMakerOperation makerOperation = (SCMakerOperation)cell.AddComponent(typeof(SCMakerOperation));
			makerOperation.Initialize();
			operation = makerOperation.spriteWithImage(imagePath);
			break;
		}
		case sc_kObjectType.sc_kObjectTypeTree:
		{
			SCTreeOperation treeOperation = (SCTreeOperation)cell.AddComponent(typeof(SCTreeOperation));
			treeOperation.Initialize();
			operation = treeOperation.spriteWithImage(imagePath);
			break;
		}
		case sc_kObjectType.sc_kObjectTypeObstacle:
		{
			SCObstacleOperation obstacleOperation = (SCObstacleOperation)cell.AddComponent(typeof(SCObstacleOperation));
			obstacleOperation.Initialize();
			operation = obstacleOperation.spriteWithImage(imagePath);
			break;
		}
		case sc_kObjectType.sc_kObjectTypePetHouse:
		{
			SCPetOperation petOperation = (SCPetOperation)cell.AddComponent(typeof(SCPetOperation));
			petOperation.Initialize();
			operation = petOperation.spriteWithImage(imagePath);
			break;
		}
		default:
			return null;
		}

		cell.SetActive(true);
		SetCellBG(itemIndex, true);
		operation.setKey(key);

		// Items still above the player's level are listed ahead, locked.
		VGProduct product = VGObject.getObjectForKey(key) as VGProduct;
		bool isUnlocked = product == null || SCGameState.sharedGameState(true).getUser().getLevel() >= product.getVisibleFromLevel();
		operation.setEnabled(isUnlocked);

		index = itemIndex + 1;
		return operation;
	}
}
