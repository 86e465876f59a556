/*
 * Runs the daily login prize wheel popup: getInstance builds the prize grid, and the spin button
 * either spins for free or, once the free spin is spent, starts an in-app purchase. Prizes are
 * stored in selectedItemsMap_ as "metaKey_count" strings whose keys become itemsForGrid_, and the
 * wheel slot that is landed on picks the prize from that same array. The prize is credited when
 * the wheel stops, and CollectReward then plays the effect and advances a spin counter kept in
 * PlayerPrefs. That counter decides when the free spin is used up and when removePopUp hides the
 * raccoon. Purchase results come back through the SCInAppOverlayDelegate callbacks and are told
 * apart by inAppType.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.InteropServices;
using System;

public class SCDailyLoginSpin : SCBasePopUp, SCInAppOverlayDelegate,SCCustomOfferDelegate {

	/// <summary>
	/// Set to the last object whose Awake ran, and returned by getInstance.
	/// </summary>
	private static SCDailyLoginSpin instance;
	/// <summary>
	/// When true, the spin button buys a new spin instead of spinning, the price label is shown and
	/// the button's pulse tween stays off.
	/// </summary>
	private bool freeBonusAchieved_=false;
	private SCRacoon parentRef_;
	private bool isRotating_;

	int numberOfObs_;
	int numberOfGems_;
	int numberOfGoods_;
	int rotationAngle_;
	/// <summary>
	/// Count and meta key of the last landed prize, parsed in rewardWithItem and used by
	/// showItemAddingEffect when the prize is collected.
	/// </summary>
	int rewardItemCount_;
	string rewardMetaKey_;

	/// <summary>
	/// Records which purchase is pending, so the shared success and failure callbacks know whether
	/// a new spin or the double bonus was bought.
	/// </summary>
	private kDailyLoginInAppType inAppType=kDailyLoginInAppType.inAppTypeNone;

	[SerializeField]
	private GameObject startMenu_;
	[SerializeField]
	private Button spinButton;
	[SerializeField]
	private Image backgroundSp_;
	[SerializeField]
	private Text startLabel_;
	[SerializeField]
	private Image startBtn_;
	[SerializeField]
	private Button closeBtn_;
	[SerializeField]
	private GameObject btnDoubleBonus_;
	[SerializeField]
	private Animator SpinWheelAnimator;
	[SerializeField]
	private Image colorBg_;
	[SerializeField]
	private Image arrowSp_;
	[SerializeField]
	private Image RewardeditemIcon_;
	[SerializeField]
	private Button RewardButton;
	/// <summary>
	/// Keys of selectedItemsMap_ in map order; index i is both the image in itemsNode_[i] and the
	/// prize for wheel slot i+1.
	/// </summary>
	private ELArray itemsForGrid_;
	private ELArray coinsForGrid_;
	[SerializeField]
	private Image[] itemsNode_;
	[SerializeField]
	private Text priceLbl_;
	[SerializeField]
	private Text lblDoubleBonus_;

	/// <summary>
	/// Each prize is stored under its own "metaKey_count" string, so a repeated prize overwrites
	/// its entry rather than adding another.
	/// </summary>
	private ELMap selectedItemsMap_;

	[SerializeField]
	private GameObject DoubleBonusDialog;

	/// <summary>
	/// Spins rewarded today, mirrored in PlayerPrefs under DAILY_SPIN_COUNT; set back to 0 after a
	/// spin is bought.
	/// </summary>
	int spinCountForTheDay;

	// Use this for initialization
	void Awake () {
		// The persisted daily spin counter is read back every time this object wakes, so the
		// count outlasts this load.
		spinCountForTheDay = UnityEngine.PlayerPrefs.GetInt ("DAILY_SPIN_COUNT", 0);
		instance = this;
	}

	/// <summary>
	/// Awake must have run first, since instance is only set there. Each call rebuilds the prize
	/// grid and rebinds the parent reference.
	/// </summary>
	public static SCDailyLoginSpin getInstance(SCRacoon _ref)
	{
		instance.loadItemsToGrid ();
		instance.parentRef_ = _ref;
		return instance;
	}

	private void hideDoubleSpinBtn()
	{
		showDoubleOfferBtns (false);
	}

	/// <summary>
	/// Called after the double bonus purchase succeeds. The user flag set here later keeps the
	/// double offer button hidden and makes the first reward count as the double spin.
	/// </summary>
	private void showDoubleInAppMsg()
	{
		SCGameState state = SCGameState.sharedGameState(true);
		state.stopPosting();
		state.getUser().setShowDoubleBonus(true);
		state.resumePosting();
		DoubleBonusDialog.SetActive (false);
		enableStartActionState ();
	}

	private void setStatesForLables()
	{
		Debug.Log ("Setting Labels");
		priceLbl_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR ("DAILY_LOGIN_BONUS_BUY");
		startLabel_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR("DAILY_LOGIN_BONUS_SPIN");
		lblDoubleBonus_.text = ELLocaleManager.EL_LOCAL_VALUE_CHAR (Constants.LOCALIZE_KEY_TEXT_CUSTOM_ITEM_TITLE_DOUBLE_OFFER);
		// The double offer button is shown only while the user has not bought it.
		showDoubleOfferBtns (!SCGameState.sharedGameState (true).getUser ().getShowDoubleBonus ());
	}

	private void showDoubleOfferBtns(bool shouldShow)
	{
		btnDoubleBonus_.SetActive (shouldShow);
	}
    
    /// <summary>
    /// Collects every product of store 3 in categories 1, 2, 3, 4 and 6 up to the user's level,
    /// each with weight 1.
    /// </summary>
    private ELMap getGoodsItemsForLevelR(int level) {
        int storeKey = 3;
        string categories = "[1,2,3,4,6]";
		return getProductProbMapForStoreAndCategoriesR(level, storeKey, categories, false);
    }

	/// <summary>
	/// Returns a fixed set of obstacle store keys, each with weight 1; the set is the same for
	/// every level.
	/// </summary>
	private ELMap getObstacleItemsMapForLevelR(int level) {

		ELMap retMap = new ELMap();
		string item1 = Constants.STRING_NUT_STORE_KEY;
		string item2 = Constants.STRING_TAPE_STORE_KEY;
		string item3 = Constants.STRING_NAIL_STORE_KEY;
		string item4 = Constants.STRING_SCREW_STORE_KEY;
		string item5 = Constants.STRING_TWO4_STORE_KEY;
		string item6 = Constants.STRING_PLYWOOD_STORE_KEY;
		string item7 = "3_5_2";
		string item8 = "3_5_1";

		retMap.setKeyValue(item7, new ELDouble(1));
		retMap.setKeyValue(item1, new ELDouble(1));
		retMap.setKeyValue(item7, new ELDouble(1));
		retMap.setKeyValue(item3, new ELDouble(1));
		retMap.setKeyValue(item2, new ELDouble(1));
		retMap.setKeyValue(item4, new ELDouble(1));
		retMap.setKeyValue(item6, new ELDouble(1));
		retMap.setKeyValue(item8, new ELDouble(1));
		retMap.setKeyValue(item5, new ELDouble(1));

		return retMap;
	}

	/// <summary>
	/// Adds one gem prize keyed "2_1_1_&lt;amount&gt;", so 5 gems gives "2_1_1_5"; the text after
	/// the last underscore is later parsed as the count.
	/// </summary>
	private void putGemsIntoSelectedMapR(int gemsAmount) {
		string prefix = "2_1_1";
		string unqiue_string = prefix + "_" + gemsAmount.ToString();
		selectedItemsMap_.setKeyValue(unqiue_string, new ELString(unqiue_string));

	}


	/// <summary>
	/// Adds one coin prize keyed "2_2_1_&lt;amount&gt;", with the amount taken from
	/// getRandomCoinsFor.
	/// </summary>
	private void putCoinsIntoSelectedMapR() {

		int correctCoinsAmount = getRandomCoinsFor();
        string prefix = "2_2_1";
        string unqiue_string = prefix + "_" + correctCoinsAmount.ToString();
        unqiue_string = prefix + "_" + correctCoinsAmount.ToString();
        selectedItemsMap_.setKeyValue(unqiue_string, new ELString(unqiue_string));
	}


    /// <summary>
    /// Returns null when categories does not parse to an array. Each category's products up to
    /// level are added with weight 1. Products whose version range excludes the bundled version are
    /// skipped, and so are the axe and dynamite keys when ignoreObstacle is set. Nonpositive store
    /// or category values are skipped.
    /// </summary>
    private ELMap getProductProbMapForStoreAndCategoriesR(int level, int storeKey, string categories, bool ignoreObstacle) {

        ELArray categoryArr = ELJsonUtil.createELArrayFromString(categories);
        if (categoryArr == null)
            return null;

        int catCount = categoryArr.count();
        ELMap retMap = new ELMap();

        for (int i = 0; i < catCount; i++) {

            int cat = categoryArr.getIntValueAtIndex(i, 0);
            if (storeKey <= 0 || cat <= 0)
                continue;

            VGCategory cObj = VGObject.getCategory(storeKey, cat);
            ELMapI cObjArr = cObj.getProductsTillLevelN(level);

            if (cObjArr != null) {

                ELArray prods = cObjArr.getAllValuesN();
                if (prods != null) {

                    for (int j = 0; j < prods.count(); j++) {

                        VGProduct prod = (VGProduct)prods.getValueAtIndex(j);
                        if (prod == null)
                            continue;

                        if (!SCUtil.doVersionExistsBetween(ELUtil.getBundledVersion(), prod.getMinVersion(), prod.getMaxVersion()))
                            continue;
                        if(ignoreObstacle)
                        {
                            string axeKey = SCGameConstants.sharedGameConstants(true).getTGAxeKey();
                            string dynamiteKey = SCGameConstants.sharedGameConstants(true).getTGDynamiteKey();

                            if (prod.getKey() != axeKey && prod.getKey() != dynamiteKey)
                            {
                                retMap.setKeyValue(prod.getKey(), new ELDouble(1.0f));
                            }
                        }
                        else
                        {
                            retMap.setKeyValue(prod.getKey(), new ELDouble(1.0f));
                        }
                    }
                }
            }
        } 
        return retMap;
    }

	private int getRandomCoinsFor()
	{
		int[] randValues = { 250, 500, 650 };
		int random = UnityEngine.Random.Range(0, 2);
		
		return randValues [random];
	}
	
	/// <summary>
	/// Does nothing until a prize map exists, leaving the previous itemsForGrid_ in place.
	/// </summary>
	private void loadGridObjectArray() {
		if (selectedItemsMap_ == null) {
			return;
		}
        itemsForGrid_ = selectedItemsMap_.getAllKeysN();
    }
    
	/// <summary>
	/// Expects itemsForGrid_ to hold at least as many entries as itemsNode_ has images.
	/// </summary>
	private void updateAllItemTextures() {
		Debug.Log ("Update all item textures");
		for(int i = 0; i < itemsNode_.Length ; i++)
		{
			string resultItem = itemsForGrid_.getStringValueAtIndex(i, string.Empty);
			changeTextureToItem(itemsNode_[i], resultItem);
		}
	}

	/// <summary>
	/// Draws up to requiredItems keys from inputMap by weight into selectedItemsMap_. Each key gets
	/// "_5" appended, so it is awarded as a count of 5. inputMap itself is changed, because drawn
	/// keys are deleted from it so they can't be drawn twice.
	/// </summary>
	private void getResultItemsMapR(ELMap inputMap, int requiredItems, bool addCoinsIfLess) {
		ELMap retMap = inputMap;
		if (retMap == null) {
			retMap = new ELMap ();
		}

		ELMap tempMap = new ELMap ();

		if (selectedItemsMap_ == null) {
			selectedItemsMap_ = new ELMap();
		}

		int items = retMap.count ();
		// With addCoinsIfLess set, a map holding no more than requiredItems keys first gets coin
		// prizes for the slots from its count up to requiredItems.
		if (items <= requiredItems && addCoinsIfLess) {
			float range1 = 0.0f;
			float range2 = 1.0f;
			int baseCoin = 0;
			SCVGDailyLoginBonus dObj = (SCVGDailyLoginBonus)VGObject.getObjectForKey(Constants.DAILY_LOGIN_ITEM_STORE_KEY);
			if (dObj != null) {
				range1 = (float)dObj.getCoinsMinRand();
				range2 = (float)dObj.getCoinsMaxRand();
				baseCoin = dObj.getCoinsBaseAmount();
			}

			string prefix = "2_2_1";
			for (int i = items; i < requiredItems; i++) {
				
				int randomCoins_ = 1;
				string unqiue_string = prefix + "_" + randomCoins_.ToString ();
				bool found = false;
				int counter = 5;
				// Makes up to 5 tries to find a coin amount not already in selectedItemsMap_;
				// after the fifth try, the last amount is used even if it repeats.
				do {
					randomCoins_ = getRandomCoinsFor ();
					unqiue_string = prefix + "_" + randomCoins_.ToString ();
					
					ELObject result_ = (ELObject)selectedItemsMap_.getValueForKey(unqiue_string);
					if(result_ == null)
					{
						found = true;
					}
					counter--;
				}
				while (found == false && counter > 0);

				tempMap.setKeyValue(unqiue_string, new ELDouble(1.0f));
				selectedItemsMap_.setKeyValue(unqiue_string, new ELString(unqiue_string));

			}
		}


		// Coin slots already filled count toward requiredItems, so the weighted draw starts after
		// them.
		int itemsLeft = tempMap.count ();
		int itemNeeded = requiredItems - itemsLeft;
		int totalRetries = 0;

		string uqChar = "5";

		for (int i = itemsLeft; i < requiredItems; i++) {

			totalRetries++;
			// An empty or "0" draw retries the same slot only while the total attempts stay below
			// the items still needed. For example, with 7 needed and none drawn yet, a miss on
			// attempt 1 retries; once the attempts reach the remaining need, the slot is given up.
			string prob_ = SCUtil.getByProbability (retMap);
			if (prob_ == string.Empty || prob_ == "0") {

				i = ((totalRetries < itemNeeded) ? (i - 1) : i);
			} else {
				string unqiue_string = prob_ + "_" + uqChar;
				selectedItemsMap_.setKeyValue(unqiue_string, new ELString(unqiue_string));
				retMap.deleteValueForKey(prob_);
				itemNeeded--;
			}
		}

	}
	/// <summary>
	/// Goods, obstacles, one coin prize and one gem prize are drawn into selectedItemsMap_, its
	/// keys become the grid, the images are refreshed and the controls are re-enabled.
	/// </summary>
	public void loadItemsToGrid()
	{
		canRemove = false;
		closeBtn_.enabled = true;
		// Counts of obstacle and goods prizes to draw; numberOfGems_ is the amount inside the
		// single gem prize, not a number of prizes.
		numberOfObs_ = 8;
		numberOfGems_ = 5;
		numberOfGoods_ = 7;
		populateSelectedItems ();

		loadGridObjectArray ();

        updateAllItemTextures();
		enableStartActionState ();
		showCloseBtn (true);
	}


	private void populateSelectedItems()
	{
		int level_ = SCGameState.sharedGameState (true).getUser ().getLevel ();
        ELMap goodsItemsForLevel = getGoodsItemsForLevelR(level_);
		getResultItemsMapR(goodsItemsForLevel, numberOfGoods_, false);

		ELMap obstacleItemsForLevel = getObstacleItemsMapForLevelR(level_);
		getResultItemsMapR (obstacleItemsForLevel,numberOfObs_, false);

		putCoinsIntoSelectedMapR ();
		putGemsIntoSelectedMapR (numberOfGems_);

    }

	/// <summary>
	/// Unlocks removal and the spin and close buttons, and reapplies the labels and the double
	/// offer button's visibility.
	/// </summary>
	private void enableStartActionState()
	{
		Debug.Log ("Enable Start Action State");
		setStatesForLables ();
		canRemove = true;
		spinButton.enabled = true;
		startLabel_.gameObject.SetActive(true);
		closeBtn_.enabled = true;
		priceLbl_.gameObject.SetActive(freeBonusAchieved_);
		if(!freeBonusAchieved_)
			spinButton.GetComponent<TweenScale> ().enabled = true;
	}

	/// <summary>
	/// Locks removal and both buttons while a spin runs.
	/// </summary>
	private void disbleStartActionState()
	{
		Debug.Log ("Disable Start action state");
		canRemove = false;
		closeBtn_.enabled = false;
		spinButton.enabled = false;
		priceLbl_.gameObject.SetActive(freeBonusAchieved_);
	}

	/// <summary>
	/// Hides the daily login raccoon only once today's spin count reaches the limit: 2 if the
	/// double spin was awarded, otherwise 1.
	/// </summary>
	public override void removePopUp()
	{
		if (SCGameState.sharedGameState (true).getDailyLoginManager ().getIsDoubleSpinAwarded ()) {
			if(spinCountForTheDay == 2)
			{
				SCMainController.sharedMainController(true).HideDailyLoginRacoon();
			}
		}
		else {
			if(spinCountForTheDay == 1)
			{
				SCMainController.sharedMainController(true).HideDailyLoginRacoon();
			}
		}

		SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp (true);
		if (VGGameConfig.sharedInstance().isGreenAcresReskin())
		{
			SCMainController.sharedMainController(true).checkToAddDailyLoginRaccon();
		}
	}

	public void DoubleBonusClicked()
	{
		DoubleBonusDialog.SetActive (true);
	}

	public void CloseDoubleBonusDialog()
	{
		DoubleBonusDialog.SetActive (false);
	}
	
	private void closePopUpClicked()
	{
		SCGameState.sharedGameState(true).getPopUpManager().removeCurrentPopUp(true);
		SoundManager.sharedSoundManager(true).playCancelEffect();
	}

	private void doubleBonusClicked()
	{

	}
	
	/// <summary>
	/// Bound to the spin button: locks the controls, then either spins or starts the spin purchase,
	/// depending on freeBonusAchieved_.
	/// </summary>
	public void startAction()
    {

        SoundManager.sharedSoundManager(true).playButtonTapMusic();
        disbleStartActionState ();
		startSpinning ();
	}

	private void startArrowAnimation(bool isPlayOn)
	{
		if (isPlayOn) {
			Debug.Log ("start Animation");
			SpinWheelAnimator.Play ("");
		} else {
			SpinWheelAnimator.StopPlayback();
			Debug.Log("stop Animation");
		}
	}

	private void showCloseBtn(bool sShow)
	{
		closeBtn_.gameObject.SetActive (sShow);
	}
		
	private int getRandomRotationAngle()
	{
		int[] allowedRangeArray = {1085, 1425, 1765, 2465, 1000, 1325, 2025, 1645, 1255, 2285, 1185, 1525, 1865, 2205};

		int rand = UnityEngine.Random.Range(0,13);
		rotationAngle_ = allowedRangeArray[rand];

		return rotationAngle_;
	}

	/// <summary>
	/// The button's pulse tween is stopped and its scale is tweened back to 1 over 0.1 s.
	/// </summary>
	private void startSpinning()
	{
		spinButton.GetComponent<TweenScale>().enabled = false;
		iTween.ScaleTo(spinButton.gameObject, iTween.Hash("scale", Vector3.one,"time", 0.1f,"easetype", iTween.EaseType.linear, "islocal", true));

        if (!freeBonusAchieved_)
        {
			showDoubleOfferBtns(false);

			int angle = getRandomRotationAngle();
			float time = 3.0f;
            if (angle > 1500 && angle < 1700)
            {
                time = 4.0f;
            }
            else if (time > 1700)
            {
                time = 5.0f;
            }

            this.isRotating_ = true;

			startArrowAnimation (true);

			StartCoroutine(SpinColouredWheel());

        }
		else
		{
			//Put in app
			purchaseSpinInApp();
		}
	}

	/// <summary>
	/// Spins colorBg_ in 80 steps, 0.1 s apart, adding the step values 800, 790 and so on down to
	/// 10 to the current rotation's z component. It then lands on a random slot item_ with that
	/// slot's own final angle and duration, and slots 6 to 11 first turn to -140 over 3.5 s. After
	/// the final tween, slot item_ awards grid entry item_ - 1; for example, slot 3 ends at -50
	/// after 2 s and awards entry 2.
	/// </summary>
	IEnumerator SpinColouredWheel()
	{
		float rotations = 800;
		float speed = 0.1f;
		while (rotations > 1)
		{
			yield return new WaitForSeconds (0.1f);
			LeanTween.rotate (colorBg_.gameObject, new Vector3 (colorBg_.transform.rotation.x, colorBg_.transform.rotation.y, colorBg_.transform.rotation.z + rotations), speed);
			rotations -= 10;
		}

		int item_ = UnityEngine.Random.Range (1, 12);

		switch (item_) {
		case 1:
			rotations = -110;
			speed = 3;
			break;
		case 2:
			rotations = -80;
			speed = 2.5f;
			break;
		case 3:
			rotations = -50;
			speed = 2;
			break;
		case 4:
			rotations = -20;
			speed = 1.5f;
			break;
		case 5:
			rotations = -350;
			speed = 1;
			break;
		case 6:
			rotations = -320;
			LeanTween.rotate (colorBg_.gameObject, new Vector3 (colorBg_.transform.rotation.x, colorBg_.transform.rotation.y, -140f), 3.5f);
			yield return new WaitForSeconds (3.5f);
			speed = 3.5f;
			break;
		case 7:
			rotations = -290;
			LeanTween.rotate (colorBg_.gameObject, new Vector3 (colorBg_.transform.rotation.x, colorBg_.transform.rotation.y, -140f), 3.5f);
			yield return new WaitForSeconds (3.5f);
			speed = 3;
			break;
		case 8:
			rotations = -260;
			LeanTween.rotate (colorBg_.gameObject, new Vector3 (colorBg_.transform.rotation.x, colorBg_.transform.rotation.y, -140f), 3.5f);
			yield return new WaitForSeconds (3.5f);
			speed = 2.5f;
			break;
		case 9:
			rotations = -230;
			LeanTween.rotate (colorBg_.gameObject, new Vector3 (colorBg_.transform.rotation.x, colorBg_.transform.rotation.y, -140f), 3.5f);
			yield return new WaitForSeconds (3.5f);
			speed = 2;
			break;
		case 10:
			rotations = -200;
			LeanTween.rotate (colorBg_.gameObject, new Vector3 (colorBg_.transform.rotation.x, colorBg_.transform.rotation.y, -140f), 3.5f);
			yield return new WaitForSeconds (3.5f);
			speed = 1.5f;
			break;
		case 11:
			rotations = -170;
			LeanTween.rotate (colorBg_.gameObject, new Vector3 (colorBg_.transform.rotation.x, colorBg_.transform.rotation.y, -140f), 3.5f);
			yield return new WaitForSeconds (3.5f);
			speed = 1;
			break;
		case 12:
			rotations = -140;
			speed = 2.5f;
			break;

		}
		LeanTween.rotate (colorBg_.gameObject, new Vector3 (colorBg_.transform.rotation.x, colorBg_.transform.rotation.y, rotations), speed);

		yield return new WaitForSeconds (speed);
		checkAndAwardDailyBonus (item_ - 1);
	}

	/// <summary>
	/// Buys the daily login bundle with inAppType set to NewTurn, and re-enables the close button
	/// while the purchase runs.
	/// </summary>
	private void purchaseSpinInApp()
	{
		closeBtn_.enabled = true;
		SCDailyLoginManager manager = SCGameState.sharedGameState(true).getDailyLoginManager();
		string id = manager.getDailyLoginBundleID();
		inAppType = kDailyLoginInAppType.inAppTypeNewTurn;
		
		SCInAppOverlay.sharedInstance().buyItem(id, this);		
	}

	/// <summary>
	/// Buys the double offer bundle; on success, showDoubleInAppMsg sets the user's double bonus
	/// flag.
	/// </summary>
	public void btnBuyOfferPressed()
	{
		SoundManager.sharedSoundManager(true).playButtonTapMusic();
		SCDailyLoginManager manager = SCGameState.sharedGameState(true).getDailyLoginManager();
		string id = manager.getDoubleOfferBundleId();
		inAppType = kDailyLoginInAppType.inAppTypeDoubleBounus;
		SCInAppOverlay.sharedInstance().buyItem(id, this);
	}

	/// <summary>
	/// Credits the prize right away through rewardWithItem; an index with no grid entry awards
	/// nothing.
	/// </summary>
	private void checkAndAwardDailyBonus(int item_index)
	{
		showDoubleOfferBtns (!SCGameState.sharedGameState (true).getUser ().getShowDoubleBonus ());

		Debug.Log ("item index " + item_index);
		string resultItemToReward = itemsForGrid_.getStringValueAtIndex(item_index, string.Empty);
		Debug.Log ("meta key " + resultItemToReward);
		if (!string.IsNullOrEmpty (resultItemToReward)) {
			SoundManager.sharedSoundManager(true).playStorageUpgradeEffect();
			RewardeditemIcon_.transform.localScale = Vector3.one;
			RewardeditemIcon_.GetComponent<TweenScale>().enabled = true;
			rewardWithItem(resultItemToReward);
		}
	}

	/// <summary>
	/// Splits storeKey at its last underscore, so "2_2_1_500" gives meta key "2_2_1" and count 500.
	/// A key with no underscore gives an empty meta key and returns before anything is credited.
	/// The item is credited first, and the icon and collect button appear only when the meta key
	/// names a VGItem.
	/// </summary>
	private void rewardWithItem(string storeKey)
	{
		int index = storeKey.LastIndexOf("_");
		
		if (index < 0)
			index = 0;
		
		rewardMetaKey_ = storeKey.Substring(0, index);
		string itemCount = storeKey.Substring(index + 1);
		
		
		if (rewardMetaKey_ == string.Empty) {
			SCGameState.sharedGameState(true).resumePosting();
			return;
		}
		
		rewardItemCount_ = int.Parse(itemCount);
		
		SCGameState.sharedGameState(true).stopPosting(); 
		
		addItemToUserState (rewardMetaKey_, rewardItemCount_);
		
		SCGameState.sharedGameState(true).resumePosting();
		
		VGItem itemObj = (VGItem)VGObject.getObjectForKey(rewardMetaKey_);
		
		if (itemObj != null) {
			string imagePath_;
			if (rewardMetaKey_.CompareTo ("2_1_1") == 0) {
				imagePath_ = "Common/gem_icon";
			} else if (rewardMetaKey_.CompareTo ("2_2_1") == 0) {
				imagePath_ = "Common/coin_icon";
			} else {
				imagePath_ = SCUtil.getThumnailImagePath (rewardMetaKey_);
			}
			RewardeditemIcon_.sprite = SCUtil.LoadSprite (imagePath_);
			RewardButton.gameObject.SetActive(true);
		}
		showParticleEffect();
	}

	private void showParticleEffect()
	{
	}
	
	/// <summary>
	/// Gems and coins are shown as bezier stars using the stored count; any other item uses the
	/// storage wrapper animation.
	/// </summary>
	private void showItemAddingEffect(Vector2 position)
	{
		if (rewardMetaKey_ == "2_1_1")
		{
			SCBezierEffectControlLayer bzLayer = new GameObject().AddComponent<SCBezierEffectControlLayer>();
			bzLayer.createBezierStars(position, rewardItemCount_, kBezierEffectType.kBezierEffectTypeBuck, "Common/gem_icon", 0.2f);
		}
		else if (rewardMetaKey_ == "2_2_1")
		{
			SCBezierEffectControlLayer bzLayer = new GameObject().AddComponent<SCBezierEffectControlLayer>();
			bzLayer.createBezierStars(position, rewardItemCount_, kBezierEffectType.kBezierEffectTypeCoin, "Common/coin_icon", 0.2f);
		}
		else
		{
			SCCentralStorageWrapper.sharedStorageWrapper(true).playAnimation(rewardMetaKey_, rewardItemCount_, position, true, 0.2f,true);
		}
	}

	/// <summary>
	/// Called on collect. It bumps the persisted spin count and, once the count reaches the day's
	/// limit (2 with the double spin, otherwise 1), takes freeBonusAchieved_ from the manager, so
	/// an availed free bonus turns the next press into a purchase.
	/// </summary>
	private	void setUIAfterReward()
	{
		spinCountForTheDay = UnityEngine.PlayerPrefs.GetInt ("DAILY_SPIN_COUNT");
		spinCountForTheDay ++;
		UnityEngine.PlayerPrefs.SetInt ("DAILY_SPIN_COUNT", spinCountForTheDay);
		if (SCGameState.sharedGameState(true).getDailyLoginManager ().getIsDoubleSpinAwarded())
		{
			if(spinCountForTheDay == 2)
			{
				freeBonusAchieved_ = SCGameState.sharedGameState (true).getDailyLoginManager ().GetIsFreeBonusAvailed ();
			}
		}
		else {
			if (spinCountForTheDay == 1)
			{
				freeBonusAchieved_ = SCGameState.sharedGameState (true).getDailyLoginManager ().GetIsFreeBonusAvailed ();
			}
		}
		RewardButton.gameObject.SetActive(false);
		enableStartActionState ();
	}
	/// <summary>
	/// Gems and coins go through updateAndLogCurrency; any other item goes into central storage. If
	/// the user bought the double bonus and it has not been awarded yet, this reward only marks the
	/// double spin as awarded. Otherwise the server time is recorded as the use time, the free
	/// bonus is marked availed and the daily login quest action runs. With the double bonus, the
	/// first spin therefore sets the flag and the second records the use.
	/// </summary>
	private void addItemToUserState(string rewardMetaKey, int rewardItemCount)
	{
		if (rewardMetaKey == "2_1_1") {
			SCMainController.sharedMainController(true).updateAndLogCurrency(rewardItemCount,kGArithmaticOperationType.kGArithmaticAdd,kGPremiumItemType.kItemGem,"DAILYLOGIN" , string.Empty);
		} else if (rewardMetaKey == "2_2_1") {
			SCMainController.sharedMainController(true).updateAndLogCurrency(rewardItemCount, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemCoin, "DAILYLOGIN", string.Empty);
		} else {
			SCCentralStorageWrapper.sharedStorageWrapper (true).addItem (rewardMetaKey, rewardItemCount, new Vector2(0f, 0f), false, 1f);
		}

		SCGameState state = SCGameState.sharedGameState(true);

		bool showDouble_ = state.getUser().getShowDoubleBonus();
		bool showResultMsg_ = true;
		bool isDoubleSpinAwarded = state.getDailyLoginManager().getIsDoubleSpinAwarded();

		if (showDouble_ && !isDoubleSpinAwarded)
		{
			showResultMsg_ = false;
			state.getDailyLoginManager().setIsDoubleSpinAwarded(true);
		}

		if (showResultMsg_) {
			ulong time_ = (ulong)VGGameLoader.sharedInstance ().getServerTime ();
			state.getUserStats ().setDailyLoginUseTime (time_);
			state.getDailyLoginManager ().SetIsFreeBonusAvailed (true);
			SCQuestManager qManager = state.getQuestManager();
			qManager.performQuestAction(sc_kQuestAction.sc_kQuestActionDailyLoginBonus, Constants.KEY_COLLECT_ACTION, 1);
		}


	}

	/// <summary>
	/// Sets sp to the item's sprite from its "metaKey_count" key. The count goes into a local that
	/// hides the rewardItemCount_ field, so drawing the grid leaves the pending reward untouched;
	/// only a gem key with isItemAwarded set credits currency here.
	/// </summary>
	private void changeTextureToItem(Image sp, string resultItemToReward, bool isItemAwarded = false)
	{

		int index = resultItemToReward.LastIndexOf("_");
		
		if (index < 0)
			index = 0;
		
		string rewardMetaKey = resultItemToReward.Substring(0, index);
		string itemCount = resultItemToReward.Substring(index + 1);
		
		int rewardItemCount_ = int.Parse(itemCount);

		bool gemOrCoin_ = false;
		if (rewardMetaKey.CompareTo ("2_1_1") == 0) {
			gemOrCoin_ = true;
			sp.sprite = SCUtil.LoadSprite ("Common/gem_icon");
			
			if (isItemAwarded) {
				SCMainController.sharedMainController (true).updateAndLogCurrency (rewardItemCount_, kGArithmaticOperationType.kGArithmaticAdd, kGPremiumItemType.kItemGem, "DAILYLOGIN", string.Empty);
			}
		} else if (rewardMetaKey.CompareTo ("2_2_1") == 0) {
			gemOrCoin_ = true;
			sp.sprite = SCUtil.LoadSprite ("Common/coin_icon");
		} else {
			string imagePath_ = SCUtil.getThumnailImagePath (rewardMetaKey);
			sp.sprite = SCUtil.LoadSprite (imagePath_);
		}
	}

	/// <summary>
	/// Swaps each slot i with a random slot from i onward, picked by
	/// SCUtil.getRandomNumberInRange(0, remaining - 1, 123) plus i.
	/// </summary>
	private void shuffleItemsArray()
	{
		if (itemsForGrid_ == null)
			return;
		
		int totalItems_ = itemsForGrid_.count ();
		
		for (int i = 0; i < totalItems_; ++i) {
			
			int remainingItems_ = totalItems_ - i;
			
			int replaceIndex_ = SCUtil.getRandomNumberInRange(0, remainingItems_ - 1, 123) + i;
			
			ELObject firstItem = itemsForGrid_.getValueAtIndex (i);
			ELObject secondItem = itemsForGrid_.getValueAtIndex (replaceIndex_);
			
			itemsForGrid_.replaceValueAtIndex (i, secondItem);
			itemsForGrid_.replaceValueAtIndex (replaceIndex_, firstItem);
			
		}
	}

	/// <summary>
	/// Bound to the reward button: plays the add effect from the button's position for the prize
	/// that rewardWithItem already credited, then advances the spin count and unlocks the controls.
	/// </summary>
	public void CollectReward()
	{
		RewardeditemIcon_.GetComponent<TweenScale>().enabled = false;
		SoundManager.sharedSoundManager(true).playTruckCollectEffect ();
		showItemAddingEffect (RewardButton.transform.position);
		setUIAfterReward ();
	}
	
	/// <summary>
	/// A failed new spin purchase keeps freeBonusAchieved_ true, so the button still offers the
	/// purchase; the controls are unlocked in either case.
	/// </summary>
	private void inAppFailedForIdentifier()
	{
		Debug.Log ("In app failed");
		if (inAppType == kDailyLoginInAppType.inAppTypeNewTurn)
		{
			freeBonusAchieved_ = true;	
		}

		canRemove = true;
		enableStartActionState ();
	}

	private void inAppPurchaseSuccessForIdentifier()
	{
		inAppSuccessForIdentifier ();
	}
	
	/// <summary>
	/// A bought spin clears the availed flag and resets the spin count to 0 both in memory and in
	/// PlayerPrefs, so the next press spins for free. A bought double bonus goes to
	/// showDoubleInAppMsg, and the overlay delegate is cleared in both cases.
	/// </summary>
	private void inAppSuccessForIdentifier()
	{
		canRemove = true;
		freeBonusAchieved_ = false;
		if (inAppType == kDailyLoginInAppType.inAppTypeNewTurn)
		{
			enableStartActionState ();
			SCGameState.sharedGameState(true).getDailyLoginManager().SetIsFreeBonusAvailed(false);
			UnityEngine.PlayerPrefs.SetInt ("DAILY_SPIN_COUNT", 0);
			spinCountForTheDay = 0;
		}
		else if (inAppType == kDailyLoginInAppType.inAppTypeDoubleBounus)
		{
			showDoubleInAppMsg ();
		}
		
		SCInAppOverlay.sharedInstance().setDelegateNil();
	}
	
	public void inAppRestoreFailed()
	{
	}
	
	
	public void inAppRestoreSuccess()
	{
	}
	
	void SCInAppOverlayDelegate.inAppFailedForIdentifier()
	{
		inAppFailedForIdentifier();
	}
	
	void SCInAppOverlayDelegate.inAppSuccessForIdentifier()
	{
	}
	
	void SCInAppOverlayDelegate.inAppPurchaseSuccessForIdentifier()
	{
	}
	
	/// <summary>
	/// Success for either purchase is handled from this callback.
	/// </summary>
	void SCInAppOverlayDelegate.inAppSuccessForIdentifierBeforeForcePost()
	{
		inAppSuccessForIdentifier ();
	}
	
}
