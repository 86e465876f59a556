/*
 * Drives an on-screen pet that picks its next action from its energy and a probability table,
 * plans a grid path to a feeding, playing or resting point near its house, and walks that path one
 * cell at a time with LeanTween. executeNextAction either plays a looping animation or starts
 * calculateNewPathAndWalk. That coroutine sets startPoint_ and endPoint_ and calls startMovement.
 * startMovement fills paths_ and hands off to popStepAndAnimate, which re-enters itself from each
 * tween's completion until the path is empty. It then plays Standing, and the animation counters
 * in playScheduledAnimation lead back to performNextAction. setParentDelegate must run before any
 * house-relative method, and startCCBAnimation must run before walk animations show.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using LitJson;
using UnityEngine;
using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using System.Linq;
public class SCUIPet : SCUIAnimal {

	private const string ANIMATION_SIT 		  = "Sitting";
	private const string ANIMATION_EAT        = "Eating";
	private const string ANIMATION_STAND      = "Standing";
	private const string ANIMATION_KNEAD      = "Kneading";
	private const string ANIMATION_SNIFF      = "Sniffing";
	private const string ANIMATION_SLEEP      = "Sleeping";
	private const string ANIMATION_RUN_BACK   = "Run Back";
	private const string ANIMATION_WALK_BACK  = "Walk Back";
	private const string ANIMATION_RUN_FRONT  = "Run Front";
	private const string ANIMATION_WALK_FRONT = "Walk Front";
	
	/// <summary>
	/// Once count passes this in getAreaPoint, the search stops and the house location is used, so
	/// that loop runs at most 17 times.
	/// </summary>
	private const int MAX_INVALID_LIMIT = 15;
	private const int ANIM_ACTION_TAG   = 9999;
	
	/// <summary>
	/// Horizontal scale (1 or -1) applied while eating; getFeedDestinationPoint chooses it from the
	/// house orientation.
	/// </summary>
	private int eatingDirection_;
	/// <summary>
	/// False from the moment getNextAction sends the pet to eat until the eating animation
	/// finishes; touches and rushToHouse are ignored meanwhile.
	/// </summary>
	private bool canBetouched_;
	/// <summary>
	/// Set by performFeedAction; getFeedDestinationPoint uses it to offset the feeding spot, and
	/// the eat action uses it to update that bowl on the house.
	/// </summary>
	private sc_kPetBowl associatedBowl_;
	
	//store pathFind//
	private ELArray paths_;		
	/// <summary>
	/// Selects running speed and Run animations, and blocks touches; reset when the path ends or a
	/// new action is executed.
	/// </summary>
	private bool runningMode_;
	/// <summary>
	/// An animation is replayed until currentAnimCount_ exceeds this, so a value of n gives n + 1
	/// plays.
	/// </summary>
	private int animationLoop_;
	private int currentAnimCount_;
	private GridPoint endPoint_;
	private GridPoint startPoint_;
	/// <summary>
	/// Passed to the path finder and grid checks; getAreaPoint can switch it on as a side effect,
	/// and startMovement then uses it.
	/// </summary>
	private bool ignoreGridObjects_;
	private string animationName_;
	/// <summary>
	/// Set by a running rushToHouse and cleared only when the path is used up, so a second call
	/// cannot restart the run midway.
	/// </summary>
	private bool whistleActionInProgress_;
	
	private sc_kPetDestination petDestination_;
	private SCPathFinderManager pathFinder_;
	private SCUIPetHouse petHouseRefObj_;
	private SCAnimalAnimationUI animalAnimationNode_;
	private UnityEngine.Coroutine startMovementCoroutine;

	/// <summary>
	/// Initialize repeats these defaults except pathFinder_, which startMovement replaces on every
	/// call.
	/// </summary>
	public SCUIPet(SCPet model, Vector3 position) : base(model, position)
	{
		paths_ = null;
		pathFinder_ = null;
		
		animationLoop_ = 0;
		canBetouched_ = true;
		eatingDirection_ = 1;
		runningMode_ = false;
		currentAnimCount_ = 0;
		petHouseRefObj_    = null;
		ignoreGridObjects_ = false;
		animalAnimationNode_ = null;
		whistleActionInProgress_  = false;
		endPoint_          = new GridPoint(0,0);
		startPoint_        = new GridPoint(0,0);
		associatedBowl_ = sc_kPetBowl.sc_kPetBowlNone;		
	}
	
	/// <summary>
	/// The base setup runs first, then movement, touch and animation state go back to defaults; the
	/// house reference is cleared, so setParentDelegate is needed again before any destination
	/// method.
	/// </summary>
	public override void Initialize(SCObject pModelObject, Vector2 position, int ZIndexOffset = 5041)
	{
		base.Initialize(pModelObject, position, ZIndexOffset);
		paths_ = null;
		animationLoop_ = 0;
		canBetouched_ = true;
		eatingDirection_ = 1;
		runningMode_ = false;
		currentAnimCount_ = 0;
		petHouseRefObj_    = null;
		ignoreGridObjects_ = false;
		animalAnimationNode_ = null;
		whistleActionInProgress_  = false;
		endPoint_          = new GridPoint(0,0);
		startPoint_        = new GridPoint(0,0);
		associatedBowl_ = sc_kPetBowl.sc_kPetBowlNone;
		
	}
	
	
	/// <summary>
	/// Records the bowl for the later feed point and bowl update, stamps the feed time with server
	/// time, and queues the model for the delta manager.
	/// </summary>
	public void performFeedAction(sc_kPetBowl bowlPos)
	{
		associatedBowl_ = bowlPos;
		long serverTime  = VGGameLoader.sharedInstance().getServerTime();
		
		((SCPet)modelObject_).setFeedTime(serverTime);		
		SCDeltaManager.sharedDeltaManager().addObject(modelObject_, sc_kObjectType.sc_kObjectTypePets);
	}
	
	/// <summary>
	/// The dt argument is not used. A pet with the eat flag ignores grid objects from the start;
	/// otherwise the path respects objects, and only if none is found is it searched again ignoring
	/// them.
	/// </summary>
	public void startMovement(float dt)
	{
		
		if(((SCPet)modelObject_).getEatFlag())
		{
			ignoreGridObjects_ = true;
		}
		
		pathFinder_ = new SCPathFinderManager();		
		
		paths_ = pathFinder_.getPathR(startPoint_, endPoint_, ignoreGridObjects_);
		if(paths_ == null)
		{
			ignoreGridObjects_ = true;
			paths_ = pathFinder_.getPathR(startPoint_, endPoint_, ignoreGridObjects_);
		}
		
		// Stops any step tween still running from an earlier path before stepping along the new
		// one.
		LeanTween.cancel(this.gameObject);
		popStepAndAnimate();
	}
	
	/// <summary>
	/// Each call moves one cell: it takes the last path point, updates the model and pets grid,
	/// tweens the sprite there, and the tween's completion calls this method again.
	/// </summary>
	public void popStepAndAnimate()
	{
		SCPet modelPet = (SCPet)getobjectModel();
		// Path used up or never found: clear movement flags and play Standing. With loop and count
		// both 0, Standing plays once and the next completion picks a new action.
		if(paths_ == null || paths_.count()==0)
		{
			stopCurrentAnimation();
			
			if(animalAnimationNode_ != null)
			{
				animalAnimationNode_.changeState("");
			}	
			
			whistleActionInProgress_  = false;
			runningMode_ = false;
			currentAnimCount_ = 0;
			animationLoop_ = 0;
			playAnimation(ANIMATION_STAND);

		
			SCPet petModel = (SCPet)getobjectModel();
			
            // The delta add is bracketed by stopPosting and resumePosting, as in
            // awardCoolingTimeRewards.
            SCGameState.sharedGameState().stopPosting();
            SCDeltaManager.sharedDeltaManager().addObject(petModel, sc_kObjectType.sc_kObjectTypePets);
            SCGameState.sharedGameState().resumePosting();
            return;
		}
		
		GridPoint currentPosition = modelPet.getLocation();
		int pointIndex      = paths_.count()-1;
		SCPoint currentStep = (SCPoint)paths_.getValueAtIndex( pointIndex );		
		GridPoint nextStep = new GridPoint((int)currentStep.x, (int)currentStep.y);
		Vector2 nextScreenPosition = SCSettings.GetPositionAtGridPoint(nextStep);
		
		SCVGPetProduct vgObject = (SCVGPetProduct)modelPet.getVGObject();
		float movementSpeed = vgObject.getWalkingSpeed();
		
		if(runningMode_)
		{
			movementSpeed = vgObject.getRunningSpeed();
		}
		
		// Both axes change, so the step is diagonal and slower: a speed of 2.6 becomes 2.0, giving
		// a 0.5 tween.
		if (currentPosition.x != nextStep.x && currentPosition.y != nextStep.y){
			
			movementSpeed = movementSpeed/1.3f;
		}
		
		bool isDiagnoalMovement = (nextStep.x != currentPosition.x || nextStep.y != currentPosition.y);
		
		if(nextStep.x <= currentPosition.x && nextStep.y <= currentPosition.y ||
			nextStep.x < currentPosition.x && nextStep.y > currentPosition.y)
		{
			isDiagnoalMovement = false;
		}
		
		// Must run before setLocation, because playWalkAnimation compares the target with the
		// model's current location.
		playWalkAnimation(nextStep);
		
		// Setting the location first gives getPrevLocation the cell being left, which the pets
		// grid needs to move the entry.
		modelPet.setLocation(nextStep);
		SCPetsGridController.sharedSCPetsGridController().moveSCUIObjectInObjectAreaGrid(
			modelPet.getClientId(), modelPet.getPrevLocation(), modelPet.getLocation());
		
		if(isDiagnoalMovement)
		{
			
		}
		
		// Step duration is the inverse of speed, so speed 4 gives 0.25; a zero or negative speed
		// falls back to 1.
		float dt = movementSpeed > 0 ? 1.0f / movementSpeed : 1.0f;
		LeanTween.move(this.gameObject, nextScreenPosition, dt).setOnComplete(()=>{popStepAndAnimate();});
		// The step is removed right after scheduling; the completion runs later, so the next call
		// already sees the shorter path.
		paths_.deleteValueAtIndex(pointIndex);
		
	}

	/// <summary>
	/// The axis with the larger change decides the animation: positive means Front, negative Back.
	/// A move along +x or -y faces scale 1, along -x or +y faces -1. Ties go to the y branch, so a
	/// (1,1) step plays Front with scale -1.
	/// </summary>
	public void playWalkAnimation(GridPoint destinationPoint)
	{
		if( animalAnimationNode_ == null )
		{
			return;
		}
		
		string currentState = animalAnimationNode_.getCurrentState();
		
		GridPoint locationPoint = getobjectModel().getLocation();
		int xDiff = destinationPoint.x - locationPoint.x;
		int yDiff = destinationPoint.y - locationPoint.y;
		
		string animationName = "";
		
		if (System.Math.Abs(xDiff) > System.Math.Abs(yDiff))
		{
			if (xDiff>0)
			{
				animationName=runningMode_?ANIMATION_RUN_FRONT:ANIMATION_WALK_FRONT;
				adjustAnimDirection(1,animationName);
			}
			else
			{
				animationName=runningMode_?ANIMATION_RUN_BACK:ANIMATION_WALK_BACK;
				adjustAnimDirection(-1,animationName);
			}
			
		}
		else
		{
			if (yDiff > 0)
			{
				animationName=runningMode_?ANIMATION_RUN_FRONT:ANIMATION_WALK_FRONT;
				adjustAnimDirection(-1,animationName);
			}
			else
			{
				animationName=runningMode_?ANIMATION_RUN_BACK:ANIMATION_WALK_BACK;
				adjustAnimDirection(1,animationName);
			}
			
			
		}
	}
	
	/// <summary>
	/// Scale is set on every step, but the state changes only when the name differs, so steps in
	/// the same direction keep the current animation running. animalAnimationNode_ must not be null
	/// here.
	/// </summary>
	public void adjustAnimDirection(int scale, string name)
	{
		string currentState = animalAnimationNode_.getCurrentState();
		this.transform.localScale = new Vector3(scale,1,1);
		
		if(!currentState.Equals(name))
		{
			stopCurrentAnimation();
			animalAnimationNode_.changeState(name);			
		}
	}
	
	public void startMovingAction()
	{
		StartCoroutine(calculateNewPathAndWalk());
	}

	/// <summary>
	/// The eat flag takes priority over petDestination_. ignoreGridObjects_ is reset before the
	/// destination lookup, which may turn it on again. All the work happens before the single
	/// yield.
	/// </summary>
	public System.Collections.IEnumerator calculateNewPathAndWalk() {
	
		ignoreGridObjects_ = false;

		{
			GridPoint finalPoint;
			if(((SCPet)modelObject_).getEatFlag())
			{
				finalPoint = getFeedDestinationPoint();
			}
			else if(petDestination_ == sc_kPetDestination.sc_kPetDestinationPlayingArea)
			{
				finalPoint = getPlayingAreaPoint ();
			}
			else
			{
				finalPoint = getRestingAreaPoint();
			}
			
			startPoint_ = getobjectModel().getLocation();
			endPoint_ = finalPoint;
			startMovement(0);
			yield return null;
		}
	}
	
	/// <summary>
	/// Offsets the house location by 3 minus the bowl's integer value along one axis. FrontLeft and
	/// RearRight shift y and face -1; FrontRight and RearLeft shift x and face 1. With a bowl value
	/// of 1 and a FrontLeft house at (20,30), the result is (20,28). Other orientations return the
	/// house location and leave eatingDirection_ as it was.
	/// </summary>
	public GridPoint getFeedDestinationPoint()
	{
		GridPoint point = petHouseRefObj_.getObjectLocation();
		
		SCPetHouse petHouseModel = (SCPetHouse)petHouseRefObj_.modelObject_;
		sc_kObjectOrientation orientation = petHouseModel.getOrientation();	
		int diff = 3 - (int)associatedBowl_;
		if(orientation == sc_kObjectOrientation.sc_kObjectOrientationFrontLeft ||
		   orientation == sc_kObjectOrientation.sc_kObjectOrientationFrontRight)
		{
			if(orientation == sc_kObjectOrientation.sc_kObjectOrientationFrontLeft)
			{
				eatingDirection_ = -1;
				point = new GridPoint(point.x, point.y - diff);
			}
			else
			{
				eatingDirection_ = 1;
				point = new GridPoint(point.x - diff, point.y);
			}
		}
		else if(orientation == sc_kObjectOrientation.sc_kObjectOrientationRearLeft ||
				orientation == sc_kObjectOrientation.sc_kObjectOrientationRearRight)
		{
			if(orientation == sc_kObjectOrientation.sc_kObjectOrientationRearLeft)
			{
				eatingDirection_ = 1;
				point = new GridPoint(point.x - diff, point.y);
			}
			else
			{
				eatingDirection_ = -1;
				point = new GridPoint(point.x, point.y - diff);
			}
		}
		
		return point;
	}
	
	/// <summary>
	/// Ignored with no model, during a whistle run, or while the pet is headed to eat. A due
	/// cooling-time reward is granted here, but unlike a touch it does not cancel the move.
	/// </summary>
	public void rushToHouse(bool shouldRun = false)
	{
		
		if(modelObject_ == null || whistleActionInProgress_ || !canBetouched_)
		{
			return;
		}
		
		if(shouldRun)
		{
			runningMode_ = true;
			whistleActionInProgress_ = true;			
		}
		
		ignoreGridObjects_ = false;
		awardCoolingTimeRewards();
		stopCurrentAnimation();
		if(animalAnimationNode_ != null)
		{
			animalAnimationNode_.changeState("");
		}
		
		
		SCPet petCopy = (SCPet)getobjectModel();
		
		GridPoint modelPoint = new GridPoint(petCopy.getLocation().x, petCopy.getLocation().y);
		Vector3 position = (Vector3)SCSettings.GetPositionAtGridPoint(modelPoint);
		
			
		string houseHabitateID = petCopy.getHabitateCid();
		SCPetManager petManager = SCGameState.sharedGameState().getPetManager();
			
		SCPetHouse petHouseModel = petManager.getHouseModel(petCopy.getAnimalType(), houseHabitateID);
		// The pet moves only when the pet manager finds a house for its type and habitat, though
		// the destination comes from petHouseRefObj_.
		if(petHouseModel != null)
		{
			GridPoint destinationPoint = getRestingAreaPoint();
			
			startPoint_ = petCopy.getLocation();
			endPoint_ = new GridPoint(destinationPoint.x, destinationPoint.y);
			// Clamps each coordinate to 0..70, so (-2,75) becomes (0,70).
			endPoint_.x = endPoint_.x < 0 ? 0 : endPoint_.x;
			endPoint_.x = endPoint_.x >= 71 ? 70 : endPoint_.x;
			endPoint_.y = endPoint_.y < 0 ? 0 : endPoint_.y;
			endPoint_.y = endPoint_.y >= 71 ? 70 : endPoint_.y;
			
			startMovement(0);
			
		}
		
	}
	
	/// <summary>
	/// Sends the pet walking, not running, to its resting area.
	/// </summary>
	public void petPlacementSuccess()
	{
		rushToHouse(false);
	}
	
	/// <summary>
	/// Asks the model for its state relative to the linked house's store key; with no house the pet
	/// counts as idle.
	/// </summary>
	public sc_kAnimalState getCurrentstate()
	{
		if(petHouseRefObj_ != null)
		{
			string pHouseID = petHouseRefObj_.modelObject_.getStoreKey();
			return ((SCPet)modelObject_).getCurrentstate(pHouseID);
		}
		
		return sc_kAnimalState.sc_kAnimalStateIdle;
	}
	
	
	/// <summary>
	/// Ignored while untouchable or already running. The sound plays first; if the touch earns a
	/// cooling-time reward the pet stays put, otherwise it runs to the playing area.
	/// </summary>
	public void handleSingleTouchEvent(GridPoint modelPoint,Vector3 pixelPoint)
	{
		
		if(!canBetouched_)
		{
			return;
		}
		
		if(runningMode_)
		{
			return;
		}
		
		string animalSound = getSoundEffect();
		SoundManager.sharedSoundManager().playPetsSoundEffect(animalSound); 
		
		bool result = awardCoolingTimeRewards();
		if(result)
		{
			return;
		}
		// Set before the coroutine, which keeps it, so the pet runs and further touches are
		// blocked until the path ends.
		runningMode_ = true;
		
		stopCurrentAnimation();
		
		if(animalAnimationNode_ != null)
		{
			animalAnimationNode_.changeState("");
		}
		
		SCPet petCopy = (SCPet)getobjectModel();
		
		GridPoint modelPoint_1 = new GridPoint(petCopy.getLocation().x, petCopy.getLocation().y);
		Vector3 position = (Vector3)SCSettings.GetPositionAtGridPoint(modelPoint_1);
		
		petDestination_ = sc_kPetDestination.sc_kPetDestinationPlayingArea;		

		StartCoroutine(calculateNewPathAndWalk());
		
		
		
	}

	/// <summary>
	/// Returns true only when XP is awarded. A pet never petted (time at or below 0) only gets its
	/// time stamped. Otherwise, with last time 1000, now 1400 and a required 300, the gap of 400
	/// earns the reward; a gap of exactly 300 does not.
	/// </summary>
	public bool awardCoolingTimeRewards()
	{
		bool coolDownOver = false;
		
		
		
		SCGameState.sharedGameState().stopPosting();
		
		
		long lastPettedTime = ((SCPet)modelObject_).getLastXpCollectionTime();
		long currentTime    = VGGameLoader.sharedInstance().getServerTime();
		if(lastPettedTime <= 0 )
		{
			((SCPet)modelObject_).setLastXpCollectionTime(currentTime);
			SCDeltaManager.sharedDeltaManager().addObject(modelObject_, sc_kObjectType.sc_kObjectTypePets);
		}
		else
		{
			
			long timeDiff = currentTime - lastPettedTime;
			int requireTime = ((SCPet)modelObject_).getRequiredXpCoolingTime();
			
			
			if(timeDiff > requireTime)
			{
				//award some xp to player and update the last petted time;
				((SCPet)modelObject_).setLastXpCollectionTime(currentTime);
				SCDeltaManager.sharedDeltaManager().addObject(modelObject_, sc_kObjectType.sc_kObjectTypePets);
				
				int awardXP = ((SCPet)modelObject_).getXpCoolingTimeRewardXps();
				
				SCLevelController.sharedSCLevelController(true).updateExperienceLevel(awardXP, transform.position);
				coolDownOver = true;
			}
		}
		
		SCGameState.sharedGameState().resumePosting();
		return coolDownOver;
		
	}
	
	public GridPoint getPlayingAreaPoint()
	{
		GridPoint point = getAreaPoint(sc_kPetDestination.sc_kPetDestinationPlayingArea);
		return point;
	}
	
	public GridPoint getRestingAreaPoint()
	{
		GridPoint point = getAreaPoint(sc_kPetDestination.sc_kPetDestinationRestingArea);
		return point;
	}
	
	/// <summary>
	/// Searches a rectangle around the house that grows by the area size on each side. For a house
	/// at (30,30), size 2x2 and area 3, x runs from 26 to 33. Random points are tried until one is
	/// valid and empty, or also far enough from the pet for the playing area.
	/// </summary>
	public GridPoint getAreaPoint(sc_kPetDestination destination)
	{
		
		
		SCPetHouse houseModel = (SCPetHouse)petHouseRefObj_.getobjectModel();
		SCVGPetHouseProduct vgHouseProduct = (SCVGPetHouseProduct)houseModel.getVGObject();
		
		GridPoint housePoint = petHouseRefObj_.getObjectLocation();
		
		SCPet petModel = (SCPet)getobjectModel();
		SCVGPetProduct vgPetProduct = (SCVGPetProduct)petModel.getVGObject();
		GridPoint petPoint = petModel.getLocation();
		int minimumDistance = vgPetProduct.getMinDistance();
		int gridCellReducer = 2;
		
		if(destination == sc_kPetDestination.sc_kPetDestinationRestingArea)
		{
			gridCellReducer = vgHouseProduct.getRestingArea();
		}
		else
		{
			gridCellReducer = vgHouseProduct.getPlayingArea();
		}
		
		
		int xStart  = (housePoint.x + 1) - gridCellReducer - houseModel.getSize().width;
		int xEnd    =  housePoint.x      + gridCellReducer;
		
		int yStart  = (housePoint.y + 1) - gridCellReducer - houseModel.getSize().height;
		int yEnd    =  housePoint.y      + gridCellReducer;
		
		
		int count = 0;		
		GridPoint pickedPoint = new GridPoint(-1,-1);
		bool isSuitableLocationFound=false;
		do
		{
			
			// Bounds are clamped to the grid on every pass, because the widening at the end of the
			// loop can push them outside it.
			xStart = Math.Max(0,xStart);
			yStart = Math.Max(0,yStart);
			xEnd = Math.Min(68, xEnd);
			yEnd = Math.Min(70, yEnd);
			int x = SCUtil.getRandomNumberInRange(xStart, xEnd);
			int y = SCUtil.getRandomNumberInRange(yStart, yEnd);
			pickedPoint = new GridPoint(x, y);
			
			int displacement = Math.Abs(pickedPoint.x - petPoint.x) + Math.Abs(pickedPoint.y - petPoint.y);			
			
			
			// The first five tries respect grid objects; later ones ignore them and leave
			// ignoreGridObjects_ on for the path search.
			if(count < 5)
			{
				isSuitableLocationFound = SCGridController.sharedSCGridController().getIsValidAndEmptyPoint(pickedPoint, false);
			}
			else
			{
				ignoreGridObjects_ = true;
					isSuitableLocationFound = SCGridController.sharedSCGridController().getIsValidAndEmptyPoint(
				pickedPoint, ignoreGridObjects_);
					
			}
			
			if(destination == sc_kPetDestination.sc_kPetDestinationPlayingArea)
			{
				// Playing-area targets must lie more than the pet's minimum distance away,
				// measured as x difference plus y difference.
				isSuitableLocationFound &= (displacement > minimumDistance);
			}
			
			
			if(count > MAX_INVALID_LIMIT)
			{
				pickedPoint = houseModel.getLocation();
				ignoreGridObjects_ = true;
				isSuitableLocationFound = true;
			}
				
			count++;
			// Each failed try widens the rectangle by one cell on every side.
			xStart--;
			yStart--;
			xEnd++;
			yEnd++;

		}while(!isSuitableLocationFound);
		
		return pickedPoint;
		
	}
	
	public void performNextAction (bool stand = false)
	{
		sc_kPetActionType type = stand?sc_kPetActionType.sc_kPetActionTypeStand:getNextAction();
		executeNextAction(type);
	}
	
	/// <summary>
	/// A set eat flag always means Eat. When feeding applies, energy below the low threshold walks
	/// and energy below the high threshold walks or runs. Both set the eat flag, so the move ends
	/// at the bowl and the following pick returns Eat. Otherwise the probability table decides, and
	/// an empty key means Stand.
	/// </summary>
	public sc_kPetActionType getNextAction()
	{
		bool shouldEatFood = ((SCPet)modelObject_).getEatFlag();
		
		if(shouldEatFood)
		{
			return sc_kPetActionType.sc_kPetActionTypeEat; 
		}
		
		sc_kPetActionType type;
		
		int energy = ((SCPet)modelObject_).getEnergy();
		bool shouldFeedPet = checkAndApplyFeedAction();
		
		if(shouldFeedPet)
		{
			float le = ((SCPet)modelObject_).getLowEnergyThreshold();
			float he = ((SCPet)modelObject_).getHighEnergyThreshold(); 
			
			if(energy < le)
			{
				canBetouched_ = false;
				((SCPet)modelObject_).setEatFlag(true);
					return sc_kPetActionType.sc_kPetActionTypeWalk;
			}
			else if(energy < he)
			{
				if(isPetInRestingArea())
				{
					type = sc_kPetActionType.sc_kPetActionTypeWalk;
				}
				else
				{
					type = sc_kPetActionType.sc_kPetActionTypeRun;
				}
				
				canBetouched_ = false;
				((SCPet)modelObject_).setEatFlag(true);
				return type;
			}
		}
			
		ELMap map      = getActionMap();

		string key     = SCUtil.getByProbability(map);
		if(!key.Equals(string.Empty))
		{
			// Table keys are action enum values written as integers.
			type = (sc_kPetActionType)(int.Parse(key));
		}
		else
		{
			type = sc_kPetActionType.sc_kPetActionTypeStand;
		}
		
		return type;
	}
	
	public void executeNextAction (sc_kPetActionType action)
	{
		// Cleared first so only the Run action leaves the pet running.
		runningMode_ = false;
		
		SCPet petModel = (SCPet)getobjectModel();
		SCVGPetProduct vgObj = (SCVGPetProduct) petModel.getVGObject();
		
		
		switch(action)
		{
			case sc_kPetActionType.sc_kPetActionTypeWalk:
			case sc_kPetActionType.sc_kPetActionTypeRun:
				
				runningMode_ = action == sc_kPetActionType.sc_kPetActionTypeRun?true:false;
				
				if(petModel.isEnergyLow())
				{
					petDestination_ = sc_kPetDestination.sc_kPetDestinationRestingArea;
				}
				else
				{
					petDestination_ = sc_kPetDestination.sc_kPetDestinationPlayingArea;
				}
				
				startMovingAction();
				break;
			case sc_kPetActionType.sc_kPetActionTypeStand:
			case sc_kPetActionType.sc_kPetActionTypeSniff:
			case sc_kPetActionType.sc_kPetActionTypeKnead:
			case sc_kPetActionType.sc_kPetActionTypeSit:
				stopCurrentAnimation();
				// Both bounds come from getMinActionLoop.
				animationLoop_ = SCUtil.getRandomNumberInRange(vgObj.getMinActionLoop(),vgObj.getMinActionLoop());
				
				string animName = getAnimationNameByType(action);
				playAnimation(animName);
				break;
			case sc_kPetActionType.sc_kPetActionTypeSleep:
				
				stopCurrentAnimation();
				// A pet outside its resting area walks there first; on arrival a fresh action is
				// picked instead of sleeping.
				if(!isPetInRestingArea())
				{
					petDestination_ = sc_kPetDestination.sc_kPetDestinationRestingArea;
					startMovingAction();
				}
				else
				{
					animationLoop_ = SCUtil.getRandomNumberInRange(vgObj.getMinActionLoop(),vgObj.getMinActionLoop());
					string animName1 = getAnimationNameByType(action);
					playAnimation(animName1);
				}				
				break;
			case sc_kPetActionType.sc_kPetActionTypeEat:
				
				SCUIObject selObj = SCMainController.sharedMainController().selectedObject_;
				// Closes the attribute window when the linked house is the selected object.
				if(selObj && selObj.modelObject_.getClientId() == petHouseRefObj_.modelObject_.getClientId())
				{
					SCMainController.sharedMainController().removeAttributeWindow(false);
				}			
						
				// A loop of 0 plays the eating animation once; playScheduledAnimation then
				// restores the bowl and touchability.
				animationLoop_ = 0;
						
				stopCurrentAnimation();
				((SCPet)modelObject_).setEatFlag(false);
						
						
				//bowlPlacement

				petHouseRefObj_.updateBowlForBowlId(false, associatedBowl_);

				this.transform.localScale = new Vector3(eatingDirection_,1,1);
				string animName2 = getAnimationNameByType(action);
				playAnimation(animName2);
						
				break;
			default:
				break;
		}
	}
	
	/// <summary>
	/// Uses the same rectangle as the resting search in getAreaPoint, unclamped and with inclusive
	/// bounds.
	/// </summary>
	public bool isPetInRestingArea()
	{
		GridPoint pPoint = getObjectLocation();
		SCPetHouse houseModel = (SCPetHouse)petHouseRefObj_.getobjectModel();
		SCVGPetHouseProduct vgHouseProduct = (SCVGPetHouseProduct)houseModel.getVGObject();
		
		GridPoint housePoint = petHouseRefObj_.getObjectLocation();
		
		int restingAreaSize = vgHouseProduct.getRestingArea();
		int xStart  = (housePoint.x + 1) - restingAreaSize - houseModel.getSize().width;
		int xEnd    =  housePoint.x + restingAreaSize;
		
		int yStart  = (housePoint.y + 1) - restingAreaSize - houseModel.getSize().height;
		int yEnd    =  housePoint.y + restingAreaSize;
		
		
		bool flag = (pPoint.x >= xStart && pPoint.x <= xEnd && pPoint.y >= yStart && pPoint.y <= yEnd);
		return flag;
	}
	
	/// <summary>
	/// Called by playAnimation and by animationCompleteCallback after each play. With a loop of 2,
	/// calls one to three play the animation, and the fourth resets the count and picks the next
	/// action.
	/// </summary>
	public void playScheduledAnimation()
	{
		if(currentAnimCount_ > animationLoop_)
		{
			currentAnimCount_ = 0;
			
			if(animationName_ == ANIMATION_EAT)
			{
				petHouseRefObj_.updateBowlForBowlId(true, associatedBowl_);
				canBetouched_ = true;
			}
			performNextAction(false);
			return;
		}
		
		currentAnimCount_++;
		
		if(animalAnimationNode_)
		{	
			animalAnimationNode_.changeState(animationName_);
		}		
	}
	
	public void playAnimation(string name)
	{
		animationName_ = name;
		playScheduledAnimation();
	}
	
	/// <summary>
	/// Action-table keys are energy ceilings; each band runs from the previous key to its own, and
	/// the first from 0. If keys sort as 30, 70, 100, energy 50 picks the map under "70" and energy
	/// 30 the one under "30". Returns null with no product, no keys, or energy above every key.
	/// </summary>
	public ELMap getActionMap()
	{
		ELMap activityMap = null;
		SCVGPetProduct vgObject = (SCVGPetProduct)((SCPet)getobjectModel()).getVGObject();
		if(vgObject != null)
		{
			SCPet petModel = (SCPet)getobjectModel();
			ELMap petActivityMap  = vgObject.getActionTable();
			
			int petEnergy = petModel.getEnergy();
			
			ELArray key = petActivityMap.getAllKeysN();
			if(key != null && key.count() > 0)
			{
				SCUtil.sortArrayOfStringValues(key);
				for(int count = key.count(), index = 0; index < count; index++)
				{
					int lowestEnergy  = (index <= 0 ) ? 0 : int.Parse(key.getStringValueAtIndex(index - 1,"0"));
					int higestEnergy  = int.Parse(key.getStringValueAtIndex(index,"0"));
					if(petEnergy >= lowestEnergy && petEnergy <= higestEnergy)
					{
						activityMap =  (ELMap)petActivityMap.getValueForKey(higestEnergy.ToString());

						break;
					}
				}		
			}	
		}			
		
		return activityMap;
	}
	
	/// <summary>
	/// Hides the static sprite and loads the animated prefab from the pet's resource folder. Its
	/// sorting order is house zIndex + 500 minus local y, so a lower position draws on top. The
	/// animation component found in the children gets the store key and this pet as parent.
	/// </summary>
	public void startCCBAnimation()
	{
		sp_.enabled = false;

        SCPet petModel = (SCPet)modelObject_;
        SCVGPetProduct vgProduct = (SCVGPetProduct)petModel.getVGObject();
        string folderPath = SCUtil.getResourceFolderPath(vgProduct, kGResourceType.kGResourceTypeZip);
        string ccbifile = folderPath + "1";
        GameObject ccbObject = SCUtil.LoadGameObject(ccbifile);
        if (ccbObject != null)
        {
            GameObject objectNode = UnityEngine.Object.Instantiate(ccbObject) as GameObject;
            objectNode.transform.SetParent(this.transform);
            objectNode.transform.localPosition = Vector3.zero;
            meshRenderer = objectNode.GetComponentInChildren<MeshRenderer>();
            meshRenderer.sortingOrder = petHouseRefObj_.zIndex_ + 500 - (int)this.transform.localPosition.y;
        }
        animalAnimationNode_ = GetComponentInChildren<SCAnimalAnimationUI>();
        animalAnimationNode_.setStoreKey(vgProduct.getKey());
		animalAnimationNode_.setParentRef(this);
        animationLoop_ = 0;
        currentAnimCount_ = 0;
	}
	
	/// <summary>
	/// Walk and run endings are ignored because tweens drive stepping; other animations go through
	/// playAnimation, which counts repeats.
	/// </summary>
	public void animationCompleteCallback(string animName)
	{
		
		if(animName == ANIMATION_WALK_BACK  || 
			animName == ANIMATION_WALK_FRONT|| 
			animName == ANIMATION_RUN_BACK  ||
			animName == ANIMATION_RUN_FRONT )
		{
			return;
		}
		
		playAnimation(animName);
	}
	
	
	/// <summary>
	/// Needed before area, feed, resting or eat logic, all of which read petHouseRefObj_.
	/// </summary>
	public void setParentDelegate(SCUIPetHouse delegate1)
	{
		petHouseRefObj_ = delegate1;
	}
	
	private void stopCurrentAnimation()
	{
	}

	
	private string getAnimationNameByType(sc_kPetActionType action)
	{
		string animName = string.Empty;		

		switch(action)
		{
			case sc_kPetActionType.sc_kPetActionTypeStand:
				animName = ANIMATION_STAND;
				break;
			case sc_kPetActionType.sc_kPetActionTypeSit:
				animName = ANIMATION_SIT;
				break;
			case sc_kPetActionType.sc_kPetActionTypeSleep:
				animName = ANIMATION_SLEEP;
				break;
			case sc_kPetActionType.sc_kPetActionTypeKnead:
				animName = ANIMATION_KNEAD;
				break;
			case sc_kPetActionType.sc_kPetActionTypeSniff:
				animName = ANIMATION_SNIFF;
				break;
			case sc_kPetActionType.sc_kPetActionTypeEat:
				animName = ANIMATION_EAT;
				break;
			default:
				animName = ANIMATION_STAND;
				break;
		}
			
		return animName;
	}
	
	/// <summary>
	/// False without a house or when the model cannot eat; otherwise the bowl manager decides,
	/// given the house client id and this pet.
	/// </summary>
	public bool checkAndApplyFeedAction()
	{
		if(petHouseRefObj_ == null)
		{
			return false;
		}
		
		bool canEat = ((SCPet)modelObject_).canEatFood();	
		
		if(!canEat)
		{
			return false;
		}
		
		string pHouseId = petHouseRefObj_.modelObject_.getClientId();
		
		SCPetBowlManager petMgr = SCGameState.sharedGameState().getPetBowlManager();
		bool result = petMgr.checkAndApplyFeedAction(pHouseId, this);
		
		return result;
	}
		
	public SCUIPetHouse getParentDelegate()
	{
		return petHouseRefObj_;
	}
	
	
	public void rotateObject(bool rotate)
	{
		
	}
	
	public bool isMyTouch (Vector3 pixelPoint)
	{
		sc_kTouchType type = SCMainController.sharedMainController().getTouchDetectionType();
		bool isMyTouch = false;
		// In pixel-read mode the sprite alone is tested; otherwise the front-left image path is
		// passed as the reference.
		if(type == sc_kTouchType.sc_kTouchTypeGLReadPixel)
		{
			if(isCcbi_)
			{
				SC.Log("============Touched UIPet Result: %s" + isMyTouch);
			}
			else
			{
				
				isMyTouch = SCSettings.isTransparentWithSprite(sp_, pixelPoint);
			}
		}
		else
		{				
            string refImagePath = modelObject_.getImagesPath(sc_kObjectOrientation.sc_kObjectOrientationFrontLeft);
            if (!isCcbi_)
			{
				isMyTouch = SCSettings.isTransparentWithSprite(sp_,  pixelPoint, refImagePath);
			}
						
		}
		
		// isTransparentWithSprite reports transparency, so the result is flipped: an opaque pixel
		// is a hit, and so is any touch on an animated pet, which is not checked.
		return isMyTouch?false:true;
	}

	/// <summary>
	/// Adds the ticket cost only when the product has one, always adds the pet store key, and
	/// returns the buying event key.
	/// </summary>
	public string populateLogInfoAngReturnBuyingEventKey(ELMap map)
	{
		SCObject modelClone 	 = modelObject_;
		ELString strPetID 		 = new ELString(modelClone.getStoreKey());
		
		SCVGPetProduct vgPetProduct = (SCVGPetProduct)modelClone.getVGObject();
		ELMap    pCost   	     = vgPetProduct.getCostInTickets();
		
		if(pCost != null)
		{
			map.setKeyValue("tickets_paid", pCost);
		}
		
		map.setKeyValue("pet_id", strPetID);
		return "SHOPPET";
	}
	
	/// <summary>
	/// Types other than cat, dog and horse get an empty sound name.
	/// </summary>
	public string getSoundEffect()
	{
		switch(((SCPet)modelObject_).getAnimalType())
		{
		case sc_kAnimalType.sc_kAnimalTypeCat:
			return Constants.KGAME_SOUND_PET_CAT;
		case sc_kAnimalType.sc_kAnimalTypeDog:
			return Constants.KGAME_SOUND_PET_DOG;
		case sc_kAnimalType.sc_kAnimalTypeHorse:
			return Constants.KGAME_SOUND_PET_HORSE;
		}
		return string.Empty;
	}
	
	/// <summary>
	/// When another object sits at the pet's cell and that object's x minus half its width, or y
	/// minus half its height, is below the pet's, the pet takes that object's zIndex. Half sizes
	/// use integer division.
	/// </summary>
	public void calculateNewZIndex(int ZIndexOffset)
	{
		GridSize objSize	= modelObject_.getSize();
		GridPoint objPoint 	= modelObject_.getLocation();
		
		SCUIObject armodel  = SCGridController.sharedSCGridController().getUIObjectAtModelPoint(objPoint);
		
		if(armodel != null)
		{
			GridSize arObjsize 	= armodel.getObjectSize();
			GridPoint arObjPoint 	= armodel.getObjectLocation();
			
			if(arObjPoint.x - arObjsize.width/2 < objPoint.x || arObjPoint.y - arObjsize.height/2 < objPoint.y)
			{
				zIndex_ = armodel.zIndex_;
				return;
			}
		}
		
		GridPoint dimPoint 	= new GridPoint(objPoint.x, objPoint.y - objSize.height + 1);
		// For a pet at (10,20) with height 1 and offset 5041, this gives 710 + 1420 + 5041 = 7171.
		zIndex_ = (71 * dimPoint.x) + (71 * dimPoint.y) + ZIndexOffset;
		
		bool isThisTruck = SCOrderTruck.sharedInstance().getIsTruckAvailable();
		if(isThisTruck)
		{
			GridPoint  truckPoint 	= SCOrderTruck.sharedInstance().getTruckStopPoint();
			// Pets within a few cells beside the truck stop, with bounds exclusive, are lowered by
			// 100.
			if(objPoint.x > truckPoint.x - 2 && objPoint.x < truckPoint.x + 3 
					&& objPoint.y > truckPoint.y && objPoint.y < truckPoint.y + 2)
			{
				
				zIndex_ = zIndex_ - 100;
				
			}
		}
		
	}
}
