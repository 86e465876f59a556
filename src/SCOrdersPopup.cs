/*
 * Shows the truck orders popup: a column of order menu cells, the selected order's required items,
 * coins and XP, and the ship, delete and speed-up buttons. sharedOrderPopup(true) resets the
 * single instance and hides every cell and item. populateOrdersView then loads the truck order
 * manager's orders map, and refreshViews fills the cells and the detail panel. Menu cells are
 * addressed by an order's 1-based position; selectedOrderIndex uses the same numbering and treats
 * 0 as no selection. Button handlers clear isClickable and re-enable it through enableTouchCB, and
 * orderBtnState_ records which action resourceNeededCallback should finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI ;

public class SCOrdersPopup : SCUIObject {

    /// <summary>
    /// Records which button started a resource check, so resourceNeededCallback knows which action
    /// to complete.
    /// </summary>
    enum kSCOrderButtonPressedState
    {
        kSCDefault ,
        kSCShipOrderPressed ,
        kSCSpeedupOrderPressed ,
        kSCDeleteOrderPressed
    }

    /// <summary>
    /// Guards the delete and private ship paths against repeated taps. It is set back to true by
    /// enableTouchCB, by sharedOrderPopup(true) and by the ship branch of resourceNeededCallback.
    /// </summary>
    private     bool                  isClickable = false ;
    /// <summary>
    /// The truck order manager's orders map, fetched again on every populateOrdersView call and
    /// looked up with the key held in selectedOrder.
    /// </summary>
    private     ELMap                 ordersMap_;

    //containser UI
    [SerializeField]
    private     Image                 xpIcon_;
    [SerializeField]
    private     Image                 coinIcon_;
    [SerializeField]
    private     Text                 titleLabel_;
    [SerializeField]
    private     List<SCOrderItem>     orderItemsArray    = null ;
    [SerializeField]
    private     Text                 noOrderLbl_;
    [SerializeField]
    private     Text                 XPsCountLbl_;
    [SerializeField]
    private     List<SCOrderItemMenuCell>     ordersMenuArray = null ;
    [SerializeField]
    private     Text                 getNowLabel_;
    [SerializeField]
    private     Text                 speedupLabel_;
    [SerializeField]
    private     Text                 coinsCountLbl_;
    [SerializeField]
    private     Text                 orderFromLabel_;
    [SerializeField]
    private     Text                 goNowButtonLabel_;
    [SerializeField]
    private     Text                 deleteButtonLabel_;
    [SerializeField]
    private     Image                gemIconSprite_;
    [SerializeField]
    private     Button               crossMenuItem_;
    [SerializeField]
    private     Text                 orderItemsLabel_;
    [SerializeField]
    private     Button               orderShipButton_;
    [SerializeField]
    private     Image                orderSpeedupButton_;
    [SerializeField]
    private     Button               orderDeleteButton_;
    [SerializeField]
    private     Text                 orderDeleteButtonText_;
    [SerializeField]
    private     Text                 orderShipButtonText_;
	[SerializeField]
	private  	Color                orderShipButtonTextNormalColor_;
	[SerializeField]
	private  	Color                orderDeleteButtonTextNormalColor_;
	[SerializeField]
	private  	Color                orderShipButtonTextDisableColor_;
    [SerializeField]
	private  	Color                orderDeleteButtonTextDisableColor_;

    private     int                  layerTag;
    private     bool                 isCrossPressed;


    //singleton ----
    private     static SCOrdersPopup  sharedOrderPopUp_   = null ;
    private static SCOrdersPopup instance_;

    [SerializeField]
    private     Image                backgroundSprite_;	
    [SerializeField]
    private     Image                orderItemsBgSprite_;	

    [HideInInspector]
    public      string                selectedOrder;
    [HideInInspector]
    public      int                   selectedOrderIndex = 0; 
    
    //handling resouce checking
    private SCOrdersPopup.kSCOrderButtonPressedState orderBtnState_;

   /// <summary>
   /// Only the first instance to wake is registered as instance_.
   /// </summary>
   private  void Awake()
	{
		if(instance_ == null)
		{
			instance_ = this;
            orderBtnState_ = kSCOrderButtonPressedState.kSCDefault ;
		}
	}

	SCOrdersPopup getInstance()
	{
		return this;
	}

	#region Public Methods
	/// <summary>
	/// Tap handler for shipping. It skips the isClickable check that shipOrder makes, marks the
	/// ship action as pending, collects the truck reward, hands the selected cell to the manager's
	/// shipOrder and then hides the information box.
	/// </summary>
	public void shipOrderClicked(bool result = false)
	{
        SC.Log("shipOrder");
        isClickable = false ;
        orderBtnState_ = kSCOrderButtonPressedState.kSCShipOrderPressed ;
        SCOrderTruck.sharedInstance().collectOrderReward();
        // selectedOrderIndex is 1-based, so selection 3 uses ordersMenuArray[2].
        SCOrderItemMenuCell orderMenuCell_ = ordersMenuArray[selectedOrderIndex-1] ;
        SCGameState.sharedGameState().getTruckOrderManager().shipOrder(this, orderMenuCell_, result);
		SCControlLayer.sharedControlLayer().hideInformationBox(false);		
    }
    #endregion

    void setLabelsText()
    {
        titleLabel_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_ORDERS) ;
        getNowLabel_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_GET_NOW) ;
        orderFromLabel_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("ORDER_FROM") ;
        noOrderLbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_NO_ORDER_AVAILABLE) ;
        orderItemsLabel_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("SELECT_AN_ORDER") ;
        goNowButtonLabel_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_ORDER_GO_NOW_LABEL) ;
        orderDeleteButtonText_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_ORDER_DELETE_LABEL) ;
    }



	/// <summary>
	/// Guarded ship path used by resourceNeededCallback once resources are confirmed. It returns at
	/// once while clicks are disabled.
	/// </summary>
	private void shipOrder(bool result = false)
	{

        if (!isClickable)
        {
            return;
        }
        isClickable = false ;
        SCOrderTruck.sharedInstance().collectOrderReward();
        SCOrderItemMenuCell orderMenuCell_ = ordersMenuArray[selectedOrderIndex-1] ;
	    SCGameState.sharedGameState().getTruckOrderManager().shipOrder(this, orderMenuCell_, result);
	}





	/// <summary>
	/// Hides every menu cell and every item slot, so that only what the current map holds is shown
	/// again by populateOrdersView and refreshViews.
	/// </summary>
	void hideOrdersUI()
	{
		int countOfItems = ordersMenuArray.Count ;
		for(int i = 0 ; i < countOfItems;i++)
		{
			SCOrderItemMenuCell orderMenuCell = ordersMenuArray[i] ;
			orderMenuCell.setMenuItemVisible(false);
		}
		countOfItems = orderItemsArray.Count ;
		for(int i = 0 ; i < countOfItems ;i++)
		{
			SCOrderItem item = orderItemsArray[i] ;
			item.setItemVisible(false);
		}

	}

	public void deleteOrderCliked()
	{
        SC.Log("deleteOrderCliked");

        if (!isClickable)
        {
            return;
        }

        isClickable = false ;
        SoundManager.sharedSoundManager().playButtonTapMusic();

        SCOrdersModel order = (SCOrdersModel) ordersMap_.getValueForKey(selectedOrder);
        // If the selected key has no order, nothing is deleted.
        if(order == null)return;

        SCOrderItemMenuCell orderMenuCell_ = ordersMenuArray[selectedOrderIndex-1] ;

        orderMenuCell_.setIsOrderCompleted(false);
        // The manager removes the old order and returns the key of its replacement, which becomes
        // the selection. The cell is then put in its deleted state, and refreshViews shows a
        // countdown while the new order's publish time is still ahead of server time.
        selectedOrder = SCGameState.sharedGameState().getTruckOrderManager().deletePrevAndGenerateNew(selectedOrder, orderMenuCell_,false);

        if (!orderMenuCell_.getIsDeleted())
        {
            orderMenuCell_.deleteOrder();
        }


        refreshViews(selectedOrderIndex);
        // Clicks are re-enabled only after the views have been redrawn.
        StartCoroutine(enableTouchCB(0.1f));

    }

    /// <summary>
    /// Loads the manager's orders into the menu cells, then hands selection and details to
    /// refreshViews.
    /// </summary>
    void populateOrdersView()
    {
        if (ordersMap_ != null)
        {
            ordersMap_ = null;
        }

        ordersMap_ = SCGameState.sharedGameState().getTruckOrderManager().getOrdersMap();
        selectedOrderIndex = SCGameState.sharedGameState().getTruckOrderManager().getSelectedOrder();


        ELArray ordersKeys = ordersMap_.getAllKeysN();

        // With no keys, the popup shows only the no-orders label.
        if (ordersKeys == null)
        {
            orderFromLabel_.enabled = false;
            orderItemsLabel_.enabled = false;
            noOrderLbl_.enabled = true;
            return;
        }
        int sizeOfOrders   = ordersKeys.count();
        for (int i = 0; i < sizeOfOrders; i++)
        {

            string key = ordersKeys.getStringValueAtIndex(i, string.Empty);
            SCOrdersModel order = (SCOrdersModel)ordersMap_.getValueForKey(key);

            int coin = order.getCoins();
            int xp = order.getXPs();

            // Orders that pay no coins or no XP are removed from the map instead of being shown;
            // for example, coins 0 with XP 5 is deleted.
            if (coin <= 0 || xp <= 0)
            {
                SC.Log("Deleting order with Coins :" + coin + " & XP:" + xp);
                ordersMap_.deleteValueForKey(key);
                continue;
            }
            SCOrderItemMenuCell orderMenuCell_ = ordersMenuArray[order.getPosition()-1] ;
    		
	    	orderMenuCell_.setMenuItemVisible(true);
    		orderMenuCell_.setCoinsCount(coin);
	    	orderMenuCell_.setXPsCount(xp);
		    // The tag is the loop index plus one, not the order position.
		    orderMenuCell_.setTag(i+1);
		
        }
		
		noOrderLbl_.enabled =(sizeOfOrders == 0 ? true:false);
		orderFromLabel_.enabled =(selectedOrderIndex > 0 && sizeOfOrders > 0 ? true:false);
		orderItemsLabel_.enabled = (sizeOfOrders > 0 ? true : false);

        refreshViews(selectedOrderIndex);

        ordersKeys = null ;
    }

    /// <summary>
    /// Both arguments are ignored; every call only repositions the tutorial's order-board arrow.
    /// </summary>
    void playAnimation(string animationSequenceName, float duration = 0)
    {
        SCTutorialArrow.instance.ChangePositionOfOrderBoardArrow();
    }

	#region Mandatory Methods from SCObject
    /// <summary>
    /// With newInstanceCall false this only returns the shared popup. With true it also resets
    /// clicks, the ship button state, the labels and the order views, restarts the tutorial pulse
    /// on the ship button and registers the popup with the truck order manager.
    /// </summary>
    public static SCOrdersPopup sharedOrderPopup(bool newInstanceCall = false)
	{
		if(sharedOrderPopUp_ == null)
		{
			sharedOrderPopUp_ = instance_ ;
		}
        if (newInstanceCall)
		{

            sharedOrderPopUp_.isClickable = true;
            bool shipAvailable = SCOrderTruck.sharedInstance().getIsTruckAvailable();
            sharedOrderPopUp_.orderShipButton_.interactable = SCOrderTruck.sharedInstance().getIsTruckAvailable();
            sharedOrderPopUp_.orderShipButtonText_.color = ((SCOrderTruck.sharedInstance().getIsTruckAvailable())? sharedOrderPopUp_.orderShipButtonTextNormalColor_ : sharedOrderPopUp_.orderShipButtonTextDisableColor_);
            sharedOrderPopUp_.setLabelsText();
            sharedOrderPopUp_.hideOrdersUI();
			sharedOrderPopUp_.populateOrdersView();

			// Cancelling any running tween and resetting the scale keeps repeated openings from
			// stacking pulses or leaving the button enlarged.
			if(LeanTween.isTweening(sharedOrderPopUp_.orderShipButton_.gameObject)){
				LeanTween.cancel(sharedOrderPopUp_.orderShipButton_.gameObject);
				sharedOrderPopUp_.orderShipButton_.transform.localScale = Vector3.one;
			}
					
			if(SCGameState.sharedGameState().getTutorialManager().isTutorialActive())
			{
				SCControlLayer.Instance.Tutorial_Racoon.hidePopUp();
				// Pulses the ship button back and forth in a loop while a tutorial is active.
				LeanTween.scale(sharedOrderPopUp_.orderShipButton_.gameObject,new Vector3(1.05f,1.105F,1.05f),0.1f).setLoopPingPong();
			}

            SCGameState.sharedGameState().getTruckOrderManager().setOrdersPopupRefrence(sharedOrderPopUp_);
        }

		return sharedOrderPopUp_;
	}
	
	public void newOrder()
    {
        SCOrderItemMenuCell orderMenuCell_ = ordersMenuArray[selectedOrderIndex-1] ;
        selectedOrder = SCGameState.sharedGameState().getTruckOrderManager().deletePrevAndGenerateNew(selectedOrder, orderMenuCell_);
    }

    public void removeView()
    {

    }
    /// <summary>
    /// Unity runs a coroutine up to its first yield inside StartCoroutine, so clicks are re-enabled
    /// as soon as this is started.
    /// </summary>
    public IEnumerator enableTouchCB(float dt)
    {
        this.isClickable = true;
        yield return null ;
    }

    public void     CloseOrderPopup()
    {
        // Does nothing while a tutorial is active, so the popup cannot be closed mid-tutorial.
        if (!SCGameState.sharedGameState().getTutorialManager().isTutorialActive())
        {
		    SCGameState.sharedGameState().getPopUpManager().removeCurrentPopUp(true);
        }

    }
    /// <summary>
    /// Tears down popup state. It hides the information box, clears the main controller's selected
    /// object and, during a tutorial, points the arrow back at the orders board. It also clears the
    /// manager's reference to this popup.
    /// </summary>
    public override void  removePopUp()
	{
        SCControlLayer.sharedControlLayer().hideInformationBox(false);
        SCMainController.sharedMainController().removeAttributeWindow(false);
        SCMainController.sharedMainController().selectedObject_ = null;
        SoundManager.sharedSoundManager().playCancelEffect();
        SCTutorialManager tutorialManager_ = SCGameState.sharedGameState().getTutorialManager();
        if (tutorialManager_.isTutorialActive())
        {
            SCTruckOrderManager  truckOrderManager_ = SCGameState.sharedGameState().getOrdersManager();
            SCOrdersBoard        orderBoard = truckOrderManager_.getSCOrdersBoard() ;
            tutorialManager_.updateArrowPosition(kTutorialArrowContainerType.kContainerOrdersBoard);
        }
        SCGameState.sharedGameState().getOrdersManager().setOrdersPopupRefrence(null);
        this.removeView();

    }
	#endregion


    /// <summary>
    /// Redraws all menu cells and the detail panel for the order at the given 1-based position,
    /// first storing that position in the truck order manager.
    /// </summary>
    public void refreshViews( int selectedOrder)
	{
        // Stays true unless a tutorial is active, an order is selected and the order-board hold
        // step is unfinished outside the reskin config. The ship button further down depends on
        // it.
        bool tutorialHoldStepDone = true;

        SCTutorialManager tutorialManager_ = SCGameState.sharedGameState().getTutorialManager();

        if (tutorialManager_.isTutorialActive())
        {
            Vector2 unscaledTipPoint = Vector2.zero ;
            kArrowAnimationType type = kArrowAnimationType.kArrowPointing ;

            if (selectedOrder == 0)
            {
                SC.Log("Selected Order == 0");
            }
            else
            {
                SC.Log("Selected Order == 0         else");
                tutorialHoldStepDone = tutorialManager_.isDone(kTutorialStep.kTutorialOrderBoradHoldAction);

                bool isGreenAcresReskin = VGGameConfig.sharedInstance().isGreenAcresReskin();
                if (!tutorialHoldStepDone && !isGreenAcresReskin)
                {
                    SC.Log("!tutorialHoldStepDone");
                }
                else
                {
                    SC.Log("!tutorialHoldStepDone       else");
                    // In the reskin config, an unfinished hold step is reported through
                    // informationBoxShown and then treated as done.
                    if (isGreenAcresReskin && !tutorialHoldStepDone)
                    {
                        tutorialManager_.informationBoxShown();
                        tutorialHoldStepDone = true;
                    }
                }
            }
            tutorialManager_.updateArrowPosition(kTutorialArrowContainerType.kContainerMainScene);
        }
	    else
	    {
	    	SCControlLayer.Instance.Tutorial_Arrow.HidePopUp();
	    }

        SCGameState.sharedGameState().getTruckOrderManager().setSelectedOrder(selectedOrder);
		
		long time = VGGameLoader.sharedInstance().getServerTime() ;
		
		
		ELArray keys = ordersMap_.getAllKeysN();
		
		if(keys == null)
			return ;

        int size_ = keys.count();
        for(int i = 0 ; i < size_ ; i++)
        {
            string key = keys.getStringValueAtIndex(i,string.Empty);
            SCOrdersModel order = (SCOrdersModel)ordersMap_.getValueForKey(key);

            SCOrderItemMenuCell orderMenuCell_ = ordersMenuArray[ order.getPosition() -1] ;
			if(orderMenuCell_ != null)
			{
				orderMenuCell_.setMenuItemVisible(true);
				// The matching order becomes the selection. Its template number becomes the new
				// selectedOrder key, and its new-order flag is passed to the cell once and then
				// cleared.
				if (order.getPosition() == selectedOrder)
				{
					this.selectedOrder = order.getTemplateNumber() ;
					this.selectedOrderIndex = selectedOrder ;
					orderMenuCell_.setCoinsCount(order.getCoins());
					orderMenuCell_.setXPsCount(order.getXPs());
					orderMenuCell_.setIsOrderSelected(true,order.getIsNewOrder());
					order.setIsNewOrder(false);
				}
				else
				{
					orderMenuCell_.setIsOrderSelected(false, false);
				}


				// A deleted cell whose order publishes later than server time shows a countdown;
				// for example, publish time 1000 against server time 940 leaves 60 to wait.
				// Otherwise the cell shows whether the order's items are complete.
				if (orderMenuCell_.getIsDeleted() && order.getPublishTime() > time)
				{

					orderMenuCell_.deleteOrder();
					orderMenuCell_.startTimer(order.getPublishTime());
				}
				else
					orderMenuCell_.setIsOrderCompleted(SCGameState.sharedGameState().getTruckOrderManager().getIsOrderCompleted(order));
				
				
			}

        }
        keys = null;
		
		SCOrdersModel currentSelectedOrder = (SCOrdersModel)ordersMap_.getValueForKey(this.selectedOrder);

        // With no selected order, both buttons are disabled and their texts greyed, and the detail
        // panel is left as it was.
        if (currentSelectedOrder == null)
        {
		    this.orderDeleteButton_.interactable = false ;
            this.orderDeleteButtonText_.color= orderDeleteButtonTextDisableColor_;
            this.orderShipButtonText_.color = orderShipButtonTextDisableColor_;
		    this.orderShipButton_.interactable = false;

            return;
        }

		SCOrderItemMenuCell orderMenuCell = ordersMenuArray[selectedOrderIndex-1] ;
		
		orderFromLabel_.text = currentSelectedOrder.getOrderName() ;
		coinsCountLbl_.text = currentSelectedOrder.getCoins().ToString();
		XPsCountLbl_.text = currentSelectedOrder.getXPs().ToString();

        // Hides the first six item slots before this order's items are shown.
        for (int i = 0; i < 6; i++)
        {
            SCOrderItem item = orderItemsArray[i] ;
            item.setItemVisible(false);
        }
		
		// Speed-up mode applies to a deleted order that is not yet published. It hides coins, XP
		// and the ship and delete buttons, and shows the gem speed-up cost with the wait-or-get
		// text.
		if(orderMenuCell.getIsDeleted() && currentSelectedOrder.getPublishTime() > time)
		{
     		{
                orderFromLabel_.enabled = false;
                orderShipButton_.transform.gameObject.SetActive(false);
                orderDeleteButton_.transform.gameObject.SetActive(false);
                orderSpeedupButton_.transform.gameObject.SetActive(true);
               	orderItemsLabel_.enabled = true;
				coinIcon_.enabled = false;
				coinsCountLbl_.enabled = false;
				xpIcon_.enabled = false;
				gemIconSprite_.enabled = true;
				XPsCountLbl_.enabled = false;

                speedupLabel_.text = currentSelectedOrder.getSpeedUpCost().ToString();
				orderItemsLabel_.text = ELLocaleManager.EL_LOCAL_VALUE(Constants.LOCALIZE_KEY_WAIT_OR_GET) ;
				
			}
		}
		else
		{
            SCTutorialManager tutorialManager = SCGameState.sharedGameState().getTutorialManager();
            bool tutorialIsActive = tutorialManager.isTutorialActive();
            coinIcon_.enabled = true;
            coinsCountLbl_.enabled = true;
            xpIcon_.enabled = true;
            XPsCountLbl_.enabled = true;
            orderFromLabel_.enabled = true;
            orderShipButton_.interactable = true;
            orderShipButtonText_.color = orderShipButtonTextNormalColor_;
            orderShipButton_.transform.gameObject.SetActive(true);
            orderItemsLabel_.enabled = false;
            gemIconSprite_.enabled = false;
            orderDeleteButton_.enabled = true;

            orderSpeedupButton_.transform.gameObject.SetActive( false );

            orderDeleteButton_.interactable = true;
            orderDeleteButtonText_.color = orderDeleteButtonTextNormalColor_;
            orderDeleteButton_.transform.gameObject.SetActive(true);


            ELArray orderItems_ = currentSelectedOrder.getOrderItems();

			size_ = orderItems_.count();	
			
			// Starts true only when the order lists at least one item, so an empty order never
			// counts as complete. Each item then needs its stored count to be at least its
			// required count. Example: holding 2 against 3 needed marks that item, and the whole
			// order, incomplete.
			bool itemsCompleted = (orderItems_.count() > 0) ;

            for (int i = 0; i < size_; i++)
            {
                XPsCountLbl_.transform.gameObject.SetActive(true);
                coinsCountLbl_.transform.gameObject.SetActive(true);

                SCOrderItemModel item = (SCOrderItemModel)orderItems_.getValueAtIndex(i);

                SCOrderItem itemCell = orderItemsArray[i] ;
                itemCell.transform.gameObject.SetActive(true);
                LeanTween.scale(itemCell.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.2f).setEaseShake();
				int currentItemCount = SCCentralStorageWrapper.sharedStorageWrapper().getCountForKey(item.getMetaId());
			   	itemCell.setItemCount(currentItemCount.ToString(), item.getCount().ToString());
			    itemCell.setItemImage(item.getMetaId());
				itemCell.setIsItemComplete( currentItemCount >= item.getCount() );
				itemsCompleted = itemsCompleted && !(currentItemCount < item.getCount());
			}


		orderMenuCell.setIsOrderCompleted(itemsCompleted);
	   
            // Order board 
            if (tutorialHoldStepDone)
            {
                bool currentTruckAvailable = SCOrderTruck.sharedInstance().getIsTruckAvailable();
                orderShipButton_.interactable = currentTruckAvailable;
                orderShipButtonText_.color = currentTruckAvailable ? orderShipButtonTextNormalColor_ : orderShipButtonTextDisableColor_ ;
                // Both playAnimation calls here only reposition the tutorial arrow.
                this.playAnimation("stopShipButtonAnimation",0.0f);	
                if (itemsCompleted && SCOrderTruck.sharedInstance().getIsTruckAvailable())
                {
                    this.playAnimation("HighlightShipButton",0);
                }
            }
            else
            {
                orderShipButton_.interactable = false;
                orderShipButtonText_.color = this.orderShipButtonTextDisableColor_;
            }
		}
	}

	#region SCObject Methods
    /// <summary>
    /// Identifies this object as the orders popup.
    /// </summary>
    public virtual sc_kObjectType getObjectType()
	{
		return sc_kObjectType.sc_kObjectTypeOrdersPopUp;
	}
    #endregion


    /// <summary>
    /// Spends the gem speed-up cost if the player can afford it. It restarts the selected cell,
    /// redraws, stamps the order's publish time with server time, and has the manager speed up the
    /// order and redraw the board. Clicks are re-enabled whether or not the purchase happens.
    /// </summary>
    public void speedUpButtonPressed()
    {
        isClickable = false ;
        orderBtnState_ = kSCOrderButtonPressedState.kSCSpeedupOrderPressed ;
        SCOrdersModel currentSelectedOrder = (SCOrdersModel)ordersMap_.getValueForKey(this.selectedOrder);
        SCOrderItemMenuCell orderMenuCell = ordersMenuArray[selectedOrderIndex-1] ;
        SCResourceChecker resourceManager = new SCResourceChecker(this);

        if (resourceManager.canPurchaseItemWithPrice(currentSelectedOrder.getSpeedUpCost(), kGPremiumItemType.kItemGem, true))
        {
            SCMainController.sharedMainController().updateAndLogCurrency(currentSelectedOrder.getSpeedUpCost(), kGArithmaticOperationType.kGArithmaticSubtract, kGPremiumItemType.kItemGem, "ORDERSPEEDUPCOST");

            SCControlLayer.sharedControlLayer().updatePlayerHud();


            orderMenuCell.startOrder();
            this.refreshViews(selectedOrderIndex);
            long time = VGGameLoader.sharedInstance().getServerTime() ;

            // With the publish time set to now, later refreshes no longer find it in the future,
            // so the order stops showing as waiting.
            currentSelectedOrder.setPublishTime(time);

            SCGameState.sharedGameState().getTruckOrderManager().speedupOrder(currentSelectedOrder);
            SCGameState.sharedGameState().getTruckOrderManager().updateOrdersBoard();
        }

        resourceManager = null ;
        orderMenuCell = null ;

        SoundManager.sharedSoundManager().playButtonTapMusic();

        StartCoroutine(enableTouchCB(0.1f));

    }

    /// <summary>
    /// Called when a resource check finishes. Only a pending ship action is completed: the views
    /// are redrawn, clicks are re-enabled so shipOrder's guard passes, and the order is shipped.
    /// Posting is resumed in every case.
    /// </summary>
    public override void resourceNeededCallback(bool result, int gemUsed)
    {
        StartCoroutine(enableTouchCB(0));

        if (result)
        {
            switch (orderBtnState_)
            {
                case kSCOrderButtonPressedState.kSCShipOrderPressed:
                    refreshViews(selectedOrderIndex);
                    isClickable = true;
                    shipOrder(result);
                    break;

                case kSCOrderButtonPressedState.kSCDeleteOrderPressed:
                    break;

                case kSCOrderButtonPressedState.kSCSpeedupOrderPressed:
                    break;

                default:
                    break;

            }

        }
        SCGameState.sharedGameState().resumePosting();
    }
}
