using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Rendering;

public class SCUIAnimal : SCUIObject
{
	private const string WALKING_SEQ = "2";

	private const string HUNGARY_SEQ = "4";

	private const string STANDING_SEQ = "3";

	private const string PRODUCTIVE_SEQ = "1";

	private const string FEED_SEQ = "5";

	private const int WALK_SEQ_ACTION_TAG = 10;

	private const int MOVE_ACTION_TAG = 12;

	private const int ASYNCH_ACTION_TAG = 11;

	private string feedItemKey_;

	private int currentPathPointIndex_;

	private sc_kAnimalState previousState_;

	private Coroutine WALK_SEQ_ACTION_COROUTINE;
	private Coroutine ASYNCH_ACTION_COROUTINE;
	private Coroutine productReadyTimer_;
	public MeshRenderer meshRenderer;

	private SCUIHabitant parentHabitant;

	private SCAnimalAnimationUI animalAnimationNode;

	private GridSize objectSize = new GridSize(1, 1);

	public SCUIAnimal()
	{
	}

	public SCUIAnimal(SCAnimal pModel, Vector2 position) : base(pModel, position, 5041)
	{
	}

	public void SetParent(SCUIHabitant parentHabitant)
	{
		this.parentHabitant = parentHabitant;
	}

	public void SetMeshRenderer(MeshRenderer meshRenderer)
	{
		this.meshRenderer = meshRenderer;
	}
	
	SortingGroup _sortingGroup;
	public override void Initialize(SCObject pModelObject, Vector2 position, int ZIndexOffset = 2500)
	{
		_sortingGroup = GetComponent<SortingGroup>();
		base.Initialize(pModelObject, position, ZIndexOffset);
	}

	/// <summary>
	/// Feeding only applies to a hungry animal. Idle means already eating and productive means
	/// waiting to be collected, so both return without consuming anything. The feed time is stamped
	/// with server time and queued in the delta manager so progress persists.
	/// </summary>
	private void feedAnimal(bool isShortCut)
	{
		if (getCurrentstate() == sc_kAnimalState.sc_kAnimalStateIdle || getCurrentstate() == sc_kAnimalState.sc_kAnimalStateProductive)
		{
			return;
		}
		long serverTime = VGGameLoader.sharedInstance().getServerTime();
		((SCAnimal)modelObject_).setFeedTime(serverTime);
		
		
		SCDeltaManager.sharedDeltaManager(true).addObject(modelObject_, sc_kObjectType.sc_kObjectTypeAnimal);
		SCAnimalAnimationUI componentInChildren = GetComponentInChildren<SCAnimalAnimationUI>();
		if (componentInChildren)
		{
			// A pending delayed animation would otherwise overwrite the feeding state set just
			// below.
			if (ASYNCH_ACTION_COROUTINE != null)
			{
				StopCoroutine(ASYNCH_ACTION_COROUTINE);
			}
			componentInChildren.changeState("3");
			SoundManager.sharedSoundManager(true).playAnimalFeedEffect();
		}
		moveToNextTargetPos();
		SCUIHabitant componentInParent = GetComponentInParent<SCUIHabitant>();
		SCHabitant sCHabitant = (SCHabitant)componentInParent.modelObject_;
		SCVGHabitantProduct sCVGHabitantProduct = (SCVGHabitantProduct)sCHabitant.getVGObject();
		
		
		SCTutorialManager tutorialManager = SCGameState.sharedGameState(true).getTutorialManager();
		SCAnimal sCAnimal = (SCAnimal)modelObject_;
		kTutorialStep kTutorialStep = (kTutorialStep)SCGameState.sharedGameState(true).getUser().getTutorialStep();
		
		
		if (kTutorialStep == kTutorialStep.kTutorialChickenFeedAction && sCAnimal.getAnimalType() == sc_kAnimalType.sc_kAnimalTypeHen)
		{
			tutorialManager.updateCounter(kTutorialStep);
		}
		// Here the poll interval is productionTime / (3 - 1), half the production time. With a
		// production time of 600 the timer checks at 300 and 600, then stops one poll later.
		int num = 3;
		float num2 = 1f / (float)(num - 1);
		float dt = (float)sCVGHabitantProduct.getProductionTime() * num2;
		if (productReadyTimer_ != null)
		{
			StopCoroutine(productReadyTimer_);
		}
		parentHabitant.removeAnimalFromHungryList(this);
		productReadyTimer_ = StartCoroutine(productReadyTimer(dt));
	}

