/*
 * Popup for a single custom offer. getInstance works on the static instance set in Start: it
 * stores the delegate and the model, then sets up either the winter UI or the regular UI. Both
 * fill the title, buy-now and discount labels, and the regular setup also loads background and
 * character sprites. The purchase buttons forward to the delegate, and removePopUp tells the
 * custom offer manager the popup is gone. As scroller delegate it sizes rows that each hold two of
 * the offer's item keys.
 */
using EnhancedUI.EnhancedScroller;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class SCCustomOfferPopUp : SCBasePopUp, IEnhancedScrollerDelegate {

	#region Unity Property	
	[SerializeField]
	private Image			spSale_;
	
	[SerializeField]
	private	Text			lblTitle_;
	
	[SerializeField]
	private	Text			buyNowLbl_;
	
	[SerializeField]
	private Image			spCharacter_;
	
	[SerializeField]
	private Image			spBackground_;
	
	[SerializeField]
	private	Text			offPriceLbl_;

	[SerializeField]
	private	Text			discountLbl_;

	[SerializeField]
	private	Text			origPriceLbl_;
	
	#endregion
	#region Local property	
	private static SCCustomOfferPopUp instance = null;
	private SCCustomOfferModel offerModel_;
	/// <summary>
	/// Persists across calls, because getInstance leaves the previous delegate in place when passed
	/// null.
	/// </summary>
	private SCCustomOfferDelegate delegate_;
	public  SCInAppCustomCell 	cellViewPrefab;
	public  EnhancedScroller	scroller;
	#endregion
	#region Start	
	private void Start () {
		
		scroller.Delegate = this;
		// instance is assigned in Start, so a getInstance call before the first Start finds it
		// null.
		instance = this;
	}
	
	public static SCCustomOfferPopUp getInstance(SCCustomOfferDelegate pDelegate, SCCustomOfferModel pModel) {
		if( pDelegate != null ) {
			instance.delegate_ = pDelegate;
		}

		instance.offerModel_ = pModel;
		// Winter sales go to setWinterUI, which sets only the three labels and leaves the sprites
		// unchanged.
		if (pModel.getIsWinterSale())
        {
			instance.setWinterUI();
		}
        else
        {
			instance.setUI();

		}
		return instance;
	}
	#endregion
	#region UI Update	
	private void setUI() {
		
		lblTitle_.text 		= offerModel_.getTitleText();
		buyNowLbl_.text 	= ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TEXT_BUY_NOW_ONE_LINE);
		discountLbl_.text   = offerModel_.getDiscountPercent();
		string bgImage;
		string chImage;

		if( offerModel_.getIsWinterSale() ) {
			bgImage = "xmisBg";
			chImage = "farmerX";
		}
		else {
			bgImage = "generic";
			chImage = "farmer";
		}
		
		Sprite background = SCUtil.LoadSprite(bgImage);
		Sprite character = SCUtil.LoadSprite(chImage);
		
		// Each sprite is assigned only when the load returns a live object; otherwise the existing
		// sprite stays.
		if( background ) {
			
			spBackground_.sprite = background;
		}
		
		if( character ) {

			spCharacter_.sprite = character;
		}

		createTableView();
	}

	private void setWinterUI() {
		
		lblTitle_.text 		= offerModel_.getTitleText();
		buyNowLbl_.text 	= ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TEXT_BUY_NOW_ONE_LINE);
		discountLbl_.text   = offerModel_.getDiscountPercent();
	}

	private void createTableView() {
		
	}
	#region Button Action	
	public void closeButtonPressed() {
       
		SC.Log("SCMuliplierOfferPopup . closeButtonPressed");

		SoundManager.sharedSoundManager(true).playCancelEffect();
		SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
	}

	public void purchaseButtonPressed() {
		
		SoundManager.sharedSoundManager(true).playButtonTapMusic();
		// Without a delegate, a purchase tap only plays the sound.
		if( delegate_ != null ) {
			
			delegate_.btnBuyOfferPressed();
		}
	}

	public override void removePopUp() {
		
		SCGameState.sharedGameState(true).getCustomOfferManager().setPopUpRemoved();
	}

	public void ButtonClicked() {
		// Only winter sales respond to this button; for other offers the tap is ignored.
		if( offerModel_.getIsWinterSale() ) {
			if( delegate_ != null ) {

				delegate_.btnBuyOfferPressed();
			}
		}
	}
	#endregion
	#endregion
	#region EnhancedScrollerDelegate	
	public int GetNumberOfCells(EnhancedScroller scroller) 
	{
		// Two keys per row. For example, 5 keys gives CeilToInt(2.5) = 3 rows, and a null key list
		// gives 0 rows.
		return offerModel_.getGetItemKeys() == null ? 0 : Mathf.CeilToInt( offerModel_.getGetItemKeys().count() / 2f);
	}
	
	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex) {
		return 200;
	}
	
	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex) {
		
		SCInAppCustomCell cellView = scroller.GetCellView(cellViewPrefab) as SCInAppCustomCell;
		
		// Row r holds the keys at 2r and 2r+1. With 5 keys, rowCount is 2 and the remainder is 1,
		// so row 2 reads only index 4 and the second key stays empty.
		int position = cellIndex;
		int totalSize = offerModel_.getGetItemKeys().count();
		int rowCount = Mathf.FloorToInt(totalSize * 1.0f / 2);
		int rowRemainder = totalSize % 2;
		
		string itemKeyFirst;
		string itemKeySecond = string.Empty;

		itemKeyFirst = offerModel_.getGetItemKeys().getStringValueAtIndex(position * 2, string.Empty);
		bool bCheckDataExist = !(position == rowCount && rowRemainder != 0);
		
		if( bCheckDataExist ) {
			itemKeySecond = offerModel_.getGetItemKeys().getStringValueAtIndex((position * 2) + 1, string.Empty);
		}
		
		return cellView;
	}
	#endregion
}
