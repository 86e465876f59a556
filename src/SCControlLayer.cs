/*
 * Drives the in-game heads-up display: it keeps the level, experience, coin and gem readouts in
 * sync with the user model, pulses HUD icons, toggles HUD buttons by tutorial and level gates, and
 * routes button presses to popups or the shop. Awake registers the scene instance, and the first
 * sharedControlLayer call runs getInstance, which refreshes the HUD and starts the startup checks.
 * Several popups are scheduled with string-based Invoke, so the method names passed to Invoke must
 * keep matching. The starter-pack countdown lives in Update and is driven by fields set in
 * checkAndShowStarterPackOffer.
 */
using System;
using System.Linq;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using BitBenderGames;

public class SCControlLayer : MonoBehaviour
{
	#region Public data members 
	/// Reference to the main hud items
	public GameObject xpStarSprite_      = null;
	public GameObject siloSprite_        = null;
	public GameObject barnSprite_        = null;
	public GameObject gemStatSprite      = null;           /// Gem icon sprite
	public GameObject coinStatSprite     = null;           /// Coin icon sprite
	public GameObject gemAddImage_       = null;           /// Gem (+) sprite
	public GameObject coinAddImage_      = null;           /// Coin (+) sprite
	public GameObject healthBackground   = null;           /// XP background conatins star hud icon, xp filer and experience label
	public GameObject shopButton_        = null;           /// Shop icon sprite
	public GameObject trainTrophieSprite_= null;
	public GameObject ticketsButtonSp    = null;
	public GameObject ticketButton_      = null;
	public GameObject crossPromotionButton = null;
	public GameObject offersButton	= null;
	[SerializeField] private GameObject gemImage_ = null;
	[SerializeField] private GameObject coinImage_ = null;
    [Header("Hud Animation")]
	public Animation topHudAnim;
	public Animation leftHudAnim;

    [Header("Starter Pack")]
	public GameObject specialOffer;
	public Text      specialOfferDiscountRate;
	public Text      starterPackTimeLabel;
	/// <summary>
	/// Countdown value copied from the starter pack model; Update lowers it by one per elapsed
	/// second and hides the offer once it drops below zero.
	/// </summary>
	long                starterPackRemainingTime = 0;
	/// <summary>
	/// Gates the countdown in Update; set by checkAndShowStarterPackOffer and cleared by
	/// hideStarterPackOffer.
	/// </summary>
	bool		        isStarterPackActive      = false;
    [Header("For Tutorial")]
    public CanvasGroup gemStatSpriteCanvasGroup;
	public CanvasGroup coinStatSpriteCanvasGroup;
	public SCButton      SettingsButton;
	public Button customOfferNotiSp;
	
	
		
	/// Reference to layer emulation
	public static SCControlLayer Instance = null;
		
	public Transform ItemInfoOutPosition, ItemInfoInPosition;

    

    public SCTutorialCommonPopUp Tutorial_CommonPopUp;
    public SCTutorialMessageLayer Tutorial_MessageLayer;
    public SCTutorialRacoon Tutorial_Racoon;
    public SCTutorialBreadMaker Tutorial_BreadMaker;
    public SCTutorialArrow Tutorial_Arrow;
    public SCTutorialBuyChicken Tutorial_BuyChicken;
	public SCTutorialHarvestCropPopUp Tutorial_HarvestCrop;
	public GameObject UITutorialArrow;
	public SCTutorialHarvestCropPopUp Tutorial_TrainIntro;
    public SCTutorialHarvestCropPopUp Tutorial_TrainStationIntro;

    #endregion
    #region Private data members 
    /// Reference to the level up sprite in the main hud
    [SerializeField] private Image xpStartFiller_              = null;
	[SerializeField] private Image xpMiddleFiller_             = null;
	[SerializeField] private Image xpEndFiller_                = null;
	[SerializeField] private Text  levelLabel                  = null;
	[SerializeField] private Text  experienceLabel             = null;
	[SerializeField] private Text  coinsCountLabel             = null;
	[SerializeField] private Text  gemsCountLabel              = null;
	
	/// For shop, label to show count of new unlocked item
	[Header ("For Shop")]
	[SerializeField] private Text  countBubbleLabel            = null;
	[SerializeField] private Image countBubbleIcon             = null;

	[Header ("Main Hud Items")]
	[SerializeField] private  GameObject minaHudTop;
    [SerializeField] private  GameObject minaHudLeft;
    [SerializeField]  private RectTransform mainHudTopPositionIn;
    [SerializeField]  private RectTransform mainHudTopPositionOut;
    [SerializeField]  private RectTransform mainHudLeftPositionIn;
    [SerializeField]  private RectTransform mainHudLeftPositionOut;

    private bool notifyLevelUpCompletion_                      = false;
	/// <summary>
	/// Number of pending silo highlights: showSilo adds one, hideSilo removes one, and the sprite
	/// only hides when the count reaches zero or less.
	/// </summary>
	private int  siloCount                                     = 0;
	/// <summary>
	/// Same counting rule as siloCount, applied to the barn sprite.
	/// </summary>
	private int  barnCount                                     = 0;
	
	/// For Level Up handling, when child with id = CHILD_ID_LEVEL_UP infor will be send to here
	private int  newLevel_                                     = 0;

