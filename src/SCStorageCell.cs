/*
 * Shows one scroller row of up to three storage items, each slot with a background, a thumbnail
 * and a count label. The popup's scroller delegate calls updateCell with three models, null for an
 * empty slot, which fills the slots and remembers each item's meta key. A touch on a slot sets
 * selectedColumn, enlarges that icon and opens the shared information box for that key.
 * HideInformationBox reverses the touch, and cellclicked opens the sale layer for the same
 * selected key. selectedColumn is the state these calls share, so a touch has to come first for
 * the key to match the slot the player means.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

public class SCStorageCell : EnhancedScrollerCellView
{
	#region VARIABLES

	[SerializeField]
    GameObject item1_bg;
    [SerializeField]
    GameObject item2_bg;
    [SerializeField]
    GameObject item3_bg;

    [SerializeField]
    Image item1_image;
    [SerializeField]
    Image item2_image;
    [SerializeField]
    Image item3_image;
    [SerializeField]
    Text item1_countLabel;
    [SerializeField]
    Text item2_countLabel;
    [SerializeField]
    Text item3_countLabel;

    /// <summary>
    /// Meta keys of the items last shown in each slot; an empty slot does not clear its key, so it
    /// keeps the value from an earlier updateCell.
    /// </summary>
    string metaKey1, metaKey2, metaKey3;

    /// <summary>
    /// Slot chosen by the last cellIconTouched, read by both getMetaKey and cellIconScaleUp.
    /// </summary>
    kSelectedColumn selectedColumn;

    SCStorageItemModel storageCellItem1, storageCellItem2, storageCellItem3;

	#endregion

	#region FUNCTIONS

    public SCStorageCell getInstance()
    {
        SCStorageCell tmpSCStorageCell = this;
        return tmpSCStorageCell;
    }

	private string getMetaKey()
	{
        // Any value other than column 1 or 2 falls through to slot 3, so the result is always one
        // of the three stored keys.
        if(selectedColumn == kSelectedColumn.kColumn1)
        {
            return  metaKey1;
        }
        else if(selectedColumn == kSelectedColumn.kColumn2)
        {
            return  metaKey2;
        }
        else
        {
            return  metaKey3;
        }
	}

    bool isThirdItemSelected()
    {
        if(selectedColumn == kSelectedColumn.kColumn3)
        {
            return true;
        }
        return false;
    }

    public void cellIconScaleUp(bool flag)
	{
        // Same column-to-image mapping as getMetaKey, so the enlarged icon is the slot whose key
        // the information box shows.
        Image selectedImage = null;
        if(selectedColumn == kSelectedColumn.kColumn1)
        {
            selectedImage = item1_image;
        }
        else if(selectedColumn == kSelectedColumn.kColumn2)
        {
            selectedImage = item2_image;
        }
        else
        {
            selectedImage = item3_image;
        }


        // true enlarges the icon to 110% as the touch highlight and false restores normal scale;
        // no flag records which state the icon is in.
        if (flag)
        {
            selectedImage.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        }
        else
        {
            selectedImage.transform.localScale = Vector3.one;
        }
        selectedImage = null;
	}
    
    public void cellIconTouched(int ItemNoTouched)
	{

        // selectedColumn is set before getMetaKey and cellIconScaleUp run, since both read it; an
        // index outside 0 to 2 changes nothing.
        switch (ItemNoTouched)
        {
        case 0:
            selectedColumn = kSelectedColumn.kColumn1;
            cellIconScaleUp(true);
            // The box is anchored at the touched image's world position, e.g. index 0 uses
            // metaKey1 at item1_image.
            SCControlLayer.sharedControlLayer(true)
                          .showInformationBox(this.getMetaKey(),item1_image.transform.position, kInformationView.kDescriptiveView, 1);
            break;
        case 1:
            selectedColumn = kSelectedColumn.kColumn2;
            SCControlLayer.sharedControlLayer(true)
                          .showInformationBox(this.getMetaKey(),item2_image.transform.position, kInformationView.kDescriptiveView, 1);
            cellIconScaleUp(true);
            break;
        case 2:
            selectedColumn = kSelectedColumn.kColumn3;
            SCControlLayer.sharedControlLayer(true)
                          .showInformationBox(this.getMetaKey(),item3_image.transform.position, kInformationView.kDescriptiveView, 1);
            cellIconScaleUp(true);
            break;
        default:
            break;
        }
	}
    
    public void cellclicked()
	{
        // Passes the storage popup singleton and the key of the last touched slot to the sale
        // layer.
        SCItemSaleLayer.getInstance(SCStoragePopUp.Instance, getMetaKey());
	}
    
    public void HideInformationBox()
	{
        cellIconScaleUp(false);
        SCControlLayer.sharedControlLayer(true).hideInformationBox(false);
	}
    
    /// <summary>
    /// Models are stored as given; a null model hides that slot instead of filling it.
    /// </summary>
    public void updateCell(SCStorageItemModel storageItem1, SCStorageItemModel storageItem2, SCStorageItemModel storageItem3)
    {
        this.storageCellItem1 = storageItem1;
        this.storageCellItem2 = storageItem2;
        this.storageCellItem3 = storageItem3;

        if (storageItem1 != null)
        {
            metaKey1 = storageItem1.getMetaId();

            // A count of 12 is shown as "x12".
            item1_countLabel.text = "x" + storageItem1.getCount().ToString();
            string item1_ImageName = SCUtil.getThumnailImagePath( storageItem1.getMetaId());
            // An empty thumbnail path skips loading and leaves whatever sprite the image already
            // had.
            if (item1_ImageName != string.Empty)
            {
                item1_image.sprite = SCUtil.LoadSprite(item1_ImageName);
            }
            item1_image.enabled = true;
            item1_bg.SetActive(true);
            item1_countLabel.enabled = true;
        }
        else
        {
            // All three views of the slot are hidden together, because a recycled cell may still
            // carry an earlier item's image and text.
            item1_image.enabled = false;
            item1_bg.SetActive(false);
            item1_countLabel.enabled = false;
        }

        if (storageItem2 != null)
        {
            metaKey2 = storageItem2.getMetaId();

            item2_countLabel.text = "x" + storageItem2.getCount().ToString();
            string item2_ImageName =  SCUtil.getThumnailImagePath( storageItem2.getMetaId());
            if (item2_ImageName != string.Empty)
            {
                item2_image.sprite = SCUtil.LoadSprite(item2_ImageName);
            }
            item2_image.enabled = true;
            item2_bg.SetActive(true);
            item2_countLabel.enabled = true;
        }
        else
        {
            item2_image.enabled = false;
            item2_bg.SetActive(false);
            item2_countLabel.enabled = false;
        }

        if (storageItem3 != null)
        {
            metaKey3 = storageItem3.getMetaId();
            item3_countLabel.text = "x" + storageItem3.getCount().ToString();
            string item3_ImageName =  SCUtil.getThumnailImagePath(storageItem3.getMetaId());
            if (item3_ImageName != string.Empty)
            {
                item3_image.sprite = SCUtil.LoadSprite(item3_ImageName);
            }
            item3_image.enabled = true;
            item3_bg.SetActive(true);
            item3_countLabel.enabled = true;
        }
        else
        {
            item3_image.enabled = false;
            item3_bg.SetActive(false);
            item3_countLabel.enabled = false;
        }
    }
	
	#endregion
}
