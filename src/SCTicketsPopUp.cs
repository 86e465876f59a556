/*
 * Shows up to four gem-priced ticket slots, fills each slot's price and thumbnail from one catalog
 * category, shows how many of each ticket the user holds, and buys one ticket per button press.
 * getInstance refreshes the labels and prices through adjustLabels, assignPrice and
 * updateTextureAndPrice before it refreshes the counts, because the counts are matched against the
 * meta ids that assignPrice stores. Awake sets the static instance that getInstance relies on, so
 * the popup must have woken before the first call.
 */
using UnityEngine;
using UnityEngine.UI;

public class SCTicketsPopUp:SCLayer {

	/// <summary>
	/// Read by getInstance without a null check, so Awake must have run before getInstance is
	/// called.
	/// </summary>
	private static SCTicketsPopUp instance = null;

	/// <summary>
	/// Per-slot cost and meta id, written by assignPrice and read by the buy handlers and the count
	/// matching. Before adjustLabels runs, costs are 0 and ids are null.
	/// </summary>
	int  ticket1Cost_ = 0;
	int  ticket2Cost_ = 0;
	int  ticket3Cost_ = 0;
	int  ticket4Cost_ = 0;

	string ticket1MetaId_;
	string ticket2MetaId_;
	string ticket3MetaId_;
	string ticket4MetaId_;

	[SerializeField]
	private Text titleLbl_;
	[SerializeField]
	private Text descrptionLbl_;

	[SerializeField]
	private Image backgroundSprite_;
	[SerializeField]
	private Image ticket1Sp_;
	[SerializeField]
	private Image ticket2Sp_;
	[SerializeField]
	private Image ticket3Sp_;
	[SerializeField]
	private Image ticket4Sp_;

	[SerializeField]
   private  Text ticket1Price_;
	[SerializeField]
   private  Text ticket2Price_;
	[SerializeField]
   private  Text ticket3Price_;
	[SerializeField]
   private  Text ticket4Price_;

	[SerializeField]
    private Text ticket1Count_;
	[SerializeField]
    private Text ticket2Count_;
	[SerializeField]
    private Text ticket3Count_;
	[SerializeField]
    private Text ticket4Count_;

	SCUIDecoration decoObj_;

	void Awake(){
		instance = this;
	}


	/// <summary>
	/// Every fetch reloads labels, prices and counts and plays the tap sound, so each call acts as
	/// the step that opens the popup.
	/// </summary>
	public static SCTicketsPopUp getInstance(){
		instance.adjustLabels();
		instance.updateAvailableTicketsCount();
		SoundManager.sharedSoundManager(true).playButtonTapMusic();

		return instance;

	}

	private void adjustLabels(){

		titleLbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("TICKETS_TITLE");
		descrptionLbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("COLLECT_TICKETS_MESSAGE");
		//assigning price to ticket items
		VGCategory cat = VGObject.getCategory(2, 11);
		// Items are walked in the order the category returns them. Item i fills slot i+1, items
		// past the fourth fall to the default case, and slots with no item keep their earlier
		// values. Each item is cast to SCVGTicketItem, so an item of another type throws
		// InvalidCastException.
		ELArray items = cat.getItems().getAllValuesN();
		int count = items.count();

		for(int i = 0; i<count; i++){
			SCVGTicketItem item = (SCVGTicketItem)items.getValueAtIndex(i);
			assignPrice(item,i);
		}

	}