	/// To handle visibility of levelup sprite:
	/// if layer is hiding set it a true else false
	private bool  isLevelUp_                                   = false;

	/// For shop, Is count updaiton needed;
	private bool isShopCount                                   = false;
	public	bool isShopOpened                           = false;   /// Shop opened or not

	/// For Packs 
	private int  offerRemainingTime                            = 0;  /// For Pack offer;


	/// Is Social UI open, if it's social UI then Control menu calls
	/// will not be handled;
	private bool isSocialUIOpened_                             = false;

	/// Single ton refernce of Information box, descriptive view control;
	private SCInformationBox informationBox_                   = null;

    #endregion

    bool _isUpdateRequired = false;

	/// <summary>
	/// Created lazily by shopClicked or openShop; closeShopIfOpen and performLanguageChangeTasks
	/// reuse it.
	/// </summary>
	private SCShopScene shopLayer = null;
	/// <summary>
	/// Cached by sharedControlLayer on its first call; separate from Instance, which Awake sets.
	/// </summary>
	private static SCControlLayer shared_instance = null;
	private bool isDelayed = false;
	/// <summary>
	/// Seconds accumulated in Update since the last countdown tick; reset to zero on each tick, so
	/// any leftover fraction is dropped.
	/// </summary>
	private float updateTime = 0f;
	private float timeSeperator = 1f;

	#region Public Yeild blocks 

	/// <summary>
	/// Only the first control layer to wake claims Instance; later ones leave it unchanged. The
	/// shop flag starts false so the first shop tap opens rather than closes.
	/// </summary>
	void Awake()
	{
		if(Instance == null)
		{
			Instance = this;
		}
        isShopOpened = false;  	

	}

	/// <summary>
	/// Both top and left HUD groups are switched together; showLeftHud switches only the left
	/// group.
	/// </summary>
	public void showMainHud(bool statusShowMainHud)  
	{
		if(statusShowMainHud)  
		{
			minaHudTop.SetActive (true);
			minaHudLeft.SetActive (true);
		}
		else if(!statusShowMainHud)  
		{
			minaHudTop.SetActive (false);
			minaHudLeft.SetActive (false);
		}

	}

	public void showLeftHud(bool statusShowMainHud)  
	{
		if(statusShowMainHud)  
		{
			minaHudLeft.SetActive (true);
		}
		else {
			minaHudLeft.SetActive (false);
		}

	}


	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <returns>The instance.</returns>
	static SCControlLayer getInstance()
	{
		// Relies on Awake having already set Instance, otherwise this call dereferences null.
		Instance.updatePlayerHud (0.0f);
		// This must stay before the Invoke below: the starter pack check can call CancelInvoke,
		// which cancels every pending Invoke on this component, so the reverse order would drop
		// the update check.
		Instance.checkAndShowStarterPackOffer ();
		Instance.checkAndShowTicketsButton ();
		// The string must match the method name exactly, because Invoke finds the method by name
		// at run time.
		Instance.Invoke ("checkAndShowUdatePopUp", 0.1f);
		Instance.checkAndShowCrossPromotionButton ();
		Instance.checkForEventOfferPopup (); 
		return Instance;
	}

    

    public bool isUpdateRequired()
    {
       return _isUpdateRequired;
	}

	/// <summary>
	/// The config version string is parsed to a float and compared with the server value; for
	/// example, a server value of 1.3 against a local "1.2" shows the update popup and sets the
	/// flag read by isUpdateRequired. Otherwise, outside the tutorial, a persisted flag of 1
	/// schedules the update reward popup after 2 seconds, and any other value schedules the event
	/// offer check after 5 seconds.
	/// </summary>
	public void checkAndShowUdatePopUp()
	{
		float jsonVersion = SCDownloadHelper.sharedSCDownloadHelper().getJsonVersion();
		float myVersion = float.Parse (VGGameConfig.sharedInstance().GetGameVersion());
		Debug.Log("version number on server " + jsonVersion + " , version number on config file " + myVersion);
		if (jsonVersion > myVersion) 
		{
			Debug.Log ("NEED TO UPDATE GAME");
			_isUpdateRequired = true;
			// Clears whatever popup is showing so the update prompt takes the screen.
			SCGameState.sharedGameState().getPopUpManager().removeCurrentPopUp(true);
			SCUpdateGamePopup updateGamePopUp = SCUpdateGamePopup.getInstance ();
			SCGameState.sharedGameState().getPopUpManager().addAndShowPopUp(updateGamePopUp);
		}
		else
		{
			if(SCGameState.sharedGameState().getTutorialManager().isTutorialActive ()){
				return;
			}
			if(PlayerPrefs.GetInt (VGConstants.HAS_UPDATED_GAME) == 1) 
			{
				Invoke ("showRewardForUpdatingGamePopup", 2f);
			}
			else
			{
                Invoke("showEventOfferPopup", 5f);
			}
		}

	}

	public void toggleOfferButton(bool toggle)
    {
		offersButton.SetActive(toggle);
	}


