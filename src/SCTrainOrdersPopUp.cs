/*
 * Drives the train orders pop-up. It reads the orders map from the train orders manager, turns on
 * one menu cell per order, shows the selected order's item, counts and rewards, and runs a
 * coroutine that counts down to the train's arrival or departure. Cells are found by converting an
 * order id to an int and indexing ordersMenuArray_. selectedOrderId_ ties the selection to the
 * fill, help and resource-shortcut actions, each of which goes through the manager and then
 * redraws with refreshViewForOrderId. Checks on game mode split behaviour between mode 0 and every
 * other mode, changing which orders are shown and how cells are drawn.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SCTrainOrdersPopUp : SCLayer
{
    /// <summary>
    /// Set when a fill attempt fails in orderFillButtonPressed, and cleared again whenever
    /// resourceNeededCallback runs.
    /// </summary>
    private bool shortCutPopupOpened_ = false;

    private SCTrainCastConfirmPopUp castOffPopup_;

    /// <summary>
    /// Single shared instance: Awake stores the first one, and getInstance returns it.
    /// </summary>
    private static SCTrainOrdersPopUp trainOrdersPopup_;

    private SCPoint orderXpPos_;

    private SCPoint orderItemPos_;

    private SCPoint orderCoinPos_;

    private SCPoint orderVoucherPos_;

    private SCPoint trainXpPos_;

    private SCPoint trainPointPos_;

    private SCPoint trainVoucherPos_;

    /// <summary>
    /// Id of the order whose details are on screen. It is parsed with Convert.ToInt32 to index
    /// ordersMenuArray_, and it is reset to string.Empty when the chosen order should not be
    /// displayed.
    /// </summary>
    private string selectedOrderId_;

    /// <summary>
    /// Written on every timer tick; once it is false, the tick stops the countdown coroutine.
    /// </summary>
    private bool isTrainOnStation_;

    /// <summary>
    /// Value last computed by updateTrainTimer. populateOrdersView formats whatever value it holds
    /// before the first tick runs.
    /// </summary>
    private long remainingTime_;

    /// <summary>
    /// Cached from the manager by populateOrdersView. Each key is a meta key, and each value is an
    /// ELArray of SCTrainOrderModel entries for that item.
    /// </summary>
    private ELMap ordersMap_;

    /// <summary>
    /// Only ever created lazily, in updateCellBgImageForState, for orders that reached a helped or
    /// filled state.
    /// </summary>
    private ELMap profileDelgateTagMap_;

    /// <summary>
    /// Indexed by numeric order id, so order "3" maps to element 3; every order id must parse to an
    /// index between 0 and Length - 1.
    /// </summary>
    [SerializeField] public SCTrainOrderItemMenuCell[] ordersMenuArray_;

    public Image itemImg_;

    public Image xpIcon_;

    public Image coinIcon_;

    public Image tickIcon_;

    public Text timeBonusLbl_;

    public Text timeBonusLblToo_;

    public Image voucherIcon_;

    public Text trainLoadingLbl_;

    public Text titleLabel_;

    public Text noOrderLbl_;

    public Text XPsCountLbl_;

    public Button closeButton_;

    public Button fillOrderBtn;

    public Text orderItemsLbl_;

    private SpriteRenderer backgroundSprite_;

    public Button shipMenuBtn_;

    public Text itmReqCntLbl_;

    public Text itmReqCoinsLbl_;

    public Text itmReqXpLbl_;

    public Text itmInvntryCntLabel_;

    public Image orderItemsBgSprite_;

    public Text shipmentTitleLabel_;

    public Text trainTimeTitleLbl_;

    public Text trainTimerLbl_;

    public Text trainXpCountLbl_;

    public Text trainPointsCountLbl_;

    public Text trainVoucherLbl_;

    /// <summary>
    /// Handle to the running updateTrainTimerCall coroutine, kept so that Start,
    /// unschedulerCouroutine and updateTrainTimer can stop it.
    /// </summary>
    private Coroutine trainTimercort;

    private void Start()
    {
        if (trainTimercort != null)
        {
            StopCoroutine(trainTimercort);
        }
    }

    public void calcPositions()
    {
    }

    public SCPoint getXpPos()
    {
        return orderXpPos_;
    }

    public SCPoint getCoinPos()
    {
        return orderCoinPos_;
    }

    public SCPoint getItemPos()
    {
        return orderItemPos_;
    }

    public SCPoint getVoucherPos()
    {
        return orderVoucherPos_;
    }

    public SCPoint getTrainXpPos()
    {
        return trainXpPos_;
    }

    public SCPoint getTrainPointPos()
    {
        return trainPointPos_;
    }

    public SCPoint getTrainVoucherPos()
    {
        return trainVoucherPos_;
    }

    /// <summary>
    /// Runs on every getInstance call, so the fixed titles always show the current locale's text.
    /// </summary>
    private void updateLabelsText()
    {
        noOrderLbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_NO_ORDER_AVAILABLE);
        titleLabel_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TRAIN_ORDERS_TITLE);
        shipmentTitleLabel_.text =
            ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TRAIN_ORDERS_SHIPMENT_MESG);
    }

    public void resetProfileDelegates()
    {
    }

    /// <summary>
    /// Keeps the first instance as the shared popup and destroys the GameObject of any later
    /// duplicate.
    /// </summary>
    private void Awake()
    {
        if (trainOrdersPopup_ == null)
        {
            trainOrdersPopup_ = this;
        }
        else
        {
            if (trainOrdersPopup_ != this)
            {
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Precondition: an instance must already have run Awake, because the static field is
    /// dereferenced without a check.
    /// </summary>
    public static SCTrainOrdersPopUp getInstance()
    {
        trainOrdersPopup_.updateLabelsText();
        return trainOrdersPopup_;
    }

    public void applyNeighbourSideSettings(bool isOnNeighbour)
    {
    }

    public sc_kObjectType getObjectType()
    {
        return sc_kObjectType.sc_kObjectTypeTrainOrders;
    }

    /// <summary>
    /// Called when the resource shortcut flow ends. On success the manager finishes the selected
    /// order with the gems used, and the view is redrawn; on failure only the shortcut flag is
    /// cleared.
    /// </summary>
    public override void resourceNeededCallback(bool result, int gemUsed)
    {
        shortCutPopupOpened_ = false;
        if (result)
        {
            SCGameState.sharedGameState(true).getTrainOrdersManager().resourceNeededCallbackForOrderId(selectedOrderId_, result, gemUsed);
            if (ordersMap_ == null)
            {
                return;
            }
            var allKeysN = ordersMap_.getAllKeysN();
            // No key list is treated as no orders left: details are hidden and the "no order" text
            // is shown.
            if (allKeysN == null)
            {
                showOrderItemInfo(false);
                noOrderLbl_.enabled = true;
                return;
            }
            refreshViewForOrderId(selectedOrderId_);
        }
    }

    public void initOrdersMenuArray()
    {
        for (var i = 0; i < ordersMenuArray_.Length; i++)
        {
            var sCTrainOrderItemMenuCell = ordersMenuArray_[i];
        }
    }

    /// <summary>
    /// Fills every cell from the manager's orders map, then fills the train panel (points, XP,
    /// vouchers, timer), then hides the order details until one is selected. displayLoading(false)
    /// shows only the loading text, and displayLoading(true) hides it and turns every widget on.
    /// </summary>
    public void populateOrdersView()
    {
        ordersMap_ = SCGameState.sharedGameState(true).getTrainOrdersManager().getOrdersMap();
        if (ordersMap_ == null)
        {
            displayLoading(false);
            return;
        }

        if (ordersMap_ != null)
        {
            displayLoading(true);
            tickIcon_.enabled = true;
        }

        var allKeysN = ordersMap_.getAllKeysN();
        if (allKeysN == null)
        {
            noOrderLbl_.enabled = true;
            return;
        }

        // num counts meta keys, not orders, and the "no order" label at the end depends only on
        // this count.
        var num = allKeysN.count();
        for (var i = 0; i < num; i++)
        {
            var stringValueAtIndex = allKeysN.getStringValueAtIndex(i);
            var array = (ELArray)ordersMap_.getValueForKey(stringValueAtIndex);
            // Keys with no orders are skipped, leaving their cells as they were.
            if (array == null || array.count() < 1)
            {
                continue;
            }

            for (var j = 0; j < array.count(); j++)
            {
                var sCTrainOrderModel = (SCTrainOrderModel)array.getValueAtIndex(j);
                if (sCTrainOrderModel == null)
                {
                    continue;
                }

                // Order id "5" selects ordersMenuArray_[5]; the cell shows the order's count, the
                // image for its meta key, and a background that matches its state.
                var sCTrainOrderItemMenuCell =
                    ordersMenuArray_[Convert.ToInt32(sCTrainOrderModel.getOrderId())];
                if (sCTrainOrderItemMenuCell == null)
                {
                    continue;
                }

                sCTrainOrderItemMenuCell.setMenuItemVisible(true);
                sCTrainOrderItemMenuCell.setCount(sCTrainOrderModel.getItemCount());
                sCTrainOrderItemMenuCell.updateImageForMetaKey(stringValueAtIndex);
                sCTrainOrderItemMenuCell.setOrderId(sCTrainOrderModel.getOrderId());
                updateCellBgImageForState(sCTrainOrderModel);
            }
        }

        var trainObject = SCGameState.sharedGameState(true).getTrainOrdersManager().getTrainObject();
        if (trainObject != null)
        {
            var sc_kGameMode = SCGameState.sharedGameState(true).getGameMode();
            // In game mode 0, a train with no points set yet gets the manager's base points and is
            // added to the delta manager as a train model.
            if (sc_kGameMode == 0 && !trainObject.isTrainPointsSet())
            {
                trainObject.setTrainOrderRewardTrainPoints(SCGameState.sharedGameState(true)
                    .getTrainOrdersManager().getTrainBasePoints());
                SCDeltaManager.sharedDeltaManager(true).addObject(trainObject,
                    sc_kObjectType.sc_kObjectTypeTrainModel);
            }

            trainTimerLbl_.text = SCUtil.getDigitalFormattedTime(remainingTime_);
            var num2 = trainObject.getTrainOrderRewardXps();
            // Zero XP means no reward was chosen yet. Range(15, 20) with ints returns 15 to 19, so
            // the reward is 150 to 190 in steps of 10; for example, 17 gives 170. It is stored on
            // the train, so later openings reuse it.
            if (num2 == 0)
            {
                var num3 = UnityEngine.Random.Range(15, 20);
                num2 = 10 * num3;
                trainObject.setTrainOrderRewardXps(num2);
            }

            XPsCountLbl_.text = num2.ToString();
            trainPointsCountLbl_.text = trainObject.getTrainOrderRewardTrainPoints().ToString();
            var num4 = trainObject.getTrainOrderRewardVouchers();
            // The voucher icon and count are shown only for a positive voucher reward.
            if (num4 > 0)
            {
                voucherIcon_.enabled = true;
                trainVoucherLbl_.enabled = true;
                trainVoucherLbl_.text = num4.ToString();
            }
            else
            {
                voucherIcon_.enabled = false;
                trainVoucherLbl_.enabled = false;
            }
            
            // Starts the once-per-second countdown; the handle is kept so the coroutine can be
            // stopped later.
            trainTimercort = StartCoroutine(updateTrainTimerCall(1f, true));
        }

        showOrderItemInfo(false);
        noOrderLbl_.enabled = num == 0;
        applyEffectOnShipButton();
    }

    /// <summary>
    /// flag is never changed inside the loop, so the coroutine only ends through StopCoroutine.
    /// Each pass waits delay seconds and then ticks with dt equal to delay.
    /// </summary>
    public IEnumerator updateTrainTimerCall(float delay, bool flag)
    {
        while (flag)
        {
            yield return new WaitForSeconds(delay);
            updateTrainTimer(delay);
        }
    }

    public void unschedulerCouroutine()
    {
        if (trainTimercort != null)
        {
            StopCoroutine(trainTimercort);
        }
    }

    /// <summary>
    /// Works out, against server time, whether the train is at the station and how long remains.
    /// With arrivedAt 1000, an on-station interval of 600 and server time 1200, the train is on
    /// station with 400 left. With server time 900, it has not arrived, and the label counts down
    /// the 100 until arrival.
    /// </summary>
    public void updateTrainTimer(float dt)
    {
        var trainObject = SCGameState.sharedGameState(true).getTrainOrdersManager().getTrainObject();
        if (trainObject != null)
        {
            var serverTime = VGGameLoader.sharedInstance().getServerTime();
            var trainArrivedAt = trainObject.getTrainArrivedAt();
            remainingTime_ = trainArrivedAt + SCGameState.sharedGameState(true).getTrainOrdersManager()
                .getTrainOnStationInterval() - serverTime;
            // Both conditions are needed: the arrival time has passed, and the stay window has not
            // run out.
            if (trainArrivedAt <= serverTime && remainingTime_ >= 0L)
            {
                isTrainOnStation_ = true;
                trainTimeTitleLbl_.text =
                    ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TRAIN_ORDERS_LEAVE_MESG);
                var trainTimeBonusPoints = SCGameState.sharedGameState(true).getTrainOrdersManager()
                    .getTrainTimeBonusPoints();
                var trainOrderRewardTrainPoints = trainObject.getTrainOrderRewardTrainPoints();
                // The reward points and the time bonus are shown side by side, with the bonus
                // split across two labels.
                var text = trainOrderRewardTrainPoints.ToString();
                var length = text.Length;
                var text2 = "+" + trainTimeBonusPoints + " ";
                var text3 = "(" + ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TIME_BONUS_TEXT) + ")";
                timeBonusLbl_.text = text2;
                timeBonusLblToo_.text = text3;
                trainPointsCountLbl_.text = text;
            }
            else
            {
                isTrainOnStation_ = false;
                remainingTime_ = trainArrivedAt - serverTime;
                trainTimeTitleLbl_.text =
                    ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TRAIN_ORDERS_ARRIVE_MESG);
            }
        }

        trainTimerLbl_.text = SCUtil.getDigitalFormattedTime(remainingTime_);
        // Once the train is no longer on station, the countdown stops and the information box is
        // hidden; outside mode 0, the station's notification icon is also cleared.
        if (!isTrainOnStation_)
        {
            if (trainTimercort != null)
            {
                StopCoroutine(trainTimercort);
            }

            SCControlLayer.sharedControlLayer(true).hideInformationBox(false);

            var gameMode = SCGameState.sharedGameState(true).getGameMode();
            if (gameMode != 0)
            {
                var trainStation = SCMainController.sharedMainController(true).getTrainStation();
                if (trainStation != null)
                {
                    trainStation.displayNotificationIcon(false);
                }
            }
        }

        var flag = SCGameState.sharedGameState(true).getTrainOrdersManager().isTrainMoving();
        // Turning off the Button component while the train moves blocks shipping until it stops.
        if (flag)
        {
            shipMenuBtn_.enabled = false;
        }
        else
        {
            shipMenuBtn_.enabled = true;
        }
    }

    /// <summary>
    /// Outside mode 0, only orders in the HelpRequested state are shown. In mode 0, states up to
    /// and including HelpRequested in enum order are shown, and any later state is hidden.
    /// </summary>
    public bool isDiplayRequired(SCTrainOrderModel order)
    {
        if ((SCGameState.sharedGameState(true).getGameMode() != 0 &&
             order.getOrderState() != sc_kTrainOrderState.sc_kTrainOrderStateHelpRequested) ||
            (SCGameState.sharedGameState(true).getGameMode() == 0 &&
             order.getOrderState() > sc_kTrainOrderState.sc_kTrainOrderStateHelpRequested))
        {
            return false;
        }

        return true;
    }

    public void displayNoSelectedOrder()
    {
        var currentlyFilledOrderCount = SCGameState.sharedGameState(true).getTrainOrdersManager()
            .getCurrentlyFilledOrderCount();
        // With 9 or more orders already filled, the "all filled" text takes priority over the
        // selection hints.
        if (currentlyFilledOrderCount >= 9)
        {
            orderItemsLbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TRAIN_ORDERS_ALL_FILLED);
            return;
        }

        if (SCGameState.sharedGameState(true).getGameMode() != 0)
        {
            var currentlyRequestedOrderCount = SCGameState.sharedGameState(true).getTrainOrdersManager()
                .getCurrentlyRequestedOrderCount();
            // Zero requested orders shows the "no help order" text, and a positive count asks for
            // a selection; any other count leaves the label unchanged.
            if (currentlyRequestedOrderCount == 0)
            {
                orderItemsLbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(
                    Constants.LOCALIZE_KEY_TRAIN_ORDER_NO_HELP_ORDER_AVIALABLE);
            }
            else if (currentlyRequestedOrderCount > 0)
            {
                orderItemsLbl_.text =
                    ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TRAIN_ORDER_SELECT_HELP_ORDER);
            }
        }
        else
        {
            orderItemsLbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("SELECT_AN_ORDER");
        }
    }

    /// <summary>
    /// Switches the detail panel to orderId. It clears the highlight on the previous cell, stores
    /// the new id, hides the panel if the order should not be displayed, and otherwise fills the
    /// item image, rewards and counts before highlighting the new cell. An empty id or an unloaded
    /// orders map does nothing.
    /// </summary>
    public void refreshViewForOrderId(string orderId)
    {
        if (orderId == string.Empty || ordersMap_ == null)
        {
            return;
        }

        applyEffectOnShipButton();
        var trainStation = SCMainController.sharedMainController(true).getTrainStation();
        if (trainStation != null)
        {
            trainStation.displayNotificationIcon(true);
        }

        // The previously selected cell is un-highlighted before the id changes, so only one cell
        // stays selected.
        if (selectedOrderId_ != string.Empty)
        {
            var sCTrainOrderItemMenuCell = ordersMenuArray_[Convert.ToInt32(selectedOrderId_)];
            sCTrainOrderItemMenuCell.setIsOrderSelected(false);
        }

        selectedOrderId_ = orderId;
        var trainOrderForId = SCGameState.sharedGameState(true).getTrainOrdersManager().getTrainOrderForId(orderId);
        var allKeysN = ordersMap_.getAllKeysN();
        if (allKeysN == null)
        {
            showOrderItemInfo(false);
            noOrderLbl_.enabled = true;
            return;
        }

        if (trainOrderForId != null)
        {
            updateCellBgImageForState(trainOrderForId);
            var orderDisplayNeeded = isDiplayRequired(trainOrderForId);
            if (!orderDisplayNeeded)
            {
                // Clearing the id keeps later fill or help actions from acting on an order that is
                // hidden.
                selectedOrderId_ = string.Empty;
                showOrderItemInfo(false);
                return;
            }

            showOrderItemInfo(true);
            var metaId = trainOrderForId.getMetaId();
            if (metaId != string.Empty)
            {
                var thumnailImagePath = SCUtil.getThumnailImagePath(metaId);
                itemImg_.sprite = Resources.Load<Sprite>(thumnailImagePath);
                // Resetting the scale before the punch tween makes each new selection pulse from
                // normal size.
                itemImg_.transform.localScale = Vector3.one;
                LeanTween.scale(itemImg_.gameObject, new Vector3(1.3f, 1.3f, 1.3f), 0.2f).setEasePunch();
                trainXpCountLbl_.text = trainOrderForId.getRewardXps().ToString();
                itmReqCoinsLbl_.text = trainOrderForId.getRewardCoins().ToString();
                var countForKey = SCCentralStorageWrapper.sharedStorageWrapper(true).getCountForKey(metaId);
                var str = "/" + trainOrderForId.getItemCount();
                itmReqCntLbl_.text = str;
                // The count label uses the low-stock colour when inventory is short; for example,
                // holding 2 against a required 5 shows "2" and "/5" in that colour.
                if (countForKey < trainOrderForId.getItemCount())
                {
                    itmReqCntLbl_.color = SCMainController.sharedMainController(true).itemCountLowTextColor;
                }
                else
                {
                    itmReqCntLbl_.color = Color.white;
                }

                itmInvntryCntLabel_.text = countForKey.ToString();
                trainVoucherLbl_.text = trainOrderForId.getRewardTrainPoints().ToString();
                var trainObject = SCGameState.sharedGameState(true).getTrainOrdersManager().getTrainObject();
                if (trainObject != null)
                {
                    var helpUsedOrderCount = trainObject.getHelpUsedOrderCount();
                    var maxHelpOrdersLimit = SCGameState.sharedGameState(true).getTrainOrdersManager()
                        .getMaxHelpOrdersLimit();
                    var str2 =
                        ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TRAIN_ORDERS_ASK_FOR_HELP);
                    var text = str2 + " (" + helpUsedOrderCount + "/" + maxHelpOrdersLimit + ")";

                    // Orders that are still waiting for help show the required and owned counts;
                    // all other states show the tick icon instead.
                    if (trainOrderForId.getOrderState() ==
                        sc_kTrainOrderState.sc_kTrainOrderStateToBeHelped ||
                        trainOrderForId.getOrderState() ==
                        sc_kTrainOrderState.sc_kTrainOrderStateHelpRequested)
                    {
                        tickIcon_.enabled = false;
                        itmReqCntLbl_.enabled = true;
                        itmInvntryCntLabel_.enabled = true;
                    }
                    else
                    {
                        tickIcon_.enabled = true;
                        itmReqCntLbl_.enabled = false;
                        itmInvntryCntLabel_.enabled = false;
                    }
                }
            }

            var sCTrainOrderItemMenuCell2 = ordersMenuArray_[Convert.ToInt32(selectedOrderId_)];
            sCTrainOrderItemMenuCell2.setIsOrderSelected(true);
            return;
        }
    }

    public void applyEffectOnShipButton()
    {
    }

    public void playAnimation(string animationSequenceName, float duration)
    {
    }

    /// <summary>
    /// Sets a cell's look from its order's state. The exclamation mark and completed mark are
    /// cleared first, so old marks never carry over; states not matched below keep only that reset.
    /// The mode-0 branch and the other branch differ only for ToBeHelped, which gets true as the
    /// second background argument outside mode 0 and false in mode 0.
    /// </summary>
    public void updateCellBgImageForState(SCTrainOrderModel order)
    {
        var sCTrainOrderItemMenuCell = ordersMenuArray_[Convert.ToInt32(order.getOrderId())];
        var orderState = order.getOrderState();
        sCTrainOrderItemMenuCell.displayExclaimationMark(false);
        sCTrainOrderItemMenuCell.setIsOrderCompleted(false);
        var flag = SCGameState.sharedGameState(true).getGameMode() != sc_kGameMode.sc_kGameModeNormal;
        if (flag)
        {
            if (orderState == sc_kTrainOrderState.sc_kTrainOrderStateToBeHelped)
            {
                sCTrainOrderItemMenuCell.updateBgTexture("frame_4.png", true);
                return;
            }

            // Filled and Expired share a background, and only Filled is marked as completed.
            if (orderState == sc_kTrainOrderState.sc_kTrainOrderStateFilled ||
                orderState == sc_kTrainOrderState.sc_kTrainOrderStateExpired)
            {
                sCTrainOrderItemMenuCell.setIsOrderCompleted(
                    orderState == sc_kTrainOrderState.sc_kTrainOrderStateFilled);
                sCTrainOrderItemMenuCell.updateBgTexture("frame_4.png", true);
                return;
            }

            // Helped, HelpFilled and MutualFilled all count as completed.
            if (orderState == sc_kTrainOrderState.sc_kTrainOrderStateHelped ||
                orderState == sc_kTrainOrderState.sc_kTrainOrderStateHelpFilled ||
                orderState == sc_kTrainOrderState.sc_kTrainOrderStateMutualFilled)
            {
                sCTrainOrderItemMenuCell.setIsOrderCompleted(true);
                sCTrainOrderItemMenuCell.updateBgTexture("frame_4.png", true);
                var text = order.gethelperFbUid();
                if (profileDelgateTagMap_ == null)
                {
                    profileDelgateTagMap_ = new ELMap();
                }

                return;
            }

            // Only HelpRequested remains to be handled: it gets the exclamation mark.
            if (orderState != sc_kTrainOrderState.sc_kTrainOrderStateHelpRequested)
            {
                return;
            }

            sCTrainOrderItemMenuCell.displayExclaimationMark(true);
            sCTrainOrderItemMenuCell.updateBgTexture("frame_4.png", false);
            return;
        }

        if (orderState == sc_kTrainOrderState.sc_kTrainOrderStateToBeHelped)
        {
            sCTrainOrderItemMenuCell.updateBgTexture("frame_4.png", false);
            return;
        }

        if (orderState == sc_kTrainOrderState.sc_kTrainOrderStateFilled ||
            orderState == sc_kTrainOrderState.sc_kTrainOrderStateExpired)
        {
            sCTrainOrderItemMenuCell.setIsOrderCompleted(orderState == sc_kTrainOrderState.sc_kTrainOrderStateFilled);
            sCTrainOrderItemMenuCell.updateBgTexture("frame_4.png", true);
            return;
        }

        if (orderState == sc_kTrainOrderState.sc_kTrainOrderStateHelped ||
            orderState == sc_kTrainOrderState.sc_kTrainOrderStateHelpFilled ||
            orderState == sc_kTrainOrderState.sc_kTrainOrderStateMutualFilled)
        {
            sCTrainOrderItemMenuCell.setIsOrderCompleted(true);
            sCTrainOrderItemMenuCell.updateBgTexture("frame_4.png", true);
            var sCUser3 = SCGameState.sharedGameState(true).getUser();
            var tag = (orderState != sc_kTrainOrderState.sc_kTrainOrderStateMutualFilled)
                ? order.getHelpingUserId()
                : sCUser3.getUserId();
            if (profileDelgateTagMap_ == null)
            {
                profileDelgateTagMap_ = new ELMap();
            }

            return;
        }

        if (orderState != sc_kTrainOrderState.sc_kTrainOrderStateHelpRequested)
        {
            return;
        }

        sCTrainOrderItemMenuCell.displayExclaimationMark(true);
        sCTrainOrderItemMenuCell.updateBgTexture("frame_4.png", false);
    }

    /// <summary>
    /// Puts a profile picture into the cell of the order whose id is tag, using the "userDefaultDP"
    /// resource when no texture is passed.
    /// </summary>
    public void updateImageTextureForId(string uid, string tag, SpriteRenderer texture)
    {
        Sprite sprite;
        if (texture == null)
        {
            sprite = Resources.Load<Sprite>("userDefaultDP");
        }
        else
        {
            sprite = texture.sprite;
        }

        var trainOrderForId = SCGameState.sharedGameState(true).getTrainOrdersManager().getTrainOrderForId(tag);
        if (trainOrderForId != null)
        {
            if (ordersMenuArray_ == null)
            {
                return;
            }

            var sCTrainOrderItemMenuCell = ordersMenuArray_[Convert.ToInt32(trainOrderForId.getOrderId())];
            // Unity's bool conversion skips a cell whose object has been destroyed, as well as a
            // null one.
            if (sCTrainOrderItemMenuCell)
            {
                sCTrainOrderItemMenuCell.updateItemTexture(sprite, false);
            }
        }
    }

    /// <summary>
    /// Despite the name, true means loaded: the loading text shows only when flag is false, and
    /// every other widget follows flag.
    /// </summary>
    public void displayLoading(bool flag)
    {
        trainLoadingLbl_.enabled = !flag;
        trainLoadingLbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("LOADING");
        xpIcon_.enabled = flag;
        itemImg_.enabled = flag;
        coinIcon_.enabled = flag;
        XPsCountLbl_.enabled = flag;
        noOrderLbl_.enabled = flag;
        tickIcon_.enabled = flag;
        voucherIcon_.enabled = flag;
        timeBonusLbl_.enabled = flag;
        timeBonusLblToo_.enabled = flag;
        trainVoucherLbl_.enabled = flag;
        trainXpCountLbl_.enabled = flag;
        trainVoucherLbl_.enabled = flag;
        trainXpCountLbl_.enabled = flag;
        trainPointsCountLbl_.enabled = flag;
        itmReqCoinsLbl_.enabled = flag;
        shipmentTitleLabel_.enabled = flag;
        shipMenuBtn_.enabled = flag;
        orderItemsLbl_.enabled = flag;
        itmReqCntLbl_.enabled = flag;
        trainTimerLbl_.enabled = flag;
        itmInvntryCntLabel_.enabled = flag;
        trainTimeTitleLbl_.enabled = flag;
    }

    /// <summary>
    /// Toggles the selected-order details. orderItemsLbl_ always takes the opposite state, and when
    /// the details are hidden it is filled with the matching hint text.
    /// </summary>
    public void showOrderItemInfo(bool flag)
    {
        itemImg_.enabled = flag;
        xpIcon_.enabled = flag;
        coinIcon_.enabled = flag;
        trainXpCountLbl_.enabled = flag;
        itmReqCoinsLbl_.enabled = flag;
        itmReqCntLbl_.enabled = flag;
        itmInvntryCntLabel_.enabled = flag;
        fillOrderBtn.gameObject.SetActive(flag);
        if (SCGameState.sharedGameState(true).getGameMode() != 0)
        {
            applyNeighbourSideSettings(true);
        }
        else
        {
            applyNeighbourSideSettings(false);
        }

        orderItemsLbl_.enabled = !flag;
        if (!flag)
        {
            displayNoSelectedOrder();
        }
    }

    public void shipButtonPressed()
    {
        // A false result leads to the cast-off confirmation, which gets its instance before the
        // current popup is removed and then replaces it; a true result just closes the popup. The
        // information box is hidden in both cases.
        var result = SCGameState.sharedGameState(true).getTrainOrdersManager().shipTrainOrders(false);

        if (result == false)
        {
            SoundManager.sharedSoundManager(true).playOrderItemsMissingEffect();
            castOffPopup_ = SCTrainCastConfirmPopUp.getInstance();
            SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
            SCGameState.sharedGameState(true).getPopUpManager().addAndShowPopUp(castOffPopup_);
        }
        else
        {
            SoundManager.sharedSoundManager(true).playButtonTapMusic();
            SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
        }

        SCControlLayer.sharedControlLayer(true).hideInformationBox(false);
    }

    public void closeButtonPressed()
    {
        SoundManager.sharedSoundManager(true).playButtonTapMusic();
        SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
    }

    /// <summary>
    /// Clears the manager's reference to this popup and its opened flag before removing the popup.
    /// Only in the Green Acres reskin does it then mark the train tutorial done and check for the
    /// daily login raccoon.
    /// </summary>
    public void RemovePopUp()
    {
        SCGameState.sharedGameState(true).getTrainOrdersManager().setTrainOrdersPopUp(null);
        SCGameState.sharedGameState(true).getTrainOrdersManager().setOrdersPopUpOpened(false);
        SoundManager.sharedSoundManager(true).playButtonTapMusic();
        SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
        if (VGGameConfig.sharedInstance().isGreenAcresReskin())
        {
            SCGameState.sharedGameState(true).getTutorialManager()
                .setDone(kTutorialStep.kTutorialTrainTutorialDone, 0.8f);
            SCMainController.sharedMainController(true).checkToAddDailyLoginRaccon();
        }
    }

    /// <summary>
    /// Passes this popup to the manager. If the fill fails, the flag records that a shortcut popup
    /// is open until resourceNeededCallback clears it.
    /// </summary>
    public void orderFillButtonPressed()
    {
        var result = SCGameState.sharedGameState(true).getTrainOrdersManager()
            .checkAndFillOrderForOrderId(selectedOrderId_, this);

        if (result)
        {
            SoundManager.sharedSoundManager(true).playOrderFilledEffect();
            refreshViewForOrderId(selectedOrderId_);
        }
        else
        {
            shortCutPopupOpened_ = true;
        }
    }
    
    /// <summary>
    /// The view is redrawn only when the manager accepts the help request, so the new state shows
    /// on the selected order.
    /// </summary>
    public void askForHelpButtonPressed()
    {
        SoundManager.sharedSoundManager(true).playButtonTapMusic();
        var result = SCGameState.sharedGameState(true).getTrainOrdersManager().makeHelpRequestForOrderId(selectedOrderId_);
        if (result)
        {
            refreshViewForOrderId(selectedOrderId_);
        }
    }

    public void registerWithTouchDispatcher()
    {
    }
}
