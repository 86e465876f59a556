/*
 * Drives a draggable item icon that the player picks up, drags over the game grid and releases.
 * Initialize wires references from the sibling SCOperationsReff and must run before setKey or
 * initWithImage, which use the count label and that component. A press claims
 * SCMainController.selectedOperation_, so only one item is held at a time; a drag moves the icon
 * under the finger and asks the grid what lies beneath. The empty virtual hooks handleCollision,
 * handleMultiCollision, handleTouchMovedOutsideCollision and handleTouchEnd are where deriving
 * classes act. Releasing restores the icon, frees the selection and resets the collision state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SCOperation : MonoBehaviour,IBeginDragHandler,IDragHandler,IEndDragHandler,IPointerDownHandler,IPointerUpHandler
{
	/// <summary>
	/// An empty key means no item is bound, and updateItemCount then hides the count.
	/// </summary>
	string itemkey_ = string.Empty;
	Vector3 initialPos;
	SCUIObject parent;

	/// <summary>
	/// Guards ccTouchBegan so an already grabbed item cannot be grabbed again.
	/// </summary>
	public tagSpriteState m_state;
	[HideInInspector]
	public GameObject countParent;
	[HideInInspector]
	public Text countLabel;
    public Image thisImg;
	SCOperationsReff sCOperationsReff;

	/// <summary>
	/// Together with stopOperationMovement this decides isEnabled; it is protected so deriving
	/// classes can set it.
	/// </summary>
	protected bool shouldBePurchased;
	[HideInInspector]
	public SCUIObject collidedObject;
	[HideInInspector]
	public bool stopOperationMovement;
	[HideInInspector]
	public kGOperationCollisionResult collisionResult_;
    
    [Header("Draging")]
	public BitBenderGames.MobileTouchCamera cam;
    public Transform parentTrans;
    public Transform previousParent;


	public void Initialize()
	{
		cam = BitBenderGames.MobileTouchCamera.Instance;
		parentTrans = SCAttributeWindow.Instance.SCOperationParent.transform;
		sCOperationsReff = GetComponent<SCOperationsReff>();
		countLabel = sCOperationsReff.countLabel;
		// The label's parent is the object that is shown or hidden as the whole count display.
		countParent = countLabel.transform.parent.gameObject;
		thisImg = sCOperationsReff.LockImage;
		// Add count label
		countLabel.enabled = true;
        // This is where endCounterRotation puts the icon back after it is released.
        previousParent = sCOperationsReff.BGCell.transform;
		collidedObject = null;
		shouldBePurchased = false;
	}

	// Getters and setters
	public string getKey()
	{
		return itemkey_;
	}

	public virtual bool shouldShowCount()
	{
		// Deriving classes should override this to determine whether to show the count or not
		return true;
	}

	public void updateItemCount()
	{
		// Starts as the non-product flag, so an empty key hides the count display instead of
		// printing a number.
		int count = Constants.FLAG_COUNT_NON_PRODUCT_ITEM;
		int axeCount = 0;
        if (!itemkey_.Equals(string.Empty))
		{
            // For these two keys the consumed amount is taken off the stored count: 5 in storage
            // with 2 consumed shows "x3".
            if (itemkey_ == "3_5_2")
			{
				axeCount = SCGameState.sharedGameState(true).getConsumedAxeCount();
			}
			else if (itemkey_ == "3_5_1")
			{
				axeCount = SCGameState.sharedGameState(true).getConsumedDynamiteCount();
			}

			// If storage itself returns the flag value for the key, the count is hidden as well.
			count = SCCentralStorageWrapper.sharedStorageWrapper(true).getCountForKey(itemkey_);

        }

        if (count == Constants.FLAG_COUNT_NON_PRODUCT_ITEM)
        {
			countParent.gameObject.SetActive(false);
        }
        else
        {
            if (countLabel)
            {
                countLabel.text = "x" + (count - axeCount);
            }
		}
	}

	public void hideOperationSprite() 
	{
		// This acts only while the flag is set; ccTouchBegan clears it when the held item has a
		// positive count, so then it does nothing.
		if(SCMainController.sharedMainController(true).showResourceNeedOnCollide)
		{
			stopOperationMovement = true;
            endCounterRotation();
            LeanTween.scale(gameObject, Vector3.one, 0.2f);
			SCAttributeWindow.Instance.MainComb.SetActive(true);
			SCMainController.sharedMainController(true).createAttributeWindow(Vector3.zero); 
		}
	}

	// Initializers
	public void setKey(string key)
	{
		itemkey_ = key;
		updateItemCount();
	}


	Vector3 getInitialPosition()
	{
		return initialPos;
	}

	public void initialPosition(Vector3 point)
	{
		initialPos = point;
		transform.position = point;
	}

	public virtual void setEnabled(bool shouldEnable)
	{
		// Do not allow bread movement till you have done the tutorial
		if(this is SCMakerOperation && SCGameState.sharedGameState(true).getTutorialManager().isTutorialActive() && SCGameState.sharedGameState(true).getTutorialManager().isDone(kTutorialStep.kTutorialBreadMakingAction))
		{
			shouldEnable = false;
		}
		// thisImg is the lock image, so the lock appears exactly when the item is disabled.
		thisImg.enabled = !shouldEnable;
		stopOperationMovement = !shouldEnable;

		// Disabling hides the count, but enabling does not show it again here.
		if (!shouldEnable && countParent != null)
		{
			countParent.SetActive(false);
		}
	}

	public void disableOperationItem()
	{
		sCOperationsReff.disableItemImage();
	}
	#region ccTouch methods
	bool ccTouchBegan(Vector3 touchPoint)
	{
		// Refuses a second grab, and any grab while another item is selected.
		if (m_state != tagSpriteState.kSpriteStateUngrabbed)
		{
			return false;
		}
		if(SCMainController.sharedMainController(true).selectedOperation_)
		{
			return false;
		}
		// Scaling and reparenting happen only when enabled, but the item is still selected and
		// shows its info box, so release still clears it.
		if (isEnabled())
		{
            // Add effects on selection
            LeanTween.scale(gameObject, new Vector3(1.15f,1.15f,1.15f), 0.2f);
            startCounterRotation();
		}
		SCMainController.sharedMainController(true).selectedOperation_ = this;
		m_state = tagSpriteState.kSpriteStateGrabbed;
		int count = SCCentralStorageWrapper.sharedStorageWrapper(true).getCountForKey(getKey());
		int axeCount = 0;
		if(itemkey_ == "3_5_2")
		{
			axeCount = SCGameState.sharedGameState(true).getConsumedAxeCount();
		}
		else if(itemkey_ == "3_5_1")
		{
			axeCount = SCGameState.sharedGameState(true).getConsumedDynamiteCount();
		}
		// A positive remaining count clears showResourceNeedOnCollide for this grab; onPointerUp
		// sets it back.
		if(count - axeCount > 0)
		{
			SCMainController.sharedMainController(true).showResourceNeedOnCollide = false;
		}
		if(itemkey_.Equals("revival_request"))
		{
			string mesg = ELLocaleManager.EL_LOCAL_VALUE("MAKE_REVIVAL_REQUEST");
			SCControlLayer.sharedControlLayer(true).showInformationBox(mesg, transform.position, kInformationView.kMessageView, 1);
		}
		else if(itemkey_.Equals("revival_announcement"))
		{
			string mesg = ELLocaleManager.EL_LOCAL_VALUE("MAKE_REVIVAL_ANNOUNCEMENT");
			SCControlLayer.Instance.showInformationBox(mesg, transform.position, kInformationView.kMessageView, 1);
        }
        else if (itemkey_ == "pets_fetch_key")
        {
            SoundManager.sharedSoundManager(true).playGrabEffect();
        }else
		{
			SCControlLayer.Instance.showInformationBox(itemkey_, transform.position, kInformationView.kDescriptiveView, 1);
		}
		return true;
	}

    public virtual void ccTouchMoved(Vector2 touchLoaction)
	{
		if(!stopOperationMovement && !shouldBePurchased)
		{
 			SCMainController mainController = SCMainController.sharedMainController(true);
			GridPoint modelPoint = SCSettings.GetGridPointFromScreenPosition(touchLoaction);
			SCUIObject collidedObj = mainController.getGridController().getUIObjectAtModelPoint(modelPoint);
			// When nothing sits exactly under the touch and a pet house is selected, a wider
			// search around the point and touch is tried.
			if(!collidedObj && mainController.selectedObject_)
			{
				if(mainController.selectedObject_.getObjectType() == sc_kObjectType.sc_kObjectTypePetHouse)
				{
					collidedObj = mainController.getGridController().findObjectInGridTouchWindowNearModelPointAndTouchPoint(modelPoint, touchLoaction);
				}
			}

			if (collidedObj != null)
			{
				// if the newly collided object is not the previous one
				if (collidedObject != collidedObj)  
				{
					collidedObject = collidedObj;
					handleCollision();
				}
				else
				{
					// Staying on the same object is passed to the multi-collision hook with the
					// touch position.
					handleMultiCollision(touchLoaction);
				}
			}
			else
			{
				handleTouchMovedOutsideCollision();
			}
		}
	}

	/// <summary>
	/// Empty defaults; deriving classes override these to react to collisions and release.
	/// </summary>
	public virtual void handleCollision()
	{

	}

	public virtual void handleTouchEnd(Vector2 pos)
	{

	}

	public virtual void handleMultiCollision(Vector2 touchLoaction)
	{

	}

	public virtual void handleTouchMovedOutsideCollision()
	{

	}

	#endregion
    #region IDrag handlers
    /// <summary>
    /// Virtual so deriving classes can intercept the press before the shared grab logic runs.
    /// </summary>
    public virtual bool MyccTouchBegan(PointerEventData eventData)
    {
        return ccTouchBegan(eventData.position);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        MyccTouchBegan(eventData);

    }

    public virtual void onPointerUp(PointerEventData eventData)
    {
		SCControlLayer.Instance.hideInformationBox(false);
        if (isEnabled())
        {
            endCounterRotation();
            LeanTween.scale(gameObject, Vector3.one, 0.2f);
            SCAttributeWindow.Instance.MainComb.SetActive(true);
        }
		SCControlLayer.Instance.hideInformationBox(false);
        // The selection is cleared before handleTouchEnd, but collidedObject is reset only after
        // it, so the hook can still read the last hit.
        SCMainController.sharedMainController(true).selectedOperation_ = null;
        handleTouchEnd(eventData.position);
        SCMainController.sharedMainController(true).showResourceNeedOnCollide = true;
        m_state = tagSpriteState.kSpriteStateUngrabbed;
        collidedObject = null;
    }

    /// <summary>
    /// Unity's handler interfaces forward to the lowercase virtual methods so deriving classes can
    /// override them.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        onPointerUp(eventData);
    }
    public virtual void onBeginDrag(PointerEventData eventData)
	{
        if (isEnabled())
        {
            SCAttributeWindow.Instance.MainComb.SetActive(false);
            SCAttributeWindow.Instance.focusBG.SetActive(false);
		}
	}
    public virtual void onDrag(PointerEventData eventData)
	{
        if (isEnabled())
        {
            cam.OnDragSceneObject();
            // The screen point becomes a world point with z forced to 0, and the grid lookup in
            // ccTouchMoved still uses the raw screen position.
            Vector3 collisionPoint = BitBenderGames.MobileTouchCamera.Instance.main.ScreenToWorldPoint(eventData.position);
            transform.position = new Vector3(collisionPoint.x, collisionPoint.y,0);
            ccTouchMoved(eventData.position);

            // The info box is hidden once the frame's delta in x or in y is above 3.
            if (eventData.delta.x > 3.0000f || eventData.delta.y > 3.0000f)
            {
				SCControlLayer.Instance.hideInformationBox(false);
			}
		}
	}
    public virtual void onEndDrag(PointerEventData eventData)
    { 
        if (isEnabled())
        {
            // The EventSystem sends pointer-up before end-drag, so the icon has already gone back
            // to its cell and is snapped to that cell's anchor.
            GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            SCMainController.sharedMainController(true).createAttributeWindow(Vector3.zero); 
        }
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        onBeginDrag(eventData);
    }
    public void OnDrag(PointerEventData eventData)
    {
        onDrag(eventData);
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        onEndDrag(eventData);
    }
    #endregion
    public bool isEnabled()
	{
        return (!stopOperationMovement && !shouldBePurchased);
	}

	// Image here is set according to item key
	public bool initWithImage(string name)
	{
        sCOperationsReff.setItemImage(name);
        m_state = tagSpriteState.kSpriteStateUngrabbed;

		addCountSprite();
		return true;
	}

    void addCountSprite()
    {
        bool shouldShowC = shouldShowCount();
        if (countParent != null)
        {
            countParent.SetActive(shouldShowC);
        }
    }

    public void startCounterRotation()
    {
        // While held, the icon sits under the factory's selectedItem, and both count objects
        // rotate back to 0.
        transform.SetParent(SCOperationFactory.Instance.selectedItem);
        rotateItemCounter(countParent, 0);
        rotateItemCounter(countLabel.gameObject, 0);
    }

    public void endCounterRotation()
    {
        // On release the icon returns to its cell, and the count parent and label rotate to
        // opposite angles of 55 and -55.
        transform.SetParent(previousParent);
        rotateItemCounter(countParent, 55);
        rotateItemCounter(countLabel.gameObject, -55);
    }

    public void rotateItemCounter(GameObject obj,float rotAmt)
    {
        // The rotation takes 0.2 seconds, the same as the scale tweens used on grab and release.
        LeanTween.rotateLocal(obj, new Vector3(0, 0, rotAmt), 0.2f);
    }
}
