/*
 * Drives one order cell in the train orders popup, showing an item icon, a count, a selection
 * frame, a completion tick and an exclamation mark. Pressing the cell asks popupRef to refresh its
 * view for this cell's order id and shrinks the parent object, and releasing scales it back. The
 * tap sound plays on every press.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SCTrainOrderItemMenuCell : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public SCTrainOrdersPopUp popupRef;
    public Text countLbl_;
    public Image itemIcon_;
    public Image exclaimationMark_;
    private string orderId_;
    public Image orderSelectedItemBgFrame_;
    public GameObject orderCompleteTick_;
    bool isAnimating = false;
    bool isOrderCompleted = false;

    private string metaKey_;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public SCTrainOrderItemMenuCell getInstance(SCTrainOrdersPopUp popup)
    {
        return null;
    }

    /*-----------------------------Animations-----------------------------------*/

    public void playAnimation(string animationSequenceName, float duration)
    {
    }

    public void completedAnimationSequenceNamed(string name)
    {
    }

    #region Set Scale methods
    /// <summary>
    /// The frame always follows isSelected, but the animation starts only on selection while
    /// isAnimating is false; this class never resets isAnimating, so later calls only toggle the
    /// frame.
    /// </summary>
    public void setIsOrderSelected(bool isSelected)
    {
        orderSelectedItemBgFrame_.enabled = isSelected;

        if (isAnimating == true)
            return;

        if (isSelected == true)
        {
            playAnimation("pageClicked", 1.0f);
            isAnimating = true;
        }
    }
    #endregion

    public void updateImageForMetaKey(string key)
    {
        // The key is stored even when empty, but an empty key leaves the previous sprite in place;
        // if no sprite exists at the path, Resources.Load returns null and the icon is cleared.
        metaKey_ = key;
        if (metaKey_ != string.Empty)
        {
            string itemIconPath = SCUtil.getThumnailImagePath(metaKey_);
            itemIcon_.sprite = (Sprite)Resources.Load(itemIconPath, typeof(Sprite));
        }
    }

    // update count
    public void setCount(int count)
    {
        // A count of 3 shows as x3.
        string countStr = count.ToString();
        countLbl_.text = ("x" + countStr);
    }

    public void updateBgTexture(string path, bool isGrey)
    {
    }
    // update item texture
    public void updateItemTexture(Sprite texture, bool isGrey)
    {
        // A null texture keeps the current sprite.
        if (texture != null)
        {
            itemIcon_.sprite = texture;
        }
    }

    public void setIsOrderCompleted(bool completed)
    {
        // Records completion and shows or hides the tick to match.
        isOrderCompleted = completed;
        orderCompleteTick_.SetActive(completed);
        if (orderId_ != string.Empty)
        {
            SCTrainOrderModel orderModel = SCGameState.sharedGameState().getTrainOrdersManager().getTrainOrderForId(orderId_);
            if (orderModel != null && popupRef != null)
            {
                bool displayClicked = popupRef.isDiplayRequired(orderModel);
            }
        }
    }

    public bool getIsOrderCompleted()
    {
        return isOrderCompleted;
    }

    public void setOrderTitle(string title)
    {
    }
    //set order id
    public void setOrderId(string val)
    {
        // The stored id is what OnPointerDown passes to the popup; with an empty id, a press only
        // plays the sound.
        orderId_ = val;
        if (orderId_ != string.Empty)
        {
            SCTrainOrderModel orderModel = SCGameState.sharedGameState().getTrainOrdersManager().getTrainOrderForId(orderId_);
            if (orderModel != null && popupRef != null)
            {
                bool displayClicked = popupRef.isDiplayRequired(orderModel);
            }

        }
    }

    public void setMenuItemVisible(bool visible)
    {
        gameObject.SetActive(visible);
    }
    //to display exclamation mark
    public void displayExclaimationMark(bool flag)
    {
        exclaimationMark_.enabled = flag;
    }

    //when the cell is pressed
    public void OnPointerDown(PointerEventData eventData)
    {
        // popupRef is tested with Unity's object truthiness, so a destroyed popup counts as
        // absent.
        if (popupRef && orderId_ != string.Empty)
        {
            popupRef.refreshViewForOrderId(orderId_);
            // Shrinks the parent to 90% over 0.1 s; OnPointerUp returns it to full size whether or
            // not this branch ran.
            LeanTween.scale(transform.parent.gameObject, new Vector3(0.9f, 0.9f, 0.9f), 0.1f);
        }

        /*>>>>>>>>>>>SOUND_MGR_START<<<<<<<<<<<*/
        SoundManager.sharedSoundManager().playButtonTapMusic();
        /*<<<<<<<<<<<SOUND_MGR_END<<<<<<<<<<<*/
    }

    //when the cell is released
    public void OnPointerUp(PointerEventData eventData)
    {

        LeanTween.scale(transform.parent.gameObject, Vector3.one, 0.1f);
    }

}
