/*
 * Drives one tree on the farm grid: it loads the tree's animated prefab, plays the animation
 * matching the SCTrees model's state, and re-checks that state on a coroutine timer while the tree
 * grows. Clicks and tool collisions go through the model to collect fruit or remove a withered
 * tree. Removal happens in two steps: removeWitheredTree reserves a tool and starts the animation,
 * then completedAnimationSequenceNamed, called back by SCTreeUI, consumes the tool and deletes the
 * tree from storage, grid and farm. An eight-point polygon built from the meta model's points
 * gives the tree's outline.
 */
using UnityEngine;
using System.Collections;

public class SCUITree : SCUIObject
{	
	string path;
	private SCTreeUI animatedTree_;
	private SCPolygon polygonShap_;
	private sc_kTreeState currentState_;
	private SCTreeRevivalNotifier treeNotifier_;
	private sc_kHelpType helpStatus_;

	/// <summary>
	/// Handle of the single pending cropTimer tick. displayTree stops any earlier tick before
	/// storing a new handle, so growth checks never stack.
	/// </summary>
	private Coroutine fruitTreeOperationCoroutine;
	bool updateNotification_;

	/// <summary>
	/// Passes a z-index offset of 5041 to the base, then sets the same defaults as Initialize.
	/// genratePolygon needs the model already stored by the base constructor.
	/// </summary>
	public SCUITree(SCTrees tree, Vector2 position) :
		base(tree, position, 5041)
	{
		isCcbi_ = true;
		treeNotifier_ = null;
		animatedTree_ = null;
		polygonShap_ = null;
		path = string.Empty;
		helpStatus_ = sc_kHelpType.sc_kHelpTypeNone;
		currentState_ = sc_kTreeState.sc_kTreeStateGrowing;
		updateNotification_ = false;
		genratePolygon();
	}

	/// <summary>
	/// The base call must come first, since genratePolygon reads modelObject_ and the transform
	/// position that the base sets up.
	/// </summary>
	public override void Initialize(SCObject pModelObject, Vector2 position, int ZIndexOffset = 5041)
	{	
		//Doing base initialization inside the Object
		base.Initialize(pModelObject, position, ZIndexOffset);

		isCcbi_ = true;
		treeNotifier_ = null;
		animatedTree_ = null;
		polygonShap_ = null;
		path = string.Empty;
		helpStatus_ = sc_kHelpType.sc_kHelpTypeNone;
		currentState_ = sc_kTreeState.sc_kTreeStateGrowing;
		updateNotification_ = false;

		//Generating the polygon for the object
		genratePolygon();
	}
	
	public override string getObjectName()
	{
		return modelObject_.getVGObject().getName();
	}
		
	void displayWeitheredImage()
	{
		string animationName = Constants.WITHERED_ANIMATION;
		if(animatedTree_ != null)
		{
			animatedTree_.changeState(animationName);
		}		
	}
	
	void createTreeAnimation()
	{
		// path must already hold the tree's resource folder; replaceImagewithCCbi fills it before
		// calling here.
		string tempPath = path + "tree";
		GameObject gameObj = SCUtil.LoadGameObject(tempPath);
		// When the prefab is missing, the static sprite stays visible and animatedTree_ stays
		// null, so later animation requests are skipped.
		if(gameObj == null)
		{
			return;
		}
		//Hide my sprite
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		spriteRenderer.enabled = false;

		GameObject obj = (GameObject)GameObject.Instantiate(gameObj);
		// Passing false keeps the prefab's local transform, so the zeroed local position places it
		// on the tree's own origin.
		obj.transform.SetParent(transform, false);
		obj.transform.localPosition = Vector3.zero;
		animatedTree_ = obj.GetComponentInChildren<SCTreeUI>();
		if(animatedTree_ == null)
		{
			return;
		}
		// Registering as delegate routes animation-end events back into
		// completedAnimationSequenceNamed.
		animatedTree_.setDelegate(this);
		isCcbi_ = true;

	}

	void unscheduleSelectors()
	{
	}

