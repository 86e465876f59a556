/*
 * Lets the player pick a storage item for a special order from the peddler. Awake stores the
 * instance and registers it as the scroller's delegate. init sets the labels and calls createView,
 * which loads the barn items and reloads the scroller, and the scroller then builds rows of two
 * through GetCellView. A cell tap calls setSelectedItemIcon, which records metaId_ and shows the
 * purchase button. purchaseButtonPressed uses a free order or pays gems, then hides the background
 * sprite. removePopUp treats that hidden sprite as proof of purchase, sends the special trade for
 * metaId_, and closes.
 */
using UnityEngine;
using System;
using LitJson;
using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;

public class SCPeddlerSpecialOrderPopUp : SCBasePopUp , IEnhancedScrollerDelegate {

		private const string BARN_CATEGORIES = "[{\"store_key\":3,\"category_key\":1},{\"store_key\":3,\"category_key\":4},{\"store_key\":3,\"category_key\":5},{\"store_key\":3,\"category_key\":6}]";
		private const string SILO_CATEGORIES = "[{\"store_key\":3,\"category_key\":2},{\"store_key\":3,\"category_key\":3}]";
		private SCSpecialPeddlerDelegate delegate_;
		/// <summary>
		/// Meta id of the chosen item, set by setSelectedItemIcon and sent with the special trade
		/// in removePopUp.
		/// </summary>
		private string metaId_;

		private static SCPeddlerSpecialOrderPopUp instance = null;
		/// <summary>
		/// Number of scroller rows, that is the item count divided by two and rounded up.
		/// </summary>
		private int itemsArrayCount_;
		private kGStorageType selectedTab_;

		[SerializeField]
		private Text descriptionLbl_;

		[SerializeField]
		private Text buttonTextLbl_;

		[SerializeField]
		private Text priceLabel_;

		[SerializeField]
		private Text popUpTitleLbl_;

		[SerializeField]
		private Text dialoglbl_;

		[SerializeField]
		private Image priceIcon_;

		[SerializeField]
		private Image bubblesIcon_;

		[SerializeField]
		private Image bubbleItem_;

		[SerializeField]
		private Image bubbleItemToBuy_;

		[SerializeField]
		private Image itemReqToBuy_;

		[SerializeField]
		private Image freeIcon_;

		[SerializeField]
		private Text freeTextLable_;
		[SerializeField]
		private Image bgSprite_;
		[SerializeField]
		private Text selctFromlistTxt_;
		[SerializeField]
		private SCPeddlerSpecialOrderCell cellViewPrefab;
    	[SerializeField]
		private EnhancedScroller scroller;
		ELArray itemsArray_;

		[SerializeField]
		private GameObject siloMenuItem_;

		[SerializeField]
		private GameObject barnMenuItem_;

		[SerializeField]
		private GameObject closeMenuItem_;

		[SerializeField]
		private GameObject purchaseMenuItem_;
		[SerializeField]
		private GameObject racoon_;
		[SerializeField]
		private GameObject racoonDiag_;

		public SCPeddlerSpecialOrderPopUp()
		{

		}

		protected SCWalkAnimationUI walkAnimation;

		/// <summary>
		/// Registering as the delegate here is what makes the scroller call GetNumberOfCells,
		/// GetCellViewSize and GetCellView on this instance.
		/// </summary>
		private void Awake()
		{
				SCPeddlerSpecialOrderPopUp.instance = this;
		    	scroller.Delegate = SCPeddlerSpecialOrderPopUp.instance;
		}


		public static SCPeddlerSpecialOrderPopUp getInstance()
		{
				return SCPeddlerSpecialOrderPopUp.instance;
		}

		/// <summary>
		/// Must run after the instance exists; specialOrderButtonPressed calls getInstance and then
		/// this. It also sets the peddler sprite's idle animation, as the offer popup does.
		/// </summary>
		public void init ()
		{
				popUpTitleLbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR (Constants.LOCALIZE_KEY_PEDLER_SPECIAL_ORDER);
				buttonTextLbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR (Constants.LOCALIZE_KEY_PEDLER_PURCHASE_BUTTON_TEXT);
				descriptionLbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR (Constants.LOCALIZE_KEY_PEDLER_DESCRIPTION_TEXT);
				dialoglbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR (Constants.LOCALIZE_KEY_PEDLER_BACK_TEXT);
				freeTextLable_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR (Constants.LOCALIZE_KEY_PEDLER_FREE_TEXT);
				instance.createView ();

				SCPeddlerManager peddlerManagerRef = SCPeddlerManager.getInstance ();
				SCPeddlerUI peddlerRef = peddlerManagerRef.getPeddler ();
				walkAnimation = peddlerRef.GetComponent<SCWalkAnimationUI> ();
				walkAnimation.changeState ("Idle1");
				walkAnimation.addIdleAnimation ("Idle1", (double)100);
				walkAnimation.enableRandomIdleAnimPlay (true);
		}