	public void checkForEventOfferPopup(){
		// When online the offer data is downloaded first; when offline the offers button is simply
		// made visible.
		if(Application.internetReachability != NetworkReachability.NotReachable) {
			SC_EventInAppPopup.instance.startDownloading ();
		} else{
			toggleOfferButton (true);
		}

	}


	/// <summary>
	/// Shows the event offer only when the offer component reports it should be shown and the popup
	/// manager currently accepts a new popup.
	/// </summary>
	public void showEventOfferPopup()
    {
		if (SC_EventInAppPopup.instance.getShouldShowOffer ()) {
			SCPopUpManager popupManager = SCGameState.sharedGameState ().getPopUpManager ();
			if(popupManager.canAdd()) {
				SC_EventInAppPopup popUp = SC_EventInAppPopup.getInstance ();
				if (popupManager.canAdd ()) {
					popupManager.addAndShowPopUp (popUp);
				} else {
					popupManager.addPopupInQueueToShowLater (popUp);
				}
			}
		}
	}

	/// <summary>
	/// Only acts when the shop has already been created; it calls showShopPanel with its first
	/// argument false, so the shop stays hidden.
	/// </summary>
	public void performLanguageChangeTasks() {
		if(shopLayer){
			SC.Log ("Calling Show Shop Panel from Control Layer!");
			shopLayer.showShopPanel (false, true, false);
			SC.Log ("NULLIFYING SHOP LAYER REFERENCE!");
		}

	}


    /// <summary>
    /// Singleton control layer
    /// </summary>
    /// <param name="newInstanceIfNull">If true then New instance will be create and return</param>
    /// <returns></returns>
    public static SCControlLayer sharedControlLayer(bool newInstanceIfNull = true)
    {
        // With newInstanceIfNull false and no cached instance, null is returned, and no startup
        // checks run.
        if (newInstanceIfNull && shared_instance == null)
        {
            shared_instance = getInstance();
			shared_instance.updatePlayerHud (0.1f);
        }
        
        return shared_instance;
    }

	/// <summary>
	/// The bubble holds either a number or the word "New"; "New" is left unchanged. Otherwise the
	/// count is parsed and reduced, for example "5" reduced by 2 shows "3", while "2" reduced by 2
	/// hides the bubble and leaves the old label text. A count of zero or less does nothing.
	/// </summary>
	public void reduceCountBubbleOnShopBy(int count)
    {
		if (count > 0) {
			string myText = countBubbleLabel.text;
			if (!myText.Equals ("New")) {
				int textCountInt = int.Parse (myText) - count;
				if (textCountInt > 0) {
					countBubbleLabel.text = textCountInt.ToString ();
				} else {
					countBubbleIcon.gameObject.SetActive (false);
				}
			}
		}
	}

	/// <summary>
	/// Each call must be matched by one siloCallback, whose pulse ends in hideSilo; extra shows
	/// keep the sprite visible.
	/// </summary>
	public void  showSilo()
    {
		siloCount++;
		siloSprite_.SetActive (true);
	}

	public void  showBarn()
    {
		barnCount++;
		barnSprite_.SetActive (true);
	}

	/// <summary>
	/// A positive count shows that number; zero or less with isDecoration shows "New"; anything
	/// else clears the flag. While the social UI is open only the flag changes, not the icon.
	/// </summary>
	public void showCountBubbleOnShop(int count, bool isDecoration)
    {
		if (count > 0) {
			countBubbleLabel.text = count.ToString ();
			isShopCount = true; 
		}else if(isDecoration){
			countBubbleLabel.text = "New";
			isShopCount = true; 
		}else {
			isShopCount = false;
		}

		if (!isSocialUIOpened_) 
		{
			countBubbleIcon.gameObject.SetActive (isShopCount);
		}
	}

	/// <summary>
	/// Scales the item to this layer's own localScale plus 0.1 on each axis over 0.1 seconds, then
	/// back over 0.1 seconds. When isNotGeneric is set, the end of the tween lowers the barn or
	/// silo counter, which is how storage highlights clear.
	/// </summary>
	void bubbleEffectForItem(GameObject pItem, bool isNotGeneric, bool isBarn = false)
    {
		LeanTween.scale (pItem, transform.localScale + new Vector3 (0.1f, 0.1f, 0.1f), 0.1f).setOnComplete (() => {
			LeanTween.scale (pItem, transform.localScale, 0.1f).setOnComplete (() => {
				if(isNotGeneric)
				{
					if(isBarn){
						hideBarn();
					}
					else{
						hideSilo();
					}
				}
			});
		});
	}

	public void hideSilo()
	{
		siloCount--;
		if(siloCount <= 0 )
		{
			siloSprite_.SetActive (false);
		}
	}

	public void hideBarn()
	{
		barnCount--;
		if(barnCount <= 0 )
		{
			barnSprite_.SetActive (false);
		}
	}

	
	//bubble effect on silo
	public void siloCallback()
    {
		// The silo pulse passes isNotGeneric true, so it lowers the silo count once the tween
		// finishes.
		SoundManager.sharedSoundManager().playCropHarvestEffect();
		bubbleEffectForItem(siloSprite_,true);
		

	}
	//bubble effect on barn
	public void barnCallback()
	{
		SoundManager.sharedSoundManager().playCropHarvestEffect();
		bubbleEffectForItem(barnSprite_,true,true);
		

	}