	public override void replaceImagewithCCbi(bool isNewGeneration)
	{
		// A new generation restarts the growth clock from the server time, so remaining time is
		// measured from now.
		if(isNewGeneration)
		{
			long currentTimeStamp = VGGameLoader.sharedInstance().getServerTime();
			SCTrees treeObject = (SCTrees)modelObject_;
			treeObject.setHarvestTime (currentTimeStamp);
		}

		SCTrees tree = (SCTrees)modelObject_;
		sc_kTreeState oldState = tree.getState();
		// The resource folder path is resolved once and reused; the animation is likewise created
		// only on the first call.
		if(path.CompareTo(string.Empty) == 0)
		{
			path = SCUtil.getResourceFolderPath(((SCTrees)modelObject_).getVGObject(), kGResourceType.kGResourceTypeZip);
		}
		if(animatedTree_ == null)
		{
			createTreeAnimation();
		}
		// Passing true plays the state's animation and, for a growing tree, schedules the next
		// growth check.
		displayTree(true);
		updateOrientationOnLoad (modelObject_.getOrientation ());
	}
	
	/// <summary>
	/// Maps the model's state to an animation name. Any other state, such as removing, yields null,
	/// which callers treat as nothing to play.
	/// </summary>
	string getAnimationState()
	{
		string state = null;
		SCTrees tree = (SCTrees)modelObject_;
		switch(tree.getState())
		{
		case sc_kTreeState.sc_kTreeStateWithered:
			state = Constants.WITHERED_ANIMATION;
			break;
		case sc_kTreeState.sc_kTreeStateGrowing:
			state = Constants.GROWING_ANIMATION;
			break;
		case sc_kTreeState.sc_kTreeStateFullyGrown:
			state = Constants.GROWN_ANIMATION;
			break;
		case sc_kTreeState.sc_kTreeStateCollectingFruits:
			Debug.Log("collecting fruits");
			state = Constants.COLLECTING_FRUITS_ANIMATION;
			break;
		default:
			break;
		}
		return state;
	}

	void DisplayCollectFruitAnim()
	{
		string state = Constants.COLLECTING_FRUITS_ANIMATION;
		resetTreeState(state, true);
	}

	bool collectFruits()
	{
		// The model decides from the tree's world position whether collection succeeds; the
		// collecting animation plays only on success.
		bool result = ((SCTrees)modelObject_).collectFruits ((Vector2)(this.transform.position));
		if (result) {
			DisplayCollectFruitAnim ();
		}
		return result;
	}
	
	/// <summary>
	/// Each tick waits dt seconds and redraws. While the tree is still growing, displayTree
	/// schedules the next tick; once it is fully grown, the stored handle is cleared and no further
	/// tick is scheduled.
	/// </summary>
	IEnumerator cropTimer(float dt)
	{
		yield return new WaitForSeconds(dt);
		if (((SCTrees)modelObject_).getState() == sc_kTreeState.sc_kTreeStateFullyGrown) {
			UnscheduleFruitOperationCoroutine ();
		}
		displayTree(true);
	}

	void UnscheduleFruitOperationCoroutine() {
		// Stopping and nulling together keep the handle from pointing at a stopped coroutine.
		if (fruitTreeOperationCoroutine != null) {
			StopCoroutine (fruitTreeOperationCoroutine);
			fruitTreeOperationCoroutine = null;
		}
	}
	
