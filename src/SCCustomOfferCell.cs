/*
 * Shows one custom offer as a row of an EnhancedScroller list. updateCell stores the offer model
 * and refreshView fills the labels, price, background and item icon from it. The buy button passes
 * that same stored model to the custom offer manager. Awake records the most recently woken cell
 * in a static field, and getInstance returns that cell after reapplying the localized buy label.
 */
using EnhancedUI.EnhancedScroller;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using MEC;

public class SCCustomOfferCell : EnhancedScrollerCellView {
	
	[SerializeField]
	private Image			bgBuy_;
	
	[SerializeField]
	private Image			bgItem_;
	
	[SerializeField]
	private Image			bgSprite_;
	
	[SerializeField]
	private Text			pkgLbl_;
	
	[SerializeField]
	private Text			descLbl_;

	[SerializeField]
	private Text			buyBtnLbl_;

	[SerializeField]
	private Text			itemCountLbl_;
	
	[SerializeField]
	private Text			itemPriceLabel;
	
	private SCCustomOfferModel	offerModel;

    /// <summary>
    /// Holds whichever cell ran Awake last. When several pooled cells exist, getInstance can only
    /// reach that one.
    /// </summary>
    private static SCCustomOfferCell Instance = null;


    private void Awake()
    {
        Instance = this;
        Instance.buyBtnLbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("DAILY_LOGIN_BONUS_BUY");
    }
    #region Public Methods  
    /// <summary>
    /// Needs some cell to have run Awake first, because Instance is null until then.
    /// </summary>
    public static SCCustomOfferCell getInstance() {
        Instance.buyBtnLbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("DAILY_LOGIN_BONUS_BUY");
		return Instance;
	}
	#endregion
	#region EnhancedScrollerCellView implementation
	private void refreshView() {

		// True means a plain background plus an item icon and count. False means the offer's own
		// art carries the content, so the package label is shown in place of the description.
		bool showImage = true;
		
		pkgLbl_.text		= offerModel.getDescriptionText();
		descLbl_.text		= offerModel.getDescriptionText();

		// Only these three offer types use their own image name as background art.
		if( offerModel.getOfferType() == (int)OfferType.OfferTypeSuperCrops 
			|| offerModel.getOfferType() == (int)OfferType.OfferTypeGold 
			|| offerModel.getOfferType() == (int)OfferType.OfferTypeWoodPack ) {

			bgSprite_.sprite = SCUtil.LoadSprite(offerModel.getImageName());
			showImage = false;
		}
		else {
			bgSprite_.sprite = SCUtil.LoadSprite("plain-cell");
		}

		pkgLbl_.enabled		= !showImage;
		descLbl_.enabled	= showImage;
		
		// The price text is the package price's ToString with a leading dollar sign.
		itemPriceLabel.text = "$"+offerModel.getPackagePrice().ToString();
		
		if( showImage ) {
			
			int numberOfItems = 0;		
			string firstItem = offerModel.getFirstKeyItem();
			string itemImage;
			
			// Two particular first-item keys take their counts from the model's gem or coin totals
			// and use fixed common icons. Any other key uses the generic item count and its
			// thumbnail path.
			if( firstItem.Equals("2_1_1") ) {
				numberOfItems = offerModel.getNumberOfGems();
				itemImage = "Common/gem_icon";
			}
			else if( firstItem.Equals("2_2_1") ) {
				numberOfItems = offerModel.getNumberOfCoins();
				itemImage = "Common/coin_icon";
			}
			else {
				numberOfItems = offerModel.getItemsCount();
				itemImage = SCUtil.getThumnailImagePath(firstItem);
			}
			
			bgItem_.sprite = SCUtil.LoadSprite(itemImage);
			// For example, 25 items shows as "25X".
			string itemStr = string.Format("{0}X", numberOfItems);
			itemCountLbl_.text = itemStr;
		}
	}
	
	private SCCustomOfferModel getCellModel() {
		
		return offerModel;
	}
	#region Public Methods	
	public void updateCell(SCCustomOfferModel pModel)
	{
		offerModel = pModel;
		refreshView();
	}
	#endregion
	#endregion
	#region Button Action	
	/// <summary>
	/// Taps that arrive before updateCell has assigned a model do nothing.
	/// </summary>
	public void BuyButtonClicked()
    {
        if (offerModel != null)
        {
            SoundManager.sharedSoundManager(true).playButtonTapMusic();
            SCGameState.sharedGameState(true).getCustomOfferManager().handleCellTap(offerModel);
        }
    }

	#endregion

}