	//bubble effect on xp bar
	public void xpCallBackforBubbleEffect()
	{
		SoundManager.sharedSoundManager().playXPCollectEffect();
		// Generic pulse: no storage counter is changed.
		bubbleEffectForItem(xpStarSprite_,false);
	}

	public Vector2 getGemSpritePosition()
	{
		return gemStatSprite.transform.position;
	}

	public Vector2 getStarSpritePosition()
	{
		return healthBackground.transform.position;
	}

	public Vector2 getCoinSpritePosition()
	{
		return coinStatSprite.transform.position;
	}

	public Vector2 getSiloSpritePosition()
	{
		return siloSprite_.transform.position;
	}

	public Vector2 getShopButtonPosition()
	{
		return shopButton_.transform.position;
	}


	/// <summary>
	/// Maps the mode to two flags: none disables everything, shop-only leaves just the shop button,
	/// and any other value enables all. Disabled buttons are drawn at half opacity.
	/// </summary>
	public void controlMenuSetEnabled(kControlMenuButtonsEnabled enableButton)
	{
		bool shopBtnEnabled = false ,  otherBtnEnabled = false;


		switch(enableButton)
		{
			case kControlMenuButtonsEnabled.kEnableNone:
				shopBtnEnabled = false;
				otherBtnEnabled = false;

				break;

			case kControlMenuButtonsEnabled.kEnableShopButtonOnly:
				shopBtnEnabled = true;
				otherBtnEnabled = false;

				break;
			default:
				shopBtnEnabled = true;
				otherBtnEnabled = true;
				break;

		}
		shopButton_.GetComponent<SCButton>().SetOpesity( (shopBtnEnabled)? 1.0f : 0.5f, shopBtnEnabled);
		SettingsButton.SetOpesity( (otherBtnEnabled)? 1.0f : 0.5f, otherBtnEnabled);

		// Nothing should open here in this phase, 
		gemAddImage_.GetComponent<Button>().interactable =   ((otherBtnEnabled)? true : false);
		// Stops the gem and coin stat areas from receiving taps as well as the plus buttons.
		gemStatSpriteCanvasGroup.blocksRaycasts = otherBtnEnabled;

		coinAddImage_.GetComponent<Button>().interactable =  ((otherBtnEnabled)? true : false);
		coinStatSpriteCanvasGroup.blocksRaycasts = otherBtnEnabled;

		customOfferNotiSp.interactable = otherBtnEnabled;
	}

	public void checkAndshowMultiplierStar()
    {
	}

	public Vector2 getTrainTrophiePosition(){
		return trainTrophieSprite_.transform.position;
	}

	public Vector2 getTicketSpritePosition()
	{
		return ticketsButtonSp.transform.position;
	}

	public void TicketButtonPressed(){
		SCPopUpManager popup = SCGameState.sharedGameState().getPopUpManager();
		SCTicketPopup pop = SCTicketPopup.getInstance();
		popup.addAndShowPopUp(pop);
	}

	public Vector2 getBarnSpritePosition()
	{ 
		return barnSprite_.transform.position;
	}

	/// <summary>
	/// Updates the xp progress bar.
	/// </summary>
	public void updateXpProgressBar(long exps, long totalExps)
	{
		// Clamping to 1 keeps the division below defined when no XP is required.
		if(totalExps < 1){
			totalExps = 1;
		}
		float dur = 1.0f/totalExps;
		// Fill is exps divided by totalExps. For example, 30 of 120 gives 0.25. Zero or less
		// empties the bar, and a value above totalExps matches no branch, so the previous fill
		// stays.
		if (exps < 1) {
			xpMiddleFiller_.fillAmount = 0.0f;
		} else if (exps > 0 && exps < totalExps) {
			xpMiddleFiller_.fillAmount = exps * dur;
		} else if (exps == totalExps) {
			xpMiddleFiller_.fillAmount = exps * dur;
		}
	}

	/// <summary>
	/// Updates the xp progress bar with effect.
	/// </summary>
	public void updateXpProgressBarWithEffect(long userXps, long totalXps, int level, bool isLevelUp, int fromLevel)
	{
		newLevel_ = level;
		isLevelUp_ = isLevelUp;
		// At the final level the label omits "/total" and the bar is fed userXps as its own total,
		// so it shows full whenever XP is positive.
		bool lastLevel = !SCLevelManager.sharedSCLevelManager().isLevelExist(level+1);
		string lvlStr = level.ToString();
		string xpStr = userXps + (!lastLevel ?  "/" + totalXps : string.Empty);
        levelLabel.text = lvlStr;
		experienceLabel.text = xpStr;
		updateXpProgressBar(userXps, lastLevel ? userXps : totalXps);
		// The level-up popup shows at once if the manager accepts it, otherwise it waits in the
		// queue; any selected operation sprite is hidden and the completion flag is set.
		if(isLevelUp)
		{
			isLevelUp_ = false;
			
			SCLevelUpPopup levelUp = SCLevelUpPopup.instance.getInstance (newLevel_, fromLevel);
			if(SCGameState.sharedGameState().getPopUpManager().canAdd())
			{
				SCGameState.sharedGameState().getPopUpManager().addAndShowPopUp(levelUp);
				levelUp.scroller.ReloadData();
			}
			else
				SCGameState.sharedGameState().getPopUpManager().addPopupInQueueToShowLater(levelUp);

			if(SCMainController.sharedMainController().selectedOperation_)
			{
				SCMainController.sharedMainController().selectedOperation_.hideOperationSprite();
			}

			notifyLevelUpCompletion_ = true;
		}
		
		// newLevel_ only holds the level while this call builds the popup.
		newLevel_ = 0;
	}
	
