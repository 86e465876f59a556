/*
 * Shows a single popup listing the items that upcoming train orders need, with a live countdown to
 * the train's arrival or departure and a paid shortcut to speed it up. Awake keeps one instance in
 * a static field, and getInstance reuses it. getInstance stops any running timer, rebuilds the
 * item list from the train orders manager's orders map, sets the labels, fills the item row and
 * registers the popup with that manager. initView starts a coroutine that calls updateTrainTimer
 * once per second. That method refreshes the time and price, toggles the shortcut button and may
 * close the popup once the train is at the station.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;

public class SCTrainNextOrdersPopUp : SCBasePopUp, IPointerDownHandler
{
    private int touchCount;
    SCTrainOrderManager refObj_ = null;
    /// <summary>
    /// Single shared instance set in Awake; getInstance dereferences it directly, so some instance
    /// must have woken before getInstance is called.
    /// </summary>
    private static SCTrainNextOrdersPopUp nextOrdersPopup = null;
    /// <summary>
    /// Meta keys of the items to show, one per distinct order id; created in Awake and rebuilt by
    /// initView on every opening.
    /// </summary>
    ELArray neededItems;
    public SCTrainNextOrdersCell tableViewRef_;
    public SCTrainNextOrdersCell[] selectedCell;


    //show the train arrival price icon
    public Image priceIcon;
    //pop up title
    public Text titleLbl_;
    //remaining train time
    public Text trainTimeLbl_;
    //shortcut train arrival cost
    public Text priceLabel;
    //shortcut button title
    public Text buttonTextLbl_;
    //white bagground
    public Image itemImgsBG;
    //background blur
    public Image backgroundSprite_;
    //shortcut button
    public GameObject purchaseBtn;


    //call back for train timer task
    private Coroutine trainTimercort;

    //initialise
    void Start()
    {
        // If getInstance already started the timer before Unity calls Start, this stops that
        // coroutine.
        if (trainTimercort != null)
        {
            StopCoroutine(trainTimercort);
        }
    }

    // update UI labels
    public void updateLabelsText()
    {
        titleLbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TRAIN_ORDERS_TITLE);
        buttonTextLbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TRAIN_ORDERS_SHORT_CUT_BUTTON_MESG);
    }

    //init method
    void Awake()
    {
        // The first instance to wake becomes the shared one and gets the item list; any later copy
        // destroys its own GameObject, so only the shared instance keeps state.
        if (nextOrdersPopup == null)
        {
            nextOrdersPopup = this;
            neededItems = new ELArray();
        }
        else if (nextOrdersPopup != this)
        {
            Destroy(gameObject);
        }
    }

    //method to instantiate the SCTrainNextOrderPopUp object
    public static SCTrainNextOrdersPopUp getInstance()
    {
        nextOrdersPopup.refObj_ = SCGameState.sharedGameState().getTrainOrdersManager();
        // Stops the previous timer first, because initView starts a new coroutine and overwrites
        // trainTimercort; otherwise the old coroutine would keep ticking unreferenced.
        nextOrdersPopup.unschedulerCouroutine();
        nextOrdersPopup.initView();
        nextOrdersPopup.updateLabelsText();
        nextOrdersPopup.createTableView();

        /*>>>>>>>>>>>SOUND_MGR_START<<<<<<<<<<<*/
        SoundManager.sharedSoundManager().playOrderItemsMissingEffect();
        /*<<<<<<<<<<<SOUND_MGR_END<<<<<<<<<<<*/

        SCGameState.sharedGameState().getTrainOrdersManager().setNextTrainOrdersPopUp(nextOrdersPopup);
        SCGameState.sharedGameState().getTrainOrdersManager().setNextOrdersPopUpOpened(true);
        return nextOrdersPopup;
    }

    // table view cretation
    public void createTableView()
    {
        // to get no e of cells
        int count = neededItems.count();
        //to get no of rows
        int rows = (int)Mathf.Ceil(count / 3f);

        // cellCount stays 0, so only the first row, items 0 to 2, is filled.
        int cellCount = 0;

        // missingIndex is how many of the three slots the last row lacks: 5 items give remainder 2
        // and missingIndex 1.
        int remainder = count % 3;
        int missingIndex = 0;
        if (remainder != 0)
        {
            missingIndex = 3 - remainder;
        }

        string cell1 = string.Empty;
        string cell2 = string.Empty;
        string cell3 = string.Empty;

        cell1 = neededItems.getStringValueAtIndex((cellCount * 3), string.Empty);

        // With 2 items, rows is 1 and missingIndex is 1, so this branch fills cell2 from index 1
        // and blanks cell3; with 1 item, missingIndex is 2 and cell2 and cell3 stay empty.
        if (cellCount == (rows - 1) && missingIndex > 0)
        {
            if (missingIndex == 1)
            {
                cell2 = neededItems.getStringValueAtIndex(((cellCount * 3) + 1), string.Empty);
                cell3 = string.Empty;

            }
            else if (missingIndex == 2)
            {
                cell2 = string.Empty;
                cell3 = string.Empty;
            }
        }
        else
        {
            // Taken when the count is a multiple of three or more than one row exists: with 4
            // items rows is 2, so indices 0 to 2 are shown here.
            cell2 = neededItems.getStringValueAtIndex(((cellCount * 3) + 1), string.Empty);
            cell3 = neededItems.getStringValueAtIndex(((cellCount * 3) + 2), string.Empty);
        }

        //single item goes in the middle cell
        if (count == 1)
        {
            // Moves the lone item from the left slot to the centre slot.
            cell2 = cell1;
            cell1 = string.Empty;
        }

        tableViewRef_.emptyItems();
        tableViewRef_.updateCell(cell1, cell2, cell3);
    }
    // to show loading text
    public void displayLoading(bool flag)
    {
    }
    //initialize dispplay data
    public void initView()
    {
        // Clears items left from a previous opening before rebuilding.
        if (neededItems.count() > 0)
        {
            neededItems.emptyVector();
        }

        ELMap ordersMap = SCGameState.sharedGameState().getTrainOrdersManager().getOrdersMap();
        // With no orders map the list stays empty and no timer is started, so the labels keep
        // their previous values.
        if (ordersMap == null)
        {
            displayLoading(false);
            return;
        }

        displayLoading(true);
        ELArray unlockedOrderedMetaKeys = ordersMap.getAllKeysN();
        if (unlockedOrderedMetaKeys == null)
        {
            return;
        }

        // Keyed by order id, so orders sharing an id collapse to one entry, with the last key
        // visited winning; each value is the matching meta key from the orders map.
        ELMap neededItemsMap = new ELMap();

        for (int i = 0, orderedMetaKeyCnt = unlockedOrderedMetaKeys.count(); i < orderedMetaKeyCnt; i++)
        {
            string unlockedOrderedMetaKeysEntry = unlockedOrderedMetaKeys.getStringValueAtIndex(i, string.Empty);
            if (unlockedOrderedMetaKeysEntry != string.Empty)
            {
                ELArray orderModelArray = (ELArray)ordersMap.getValueForKey(unlockedOrderedMetaKeysEntry);
                if (orderModelArray == null || orderModelArray.count() < 1)
                    continue;

                //Read the orders and place it in a buffer
                SCTrainOrderModel orderObj = (SCTrainOrderModel)orderModelArray.getValueAtIndex(0);

                // Only the first model in each key's array supplies the order id; the rest of the
                // array is ignored.
                ELString orderedMetaKeyObj = new ELString(unlockedOrderedMetaKeysEntry);
                neededItemsMap.setKeyValue(orderObj.getOrderId(), orderedMetaKeyObj);
            }
        }

        ELArray neededItemsMetaKeys = neededItemsMap.getAllKeysN();
        if (neededItemsMetaKeys == null)
        {
            return;
        }

        // Walks the map by order id and copies each non-empty meta key into neededItems, so
        // display order follows the map's key order.
        for (int i = 0, neededItemsMetaKeysCnt = neededItemsMetaKeys.count(); i < neededItemsMetaKeysCnt; i++)
        {
            string neededItemMetaKeysEntry = neededItemsMetaKeys.getStringValueAtIndex(i, string.Empty);
            if (neededItemMetaKeysEntry != string.Empty)
            {
                string neededItemKeyEntry = neededItemsMap.getStringValueForKey(neededItemMetaKeysEntry, string.Empty);

                if (neededItemKeyEntry != string.Empty)
                {
                    ELString neededItemsMetaKeyObj = new ELString(neededItemKeyEntry);
                    neededItems.addValue(neededItemsMetaKeyObj);
                }
            }
        }

        // Fills the labels at once rather than waiting one second for the first coroutine tick.
        updateTrainTimer(0);
        trainTimercort = StartCoroutine(updateTrainTimerCall(1.0f, true));
    }
    //remove pop up
    public void removePopUp()
    {
        SCGameState sharedGameState = SCGameState.sharedGameState();
        // Tells the manager no resource is needed before clearing its references to this popup and
        // closing it.
        sharedGameState.getTrainOrdersManager().resourceNeededCallback(false, 0);

        SCControlLayer.sharedControlLayer().hideInformationBox(false);
        SCGameState.sharedGameState().getTrainOrdersManager().setNextTrainOrdersPopUp(null);
        SCGameState.sharedGameState().getTrainOrdersManager().setNextOrdersPopUpOpened(false);
        SCGameState.sharedGameState().getPopUpManager().removeCurrentPopUp(true);
    }
    //shortcut button action to spped up the train arrival time
    public void purchaseButtonPressed()
    {
        bool success = false;
        // The speed-up sound plays whether or not the shortcut succeeded; the popup closes only on
        // success.
        success = SCGameState.sharedGameState().getTrainOrdersManager().performTrainArrivalShortCutTask();

        /*>>>>>>>>>>>SOUND_MGR_START<<<<<<<<<<<*/
        SoundManager.sharedSoundManager().playSpeedUpEffect();
        /*<<<<<<<<<<<SOUND_MGR_END<<<<<<<<<<<*/

        if (success)
        {
            SCGameState.sharedGameState().getPopUpManager().removeCurrentPopUp(true);
        }
    }

    public bool hasFixedCellSize()
    {
        return true;
    }


    // this couroutine update the train remaining timer
    public IEnumerator updateTrainTimerCall(float delay, bool flag)
    {
        // flag is never changed inside the loop, so this runs until StopCoroutine is called; delay
        // is passed on as the elapsed time.
        while (flag)
        {
            yield return new WaitForSeconds(delay);
            updateTrainTimer(delay);

        }
    }
    //to clear the trainArrivalsTimer couroutine
    public void unschedulerCouroutine()
    {
        if (trainTimercort != null)
        {
            StopCoroutine(trainTimercort);
        }
    }
    //when prompt no longer there
    public void OnPointerDown(PointerEventData eventData)
    {
        // Any press on the popup hides the information box.
        SCControlLayer.sharedControlLayer().hideInformationBox(false);
    }

    //update train time and price
    public void updateTrainTimer(float dt)
    {
        int price = 0;
        long interval = 0;
        // With no train object, interval and price stay 0 and hasArrived stays true, so the timer
        // shows zero and stops, the popup may close, and the button hides.
        bool hasArrived = true;

        SCTrainModel train = SCGameState.sharedGameState().getTrainOrdersManager().getTrainObject();
        if (train != null)
        {
            long presentServerTime = VGGameLoader.sharedInstance().getServerTime();
            long arrivalTime = train.getTrainArrivedAt();
            int arrivalTimeShortcutCost = SCGameState.sharedGameState().getTrainOrdersManager().getTrainShortcutCost();
            long trainTime = 0;
            trainTime = SCGameState.sharedGameState().getTrainOrdersManager().getTrainOnStationInterval();
            // Time left before the train leaves: arrival plus the station stay, minus the current
            // server time.
            interval = arrivalTime + trainTime - presentServerTime;

            // At the station: arrival has passed and the stay hasn't ended, so interval is the
            // remaining stay and trainTime is the full stay.
            if (arrivalTime <= presentServerTime && interval >= 0)
            {
                hasArrived = true;
                trainTimeLbl_.text = (ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TRAIN_ORDERS_LEAVE_MESG));
            }
            else
            {
                // Otherwise the interval is measured to arrival against the arrival interval; once
                // the train has left, this interval is zero or negative, so the price is not
                // positive.
                hasArrived = false;
                trainTime = SCGameState.sharedGameState().getTrainOrdersManager().getTrainArrivalInterval();
                interval = arrivalTime - presentServerTime;
                trainTimeLbl_.text = (ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TRAIN_ORDERS_ARRIVE_MESG));
            }

            // Cost scales with the fraction of time left and is rounded up: 300 s left of 600 with
            // cost 10 gives 5, and 301 s gives 6.
            price = (int)Math.Ceiling((double)interval / (double)trainTime * arrivalTimeShortcutCost);
            priceLabel.text = (price.ToString());
        }

        // Replaces the message text set above with the formatted interval.
        trainTimeLbl_.text = SCUtil.getDigitalFormattedTime(interval);
        if (hasArrived)
        {
            // Stops the per-second coroutine once the train is at the station, then closes the
            // popup only if the popup manager permits it.
            if (trainTimercort != null)
            {
                StopCoroutine(trainTimercort);
            }

            SCControlLayer.sharedControlLayer().hideInformationBox(false);

            {
                if (SCGameState.sharedGameState().getPopUpManager().shouldRemovePopUp() && SCGameState.sharedGameState().getPopUpManager().canRemoveCurrentPopUp())
                {
                    SCGameState.sharedGameState().getPopUpManager().removeCurrentPopUp(true);
                }
            }

        }
        bool trainMoving = SCGameState.sharedGameState().getTrainOrdersManager().isTrainMoving();

        bool flag = false;

        // The shortcut button shows only in puzzle mode, while the train isn't moving, and when
        // the price is positive.
        if (trainMoving || (SCGameState.sharedGameState().getGameMode() != sc_kGameMode.GameMode_Puzzle))
        {
            flag = false;
        }
        else if (price > 0)
        {
            flag = true;
        }

        purchaseBtn.SetActive(flag);
    }
}
