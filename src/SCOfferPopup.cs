/*
 * Shows a time-limited offer bundle and grants its contents once it is bought. The popup is a
 * single scene object: Start stores it in the static instance, and getInstance gives it a model,
 * fills the labels and starts a countdown that repeats each second. buyOffer hands the bundle id
 * to the in-app overlay with this popup as delegate. Only the purchase-success callback has a
 * body; it routes to offerSucess, which grants every item, tells the model and removes the popup.
 * The scroller delegate methods show one cell per item key in the model.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

public class SCOfferPopup : SCBasePopUp,IEnhancedScrollerDelegate,SCInAppOverlayDelegate
{
    OfferModel offerModel_;
    public SCInAppCustomCell cellPrefab;
    public Text titleLabel;
    public Text timeLabel;
    public Text originalPrice;
    public Text discountPrice;
    public Text discountRate;
    long offerRemainingTime;

    public EnhancedScroller scroller;

    /// <summary>
    /// Set only in Start, so getInstance can be used only after the popup object has run Start;
    /// before that it dereferences null.
    /// </summary>
    public static SCOfferPopup instance;

    void Start()
    {
        scroller.Delegate = this;
        instance = this;
    }

    public static SCOfferPopup getInstance(OfferModel pModel)
    {
        // The same popup is reused for each offer: the model is swapped and the whole UI is
        // rebuilt from it.
        instance.offerModel_ = pModel;
        instance.setUI();
        return instance;
    }

    void setUI()
    {
        titleLabel.text = offerModel_.getPackageTitle();
        discountPrice.text = "$" + offerModel_.getGackageDiscountedPrice().ToString();
        discountRate.text = offerModel_.getPackageDiscountRate().ToString() + "% Off";
        // The timer counts this value down by one on each tick, and ticks come once per second.
        offerRemainingTime = offerModel_.getPackageRemainingTime();

        // Cancelling first keeps repeated getInstance calls from stacking several timers, which
        // would each decrement offerRemainingTime and make the countdown run faster.
        this.CancelInvoke("updateOfferPackTimerLabel");
        this.InvokeRepeating("updateOfferPackTimerLabel", 0.1f, 1.0f);

        createTableView();
    }
    
    void createTableView()
    {
        int strtItemCount = offerModel_.getGetItemKeys() != null ? offerModel_.getGetItemKeys().count() : 0;
    }

    #region IB CallBacks
    public void closPopup()
    {
        SoundManager.sharedSoundManager(true).playCancelEffect();
        // Stops the countdown so it does not keep firing on a popup that is being removed.
        this.CancelInvoke("updateOfferPackTimerLabel");
        SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
    }
    public void buyOffer()
    {
        // Passing this as delegate is how the overlay reaches inAppPurchaseSuccessForIdentifier,
        // and from it offerSucess.
        SCInAppOverlay.sharedInstance().buyItem(offerModel_.getPackageBundleId(),this);
    }
    #endregion

    void offerSucess()
    {
        Debug.Log("offer success!");
        // Keys and counts are read as parallel arrays by the same index, and a missing count reads
        // as 0.
        ELArray itemKeys = offerModel_.getGetItemKeys();
        ELArray counts = offerModel_.getItemKeyCount();

        int coinCount = 0;
        int gemCount = 0;
        for (int i = 0; i < itemKeys.count(); i++)
        {
            // Each granted item gets its own new GameObject to host its effect layer.
            GameObject bezierObj = new GameObject();
            SCBezierEffectControlLayer bezierEffectLayer = (SCBezierEffectControlLayer)bezierObj.AddComponent(typeof(SCBezierEffectControlLayer));

            string key = itemKeys.getStringValueAtIndex(i, string.Empty);
            // The coin and gem keys are added as currency and to the user's purchased totals,
            // while any other key goes into central storage as an item.
            if (key == "2_2_1")
            {
                coinCount = counts.getIntValueAtIndex(i, 0);
                // The last argument is 1.0f times the index, so each item passes a different
                // value: 0 for the first item, 2 for the third.
                bezierEffectLayer.createBezierStars(Vector2.zero, 2,kBezierEffectType.kBezierEffectTypeCoin, "Common/coin_icon", 1.0f * i);
                SCMainController.sharedMainController(true).updateAndLogCurrency(coinCount, kGArithmaticOperationType.kGArithmaticAdd,kGPremiumItemType.kItemCoin, "STARTERPACKINAPPCOINS", string.Empty);
				SCGameState.sharedGameState(true).getUser().updatePurchasedCoins(kGArithmaticOperationType.kGArithmaticAdd, coinCount);
            }
            else if (key == "2_1_1")
            {
                gemCount = counts.getIntValueAtIndex(i, 0);
                bezierEffectLayer.createBezierStars(Vector2.zero, 2,kBezierEffectType.kBezierEffectTypeBuck,  "Common/gem_icon", 1.0f * i);
                SCMainController.sharedMainController(true).updateAndLogCurrency(gemCount,kGArithmaticOperationType.kGArithmaticAdd,kGPremiumItemType.kItemGem, "STARTERPACKINAPPGEMS", string.Empty);
				SCGameState.sharedGameState(true).getUser().updatePurchasedBucks(kGArithmaticOperationType.kGArithmaticAdd, gemCount);
            }
            else
            {
                int count = counts.getIntValueAtIndex(i, 0);
                Debug.Log(count);
                bezierEffectLayer.createBezierStars(Vector2.zero, 2,kBezierEffectType.kBezierEffectTypeBarn,  SCUtil.getThumnailImagePath(key), 1.0f * i);
                SCCentralStorageWrapper.sharedStorageWrapper(true).addItem(key, count, new Vector2(0, 0), false, 1.0f);
            }
        }

        // The HUD is refreshed once, after every item has been granted.
        SCControlLayer.sharedControlLayer(true).updatePlayerHud(0.0f);

        // The model is told of the purchase before the popup closes itself.
        this.offerModel_.inAppSuccess();
        
        this.removePopUp();
    }

    public  void updateOfferPackTimerLabel()
    {
        // Shows the value and then decrements it, so a start of 2 shows 2, 1 and 0 on three ticks
        // and closes on the fourth, when the value is -1.
        if (this.offerRemainingTime < 0)
        {
            this.CancelInvoke("updateOfferPackTimerLabel");
            this.closPopup();
        }
        else
        {
            this.timeLabel.text = SCUtil.getDigitalFormattedTime(offerRemainingTime);
            this.offerRemainingTime--;
        }
    }
    
    #region couch Callbacks

    void SCInAppOverlayDelegate.inAppSuccessForIdentifier()
    {

    }
    void SCInAppOverlayDelegate.inAppRestoreFailed()
    {

    }
    void SCInAppOverlayDelegate.inAppFailedForIdentifier()
    {

    }
    void SCInAppOverlayDelegate.inAppRestoreSuccess()
    {

    }
    void SCInAppOverlayDelegate.inAppPurchaseSuccessForIdentifier()
    {
        offerSucess();
    }
    void SCInAppOverlayDelegate.inAppSuccessForIdentifierBeforeForcePost()
    {

    }
    #endregion

    #region IEnhancedScrollerDelegate
    public int GetNumberOfCells(EnhancedScroller scroller)
	{
        int tableCellCount = 0;
        // The count is already a whole number, so this gives one cell per item key.
        tableCellCount = Mathf.CeilToInt((float)this.offerModel_.getGetItemKeys().count());
		return tableCellCount;
	}

	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
	{
		// Every cell has the same fixed height.
		return 220f;
	}

	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
        SCInAppCustomCell cellView = scroller.GetCellView(cellPrefab) as SCInAppCustomCell;
        // The cell index selects the key and its count from the model's parallel arrays.
        int index = cellIndex;
        int total = this.offerModel_.getGetItemKeys().count();
        string firstKey = this.offerModel_.getGetItemKeys().getStringValueAtIndex(index, string.Empty);
        int count = this.offerModel_.getItemKeyCount().getIntValueAtIndex(index, 0);
        cellView.updateCell(firstKey, count);
        return cellView;
	}
	#endregion
}