	private bool isProductReady()
	{
		return getPercentComplete() >= 100f;
	}

	private void setIdleNormalState()
	{
		if ((bool)animalAnimationNode)
		{
			animalAnimationNode.changeState("3");
		}
	}

	private void setIdleWalkingState(Vector3 pos, float time)
	{
		if ((bool)animalAnimationNode)
		{
			animalAnimationNode.changeState("2");
		}
	}

	private void setIdleFeedingState()
	{
		if ((bool)animalAnimationNode)
		{
			animalAnimationNode.changeState("5");
		}
	}

	/// <summary>
	/// Polls the model's progress every dt seconds and swaps the animation only when the state
	/// differs from previousState_. Progress is read before the wait, so after it reaches 100 the
	/// loop waits one more dt before it adds the animal to the productive list and ends.
	/// </summary>
	private IEnumerator productReadyTimer(float dt)
	{
		float percentComplete = getPercentComplete();
		do
		{
			percentComplete = getPercentComplete();
			SCAnimalAnimationUI animalAnimationNode = GetComponentInChildren<SCAnimalAnimationUI>();
			sc_kAnimalState currentState = getCurrentstate();
			if ((bool)animalAnimationNode && this.previousState_ != currentState)
			{
				switch (currentState)
				{
					case sc_kAnimalState.sc_kAnimalStateIdle:
						animalAnimationNode.changeState("3");
						string stateStr8 = "3";
						asynchAnimation(stateStr8);
						break;
					case sc_kAnimalState.sc_kAnimalStateProductive:
						updateChickenTutorialSpeedUpState(false);
						if (WALK_SEQ_ACTION_COROUTINE != null)
						{
							StopCoroutine(WALK_SEQ_ACTION_COROUTINE);
						}
						animalAnimationNode.changeState("1");
						string stateStr7 = "1";
						asynchAnimation(stateStr7);
						break;
					case sc_kAnimalState.sc_kAnimalStateHungry:
						if (WALK_SEQ_ACTION_COROUTINE != null)
						{
							StopCoroutine(WALK_SEQ_ACTION_COROUTINE);
						}
						animalAnimationNode.changeState("4");
						break;
				}
			}
			yield return new WaitForSeconds(dt);
			// This tests the value read before the wait, not a fresh one, which is why one extra
			// dt passes after completion.
			if (percentComplete >= 100f)
			{
				StopCoroutine(productReadyTimer_);
				parentHabitant.addAnimalToProductiveList(this);
				break;
			}
		}
		while (percentComplete < 100f);
	}

	private void updateAnimalState()
	{
		productReadyTimer(0f);
	}

	/// <summary>
	/// Feed progress as an integer percentage capped at 100. Integer division truncates: 299 of 600
	/// seconds elapsed gives 100 * 299 / 600 = 49. A feed time of 0 (just collected) gives a huge
	/// elapsed time, so the result is 100.
	/// </summary>
	private float getPercentComplete()
	{
		 SCUIHabitant componentInParent = transform.GetComponentInParent<SCUIHabitant>();
		SCHabitant sCHabitant = (SCHabitant)componentInParent.modelObject_;
		SCVGHabitantProduct sCVGHabitantProduct = (SCVGHabitantProduct)sCHabitant.getVGObject();

		int feedTime = (int)((SCAnimal)modelObject_).getFeedTime();
		long serverTime = VGGameLoader.sharedInstance().getServerTime();
		int num = (int)(serverTime - feedTime);
		int productionTime = sCVGHabitantProduct.getProductionTime();
		return Mathf.Min(100 * num / productionTime, 100);
	}

	/// <summary>
	/// Hungry and productive animals stand still. Any running walk sequence is stopped before that
	/// check so it cannot keep moving them.
	/// </summary>
	private void moveToNextTargetPos()
	{
		if (WALK_SEQ_ACTION_COROUTINE != null)
		{
			StopCoroutine(WALK_SEQ_ACTION_COROUTINE);
		}
		if (getCurrentstate() == sc_kAnimalState.sc_kAnimalStateHungry || getCurrentstate() == sc_kAnimalState.sc_kAnimalStateProductive)
		{
			return;
		}
		if (WALK_SEQ_ACTION_COROUTINE != null)
		{
			StopCoroutine(WALK_SEQ_ACTION_COROUTINE);
		}
		SCAnimalAnimationUI componentInChildren = GetComponentInChildren<SCAnimalAnimationUI>();
		WALK_SEQ_ACTION_COROUTINE = StartCoroutine(Sequence());
	}
	