		public void callSetDone ()
		{
				SCGameState gameState = SCGameState.sharedGameState (true);
				gameState.getPopUpManager ().removeCurrentPopUp (true);
		}

		/// <summary>
		/// Switching tabs hides the selection bubble and purchase button, reloads the item list,
		/// and rebuilds the scroller. The silo tab below does the same for the silo.
		/// </summary>
		public void barnTabPressed()
		{
				SoundManager.sharedSoundManager (true).playButtonTapMusic ();
				selctFromlistTxt_.enabled = true;
				setSelectedTab (kGStorageType.kStorageBarn);
				setMenuOrder (selectedTab_);
				loadDataSources (selectedTab_);
				bubbleItem_.enabled = false;
				purchaseMenuItem_.gameObject.SetActive (false);
				scroller.ReloadData();
		}

		public void siloTabPressed()
		{
				SoundManager.sharedSoundManager (true).playButtonTapMusic ();
				selctFromlistTxt_.enabled = true;
				setSelectedTab (kGStorageType.kStorageSilo);
				setMenuOrder (selectedTab_);
				loadDataSources (selectedTab_);
				bubbleItem_.enabled = false;
				purchaseMenuItem_.gameObject.SetActive (false);
				scroller.ReloadData();
		}

		/// <summary>
		/// Closes only when canBeRemoved allows it, which purchaseButtonPressed also checks.
		/// </summary>
		public void closePressed()
		{
				if (canBeRemoved ()) {
						SoundManager.sharedSoundManager (true).playCancelEffect ();
						SCGameState gameState = SCGameState.sharedGameState (true);
						gameState.getPopUpManager ().removeCurrentPopUp (true);
				}
		}

		/// <summary>
		/// A free special order is used first: it is consumed and logged with cost 0. Otherwise the
		/// gem cost from the constants is charged, and when that key is missing the -1 default
		/// fails cost &gt; 0 so nothing happens. Both paths stop posting, hide the background
		/// sprite and show the peddler's dialog, and removePopUp relies on that hidden sprite.
		/// </summary>
		public void purchaseButtonPressed()
		{
				if (canBeRemoved ()) {
						SoundManager.sharedSoundManager (true).playButtonTapMusic ();
						SCResourceChecker  checker = new SCResourceChecker (null);
						ELMap gameConstants = SCUtil.getGameConstants ().getPeddlerConstants ();
						int specialOrderCost = gameConstants.getIntValueForKey (Constants.STRING_KEY_SPECIAL_ORDER_COST, -1);
						int cost = specialOrderCost;
						bool isAvailable = false;
						kGPremiumItemType premiumItem = kGPremiumItemType.kItemGem;
						SCPeddlerManager popupMgr = SCPeddlerManager.getInstance ();
						int count = popupMgr.getFreeSpecialOrderAvailable ();
						if (count > 0) {
								SCGameState.sharedGameState (true).stopPosting ();
								bgSprite_.gameObject.SetActive (false);
								racoonDiag_.SetActive (true);
								itemReqToBuy_.enabled = true;
								itemReqToBuy_.sprite = bubbleItemToBuy_.sprite;
								SCPeddlerModel model = popupMgr.getPeddlerModel ();
								model.specialOrderConsumed ();
								SCAnalyticsManager.sharedSCAnalyticsManager (true).logPeddlerAskEvent ("PEDDLERSPECIALASK", metaId_, 0);
						} else if (cost > 0) {
								isAvailable = checker.canPurchaseItemWithPrice (cost, premiumItem, true, false);

								if (isAvailable) {
										SCGameState.sharedGameState (true).stopPosting ();
										SCMainController.sharedMainController (true).updateAndLogCurrency (cost, kGArithmaticOperationType.kGArithmaticSubtract, kGPremiumItemType.kItemGem, "SPECIALITEMBUY", string.Empty);
										SCControlLayer.sharedControlLayer (true).updatePlayerHud (0);
										bgSprite_.gameObject.SetActive (false);
										itemReqToBuy_.enabled = true;
										itemReqToBuy_.sprite = bubbleItemToBuy_.sprite;
										racoonDiag_.SetActive (true);
										SCAnalyticsManager.sharedSCAnalyticsManager (true).logPeddlerAskEvent ("PEDDLERSPECIALASK", metaId_, cost);
								}			
						}
				}
		}

		/// <summary>
		/// Loads the storage items unlocked up to the user's level for the chosen tab. Example: 7
		/// items give ceil(3.5) = 4 rows, and the last row has no right item.
		/// </summary>
		public void loadDataSources(kGStorageType selectedTab)
		{
		        int currentLevel = SCGameState.sharedGameState (true).getUser ().getLevel();
				if (selectedTab == kGStorageType.kStorageBarn) {
		 		      itemsArray_ = SCCentralStorageWrapper.sharedStorageWrapper (true).getUnlockedStorageItemModelsTillLevelR(currentLevel,"3",false);
				} else {
		              itemsArray_ = SCCentralStorageWrapper.sharedStorageWrapper (true).getUnlockedStorageItemModelsTillLevelR (currentLevel,"2", true);
				}

				itemsArrayCount_ = (int)Mathf.Ceil (itemsArray_.count () / 2f);

		}

