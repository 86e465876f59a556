/*
 * Drives one order-item row in a UI panel. Callers fill the row through setItemImage, setItemCount
 * and setIsItemComplete. Pressing the row shrinks it and opens a descriptive information box for
 * the stored item key, and releasing it restores the size and closes the box.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// Left as monobheaviour so that it can be easy to set things in inspector for prototyping
public class SCOrderItem : MonoBehaviour, IPointerDownHandler,IPointerUpHandler
{
    public Image tickImg;
    public Text orderItemCount;
    public Text availableCount;
    public Image orderItemImage;
    private string metaId_;
    // Use this for initialization
    void Start ()
    {
		
	}
	
    public void setItemVisible(bool visible)
    {
        transform.gameObject.SetActive(visible);
    }
	
	public void setItemCount(string countAvailable, string countNeeded)
	{
		string countString = " / " +countNeeded;

        // Both strings are parsed as integers, so a non-numeric count throws here. For example,
        // available "3" and needed "5" picks the controller's low-count colour and shows "3 / 5",
        // while "5" and "5" stays white.
        if (int.Parse(countNeeded) > int.Parse(countAvailable))
        {
            orderItemCount.color = SCMainController.sharedMainController().itemCountLowTextColor;
        }
        else
        {
            orderItemCount.color = Color.white;
        }
		orderItemCount.text = countAvailable + countString;
	}
    
	
	public void setItemImage(string storeKey_)
	{
		// The key is kept so that OnPointerDown can open the information box for this item, so
		// call this before the row can be pressed.
		metaId_ = storeKey_;
		VGObject obj = VGObject.getObjectForKey(storeKey_);
		string imgAddress = VGLoadUtil.getResourcePath(obj,obj.getResourceCheckPath(1));
        orderItemImage.sprite = SCUtil.LoadSprite(imgAddress);
	}
	
	public void setIsItemComplete(bool completed)
	{
		tickImg.enabled = (completed);
	}	

    public void OnPointerDown(PointerEventData eventData)
    {
        this.gameObject.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
        SCControlLayer.sharedControlLayer().showInformationBox(metaId_,this.transform.position,kInformationView.kDescriptiveView,1);
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        this.gameObject.transform.localScale = Vector3.one;
        SCControlLayer.sharedControlLayer().hideInformationBox();
    }
}
