/*
 * Shows one row of the special order list with up to two storage items. The popup's GetCellView
 * fills each row through updateCell, and a tap on either slot finds the open special order popup
 * and passes it that item's thumbnail path and meta id through setSelectedItemIcon.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;

public class SCPeddlerSpecialOrderCell : EnhancedScrollerCellView {

	[SerializeField]
	private Image rightMenuItem_;

	[SerializeField]
	private Image leftMenuItem_;

	[SerializeField]
	private Text leftItemCountLbl_;

	SCStorageItemModel leftItem_;
	SCStorageItemModel rightItem_;

	[SerializeField]
	private Text rightItemCountLbl_;

	/// <summary>
	/// leftItem is dereferenced without a null check, so it must be non-null. A null rightItem
	/// hides the right slot. When the right item has no thumbnail path, the slot's enabled state is
	/// left as it was, which matters when the scroller reuses the cell.
	/// </summary>
	public void updateCell(SCStorageItemModel leftItem, SCStorageItemModel rightItem) {
		leftItem_ = leftItem;
		leftItemCountLbl_.text = leftItem_.getCount ().ToString ();
		string leftFilePath = SCUtil.getThumnailImagePath (leftItem_.getMetaId ());
		if (leftFilePath != string.Empty) {
			leftMenuItem_.sprite = SCUtil.LoadSprite (leftFilePath);
		}

		if (rightItem != null) {
			rightItem_ = rightItem;
			rightItemCountLbl_.text = rightItem_.getCount ().ToString ();
			string rightFilePath = string.Empty;
			rightFilePath = SCUtil.getThumnailImagePath (rightItem_.getMetaId ());
			if (rightFilePath != string.Empty) {
				rightMenuItem_.sprite = SCUtil.LoadSprite (rightFilePath);
				rightMenuItem_.enabled = true;
				rightItemCountLbl_.enabled = true;
			} 

		} else {
			rightMenuItem_.enabled = false;
			rightItemCountLbl_.enabled = false;
		}
	}

	public void setParentRef(SCPeddlerSpecialOrderPopUp parentRef) {
	}

	/// <summary>
	/// Looks the popup up in the scene on each tap instead of holding a reference to it.
	/// </summary>
	public void leftItemPressed () {
		SCPeddlerSpecialOrderPopUp popUpRef = FindObjectOfType<SCPeddlerSpecialOrderPopUp> ();
		popUpRef.setSelectedItemIcon (SCUtil.getThumnailImagePath (leftItem_.getMetaId ()), leftItem_.getMetaId () );
	}

	public void rightItemPressed() {
		SCPeddlerSpecialOrderPopUp popUpRef = FindObjectOfType<SCPeddlerSpecialOrderPopUp> ();
		popUpRef.setSelectedItemIcon (SCUtil.getThumnailImagePath (rightItem_.getMetaId ()), rightItem_.getMetaId () );
	}

}