	private void calculateWalkToTargetPointInformation()
	{
		Vector2 to = (Vector2)transform.localPosition;
		GridPoint randomTargetPointForAnimal = this.parentHabitant.getRandomTargetPointForAnimal(this,false);
		double num = (double)Mathf.Pow((float)randomTargetPointForAnimal.x - transform.position.x, 2f);
		double num2 = (double)Mathf.Pow((float)randomTargetPointForAnimal.y - transform.position.y, 2f);
		float num3 = Mathf.Sqrt((float)(num + num2));
		// Walk time is distance divided by the model's velocity. A velocity of 0 or less falls
		// back to 24, which also keeps the division away from zero.
		int num5 = ((SCAnimal)modelObject_).getAnimalVelocity();
		if (num5 <= 0) //invalid number - speed
		{
			num5 = 24;
		}
		float num4 = num3 / (float)num5;
		// The art faces opposite ways by species. Goats use scale x = 1 when walking toward larger
		// x, and every other animal uses -1, so both face the direction of travel.
		if ((float)randomTargetPointForAnimal.x > to.x)
		{
			if ((bool)animalAnimationNode)
			{
				if (getAnimalTypeString() == Constants.LOCALIZE_KEY_ANIMAL_GOAT)
				{
					animalAnimationNode.gameObject.transform.parent.parent.localScale = new Vector3(1f, 1f, 0f);
				}
				else
				{
					animalAnimationNode.gameObject.transform.parent.parent.localScale = new Vector3(-1f, 1f, 0f);
				}
			}
		}
		else if ((bool)animalAnimationNode)
		{
			if (getAnimalTypeString() == Constants.LOCALIZE_KEY_ANIMAL_GOAT)
			{
				animalAnimationNode.gameObject.transform.parent.parent.localScale = new Vector3(-1f, 1f, 0f);
			}
			else
			{
				animalAnimationNode.gameObject.transform.parent.parent.localScale = new Vector3(1f, 1f, 0f);
			}
		}
		animalTargetPoint = new Vector2(randomTargetPointForAnimal.x, randomTargetPointForAnimal.y);
		timetoMoveToTargetPoint = num4;
	}

	private IEnumerator FeedSequence(float dt)
	{
		yield return new WaitForSeconds(dt);
		this.setIdleFeedingState();
	}
	private Vector3 animalTargetPoint;
	private float timetoMoveToTargetPoint;
	private IEnumerator Sequence()
	{
		//Generate a random number to stagger the animals action
		int randTreshold = UnityEngine.Random.Range(2, 30);
		//Set a random duration of feeding
		float randomFeedTime = randTreshold / 2f;
		//Minimum feed time is one second
		if (randomFeedTime < 1f)
			randomFeedTime = 1f;

		StartCoroutine(FeedSequence(randomFeedTime));
		yield return new WaitForSeconds(5f + (float)randTreshold);
		calculateWalkToTargetPointInformation();
		setIdleWalkingState(animalTargetPoint, timetoMoveToTargetPoint);
		// Each finished walk resets to the standing animation and calls moveToNextTargetPos again.
		// This keeps the wander loop going until the animal turns hungry or productive. Sorting is
		// refreshed on every tween update so the animal layers correctly while it moves.
		LeanTween.moveLocal(this.gameObject, animalTargetPoint, timetoMoveToTargetPoint).setSpeed(timetoMoveToTargetPoint).setOnComplete(delegate ()
		{
			setIdleNormalState();
			moveToNextTargetPos();
		}).setOnUpdate(delegate (float value)
		{
			reOrder();
		});
	}

	private void asynchAnimation(string stateStr)
	{
		ASYNCH_ACTION_COROUTINE = StartCoroutine(AsyncSequence(stateStr));
	}

	private IEnumerator AsyncSequence(string stateStr)
	{
		// The int overload excludes the maximum, so this is always 0 and the delay is always one
		// second.
		int randTreshold = UnityEngine.Random.Range(0, 1);
		yield return new WaitForSeconds(1f + (float)randTreshold);
		setAnimationState(stateStr);
	}

