/*
 * Runs an NPC visitor on the map. It places or walks the visitor in, idles it with a request
 * bubble, moves it to free grid spots on a timer, and sends it off after a trade.
 * scheduleNPCArrival compares the arrival time with server time to choose New or Arrived.
 * displayNPCVisitor positions and sorts the sprite, and startCCBAnimation either snaps it to the
 * model location or starts the coming-path coroutine. Tapping an idle visitor opens the request
 * pop-up, whose buttons call tradeAccept, tradeDecline or tradeWait. isGoing_,
 * canScheduleForRandomMove and the stored wander coroutine are the state these paths share.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// SCNpcVisitorUI this is the UI class for NPC visitors which take requests  to fulfil.
/// </summary>
public class SCNpcVisitorUI : SCWalkCharacterUI
{
    public const string WALK_FRONT = "WalkFront";
    public const string WALK_BACK = "WalkBack";
    public const string HAPPY = "Happy";
	public const string IDLE = "Idle";

    /// <summary>
    /// Arrival mode set by scheduleNPCArrival; displayNPCVisitor reads it to decide where the
    /// sprite starts and passes it on to startCCBAnimation.
    /// </summary>
    private sc_kNPCVisitorPosition position_ = sc_kNPCVisitorPosition.sc_kNPCVisitorPositionNone;
    /// <summary>
    /// Set by goSiemenGo and not cleared in this class; once true, taps are ignored and
    /// reachedAtdestination no longer returns the visitor to idle.
    /// </summary>
    private bool isGoing_ = false;

    /// <summary>
    /// After the plain Idle state, one of these names is picked at random each time the visitor
    /// settles.
    /// </summary>
    public string[] IdleAnimations = new string[]
    {
        "HandWaving",
        "RandomAction"
    };

    public SCNpcVisitorUI()
    {
        position_ = sc_kNPCVisitorPosition.sc_kNPCVisitorPositionNone;
    }
    
    /// <summary>
    /// A model-backed visitor may wander from the start; a tap turns wandering off until Wait turns
    /// it back on.
    /// </summary>
    public SCNpcVisitorUI(SCNpcVisitorModel model)
        : base(model)
    {
        position_ = sc_kNPCVisitorPosition.sc_kNPCVisitorPositionNone;
        canScheduleForRandomMove = true;
        isGoing_ = false;
    }

    public void startCCBAnimation(sc_kNPCVisitorPosition position)
    {
        SCVGNpcVisitor viewObject = (SCVGNpcVisitor)modelObject_.getVGObject();
        string zipName = SCUtil.getResourceFolderPath(viewObject, kGResourceType.kGResourceTypeZip); 

        // The component is cached here, and later methods use walkAnimation directly;
        // displayNPCVisitor calls ReOrder on it right after this method returns.
        walkAnimation = GetComponent<SCWalkAnimationUI>();
        walkAnimation.setBubbleNode(((SCNpcVisitorModel)modelObject_).getItemId());

        // An Arrived visitor is put straight on its model grid point and settles at once; any
        // other mode faces it back and walks the coming path.
        if (position == sc_kNPCVisitorPosition.sc_kNPCVisitorPositionArrived)
        {
            pathIndex_ = 0;
            GridPoint location = modelObject_.getLocation();
            Vector3 position1 = SCSettings.GetPositionAtGridPoint(location);
            // Rebuilding the vector with two components sets z to 0.
            position1 = new Vector3(position1.x, position1.y);
            transform.position = position1;


            reachedAtdestination();
        }
        else
        {
            walkAnimation.changeState(SCNpcVisitorUI.WALK_BACK); 
	        walkAnimation.transform.localScale = new Vector3(1f,1f,1f);   


            StartCoroutine(moveOnComingPath());
        }
    }

    public SCWalkAnimationUI getWalkAnimation()
    {
        return walkAnimation;
    }


    public override void goingPathCallback()
    {
        int pathIndex = pathIndex_;

        // At index 2 of the going path, the sprite goes back to an unflipped x scale.
        if (pathIndex == 2)
        {
            walkAnimation.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    public override IEnumerator comingPathCallback()
    {
        int pathIndex = pathIndex_;

		// At index 2 of the coming path, the sprite is mirrored with a negative x scale; the going
		// path and reachedAtdestination both reset it to 1.
		if (pathIndex == 2)
			{
				walkAnimation.transform.localScale = new Vector3(-1f, 1f, 1f);
			}

        yield return null;
    }
     
    /// <summary>
    /// Unity calls this when the visitor's collider is clicked or tapped.
    /// </summary>
    void OnMouseDown()
    {
        handleTouch();
    }

    public void handleTouch()
    {
        // Only an idle visitor that is not leaving reacts; taps while it walks or after a trade do
        // nothing.
        if (sc_kNPCVisitorsState.sc_kNPCVisitorsStateIdle == getNpcVisitorState() && !isGoing_)
        {
            
            SoundManager.sharedSoundManager(true).playButtonTapMusic();

            SCPopUpManager popupMgr = SCGameState.sharedGameState(true).getPopUpManager();
            // If the pop-up manager refuses a new pop-up, nothing opens, but an open shop is still
            // closed below.
            if (popupMgr.canAdd())
            {
                SCVGNpcVisitor viewObject = (SCVGNpcVisitor)modelObject_.getVGObject();
                string zipName = SCUtil.getResourceFolderPath(viewObject, kGResourceType.kGResourceTypeZip);

                string fullModelName = ELFileUtil.getBundledPathWithFile(zipName);

                //get npc name 
                string key = viewObject.getName();
                SCGameState.sharedGameState(true).getPopUpManager().addAndShowPopUp(SCVisitorLayer.getInstance(this, zipName, key));
                // Wandering stops while the request is shown, so the visitor stays put; Wait turns
                // it back on, while Accept and Decline send the visitor away.
                canScheduleForRandomMove = false;
                if (moveToAvailablePosition_couroutine != null)
                    StopCoroutine(moveToAvailablePosition_couroutine);
            }

            SCControlLayer controlLayer = SCControlLayer.sharedControlLayer(true);
            controlLayer.closeShopIfOpen();
        }
    }


    
    /// <summary>
    /// Returns true only when the checker reports the requested quantity is available; the visitor
    /// then logs the fulfilment, plays the accept emoji and leaves. This object is passed to the
    /// checker, and its resourceNeededCallback override completes the accept if it is later called
    /// with true.
    /// </summary>
    public bool tradeAccept()
    {

        SCNpcVisitorModel model = (SCNpcVisitorModel)modelObject_;
        string itemId = model.getItemId();
        int quantity = model.getQuantity();

        SCMainController.sharedMainController(true).showResourceNeedOnCollide = true;

        SCResourceChecker checker = new SCResourceChecker(this);

        bool bResFlag = checker.checkResourcesAvailablity(itemId, quantity, "default_msg");
        if (bResFlag)
        {
            SCVGNpcVisitor viewObject = (SCVGNpcVisitor)model.getVGObject();
            SCAnalyticsManager.sharedSCAnalyticsManager(true).logNpcEvents(Constants.ANALYTICS_LOG_EVID_NPCFULFILL, viewObject.getKey(), itemId, quantity, model.getcoinRewarded(), kGPremiumItemType.kItemCoin);
            //emit thumbs up particles
            SCParticlesManager.Instance.PlayVisitorAcceptEmojiParticles(transform);
            goSiemenGo(sc_kNPCVisitorsOrderTradeType.sc_kNPCVisitorsOrderTradeAccept);
        }
        return bResFlag;
    }


    public void tradeDecline()
    {
        SCNpcVisitorModel model = (SCNpcVisitorModel)modelObject_;
        string itemId = model.getItemId();
        int quantity = model.getQuantity();

        SCVGNpcVisitor viewObject = (SCVGNpcVisitor)model.getVGObject();
        SCAnalyticsManager.sharedSCAnalyticsManager(true).logNpcEvents(Constants.ANALYTICS_LOG_EVID_NPCDECLINE, viewObject.getKey(), itemId, quantity, model.getcoinRewarded(), kGPremiumItemType.kItemCoin);
        // Declining does no resource check: it logs, starts the departure and plays the decline
        // emoji.
        goSiemenGo(sc_kNPCVisitorsOrderTradeType.sc_kNPCVisitorsOrderTradeDecline);
        //emit thumbs down particles
        SCParticlesManager.Instance.PlayVisitorDeclineEmojiParticles(transform);
    }


    public void tradeWait()
    {
        canScheduleForRandomMove = true;
        // Wandering resumes after a fixed 1 second instead of the visitor's idle interval.
        moveToAvailablePosition_couroutine = StartCoroutine(moveToAvailablePosition(1.0f));
    }

    public override void resourceNeededCallback(bool result, int gemUsed)
    {
        // Only a true result starts an accepted departure; false leaves the visitor where it is.
        if (result)
        { 
            goSiemenGo(sc_kNPCVisitorsOrderTradeType.sc_kNPCVisitorsOrderTradeAccept);
        }
    }

    public sc_kObjectType getObjectType()
    {
        return sc_kObjectType.sc_kObjectTypeNPCVisitors;
    }


    /// <summary>
    /// Starts the departure. It marks the visitor as going, cancels a pending wander, hides the
    /// bubble, and shows Happy only for an accepted trade. It then tells the NPC manager to stop
    /// generating visitors and to process this trade, passing goingTotalTime().
    /// </summary>
    public void goSiemenGo(sc_kNPCVisitorsOrderTradeType type)
    {
		isGoing_ = true;

		if (moveToAvailablePosition_couroutine != null)
			StopCoroutine(moveToAvailablePosition_couroutine);

        walkAnimation.hideBubbleNode();
        if (walkAnimation && type == sc_kNPCVisitorsOrderTradeType.sc_kNPCVisitorsOrderTradeAccept)
        {
			walkAnimation.changeState(SCNpcVisitorUI.HAPPY);
        }


        // Invoke finds the method by its name string, so renaming moveOnGoingPath would break this
        // call without a compile error.
        Invoke("moveOnGoingPath", 2.5f);
        SCGameState.sharedGameState(true).getNPCVisitorManager().unscheduleNPCGeneration();
        //tell npc manager we need to removef rom map
        SCGameState.sharedGameState(true).getNPCVisitorManager().doTradeWithNPCVisitor((SCNpcVisitorModel)modelObject_, type, goingTotalTime());
    }

    #region Movement

    /// <summary>
    /// Holds the most recently started wander coroutine, so it can be stopped before a new one
    /// starts, on a tap, or on departure.
    /// </summary>
    Coroutine moveToAvailablePosition_couroutine;
    /// <summary>
    /// Gates whether settling at a destination schedules the next wander.
    /// </summary>
    private bool canScheduleForRandomMove = true;

    public override void reachedAtdestination()
    {
        if (!isGoing_) //may have already gotten another destination, if we did ignore current
        {
            SCNpcVisitorModel model = (SCNpcVisitorModel)modelObject_;
            // A visitor with no requested item gets one from the NPC manager the first time it
            // settles, and the bubble is refreshed to show it.
            if (model.getItemId() == string.Empty)
            {
                SCGameState.sharedGameState(true).getNPCVisitorManager().updateVisitorWithRequestedItem(model);
                walkAnimation.setBubbleNode(model.getItemId());
            }

            walkAnimation.transform.localScale = new Vector3(1f, 1f, 1f);
            walkAnimation.changeState(IDLE);

            // The integer form of Random.Range excludes its upper bound, so with the two default
            // names this yields index 0 or 1.
            string randomIdleAnimation = IdleAnimations[Random.Range(0, IdleAnimations.Length)];
            walkAnimation.changeState(randomIdleAnimation);

            walkAnimation.showBubbleNode();
            // The Idle state is what lets a tap open the pop-up and lets moveToAvailablePosition
            // move the visitor.
            setNpcVisitorState(sc_kNPCVisitorsState.sc_kNPCVisitorsStateIdle);
        }

        // While wandering is enabled, every settle schedules the next wander, which gives the
        // idle–move–idle loop.
        if (canScheduleForRandomMove)
            scheduleRandomMove(); 
    }

    public void scheduleRandomMove()
    {
        if (moveToAvailablePosition_couroutine != null)
            StopCoroutine(moveToAvailablePosition_couroutine);

        SCVGNpcVisitor visitor = (SCVGNpcVisitor)modelObject_.getVGObject();
        // The wait before the next move comes from the visitor definition's idle interval.
        float idleInterval = (float)visitor.getIdleInterval();
        moveToAvailablePosition_couroutine = StartCoroutine(moveToAvailablePosition(idleInterval));
    }

    public void displayNPCVisitor(float dt)
    {
        Debug.Log("Displaying NPC visitor");

        int zOrder;
        // A New visitor starts on the first point of its coming path; any other visitor is sorted
        // by its model location.
        if (position_ == sc_kNPCVisitorPosition.sc_kNPCVisitorPositionNew)
        {
            SCVGPathPoints point_demo = (SCVGPathPoints)comingPath_.getValueAtIndex(0);
            Vector3 position = SCSettings.GetPositionAtGridPoint(new GridPoint(point_demo.getX(), point_demo.getY())); 
            transform.position = position;

            // The sort order rises with x+y. For grid point (3,4) it is 71*3 + 71*4 + 10082 =
            // 10579.
            zOrder = 71 * point_demo.getX() + 71 * point_demo.getY() + 10082; //set order so that it is in front of other buildings diaplyed.(actual 999)
        }
        else
        {
            zOrder = 71 * modelObject_.getLocation().x + 71 * modelObject_.getLocation().y + 10082; //set order so that it is in front of other buildings diaplyed.(actual 999)
        }

        startCCBAnimation(position_);
        getWalkAnimation().ReOrder(zOrder);
    }

    public void scheduleNPCArrival()
    {
        // Both times come from the server clock and the model, so the result does not depend on
        // the device clock.
        long currentTime = VGGameLoader.sharedInstance().getServerTime();

        long arrivalTime;
        var npcModel = (SCNpcVisitorModel)modelObject_;

        arrivalTime = npcModel.getArrivalTime();
        long diff = arrivalTime - currentTime;

        // When diff is 0 or more, the display is delayed by diff and the visitor walks in as New.
        // When diff is negative, the visitor is shown at once as Arrived. For example, arrival
        // 1000 with server time 990 gives 10 and a delayed walk-in; server time 1005 gives -5 and
        // immediate placement.
        if (diff >= 0)
        {
            LeanTween.delayedCall(gameObject, diff, () =>
            {
                displayNPCVisitor(0.0f);
            });

            // This runs after the delayed call is registered but before it fires, so
            // displayNPCVisitor reads New.
            position_ = sc_kNPCVisitorPosition.sc_kNPCVisitorPositionNew;
        }
        else
        {
            position_ = sc_kNPCVisitorPosition.sc_kNPCVisitorPositionArrived;
            displayNPCVisitor(0.0f);
        }
    }

    public override void moveToDestination()
    {
        // While Walking, taps and wander moves are ignored until the tween completes and
        // reachedAtdestination sets Idle again.
        setNpcVisitorState(sc_kNPCVisitorsState.sc_kNPCVisitorsStateWalking);

        GridPoint desiredGridPoint = modelObject_.getLocation();
        Vector2 CurrentPixelPosV2 = GridManager.instance.screen_to_map(transform.position.x, transform.position.y);
        Vector2 a_pointV2 = Camera.main.WorldToScreenPoint(new Vector2(transform.position.x, transform.position.y));

        // The current grid cell is found by converting the world position to screen coordinates
        // first, because the grid lookup takes a screen position.
        GridPoint CurrentGridPoint = SCSettings.GetGridPointFromScreenPosition(a_pointV2);

        setDirection(CurrentGridPoint, desiredGridPoint);
        Vector3 displacedPos = SCSettings.GetPositionAtGridPoint(desiredGridPoint);

        displacedPos = new Vector3(displacedPos.x, displacedPos.y);
        float dt = calculateRequiredTime(displacedPos);
        LeanTween.move(gameObject, displacedPos, dt).setSpeed(dt).setOnComplete(() =>
        {
            reachedAtdestination();
        }).setOnUpdate((float f) =>
        {
            // Each tween step recomputes the sort order from the model location, which is the
            // target point rather than the point the sprite is passing.
            getWalkAnimation().ReOrder(71 * modelObject_.getLocation().x + 71 * modelObject_.getLocation().y + 10082); //set order so that it is in front of other buildings diaplyed.(actual 999)
        });
    }

    public IEnumerator moveToAvailablePosition(float dt)
    {
        // Only acts if the visitor is still Idle after the wait; if it has become busy, this
        // wander is skipped and nothing here reschedules it.
        yield return new WaitForSeconds(dt);

        if (sc_kNPCVisitorsState.sc_kNPCVisitorsStateIdle == getNpcVisitorState())
        {
            GridPoint availableGridPosition = SCGameState.sharedGameState(true).getNPCVisitorManager().getAvailaleNPCPosition((SCNpcVisitorModel)modelObject_);

            /*set new location to npc model*/
            modelObject_.setLocation(availableGridPosition);

            // moveToDestination takes its target from the model location that was just set.
            moveToDestination();
        }
    }

    public void unScheduleNPCArrival()
    {
    }

    #endregion
}
