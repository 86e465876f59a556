/*
 * Shows up to four ticket types for sale, each with an icon, a gem price and the number the player
 * owns. getInstance runs AdjustLabels, which reads the ticket category and assigns its items in
 * order to slots, storing each meta id and cost. It then runs UpdateAvailableTicketCount, which
 * matches the user's ticket map against those ids. Buy buttons pass a slot's stored id and cost to
 * buyTicketForMetaKeyAndCost, which checks gems, adds one ticket, charges the price and refreshes
 * the counts. The slot meta ids are the state that links setup, counting and buying.
 */
using UnityEngine;
using UnityEngine.UI;

public class SCTicketPopup : SCLayer 
{
	#region VARIABLES
	/// <summary>
	/// Holds the single instance; any later popup object destroys itself in Awake.
	/// </summary>
	public static SCTicketPopup SCTicketPopupInstance_;
	public Text titleLbl_;
	public Text descrptionLbl_;
	
	[Header("Ticket Cost")]
	int ticket1Cost_;
	int ticket3Cost_;
	int ticket2Cost_;
	int ticket4Cost_;

	[Header("Ticket Sprites")]
	public Image ticket1Sp_;
	public Image ticket2Sp_;
	public Image ticket3Sp_;
	public Image ticket4Sp_;

    [Header("Ticket Count")]
    public Text ticket1Count_;
    public Text ticket2Count_;
    public Text ticket3Count_;
    public Text ticket4Count_;

    [Header("Ticket Price")]
    public Text ticket1Price_;
    public Text ticket2Price_;
    public Text ticket3Price_;
    public Text ticket4Price_;
    
    /// <summary>
    /// Empty until assignPrice fills the slot; empty user keys are skipped in the count loop, so an
    /// empty id never matches.
    /// </summary>
    string ticket1MetaId_ = string.Empty;
    string ticket2MetaId_ = string.Empty ;
    string ticket3MetaId_ = string.Empty ;
    string ticket4MetaId_ = string.Empty ;

	#endregion
	
	//---------------------INITIAL METHODS-----------------------------------------
	#region INITIAL METHODS
    void Awake()
    {
        if (SCTicketPopupInstance_ == null)
        {
            SCTicketPopupInstance_ = this;
        }
        else if (SCTicketPopupInstance_ != this)
        {
            Destroy(gameObject);
        }
    }

	public static SCTicketPopup getInstance()
	{
        // Requires an instance to have run Awake, since the static field is used without a null
        // check.
        SCTicketPopupInstance_.initView();
		return SCTicketPopupInstance_;
	}

	void initView()
	{
		// Labels and meta ids come first because the count update matches user keys against the
		// ids assigned there.
		AdjustLabels();
		UpdateAvailableTicketCount();
	}
    public void UpdateAvailableTicketCount()
    {
        SCUser gUsr = SCGameState.sharedGameState(true).getUser();
        ELMap tckts = gUsr.getTicketsMap();
        if (tckts == null)
        {
            return;
        }
        ELArray ticketKeys = tckts.getAllKeysN();
        if (ticketKeys == null)
        {
            return;
        }
        // Slots whose ticket is missing from the user's map keep their previous count text.
        int count = ticketKeys.count();
        // Each key updates the label of the slot holding the same meta id; unmatched or empty keys are
        // ignored.
        for (int i = 0; i < count; i++)
        {
            string metaKey = ticketKeys.getStringValueAtIndex(i, string.Empty);
            if(metaKey != string.Empty)
            {
                int tickets = tckts.getIntValueForKey(metaKey, 0);
                if (metaKey == ticket1MetaId_)
                {
                    ticket1Count_.text = tickets.ToString();
                }
                else if (metaKey == ticket2MetaId_)
                {
                    ticket2Count_.text = tickets.ToString();
                }
                else if (metaKey == ticket3MetaId_)
                {
                    ticket3Count_.text = tickets.ToString();
                }
                else if (metaKey == ticket4MetaId_)
                {
                    ticket4Count_.text = tickets.ToString();
                }
            }
        }
    }