	/// <summary>
	/// Pulses the coin icon and writes the new total; updateBucksBarWithEffect does the same for
	/// gems.
	/// </summary>
	public void updateCoinsBarWithEffect(long userCoins)
	{
        bubbleEffectForItem(coinImage_, false);
        coinsCountLabel.text = userCoins.ToString();
	}

	public void updateBucksBarWithEffect(long userBucks)
	{
        bubbleEffectForItem(gemImage_, false);
        gemsCountLabel.text = userBucks.ToString();
    }

	public void showInformationBox(string key, Vector3 pos, kInformationView viewType = kInformationView.kDescriptiveView,  int boostUpFactor = 1  )
	{
		// The collect action key never opens an information box.
		if(key == Constants.KEY_COLLECT_ACTION )
		{
			return;
		}
		if(informationBox_ ==  null)
		{
			informationBox_ = SCInformationBox.Instance.getInstance(key,viewType, boostUpFactor);
		}
		else
		{
			informationBox_.refreshView(key, viewType, boostUpFactor);
		}

		Vector2 boxPivot;
		// The pivot keeps the box on screen: with the point in the right half of the viewport,
		// pivot x 1.1 places the box to its left; otherwise pivot x -0.1 places it to the right.
		if(Camera.main.WorldToViewportPoint(pos).x > 0.5f)
		{
			boxPivot = new Vector2(1.1f, 0.5f);
		}
		else
			boxPivot = new Vector2(-0.1f, 0.5f);

		
		informationBox_.boxBG.rectTransform.pivot = boxPivot;

        informationBox_.boxBG.gameObject.transform.position = pos;
		informationBox_.boxBG.gameObject.SetActive(true);
		SoundManager.sharedSoundManager().playGrabEffect();
        
	}

	/// <summary>
	/// Hides the box only if it was ever created, since Hide dereferences informationBox_ directly.
	/// </summary>
	public void hideInformationBox(bool shouldRemove = false)
	{
		{
			if(informationBox_ != null)
			{
				Hide();
			}

		}
		
	}

	public void createGridObjectWithItemType(VGObject vgObject, sc_kObjectType type, Vector2 pTouch )
	{
	   // Closing the shop first brings the main HUD back before the object is proposed for
	   // placement.
	   closeShopIfOpen ();
		SCMainController.sharedMainController().createAndProposeUIObject(vgObject, type, pTouch);
	}

	/// <summary>
	/// Only acts while the shop is marked open. It hides the tab counts and the panel, restores the
	/// main HUD and hides the shop bubble.
	/// </summary>
	public void closeShopIfOpen()
	{
		if (isShopOpened) {
			isShopCount	= false;
			isShopOpened = false;		
		    SC.Log ("CLOSE SHOP IF OPENED CALLED. ACCESSING SHOPLAYER!");
			shopLayer.hideAllShopTabCountForTab ();
			shopLayer.showShopPanel (false, false, false);
            showMainHud(true);
            countBubbleIcon.gameObject.SetActive (false);
		}
	
	}

	/// <summary>
	/// A tap while open closes the shop. Otherwise the shop opens unless the camera is still
	/// tweening, the shop is created on first use and reshown later, and any proposed object is
	/// confirmed as an animal addition or a move. The attribute window is removed even when the
	/// camera tween blocked the open.
	/// </summary>
	public void shopClicked()
    {
		if (isShopOpened)
        {
			SoundManager.sharedSoundManager().playButtonTapMusic();
            closeShopIfOpen ();
		} 
		else 
		{
			if(!FocusCameraOnItem.Instance.isCamTweening())
			{
				isShopOpened = true;
                if (shopLayer == null) {
                    shopLayer = SCShopScene.Instance.getInstance(kGShopsCategoryType.kGHabitantsShop);
                } else {
                    Debug.Log("opening shop");
                    shopLayer.showShopPanel(true, false, false);
                    shopLayer.refreshTab();
                    SC.Log ("Showing existing shop panel");
                }
			}
			SCMainController mc = SCMainController.sharedMainController ();
			if (mc.proposedObject_) {
				if (mc.proposedObject_ is SCUIAnimal) {
					mc.confirmAnimalAddition(mc.proposedObject_.getObjectLocation());
				} else {
					mc.confirmMove ();
				}
			}

			SCMainController.sharedMainController ().removeAttributeWindow (false);
		}
	}
		

	public void hideTopHud(bool shouldHideStatsPanel = false)
	{
		
	}

