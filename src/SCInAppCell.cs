/*
 * A scroller row that shows up to three in-app purchase items side by side and reports touches on
 * them to the in-app popup. updateCell fills each of the three columns from its own item, or hides
 * that column's icon when the item is null. On pointer down the cell records which column was
 * touched, registers itself as the popup's selected cell and notifies the popup. The popup can
 * then call getSelectedInAppItem or isCellIconVisible, which both read the column recorded here.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

public class SCInAppCell : EnhancedScrollerCellView
{
	[Header("Cell 1 Fields")]
	[SerializeField]
	private Text titleLabelCell1;

	[SerializeField]
	private Image ItemTypeCell1;

	[SerializeField]
	private Image ImageCell1;

	[SerializeField]
	private Text itemValueLabelCell1;

	[SerializeField]
	private Text priceTag1;

	[Header("Cell 2 Fields")]
	[SerializeField]
	private Text titleLabelCell2;

	[SerializeField]
	private Image ItemTypeCell2;

	[SerializeField]
	private Image ImageCell2;

	[SerializeField]
	private Text itemValueLabelCell2;

	[SerializeField]
	private Text priceTag2;

	[Header("Cell 3 Fields")]
	[SerializeField]
	private Text titleLabelCell3;

	[SerializeField]
	private Image ItemTypeCell3;

	[SerializeField]
	private Image ImageCell3;

	[SerializeField]
	private Text itemValueLabelCell3;

	[SerializeField]
	private Text priceTag3;

	/// <summary>
	/// Set by cellIcon_PointerDown, and read by every switch that picks one of the three columns.
	/// </summary>
	private kSelectedColumn selectedCell;

	private SCVGInAppItem inAppCellItem1;

	private SCVGInAppItem inAppCellItem2;

	private SCVGInAppItem inAppCellItem3;

	private void renderInAppOffersView()
	{
	}

	/// <summary>
	/// A selectedCell value outside the three columns gives false.
	/// </summary>
	public bool isCellIconVisible()
	{
		switch (this.selectedCell)
		{
		case kSelectedColumn.kColumn1:
			return this.ImageCell1.enabled;
		case kSelectedColumn.kColumn2:
			return this.ImageCell2.enabled;
		case kSelectedColumn.kColumn3:
			return this.ImageCell3.enabled;
		default:
			return false;
		}
	}

	public void cellIconScaleDown(bool flag)
	{
		Image image = null;
		switch (this.selectedCell)
		{
		case kSelectedColumn.kColumn1:
			image = this.ImageCell1;
			break;
		case kSelectedColumn.kColumn2:
			image = this.ImageCell2;
			break;
		case kSelectedColumn.kColumn3:
			image = this.ImageCell3;
			break;
		}
		image = null;
	}

	/// <summary>
	/// Returns whichever item updateCell last stored for the touched column, so a column given a
	/// null item yields null.
	/// </summary>
	public SCVGInAppItem getSelectedInAppItem()
	{
		switch (this.selectedCell)
		{
		case kSelectedColumn.kColumn1:
			return this.inAppCellItem1;
		case kSelectedColumn.kColumn2:
			return this.inAppCellItem2;
		case kSelectedColumn.kColumn3:
			return this.inAppCellItem3;
		default:
			return null;
		}
	}

	/// <summary>
	/// A cellNumber other than 1, 2 or 3 leaves selectedCell as it was, yet the cell still
	/// registers with the popup and forwards the event. For example, 2 selects kColumn2, and
	/// getSelectedInAppItem then returns inAppCellItem2.
	/// </summary>
	public void cellIcon_PointerDown(int cellNumber)
	{
		Debug.Log("cell Number " + cellNumber);
		if (cellNumber == 1)
		{
			this.selectedCell = kSelectedColumn.kColumn1;
		}
		else if (cellNumber == 2)
		{
			this.selectedCell = kSelectedColumn.kColumn2;
		}
		else if (cellNumber == 3)
		{
			this.selectedCell = kSelectedColumn.kColumn3;
		}
		// The popup needs this reference before InAppCell_PointerDown runs, because it reads the
		// selection through the cell.
		SCInAppPopUp.instance_.selectedCell = this;
		SCInAppPopUp.instance_.InAppCell_PointerDown();
	}

	public void cellIcon_PointerUp()
	{
		SCInAppPopUp.instance_.InAppCell_PointerUp();
	}

	/// <summary>
	/// All three items are stored first, even when they are null, so later selection lookups match
	/// what is on screen.
	/// </summary>
	public void updateCell(SCVGInAppItem inAppItem1, SCVGInAppItem inAppItem2, SCVGInAppItem inAppItem3)
	{
		this.inAppCellItem1 = inAppItem1;
		this.inAppCellItem2 = inAppItem2;
		this.inAppCellItem3 = inAppItem3;
		if (inAppItem1 != null)
		{
			this.ItemTypeCell1.SetNativeSize();
			this.titleLabelCell1.text = inAppItem1.getName();
			// For example, an item with 500 points shows "x 500".
			this.itemValueLabelCell1.text = "x " + inAppItem1.getPoints();
			string resourcePath = VGLoadUtil.getResourcePath(inAppItem1, inAppItem1.getResourceCheckPath(1));
			this.ImageCell1.sprite = SCUtil.LoadSprite(resourcePath);
			this.ImageCell1.SetNativeSize();
			this.ImageCell1.enabled = true;
			// The price is the item's default price after a dollar sign, for example "$ 0.99".
			this.priceTag1.text = "$ " + inAppItem1.getDefaultPrice();
		}
		else
		{
			// Only the icon is hidden, so the title, value and price labels keep whatever text
			// they held before.
			this.ImageCell1.enabled = false;
		}
		if (inAppItem2 != null)
		{
			this.ItemTypeCell2.SetNativeSize();
			this.titleLabelCell2.text = inAppItem2.getName();
			this.itemValueLabelCell2.text = "x " + inAppItem2.getPoints();
			string resourcePath2 = VGLoadUtil.getResourcePath(inAppItem2, inAppItem2.getResourceCheckPath(1));
			this.ImageCell2.sprite = SCUtil.LoadSprite(resourcePath2);
			this.ImageCell2.enabled = true;
			this.ImageCell2.SetNativeSize();
			this.priceTag2.text = "$ " + inAppItem2.getDefaultPrice();
		}
		else
		{
			this.ImageCell2.enabled = false;
		}
		if (inAppItem3 != null)
		{
			this.ItemTypeCell3.SetNativeSize();
			this.titleLabelCell3.text = inAppItem3.getName();
			this.itemValueLabelCell3.text = "x " + inAppItem3.getPoints();
			string resourcePath3 = VGLoadUtil.getResourcePath(inAppItem3, inAppItem3.getResourceCheckPath(1));
			this.ImageCell3.sprite = SCUtil.LoadSprite(resourcePath3);
			this.ImageCell3.enabled = true;
			this.ImageCell3.SetNativeSize();
			this.priceTag3.text = "$ " + inAppItem3.getDefaultPrice();
		}
		else
		{
			this.ImageCell3.enabled = false;
		}
	}
}