	private void setAnimationState(string stateStr)
	{
		SCAnimalAnimationUI componentInChildren = GetComponentInChildren<SCAnimalAnimationUI>();
		if ((bool)componentInChildren)
		{
			componentInChildren.changeState(stateStr);
		}
	}

	/// <summary>
	/// Collection needs a productive, finished animal and a real output key, not the generic
	/// collect action. Posting is paused around the storage change, and both exits resume it.
	/// </summary>
	private bool collectOutputProduct(string feedItemKey)
	{
		if (getCurrentstate() == sc_kAnimalState.sc_kAnimalStateIdle || getCurrentstate() == sc_kAnimalState.sc_kAnimalStateHungry || !isProductReady())
		{
			return false;
		}
		if (feedItemKey.Equals(Constants.KEY_COLLECT_ACTION))
		{
			return false;
		}
		// The item pops out 60 units to the right of the animal. Experience is shown at the same
		// spot.
		Vector3 v = base.transform.position + new Vector3(60f, 0f, 0f);
		SCGameState.sharedGameState(true).stopPosting();
		bool flag = SCCentralStorageWrapper.sharedStorageWrapper(true).checkAndAddItem(feedItemKey, 1, v, true, 0f);

		if (flag)
		{
			((SCAnimal)modelObject_).setFeedTime(0L);
			SCDeltaManager.sharedDeltaManager(true).addObject(modelObject_, sc_kObjectType.sc_kObjectTypeAnimal);
			SCAnimalAnimationUI componentInChildren = GetComponentInChildren<SCAnimalAnimationUI>();
			SCTutorialManager tutorialManager = SCGameState.sharedGameState(true).getTutorialManager();
			SCAnimal sCAnimal = (SCAnimal)modelObject_;
			kTutorialStep kTutorialStep = (kTutorialStep)SCGameState.sharedGameState(true).getUser().getTutorialStep();
			if (kTutorialStep == kTutorialStep.kTutorialEggCollectAction && sCAnimal.getAnimalType() == sc_kAnimalType.sc_kAnimalTypeHen)
			{
				tutorialManager.updateCounter(kTutorialStep);
			}
			if (componentInChildren != null)
			{
				componentInChildren.changeState("4");
			}
			Vector2 position = transform.position;
			SCMainController.sharedMainController(true).checkAndGenerateTool(position);
			SCVGStorageOperationProduct sCVGStorageOperationProduct = (SCVGStorageOperationProduct)VGObject.getObjectForKey(feedItemKey);
			int completionXp = sCVGStorageOperationProduct.getCompletionXp();
			if (completionXp > 0)
			{
				SCLevelController.sharedSCLevelController(true).updateExperienceLevel(completionXp, new Vector3(v.x, v.y));
			}
			SoundManager.sharedSoundManager(true).playAnimalCollectProductEffect();
			SCQuestManager questManager = SCGameState.sharedGameState(true).getQuestManager();
			questManager.performQuestAction(sc_kQuestAction.sc_kQuestActionAnimalHarvest, feedItemKey, 1);
			SCGameState.sharedGameState(true).resumePosting();
			return true;
		}
		SCGameState.sharedGameState(true).resumePosting();
		return false;
	}

	/// <summary>
	/// Only during an active tutorial, for hens, at step 12, while the speed-up step is not done.
	/// The step completes once every animal in the pen is productive; otherwise the counter moves
	/// only when asked.
	/// </summary>
	private void updateChickenTutorialSpeedUpState(bool shouldUpdateCounter = false)
	{
		SCGameState sCGameState = SCGameState.sharedGameState(true);
		SCTutorialManager tutorialManager = sCGameState.getTutorialManager();
		SCAnimal sCAnimal = (SCAnimal)modelObject_;
		bool flag = tutorialManager.isTutorialActive();
		bool flag2 = sCAnimal.getAnimalType() == sc_kAnimalType.sc_kAnimalTypeHen;
		if (flag && flag2)
		{
			bool flag3 = tutorialManager.isDone(kTutorialStep.kTutorialSpeedUpEggAction);
			bool flag4 = sCGameState.getUser().getTutorialStep() == 12;
			if (!flag3 && flag4)
			{
				bool flag5 = false;
				SCUIHabitant componentInParent = transform.GetComponentInParent<SCUIHabitant>();
				if (componentInParent != null)
				{
					flag5 = componentInParent.checkAllAnimalsInState(sc_kAnimalState.sc_kAnimalStateProductive);
				}
				if (flag5)
				{
					tutorialManager.setDone(kTutorialStep.kTutorialSpeedUpEggAction, 0.5f);
				}
				else if (shouldUpdateCounter)
				{
					tutorialManager.updateCounter(kTutorialStep.kTutorialSpeedUpEggAction);
				}
			}
		}
	}