	/// <summary>
	/// Nothing happens when the popup manager refuses a new popup. Otherwise the list is reloaded
	/// and scrolled back to the top, and the sale-note tutorial step plays after 2 seconds if not
	/// yet done.
	/// </summary>
	public void openStoragePanel(kGStorageType storageType, bool playeSound = false)
	{
		SCPopUpManager popup = SCGameState.sharedGameState().getPopUpManager();

		if(popup.canAdd())
		{
			SCStoragePopUp storagePopup = SCStoragePopUp.Instance.getInstance(storageType, playeSound);
			popup.addAndShowPopUp(storagePopup);
			storagePopup.scroller.ReloadData();
			storagePopup.scroller._container.anchoredPosition3D = Vector3.zero;
			SCTutorialManager manager = SCGameState.sharedGameState().getTutorialManager();
			bool tutorialDone = manager.isDone (kTutorialStep.kTutorialBarnSiloItemSaleNote);
			if (!tutorialDone) {
				manager.playTutorial (kTutorialStep.kTutorialBarnSiloItemSaleNote, 2.0f);
			}
		}
	}


	public void openStorageFullPanel(kGStorageType storageType)
	{
		openUpgradeStoragePopup(storageType);
	}

	/// <summary>
	/// Returns silently when no UI object exists for the storage type. The popup is filled in
	/// either way but only shown when the manager accepts it.
	/// </summary>
	public void openUpgradeStoragePopup(kGStorageType storageType)
	{
		SCStorageController controller = SCStorageController.sharedSCStorageController();
		SCUIObject storage  = controller.getStorageUIObject(storageType);

		if(storage == null)
		{
			return; 
		}

		SCStoragePopUpInfo info = new SCStoragePopUpInfo();
		controller.populateStorageInfo(info, storage , false);

		SCStorageUpgradePopUp popup = SCStorageUpgradePopUp.instance.getInstance();
		popup.updateUiForStorageType(storage, info.getUpgradeItemsMap());

		if(SCGameState.sharedGameState().getPopUpManager().canAdd())
		{
			SCGameState.sharedGameState().getPopUpManager().addAndShowPopUp(popup);
		}
	}

	public void openGemInAppPopup()
	{
		SCInAppPopUp popup = SCInAppPopUp.instance_.getInstance(kGPremiumItemType.kItemGem);
		// Unity object truthiness: a missing or destroyed popup skips showing.
		if(popup)
		{
			SCGameState.sharedGameState().getPopUpManager().addAndShowPopUp(popup);
			popup.scroller.ReloadData();
		}

	}

	public void openCoinInAppPopup()
	{
		SCInAppPopUp popup = SCInAppPopUp.instance_.getInstance(kGPremiumItemType.kItemCoin);
		if(popup)
		{
			SCGameState.sharedGameState().getPopUpManager().addAndShowPopUp(popup);
			popup.scroller.ReloadData();
		}

	}

	/// <summary>
	/// Updates the player HUD.
	/// </summary>
	public void updatePlayerHud(float dt = 0f)
	{
		
		// Rebuilds every HUD readout from the user model. For example, 45 XP with 100 required
		// shows "45/100" and a 0.45 fill; at the final level the label shows just "45" and the bar
		// is full.
		SCUser playerObj = SCGameState.sharedGameState().getUser();
		long reqExpForLevel = SCLevelManager.sharedSCLevelManager().getRequiredXpsForLevel(playerObj.getLevel());
		bool lastLevel = !SCLevelManager.sharedSCLevelManager().isLevelExist(playerObj.getLevel()+1);
		string lvlStr = playerObj.getLevel().ToString ();
		string coinStr = playerObj.getCoins().ToString ();
		string gemStr = playerObj.getBucks().ToString ();

		if (reqExpForLevel < 1) {
			reqExpForLevel = 1;
		}
		string expStr = playerObj.getExperience() 
			+ (lastLevel ? string.Empty : "/" + reqExpForLevel);
		string coStr = (coinStr).ToString();
		string gmStr = (gemStr).ToString();

		updateCoins (coStr);
		updateGems (gmStr);
		levelLabel.text = (lvlStr).ToString ();
		experienceLabel.text = (expStr).ToString ();
		updateXpProgressBar(playerObj.getExperience(), lastLevel ? playerObj.getExperience() : reqExpForLevel);
		
	}

	public void updateCoins(string coinStr)
	{
		coinsCountLabel.text = (coinStr).ToString ();
	}

	public void updateGems(string gemsStr)
	{  
		Debug.Log ("updating gems");
		gemsCountLabel.text = (gemsStr).ToString ();
	}

	#endregion

	#region Private interface 
	/// <summary>
	/// The Invalid tab means "keep the current tab", and returns early if no shop exists yet. An
	/// open shop just switches tab, a closed one is created or reshown on that tab, and a non-empty
	/// key then scrolls to that item.
	/// </summary>
	public void openShop(kGShopsCategoryType selectedTab, string scrollItemKey = "") {
		if (selectedTab == kGShopsCategoryType.Invalid) {
			if (!shopLayer) {
				return;
			} else {
				selectedTab = shopLayer.getSelectedTab();
			}
		}
		if (isShopOpened) {
			SC.Log ("ACCESSING SHOP LAYER FROM OPEN SHOP IF (ISSHOPOPENED)!");
			shopLayer.setTabSelected (selectedTab, false);
		} else {
			isShopOpened = true;
			if (!shopLayer) {
				SC.Log ("ALLOCATING NEW SHOP REFERENCE HERE IN OPEN SHOP!");
				shopLayer = SCShopScene.Instance.getInstance (selectedTab);
			} else {
				shopLayer.setTabSelected (selectedTab, false);
				shopLayer.showShopPanel (true, true, true);
			}
		}
		if (!scrollItemKey.Equals (string.Empty)) {
			SC.Log ("ACCESSING SHOP LAYER FROM OPEN SHOP IF (SCROLLITMEKEY IS NOT EMPTY)!");
			shopLayer.scrollToSpecificItem (scrollItemKey);
		}
	}

