/*
 * Drives the peddler on screen through a cycle of arrive, wait, leave and return, with coroutines
 * timed against server time. InitUI binds a model and builds fixed coming and going paths;
 * schedulePeddlerArrival then waits and walks the peddler in, or places it at its spot. On arrival
 * it idles and, for regular orders, starts a stay timer; taps open the order popup, whose choice
 * reaches doTradeWithPeddler, which sends it off or keeps it and asks SCPeddlerManager for a new
 * order. leavingFarmCallback waits until the model's arrival time and walks it back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SCPeddlerUI : SCWalkCharacterUI
{
	//private vars
	private sc_kNPCVisitorPosition position_;
	/// <summary>
	/// True from goPeddlerGo until leavingFarmCallback; it blocks taps and makes
	/// reachedAtdestination skip the end of the leaving walk.
	/// </summary>
	private bool isGoing_;
	/// <summary>
	/// Set while the order popup is shown; peddlerTimeEnd then defers leaving instead of walking
	/// off.
	/// </summary>
	private bool isPopUpOpen_;
	/// <summary>
	/// Marks a stay that ended while the popup was open, so a trade of type None still sends the
	/// peddler away.
	/// </summary>
	private bool isPeddlerTimeEnd_;
	/// <summary>
	/// Handle of the stay timer, kept so characterGoing, peddlerTimeEnd and trades can stop it.
	/// </summary>
	private Coroutine peddlerTimeEndCort_;
	/// <summary>
	/// Pending walk-in, cancelled by unSchedulePeddlerArrival.
	/// </summary>
	private Coroutine displayPeddlerCort_;
	/// <summary>
	/// Public so SCPeddlerManager.updatePeddlerArrivalTime can read it and double the walk time
	/// when a new order is made during leaving.
	/// </summary>
	public bool isPeddlerGoing_;
	public const string WALK_FRONT = "WalkFront";
	public const string WALK_BACK = "WalkBack";
	public const string HAPPY = "Happy";
	public const string SAD = "Sad";
	public const string IDLE = "Idle";
	public SCPeddlerUI ()
	{
	}
	//InitializeUI
	public void InitUI()
	{
		position_ = sc_kNPCVisitorPosition.sc_kNPCVisitorPositionNone;
		isGoing_ = false;
		isPopUpOpen_ = false;
		isPeddlerTimeEnd_ = false;
		isPeddlerGoing_ = false;
		createPaths();
	}
	//InitializeUIWithParameter
	public void InitUI(SCPeddlerModel model)
	{
		// Unlike the parameterless InitUI, this leaves isPeddlerGoing_ as it was.
		this.Initialize(model);
		position_ = sc_kNPCVisitorPosition.sc_kNPCVisitorPositionNone;
		isGoing_ = false;
		isPopUpOpen_ = false;
		isPeddlerTimeEnd_ = false;
		createPaths();
	}
	public SCWalkAnimationUI getWalkAnimation()
	{
		return walkAnimation;
	}
	public override void goingPathCallback()
	{
	}
	public override IEnumerator comingPathCallback()
	{
		yield return null;
	}
	void OnMouseDown ()
	{
		handleTouch();
	}
	public void handleTouch()
	{
		// Taps only count while the peddler idles at its spot and is not leaving.
		if(getNpcVisitorState() == sc_kNPCVisitorsState.sc_kNPCVisitorsStateIdle && !isGoing_)
		{
			SoundManager.sharedSoundManager(true).playButtonTapMusic();
			SCPopUpManager popUpManager = SCGameState.sharedGameState(true).getPopUpManager();
			if(popUpManager.canAdd())
			{
				SCPeddlerModel peddlerModel = (SCPeddlerModel)this.modelObject_;
				// A placeholder order from SCPeddlerManager.generatePeddler is filled in here
				// before the popup shows it.
				if(peddlerModel.getItemId() == string.Empty || peddlerModel.getItemId() == "0"
				   || peddlerModel.getQuantity() == -1 || peddlerModel.getPrice() == -1)
				{
					//when itemid empty means there iswrong order, generate new order as it is opening
					SCPeddlerManager.getInstance().updatePeddlerWithItemId();
				}
				isPopUpOpen_ = true;
				SCGameState.sharedGameState(true).getPopUpManager().addAndShowPopUp(SCPeddlerPopUp.getInstance());
			}
			
			SCControlLayer controlLayer = SCControlLayer.sharedControlLayer(true);
			controlLayer.closeShopIfOpen();
		}
	}
	public void doTradeWithPeddler(sc_kPeddlerOrderTradeType tradeStatus, string itemId = "")
	{
		Debug.Log("trading");
		isPopUpOpen_ = false;
		bool specialOrderSelected = false;
		bool enableTrade = true;
		bool canGoForTrade = true;
		bool specialOrder = ((SCPeddlerModel)modelObject_).getIsSpecialOrder();
		// None keeps the peddler unless its stay already ended; Accept or Decline on a special
		// order keeps it; Special always sends it off with a special order.
		switch(tradeStatus)
		{
		case sc_kPeddlerOrderTradeType.sc_kPeddlerOrderTradeNone :
			if(!isPeddlerTimeEnd_)
			{
				canGoForTrade = false;
			}
			break;
		case sc_kPeddlerOrderTradeType.sc_kPeddlerOrderTradeAccept :
		    if(specialOrder)
			{
				enableTrade = false;
			}
		    break;
		case sc_kPeddlerOrderTradeType.sc_kPeddlerOrderTradeDecline :
			if(specialOrder)
			{
				enableTrade = false;
			}
		    break;
		case sc_kPeddlerOrderTradeType.sc_kPeddlerOrderTradeSpecial :
			{
				specialOrderSelected = true;
			
			}
		    break;
		default :
		    break;
		}
		// Cleared before acting, so a deferred stay end is used at most once.
		isPeddlerTimeEnd_ = false;
		if(canGoForTrade)
		{
			if(enableTrade)
			{
				// Regular trades stop the stay timer and set isPeddlerGoing_ before updatePeddler,
				// so the new arrival time includes the doubled walk time.
				if(peddlerTimeEndCort_ != null)
					StopCoroutine(peddlerTimeEndCort_);
				isPeddlerGoing_ = true;
				goPeddlerGo(tradeStatus);
			}
			else
			{
				// A kept peddler gets its arrival set to now, and updatePeddler is called with
				// updatePeddlerTime false, so this arrival time stays while a new order is drawn.
				long serverTime = VGGameLoader.sharedInstance().getServerTime();
				((SCPeddlerModel)modelObject_).setArrivalTime(serverTime);
			}
			walkAnimation.hideBubbleNode();
			updatePeddler(enableTrade, itemId, specialOrderSelected);
		}
	}
	
	public IEnumerator peddlerTimeEndCallback(bool repeatFlag, float delay)
	{
		// With repeatFlag the end fires every delay seconds until stopped; otherwise once. It is
		// only started here with false.
		if(repeatFlag)
		{
			while(true)
			{
				yield return new WaitForSeconds(delay);
				peddlerTimeEnd(0f);
			}
		}
		yield return new WaitForSeconds(delay);
		peddlerTimeEnd(0f);
	}
	public void setIsPeddlerGoing(bool isGoing)
	{
		isPeddlerGoing_ = isGoing;
	}
	public bool getIsPeddlerGoing()
	{
		return isPeddlerGoing_;
	}
	//tradeAccept
	public void tradeAccept()
	{
		// Leaves and draws a new regular order with a new arrival time; unlike doTradeWithPeddler
		// this neither sets isPeddlerGoing_ nor stops the stay timer.
		goPeddlerGo(sc_kPeddlerOrderTradeType.sc_kPeddlerOrderTradeAccept);
		updatePeddler();
	}
	//tradeDecline
	public void tradeDecline()
	{
		goPeddlerGo(sc_kPeddlerOrderTradeType.sc_kPeddlerOrderTradeDecline);
		updatePeddler();
	}
	//tradeSpecialOrder
	public void tradeSpecialOrder(string itemId)
	{
		goPeddlerGo(sc_kPeddlerOrderTradeType.sc_kPeddlerOrderTradeSpecial);
		updatePeddler(true, itemId, true);
	}
	//updatePeddler
	public void updatePeddler(bool updatePeddlerTime = true, string itemId = "", bool isSpecialOrder = false)
	{
		SCPeddlerManager peddler = SCPeddlerManager.getInstance();
		if(isSpecialOrder)
		{
			// The speed is set before the manager computes the new arrival time from
			// peddler_.goingTotalTime().
			walkingSpeed_ = 800;
		}
		else
		{
			walkingSpeed_ = 300;
		}
		peddler.updatePeddlerWithItemId(updatePeddlerTime, itemId, isSpecialOrder);
	}
	public override void resourceNeededCallback(bool result, int gemUsed)
	{
		if (result)
		{
			// Only sends the peddler off happy; no new order is drawn here.
			goPeddlerGo(sc_kPeddlerOrderTradeType.sc_kPeddlerOrderTradeAccept);
		}
	}
	public sc_kObjectType getObjectType ()
	{
		return sc_kObjectType.sc_kObjectTypePeddler;
	}
	public void goPeddlerGo(sc_kPeddlerOrderTradeType type)
	{
		// Set even when walkAnimation is null, so taps stay blocked until leavingFarmCallback.
		isGoing_ = true;
		if (walkAnimation != null)
		{
			// Decline looks sad, Accept and Special look happy, and any other type walks off at
			// once through characterGoing.
			if(type == sc_kPeddlerOrderTradeType.sc_kPeddlerOrderTradeDecline)
			{
				walkAnimation.changeState(SAD);
			}
			else if(type == sc_kPeddlerOrderTradeType.sc_kPeddlerOrderTradeAccept || type == sc_kPeddlerOrderTradeType.sc_kPeddlerOrderTradeSpecial)
			{
				walkAnimation.changeState(HAPPY);
			}
			else
			{
				characterGoing();
			}
		}
	}
	public override void reachedAtdestination()
	{
		// Only an arrival is handled; the end of a leaving walk comes with isGoing_ true and is
		// skipped.
		if(!isGoing_)
		{
			isPeddlerGoing_ = false;
			isPeddlerTimeEnd_ = false;
			isPopUpOpen_ = false;
			SCPeddlerModel peddlerModel = (SCPeddlerModel)modelObject_;
			if(peddlerModel.getItemId() == string.Empty || peddlerModel.getItemId() == "0"
			   || peddlerModel.getQuantity() == -1 || peddlerModel.getPrice() == -1)
			{
				//when itemid empty means there iswrong order, generate new order as it is opening
				SCPeddlerManager.getInstance().updatePeddlerWithItemId();
			}
			walkAnimation.transform.localScale = new Vector3(1f, 1f, 1f);
			walkAnimation.changeState(IDLE);
			setNpcVisitorState(sc_kNPCVisitorsState.sc_kNPCVisitorsStateIdle);
			bool specialOrderFlag = peddlerModel.getIsSpecialOrder();
			if(!specialOrderFlag)
			{
				long serverTime = VGGameLoader.sharedInstance().getServerTime();
				long arrivalTime = ((SCPeddlerModel)modelObject_).getArrivalTime();
				ELMap peddlerConstants = SCUtil.getGameConstants().getPeddlerConstants();
				long peddlerStayTime = peddlerConstants.getLongValueForKey(Constants.STRING_KEY_PEDDLER_STAY_TIME, 7200L);
				arrivalTime = arrivalTime + peddlerStayTime;
				// Seconds left in a regular stay, e.g. arrival 1000, stay 7200 and server 2000
				// give 6200 seconds before peddlerTimeEnd; a stay already over ends at once.
				long goingTime = arrivalTime - serverTime;
				if(goingTime >= 0L)
				{
					peddlerTimeEndCort_ = StartCoroutine(peddlerTimeEndCallback(false, goingTime));
				}
				else
				{
					peddlerTimeEnd(0f);
				}
				
			}
			else
			{
				// Special orders get no stay timer and show their item in a bubble instead.
				walkAnimation.setBubbleNode(peddlerModel.getItemId());
			}
		}
	}
	//peddlerTimeEnd
	public void peddlerTimeEnd(float dt)
	{
		// With the popup open, leaving is deferred: the flag is set and the timer stopped, and a
		// None trade from doTradeWithPeddler sends the peddler off later.
		if(isPopUpOpen_)
		{
			isPeddlerTimeEnd_ = true;
			if(peddlerTimeEndCort_ != null)
				StopCoroutine(peddlerTimeEndCort_);
			return;
		}
		// Otherwise it walks off at regular speed and a new regular order with a new arrival time
		// is drawn.
		walkingSpeed_ = 300;
		characterGoing();
		updatePeddler();
	}
	//displayPeddler
	public void displayPeddler(float dt)
	{
		int orderIndex;
		if(position_ == sc_kNPCVisitorPosition.sc_kNPCVisitorPositionNew)
		{
			SCVGPathPoints vgPathPoint = (SCVGPathPoints)comingPath_.getValueAtIndex(0);
			Vector2 pathPoints = SCSettings.GetPositionAtGridPoint(new GridPoint(vgPathPoint.getX(), vgPathPoint.getY()));
			// Sort order from grid position, with a larger offset while entering; e.g. the first
			// coming point (66, 95) gives 71*66 + 71*95 + 10082 = 21513.
			orderIndex = (int)71 * vgPathPoint.getX() + (int)71 * vgPathPoint.getY() + 10082;
			transform.position = pathPoints;
		}
		else
		{
			// E.g. location (33, 18) gives 71*33 + 71*18 + 5041 = 8662.
			orderIndex = (int)71 * modelObject_.getLocation().x + (int)71 * modelObject_.getLocation().y + 5041;
		}
		startCCBAnimation(position_);
		getWalkAnimation().ReOrder(orderIndex);
	}
	//startCCBAnimation
	public void startCCBAnimation(sc_kNPCVisitorPosition position)
	{
		SCVGNpcVisitor npcVisitor = (SCVGNpcVisitor) modelObject_.getVGObject();
		string fileName = SCUtil.getResourceFolderPath(npcVisitor, kGResourceType.kGResourceTypeZip);
		walkAnimation = this.GetComponent<SCWalkAnimationUI>();
		// Arrived snaps the peddler to the model location and runs reachedAtdestination directly;
		// any other position walks it in along the coming path.
		if(position == sc_kNPCVisitorPosition.sc_kNPCVisitorPositionArrived)
		{
			pathIndex_ = 0;
			GridPoint position_ = modelObject_.getLocation();
			Vector2 setWalkCharacterPlayerLocation = SCSettings.GetPositionAtGridPoint(position_);
			Vector3 walkCharacterPosition = new Vector3((float)setWalkCharacterPlayerLocation.x, (float)setWalkCharacterPlayerLocation.y);
			transform.position = walkCharacterPosition;
			reachedAtdestination();
		}
		else
		{
			walkAnimation.changeState(WALK_BACK);
			walkAnimation.transform.localScale = new Vector3(1f, 1f, 1f);
			StartCoroutine(moveOnComingPath());
		}
	}
	//SCHEDULEPEDDLERARRIVAL
	public void schedulePeddlerArrival()
	{
		long serverTime = VGGameLoader.sharedInstance().getServerTime();
		long arrivalTime = ((SCPeddlerModel)modelObject_).getArrivalTime();
		// The wait before walking in, minus the walk itself. Example: arrival 1000, server 900 and
		// walk time 40 give 60 seconds of waiting; with walk time 150 the result is negative and
		// the peddler is placed at its spot now, as it is for an arrival in the past.
		long displayPeddlerAfterTime = arrivalTime - serverTime;
		if(displayPeddlerAfterTime >= 0L)
		{
			bool specialOrderFlag = ((SCPeddlerModel)modelObject_).getIsSpecialOrder();
			if(specialOrderFlag)
			{
				// Special orders run, so the speed is set before goingTotalTime() is read below.
				walkingSpeed_ = 800; 
			}
			displayPeddlerAfterTime = displayPeddlerAfterTime - (long)goingTotalTime();
			if(displayPeddlerAfterTime >= 0L)
			{
				displayPeddlerCort_ = StartCoroutine(DisplayPeddlerCallback(displayPeddlerAfterTime));
				position_ = sc_kNPCVisitorPosition.sc_kNPCVisitorPositionNew;
			}
			else
			{
				position_ = sc_kNPCVisitorPosition.sc_kNPCVisitorPositionArrived;
				displayPeddler(0f);
			}
		}
		else
		{
			position_ = sc_kNPCVisitorPosition.sc_kNPCVisitorPositionArrived;
			displayPeddler(0f);
		}
	}
	public IEnumerator DisplayPeddlerCallback(float delay)
	{
		yield return new WaitForSeconds(delay);
		displayPeddler(0f);
	}
	//createPaths
	public void createPaths()
	{
		Debug.Log("create paths");
		goingPath_ = new ELArray();
		comingPath_ = new ELArray();
		// The coming path runs from (66, 95) to (66, 28) and the going path is its reverse, so
		// leaving starts where arriving ends.
		SCVGPathPoints point = new SCVGPathPoints(66, 95);
		comingPath_.addValue(point);
		point = new SCVGPathPoints(66, 28);
		comingPath_.addValue(point);
		
		point = new SCVGPathPoints(66, 28);
		goingPath_.addValue(point);
		point = new SCVGPathPoints(66, 95);
		goingPath_.addValue(point);
		walkingSpeed_ = 100;
	}
	//characterGoing
	public override void characterGoing()
	{
		// Stops the stay timer so it cannot fire peddlerTimeEnd again while leaving.
		if(peddlerTimeEndCort_ != null)
			StopCoroutine(peddlerTimeEndCort_);
		bool isSpecialOrder = ((SCPeddlerModel)modelObject_).getIsSpecialOrder();
		if(isSpecialOrder)
		{
			runFront();
		}
		else
		{
			walkFront();
		}
		// The going path's first point equals the coming path's end, where the peddler stands.
		pathIndex_ = 1;
		walkAnimation.hideBubbleNode();
		moveOnGoingPath();
	}
	//characterComing
	public override void characterComing(float dt)
	{
		bool isSpecialOrder = ((SCPeddlerModel)modelObject_).getIsSpecialOrder();
		if(isSpecialOrder)
		{
			runBack();
		}
		else
		{
			walkBack();
		}
		StartCoroutine(moveOnComingPath());
	}
	public override void leavingFarmCallback()
	{
		isGoing_ = false;
		long serverTime = VGGameLoader.sharedInstance().getServerTime();
		long arrivalTime = ((SCPeddlerModel)modelObject_).getArrivalTime();
		// Example: arrival 1680 and server 1100 give a 580 second wait before walking back; a past
		// arrival comes back at once, and special orders always return after 5 seconds.
		long schedulingTime = arrivalTime - serverTime;
		bool isSpecialOrder = ((SCPeddlerModel)modelObject_).getIsSpecialOrder();
		if(isSpecialOrder)
		{
			schedulingTime = 5;
		}
		if(schedulingTime >= 0)
		{
			StartCoroutine(characterComingCallback(schedulingTime));
		}
		else
		{
			characterComing(0f);
		}
	}
	public IEnumerator characterComingCallback(float delay)
	{
		yield return new WaitForSeconds(delay);
		characterComing(0f);
	}
	public void runBack()
	{
		// Running uses speed 800 and walking 300, the same values updatePeddler sets.
		walkingSpeed_ = 800;
		walkAnimation.changeState("RunBack");
	}
	public void runFront()
	{
		walkingSpeed_ = 800;
		walkAnimation.changeState("RunFront");
	}
	public void walkBack()
	{
		walkingSpeed_ = 300;
		walkAnimation.changeState(WALK_BACK);
	}
	public void walkFront()
	{
		walkingSpeed_ = 300;
		walkAnimation.changeState(WALK_FRONT);
	}
	public void unSchedulePeddlerArrival()
	{
		// Cancels a pending walk-in started by schedulePeddlerArrival; a peddler already shown is
		// not affected.
		if(displayPeddlerCort_ != null)
			StopCoroutine(displayPeddlerCort_);
	}
}