	public bool getIsMovable()
	{
		return false;
	}

	public bool getIsDeletable()
	{
		return false;
	}

	public bool getIsRotatable()
	{
		return false;
	}

	/// <summary>
	/// Rebuilds visuals from the saved model and registers the animal in exactly one of the
	/// habitant's hungry, productive or feeding lists. Only feeding animals get a timer, restarted
	/// if one was already running.
	/// </summary>
	public void updateFromModel()
	{
		startCCBAnimation();
		moveToNextTargetPos();
		if (getCurrentstate() == sc_kAnimalState.sc_kAnimalStateHungry)
		{
			parentHabitant.addAnimalToHungryList(this);
		}
		else if (getCurrentstate() == sc_kAnimalState.sc_kAnimalStateProductive)
		{
			parentHabitant.addAnimalToProductiveList(this);
		}
		else
		{
			parentHabitant.addToFeedingList(this);
			// Same half-interval as feedAnimal, but only over the time still left: production 600
			// with 200 already elapsed gives (600 - 200) / 2 = 200 seconds per poll.
			int num = 3;
			float num2 = 1f / (float)(num - 1);
			SCUIHabitant componentInParent = GetComponentInParent<SCUIHabitant>();
			SCHabitant sCHabitant = (SCHabitant)componentInParent.modelObject_;
			SCVGHabitantProduct sCVGHabitantProduct = (SCVGHabitantProduct)sCHabitant.getVGObject();
			long serverTime = VGGameLoader.sharedInstance().getServerTime();
			float num3 = serverTime - ((SCAnimal)modelObject_).getFeedTime();
			float dt = ((float)sCVGHabitantProduct.getProductionTime() - num3) * num2;
			if (productReadyTimer_ == null)
			{
				productReadyTimer_ = StartCoroutine(productReadyTimer(dt));
			}
			else
			{
				StopCoroutine(productReadyTimer_);
				productReadyTimer_ = StartCoroutine(productReadyTimer(dt));
			}
		}
	}

	/// <summary>
	/// The static sprite is hidden and the animated prefab from the product's resource folder is
	/// attached at the animal's origin. animalAnimationNode is looked up afterwards so it finds the
	/// new child. If the prefab is missing and no child exists, the state switch below has no node
	/// to use.
	/// </summary>
	public void startCCBAnimation()
	{
		sp_.enabled = false;
		SCVGAnimalProduct sCVGAnimalProduct = (SCVGAnimalProduct)((SCAnimal)modelObject_).getVGObject();
		string resourceFolderPath = SCUtil.getResourceFolderPath(sCVGAnimalProduct, kGResourceType.kGResourceTypeZip);
		string path = resourceFolderPath + "1";
		GameObject gameObject = SCUtil.LoadGameObject(path);
		if (gameObject != null)
		{
			GameObject gameObject2 = UnityEngine.Object.Instantiate<GameObject>(gameObject);
			gameObject2.transform.SetParent(transform);
			gameObject2.transform.localPosition = Vector3.zero;
			reOrder();
		}
		animalAnimationNode = GetComponentInChildren<SCAnimalAnimationUI>();
		animalAnimationNode.setStoreKey(sCVGAnimalProduct.getKey());
		switch (getCurrentstate())
		{
			case sc_kAnimalState.sc_kAnimalStateIdle:
				animalAnimationNode.changeState("3");
				string stateStr3 = "3";
				asynchAnimation(stateStr3);
				break;
			case sc_kAnimalState.sc_kAnimalStateProductive:
				animalAnimationNode.changeState("1");
				string stateStr2 = "1";
				asynchAnimation(stateStr2);
				break;
			case sc_kAnimalState.sc_kAnimalStateHungry:
				animalAnimationNode.changeState("4");
				break;
			default:
				return;
		}
	}