	//Handling Collisions     
	public kGOperationCollisionResult handleCollisionOnObject(string key)
	{
		// Order matters. The collect key on a fully grown tree collects, and returns resource
		// overflow when the model refuses. Any key on a tree that isn't withered fails. On a
		// withered tree the two revival keys finish at once, and any other non-collect key tries
		// removal. The collect key on a withered tree reaches the final fail.
		if (key.CompareTo(Constants.KEY_COLLECT_ACTION) == 0 && ((SCTrees)modelObject_).getState() == sc_kTreeState.sc_kTreeStateFullyGrown)
		{
			if (collectFruits()) {
				return kGOperationCollisionResult.kCollisionSuccess;
			} else {
				return kGOperationCollisionResult.kCollisionResourceOverFlow;
			}
		}
		else if(((SCTrees)modelObject_).getState() != sc_kTreeState.sc_kTreeStateWithered)
		{
			return kGOperationCollisionResult.kCollisionFail;
		}
		
		if(key.CompareTo("revival_request") == 0)
		{
			SCTreeRevivalManager manager = SCGameState.sharedGameState(true).getTreeRevivalManager();
			SCTreeRevival model = null;
			return kGOperationCollisionResult.kCollisionDone;
		}
		else if(key.CompareTo("revival_announcement") == 0)
		{
			return kGOperationCollisionResult.kCollisionDone;
		}
		else if (key.CompareTo(Constants.KEY_COLLECT_ACTION) != 0 && ((SCTrees)modelObject_).getState() == sc_kTreeState.sc_kTreeStateWithered)
		{
			// Failure here means too few tools, and removeWitheredTree has already opened the
			// resource checker.
			if(removeWitheredTree()) {
				return kGOperationCollisionResult.kCollisionSuccess;
			} else {
				return kGOperationCollisionResult.kCollisionResourceLow;
			}
		}

		return kGOperationCollisionResult.kCollisionFail;
	}
	
	void  postMessageOnFacebookWall(float dt) {

	}
	
	/// <summary>
	/// Reserves one tool and starts the removal animation; the tool itself is consumed only when
	/// that animation ends. For key "3_5_2" the consumed-axe count tracks tools reserved by
	/// removals still animating. Owning 2 with 1 reserved leaves 1, so the count rises to 2 and
	/// removal starts; owning 1 with 1 reserved leaves 0 and fails.
	/// </summary>
	bool removeWitheredTree()
	{
		SCVGTreeProduct metaModel = (SCVGTreeProduct)modelObject_.getVGObject();
		string witheredOperation = metaModel.getWitheredOperation().getKey();
		int ownedCount = SCCentralStorageWrapper.sharedStorageWrapper(true).getCountForKey(witheredOperation);
		int usedCount = 0;
		if(witheredOperation.CompareTo("3_5_2") == 0)
		{
			usedCount = SCGameState.sharedGameState(true).getConsumedAxeCount();
		}

		if((ownedCount - usedCount) > 0)
		{
			if(witheredOperation.CompareTo("3_5_2") == 0)
			{
				SCGameState.sharedGameState(true).setConsumedAxeCount(++usedCount);
			}
			resetTreeState(Constants.REMOVE_WITHERED_TREE_TAG , true);
			SoundManager.sharedSoundManager(true).playChopTreeEffect();
			// The view's own state switches to removing, separate from the model's state, which
			// stays withered until the model removes the tree.
			currentState_ = sc_kTreeState.sc_kTreeStateRemoving;
			return true;
		}

		//get axe task
		SCResourceChecker checker = new SCResourceChecker(this);
		string str = ELLocaleManager.EL_LOCAL_VALUE_CHAR("MESSAGE_NOT_ENOUGH_TOOL_AXE");
		checker.checkResourcesAvailablity(witheredOperation, usedCount+1, str);
		return false;
	}

	/// <summary>
	/// Called back through SCTreeUI.CheckTreeState. With a harvest frequency of 3, a harvest count
	/// of 3 or more shows the withered animation, and 2 shows growing.
	/// </summary>
	public void CheckTreeState__()
	{    
		if(((SCTrees)modelObject_).current_harvest_count_ >= ((SCTrees)modelObject_).getMetaModel().getHarvestFrequency())
		{
			displayWeitheredImage();		
		}
		else
		{    
			string animationName = Constants.GROWING_ANIMATION;
			if(animatedTree_ != null)
			{
				animatedTree_.changeState(animationName);
			}
		}		
	}

