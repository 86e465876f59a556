/*
 * Runs the pop-up window shown for a selected farm object. It asks a controller chosen by the
 * object's type for operation items, then lays the input operations out in pages of five, one
 * "comb" panel per page. It shows either a maker timer with output slots or a single progress
 * timer with a bar. Initialize, generateOperationsArray and renderAttributeWindow run in that
 * order through getInstance or populateUI, and they share allItems, timerMap, inputItems and the
 * page counters. Timers tick every 0.1 s through InvokeRepeating, and the boost countdown through
 * a coroutine that restarts itself; RemoveAttributeWindow cancels both. When the main controller
 * holds a proposed object, the window offers up to three move, delete and rotate options instead,
 * and Update keeps it on screen over the object.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using BitBenderGames;

public class SCAttributeWindow : MonoBehaviour {
	
	/// <summary>
	/// Singleton reference. Only the first instance to wake assigns it, and getInstance returns it
	/// rather than `this`.
	/// </summary>
	public static SCAttributeWindow Instance;

	/// <summary>
	/// Decides which layout is built. getInstance sets it, RemoveAttributeWindow resets it to none,
	/// and Update reads it to decide whether the window follows the object.
	/// </summary>
	kAttributeWindowType windowType;

	/// <summary>
	/// Holds the isUIRefreshCall argument of the last populateUI call. It stops
	/// addNewOperationSprites from advancing the page, and it is passed to the maker controller.
	/// </summary>
	bool isUIRefreshed;
	bool isHighLightTimer;
	/// <summary>
	/// speedUpStartTime and speedUpTotalTime are copied from timerMap in renderTimerUI and zeroed
	/// when there is no timer. A start time of 0 means the timer has not started.
	/// </summary>
	private long speedUpStartTime;
	private int speedUpTotalTime;
	/// <summary>
	/// Full price of the running timer. The price shown and charged is this value prorated by the
	/// remaining time and rounded up, so 60 over 120 s with 30 s left gives 15.
	/// </summary>
	public int speedUpTotalCost;
	private int currentPageNumber;
	private int pageBulletsCount;
	/// <summary>
	/// slotPrice and slotPriceType are written by renderBuySlotButton and read by
	/// outputSlotBuyPressed. A type of 1 gets the gem icon and any other value gets the coin icon.
	/// </summary>
	private int slotPrice;
	private int slotPriceType;
	private int highLightTimerCounter;
	
	/// <summary>
	/// Map returned by the object's operation controller. Its "Timer" and "Inputs" entries become
	/// timerMap and inputItems.
	/// </summary>
	private ELMap allItems;
	private ELMap inputItems = new ELMap();
	/// <summary>
	/// Keys read from this map: Start_Time, Total_Time, SpeedUp_Cost, Status_Text,
	/// is_special_object, image_path, Id and SpeedUp_Currency_Type.
	/// </summary>
	private ELMap timerMap;
	/// <summary>
	/// Keys of inputItems after sortInputItems orders them by unlock level. Position i in this
	/// array feeds operation cell i.
	/// </summary>
	private ELArray inputItemKeys;
	/// <summary>
	/// Receives the operations created by popuplateInputSprites. removePreviousOperationSprites
	/// only deactivates the entries and never removes them from the list.
	/// </summary>
	private List <GameObject> operationSprites = new List<GameObject> ();
	
	kGPremiumItemType speedUpPriceType;
	
	/// <summary>
	/// The output slots currently on screen. renderOutputPanel rebuilds this list as the first
	/// entries of the outputSpriesList pool.
	/// </summary>
	public List <SCOutputSprite> outputSprites = new List<SCOutputSprite> ();
	
	SCUIObject selectedObject;
	
	/// <summary>
	/// The maker's operation list. Entry 0 goes with mainOutputSprite, and entry i (for i of 1 or
	/// more) goes with outputSprites[i-1].
	/// </summary>
	ELArray outputOperations;

	[Tooltip("Blocks Touches To UI")]
	public TouchInputController touchInputController;
	public MobileTouchCamera mobileTouchCamera;

	public GameObject AttributeWindowObject;
	public GameObject SCOperationParent;

	[Header ("Output Sprites")]
	public RectTransform outputPanelRect;

	//Attribute Winodw Areas
	[Header ("Attribute Winodw Areas")]
	[SerializeField] GameObject [] COMBS;
	/// <summary>
	/// COMBS and COMBS_TOGGLES are indexed in parallel, one pair per page of five operations. Both
	/// arrays must have at least as many entries as there are pages, because page numbers index
	/// them directly.
	/// </summary>
	[SerializeField] GameObject [] COMBS_TOGGLES;
	[SerializeField] GameObject leftArrow;
	[SerializeField] GameObject rightArrow;
	[SerializeField] GameObject toggleParent;


	/// <summary>
	/// Handle of the latest boost countdown coroutine. It is stopped before each new one starts, so
	/// only one countdown updates the label.
	/// </summary>
	Coroutine boostUpTimerCoroutinel;
	/// <summary>
	/// Index of the comb page currently shown. setCombSelected and the arrow handlers change it.
	/// </summary>
	int currentSelectedComb = 0;
	/// <summary>
	/// Number of pages, ceil(total / 5). For example, 12 operations give 3 pages.
	/// </summary>
	int totalCombsOpen = 0;
	/// <summary>
	/// Operation count from the last renderAttributeWindow. The arrow handlers reuse it to refill a
	/// page.
	/// </summary>
	int count;

	public GameObject MainComb;

	[SerializeField] RectTransform BottomInputArea;
	[SerializeField] GameObject inputWindow;
	bool isLeftHoneyComb, isRightHoneyComb, isBottomInputArea;
	Camera mainCamera;

	//Timer- Makers
	[Header ("Timer- Makers")]
	[SerializeField] public GameObject makerOutputWindow;
	/// <summary>
	/// Shows the product of the maker's running operation, which is operation 0. It is also the
	/// collision target when the maker has no operations.
	/// </summary>
	[SerializeField] SCOutputSprite mainOutputSprite;
	[SerializeField] Image speedUpTimerBGImg;
	[SerializeField] Button speedUpButton;
	[SerializeField] Image speedUpItemImage;
	[SerializeField] Text speedUpPriceLabel;
	[SerializeField] Text speedUpRemainingTimeLabel;
	[SerializeField] Text outputLabel;

	//Common Timer
	[Header ("Single Timer")]
	[SerializeField] public GameObject animalCropOutputWindow;
	/// <summary>
	/// These three fields belong to the single-timer panel used by crops, trees, mines, habitants
	/// and makers without output slots.
	/// </summary>
	[SerializeField] Text speedUpPriceLabel_ac;
	[SerializeField] Image progressBar_ac;
	[SerializeField] Text progressTimeLabel_ac;


	/// <summary>
	/// True only for a maker whose construction is complete and which returned items. It selects
	/// makerOutputWindow and updateTimerUI rather than animalCropOutputWindow and
	/// updateTimerUIForNonMakers.
	/// </summary>
	bool isMakerTimer;

	//BoostUp
	[Header ("Boost Up Window")]
	[SerializeField] GameObject boostUpWindow;
	[SerializeField] Image boostUpSpeedUpPriceIcon;
	[SerializeField] Text boostUpPriceLabel;
	[SerializeField] Text boostUpLabel;
	[SerializeField] Text boostUpTimeLabel;
	[SerializeField] GameObject boostUpButton;
	[SerializeField] Image boostupTimerSlider;
	[SerializeField] GameObject boostupTimerBGMask;

	//SpeedUp All
	[Header ("Speed up all")]
	public SCSpeedUpAll speedupAll;
	SCUIObject objectForSpeedUpAll;
	/// <summary>
	/// Set when the speed-up-all panel is shown. renderTimerUI then gives that panel the product
	/// icon.
	/// </summary>
	bool isSpeedUp;
	
	/// <summary>
	/// outputSpriesList is the pool of extra output slots. It must hold at least the maker's
	/// unlocked slot count minus one.
	/// </summary>
	[Header ("Attribute Window Object")]
	[SerializeField]List<SCOutputSprite> outputSpriesList;
	[SerializeField] GameObject outputSlotBuySprite;
	[SerializeField] Image outputSlotPriceIcon;
	[SerializeField] Text outputSlotBuyPriceLabel;
	
	[Header ("BG")]
	public GameObject focusBG;
	public Animation BGAnim;

	[Header ("Object Info")]
	public Text makerObjectName;
	public Text nonMakerObjectName;

	[Header ("Animations")]
	public Animation tutorialAnimation;
	public SCHand_TutorialActions tutorialActionHand;

	Vector2 pos;

	//TEMP CODE BELOW--
	float[] value = new float [3]{0, 221, 442};
	int index = 1;

	//TEMP CODE ABOVE---






	#region Unity Methods
	private void Awake()
	{
		// A later instance leaves the existing Instance in place.
		if (Instance == null) {
			Instance = this;	
		}
	}

	/// <summary>
	/// Pairs with OnDisable, so the touch handler is attached at most once while the component is
	/// enabled.
	/// </summary>
	void OnEnable()
	{
		//subscribe
		touchInputController.OnFingerDown += ccTouchBegan;
	}
	
	void OnDisable()
	{
		//unsubscribe
		touchInputController.OnFingerDown -= ccTouchBegan;
	}

	/// <summary>
	/// Resets all per-window state to an empty, closed layout: fresh maps, page counters at zero,
	/// and every panel hidden except the input window. It runs at the start of getInstance and of
	/// refresh calls to populateUI, so nothing from the previously selected object is carried over.
	/// </summary>
	private void Initialize ()
	{
		mainCamera = Camera.main;
		//set default values of variables
		pageBulletsCount = 0;
		speedUpStartTime = 0;
		speedUpTotalTime = 0;
		speedUpTotalCost = 0;
		currentPageNumber = 0;
		focusBG.SetActive (false);

		// Restarts the factory's cell index so operation cells are again taken from the first big
		// window image.
		SCOperationFactory.Instance.RestIndex ();
		allItems = new ELMap ();
		timerMap = new ELMap ();
		inputItems = new ELMap ();
		inputItemKeys = new ELArray ();

		boostUpWindow.SetActive (false);
		boostUpButton.SetActive (true);

		// An x scale of zero hides the boost timer mask until updateBoostUpWindow or a boost
		// purchase scales it up.
		boostupTimerBGMask.transform.localScale = new Vector3 (0.0f, 1.0f, 1.0f);
		speedUpButton.gameObject.SetActive (true);
		outputPanelRect.gameObject.SetActive (false);
		speedUpTimerBGImg.gameObject.SetActive (false);
		mainOutputSprite.Reset ();
		makerOutputWindow.SetActive (false);
		animalCropOutputWindow.SetActive (false);
		inputWindow.SetActive (true);

		for (int i = 0; i < outputSpriesList.Count; i++) {
			outputSpriesList [i].gameObject.SetActive (false);
		}

		// Deselecting each comb leaves currentSelectedComb at the last index, because
		// setCombSelected always stores its argument. The following call then sets it back to comb
		// 0.
		for (int i=0; i < COMBS.Length; i++) {
			COMBS[i].SetActive (false);
			setCombSelected(i , false);
		}

		setCombSelected (0, true);
		outputSlotBuySprite.SetActive (false);
		speedupAll.gameObject.SetActive (false);
		isSpeedUp = false;
		// Clearing this makes resetHighlightOfOutputSprite a no-op until a new collision
		// highlights a slot.
		openOutputSprite = null;
	}
	
	/// <summary>
	/// Only the speed-up button returns a real position. The first operation and every other
	/// component return the origin.
	/// </summary>
	public Vector2 getPositionForComponent (kAttributeWindowComponentType componentType)
	{

		switch (componentType) {
		case kAttributeWindowComponentType.kComponentFirstOperation:
			Debug.Log ("return position of small input window here");	
			return new Vector2 (0, 0);

		case kAttributeWindowComponentType.kComponentSpeedUpButton:
			Debug.Log ("return position of speed up menu here");	
			return speedUpButton.transform.position;

		default:
			return new Vector2 (0, 0);
		}
	}
	
	public void SetPosition (Vector2 touchLocation)
	{
		AttributeWindowObject.transform.position = touchLocation;
	}

	public void ShowWindow ()
	{
		SetPosition (pos);
	}
	
	//setting self at the touch location and returning the object for further manipulation
	public SCAttributeWindow getInstance (Vector2 touchLocation)
	{
		// The selected object must be read before Initialize runs, since the rest of the build
		// uses it. A proposed object switches to the manipulation layout. If that object supports
		// no option, the input window is hidden and the window returns without being populated.
		selectedObject = SCMainController.sharedMainController (true).selectedObject_;
		Initialize();
		SCUIObject obstructionObject = SCMainController.sharedMainController (true).proposedObject_;
		// Every big window cell is hidden up front, and only the operations shown are activated
		// again.
		for (int i = 0; i < SCOperationFactory.Instance.BigWindowImages.Count; i++) {
			SCOperationFactory.Instance.BigWindowImages [i].SetActive (false);
		}

		if (obstructionObject != null) {
			makerObjectName.enabled = false;
			nonMakerObjectName.enabled = false;
			windowType = kAttributeWindowType.kManipulationWindow;

			if (getManipulationOperationsCount () <= 0) {
				inputWindow.SetActive (false);
				return Instance;
			}
		} else {
			setSelectedObjectName (selectedObject);
			windowType = kAttributeWindowType.kOperationWindow;
		}
		
		// Not a refresh call, so addNewOperationSprites advances the page number.
		populateUI (touchLocation, false);

		return Instance;
	}

	/// <summary>
	/// Clears both labels first, then writes the name only into the maker label, and only for a
	/// maker whose construction is complete. Any other object, including a maker still being built,
	/// uses the non-maker label. A null object leaves both labels empty.
	/// </summary>
	void setSelectedObjectName (SCUIObject thisObject)
	{
		makerObjectName.enabled = true;
		nonMakerObjectName.enabled = true;
		makerObjectName.text = String.Empty;
		nonMakerObjectName.text = String.Empty;

		if (thisObject != null)
		{
			if (thisObject.getObjectType () == sc_kObjectType.sc_kObjectTypeMaker)
			{
				string objectName = selectedObject.getObjectName ();
				if (((SCUIMaker)thisObject).isConstructionComplete ())
				{
					makerObjectName.text = objectName;
				}
				else
				{
					nonMakerObjectName.text = objectName;
				}
			}
			else
			{
				nonMakerObjectName.text = selectedObject.getObjectName ();
			}
		}
	}

	public void RemoveAttributeWindow ()
	{
		// Named timers are cancelled, then every Invoke and coroutine, so neither timer tick nor
		// the boost countdown keeps touching the hidden window.
		CancelInvoke ("updateTimerUI");
		CancelInvoke ("updateTimerUIForNonMakers");
		CancelInvoke ();
		StopAllCoroutines ();

		AttributeWindowObject.SetActive (false);
		SCControlLayer.sharedControlLayer (true).showLeftHud (true);
		SCControlLayer.sharedControlLayer (true).showMainHud (true);

		// Only manipulation windows clear the previous-frame flag here, which makes the next
		// CredateAttributeWindow play the open animation again.
		if (windowType == kAttributeWindowType.kManipulationWindow)
		{
			SCMainController.sharedMainController (true).isAttWindowOpenInPreviousFrame = false;
		}

		windowType = kAttributeWindowType.none;
	}

	/// <summary>
	/// Stretches the window over its parent by zeroing both offsets. The "Open" animation plays
	/// only when no window was open in the previous frame; otherwise the window is just activated,
	/// which avoids replaying the animation when switching between objects.
	/// </summary>
	public void CredateAttributeWindow ()
	{
		MainComb.SetActive (true);

		AttributeWindowObject.GetComponent <RectTransform> ().offsetMax = Vector2.zero;
		AttributeWindowObject.GetComponent <RectTransform> ().offsetMin = Vector2.zero;

		//Animation 
		if (!SCMainController.sharedMainController (true).isAttWindowOpenInPreviousFrame) {
			GetComponent <Animation> ().Play ("Open");
		} else {
			AttributeWindowObject.SetActive (true);
		}

		playTutorialAnimation ();
		SCMainController.sharedMainController (true).isAttWindowOpenInPreviousFrame = true;
	}

	public void playTutorialAnimation ()
	{
		// Works only during an active tutorial. It hides the current tutorial popup and then maps
		// the user's tutorial step to a hand gesture, or to an arrow pointing at the finish-now
		// button.
		if (SCGameState.sharedGameState (true).getTutorialManager ().isTutorialActive ()) {
			int step = SCGameState.sharedGameState (true).getUser ().getTutorialStep ();

			SCTutorialArrow.instance.HidePopUp ();

			if (step == (int)kTutorialStep.kTutorialFirstWheatHarvestAction || step == (int)kTutorialStep.kTutorialSecondWheatHarvestAction) {
				tutorialActionHand.playWheatHarvestAction ();
			} else if (step == (int)kTutorialStep.kTutorialFirstChickenFeedAction || step == (int)kTutorialStep.kTutorialSecondChickenFeedAction) {

				tutorialActionHand.playChickenFeedAction ();
			} else if (step == (int)kTutorialStep.kTutorialFirstChickenFeedAction + 1) {
				SCTutorialArrow.instance.ShowUIArrow (kTutorialArrowContainerType.kContainerAttributeFinishNow);
			} else if (step == (int)kTutorialStep.kTutorialBreadOvenAction) {
				tutorialActionHand.playBreadMakingAction ();
			} else if (step == (int)kTutorialStep.kTutorialSpeedUpBreadAction || step == (int)kTutorialStep.kTutorialSpeedUpMakerConsAction) {
				SCTutorialArrow.instance.ShowUIArrow (kTutorialArrowContainerType.kContainerAttributeFinishNow);
			}
		}
	}

	
	/// <summary>
	/// Ticks every 0.1 s for maker timers after renderTimerUI starts it. Each tick recomputes the
	/// remaining time and the prorated price. For example, a total cost of 10 over 100 s with 45 s
	/// left gives ceil(4.5) = 5.
	/// </summary>
	private void updateTimerUI ()
	{
		int remainigSeconds = SCUtil.getRemainingTime (speedUpStartTime, speedUpTotalTime);
		string timeString = SCUtil.getFormattedTime (remainigSeconds);
		float progress = SCUtil.getPercentComplete (speedUpStartTime, speedUpTotalTime);
		int cost = Mathf.CeilToInt((float)speedUpTotalCost / speedUpTotalTime * remainigSeconds);
		
		speedUpPriceLabel.text = cost.ToString ();
		// An empty formatted time is shown as "0 Sec".
		if (timeString == String.Empty) {
			timeString = "0 Sec";
		}
		if (remainigSeconds > 0) {
			speedUpRemainingTimeLabel.text = timeString.ToString ();

		} else {

			// On expiry, every invoke and coroutine stops, including the boost countdown. The
			// timer is hidden and the output label shown. A mole mine closes the window; any other
			// object has the main controller rebuild the window at the object's position, so it
			// reflects the finished state.
			CancelInvoke ("updateTimerUI");
			CancelInvoke ();
			StopAllCoroutines ();
			speedUpTimerBGImg.gameObject.SetActive (false);
			outputLabel.gameObject.SetActive (true);

			sc_kObjectType objecttype = selectedObject.getObjectType();
			if(objecttype == sc_kObjectType.sc_kObjectTypeMoleMine)
			{	
				SCMainController.sharedMainController(true).hideAttributeWindow();
			}
			else
			{
				SCMainController.sharedMainController(true).createAttributeWindow(selectedObject.transform.position);
			}
		}
	}
	
	
	/// <summary>
	/// Single-timer version of updateTimerUI. It also drives the progress bar, and on expiry it
	/// hides animalCropOutputWindow before closing or rebuilding the window in the same way.
	/// </summary>
	private void updateTimerUIForNonMakers ()
	{
		int remainigSeconds = SCUtil.getRemainingTime (speedUpStartTime, speedUpTotalTime);
		string timeString = SCUtil.getFormattedTime (remainigSeconds);
		float progress = SCUtil.getPercentComplete (speedUpStartTime, speedUpTotalTime);
		int cost = Mathf.CeilToInt((float)speedUpTotalCost / speedUpTotalTime * remainigSeconds);
		
		speedUpPriceLabel_ac.text = cost.ToString ();
		
		if (timeString == String.Empty) {
			timeString = "0 Sec";
		}
		if (remainigSeconds > 0) {
			updateProgressBar(progress);

			progressTimeLabel_ac.text = timeString.ToString ();
			
		} else {
			CancelInvoke ("updateTimerUIForNonMakers");
			CancelInvoke ();
			StopAllCoroutines ();
			animalCropOutputWindow.SetActive(false);
			sc_kObjectType objecttype = selectedObject.getObjectType();
			if(objecttype == sc_kObjectType.sc_kObjectTypeMoleMine)
			{	
				SCMainController.sharedMainController(true).hideAttributeWindow();
			}
			else
			{
				SCMainController.sharedMainController(true).createAttributeWindow(selectedObject.transform.position);
			}
		}
	}
	
	
	/// <summary>
	/// Bubble sort of inputItemKeys by each product's getVisibleFromLevel, ascending. Items swap
	/// only when strictly greater, so equal levels keep their order. Each pass shrinks the range by
	/// one, and sorting stops after a pass without swaps. For example, [5,2,3] becomes [2,3,5] in
	/// the first pass, and the second pass ends the sort.
	/// </summary>
	void sortInputItems ()
	{
		inputItemKeys = inputItems.getAllKeysN ();
		int outterCount = 0;
		bool flag = true;
		int count = inputItems.count(); 
		while (flag) {
			
			outterCount ++;
			flag = false;
			for (int i = 0; i < count - outterCount; i ++) {
				
				string key1 = inputItemKeys.getStringValueAtIndex (i, string.Empty);
				SCVGStorageOperationProduct item1 = (SCVGStorageOperationProduct)VGObject.getObjectForKey (key1);
				// A key with no object sorts as FLAG_COUNT_MIN_UNLOCKLEVEL.
				int lvl1 = Constants.FLAG_COUNT_MIN_UNLOCKLEVEL;
				if (item1 != null) {
					lvl1 = item1.getVisibleFromLevel ();
				}
				
				string key2 = inputItemKeys.getStringValueAtIndex (i + 1, string.Empty);
				SCVGStorageOperationProduct item2 = (SCVGStorageOperationProduct)VGObject.getObjectForKey (key2);
				int lvl2 = Constants.FLAG_COUNT_MIN_UNLOCKLEVEL;
				if (item2 != null) {
					lvl2 = item2.getVisibleFromLevel ();
				}
				
				if (lvl1 > lvl2) {
					ELString elKey1 = new ELString (key2);
					ELString elKey2 = new ELString (key1);
					inputItemKeys.replaceValueAtIndex (i, elKey1);
					inputItemKeys.replaceValueAtIndex (i + 1, elKey2);
					flag = true;
				}
			}
		}
	}

	public void SetInputOnLockedArea ()
	{
		touchInputController.IsInputOnLockedArea = true;
	}
	
	/// <summary>
	/// Old cells are hidden before new ones are created, so cells from a previous page or object do
	/// not stay visible.
	/// </summary>
	private void renderInputOperations ()
	{
		removePreviousOperationSprites ();
		addNewOperationSprites ();
	}
	
	private void removePreviousOperationSprites ()
	{
		for (int i = 0; i < operationSprites.Count; i ++) {
			operationSprites [i].SetActive (false);
		}
	}
	
	private void updateProgressBar (float progressRatio)
	{
		// The percentage from getPercentComplete is turned into a 0–1 fill, so 75 becomes 0.75.
		progressBar_ac.fillAmount = progressRatio / 100.0f;

	}
	
	/// <summary>
	/// Copies timer fields from timerMap, sets the product icon and starts the repeating tick while
	/// time remains. The first price shown is computed with one second less than the remaining
	/// time. The timer background is shown and the output label hidden whether or not time remains.
	/// </summary>
	private void renderTimerUI ()
	{

		speedUpStartTime = timerMap.getLongValueForKey ("Start_Time");
		speedUpTotalTime = timerMap.getIntValueForKey ("Total_Time");
		speedUpTotalCost = timerMap.getIntValueForKey ("SpeedUp_Cost");
		string statusText = timerMap.getStringValueForKey ("Status_Text");
		int remainigSeconds = (int)(SCUtil.getRemainingTime (speedUpStartTime, speedUpTotalTime)-1);
		int cost = (int)Mathf.Ceil((float)speedUpTotalCost / speedUpTotalTime * remainigSeconds);

		bool specialObject = timerMap.getBoolValueForKey ("is_special_object");
		
		string productId = string.Empty;
		string specialImagePath = string.Empty;
		// Special objects take their icon from image_path. Other objects use their Id: the maker
		// output sprite for makers, or the speed-up-all icon when that panel is up.
		if (specialObject) {
			specialImagePath = timerMap.getStringValueForKey ("image_path");
			speedUpItemImage.sprite = SCUtil.LoadSprite(specialImagePath);
		} else {
			productId = timerMap.getStringValueForKey ("Id");
			if (isMakerTimer) {
				mainOutputSprite.renderOutputItemTexture (productId);
			
			} else if(isSpeedUp == true)
			{
				speedupAll.setItemIcon (productId);
			}
		}
		
		// The currency is stored as an int. speedUpButtonPressed later uses it when charging.
		speedUpPriceType = (kGPremiumItemType)(timerMap.getIntValueForKey ("SpeedUp_Currency_Type"));

		float progRatio;
		// A start time of 0 means the timer has not started, so progress stays 0.
		if (speedUpStartTime > 0) {
			progRatio = SCUtil.getPercentComplete (speedUpStartTime, speedUpTotalTime);
		}		
		else {
			progRatio = 0;
		}

		bool playFinishedSound = remainigSeconds <= 0; 
		
		// The first tick is immediate (delay 0), then one follows every 0.1 s. Non-maker timers
		// also fill the bar right away.
		if (remainigSeconds > 0) {
			string timeString = SCUtil.getFormattedTime (remainigSeconds);

			speedUpRemainingTimeLabel.text = timeString;

			if (isMakerTimer) {
				InvokeRepeating ("updateTimerUI", 0, 0.1f);
				
			} else {
				InvokeRepeating ("updateTimerUIForNonMakers", 0, 0.1f);
				updateProgressBar (progRatio);
			}
		}

		speedUpTimerBGImg.gameObject.SetActive (true);
		outputLabel.gameObject.SetActive (false);

		speedUpPriceLabel.text = cost.ToString ();
	}
	
	public bool isSpeedUpOptionAvailable ()
	{
		// Both the timer background must be visible and the button component enabled.
		return speedUpTimerBGImg.gameObject.activeSelf && speedUpButton.enabled;
	}
	
	private void shouldHideTimerComponents (bool shouldHide)
	{
		if (isMakerTimer) {
			makerOutputWindow.SetActive (!shouldHide);
		} else {
			animalCropOutputWindow.SetActive (!shouldHide);
		}
	}
	
	/// <summary>
	/// For the operation layout, count becomes the number of input operations. Movable objects get
	/// a white border when they have inputs or a timer. A non-empty timerMap is rendered; otherwise
	/// the timer fields are zeroed and the timer panel is hidden. The manipulation layout counts
	/// its options and turns the focus background off. Both layouts then redraw the cells.
	/// </summary>
	private void renderAttributeWindow ()
	{		
		count = 0;
		if (windowType == kAttributeWindowType.kOperationWindow) {
			if (inputItemKeys != null && inputItemKeys.count () > 0) {
				count = inputItemKeys.count ();
				if (selectedObject.getIsMovable()) {
					selectedObject.addBorders (new Color (1.0f, 1.0f, 1.0f), true);
				}
			}
			
			if (timerMap != null && timerMap.count () > 0)
			{
				// The border is added here only when there are no inputs, because the branch above
				// already added it otherwise.
				if (count == 0 && selectedObject.getIsMovable())
				{
					selectedObject.addBorders (new Color (1.0f, 1.0f, 1.0f), true);
				}
				renderTimerUI ();
			}
			else
			{
				speedUpStartTime = 0;
				speedUpTotalTime = 0;
				if (isMakerTimer) {
					speedUpTimerBGImg.gameObject.SetActive (false);
					outputLabel.gameObject.SetActive (true);
				} else {
					animalCropOutputWindow.SetActive (false);
				}
			}
			focusBG.SetActive (true);
		}
		else if (windowType == kAttributeWindowType.kManipulationWindow) {
			count = getManipulationOperationsCount ();
			focusBG.SetActive (false);
		}
		
		renderInputOperations ();
	} 
	
	/// <summary>
	/// Picks the page from currentPageNumber and switches on one toggle per page of five, showing
	/// comb 0 whenever there are operations. Arrows appear once there are more than five
	/// operations. The cells of the selected comb are then filled.
	/// </summary>
	private void addNewOperationSprites ()
	{
		int heightAboveFirstCell;
		
		heightAboveFirstCell = 100;
		int horizontalGap = 0;
		
		int row = 33;
		int col = -29; 
		int gridHeight = 290;
		int gridWidth = 265;   
		int heightBetnRows = 163;
		int widthBetnCols = 340;
		
		int endIndex = 0;
		int startIndex = 0; 
		int total = (windowType == kAttributeWindowType.kOperationWindow) ? inputItemKeys.count () : getManipulationOperationsCount ();


		// Only non-refresh calls advance the page, and it wraps to 1 past pageBulletsCount. With
		// pageBulletsCount left at 0 by Initialize, 0 goes to 1, which exceeds 0, so it wraps to
		// 1.
		if (!isUIRefreshed) {
			currentPageNumber ++;
			currentPageNumber = currentPageNumber > pageBulletsCount ? 1 : currentPageNumber;
		}
		currentPageNumber = currentPageNumber <= 0 ? 1 : currentPageNumber;

		//func : Pagination
		startIndex = (currentPageNumber - 1) * 5;
		endIndex = startIndex + 4;
		endIndex = (endIndex) < total ? endIndex : (total - (1));

		if ((startIndex == 0) || (startIndex == endIndex)) {
			horizontalGap = 1;
		}

		horizontalGap += endIndex - startIndex;
		int localPosition = 0;

		bool shouldAddRightArrow = false;

		//Honey Comb

		totalCombsOpen = Mathf.CeilToInt (total / 5.0f);

		//Turning Off All
		for (int i = 0; i < COMBS.Length; i++) {
			COMBS [i].SetActive (false);
			COMBS_TOGGLES [i].SetActive (false);
			toggleParent.SetActive (false);
		}

		//Turning on Required Toggles
		for (int i = 0; i < totalCombsOpen; i++) {
			COMBS_TOGGLES [i].SetActive (true);
		}
		//Turning on 1st Page
		if (total > 0)
			COMBS [0].SetActive (true);

		// The left arrow starts disabled because the first page is showing.
		if (total > 5) {
			toggleParent.SetActive (true);
			leftArrow.GetComponent<Button> ().interactable = false;
			rightArrow.GetComponent<Button> ().interactable = true;
		}

		popuplateInputSprites (total);
	}

	/// <summary>
	/// A count of zero hides the input window. Otherwise this fills the selected comb with indices
	/// from comb × 5 up to the next multiple of five, or up to count on the last comb. For example,
	/// count 12 gives 10–11 on comb 2 and 5–9 on comb 1.
	/// </summary>
	void popuplateInputSprites (int count)
	{
		if (count == 0) {
			inputWindow.SetActive (false);
			return;
		}

		MainComb.SetActive (true);

		int startIndex = currentSelectedComb * 5;
		int endIndex;

		if ((totalCombsOpen - 1) == currentSelectedComb) {
			endIndex = count;
		} else {
			endIndex = ((currentSelectedComb) * 5) + 5;
		}

		for (int i = startIndex; i < endIndex; ++i) {


			SCOperation operation = null;

			// Operation cells are built by the factory from the sorted key and its item id.
			// Manipulation options are built by getManipulationMenuItemForIndex, which activates
			// its own big window image.
			if (windowType == kAttributeWindowType.kOperationWindow && inputItems != null) {
				string key = inputItemKeys.getStringValueAtIndex (i, string.Empty);
				string itemId = inputItems.getStringValueForKey (key, string.Empty);
					
				operation = SCOperationFactory.Instance.createObjectR (key, itemId, i);
				if (operation != null) {
					SCOperation tempOpn = operation as SCOperation;
					// Enabled operations are placed at the local origin of their cell.
					if (tempOpn.isEnabled ()) {
						tempOpn.transform.localPosition = Vector3.zero;
					}
				}

			} else {
				SCOperation operation2 = getManipulationMenuItemForIndex (i);
			}
			
			if (operation != null) {
				operationSprites.Add (operation.gameObject);
			}
		}
	}

	/// <summary>
	/// Deselects the current comb, moves one page right, selects that page and refills it with the
	/// last count. The right arrow is disabled on the last page, and the left arrow is re-enabled.
	/// </summary>
	public void rightArrowToggle ()
	{
		rightArrow.GetComponent<Button> ().interactable = true;
		leftArrow.GetComponent<Button> ().interactable = true;
		setCombSelected (currentSelectedComb, false);
		currentSelectedComb ++;
		setCombSelected (currentSelectedComb, true);

		popuplateInputSprites (count);

		if (currentSelectedComb >= totalCombsOpen - 1) {
			rightArrow.GetComponent<Button> ().interactable = false;
		}
	}

	/// <summary>
	/// Mirror of rightArrowToggle: moves one page left and disables the left arrow on page 0.
	/// </summary>
	public void leftArrowToggle ()
	{
		rightArrow.GetComponent<Button> ().interactable = true;
		leftArrow.GetComponent<Button> ().interactable = true;
		setCombSelected (currentSelectedComb, false);
		currentSelectedComb --;
		setCombSelected (currentSelectedComb, true);

		popuplateInputSprites (count);
		

		if (currentSelectedComb <= 0) {
			leftArrow.GetComponent<Button> ().interactable = false;
		}
	}

	/// <summary>
	/// Shows or hides the comb page and its toggle's indicator child, and turns off the toggle's
	/// Image while it is selected. currentSelectedComb is set to combNo even when deselecting, so
	/// callers follow a deselect with a select.
	/// </summary>
	void setCombSelected (int combNo, bool state)
	{
		COMBS[combNo].SetActive (state);
		COMBS_TOGGLES [combNo].transform.GetChild (0).gameObject.SetActive (state);
		COMBS_TOGGLES [combNo].GetComponent<Image> ().enabled = !state;
		currentSelectedComb = combNo;
	}
	
	private void generateOperationsArray (Vector3 touchLocation)
	{
		// The focus background and the output panel reset happen before the null check, so they
		// apply even when nothing is selected.
		focusBG.SetActive (true);
		removeOutputPanelSprites ();

		if (selectedObject == null) {
			return;	
		}

		// Each object type gets its own controller, which fills allItems and decides which timer
		// panel is active. Types with no controller keep the fresh allItems map from Initialize.
		switch (selectedObject.getObjectType()) {
		case sc_kObjectType.sc_kObjectTypePatch:
			// Crops use the shared controller instance; every other type creates a new controller
			// on each call.
			SCCropOperationController controller = SCCropOperationController.Instance;
			animalCropOutputWindow.SetActive (true);
			isMakerTimer = false;
			allItems = controller.getOperationItems ();
			// The speed-up-all panel appears for crops and habitants only outside the tutorial and
			// when a rewarded video is ready.
			if (!SCGameState.sharedGameState (true).getTutorialManager ().isTutorialActive ()) {
				if(RewardedVideoAdManager.instance.isRewardedVideoAvailable()){
					speedupAll.gameObject.SetActive (true);
					isSpeedUp = true;
				}
			}
			break;
		case sc_kObjectType.sc_kObjectTypeTree:
			SCTreeOperationController treeController = new SCTreeOperationController ();
			animalCropOutputWindow.SetActive (true);
			isMakerTimer = false;
			allItems = treeController.getOperationItems ();
			break;
		case sc_kObjectType.sc_kObjectTypeMoleMine:
			SCMoleMineOperationController moleController = new SCMoleMineOperationController ();
			animalCropOutputWindow.SetActive (true);
			isMakerTimer = false;
			allItems = moleController.getOperationItems ();
			break;
		case sc_kObjectType.sc_kObjectTypeTrainOrders:
			break;
		case sc_kObjectType.sc_kObjectTypeMaker:

			SCUIMaker maker = (SCUIMaker)selectedObject;
			SCMakerOperationController makerController = new SCMakerOperationController ();
			allItems = makerController.getOperationItems (isUIRefreshed);

			// A maker still under construction, or one that returned no items, falls back to the
			// single-timer panel.
			if (maker.isConstructionComplete () && allItems != null) {
				makerOutputWindow.SetActive (true);
				isMakerTimer = true;

				VGObject vgObj = VGObject.getObjectForKey (maker.modelObject_.getStoreKey ());
				outputOperations = maker.getMakerOperations ();
				
				// The output panel needs the maker's unlocked slot count and whether another slot
				// can be bought.
				renderOutputPanel (maker.getAvailableSlots (), maker.canAddSlot ());	
			} else {
				isMakerTimer = false;
				animalCropOutputWindow.SetActive (true);
			}
			break;
		case sc_kObjectType.sc_kObjectTypeAnimal:
			break;
		case sc_kObjectType.sc_kObjectTypeHabitant:
			animalCropOutputWindow.SetActive (true);
			isMakerTimer = false;
			SCAnimalOperationController animalController = new SCAnimalOperationController (touchLocation);
			allItems = animalController.getOperationItems ();
			if (!SCGameState.sharedGameState (true).getTutorialManager ().isTutorialActive ()) {
				if(RewardedVideoAdManager.instance.isRewardedVideoAvailable()){
					speedupAll.gameObject.SetActive (true);
					isSpeedUp = true;
				}
			}
			break;
		case sc_kObjectType.sc_kObjectTypePetHouse:
			SCPetsOperationController petController = new SCPetsOperationController (touchLocation);
			allItems = petController.getOperationItems ();
			break;
		case sc_kObjectType.sc_kObjectTypeObstacle:
			SCObstacleOperationController obstacleController = new SCObstacleOperationController ();
			allItems = obstacleController.getOperationItems ();
			break;
		case sc_kObjectType.sc_kObjectTypeDecoration:
		case sc_kObjectType.sc_kObjectTypeSpecialDecoration:
			break;
		default:
			break;
		}
		
		
		if (allItems != null) {
			timerMap = (ELMap)allItems.getValueForKey ("Timer");
			inputItems = (ELMap)allItems.getValueForKey ("Inputs");
		}
		
		// Sorting also fills inputItemKeys. When inputs are empty, the key array stays as
		// Initialize left it.
		if (inputItems != null && inputItems.count () > 0) {
			sortInputItems ();
		}
		
	}	
	
	/// <summary>
	/// Returns the maker's boost price when the selected maker is boosting and that price is
	/// positive. Otherwise, including when any model link is missing, it returns 1.
	/// </summary>
	private int getBoostedFactor ()
	{
		if (isBoostedMaker ()) {
			int boostPrice = 0;
			SCUIMaker maker = (SCUIMaker)(selectedObject);
			if (maker == null) {
				return 1;
			}
			
			SCMaker scmaker = (SCMaker)(maker.modelObject_);
			
			if (scmaker == null) {
				return 1;
			}
			
			SCVGMakerProduct makerProd = (SCVGMakerProduct)(scmaker.getVGObject ());
			
			if (makerProd == null) {
				return 1;
			}
			
			boostPrice = makerProd.getBoostUpPrice ();
			
			if (boostPrice > 0) {
				return boostPrice;
			}
		}
		return 1;
		
	}
	
	private bool isBoostedMaker ()
	{
		// Only makers are checked. The implicit Unity object test also treats a destroyed object
		// as absent.
		if (selectedObject && selectedObject.getObjectType () == sc_kObjectType.sc_kObjectTypeMaker) {
			SCUIMaker maker = (SCUIMaker)(selectedObject);
			if (maker == null) {
				return false;
			}
			
			SCMaker scmaker = (SCMaker)(maker.modelObject_);
			
			if (scmaker == null) {
				return false;
			}
			
			if (scmaker.isMakerBoosting ()) {
				return true;
			}
		}
		
		
		return false;
	}
	
	/// <summary>
	/// Looks up the boost price through the maker's model and product, and returns without effect
	/// if any link is missing. If the player can afford it in gems and the maker is not already
	/// boosting, it charges, marks the boost on, records the server time as the start, redraws the
	/// boost window and restarts the countdown.
	/// </summary>
	public void boostUpButtonPressed ()
	{

		int boostPrice = 0;
		SCUIMaker maker = (SCUIMaker)(selectedObject);

		if (maker == null) {
			return;	
		}
		
		SCMaker scmaker = (SCMaker)(maker.modelObject_);
		
		if (scmaker == null) {
			return ;
		}
		
		SCVGMakerProduct makerProd = (SCVGMakerProduct)(scmaker.getVGObject ());
		
		if (makerProd == null) {
			return;
		}
		
		boostPrice = makerProd.getBoostUpPrice ();


		SCResourceChecker resourceChecker = new SCResourceChecker (selectedObject);
		bool flag = resourceChecker.canPurchaseItemWithPrice (boostPrice, kGPremiumItemType.kItemGem);


	
			if (flag)
			{
				if(!scmaker.isMakerBoosting())
				{
					SCVGMakerProduct prod = (SCVGMakerProduct)(scmaker.getVGObject ());
					
					if (prod != null){
						
						boostPrice = prod.getBoostUpPrice ();
						resourceChecker.performPurchaseActionWithPrice(boostPrice, kGPremiumItemType.kItemGem, "BOOST_UP_MAKER", false);
						long timeNow = VGGameLoader.sharedInstance().getServerTime();
						
						scmaker.setIsBoostUpOn (true);
						maker.setBoostUpStartUpTime (timeNow);
						
						updateBoostUpWindow();
						// Stops the countdown that updateBoostUpWindow just started, so only the
						// new one runs.
						if (boostUpTimerCoroutinel != null) {
							StopCoroutine (boostUpTimerCoroutinel);
						}
						
						boostUpTimerCoroutinel = StartCoroutine (updateBoostUpTimer(0.5f));
						// The mask is scaled to 1 over 0.1 s, then a shaking tween toward 1.2 runs
						// for 0.5 s.
						LeanTween.scaleX (boostupTimerBGMask, 1, 0.1f).setOnComplete(()=>{
						LeanTween.scaleX (boostupTimerBGMask, 1.2f, 0.5f).setEaseShake();
						});
					}
					
				}
			}
		}

		//this methods adds attribute window sprites to operations requierd for make up of attribute window
		public void populateUI (Vector3 touchLocation, bool isUIRefreshCall = false)
		{
				// Refresh calls re-run Initialize. Initialize leaves windowType and selectedObject
				// alone, so a refresh redraws the same object in the same layout. Only the
				// operation layout regenerates data. Makers with inputs show the boost window once
				// the user's level reaches the required level.
				SCControlLayer.sharedControlLayer (true).showMainHud (false);
				if (isUIRefreshCall == true) {
						Initialize ();
				}
				
				SCOperationFactory.Instance.RestIndex ();
				
				isUIRefreshed = isUIRefreshCall;
				
				if (windowType == kAttributeWindowType.kOperationWindow) {
						generateOperationsArray (touchLocation);
				}
				
				if (selectedObject != null) {
						int currentUserLevel = Constants.FLAG_COUNT_MIN_UNLOCKLEVEL;
						int reqLevel = SCGameConstants.sharedGameConstants (true).getBoostUpLevelUpRequired ();
						currentUserLevel = SCGameState.sharedGameState (true).getUser ().getLevel ();
						if ((selectedObject.getObjectType () == sc_kObjectType.sc_kObjectTypeMaker) && (inputItems != null) && (inputItems.count () > 0)
								&& (currentUserLevel >= reqLevel)) {
								updateBoostUpWindow ();
						}
				}
				
				renderAttributeWindow ();
		}
		
		private void updateProgressBarImage ()
		{
		}
		
		private void updateBoostUpWindow ()
		{
				// Starts with the boost window visible and the mask at full scale. The branches
				// below then handle three states: boosting, processing without a boost, and idle.
				boostUpButton.SetActive (false);
				boostUpWindow.SetActive (true);
				boostupTimerBGMask.transform.localScale = Vector3.one;
		
				SCUIMaker maker = (SCUIMaker)(selectedObject);
		
				if (maker != null && maker.modelObject_ != null) {
						SCMaker mdlMaker = (SCMaker)(maker.modelObject_);
			
			
						if (mdlMaker == null) {
								return;
						}
			
			
						SCVGMakerProduct makerProd = (SCVGMakerProduct)(mdlMaker.getVGObject ());
			
			
						// A boost is in progress: the label reads "boosting", the price is hidden,
						// the remaining time and fill percentage are shown, and the countdown is
						// restarted.
						if (mdlMaker.getBoostUpStartTime () > 0 && mdlMaker.getBoostUpRemainingTime () > 0) {
								//If boosting in progress
				string text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_BOOSTING);
								boostUpLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_BOOSTING);
								boostUpPriceLabel.enabled = false;
								boostUpSpeedUpPriceIcon.enabled = false;
								boostUpButton.SetActive (false);

								int remainSec = (int)mdlMaker.getBoostUpRemainingTime ();
								
								string timeString = SCUtil.getSingleLetterColonFormattedTime (remainSec);

								boostUpTimeLabel.text = timeString;
				
								boostupTimerSlider.fillAmount = mdlMaker.getBoostUpRemainingPercentage ();
				
								if (boostUpTimerCoroutinel != null) {
										StopCoroutine (boostUpTimerCoroutinel);
								}
								boostUpTimerCoroutinel = StartCoroutine (updateBoostUpTimer(0.5f));
						} else if (mdlMaker.isMakerProcessing ()) {
				boostUpWindow.SetActive(false);
								boostUpLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_BOOST);
								boostUpPriceLabel.enabled = true;
								boostUpButton.SetActive (false);
								boostupTimerBGMask.transform.localScale = new Vector3(0.0f,1,1);
								boostUpSpeedUpPriceIcon.enabled = true;

								if(makerProd != null)
								{
									int boostPrice = makerProd.getBoostUpPrice ();
						
									boostUpPriceLabel.text = boostPrice.ToString ();
								}

								string timerString = SCUtil.getFormattedTime((int)mdlMaker.getBoostUpTimeRequired());
								boostUpTimeLabel.text = timerString;
						} else {
								boostUpLabel.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_BOOST);
								boostUpPriceLabel.enabled = true;
								boostUpButton.SetActive (true);
								boostupTimerBGMask.transform.localScale = new Vector3(0.0f,1,1);
								boostUpSpeedUpPriceIcon.enabled = true;
						
						
								if (makerProd != null) {
										int boostPrice = makerProd.getBoostUpPrice ();
						
										boostUpPriceLabel.text = boostPrice.ToString ();
								}
								string timerString = SCUtil.getFormattedTime((int)mdlMaker.getBoostUpTimeRequired());
								boostUpTimeLabel.text = timerString;
						}
				}
		}
		
		/// <summary>
		/// Waits dt seconds and then shows the remaining boost time. While time remains it starts a
		/// fresh copy of itself and stores the new handle, so StopCoroutine always targets the
		/// latest copy. At zero it redraws the window into the non-boosting state. With 3 s left,
		/// about six more 0.5 s cycles run.
		/// </summary>
		IEnumerator updateBoostUpTimer (float dt)
		{
		
				yield return new WaitForSeconds (dt);
		
				if (selectedObject.getObjectType () == sc_kObjectType.sc_kObjectTypeMaker) {
						SCUIMaker maker = (SCUIMaker)selectedObject;
			
						if (maker != null && maker.modelObject_ != null) {
								SCMaker mdlMaker = (SCMaker)(maker.modelObject_);
				
								int remainSec = (int)mdlMaker.getBoostUpRemainingTime ();
				
								if (remainSec <= 0) {
										if (boostUpTimerCoroutinel != null) {
												StopCoroutine (boostUpTimerCoroutinel);
										}
										updateBoostUpWindow ();
								} else {
										boostUpTimerCoroutinel = StartCoroutine (updateBoostUpTimer (0.5f));
								}
				
								string timeString = SCUtil.getSingleLetterColonFormattedTime (remainSec);

								boostUpTimeLabel.text = timeString;
						}
				}
		}
		
		private int getManipulationOperationsCount ()
		{
				// Counts one option each for rotatable, deletable and inventory-movable, so the
				// result is 0 to 3. With no proposed object it is 0.
				SCUIObject obstructionObject = SCMainController.sharedMainController (true).proposedObject_;
		
				int cellCount = 0;
		
				if (obstructionObject) {
			
						if (obstructionObject.getIsRotatable ()) {
								cellCount++;
						}
			
						if (obstructionObject.getIsDeletable ()) {
								cellCount++;
						}
			
						if (obstructionObject.getIsInventoryMovable ()) {
								cellCount++;
						}
				}
		
				return cellCount;
		}

	private void ccTouchBegan (Vector3 touchPoint)
	{
		// A touch outside the first comb and the bottom input area closes the window, unless the
		// camera is still focusing on the item. The comb area only counts while the selected comb is visible.
		isLeftHoneyComb = RectTransformUtility.RectangleContainsScreenPoint(MainComb.GetComponent<RectTransform>(), touchPoint, mainCamera) && COMBS[currentSelectedComb].activeSelf;
		// mainCamera is assigned in Initialize and is used for both hit tests.
		isBottomInputArea = RectTransformUtility.RectangleContainsScreenPoint(BottomInputArea, touchPoint, mainCamera);
		
		if (!isLeftHoneyComb && !isBottomInputArea && !SCMainController.sharedMainController (true).isCamFocucedOnItem) {
			SCMainController.sharedMainController (true).removeAttributeWindow(false);
		}
	}

	public void outputSlotTouched (int slottouched)
	{
		// The slot index must be below outputSprites.Count. The same index is used unchanged to
		// look up the operation in outputOperations.
		int slotsAvailable = outputSprites.Count;
		SCOutputSprite touchedSlot = outputSprites[slottouched];

		if ((selectedObject) && (selectedObject.getObjectType () == sc_kObjectType.sc_kObjectTypeMaker)
			&& outputOperations != null && outputOperations.count () > slottouched) {
			SCMakerOperationModel  op = (SCMakerOperationModel) outputOperations.getValueAtIndex (slottouched);
			if(op != null)
			{
				int boostFactor = op.getBoostUpFactor();
				touchedSlot.showOutputSlotItemInfo(boostFactor);
				return;
			}
		}
		// This runs only when no operation was shown above, so such a slot is shown with
		// factor 1.
		touchedSlot.showOutputSlotItemInfo (1);
	}


	public void speedUpButtonPressed ()
	{
		// The price is prorated again at the moment of the press. For example, a total of 20 over
		// 200 s with 50 s left gives 5.
		int remainigSeconds = SCUtil.getRemainingTime (speedUpStartTime, speedUpTotalTime);
		int cost = Mathf.CeilToInt((float)speedUpTotalCost / speedUpTotalTime * remainigSeconds);
		
		SCResourceChecker resourceChecker = new SCResourceChecker (selectedObject);

		bool flag = resourceChecker.canPurchaseItemWithPrice (cost, speedUpPriceType);

		// Buying requires both funds and more than one second left. Otherwise the window just
		// closes.
		if (flag && remainigSeconds > 1) {
			SCGameState.sharedGameState (true).stopPosting ();
			
			bool specialObject = timerMap.getBoolValueForKey ("is_special_object");							
			
			
			string productId = string.Empty;
			if (!specialObject) {
				productId = timerMap.getStringValueForKey ("Id");
			}

			string transactionTag = "SPEEDUP";
									
			resourceChecker.performPurchaseActionWithPrice(cost, speedUpPriceType, transactionTag, false);


			
			SCTutorialManager tutorialManager = SCGameState.sharedGameState (true).getTutorialManager ();
			kTutorialStep step = (kTutorialStep)(SCGameState.sharedGameState (true).getUser ().getTutorialStep ());					
			// These tutorial steps are marked done after the purchase.
			if (step == kTutorialStep.kTutorialSpeedUpBreadAction || step == kTutorialStep.kTutorialSpeedUpMakerConsAction) {
				tutorialManager.setDone (step, 0.8f);
			}
			
			
			// The location is read before speeding up, so the nearest-crop search starts from this
			// patch.
			GridPoint objectLocation = selectedObject.getObjectLocation ();
			selectedObject.speedUpCurrentProcess ();
			
			SCGameState.sharedGameState (true).resumePosting ();
			
			if (selectedObject.getObjectType () == sc_kObjectType.sc_kObjectTypePatch) {
				GridPoint point = SCGameState.sharedGameState (true).getFarmManager ().getCurrentFarm ().getNearestGrowingCropModelPoint (objectLocation);
				// Both coordinates negative means there is no growing crop, so this patch's window
				// is just refreshed.
				if (point.x < 0 && point.y < 0) {
					populateUI (Vector3.zero, true);
				} else {
					// When a crop is still growing, it becomes the selected object, the camera
					// focuses on it and its window opens, allowing speed-ups in a chain.
					SCUIObject uiObject = SCMainController.sharedMainController (true).getGridController ().getUIObjectAtModelPoint (point);
					
					if (uiObject != null) {
						Debug.Log ("object not null");
						uiObject.setObjectTouchState (sc_kObjectTouchState.sc_kObjectTouchStateShowAttribute);
						SCMainController.sharedMainController (true).selectedObject_ = uiObject;
						FocusCameraOnItem.Instance.FocusCameraOnTarget (uiObject.transform.position, 400);
						SCMainController.sharedMainController (true).createAttributeWindow (uiObject.transform.position); 
					} else {
						populateUI (Vector3.zero, true);		
					}
				}
			} else if (specialObject) { //special 
				// Special objects close the window after the speed-up; other objects refresh it
				// and make sure it is visible.
				SCMainController.sharedMainController (true).removeAttributeWindow (false);
			} else {
				populateUI (Vector3.zero, true);
				
				AttributeWindowObject.SetActive (true);
			}
			
			SoundManager.sharedSoundManager (true).playSpeedUpEffect ();
			

		} else {
			SCMainController.sharedMainController (true).removeAttributeWindow (false);
		}
	}

	public void RewardedVideoButtonPressed()
	{	
		RewardedVideoAdManager.instance.ShowRewardedUnityAd ();
		// The ad result is checked one second later rather than right away.
		Invoke ("CheckRewardedVideoStatus", 1.0f);
	}
	public void CheckRewardedVideoStatus() {
		// Only a "Shown" result speeds up the process and refreshes the window. The result is
		// cleared either way, so an old value is not reused.
		if (RewardedVideoAdManager.videoResult == "Shown") {
			SCGameState.sharedGameState (true).stopPosting ();
			int remainigSeconds = SCUtil.getRemainingTime (speedUpStartTime, speedUpTotalTime);
			SCGameState.sharedGameState (true).resumePosting ();
			selectedObject.speedUpCurrentProcess ();
			populateUI (Vector3.zero, true);
		}
		RewardedVideoAdManager.videoResult = string.Empty;
	}


	public SCManipulationOperation getManipulationMenuItemForIndex (int index)
	{
				// Maps a cell index to the options the object supports, in the order inventory,
				// delete, rotate. With all three, indexes 0, 1 and 2 give inventory, delete and
				// rotate. With only delete and rotate, index 0 gives delete and index 1 gives
				// rotate.
				bool showInventoryOption = false;
				bool showDeleteOption = false;
				bool showRotateOption = false;
				SCUIObject obstructionObject = SCMainController.sharedMainController (true).proposedObject_;

				if (obstructionObject == null) {
						return null;
				}
		
				if (index == 0) {
						if (obstructionObject.getIsInventoryMovable ()) {
								showInventoryOption = true;
						} else if (obstructionObject.getIsDeletable ()) {
								showDeleteOption = true;
						} else if (obstructionObject.getIsRotatable ()) {
								showRotateOption = true;
						}
				} else if (index == 1) {
						if (obstructionObject.getIsDeletable () && obstructionObject.getIsInventoryMovable ()) {
								showDeleteOption = true;
						} else if (obstructionObject.getIsRotatable ()) {
								showRotateOption = true;
						}
				} else if (index == 2) {
						if (obstructionObject.getIsRotatable ()) {
								showRotateOption = true;
						}
				}

				SCManipulationOperation manOp = null;
				if (showInventoryOption) {
						// Each option takes the factory's current big window image, replaces any
						// SCOperation on it with a new SCManipulationOperation, and activates the
						// image and its cell background. It then moves the factory index on, so
						// the next option uses the next image.
						if (SCOperationFactory.Instance.BigWindowImages [SCOperationFactory.Instance.GetCurrentIndex ()].GetComponent <SCOperation> () != null)
								Destroy (SCOperationFactory.Instance.BigWindowImages [SCOperationFactory.Instance.GetCurrentIndex ()].GetComponent <SCOperation> ());
		
						SCManipulationOperation manipulationTemp = (SCManipulationOperation)SCOperationFactory.Instance.BigWindowImages [SCOperationFactory.Instance.GetCurrentIndex ()].AddComponent (typeof(SCManipulationOperation));
						SCOperationFactory.Instance.BigWindowImages [SCOperationFactory.Instance.GetCurrentIndex ()].SetActive (true); 
						SCOperationFactory.Instance.SetCellBG (SCOperationFactory.Instance.GetCurrentIndex (), true);
						manipulationTemp.Initialize ();
						SCManipulationOperation manOpInv = manipulationTemp.spriteWithImageR("inventory_n");
						SCOperationFactory.Instance.index++;
						manOp = manOpInv;
						manOp.setOperationType (sc_kManipulationType.sc_move);
				}
		
				if (showDeleteOption) {
						if (SCOperationFactory.Instance.BigWindowImages [SCOperationFactory.Instance.GetCurrentIndex ()].GetComponent <SCOperation> () != null)
								Destroy (SCOperationFactory.Instance.BigWindowImages [SCOperationFactory.Instance.GetCurrentIndex ()].GetComponent <SCOperation> ());
		
						SCManipulationOperation manipulationTemp = (SCManipulationOperation)SCOperationFactory.Instance.BigWindowImages [SCOperationFactory.Instance.GetCurrentIndex ()].AddComponent (typeof(SCManipulationOperation));
						SCOperationFactory.Instance.BigWindowImages [SCOperationFactory.Instance.GetCurrentIndex ()].SetActive (true);
						SCOperationFactory.Instance.SetCellBG (SCOperationFactory.Instance.GetCurrentIndex (), true);
						manipulationTemp.Initialize ();
						SCManipulationOperation manOpDel = manipulationTemp.spriteWithImageR("trash_n");
						SCOperationFactory.Instance.index++;
						manOp = manOpDel;
						manOp.setOperationType (sc_kManipulationType.sc_delete);
				}
		
				if (showRotateOption) {
						if (SCOperationFactory.Instance.BigWindowImages [SCOperationFactory.Instance.GetCurrentIndex ()].GetComponent <SCOperation> () != null)
								Destroy (SCOperationFactory.Instance.BigWindowImages [SCOperationFactory.Instance.GetCurrentIndex ()].GetComponent <SCOperation> ());
		
						SCManipulationOperation manipulationTemp = (SCManipulationOperation)SCOperationFactory.Instance.BigWindowImages [SCOperationFactory.Instance.GetCurrentIndex ()].AddComponent (typeof(SCManipulationOperation));
						SCOperationFactory.Instance.BigWindowImages [SCOperationFactory.Instance.GetCurrentIndex ()].SetActive (true);
						SCOperationFactory.Instance.SetCellBG (SCOperationFactory.Instance.GetCurrentIndex (), true);
						manipulationTemp.Initialize ();
						SCManipulationOperation manOpRot = manipulationTemp.spriteWithImageR("rotation_button_simple");
						SCOperationFactory.Instance.index++;
						manOp = manOpRot;
						manOp.setOperationType (sc_kManipulationType.sc_rotate);
				}

		if (manOp != null) {
			// Every manipulation option gets the collect action key.
			manOp.setKey (Constants.KEY_COLLECT_ACTION);
		}
		
				return manOp;
		}

	public void openDeleteObjectPopup ()
	{

		// The thumbnail comes from the proposed object's store key, and the object's borders are
		// removed before the confirmation appears.
		string thumbnailPath = SCUtil.getThumnailImagePath (SCMainController.sharedMainController (true).proposedObject_.modelObject_.getStoreKey ());
		Sprite sprite = SCUtil.LoadSprite (thumbnailPath);
		SCMainController.sharedMainController (true).proposedObject_.removeBorders ();
		SCDeleteObjectConfirm confirm = SCDeleteObjectConfirm.getInstance (sprite, SCMainController.sharedMainController (true).proposedObject_);
		SCGameState.sharedGameState (true).getPopUpManager ().addAndShowPopUp (confirm);
		//Popup shown 
		SCUIObject unremovedObject = SCMainController.sharedMainController (true).proposedObject_;
		SCMainController.sharedMainController (true).removeAttributeWindow (false);
		SCMainController.sharedMainController (true).proposedObject_ = unremovedObject;
	}

	private void removeOutputPanelSprites ()
	{
		// Each shown slot is reset and hidden, and the list is emptied. The pool in
		// outputSpriesList stays intact.
		for (int i = 0; i < outputSprites.Count; i ++) {
			outputSprites [i].Reset ();
			outputSprites [i].gameObject.SetActive (false);
		}
		outputSlotBuySprite.SetActive (false);
		outputSprites.Clear ();
	}

	private void renderOutputPanel (int unlockedSlots, bool canAddMoreSlots)
	{
		removeOutputPanelSprites ();
		outputPanelRect.gameObject.SetActive (true);
		// One unlocked slot belongs to mainOutputSprite, so only unlockedSlots − 1 pool entries
		// are shown. For example, 3 unlocked slots show 2 extra sprites, and 0 or 1 shows none.
		for (int i = 0; i < unlockedSlots - 1; i ++) {
			outputSprites.Add (outputSpriesList [i]);
			outputSpriesList [i].gameObject.SetActive (true);
		}
		if (canAddMoreSlots) {
			renderBuySlotButton ();
		} else {
			outputSlotBuySprite.SetActive (false);
		}

		if (outputOperations != null) {
			populateOutputSprites ();
		}
	}

	private void populateOutputSprites ()
	{
		int slotsAvailable = outputSprites.Count;
		// Operation 0 is skipped because it shows in mainOutputSprite. Operation i draws in
		// outputSprites[i-1] when that slot exists. For example, with 4 operations and 2 slots,
		// operation 3 is not drawn.
		for (int i = 1, cout_ = outputOperations.count (); i < cout_; i ++) {
			SCMakerOperationModel model = (SCMakerOperationModel)outputOperations.getValueAtIndex (i);
			string metaId = model.getMetaId ();
			if ((i - 1) < slotsAvailable) {
				SCOutputSprite outputSlot = outputSprites [i - 1];
				outputSlot.renderOutputItemTexture (metaId);
			}
		}
	}

	private void renderBuySlotButton ()
	{
		outputSlotBuySprite.SetActive (true);
		SCUIMaker maker = (SCUIMaker)selectedObject;
		// The next slot to buy sits at index getAvailableSlots. Missing slot info gives a price of
		// 0 with the coin icon.
		int idx = maker.getAvailableSlots ();
		SCVGSlotsInfo info = maker.getSlotInfoForIndex (idx);
		if (info != null) {
			slotPrice = info.getPrice ();
			slotPriceType = info.getPriceType ();
		} else {
			slotPrice = 0;
			slotPriceType = 2;
		}
	
		if (slotPriceType == 1) {
			outputSlotPriceIcon.sprite = SCUtil.LoadSprite ("Common/gem_icon");
		} else {
			outputSlotPriceIcon.sprite = SCUtil.LoadSprite ("Common/coin_icon");
		}
						
		outputSlotBuyPriceLabel.text = slotPrice.ToString ();
	}

	public void outputSlotBuyPressed ()
	{
		SCUIMaker maker = (SCUIMaker)selectedObject;
		SCResourceChecker resource = new SCResourceChecker (maker);

		// Posting is paused around the check, slot and charge, and resumePosting runs whether or
		// not the purchase succeeds.
		SCGameState.sharedGameState (true).stopPosting ();
		bool flag = resource.canPurchaseItemWithPrice (slotPrice, (kGPremiumItemType)slotPriceType);
		if (flag) {
			// The slot is added before the charge, and the window is then refreshed so the new
			// slot appears.
			maker.addSlot ();
			resource.performPurchaseActionWithPrice (slotPrice, (kGPremiumItemType)slotPriceType, "MAKERSLOTBUY", false);
			SoundManager.sharedSoundManager (true).playSpeedUpEffect ();
			populateUI (new Vector2 (0, 0), true);
		}
		SCGameState.sharedGameState (true).resumePosting ();
	}

	public void HideInformationBox ()
	{
		SCControlLayer.sharedControlLayer (true).hideInformationBox (false);
	}

	SCOutputSprite openOutputSprite;

	public void makerInputWindowAnimationOnCollision (string key)
	{
		int slotsAvailable = 0;
		
		// Picks the slot the next queued operation would fill: mainOutputSprite when there are no
		// operations, otherwise outputSprites[n-1] for n operations if that many slots are shown.
		// For example, 2 operations and 3 slots give outputSprites[1]. If there are more
		// operations than slots, nothing is highlighted.
		openOutputSprite = null;
		
		if (outputOperations != null) {
			slotsAvailable = outputOperations.count ();
		}
		
		if (slotsAvailable == 0) { 
			openOutputSprite=mainOutputSprite;
		}else if(slotsAvailable<=outputSprites.Count)
		{
			openOutputSprite = outputSprites[slotsAvailable-1] ;
		}
		
		if (openOutputSprite != null) {
			
			openOutputSprite.highlightOnCollision(key);
		}
		
	}

	
	public void resetHighlightOfOutputSprite(){
		// Only the sprite highlighted by the last collision is reset.
		if(openOutputSprite!=null)
			openOutputSprite.resetHighight();
	}

	public Vector3 getNonMakerSpeedupButtonPosition ()
	{
		// World position of the single-timer price label.
		return speedUpPriceLabel_ac.transform.position;
	}

	public Vector3 getMakerSpeedupButtonPosition ()
	{
		// World position of the maker speed-up button.
		return speedUpButton.transform.position;
	}

	// Update is called once per frame
	void Update ()
	{
		// Manipulation windows follow the selected object each frame, with its world position
		// converted into UI space.
		if (windowType == kAttributeWindowType.kManipulationWindow) {
			Vector3 objPos = SCMainController.sharedMainController (true).worldToUISpace (selectedObject.transform.position);
			AttributeWindowObject.transform.position = objPos;
		}
	}
	#endregion
}
