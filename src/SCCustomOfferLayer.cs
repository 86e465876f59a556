/*
 * Popup that lists the custom offers in an EnhancedScroller and acts as that scroller's delegate.
 * getInstance works on the static instance set in Awake: it pulls the offer array from the custom
 * offer manager and sets the title. initView shows the no-data label when that array is null;
 * otherwise createTableView reloads the scroller and shows the label only if the array is empty.
 * The delegate methods read the count and the models from newsArray_, and every row is 145 units
 * tall.
 */
using EnhancedUI.EnhancedScroller;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class SCCustomOfferLayer : SCBasePopUp, IEnhancedScrollerDelegate {

	#region Unity Property	
	public  SCCustomOfferCell 	cellViewPrefab;
	
	public  EnhancedScroller	scroller;
	
	[SerializeField]
	private Image 				bgSprite_;
	
	[SerializeField]
	private Text 				lblTitle_;
	
	[SerializeField]
	private Text 				noDataLbl_;
	#endregion

	#region Local Variable	
	private ELArray newsArray_;
	private SCCustomOfferCell	selectedCell_;
	/// <summary>
	/// Set in Awake; getInstance depends on it being non-null.
	/// </summary>
	private static	SCCustomOfferLayer	newPanelPopup = null;
	#endregion
	
	#region Inherite Methods	
	private void Awake()
    {
		newPanelPopup = this;
	}
	
	private void Start () {
		// Because the delegate is assigned in Start, the scroller queries counts and cells only
		// after this point.
		scroller.Delegate = this;
	}
	
	public static SCCustomOfferLayer getInstance() {

		// initView runs on every getInstance call, so the offer data is fetched again each time
		// the popup is requested.
		newPanelPopup.initView();
		newPanelPopup.lblTitle_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_NEWS_PANEL_POPUP_TITLE);
		return newPanelPopup;
	}
	#endregion
	
	#region UI Initialize	
	private void initView() 
	{
		SCCustomOfferManager customoffermanager = SCGameState.sharedGameState(true).getCustomOfferManager();
		newsArray_ = customoffermanager.getOffersData();
		
		if (newsArray_ != null) 
		{
			createTableView();
		}
        else
        {
			noDataLbl_.enabled = true;
        }
		
	}

	private void createTableView() {
		
		noDataLbl_.enabled = false;
		
		// The scroller is reloaded here so the cell count is read from the newly assigned
		// array.
		scroller.ReloadData();
		// The reload happens before the empty check, so an empty array still reloads with zero
		// cells and then reveals the label.
		if (newsArray_.count() <= 0)
        {
			noDataLbl_.enabled = true;
			return;
       	}       
   	}

	private void showGemAwardingEffect( Vector3 position ) {
		
		SCBezierEffectControlLayer bezierEffectController = new SCBezierEffectControlLayer();
	}

	#region Button Action	
	public void closeButtonPressed() {
		SoundManager.sharedSoundManager(true).playCancelEffect();
		SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
	}
	#endregion
	#endregion
	#region EnhancedScroller Handlers

    public int GetNumberOfCells(EnhancedScroller scroller) 
	{
		int itemCount = 0;
		// A null array yields zero cells rather than an exception.
		if (newsArray_ != null)
        {
			itemCount = newsArray_.count();
		}
		
		return itemCount;
	}

	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex) {
		
		return 145;
	}
	
	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex) {
		
		// Requires newsArray_ to be set; an empty array returns no view.
		if( newsArray_.count() <= 0) {
			return null;
		}
		
		SCCustomOfferCell cellView = scroller.GetCellView(cellViewPrefab) as SCCustomOfferCell;
		
		// Indexes the array by cellIndex and casts the result, so the array must hold
		// SCCustomOfferModel entries.
		SCCustomOfferModel offerModel = (SCCustomOfferModel)newsArray_.getValueAtIndex(cellIndex);
		cellView.updateCell(offerModel);
		
		return cellView;
	}
	#endregion
}