	public void completedAnimationSequenceNamed(string name)
	{
		Debug.Log("Fruit tree completed " + name);
		// While visiting a neighbor, every completed sequence resets to the "tree1" state and
		// nothing else happens.
		if(SCGameState.sharedGameState(true).getGameMode() == sc_kGameMode.sc_kGameModeVisitingNeighbor)
		{
			animatedTree_.changeState("tree1");
		}
		else
		{
			// Completion of the removal animation finishes what removeWitheredTree began. Posting
			// is paused when no revival record exists and is resumed at the end in every case.
			if(name.Equals(Constants.REMOVE_WITHERED_TREE_TAG))
			{
				SCTreeRevivalManager rManager = SCGameState.sharedGameState(true).getTreeRevivalManager();
				SCTreeRevival revivalModel = rManager.getTreeRevivalModelByTreeObject((SCTrees)modelObject_);
				if(revivalModel == null)
				{
					SCGameState.sharedGameState(true).stopPosting();
				} 
					
				SCVGTreeProduct metaModel = (SCVGTreeProduct)modelObject_.getVGObject();
				string witheredOperation = metaModel.getWitheredOperation().getKey();
				// Releasing the reservation and consuming one stored unit together keep owned
				// minus reserved unchanged for other trees still animating: owned 2 with 2
				// reserved becomes 1 with 1.
				if(witheredOperation.CompareTo("3_5_2") == 0)
				{
					int usedCount = SCGameState.sharedGameState(true).getConsumedAxeCount();
					SCGameState.sharedGameState(true).setConsumedAxeCount(--usedCount);
				}
				SCCentralStorageWrapper.sharedStorageWrapper(true).consumeItemForKey(witheredOperation, 1, Vector2.zero);
				((SCTrees)modelObject_).removeWitheredTree((Vector2)transform.position);
				
				if (revivalModel != null && treeNotifier_ != null)
				{
					treeNotifier_ = null;
				}
				
				// The attribute window and camera focus are dropped before the object leaves the
				// grid and the farm manager, which come last.
				SCMainController.sharedMainController(true).removeAttributeWindow(false);
				
				SCMainController.sharedMainController(true).UnfocusCameraFromTarget();        
				
				SCGridController.sharedSCGridController().removeObject(modelObject_);
				
				SCFarmManager farmManager = SCGameState.sharedGameState(true).getFarmManager();         
				
				farmManager.removeObject(modelObject_, sc_kObjectType.sc_kObjectTypeTree);
				SCGameState.sharedGameState(true).resumePosting();
			}
			else
			{
				// Any other finished sequence, such as a tap animation, returns to the state
				// animation without rescheduling the growth timer.
				displayTree(false);
			}
		}
	}

	private void resetTreeState(string animName, bool createAnimation)
	{
		// Creates the animation lazily when asked. The Unity boolean test below also treats a
		// destroyed component as absent.
		if (createAnimation && animatedTree_ == null) {
			createTreeAnimation();
		}
		if (animatedTree_) {
			animatedTree_.changeState (animName);
		}
	}

	private void displayTree(bool scheduelLocalNotification)
	{
		string state = getAnimationState();
		resetTreeState(state, true);
		//Schedule to monitor state Growing,FullyGrown and Withered
		SCTrees treeModel = (SCTrees)modelObject_;
		// Ticks fall on state boundaries: the growing time is split into totalStates-1 equal
		// intervals, and the wait is the remainder of the remaining time. With a growing time of
		// 300 s and 4 states the interval is 100 s, so 250 s remaining gives a 50 s wait.
		if(scheduelLocalNotification && treeModel.getState() == sc_kTreeState.sc_kTreeStateGrowing)
		{
			int totalStates = treeModel.getMetaModel().getTotalStates();
			int interval = treeModel.getMetaModel().getGrowingTime()/(totalStates - 1);
			long remainingTime = treeModel.getRemainingTime();
			float timeInterval = remainingTime%interval;
			UnscheduleFruitOperationCoroutine ();
			fruitTreeOperationCoroutine = StartCoroutine (cropTimer (timeInterval));
		}
	}
	
