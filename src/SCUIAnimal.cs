/*
 * Drives one animal sprite in a habitant through a cycle of hungry, fed (idle), and productive. It
 * derives progress from the model's feed time against the server clock and the habitant's
 * production time. Feeding, collecting and speed-ups rewrite the feed time and record the model
 * with SCDeltaManager. Coroutines then poll that progress, switch the animation sequence and move
 * the animal between the parent habitant's hungry, feeding and productive lists. While the animal
 * is idle it loops a random pause, walk and re-sort cycle; hungry and productive animals stand
 * still.
 */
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

	/// <summary>
	/// Built by handleCollisionOnObject from the habitant's first feed info; resourceNeededCallback
	/// later consumes this key, so that method must have run first.
	/// </summary>
	private string feedItemKey_;

	private int currentPathPointIndex_;

	private sc_kAnimalState previousState_;

	/// <summary>
	/// Coroutine handles are kept so a running walk loop, delayed animation or progress poller can
	/// be stopped before a new one starts, keeping at most one of each tracked.
	/// </summary>
	private Coroutine WALK_SEQ_ACTION_COROUTINE;
	private Coroutine ASYNCH_ACTION_COROUTINE;
	private Coroutine productReadyTimer_;
	public MeshRenderer meshRenderer;

	/// <summary>
	/// Set through SetParent and used for the habitant's list bookkeeping; other methods find the
	/// habitant with GetComponentInParent instead.
	/// </summary>
	private SCUIHabitant parentHabitant;

	/// <summary>
	/// Assigned in startCCBAnimation; until then the setIdle helpers do nothing.
	/// </summary>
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
	/// <summary>
	/// The SortingGroup is cached before base.Initialize runs.
	/// </summary>
	public override void Initialize(SCObject pModelObject, Vector2 position, int ZIndexOffset = 2500)
	{
		_sortingGroup = GetComponent<SortingGroup>();
		base.Initialize(pModelObject, position, ZIndexOffset);
	}

	/// <summary>
	/// Only reached after one feed item was consumed. Idle or productive animals return at once, so
	/// a double feed cannot restart the cycle.
	/// </summary>
	private void feedAnimal(bool isShortCut)
	{
		if (getCurrentstate() == sc_kAnimalState.sc_kAnimalStateIdle || getCurrentstate() == sc_kAnimalState.sc_kAnimalStateProductive)
		{
			return;
		}
		// The server clock becomes the new feed time, which is what getPercentComplete measures
		// from.
		long serverTime = VGGameLoader.sharedInstance().getServerTime();
		((SCAnimal)modelObject_).setFeedTime(serverTime);
		
		
		SCDeltaManager.sharedDeltaManager(true).addObject(modelObject_, sc_kObjectType.sc_kObjectTypeAnimal);
		SCAnimalAnimationUI animationUI = GetComponentInChildren<SCAnimalAnimationUI>();
		if (animationUI)
		{
			// A pending delayed animation is stopped so it cannot overwrite the standing sequence
			// set next.
			if (ASYNCH_ACTION_COROUTINE != null)
			{
				StopCoroutine(ASYNCH_ACTION_COROUTINE);
			}
			animationUI.changeState("3");
			SoundManager.sharedSoundManager(true).playAnimalFeedEffect();
		}
		moveToNextTargetPos();
		SCUIHabitant habitant = GetComponentInParent<SCUIHabitant>();
		SCHabitant habitantModel = (SCHabitant)habitant.modelObject_;
		SCVGHabitantProduct habitantProduct = (SCVGHabitantProduct)habitantModel.getVGObject();
		
		
		SCTutorialManager tutorialManager = SCGameState.sharedGameState(true).getTutorialManager();
		SCAnimal animal = (SCAnimal)modelObject_;
		kTutorialStep kTutorialStep = (kTutorialStep)SCGameState.sharedGameState(true).getUser().getTutorialStep();
		
		
		if (kTutorialStep == kTutorialStep.kTutorialChickenFeedAction && animal.getAnimalType() == sc_kAnimalType.sc_kAnimalTypeHen)
		{
			tutorialManager.updateCounter(kTutorialStep);
		}
		// Progress is polled at a fraction of the production time: 1/(3-1) = 0.5, so a 120 s
		// production is checked every 60 s.
		int pollCount = 3;
		float pollFraction = 1f / (float)(pollCount - 1);
		float dt = (float)habitantProduct.getProductionTime() * pollFraction;
		if (productReadyTimer_ != null)
		{
			StopCoroutine(productReadyTimer_);
		}
		// Any earlier poller is stopped first so only one timer runs, then the animal leaves the
		// hungry list.
		parentHabitant.removeAnimalFromHungryList(this);
		productReadyTimer_ = StartCoroutine(productReadyTimer(dt));
	}

	private bool isProductReady()
	{
		// getPercentComplete caps at 100, so this is true exactly when the cap is reached.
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
	/// Each pass reads progress and the current state and, on a state change, plays that state's
	/// sequence. It then waits dt. Progress is read before the wait, so the loop ends on the pass
	/// after reaching 100, adding the animal to the productive list.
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
						asynchAnimation("3");
						break;
					case sc_kAnimalState.sc_kAnimalStateProductive:
						// Passing false means this can only mark the speed-up tutorial step done,
						// never advance its counter.
						updateChickenTutorialSpeedUpState(false);
						if (WALK_SEQ_ACTION_COROUTINE != null)
						{
							StopCoroutine(WALK_SEQ_ACTION_COROUTINE);
						}
						animalAnimationNode.changeState("1");
						asynchAnimation("1");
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
	/// Integer arithmetic: fed at 1000, server time 1060, production 120 gives 100*60/120 = 50.
	/// Progress truncates down and is capped at 100. A zero production time would throw
	/// DivideByZeroException.
	/// </summary>
	private float getPercentComplete()
	{
		 SCUIHabitant habitant = transform.GetComponentInParent<SCUIHabitant>();
		SCHabitant habitantModel = (SCHabitant)habitant.modelObject_;
		SCVGHabitantProduct habitantProduct = (SCVGHabitantProduct)habitantModel.getVGObject();

		int feedTime = (int)((SCAnimal)modelObject_).getFeedTime();
		long serverTime = VGGameLoader.sharedInstance().getServerTime();
		int timeSinceFeed = (int)(serverTime - feedTime);
		int productionTime = habitantProduct.getProductionTime();
		return Mathf.Min(100 * timeSinceFeed / productionTime, 100);
	}

	/// <summary>
	/// Hungry and productive animals stay still. Any other state restarts the idle loop, so calling
	/// this again never stacks two walk coroutines.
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
		SCAnimalAnimationUI animationUI = GetComponentInChildren<SCAnimalAnimationUI>();
		WALK_SEQ_ACTION_COROUTINE = StartCoroutine(Sequence());
	}
	
	/// <summary>
	/// Picks a random target from the habitant and derives the walk time from distance over the
	/// model's velocity. Example: a target 300 by 400 away at velocity 24 gives distance 500 and
	/// about 20.8 s.
	/// </summary>
	private void calculateWalkToTargetPointInformation()
	{
		Vector2 to = (Vector2)transform.localPosition;
		GridPoint randomTargetPointForAnimal = this.parentHabitant.getRandomTargetPointForAnimal(this,false);
		double dxSquared = (double)Mathf.Pow((float)randomTargetPointForAnimal.x - transform.position.x, 2f);
		double dySquared = (double)Mathf.Pow((float)randomTargetPointForAnimal.y - transform.position.y, 2f);
		float distance = Mathf.Sqrt((float)(dxSquared + dySquared));
		int velocity = ((SCAnimal)modelObject_).getAnimalVelocity();
		// A zero or negative velocity would give an infinite or negative walk time, so 24 is used
		// instead.
		if (velocity <= 0) //invalid number - speed
		{
			velocity = 24;
		}
		float walkTime = distance / (float)velocity;
		// The sprite's grandparent is flipped on x to face the walk direction. The goat branch
		// uses the opposite sign from the other animals.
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
		timetoMoveToTargetPoint = walkTime;
	}

	private IEnumerator FeedSequence(float dt)
	{
		yield return new WaitForSeconds(dt);
		this.setIdleFeedingState();
	}
	private Vector3 animalTargetPoint;
	private float timetoMoveToTargetPoint;
	/// <summary>
	/// One cycle of the idle loop. The feeding sequence plays after randomFeedTime, the walk starts
	/// after 5 + randTreshold seconds, and the tween's completion calls moveToNextTargetPos to
	/// begin the next cycle.
	/// </summary>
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
		LeanTween.moveLocal(this.gameObject, animalTargetPoint, timetoMoveToTargetPoint).setSpeed(timetoMoveToTargetPoint).setOnComplete(delegate ()
		{
			setIdleNormalState();
			moveToNextTargetPos();
		}).setOnUpdate(delegate (float value)
		{
			// Sorting order is recomputed every tween frame so the animal overlaps neighbours
			// correctly as its grid cell changes.
			reOrder();
		});
	}

	private void asynchAnimation(string stateStr)
	{
		// The handle is kept so feedAnimal can cancel this delayed change.
		ASYNCH_ACTION_COROUTINE = StartCoroutine(AsyncSequence(stateStr));
	}

	private IEnumerator AsyncSequence(string stateStr)
	{
		// Integer Random.Range(0, 1) always returns 0, so the delay is always 1 s.
		int randTreshold = UnityEngine.Random.Range(0, 1);
		yield return new WaitForSeconds(1f + (float)randTreshold);
		setAnimationState(stateStr);
	}

	private void setAnimationState(string stateStr)
	{
		SCAnimalAnimationUI animationUI = GetComponentInChildren<SCAnimalAnimationUI>();
		if ((bool)animationUI)
		{
			animationUI.changeState(stateStr);
		}
	}

	/// <summary>
	/// Returns true only when the product was added to storage. The two early returns happen before
	/// stopPosting, so they need no resumePosting.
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
		// The item drops 60 units to the right of the animal; the XP award below uses the same
		// point.
		Vector3 dropPosition = base.transform.position + new Vector3(60f, 0f, 0f);
		SCGameState.sharedGameState(true).stopPosting();
		bool isAdded = SCCentralStorageWrapper.sharedStorageWrapper(true).checkAndAddItem(feedItemKey, 1, dropPosition, true, 0f);

		if (isAdded)
		{
			((SCAnimal)modelObject_).setFeedTime(0L);
			SCDeltaManager.sharedDeltaManager(true).addObject(modelObject_, sc_kObjectType.sc_kObjectTypeAnimal);
			SCAnimalAnimationUI animationUI = GetComponentInChildren<SCAnimalAnimationUI>();
			SCTutorialManager tutorialManager = SCGameState.sharedGameState(true).getTutorialManager();
			SCAnimal animal = (SCAnimal)modelObject_;
			kTutorialStep kTutorialStep = (kTutorialStep)SCGameState.sharedGameState(true).getUser().getTutorialStep();
			if (kTutorialStep == kTutorialStep.kTutorialEggCollectAction && animal.getAnimalType() == sc_kAnimalType.sc_kAnimalTypeHen)
			{
				tutorialManager.updateCounter(kTutorialStep);
			}
			if (animationUI != null)
			{
				animationUI.changeState("4");
			}
			Vector2 position = transform.position;
			SCMainController.sharedMainController(true).checkAndGenerateTool(position);
			SCVGStorageOperationProduct product = (SCVGStorageOperationProduct)VGObject.getObjectForKey(feedItemKey);
			int completionXp = product.getCompletionXp();
			if (completionXp > 0)
			{
				SCLevelController.sharedSCLevelController(true).updateExperienceLevel(completionXp, new Vector3(dropPosition.x, dropPosition.y));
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
	/// Applies only to a hen while the tutorial is active, sitting at the egg speed-up step and not
	/// yet done. The step completes once every animal in the habitant is productive; otherwise the
	/// counter advances only if asked.
	/// </summary>
	private void updateChickenTutorialSpeedUpState(bool shouldUpdateCounter = false)
	{
		SCGameState gameState = SCGameState.sharedGameState(true);
		SCTutorialManager tutorialManager = gameState.getTutorialManager();
		SCAnimal animal = (SCAnimal)modelObject_;
		bool tutorialActive = tutorialManager.isTutorialActive();
		bool isHen = animal.getAnimalType() == sc_kAnimalType.sc_kAnimalTypeHen;
		if (tutorialActive && isHen)
		{
			bool speedUpEggDone = tutorialManager.isDone(kTutorialStep.kTutorialSpeedUpEggAction);
			bool atSpeedUpEggStep = gameState.getUser().getTutorialStep() == (int)kTutorialStep.kTutorialSpeedUpEggAction;
			if (!speedUpEggDone && atSpeedUpEggStep)
			{
				bool allProductive = false;
				SCUIHabitant habitant = transform.GetComponentInParent<SCUIHabitant>();
				if (habitant != null)
				{
					allProductive = habitant.checkAllAnimalsInState(sc_kAnimalState.sc_kAnimalStateProductive);
				}
				if (allProductive)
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
	/// Builds the animation, starts or skips the walk loop, and files the animal in the habitant
	/// list matching its state. Other states also get a progress poller timed from the time left.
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
			int pollCount = 3;
			float pollFraction = 1f / (float)(pollCount - 1);
			SCUIHabitant habitant = GetComponentInParent<SCUIHabitant>();
			SCHabitant habitantModel = (SCHabitant)habitant.modelObject_;
			SCVGHabitantProduct habitantProduct = (SCVGHabitantProduct)habitantModel.getVGObject();
			long serverTime = VGGameLoader.sharedInstance().getServerTime();
			float timeSinceFeed = serverTime - ((SCAnimal)modelObject_).getFeedTime();
			// Half of the remaining time: production 120 and 40 s since feeding give (120 - 40) *
			// 0.5 = 40 s between polls.
			float dt = ((float)habitantProduct.getProductionTime() - timeSinceFeed) * pollFraction;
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
	/// Hides the base sprite and instantiates the animal's prefab from its resource folder as a
	/// child at the local origin. It then plays the sequence for the current state. This method
	/// reads the child SCAnimalAnimationUI right after, so the prefab must supply one.
	/// </summary>
	public void startCCBAnimation()
	{
		sp_.enabled = false;
		SCVGAnimalProduct animalProduct = (SCVGAnimalProduct)((SCAnimal)modelObject_).getVGObject();
		string resourceFolderPath = SCUtil.getResourceFolderPath(animalProduct, kGResourceType.kGResourceTypeZip);
		string path = resourceFolderPath + "1";
		GameObject prefab = SCUtil.LoadGameObject(path);
		if (prefab != null)
		{
			GameObject animalObject = UnityEngine.Object.Instantiate<GameObject>(prefab);
			animalObject.transform.SetParent(transform);
			animalObject.transform.localPosition = Vector3.zero;
			reOrder();
		}
		animalAnimationNode = GetComponentInChildren<SCAnimalAnimationUI>();
		animalAnimationNode.setStoreKey(animalProduct.getKey());
		switch (getCurrentstate())
		{
			case sc_kAnimalState.sc_kAnimalStateIdle:
				animalAnimationNode.changeState("3");
				asynchAnimation("3");
				break;
			case sc_kAnimalState.sc_kAnimalStateProductive:
				animalAnimationNode.changeState("1");
				asynchAnimation("1");
				break;
			case sc_kAnimalState.sc_kAnimalStateHungry:
				animalAnimationNode.changeState("4");
				break;
			default:
				return;
		}
	}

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

	/// <summary>
	/// Backdates the feed time to one second more than a full production period. Server 5000 and
	/// production 120 give feed time 4879, elapsed 121, so getPercentComplete returns 100. It then
	/// stops the poller and walk and moves the animal to the productive list.
	/// </summary>
	public override void speedUpCurrentProcess()
	{
		SCUIHabitant habitant = GetComponentInParent<SCUIHabitant>();
		SCHabitant habitantModel = (SCHabitant)habitant.modelObject_;
		SCVGHabitantProduct habitantProduct = (SCVGHabitantProduct)habitantModel.getVGObject();

		long serverTime = VGGameLoader.sharedInstance().getServerTime();
		int productionTime = habitantProduct.getProductionTime();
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
		SCAnimalAnimationUI animationUI = GetComponentInChildren<SCAnimalAnimationUI>();
		if ((bool)animationUI && previousState_ != sc_kAnimalState.sc_kAnimalStateProductive)
		{
			animationUI.changeState("1");
			asynchAnimation("1");
		}
		parentHabitant.removeFromFeedingList(this);
		parentHabitant.addAnimalToProductiveList(this);
	}

	/// <summary>
	/// Speed-up cost scales the total cost by the share of time left. With a total of 10,
	/// production 100 and 40 s left, cost is ceil(4) = 4. Above 2, half the remaining time (20 s)
	/// is taken off by backdating the feed time; at 2 or below the process finishes outright.
	/// </summary>
	public override void decreaseCurrentProcessTime()
	{
		SCUIHabitant habitant = GetComponentInParent<SCUIHabitant>();
		SCHabitant habitantModel = (SCHabitant)habitant.modelObject_;
		SCVGHabitantProduct habitantProduct = (SCVGHabitantProduct)habitantModel.getVGObject();
		int productionTime = habitantProduct.getProductionTime();
		long feedTime = ((SCAnimal)modelObject_).getFeedTime();
		int remainingTime = SCUtil.getRemainingTime(feedTime, productionTime);
		int speedUpTotalCost = SCAttributeWindow.Instance.speedUpTotalCost;
		int speedUpCost = Mathf.CeilToInt((float)speedUpTotalCost / (float)productionTime * (float)remainingTime);
		if (speedUpCost > 2)
		{
			int halfRemainingTime = remainingTime / 2;
			((SCAnimal)modelObject_).setFeedTime(feedTime - (long)halfRemainingTime);
			int newRemainingTime = SCUtil.getRemainingTime(((SCAnimal)modelObject_).getFeedTime(), productionTime);
			if (productReadyTimer_ != null)
			{
				StopCoroutine(productReadyTimer_);
			}
			if (WALK_SEQ_ACTION_COROUTINE != null)
			{
				StopCoroutine(WALK_SEQ_ACTION_COROUTINE);
			}
			// Unlike the other callers, the restarted poller waits the whole new remaining time
			// before its first recheck.
			productReadyTimer_ = StartCoroutine(productReadyTimer((float)newRemainingTime));
		}
		else
		{
			speedUpCurrentProcess();
		}
	}

	/// <summary>
	/// Completes an idle animal whose production time elapsed while the app was paused, moving it
	/// straight to productive.
	/// </summary>
	public void ResumeGameAfterPause()
	{
		SCUIHabitant habitant = GetComponentInParent<SCUIHabitant>();
		if (habitant != null && getCurrentstate() == sc_kAnimalState.sc_kAnimalStateIdle)
		{
			SCHabitant habitantModel = (SCHabitant)habitant.modelObject_;
			SCVGHabitantProduct habitantProduct = (SCVGHabitantProduct)habitantModel.getVGObject();
			int productionTime = habitantProduct.getProductionTime();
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

	/// <summary>
	/// State is derived by the model from the habitant's store key. This needs an SCUIHabitant
	/// ancestor, and most methods here call it.
	/// </summary>
	public sc_kAnimalState getCurrentstate()
	{
		SCUIHabitant habitant = GetComponentInParent<SCUIHabitant>();
		SCHabitant habitantModel = (SCHabitant)habitant.modelObject_;
		string storeKey = habitantModel.getStoreKey();
		return ((SCAnimal)modelObject_).getCurrentstate(storeKey);
	}

	public void setCurrentPathPointIndex(int index)
	{
		currentPathPointIndex_ = index;
	}

	/// <summary>
	/// Called after SCResourceChecker resolves a shortage. On success it consumes the stored feed
	/// key and feeds the animal, and posting is suspended for both steps.
	/// </summary>
	public override void resourceNeededCallback(bool result, int gemUsed)
	{
		SCGameState.sharedGameState(true).stopPosting();
		if (result)
		{
			bool consumed = SCCentralStorageWrapper.sharedStorageWrapper(true).consumeItemForKey(feedItemKey_, 1, default(Vector2));
			if (consumed)
			{
				feedAnimal(true);
			}
		}
		SCGameState.sharedGameState(true).resumePosting();
	}

	/// <summary>
	/// Writes the buy price under "coins_paid", or under "gems_paid" when gems are the currency,
	/// plus the animal id. It returns the event key for the caller.
	/// </summary>
	private string populateLogInfoAngReturnBuyingEventKey(ELMap map)
	{
		SCObject modelObject = this.modelObject_;
		ELString animalId = new ELString(modelObject.getStoreKey());
		SCVGGridProduct product = (SCVGGridProduct)modelObject.getVGObject();
		kGPremiumItemType buyCurrencyType = SCUtil.getBuyCurrencyType(product);
		int price = product.getBuyBucketForCurrency((int)buyCurrencyType).getValue();
		ELInt paid = new ELInt(price);
		string key = "coins_paid";
		if (buyCurrencyType == kGPremiumItemType.kItemGem)
		{
			key = "gems_paid";
		}
		map.setKeyValue(key, paid);
		map.setKeyValue("animal_id", animalId);
		return "SHOPANIMAL";
	}

	/// <summary>
	/// Handles an operation sprite dropped on the animal. Idle animals fail at once. A hungry
	/// animal is fed only by the habitant's first feed item; a productive one is collected only
	/// with the collect action. Any other combination returns kCollisionFail.
	/// </summary>
	public kGOperationCollisionResult handleCollisionOnObject(sc_kAnimalOperationType type, SCAnimalOperation collidedSprite, string itemKey)
	{
		if (getCurrentstate() == sc_kAnimalState.sc_kAnimalStateIdle)
		{
			return kGOperationCollisionResult.kCollisionFail;
		}
		SCUIHabitant habitant = GetComponentInParent<SCUIHabitant>();
		ELArray feedInfoArray = habitant.getFeedInfoArray();
		SCVGFeedInfo feedInfo = (SCVGFeedInfo)feedInfoArray.getValueAtIndex(0);
		SCGameState.sharedGameState(true).stopPosting();
		// The key joins store, category and product ids with underscores and is compared against
		// the dropped item key.
		feedItemKey_ = feedInfo.getStoreId() + "_" + feedInfo.getCategoryId() + "_" + feedInfo.getProductId();
		if (getCurrentstate() == sc_kAnimalState.sc_kAnimalStateHungry && feedItemKey_.Equals(itemKey))
		{
			Vector2 feedPosition = transform.position;
			bool fed = SCCentralStorageWrapper.sharedStorageWrapper(true).consumeItemForKey(feedItemKey_, 1, feedPosition);
			if (fed)
			{
				feedAnimal(false);
				SCGameState.sharedGameState(true).resumePosting();
				parentHabitant.removeAnimalFromHungryList(this);
				parentHabitant.addToFeedingList(this);
				return kGOperationCollisionResult.kCollisionSuccess;
			}
			// Storage lacked the feed, so the resource checker shows a message naming the animal.
			// resourceNeededCallback may finish the feeding later.
			SCResourceChecker resourceChecker = new SCResourceChecker(this);
			string animalName = modelObject_.getVGObject().getName();
			string notEnoughFeedText = ELLocaleManager.EL_LOCAL_VALUE_CHAR("MESSAGE_NOT_ENOUGH_FEED");
			string toastMsg = notEnoughFeedText + animalName;
			resourceChecker.checkResourcesAvailablity(feedItemKey_, 1, toastMsg);
			SCGameState.sharedGameState(true).resumePosting();
			collidedSprite.hideOperationSprite();
			return kGOperationCollisionResult.kCollisionResourceLow;
		}
		if (getCurrentstate() == sc_kAnimalState.sc_kAnimalStateProductive)
		{
			ELArray outputInfoArray = parentHabitant.getOutputInfoArray();
			SCVGOutputInfo outputInfo = (SCVGOutputInfo)outputInfoArray.getValueAtIndex(0);
			string outputItemKey = outputInfo.getStoreId() + "_" + outputInfo.getCatId() + "_" + outputInfo.getProdId();
			bool collected = true;
			if (itemKey.Equals(Constants.KEY_COLLECT_ACTION))
			{
				collected = collectOutputProduct(outputItemKey);
			}
			else
			{
				SCGameState.sharedGameState(true).resumePosting();
				return kGOperationCollisionResult.kCollisionFail;
			}
			SCGameState.sharedGameState(true).resumePosting();
			if (collected)
			{
				parentHabitant.removeAnimalFromProductiveList(this);
				parentHabitant.addAnimalToHungryList(this);
				return kGOperationCollisionResult.kCollisionSuccess;
			}
			// collectOutputProduct returned false, for example when storage did not accept the
			// item.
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
	/// The bubble is instantiated once, 110 units above the animal, and reused. States other than
	/// hungry or productive leave its current icon unchanged.
	/// </summary>
	public void showAnimalStateNotification()
	{
		if (stateNotification == null)
		{
			stateNotification = UnityEngine.Object.Instantiate<GameObject>(SCMainController.sharedMainController(true).animalStateNotification.gameObject).GetComponent<BubbleStateNotification>();
			stateNotification.transform.SetParent(transform);
			stateNotification.transform.localPosition = new Vector3(0f, 110f, 0f);
		}
		
		string iconPath = string.Empty;
		if (getCurrentstate() == sc_kAnimalState.sc_kAnimalStateHungry)
		{
			iconPath = parentHabitant.getAnimalFeedIconPath();
		}
		else if (getCurrentstate() == sc_kAnimalState.sc_kAnimalStateProductive)
		{
			iconPath = parentHabitant.getAnimalCollectIconPath();
		}
		if (iconPath != string.Empty)
		{
			stateNotification.setItemIcon(iconPath);
		}
	}

	/// <summary>
	/// Unity passes true when pausing and false when resuming, so the pending-production check runs
	/// on resume.
	/// </summary>
	private void OnApplicationPause(bool hasFocus)
	{
		if (!hasFocus)
		{
			ResumeGameAfterPause();
		}
	}

	/// <summary>
	/// Uses the grid cell at the object's bottom row; with the 1x1 size, y is unchanged. Cell (2,
	/// 3) gives 71*2 + 71*3 + 10082 = 10437, so cells further along either axis sort higher.
	/// </summary>
	public virtual void reOrder()
	{
		GridPoint pointAt = SCSettings.getPointAt(transform.position);
		GridPoint gridPoint = new GridPoint(pointAt.x, pointAt.y - this.objectSize.height + 1);
		int sortingOrder = 71 * gridPoint.x + 71 * gridPoint.y + 10082;
		GetComponent<SortingGroup>().sortingOrder = sortingOrder;
	}

	private Coroutine co;
}