	#endregion

	#region Unity delegates

	#endregion

	#region Testing Menu Interface to change properites in game
	/// <summary>
	/// Both Show and Hide assume the information box already exists.
	/// </summary>
	public void Show()
	{
		informationBox_.boxBG.gameObject.SetActive(true);
	}

	public void Hide()
	{
		informationBox_.boxBG.gameObject.SetActive(false);
	}

	#endregion

	#region Social gate ways delegates
	/// <summary>
	/// Loads JSON data first if it is not populated yet. The settings popup only appears when the
	/// manager accepts it, but the tap sound always plays.
	/// </summary>
	public void  openSettingsLayer()
	{
		if (!SCJsonManager.sharedSCJsonManager ().isDataPopulated ()) {
			SCJsonManager.sharedSCJsonManager ().loadDataFromJson ();
		}
		SCPopUpManager popUpMgr = SCGameState.sharedGameState ().getPopUpManager ();
		if(popUpMgr.canAdd ())
		{
			SCSettingLayer layer = SCSettingLayer.sharedSettingsPopup (false);
			
			if(popUpMgr.canAdd())
			{
				
				popUpMgr.addAndShowPopUp(layer);
				SCMainController.sharedMainController ().removeAttributeWindow (false);	
			}
		}
		SoundManager.sharedSoundManager ().playButtonTapMusic ();
	}
	
	public void   showNotificationIcons()
	{
		
	}

	
	public void checkAndShowNewsPanelBtn() {
		
	}

	/// <summary>
	/// Visible only outside neighbor-visiting mode and after the train order tutorial step is done.
	/// </summary>
	public void checkAndShowTicketsButton()
	{
		SCTutorialManager tutorialManager = SCGameState.sharedGameState().getTutorialManager ();
		bool trainTutorialDone = tutorialManager.isDone (
			kTutorialStep.kTutorialTrainOrderDone);
		bool show = !(SCGameState.sharedGameState ().getGameMode () == 
			sc_kGameMode.sc_kGameModeVisitingNeighbor);
		if (!trainTutorialDone) {
			show = false;
		}
		ticketButton_.SetActive (show);
		ticketsButtonSp.SetActive (show);
	}

	public void hideTrainTrophie()
	{
		trainTrophieSprite_.SetActive (false);
	}

	public void showTrainTrophie()
	{
		trainTrophieSprite_.SetActive (true);
	}

	public void trainPointsCallback()
	{
		SoundManager.sharedSoundManager().playCropHarvestEffect();
		hideTrainTrophie();
	}

	#region offer pack update APIs.
	/// <summary>
	/// Pack and multiplier offers are checked only from level 4 up; below that all three offers are
	/// hidden.
	/// </summary>
	public void checkAndShowAllPopups ()
	{
		checkAndshowMultiplierStar ();
		SCGameState.sharedGameState ().getCustomOfferManager ().checkAndPersistSalePackModel ();

		if(SCGameState.sharedGameState().getUser().getLevel() >= 4)
        {	
			checkAndShowStarterPackOffer ();
			checkAndShowPackOffer();
			checkAndShowMultiplierOffer();
		}
		else
		{
			hidePackOffer(); 
			hideMultiplierOffer();
			hideStarterPackOffer();
		}
	}
	
	/// <summary>
	/// Only hides: when the manager is missing or says no, the multiplier offer is hidden, and
	/// nothing is shown here when it is active.
	/// </summary>
	public void checkAndShowMultiplierOffer()
    {
        SCMultiplierPkgManager manager = SCGameState.sharedGameState ().getMultiplicationOfferManager ();
        bool active = false;

        if (manager) {
        	active = manager.shoulShowdMultiOfferPack ();
        }

        if (!active)
        {
            hideMultiplierOffer();
        }
    }
		
	/// <summary>
	/// Copies the remaining time and writes the "N% OFF" label, then arms the Update countdown.
	/// CancelInvoke here cancels every pending Invoke on this component, including scheduled
	/// popups.
	/// </summary>
	public void checkAndShowStarterPackOffer()
    {
		SCStarterPackManager manager = SCGameState.sharedGameState().getStarterPackManager();

		if (manager != null && manager.shouldShowStarterPack())
        {
            Debug.Log("showing starter pack offer");
            specialOffer.SetActive (true);
            starterPackRemainingTime =  manager.getStarterPackModel ().getPackageRemainingTime ();
            specialOfferDiscountRate.text = manager.getStarterPackModel ().getPackageDiscountRate ().ToString () + "% OFF";
            isStarterPackActive  = true;
            CancelInvoke ();
		}
		else
        {
			hideStarterPackOffer ();
		}
	}
	/// <summary>
	/// Once per accumulated second the label shows the current value and then lowers it; for
	/// example, starting at 2 it shows 2, 1, 0, then the next frame sees -1 and hides the offer.
	/// </summary>
	private void Update()
    {
        if(isStarterPackActive)
        {
			if (starterPackRemainingTime < 0)
			{
				hideStarterPackOffer ();
				return;
			}
            updateTime += Time.deltaTime;
            if (updateTime >= timeSeperator)
            {
                updateTime = 0;
                starterPackTimeLabel.text = SCUtil.getDigitalFormattedTime(starterPackRemainingTime);
                starterPackRemainingTime--;
            }
        }
	}