	string populateLogInfoAngReturnBuyingEventKey(ELMap map)
	{
		// Writes the tree's price under "gems_paid" for gem purchases and "coins_paid" otherwise,
		// adds the store key as "tree_id", and returns the shop-tree event id for the caller to
		// log.
		SCObject model = modelObject_;
		
		ELString storeKey = new ELString(model.getStoreKey());
		
		SCVGGridProduct metaModel = (SCVGGridProduct)model.getVGObject();
		kGPremiumItemType currencyType = SCUtil.getBuyCurrencyType (metaModel);
		int amount = metaModel.getBuyBucketForCurrency ((int)currencyType).getValue ();
		ELInt paidAmount = new ELInt(amount);
		
		string currency = "coins_paid";
		if(currencyType  == kGPremiumItemType.kItemGem) {
			currency = "gems_paid";
		}
		map.setKeyValue(currency , paidAmount);
		map.setKeyValue("tree_id" , storeKey);
		return Constants.ANALYTICS_LOG_EVID_SHOPTREE;
	}

	public override void speedUpCurrentProcess()
	{
		// Moving the harvest time back by the remaining seconds makes the model read as fully
		// grown. With 120 s left, the harvest time moves 120 earlier.
		SCTrees treeObject = (SCTrees)modelObject_;
		int timeRemaining = SCUtil.getRemainingTime(treeObject.getHarvestTime(), treeObject.getMetaModel().getGrowingTime());
		treeObject.setHarvestTime(treeObject.getHarvestTime() - timeRemaining);
		
		// The change is queued with the delta manager under this object's type before the redraw.
		SCDeltaManager.sharedDeltaManager(true).addObject(treeObject, getObjectType());

		// A zero-second cropTimer redraws after a frame. Because the tree is now grown, it also
		// clears any tracked timer.
		StartCoroutine(cropTimer(0));
	}

	public override void resourceNeededCallback(bool result, int gemUsed)
	{
		// A positive checker result retries removal, now that the tool count may have changed.
		if (result)
		{
			removeWitheredTree();
		}
	}

	/// <summary>
	/// Builds an eight-point outline anchored at the current world position from meta points 1 (B)
	/// and 0 (C). With bX=40, bY=20, cX=60, cY=30 and the origin at 0,0, the points run (0,0),
	/// (0,20), (-10,20), (-10,50), (-70,50), (-70,20), (40,20), (40,0). The meta model must supply
	/// at least two points.
	/// </summary>
	void genratePolygon() {
		SCTrees model = (SCTrees)modelObject_;
		SCVGTreeProduct md = model.getMetaModel();
		ELArray points = md.getPolyPoints();

		Vector2 position = (Vector2 )transform.position;
		float originX = position.x;
		float originY = position.y;

		SCPoint pointB = (SCPoint)points.getValueAtIndex(1);
		float bX = pointB.x;
		float bY = pointB.y;

		SCPoint pointC = (SCPoint)points.getValueAtIndex(0);
		float cX = pointC.x;
		float cY = pointC.y;

		SCPoint pA = new SCPoint(originX, originY);
		SCPoint pB = new SCPoint(originX, originY + bY);
		SCPoint pC = new SCPoint(originX - (cX - bX)/2, originY + bY);
		SCPoint pD = new SCPoint(originX - (cX - bX)/2, originY + bY + cY);
		SCPoint pE = new SCPoint(originX - (3 * cX - bX)/2, originY + bY + cY);
		SCPoint pF = new SCPoint(originX - (3 * cX - bX)/2, originY + bY);
		SCPoint pG = new SCPoint(originX + bX, originY + bY);
		SCPoint pH = new SCPoint(originX + bX, originY);

		ELArray array = new ELArray();

		array.addValue(pA);
		array.addValue(pB);
		array.addValue(pC);
		array.addValue(pD);
		array.addValue(pE);
		array.addValue(pF);
		array.addValue(pG);
		array.addValue(pH);

		polygonShap_ = new SCPolygon(array);
	}

	public SCPolygon getPolygonShap()
	{
		return polygonShap_;
	}
	
