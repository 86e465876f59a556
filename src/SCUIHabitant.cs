/*
 * Builds the habitat view for a habitant model and places animal views on a fixed set of path
 * points. It tracks which points are taken in a map keyed by point index, and keeps hungry, ready
 * and feeding lists that callers fill through the add and remove methods. Initialize must run
 * before any animal is added, because it creates the lists, the habitat child object and the
 * occupancy map. Animals arrive one at a time through addAnimalToHabitant, or in bulk from the
 * animal manager through populateAnimalsFromServer. A self-restarting coroutine shows a state
 * bubble over a random hungry or ready animal, and speed-up calls go to the selected animal or to
 * every feeding animal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// SCUIHabitant class is the UI class assosiated with the SCHabitant.
/// Note that it inherits from the class SCUIObject which is another important class that deals with a grid object.
/// </summary>
public class SCUIHabitant : SCUIObject
{
	/// <summary>
	/// habitat is created in Initialize and parented under this object. Animal views are parented
	/// to it, and the drag and confirm-position animations are also applied to it.
	/// </summary>
	[Header ("--------------  Inside Manager  ----------------")]
	public GameObject habitat;				/* The gameObject that will act as the main holder of the holder objects. */
	/// <summary>
	/// Set only by setSelectedAnimal. speedUpCurrentProcess uses it directly, so it must be set
	/// before that call.
	/// </summary>
	private SCUIAnimal selectedAnimal_;		/* At any moment of time if any of the animal of the habitant is being selected its reference will be in this variable. */
	
	private List<SCUIAnimal> animalsArray_;	/* The array containing the UI animals of the habitant. */

	/// <summary>
	/// These three lists are changed only through the add and remove methods below.
	/// addAnimalToHabitant puts each new animal on the hungry list, and the bubble coroutine picks
	/// from the hungry and ready lists.
	/// </summary>
	public List<SCUIAnimal> hungryAnimals;
	public List<SCUIAnimal> readyAnimals;
	public List<SCUIAnimal> feedingAnimals;
	
	/// <summary>
	/// Maps a path point index, written as a decimal string such as "0" or "1", to an ELBool that
	/// is true while an animal occupies that point.
	/// </summary>
	private ELMap pathPointsStatusMap_;
	private Coroutine scheduler;

	/// <summary>
	/// Path points come from the habitant product. totalPointsCount caches their count, which fixes
	/// the valid indices at 0 to count-1.
	/// </summary>
	private ELArray targetPointsArray;
	private int totalPointsCount;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="SCUIHabitant"/> class.
	/// </summary>
	/// <param name="pModel">The SCHabitant model class</param>
	/// <param name="position">The position of its initial spawn</param>
	public SCUIHabitant(SCHabitant pModel, Vector2 position) :base(pModel, position, 5041)
	{
	}
	/// <summary>
	/// Initializes a new instance of the <see cref="SCUIHabitant"/> class.
	/// </summary>
	public SCUIHabitant ()
	{
	}
	
	
	/// <summary>
	/// Initializer for the class. It sets the starting position of the habitant and also sets the starting position for its childs.
	/// </summary>
	/// <param name="position">The position of its initial spawn</param>
	/// <param name="pModelObject">The model class object.</param>
	/// <param name="ZIndexOffset">The Z offset that helps in rendering.</param>
	public virtual void Initialize(SCObject pModelObject, Vector2 position, int ZIndexOffset = 5041)
	{
		base.Initialize (pModelObject, position, 5041);
		sp_.enabled = false;
		pathPointsStatusMap_ = null;

		// Each call to Initialize creates fresh lists, so any earlier animal membership is
		// dropped.
		animalsArray_ = null;
		animalsArray_ = new List<SCUIAnimal> ();

		hungryAnimals = null;
		hungryAnimals = new List <SCUIAnimal> ();

		readyAnimals = null;
		readyAnimals = new List <SCUIAnimal> ();

		feedingAnimals = null;
		feedingAnimals = new List <SCUIAnimal> ();

		SCHabitant tmpModel = (SCHabitant)modelObject_;
		SCVGHabitantProduct vgHabitantProduct = (SCVGHabitantProduct)tmpModel.getVGObject ();
		// The prefab path is the product's zip resource folder with the integer 1 appended by
		// string concatenation.
		string habitatPathDir = SCUtil.getResourceFolderPath (vgHabitantProduct, kGResourceType.kGResourceTypeZip); 
		habitat = GameObject.Instantiate (SCUtil.LoadGameObject (habitatPathDir + 1));
		habitat.transform.SetParent (this.transform);
		habitat.transform.localScale = Vector3.one;
		habitat.transform.localPosition = Vector3.zero;

		// Path points are read before initializePathPointsStatusMap, because that method loops up
		// to totalPointsCount.
		targetPointsArray = vgHabitantProduct.getPathPoints ();
		totalPointsCount = targetPointsArray.count ();

		initializePathPointsStatusMap ();
	}
	
	/// <summary>
	/// Gets the habitant name
	/// </summary>
	/// <returns>The habitant name</returns>
	public override string getObjectName()
	{
		return modelObject_.getVGObject ().getName ();
	}

	/// <summary>
	/// Calls reOrderAnimals every 5 seconds until the coroutine is stopped. The StopAllCoroutines
	/// call in addAnimalToHabitant also stops this loop if it is running.
	/// </summary>
	IEnumerator schedule() 
	{  
		while (true) 
		{
			yield return new WaitForSeconds (5f);
			reOrderAnimals ();
		}
	}

	/// <summary>
	/// Rebuilds the map from scratch with every point free. For example, 3 points give keys "0",
	/// "1" and "2", all set to false.
	/// </summary>
	void initializePathPointsStatusMap()
	{
		pathPointsStatusMap_ = new ELMap ();

		for (int i = 0; i < totalPointsCount; ++ i) 
		{
			pathPointsStatusMap_.setKeyValue (i.ToString (), new ELBool (false));
		}
	}
	
	/// <summary>
	/// Adds the animal to the habitant.
	/// </summary>
	/// <param name="pAnimal">The reference to the animal that needs to be added</param>
	public void addAnimalToHabitant(SCUIAnimal pAnimal)
	{
		// isInit is true, so any path index the animal already carries is not freed in the map;
		// only the new point is marked taken.
		GridPoint startingPoint = getRandomTargetPointForAnimal(pAnimal, true);
		((SCAnimal)pAnimal.modelObject_).setPosition (startingPoint);
		((SCAnimal)pAnimal.modelObject_).setFeedTime (0);
		((SCAnimal)pAnimal.modelObject_).setHabitateCid(modelObject_.getClientId ());
		// The model is registered with the shared animal manager before the view joins the local
		// list.
		SCAnimalManager animalManager = SCGameState.sharedGameState (true).getAnimalManager ();
		animalManager.addAnimal ((SCAnimal)pAnimal.getobjectModel ());
		animalsArray_.Add(pAnimal);
		pAnimal.SetParent (this);
		pAnimal.transform.SetParent (habitat.transform);
		pAnimal.transform.localPosition = new Vector2(startingPoint.x, startingPoint.y);
		pAnimal.startCCBAnimation ();
		// New animals start with feed time 0 and are placed on the hungry list.
		addAnimalToHungryList (pAnimal);
		// Stops every coroutine on this component, including the running bubble loop, before
		// starting a new one, so only one bubble loop stays active.
		StopAllCoroutines ();
		StartCoroutine (showARandomAnimalStateInBubble ());
	}

	/// <summary>
	/// Creates a view for each animal model the manager holds under this habitat's client id. It
	/// returns with no animals if either the manager or that list is null. Unlike
	/// addAnimalToHabitant, it does not register models or add views to the hungry list itself.
	/// </summary>
	public void populateAnimalsFromServer()
	{
		SCAnimalManager animalManager = SCGameState.sharedGameState (true).getAnimalManager ();
		if (null == animalManager) 
		{
			return;
		}
		ELArray animalsArray = animalManager.getAnimalsOfHabitat (modelObject_.getClientId ());
		if (null == animalsArray) 
		{
			return;
		}
		int animalsCount = animalsArray.count();
		for (int i = 0; i < animalsCount; ++ i) 
		{
			SCAnimal animalModel = (SCAnimal)animalsArray.getValueAtIndex(i);
			SCUIAnimal tmpAnimal = (SCUIAnimal)SCUIObjectFactory.createUIObjectFromModelR(animalModel); 
			GridPoint startingPoint = getRandomTargetPointForAnimal (tmpAnimal, true);
			tmpAnimal.transform.SetParent (habitat.transform);
			tmpAnimal.transform.localPosition = new Vector2(startingPoint.x, startingPoint.y);
			animalsArray_.Add (tmpAnimal);
			tmpAnimal.SetParent (this);

			tmpAnimal.updateFromModel ();
		}

		SCGameState gameState = SCGameState.sharedGameState (true);
		SCTutorialManager tutorialManager = gameState.getTutorialManager ();
		bool isTutorialActive = tutorialManager.isTutorialActive ();
		// During the tutorial, the egg speed-up step is marked done, passing 0.5, only when it is
		// not already done, the user is on that step and every animal model is productive. While
		// the tutorial is active the bubble loop is not started here.
		if(isTutorialActive)
		{
			bool isTutorialSpeedUpEggActionDone = tutorialManager.isDone (kTutorialStep.kTutorialSpeedUpEggAction);
			bool isUserInCorrectTutorialStep = (gameState.getUser().getTutorialStep() == (int)kTutorialStep.kTutorialSpeedUpEggAction);
			if (!isTutorialSpeedUpEggActionDone && isUserInCorrectTutorialStep) 
			{
				bool areAllAnimalsInProductiveState = checkAllAnimalsInState (sc_kAnimalState.sc_kAnimalStateProductive);
				if(areAllAnimalsInProductiveState)
				{
					tutorialManager.setDone (kTutorialStep.kTutorialSpeedUpEggAction, 0.5f);
				}
			}
		}
		else
		{
			StartCoroutine (showARandomAnimalStateInBubble ());
		}
	}

	/// <summary>
	/// Gets the content size of the particular state of the animal.
	/// </summary>
	/// <returns>The animal content size.</returns>
	/// <param name="state">The state that we need the content size for.</param>
	public Vector2 getAnimalContentSize(sc_kAnimalState state)
	{
		// The state's integer value indexes the content size array, so state value 1 reads entry
		// 1. The array needs an entry for every state used.
		SCVGHabitantProduct tmpHabitantProduct = (SCVGHabitantProduct)modelObject_.getVGObject ();
		ELArray contentSizeArray = tmpHabitantProduct.getContentSizeArray ();
		SCVGContentSize normalStateContentSize = (SCVGContentSize)contentSizeArray.getValueAtIndex ((int)state);
		return new Vector2 (normalStateContentSize.getWidth (), normalStateContentSize.getHeight ()); 
	}
	
	/// <summary>
	/// Sets the selected animal.
	/// </summary>
	/// <param name="pAnimal">The reference animal which is in receiver's coins action</param>
	public void setSelectedAnimal(SCUIAnimal pAnimal)
	{
		selectedAnimal_ = pAnimal;
	}
	
	/// <summary>
	/// Speeds up the processing of its selected animal.
	/// </summary>
	public override void speedUpCurrentProcess()
	{
		selectedAnimal_.speedUpCurrentProcess ();
	}

	public override void decreaseCurrentProcessTime ()
	{
		// Iterates over a copy, so the loop is unaffected if an animal's speed-up changes
		// feedingAnimals during the loop.
		SCUIAnimal[] tmpArray = new SCUIAnimal[feedingAnimals.Count];
		feedingAnimals.CopyTo (tmpArray);
		for (int i = 0; i < tmpArray.Length; ++i) 
		{
			tmpArray[i].speedUpCurrentProcess();
		}
	}

	/// <summary>
	/// Gets the animal limit count from the habitant object.
	/// </summary>
	/// <returns>The animal limit count</returns>
	public int getAnimalLimitCount()
	{
		SCVGHabitantProduct vgHabitantProduct = (SCVGHabitantProduct)modelObject_ .getVGObject();
		
		// A habitat with no product reports a limit of 0.
		if (vgHabitantProduct == null) {
			return 0;
		} 
		
		return vgHabitantProduct.getLimitCount();
	}
	
	/// <summary>
	/// For every ordered pair of different animals, it calls reOrder on the first and reparents the
	/// second to this object's transform. With n animals, reOrder runs n(n-1) times; for example, 3
	/// animals give 6 calls.
	/// </summary>
	void reOrderAnimals()
	{
		int animalsCount = animalsArray_.Count;
		for (int i = 0; i < animalsCount; ++i) 
		{
			SCUIAnimal animal1 = animalsArray_[i];
			for (int j = 0; j < animalsCount; ++ j) 
			{
				if(i == j)
				{
					continue;
				}
				SCUIAnimal animal2 = animalsArray_[j];
				animal1.reOrder();
				animal2.transform.SetParent(this.transform);
			}
		}
	}

	/// <summary>
	/// Draws a random index, then looks for a free point. If the drawn point is taken, it scans
	/// upward for a free one, and if none is found it scans downward from one below the drawn
	/// index. Example: with 5 points, a draw of 3 and points 3 and 4 taken, the upward scan fails
	/// and the downward scan checks 2 first. If every point is taken, the drawn index is kept.
	/// </summary>
	public GridPoint getRandomTargetPointForAnimal(SCUIAnimal animal, bool isInit = false)
	{
		int randomIndex = Random.Range (0, totalPointsCount);
		bool isPointOccupied = pathPointsStatusMap_.getBoolValueForKey (randomIndex.ToString (), 0);
		bool gotPoint = isPointOccupied;
		if (gotPoint) 
		{
			for(int i = randomIndex + 1; i < totalPointsCount; ++ i)
			{
				isPointOccupied = pathPointsStatusMap_.getBoolValueForKey (i.ToString (), 0);
				gotPoint = isPointOccupied;
				if(false == gotPoint)
				{
					randomIndex = i;
					break;
				}
			}

			if(gotPoint)
			{
				for(int i = randomIndex - 1 ; i >= 0; -- i)
				{
					isPointOccupied = pathPointsStatusMap_.getBoolValueForKey (i.ToString (), 0);
					gotPoint = isPointOccupied;
					if(false == gotPoint)
					{
						randomIndex = i;
						break;
					}
				}
			}
		}

		// When moving an animal rather than placing it for the first time, its previous point is
		// freed, but only if that index is below the point count. The chosen point is then marked
		// taken.
		int preOccupiedPointIndex = animal.getCurrentPathPointIndex();
		if (preOccupiedPointIndex < totalPointsCount && !isInit)
		{
			pathPointsStatusMap_.setKeyValue(preOccupiedPointIndex.ToString(), new ELBool (false));
		}
		animal.setCurrentPathPointIndex (randomIndex);
		pathPointsStatusMap_.setKeyValue(randomIndex.ToString(), new ELBool (true));
		// The path point's x and y become the animal's local position under the habitat.
		SCVGPathPoints point = (SCVGPathPoints)(targetPointsArray.getValueAtIndex(randomIndex));
		GridPoint pointTmp = new GridPoint (point.getX (), point.getY ());
		return pointTmp;
	}
	
	public ELArray getFeedInfoArray()
	{
		SCVGHabitantProduct vgHaitantProduct = (SCVGHabitantProduct)modelObject_.getVGObject ();
		return vgHaitantProduct.getFeedInfo ();
	}
	
	public ELArray getOutputInfoArray()
	{
		SCVGHabitantProduct vgHaitantProduct = (SCVGHabitantProduct)modelObject_.getVGObject ();
		return vgHaitantProduct.getOutput ();
	}
	
	public int getProductionTime()
	{
		SCVGHabitantProduct vgHaitantProduct = (SCVGHabitantProduct)modelObject_.getVGObject ();
		return vgHaitantProduct.getProductionTime ();
	}

	public int getSpeedupCost()
	{
		SCVGHabitantProduct vgHaitantProduct = (SCVGHabitantProduct)modelObject_.getVGObject ();
		return vgHaitantProduct.getSpeedupCost ();
	}
	
	public int getSpeedUpCurrencyType()
	{
		SCVGHabitantProduct vgHaitantProduct = (SCVGHabitantProduct)modelObject_.getVGObject ();
		return vgHaitantProduct.getSpeedUpCurrencyType ();
	}
	
	public List<SCUIAnimal> getAnimalsArray()
	{
		return animalsArray_;
	}
	
	/// <summary>
	/// The price is read for the currency chosen by SCUtil.getBuyCurrencyType. The key returned is
	/// the fixed string "F Change".
	/// </summary>
	public string populateLogInfoAngReturnBuyingEventKey(ELMap map)
	{
		SCObject modelObj = modelObject_ as SCObject;
		ELString propKey = new ELString (modelObj.getStoreKey ());
		SCVGGridProduct vgProduct = (SCVGGridProduct)modelObj.getVGObject ();
		kGPremiumItemType premiumItemType = SCUtil.getBuyCurrencyType(vgProduct);
		int price = vgProduct.getBuyBucketForCurrency ((int)premiumItemType).getValue ();
		ELInt param = new ELInt (price);
		return "F Change";
	}

	public sc_kHabitantState getCurrentstate()
	{
		SCObject model_ = this.modelObject_ as SCObject;
		SCHabitant modelHabitant = model_ as SCHabitant;
		return modelHabitant.getCurrentstate ();
	}
	
	void applyBubbleEffect()
	{
	}

	/// <summary>
	/// Reads the habitant model's own animal array, not the UI lists, and checks each animal's
	/// state under the habitat's store key. An empty array returns true.
	/// </summary>
	public bool checkAllAnimalsInState(sc_kAnimalState state)
	{
		ELArray animalsArray = ((SCHabitant)getobjectModel ()).getAnimalsArray ();
		int count = animalsArray.count ();
		for (int i = 0; i < count; ++ i) 
		{
			SCAnimal animal = (SCAnimal)animalsArray.getValueAtIndex(i);
			if(animal.getCurrentstate(modelObject_.getStoreKey()) != state)
			{
				return false;
			}
		}
		return true;
	}
	public void addAnimalToHungryList(SCUIAnimal _hungryAnimal)
	{
		hungryAnimals.Add (_hungryAnimal);
	}
	
	public void removeAnimalFromHungryList(SCUIAnimal _hungryAnimal)
	{
		hungryAnimals.Remove (_hungryAnimal);
	}
	
	public void addAnimalToProductiveList(SCUIAnimal _readyAnimal)
	{
		readyAnimals.Add (_readyAnimal);
	}
	
	public void removeAnimalFromProductiveList(SCUIAnimal _readyAnimal)
	{
		readyAnimals.Remove (_readyAnimal);
	}
	
	public void addToFeedingList(SCUIAnimal _feedingAnimal)
	{
		feedingAnimals.Add (_feedingAnimal);
	}
	
	public void removeFromFeedingList(SCUIAnimal _feedingAnimal)
	{
		feedingAnimals.Remove (_feedingAnimal);
	}
	
	/// <summary>
	/// A null list counts as 0.
	/// </summary>
	public int getTotalFeedingAnimals()
	{
		int feedingCount = 0;
		if (feedingAnimals != null) 
		{
			feedingCount = feedingAnimals.Count;
		}
		return feedingCount;
	}
	
	public int getTotalHungryAnimals()
	{
		int hungryCount = 0;
		if (hungryAnimals != null) 
		{
			hungryCount = hungryAnimals.Count;
		}
		return hungryCount;
	}
	/// <summary>
	/// Waits 10 to 30 seconds, then picks hungry or ready with equal odds, because the integer
	/// Random.Range excludes its upper bound 2. If the chosen list is empty, no bubble is shown
	/// this round. It then starts a new copy of itself, so the loop runs until StopAllCoroutines is
	/// called.
	/// </summary>
	IEnumerator showARandomAnimalStateInBubble()
	{
		yield return new WaitForSeconds(Random.Range(10.0f, 30.0f));
		int animalState = Random.Range (0, 2);
		SCUIAnimal randomAnimal = null;
		if (animalState == 0) {
			if ((hungryAnimals != null) && (hungryAnimals.Count > 0)) {
				randomAnimal = hungryAnimals [Random.Range(0, hungryAnimals.Count)];
			}
		} else {
			if ((readyAnimals != null) && (readyAnimals.Count > 0)) {
				randomAnimal = readyAnimals [Random.Range(0, readyAnimals.Count)];
			}
		}
		if (null != randomAnimal) {
			randomAnimal.showAnimalStateNotification();		
		}

		StartCoroutine(showARandomAnimalStateInBubble());
	}
	
	/// <summary>
	/// The base animation runs first, and then the same animation is applied to the habitat child
	/// so the visual follows.
	/// </summary>
	public override void selectObjectFroDraggingAnimation()
	{
		base.selectObjectFroDraggingAnimation ();
		SCMainController.sharedMainController (true).selectObjectForDraggingAnimation (habitat.gameObject);
	}
	
	public override void confirmObjectPositionAnimation ()
	{
		base.confirmObjectPositionAnimation ();
		SCMainController.sharedMainController (true).confirmObjectPositionAnimation (habitat.gameObject);
	}

	/// <summary>
	/// Only the first feed entry is used. Its product is looked up by store, category and product
	/// id to build the thumbnail path.
	/// </summary>
	public string getAnimalFeedIconPath()
	{
		ELArray feedInfoArray = getFeedInfoArray ();
		SCVGFeedInfo feedInfo = (SCVGFeedInfo)feedInfoArray.getValueAtIndex (0);
		VGProduct vgProudct = VGObject.getProduct (feedInfo.getStoreId (), 
		                                           feedInfo.getCategoryId (), 
		                                           feedInfo.getProductId ());
		return (SCUtil.getThumnailImagePath(vgProudct.getKey()));
	}

	/// <summary>
	/// Only the first output entry is used. The icon is the product's "2/Collect" resource.
	/// </summary>
	public string getAnimalCollectIconPath()
	{
		ELArray outputInfoArray = getOutputInfoArray ();
		SCVGOutputInfo outputInfo = (SCVGOutputInfo)outputInfoArray.getValueAtIndex (0);
		VGObject productObject = VGObject.getObjectForKey (outputInfo.getId ());
		return (SCUtil.getResource(productObject, "2/Collect"));
	}
}