		public void setSelectedTab(kGStorageType selectedTab)
		{
				selectedTab_ = selectedTab;
		}

		public void setMenuOrder(kGStorageType selectedTab) {
				switch (selectedTab) {
				case kGStorageType.kStorageBarn:
						break;
				case kGStorageType.kStorageSilo:
						break;
				default:
						break;
				}
		}

		/// <summary>
		/// When a purchase hid the background and an item was chosen, the special trade is sent
		/// with metaId_ and posting resumes. A "none" trade is also sent unless the peddler is
		/// marked as going. Finally it closes through closePressed.
		/// </summary>
		public void removePopUp()
		{
				SCPeddlerManager popUpMgr = SCPeddlerManager.getInstance ();
				SCPeddlerUI peddlerRef = popUpMgr.getPeddler ();
				if (!bgSprite_.gameObject.activeSelf && metaId_ != string.Empty) {
						peddlerRef.doTradeWithPeddler (sc_kPeddlerOrderTradeType.sc_kPeddlerOrderTradeSpecial, metaId_);
						SCGameState.sharedGameState(true).resumePosting();
				}
				bool isPeddleGoings = peddlerRef.getIsPeddlerGoing ();
				if(!isPeddleGoings)
					peddlerRef.doTradeWithPeddler (sc_kPeddlerOrderTradeType.sc_kPeddlerOrderTradeNone, string.Empty);
				closePressed ();

		}
		/// <summary>
		/// Always opens on the barn tab with no selection shown. The scroller reloads only when
		/// there is at least one row. The free icon and label show only while free special orders
		/// remain.
		/// </summary>
		public void createView ()
		{
				setSelectedTab (kGStorageType.kStorageBarn);
				setMenuOrder (selectedTab_);
				loadDataSources (kGStorageType.kStorageBarn);
				bubbleItem_.enabled = false;
				purchaseMenuItem_.gameObject.SetActive (false);
				itemReqToBuy_.enabled = false;
				ELMap gameConstants = SCUtil.getGameConstants ().getPeddlerConstants ();
				int specialOrderCost = gameConstants.getIntValueForKey (Constants.STRING_KEY_SPECIAL_ORDER_COST, -1);
				// Shows -1 when the cost key is missing from the peddler constants.
				priceLabel_.text = specialOrderCost.ToString ();
				if (itemsArrayCount_ != 0) {
                        createTableView ();
				}
				SCPeddlerManager popupMgr = SCPeddlerManager.getInstance ();
				int count = popupMgr.getFreeSpecialOrderAvailable ();
				if (count > 0) {
						freeIcon_.enabled = true;
						freeTextLable_.enabled = true;
				} else {
						freeIcon_.enabled = false;
						freeTextLable_.enabled = false;
				}
		}

	public void createTableView ()
	{
		scroller.ReloadData();
	}
		/// <summary>
		/// An empty path hides the bubble and the purchase button, but metaId_ keeps its earlier
		/// value.
		/// </summary>
		public void setSelectedItemIcon(string filePath, string metaId) {
				SoundManager.sharedSoundManager (true).playButtonTapMusic ();
				selctFromlistTxt_.enabled = false;
				if (filePath != string.Empty) {
						bubbleItem_.sprite = SCUtil.LoadSprite (filePath);
						bubbleItem_.enabled = true;
						bubbleItemToBuy_.sprite = SCUtil.LoadSprite (filePath);
						bubbleItemToBuy_.enabled = true;
						purchaseMenuItem_.gameObject.SetActive (true);
						metaId_ = metaId;

				} else {
						bubbleItem_.enabled = false;
						purchaseMenuItem_.gameObject.SetActive (false);
				}
		}

		public void setDelegate(SCSpecialPeddlerDelegate delegate1) {

				delegate_ = delegate1;
		}

	public int GetNumberOfCells(EnhancedScroller scroller) {
		return itemsArrayCount_;
	}

	/// <summary>
	/// Every row has the same fixed height.
	/// </summary>
	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex) {
		return 192f;
	}

	/// <summary>
	/// Row cellIndex holds items 2*cellIndex and 2*cellIndex+1. Example: with 5 items, row 2 gets
	/// left index 4, and right index 5 is not below 5, so its right slot is null.
	/// </summary>
	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex) {
		SCPeddlerSpecialOrderCell cellView = scroller.GetCellView(cellViewPrefab) as SCPeddlerSpecialOrderCell;

		int leftPos = cellIndex * 2;
		int rightPos = leftPos + 1;
		if (rightPos < itemsArray_.count()) {

			cellView.updateCell ((SCStorageItemModel)itemsArray_.getValueAtIndex(leftPos),(SCStorageItemModel)itemsArray_.getValueAtIndex(rightPos));
		} else {
			cellView.updateCell ((SCStorageItemModel)itemsArray_.getValueAtIndex(leftPos), null);
		}

		return cellView;
	}
}