	public void checkAndShowPackOffer()
    {
	}

	public void updateMultiplierPackTimerLabel(float dt)
    {
	}

	/// <summary>
	/// Performs one countdown tick per call, with the same below-zero hide rule as Update.
	/// </summary>
	public void updateOfferPackTimerLabel()
    {
		if(starterPackRemainingTime < 0)
        {
			hideStarterPackOffer();
			return;
		}
		starterPackTimeLabel.text = SCUtil.getDigitalFormattedTime(starterPackRemainingTime);
		starterPackRemainingTime--;
	}

	public void showStarterPackOfferPopup()
    {
		SCStarterPackManager manager = SCGameState.sharedGameState().getStarterPackManager();
		SCOfferPopup offerPopup = SCOfferPopup.getInstance(manager.getStarterPackModel());

		if (offerPopup)
        {
            SCGameState.sharedGameState().getPopUpManager().addAndShowPopUp (offerPopup);
			offerPopup.scroller.ReloadData ();
			// Re-running the check refreshes the timer and label after the popup opens.
			checkAndShowStarterPackOffer ();

		}
	}
	/// <summary>
	/// Stops the countdown and also cancels every pending Invoke on this component.
	/// </summary>
	public void hideStarterPackOffer()
    {
		CancelInvoke ();
        isStarterPackActive = false;
        specialOffer.SetActive (false);
	}

	public void hideMultiplierOffer ()
    {
	}

	public void hidePackOffer()
    {
	}
	#endregion

	#region Offer Delegates
	/// <summary>
	/// Closes the shop and ensures JSON data is loaded before showing the custom offer layer.
	/// </summary>
	public void newsPanelBtnClicked() {
        closeShopIfOpen();
        if (!SCJsonManager.sharedSCJsonManager().isDataPopulated())
        {
            SCJsonManager.sharedSCJsonManager().loadDataFromJson();
        }
		SCPopUpManager popUpMgr = SCGameState.sharedGameState().getPopUpManager();
		if(popUpMgr.canAdd())
		{
			SCCustomOfferLayer layer = SCCustomOfferLayer.getInstance();
			popUpMgr.addAndShowPopUp(layer);
		}
		SoundManager.sharedSoundManager().playButtonTapMusic();
        SCMainController.sharedMainController().removeAttributeWindow(false);
    }

	

	public void showAcheivementCompletePopup(string questName){
		SCPopUpManager popUpMgr = SCGameState.sharedGameState().getPopUpManager();
		if(popUpMgr.canAdd())
		{
			SCAchievementCompletePopUp layer = SCAchievementCompletePopUp.getInstance(questName);
			popUpMgr.addAndShowPopUp(layer);
		}
	}

	public void showRateUsPopup(){
	
		// Only a user whose rated flag is 0 is asked; when the manager is busy the popup is
		// queued.
		if (SCGameState.sharedGameState ().getUserStats ().getHasUserRated () == 0) {

			SCPopUpManager popUpMgr = SCGameState.sharedGameState ().getPopUpManager ();
			SC_RateUsPopup layer = SC_RateUsPopup.getInstance ();
			if (popUpMgr.canAdd ()) {
				popUpMgr.addAndShowPopUp (layer);
			}else {
				popUpMgr.addPopupInQueueToShowLater (layer);
			}
		}

	}

	public void openCrossPromotionPopup(){
		SCPopUpManager popUpMgr = SCGameState.sharedGameState ().getPopUpManager ();
		SC_CrossPromotionPopup layer = SC_CrossPromotionPopup.getInstance ();
		if (popUpMgr.canAdd ()) {
			popUpMgr.addAndShowPopUp (layer);
		}else {
			popUpMgr.addPopupInQueueToShowLater (layer);
		}
	}

	public void checkAndShowCrossPromotionButton(){
		// The cross-promotion button is hidden below level 3.
		if (SCGameState.sharedGameState().getUser().getLevel() < 3) {
			crossPromotionButton.SetActive (false);
		} else {
			crossPromotionButton.SetActive (true);
		}
	}
	public void showRewardForUpdatingGamePopup(){
		SCPopUpManager popUpMgr = SCGameState.sharedGameState ().getPopUpManager ();
		if (popUpMgr.canAdd ()) {
			SC_RewardAfterGameUpdate layer = SC_RewardAfterGameUpdate.getInstance ();
			popUpMgr.addAndShowPopUp (layer);
		}
	}
	#endregion
	#endregion
}
