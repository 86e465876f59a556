using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One output slot of a maker's attribute window: shows the item being made in that slot,
/// highlights when an item is dragged onto it and opens the item's information on tap.
/// </summary>
public class SCOutputSprite : MonoBehaviour
{
	[SerializeField]
	Image itemImage;

	[SerializeField]
	GameObject highlight;

	string metaId_ = string.Empty;

	/// <summary>
	/// Empties the slot.
	/// </summary>
	public void Reset()
	{
		metaId_ = string.Empty;
		itemImage.enabled = false;
		highlight.SetActive(false);
	}

	public void renderOutputItemTexture(string metaId)
	{
		metaId_ = metaId;
		itemImage.sprite = SCUtil.LoadSprite(SCUtil.getThumnailImagePath(metaId));
		itemImage.enabled = true;
	}

	/// <summary>
	/// Shows the dragged item in the slot it would go to, with the highlight on.
	/// </summary>
	public void highlightOnCollision(string key)
	{
		itemImage.sprite = SCUtil.LoadSprite(SCUtil.getThumnailImagePath(key));
		itemImage.enabled = true;
		highlight.SetActive(true);
	}

	/// <summary>
	/// Takes the highlight off and shows the slot's own item again, or nothing when it is empty.
	/// </summary>
	public void resetHighight()
	{
		highlight.SetActive(false);
		if (metaId_ == string.Empty)
		{
			itemImage.enabled = false;
		}
		else
		{
			renderOutputItemTexture(metaId_);
		}
	}

	/// <summary>
	/// Opens the information box of the item in this slot; an empty slot shows nothing.
	/// </summary>
	public void showOutputSlotItemInfo(int boostFactor)
	{
		if (metaId_ == string.Empty)
		{
			return;
		}
		SCControlLayer.sharedControlLayer().showInformationBox(metaId_, transform.position, kInformationView.kIngrediantsView, boostFactor);
	}
}