	/// <summary>
	/// The outline is tied to the position at build time, so it must be rebuilt after the tree
	/// moves.
	/// </summary>
	void adjustPolyShapes()
	{
		genratePolygon();
	}
	
	void applyBubbleEffect(bool ignoreEffect)
	{
		if(ignoreEffect)
		{
			return;
		}
	}

	public override bool handelClickOnObject()
	{
		sc_kGameMode currentMode = SCGameState.sharedGameState(true).getGameMode();
		SCTreeRevivalManager availableHelpManager = SCGameState.sharedGameState(true).getTreeRevivalManager();
		// A neighbor's tree that needs help is revived with a tap animation. A watered bubble
		// appears if a help badge was showing, and the badge is then cleared.
		if (currentMode == sc_kGameMode.sc_kGameModeVisitingNeighbor && doNeedHelpFromNeighbor())
		{
			availableHelpManager.reviveNeighborTree((SCTrees)modelObject_);
			string animationName = string.Format("tap_{0}", "tree1");
			resetTreeState(animationName, true);
			if (treeNotifier_ != null)
			{
				SCMainController.sharedMainController(true).addBubbleLabel(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_MESSAGE_TREE_WATERED), transform.position, 0, 350f , false , new Color(1,1,1), true);
				treeNotifier_ = null;
			}
			return true;
		}
		updateRevivalStatusOnClick();
		// Otherwise the tap variant of the state animation plays, prefixed "tap_". A withered tree
		// takes the bubble-effect path instead, and a state with no animation plays nothing. Every
		// path returns true.
		string animName = getAnimationState();
		if (animName == null)
		{
			return true;
		}
		// getAnimationState can return null, which is handled above.
		if (animName.CompareTo(Constants.WITHERED_ANIMATION) == 0)
		{
			applyBubbleEffect(false);
		}
		else
		{
			string tempAnimName = string.Format("tap_{0}", animName);
			resetTreeState(tempAnimName, true);
		}
		return true;
	}

	/// <summary>
	/// Reports the view's own state, not the model's: growing after setup, and removing once
	/// removeWitheredTree starts.
	/// </summary>
	public sc_kTreeState getCurrentState()
	{
		return currentState_;
	}
	
	void updateRevivalStatusOnClick()
	{
		SCTreeRevivalManager manager = SCGameState.sharedGameState(true).getTreeRevivalManager(); 
	 	SCTreeRevival model = manager.getTreeRevivalModelByTreeObject((SCTrees)modelObject_);
		SCTrees tree = (SCTrees)modelObject_;

		if(model != null)
		{
		}
	}

	void updateHelpNotificationIConByScheduler(sc_kHelpType helpStatus, bool callThroughScheduler)
	{
		// The status is stored before either path, so later refreshes read it.
		helpStatus_ = helpStatus;
		if (callThroughScheduler)
		{
		}
		else
		{
			updateHelpNotificationICon(0);
		}
	}

	void updateHelpNotificationICon(float dt)
	{
		string helpName = string.Empty;
		SCTreeRevivalManager manager = SCGameState.sharedGameState(true).getTreeRevivalManager(); 
		SCTreeRevival model = manager.getTreeRevivalModelByTreeObject((SCTrees)modelObject_);
		// Trees with no revival record leave the notification flag untouched.
		if(model == null)
		{
			return;
		}

		updateNotification_ = false;
	}
	
	bool doNeedHelpFromNeighbor()
	{
		return false;
	}
	
	void SLSocialWrapperInstalledFriendsSuccess(string userdata, string fbMeData)
	{
	}
	
	void socialProcessStarted()
	{
	}
	
	void socialProcessEnded()
	{
	}
	
	void onSocialProcessEnded()
	{
	}

	void onFacebookConnectSuccess()
	{
	}
	
	void  onFacebookConnectFailed()
	{
	}

	void OnApplicationPause(bool hasFocus)
	{
		// Unity passes true when the app pauses, so this runs on resume. It redraws the state
		// animation and reschedules the growth timer without resetting the harvest time.
		if(!hasFocus)
		{
			replaceImagewithCCbi(false);
		}
	}
}