	/// <summary>
	/// Returns the localized name, or an empty string for an unlisted type.
	/// </summary>
	public string getAnimalTypeString()
	{
		switch (((SCAnimal)modelObject_).getAnimalType())
		{
			case sc_kAnimalType.sc_kAnimalTypeHen:
				return ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_ANIMAL_CHICKEN);
			case sc_kAnimalType.sc_kAnimalTypeCow:
				return ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_ANIMAL_COW);
			case sc_kAnimalType.sc_kAnimalTypePig:
				return ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_ANIMAL_PIG);
			case sc_kAnimalType.sc_kAnimalTypeSheep:
				return ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_ANIMAL_SHEEP);
			case sc_kAnimalType.sc_kAnimalTypeGoat:
				return ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_ANIMAL_GOAT);
		}
		return string.Empty;
	}

	public override void speedUpCurrentProcess()
	{
		SCUIHabitant componentInParent = GetComponentInParent<SCUIHabitant>();
		SCHabitant sCHabitant = (SCHabitant)componentInParent.modelObject_;
		SCVGHabitantProduct sCVGHabitantProduct = (SCVGHabitantProduct)sCHabitant.getVGObject();

		long serverTime = VGGameLoader.sharedInstance().getServerTime();
		int productionTime = sCVGHabitantProduct.getProductionTime();
		((SCAnimal)modelObject_).setFeedTime(serverTime - productionTime - 1L);
		updateChickenTutorialSpeedUpState(true);
		SCDeltaManager.sharedDeltaManager(true).addObject(modelObject_, sc_kObjectType.sc_kObjectTypeAnimal);
		if (productReadyTimer_ != null)
		{
			StopCoroutine(productReadyTimer_);
		}
		if (WALK_SEQ_ACTION_COROUTINE != null)
		{
			StopCoroutine(WALK_SEQ_ACTION_COROUTINE);
		}
		SCAnimalAnimationUI componentInChildren = GetComponentInChildren<SCAnimalAnimationUI>();
		if ((bool)componentInChildren && previousState_ != sc_kAnimalState.sc_kAnimalStateProductive)
		{
			componentInChildren.changeState("1");
			string stateStr = "1";
			asynchAnimation(stateStr);
		}
		parentHabitant.removeFromFeedingList(this);
		parentHabitant.addAnimalToProductiveList(this);
	}

	public override void decreaseCurrentProcessTime()
	{
		SCUIHabitant componentInParent = GetComponentInParent<SCUIHabitant>();
		SCHabitant sCHabitant = (SCHabitant)componentInParent.modelObject_;
		SCVGHabitantProduct sCVGHabitantProduct = (SCVGHabitantProduct)sCHabitant.getVGObject();
		int productionTime = sCVGHabitantProduct.getProductionTime();
		long feedTime = ((SCAnimal)modelObject_).getFeedTime();
		int remainingTime = SCUtil.getRemainingTime(feedTime, productionTime);
		int speedUpTotalCost = SCAttributeWindow.Instance.speedUpTotalCost;
		// The speed-up price scales with the time left: total cost 10, production 600 and 300
		// remaining gives ceil(10 / 600 * 300) = 5. Above 2 the remaining time is halved; at 2 or
		// below the process is finished outright.
		int val = Mathf.CeilToInt((float)speedUpTotalCost / (float)productionTime * (float)remainingTime);
		if (val > 2)
		{
			// Moving the feed time earlier by half the remaining time leaves half the wait: 300
			// remaining becomes 150.
			int num = remainingTime / 2;
			((SCAnimal)modelObject_).setFeedTime(feedTime - (long)num);
			int remainingTime2 = SCUtil.getRemainingTime(((SCAnimal)modelObject_).getFeedTime(), productionTime);
			if (productReadyTimer_ != null)
			{
				StopCoroutine(productReadyTimer_);
			}
			if (WALK_SEQ_ACTION_COROUTINE != null)
			{
				StopCoroutine(WALK_SEQ_ACTION_COROUTINE);
			}
			productReadyTimer_ = StartCoroutine(productReadyTimer((float)remainingTime2));
		}
		else
		{
			speedUpCurrentProcess();
		}
	}

	/// <summary>
	/// While idle (eating), a feed time whose remaining time has run out is completed at once, so
	/// time spent paused counts.
	/// </summary>
	public void ResumeGameAfterPause()
	{
		SCUIHabitant componentInParent = GetComponentInParent<SCUIHabitant>();
		if (componentInParent != null && getCurrentstate() == sc_kAnimalState.sc_kAnimalStateIdle)
		{
			SCHabitant sCHabitant = (SCHabitant)componentInParent.modelObject_;
			SCVGHabitantProduct sCVGHabitantProduct = (SCVGHabitantProduct)sCHabitant.getVGObject();
			int productionTime = sCVGHabitantProduct.getProductionTime();
			long feedTime = ((SCAnimal)modelObject_).getFeedTime();
			int remainingTime = SCUtil.getRemainingTime(feedTime, productionTime);
			if (remainingTime <= 0)
			{
				speedUpCurrentProcess();
			}
		}
	}

	public int getCurrentPathPointIndex()
	{
		return currentPathPointIndex_;
	}

	public sc_kAnimalState getCurrentstate()
	{
		SCUIHabitant componentInParent = GetComponentInParent<SCUIHabitant>();
		SCHabitant sCHabitant = (SCHabitant)componentInParent.modelObject_;
		string storeKey = sCHabitant.getStoreKey();
		return ((SCAnimal)modelObject_).getCurrentstate(storeKey);
	}

	public void setCurrentPathPointIndex(int index)
	{
		currentPathPointIndex_ = index;
	}

	/// <summary>
	/// Posting is paused around consuming the item and feeding, and resumed whether or not the
	/// purchase succeeded.
	/// </summary>
	public override void resourceNeededCallback(bool result, int gemUsed)
	{
		SCGameState.sharedGameState(true).stopPosting();
		if (result)
		{
			bool flag = SCCentralStorageWrapper.sharedStorageWrapper(true).consumeItemForKey(feedItemKey_, 1, default(Vector2));
			if (flag)
			{
				feedAnimal(true);
			}
		}
		SCGameState.sharedGameState(true).resumePosting();
	}

	/// <summary>
	/// The price logged is the buy bucket for whichever currency the product is bought with, under
	/// "gems_paid" for gems and "coins_paid" otherwise.
	/// </summary>
	private string populateLogInfoAngReturnBuyingEventKey(ELMap map)
	{
		SCObject modelObject = this.modelObject_;
		ELString value = new ELString(modelObject.getStoreKey());
		SCVGGridProduct sCVGGridProduct = (SCVGGridProduct)modelObject.getVGObject();
		kGPremiumItemType buyCurrencyType = SCUtil.getBuyCurrencyType(sCVGGridProduct);
		int value2 = sCVGGridProduct.getBuyBucketForCurrency((int)buyCurrencyType).getValue();
		ELInt value3 = new ELInt(value2);
		string key = "coins_paid";
		if (buyCurrencyType == kGPremiumItemType.kItemGem)
		{
			key = "gems_paid";
		}
		map.setKeyValue(key, value3);
		map.setKeyValue("animal_id", value);
		return "SHOPANIMAL";
	}

	/// <summary>
	/// Idle animals ignore dropped items. Only the first feed-info and output-info entries are
	/// used, and their item key is built as store_category_product to compare with the dropped
	/// item.
	/// </summary>
	public kGOperationCollisionResult handleCollisionOnObject(sc_kAnimalOperationType type, SCAnimalOperation collidedSprite, string itemKey)
	{
		if (getCurrentstate() == sc_kAnimalState.sc_kAnimalStateIdle)
		{
			return kGOperationCollisionResult.kCollisionFail;
		}
		SCUIHabitant componentInParent = GetComponentInParent<SCUIHabitant>();
		ELArray feedInfoArray = componentInParent.getFeedInfoArray();
		SCVGFeedInfo sCVGFeedInfo = (SCVGFeedInfo)feedInfoArray.getValueAtIndex(0);
		SCGameState.sharedGameState(true).stopPosting();
		feedItemKey_ = sCVGFeedInfo.getStoreId() + "_" + sCVGFeedInfo.getCategoryId() + "_" + sCVGFeedInfo.getProductId();
		if (getCurrentstate() == sc_kAnimalState.sc_kAnimalStateHungry && feedItemKey_.Equals(itemKey))
		{
			Vector2 v = transform.position;
			bool flag = SCCentralStorageWrapper.sharedStorageWrapper(true).consumeItemForKey(feedItemKey_, 1, v);
			if (flag)
			{
				feedAnimal(false);
				SCGameState.sharedGameState(true).resumePosting();
				parentHabitant.removeAnimalFromHungryList(this);
				parentHabitant.addToFeedingList(this);
				return kGOperationCollisionResult.kCollisionSuccess;
			}
			// Not enough feed: the resource checker offers to acquire it. If it succeeds,
			// resourceNeededCallback consumes one unit and feeds the animal.
			SCResourceChecker sCResourceChecker = new SCResourceChecker(this);
			string name = modelObject_.getVGObject().getName();
			string value = ELLocaleManager.EL_LOCAL_VALUE_CHAR("MESSAGE_NOT_ENOUGH_FEED");
			string toastMsg = value + name;
			sCResourceChecker.checkResourcesAvailablity(feedItemKey_, 1, toastMsg);
			SCGameState.sharedGameState(true).resumePosting();
			collidedSprite.hideOperationSprite();
			return kGOperationCollisionResult.kCollisionResourceLow;
		}
		if (getCurrentstate() == sc_kAnimalState.sc_kAnimalStateProductive)
		{
			ELArray outputInfoArray = parentHabitant.getOutputInfoArray();
			SCVGOutputInfo sCVGOutputInfo = (SCVGOutputInfo)outputInfoArray.getValueAtIndex(0);
			string itemKey2 = sCVGOutputInfo.getStoreId() + "_" + sCVGOutputInfo.getCatId() + "_" + sCVGOutputInfo.getProdId();
			bool flag2 = true;
			if (itemKey.Equals(Constants.KEY_COLLECT_ACTION))
			{
				flag2 = collectOutputProduct(itemKey2);
			}
			else
			{
				SCGameState.sharedGameState(true).resumePosting();
				return kGOperationCollisionResult.kCollisionFail;
			}
			SCGameState.sharedGameState(true).resumePosting();
			if (flag2)
			{
				parentHabitant.removeAnimalFromProductiveList(this);
				parentHabitant.addAnimalToHungryList(this);
				return kGOperationCollisionResult.kCollisionSuccess;
			}
			collidedSprite.hideOperationSprite();
			return kGOperationCollisionResult.kCollisionResourceOverFlow;
		}
		SCGameState.sharedGameState(true).resumePosting();
		return kGOperationCollisionResult.kCollisionFail;
	}

	private bool ccTouchBegan(Vector2 position)
	{
		return isMyTouch(position);
	}

	private bool isFeedItemKey(string itemKey)
	{
		return feedItemKey_.Equals(itemKey);
	}
	private BubbleStateNotification stateNotification;

	/// <summary>
	/// The bubble is created once and kept 110 units above the animal. Its icon only changes for
	/// hungry or productive states; otherwise the previous icon stays.
	/// </summary>
	public void showAnimalStateNotification()
	{
		if (stateNotification == null)
		{
			stateNotification = UnityEngine.Object.Instantiate<GameObject>(SCMainController.sharedMainController(true).animalStateNotification.gameObject).GetComponent<BubbleStateNotification>();
			stateNotification.transform.SetParent(transform);
			stateNotification.transform.localPosition = new Vector3(0f, 110f, 0f);
		}
		
		string text = string.Empty;
		if (getCurrentstate() == sc_kAnimalState.sc_kAnimalStateHungry)
		{
			text = parentHabitant.getAnimalFeedIconPath();
		}
		else if (getCurrentstate() == sc_kAnimalState.sc_kAnimalStateProductive)
		{
			text = parentHabitant.getAnimalCollectIconPath();
		}
		if (text != string.Empty)
		{
			stateNotification.setItemIcon(text);
		}
	}

	/// <summary>
	/// Unity passes true when pausing and false when resuming, so this runs on return to the game.
	/// </summary>
	private void OnApplicationPause(bool hasFocus)
	{
		if (!hasFocus)
		{
			ResumeGameAfterPause();
		}
	}

	public virtual void reOrder()
	{
		GridPoint pointAt = SCSettings.getPointAt(transform.position);
		// The height offset uses the object's bottom row. With the 1x1 size it is zero and y stays
		// unchanged.
		GridPoint gridPoint = new GridPoint(pointAt.x, pointAt.y - this.objectSize.height + 1);
		// Sorting order grows by 71 per grid step in x or y, so cells further along either axis
		// draw on top. A point at (2, 3) with the 1x1 size gives 71 * 2 + 71 * 3 + 10082 = 10437.
		int sortingOrder = 71 * gridPoint.x + 71 * gridPoint.y + 10082;
		GetComponent<SortingGroup>().sortingOrder = sortingOrder;
	}

	private Coroutine co;
}
