/*
 * Lets the player choose how many units of a stored item to sell and pays coins for them.
 * getInstance stores the item key and a delegate, fills the panel through renderUI and shows it.
 * The plus and minus buttons step currentCount_ and currentPrice_ together between 1 and the
 * stored count, and updateCountButtons keeps the buttons and labels in step. Confirming runs a
 * resource check for silo items, after which proceedToSaleAction consumes the items, adds the
 * coins, notifies the delegate and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
public class SCItemSaleLayer : SCLayer 
{
	
	[SerializeField]
	private GameObject bgNode_;
	[SerializeField]
	private Image btnSell_;
	[SerializeField]
	private Image spProduct_;
	[SerializeField]
	private Text lblTitle_;
	[SerializeField]
	private Text lblPrice_;
	[SerializeField]
	private Image spCurrency_;
	[SerializeField]
	private Image spArrowLeft_;
	[SerializeField]
	private Image spArrowRight_;
	[SerializeField]
	private Text lblBtnSell_;
	[SerializeField]
	private Text lblQuantity_;
	[SerializeField]
	private Button btnDecreaseCount_;
	[SerializeField]
	private Button btnIncreaseCount_;
	[SerializeField]
	private GameObject adjustCountPriceMenu_;
	
	private string itemKey_;
	private int currentCount_;
	/// <summary>
	/// Kept equal to currentCount_ times DEFAULT_SELL_PRICE. The step methods add or subtract one
	/// unit's price instead of recomputing the total.
	/// </summary>
	private int currentPrice_;
	private int incrementCount_;
	private Vector2 pointInLayer_;
	/// <summary>
	/// Upper bound for currentCount_, which renderUI sets to the stored count.
	/// </summary>
	private int MAX_NUMBER_OF_ITEM;
	private int DEFAULT_SELL_PRICE;
	private long touchStartTime_;
	private sc_kObjectType itemType_;
	private kGStorageType storageType_;
	/// <summary>
	/// True while a count button is held. The long-press repeaters stop once it is false.
	/// </summary>
	private bool isTouchDownOnMenuItem;
	private SCItemSaleDelegate delegate_;

	public static SCItemSaleLayer instance_;
	void Awake()
	{
		if(instance_ == null)
			instance_ = this;
	}
	private bool init() {
		return true;
	}
	
	
	/// <summary>
	/// Needs the Awake instance to exist already, and renderUI reads the key assigned just above.
	/// </summary>
	public static SCItemSaleLayer getInstance(SCItemSaleDelegate delegate_, string pItemKey) {
		instance_.itemKey_ = pItemKey;
		instance_.delegate_ = delegate_;
		instance_.renderUI();
		instance_.PopupGUI.SetActive(true);
		return instance_;
	}
	
	public void increaseItemCountPressed()
	{
		currentCount_ += 1;
		currentPrice_ = currentPrice_ + DEFAULT_SELL_PRICE;
		updateCountButtons();
	}
	
	
	public void decreaseItemCountPressed()
	{
		
		currentCount_ -= 1;
		currentPrice_= currentPrice_ - DEFAULT_SELL_PRICE;
		updateCountButtons();
	}
	
	/// <summary>
	/// Repeats the increase while the button is held and stops once the count reaches
	/// MAX_NUMBER_OF_ITEM.
	/// </summary>
	void longPressedIncreaseItemCountButton(float dt)
	{
		
		if (isTouchDownOnMenuItem && currentCount_ != MAX_NUMBER_OF_ITEM)
		{
			increaseItemCountPressed();
		}
		else
		{
			unscheduleCountSelectors();
		}
	}
	
	
	/// <summary>
	/// Repeats the decrease while the button is held and stops once the count reaches 1.
	/// </summary>
	void longPressedDecreaseItemCountButton(float dt)
	{
		
		if (isTouchDownOnMenuItem && currentCount_ != 1)
		{
			decreaseItemCountPressed();
		}
		else
		{
			unscheduleCountSelectors();
		}
	}
	
	/// <summary>
	/// Applies one step right away and plays the tap sound. A press on neither count button clears
	/// the held flag and plays nothing.
	/// </summary>
	public void menuTouchBegan(Button selectedItem)
	{
		
		isTouchDownOnMenuItem = true;
		if (selectedItem == btnIncreaseCount_ && btnIncreaseCount_.interactable)
		{
			increaseItemCountPressed();
		}
		else if (selectedItem == btnDecreaseCount_ && btnDecreaseCount_.enabled)
		{
			decreaseItemCountPressed();
		}
		else
		{
			isTouchDownOnMenuItem = false;
			return;
		}
		
		SoundManager.sharedSoundManager(true).playButtonTapMusic();
		
	}
	public void unscheduleCountSelectors()
	{
	}
	
	void menuTouchEnded()
	{
	}
	
	public void renderUI()
	{
		lblBtnSell_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TEXT_SELL);
		
		// With no key, only the sell label text is set.
		if(itemKey_.CompareTo(string.Empty) == 0)
			return;
		
		int totalItemsAvailable =  SCCentralStorageWrapper.sharedStorageWrapper(true).getCountForKey(this.itemKey_);
		MAX_NUMBER_OF_ITEM = totalItemsAvailable;
		// The count starts at half the stock, rounded down, with a minimum of 1: 7 in stock starts
		// at 3, and 1 in stock starts at 1 instead of 0.
		currentCount_ = (int)(Mathf.Floor((totalItemsAvailable/2)));
		if (currentCount_ <= 0)
		{
			currentCount_ = 1;
		}
		string quantityStr = "x" + currentCount_;
		lblQuantity_.text =quantityStr;
		
		SCVGStorageOperationProduct product = (SCVGStorageOperationProduct)VGObject.getObjectForKey(itemKey_);
		
		this.storageType_ = product.getStorageType();
		this.DEFAULT_SELL_PRICE = product.getDefaultSellPrice();
		quantityStr = product.getName();
		lblTitle_.text =quantityStr;
		// Example: 3 units at a sell price of 10 start the price at 30.
		currentPrice_ = currentCount_ * this.DEFAULT_SELL_PRICE;
		quantityStr = currentPrice_.ToString();
		lblPrice_.text = quantityStr;
		string spriteName = SCUtil.getThumnailImagePath(this.itemKey_);
		spProduct_.sprite = SCUtil.LoadSprite(spriteName);
		updateCountButtons();
	}
	
	/// <summary>
	/// Disables plus at the maximum and minus at 1. A count that drops below 1 is clamped back to 1
	/// at one unit's price, so the sale can never be for zero or fewer units.
	/// </summary>
	void updateCountButtons()
	{
		btnIncreaseCount_.interactable = true;
		btnDecreaseCount_.interactable = true;
		if (currentCount_ == MAX_NUMBER_OF_ITEM)
		{
			btnIncreaseCount_.interactable = false;
		}
		if (currentCount_ <= 1)
		{
			currentCount_ = 1;
			currentPrice_ = DEFAULT_SELL_PRICE;
			btnDecreaseCount_.interactable = false;
		}
		
		updatePanelLabels();
	}
	
	void updatePanelLabels()
	{
		lblQuantity_.text = "x" + currentCount_.ToString();
		lblPrice_.text =  currentPrice_.ToString();
	}
	
	/// <summary>
	/// Returns without changing anything if the chosen count now exceeds the stored count.
	/// </summary>
	public void proceedToSaleAction()
	{
		if (currentCount_ > SCCentralStorageWrapper.sharedStorageWrapper(true).getCountForKey(itemKey_))
		{
			return;
		}
		GameObject node =  new GameObject();
		
		SCBezierEffectControlLayer bezierMoveLayer = (SCBezierEffectControlLayer)node.AddComponent(typeof(SCBezierEffectControlLayer));
		// The coin effect starts at the world position saved by confirmSalePressed and carries
		// currentPrice_.
		bezierMoveLayer.createBezierStars(pointInLayer_, currentPrice_, kBezierEffectType.kBezierEffectTypeCoin, "Common/coin_icon", 0f);
		
		// Item consumption and the coin award both happen between stopPosting and resumePosting.
		SCGameState.sharedGameState(true).stopPosting();
		
		SCCentralStorageWrapper.sharedStorageWrapper(true).consumeItemForKey(itemKey_, currentCount_, default(Vector2));
		SCGameState.sharedGameState(true).getUser().updateCoins(kGArithmaticOperationType.kGArithmaticAdd, currentPrice_);
		SCGameState.sharedGameState(true).resumePosting();
		
		
		updatePanelLabels();
		// The delegate is notified once and then dropped, so a later sale needs a new getInstance
		// call.
		if (delegate_ != null)
		{
			delegate_.onSellButtonPressed();
			delegate_ = null;
		}
		// Reloads the storage popup's list so it shows the reduced count.
		SCStoragePopUp.Instance.scroller.ReloadData();
		removePopUp();
	}
	
	public void confirmSalePressed()
	{
		bool canSell = true;
		//Get Position in Wrold Space
		pointInLayer_ = bgNode_.transform.position;
		// Only silo items go through the resource check. If the check returns false, the sale can
		// still happen later through resourceNeededCallback with a true result.
		if (storageType_ == kGStorageType.kStorageSilo)
		{
			SCResourceChecker checker = new SCResourceChecker(this);
			SCMainController.sharedMainController(true).showResourceNeedOnCollide = true;
			string resourceMessage = ELLocaleManager.EL_LOCAL_VALUE_CHAR("MESSAGE_SELL_LAST_CROP");
			canSell = checker.checkResourcesAvailablity(itemKey_, currentCount_, resourceMessage);
		}
		if (canSell)
		{
			proceedToSaleAction();
		}
	}
	public void removePopUp()
	{
		instance_.PopupGUI.SetActive(false);
	}
	
	/// <summary>
	/// Receives the resource check's outcome and sells only when it is true.
	/// </summary>
	public override void resourceNeededCallback(bool result, int gemUsed)
	{
		if (result)
		{ 
			proceedToSaleAction(); 
		}
	}
}