    public void AdjustLabels()
    {
        titleLbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("TICKETS_TITLE");
        descrptionLbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("COLLECT_TICKETS_MESSAGE");

        // Item order in the category decides the slot: the first item fills slot 1, the second
        // slot 2, and so on.
        VGCategory  ticketCat = VGObject.getCategory(2, 11);
        ELArray ticketItems = ticketCat.getItems().getAllValuesN();
        int itemCount = ticketItems.count();
        for (int i = 0; i < itemCount; i++)
        {
            SCVGTicketItem item = (SCVGTicketItem)ticketItems.getValueAtIndex(i);
            assignPrice(item, i);
        }
    }

    public void assignPrice(SCVGTicketItem item, int index)
    {
        
        // Only indexes 0 to 3 have slots, so further items are skipped; with fewer than four items
        // the last slots keep an empty id and zero cost.
        switch (index)
        {
            case 0:
                ticket1MetaId_ = item.getKey();
                ticket1Cost_ = item.getGemsCost();
                updateTextureAndPrice(ticket1Sp_, ticket1MetaId_, ticket1Cost_, ticket1Price_);
                break;
            case 1:
                ticket2MetaId_ = item.getKey();
                ticket2Cost_ = item.getGemsCost();
                updateTextureAndPrice(ticket2Sp_, ticket2MetaId_, ticket2Cost_, ticket2Price_);
                break;
            case 2:
                ticket3MetaId_ = item.getKey();
                ticket3Cost_ = item.getGemsCost();
                updateTextureAndPrice(ticket3Sp_, ticket3MetaId_, ticket3Cost_, ticket3Price_);
                break;
            case 3:
                ticket4MetaId_ = item.getKey();
                ticket4Cost_ = item.getGemsCost();
                updateTextureAndPrice(ticket4Sp_, ticket4MetaId_, ticket4Cost_, ticket4Price_);
                break;
            default:
                break;

        }
    }
    public void updateTextureAndPrice(Image img, string metaKey, int price, Text priceLbl)
    {
        priceLbl.text = price.ToString();
        string img1Name = SCUtil.getThumnailImagePath(metaKey);
        // Resources.Load returns null when no sprite exists at that path, leaving the image
        // without a sprite.
        img.sprite = Resources.Load<Sprite>(img1Name);
    }
	#endregion

	//----------------------BUTTON HANDLERS----------------------------------

	#region BUTTON HANDLERS

	public void RemovePopup()
	{
		SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
	}

    public void buyTicketForMetaKeyAndCost(string metaKey, int cost)
    {
        SCResourceChecker checkres = new SCResourceChecker(this);

        // When the check fails this method does nothing further.
        bool canBuy = checkres.canPurchaseItemWithPrice(cost, kGPremiumItemType.kItemGem , true, false);

        if (canBuy)
        {
            // The ticket increment and the gem charge both run between stopPosting and
            // resumePosting, increment first.
            SCGameState.sharedGameState(true).stopPosting();
            SCGameState.sharedGameState(true).getUser().updateTicketsByMetaId(metaKey, kGArithmaticOperationType.kGArithmaticAdd, 1);
            checkres.performPurchaseActionWithPrice(cost, kGPremiumItemType.kItemGem, "TICKETPURCHASED", false);
            SCGameState.sharedGameState(true).resumePosting();
            // Refreshes the count labels so the new ticket shows at once.
            UpdateAvailableTicketCount();
            
            SoundManager.sharedSoundManager(true).playSpeedUpEffect();
        }
    }

	public void buyTicket1Pressed()
	{
        buyTicketForMetaKeyAndCost(ticket1MetaId_, ticket1Cost_);
	}
	
	public void buyTicket2Pressed()
	{
        buyTicketForMetaKeyAndCost(ticket2MetaId_, ticket2Cost_);
	}
	
	public void buyTicket3Pressed()
	{
        buyTicketForMetaKeyAndCost(ticket3MetaId_, ticket3Cost_);
	}

	public void buyTicket4Pressed()
	{
        buyTicketForMetaKeyAndCost(ticket4MetaId_, ticket4Cost_);
    }

    #endregion
}