	/// <summary>
	/// Maps a category index to a slot; for example, index 2 stores its key and cost in
	/// ticket3MetaId_ and ticket3Cost_ and updates the third image and price label.
	/// </summary>
	private void assignPrice(SCVGTicketItem item, int index){
		switch (index) {
		case 0:
			ticket1MetaId_ = item.getKey();
			ticket1Cost_ = item.getGemsCost();
			updateTextureAndPrice(ticket1Sp_,ticket1MetaId_,ticket1Cost_,ticket1Price_);
			break;
		case 1:
			ticket2MetaId_ = item.getKey();
			ticket2Cost_ = item.getGemsCost();
			updateTextureAndPrice(ticket2Sp_,ticket2MetaId_,ticket2Cost_,ticket2Price_);
			break;
		case 2:
			ticket3MetaId_ = item.getKey();
			ticket3Cost_ = item.getGemsCost();
			updateTextureAndPrice(ticket3Sp_,ticket3MetaId_,ticket3Cost_,ticket3Price_);
			break;
		case 3:
			ticket4MetaId_ = item.getKey();
			ticket4Cost_ = item.getGemsCost();
			updateTextureAndPrice(ticket4Sp_,ticket4MetaId_,ticket4Cost_,ticket4Price_);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// The price text is always set, but the sprite is replaced only when a thumbnail loads, so a
	/// missing image keeps the previous sprite.
	/// </summary>
	public void updateTextureAndPrice(Image img, string metaKey, int price, Text priceLbl){
		priceLbl.text = price.ToString();
		string path = SCUtil.getThumnailImagePath(metaKey);
		Sprite sprite = SCUtil.LoadSprite(path);
		if(sprite)
			img.sprite = sprite;
	}

	public void updateAvailableTicketsCount(){
		SCUser user = SCGameState.sharedGameState(true).getUser();
		ELMap ticketMap = user.getTicketsMap();
		if(ticketMap == null)
			return;
		// Counts are matched to slots by the slot's ticket key, so the map's key order does not
		// matter.
		ELArray keys = ticketMap.getAllKeysN();
		if(keys == null)
			return;
		int count = keys.count();
		for(int i=0;i<count;i++){
			string key = keys.getStringValueAtIndex(i, string.Empty);
			if(key != string.Empty){
				int value = ticketMap.getIntValueForKey(key, 0);
				// Yields -1 for a key that matches no slot, so that count is skipped. Slots whose
				// key is absent from the map keep their old count text. For example, a map entry
				// that maps the slot 2 id to 3 sets ticket2Count_ to "3".
				int slot = key == ticket1MetaId_ ? 0 : key == ticket2MetaId_ ? 1 : key == ticket3MetaId_ ? 2 : key == ticket4MetaId_ ? 3 : -1;
				switch (slot) {
				case 0:
					ticket1Count_.text = value.ToString();
					break;
				case 1:
					ticket2Count_.text = value.ToString();
					break;
				case 2:
					ticket3Count_.text = value.ToString();
					break;
				case 3:
					ticket4Count_.text = value.ToString();
					break;
				default:
					break;
				}

			}
		}
	}

	public void closeButtonPressed(){
		SoundManager.sharedSoundManager(true).playCancelEffect();
		SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
	}

	/// <summary>
	/// Nothing changes unless the checker reports that the user can afford cost in gems. On
	/// success, one ticket is added before the gems are charged, and both steps run between
	/// stopPosting and resumePosting. The counts are then refreshed.
	/// </summary>
	public void buyTicketForMetaKeyAndCost(string metaKey, int cost){
		SCResourceChecker resChecker = new SCResourceChecker(this);
		bool canPurchase = resChecker.canPurchaseItemWithPrice(cost, kGPremiumItemType.kItemGem, true, false);
		if(canPurchase){
			SCGameState.sharedGameState(true).stopPosting();
			SCGameState.sharedGameState(true).getUser().updateTicketsByMetaId(metaKey, kGArithmaticOperationType.kGArithmaticAdd, 1);
			resChecker.performPurchaseActionWithPrice(cost, kGPremiumItemType.kItemGem, "TICKETPURCHASED", false);
			SCGameState.sharedGameState(true).resumePosting();
			updateAvailableTicketsCount();
			SoundManager.sharedSoundManager(true).playSpeedUpEffect();
		}
	}

	/// <summary>
	/// Each button passes its own slot's stored id and cost, so adjustLabels must have filled them
	/// first.
	/// </summary>
	public void buyTicket1Pressed(){
		buyTicketForMetaKeyAndCost(ticket1MetaId_,ticket1Cost_);
	}

	public void buyTicket2Pressed(){
		buyTicketForMetaKeyAndCost(ticket2MetaId_,ticket2Cost_);
	}

	public void buyTicket3Pressed(){
		buyTicketForMetaKeyAndCost(ticket3MetaId_,ticket3Cost_);
	}

	public void buyTicket4Pressed(){
		buyTicketForMetaKeyAndCost(ticket4MetaId_,ticket4Cost_);
	}




}
