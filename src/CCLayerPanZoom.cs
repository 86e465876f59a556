/*
 * Turns events from the camera's touch controller into farm actions: taps go to the main
 * controller, long presses pick up movable objects, and drags move a picked-up object across the
 * grid. While an object is dragged, the camera is pushed when the finger reaches a screen edge.
 * OnFingerDown records the screen and grid points that the long-press handler later reuses, so it
 * must fire first. Start plays pending tutorial steps, including the train repair intro.
 * resetTouchState lets other code block taps and long presses, while drags keep working.
 */
using BitBenderGames;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CCLayerPanZoom : MonoBehaviour
{

    private BitBenderGames.TouchInputController touchInputController;

    private BitBenderGames.MobileTouchCamera mobileTouchCamera;

    private static CCLayerPanZoom sharedInstance;

    private Camera cam;

    /// <summary>
    /// Four edge strips: while an object is dragged, a finger inside any of them moves the camera
    /// focus target toward it.
    /// </summary>
    [SerializeField]
    private RectTransform TopBoundery;
    [SerializeField]
    private RectTransform BottomBoundry;

    [SerializeField]
    private RectTransform LeftBoundery;
    [SerializeField]
    private RectTransform RightBoundery;

    #region Variables declaration start

    /// <summary>
    /// Screen and grid positions of the last finger down, read later by the long-press handler.
    /// </summary>
    private Vector2 lastPixelPoint;
    private GridPoint lastModelPoint;

    /// <summary>
    /// True while the KeepFocused coroutine runs.
    /// </summary>
    private bool isFocusing;

    /// <summary>
    /// Changed through resetTouchState; when false, taps and long presses are ignored.
    /// </summary>
    private bool shouldPassTouches = true;

    #endregion

    #region Initialization & Update

    /// <summary>
    /// Returns the instance set by the most recent Awake, or null before any has run.
    /// </summary>
    public static CCLayerPanZoom getSharedPanZoom()
    {
        return sharedInstance;
    }

    public void Awake()
    {
        // Both components are taken from the camera that MobileTouchCamera.Instance reports as
        // main, so that singleton has to exist before this Awake runs.
        cam = BitBenderGames.MobileTouchCamera.Instance.main;

        mobileTouchCamera = cam.GetComponent<BitBenderGames.MobileTouchCamera>();
        touchInputController = cam.GetComponent<BitBenderGames.TouchInputController>();

        // Each TouchInputController_ handler below is subscribed here, along with the extended
        // pinch handler.
        touchInputController.OnInputClick += (TouchInputController_OnInputClick);
        touchInputController.OnDragStart += (TouchInputController_OnDragStart);
        touchInputController.OnDragStop += (TouchInputController_OnDragStop);
        touchInputController.OnDragUpdate += (TouchInputController_OnDragUpdate);
        touchInputController.OnFingerDown += (TouchInputController_OnFingerDown);
        touchInputController.OnFingerUp += (TouchInputController_OnFingerUp);
        touchInputController.OnPinchStart += (TouchInputController_OnPinchStart);
        touchInputController.OnPinchStop += (TouchInputController_OnPinchStop);
        touchInputController.OnLongTapProgress += (TouchInputController_OnLongTapProgress);

        touchInputController.OnPinchUpdate += (TouchInputController_OnPinchUpdate);
        touchInputController.OnPinchUpdateExtended += (HandlePinchUpdateExtendedDelegate);

        sharedInstance = this;
    }

    void Start()
    {
        SCGameState gs = SCGameState.sharedGameState(true);
        SCTutorialManager tutorialMgr = gs.getTutorialManager();
        int currentUserLevel = gs.getUser().getLevel();
        int trainUnlockLevel = SCGameState.sharedGameState(true).getTrainOrdersManager().getTrainUnlockLevel();

        // The tutorial arrow positions are set up on scene start until the truck collect step is
        // done.
        bool isTruckCollectDone = tutorialMgr.isDone(kTutorialStep.kTutorialTruckCollectAction);
        if (!isTruckCollectDone)
        {
            tutorialMgr.setPositionsForTutorialArrow();
        }

        bool isBMark = tutorialMgr.isDone(kTutorialStep.kTutorialBreadMakingNote);
        // The bread making note plays only for users at exactly level 2 who have not finished it.
        if (!isBMark && currentUserLevel == 2)
        {
            tutorialMgr.playTutorial(kTutorialStep.kTutorialBreadMakingNote, 2.0f);
        }

        // GA TRAIN REPAIR TUTORIAL:
        if (VGGameConfig.sharedInstance().isGreenAcresReskin() && currentUserLevel >= trainUnlockLevel)
        {
            bool isIntroNpcDone = tutorialMgr.isDone(kTutorialStep.kTutorialTrainIntroNPC);
            bool isIntroDone = tutorialMgr.isDone(kTutorialStep.kTutorialTrainIntroStation);

            // If the train was already called before either intro step finished, the intro is
            // skipped: both intro steps and the train tutorial step are marked done.
            if (gs.getTrainOrdersManager().getTrainRepairStatus() == kGTrainRepairModeType.kgTrainCalled
                && !isIntroNpcDone && !isIntroDone)
            {
                tutorialMgr.setDone(kTutorialStep.kTutorialTrainIntroNPC, 0.8f);
                tutorialMgr.setDone(kTutorialStep.kTutorialTrainIntroStation, 0.8f);
                tutorialMgr.setDone(kTutorialStep.kTutorialTrainTutorialDone, 0.8f);
            }

            // The NPC intro comes first; the station intro is reached only once the NPC step is
            // done. Both branches lock the control menu before playing.
            if (gs.getTrainOrdersManager().getTrainRepairStatus() == kGTrainRepairModeType.kgTrainReadyToRepair
                && !isIntroNpcDone)
            {
                SCControlLayer.sharedControlLayer(true).controlMenuSetEnabled(kControlMenuButtonsEnabled.kEnableNone);
                tutorialMgr.playTutorial(kTutorialStep.kTutorialTrainIntroNPC, 2.0f);
            }
            else if (gs.getTrainOrdersManager().getTrainRepairStatus() == kGTrainRepairModeType.kgTrainReadyToRepair
                && !isIntroDone)
            {
                SCControlLayer.sharedControlLayer(true).controlMenuSetEnabled(kControlMenuButtonsEnabled.kEnableNone);
                tutorialMgr.playTutorial(kTutorialStep.kTutorialTrainIntroStation, 2.0f);
            }
        }
    }
    #endregion

    #region Panzoom event methods

    private void HandlePinchUpdateExtendedDelegate(PinchUpdateData pinchUpdateData)
    {
    }

    void TouchInputController_OnPinchUpdate(Vector3 pinchCenter, float pinchDistance, float pinchStartDistance)
    {
    }

    /// <summary>
    /// Called repeatedly while a press is held, with progress rising toward 1. Nothing happens
    /// while touches are blocked, a tutorial is active or an object is being placed.
    /// </summary>
    private void TouchInputController_OnLongTapProgress(float progress)
    {
        if (!shouldPassTouches || SCGameState.sharedGameState(true).getTutorialManager().isTutorialActive())
            return;

        SCMainController mainController = SCMainController.sharedMainController(true);
        if (mainController.proposedObject_ != null)
            return;

        GridPoint modelPoint = SCSettings.GetGridPointFromScreenPosition(lastPixelPoint);

        if (mainController.selectedObject_ == null)
        {
            // With nothing selected, the object found near the recorded finger-down points is
            // picked up, but only if it can be moved.
            SCUIObject selection = mainController.getGridController().findObjectInGridTouchWindowNearModelPointAndTouchPoint(lastModelPoint, lastPixelPoint);

            if (selection != null && selection.getIsMovable())
            {
                selection.setObjectTouchState(sc_kObjectTouchState.sc_kObjectTouchStateSelect);
                mainController.selectedObject_ = selection;
            }
        }

        if (mainController.selectedObject_ != null && mainController.selectedObject_.getIsMovable())
        {
            if (!mainController.isCamFocucedOnItem)
            {
                // Above 0.25 progress the selection bar follows the hold; above 0.95 the bar is
                // hidden and the object enters drag mode, so the next OnDragUpdate moves it.
                if (progress > 0.25f)
                {
                    mainController.updateSelectionBar(progress, lastPixelPoint);
                }

                if (progress > 0.95f)
                {
                    mainController.hideSelectionBar();
                    mainController.objectSelectTouchEventAtModelPoint(lastModelPoint, lastPixelPoint);
                    mainController.isObjectDraggingMode_ = true;
                    mainController.hideSelectionBar();
                }
            }
        }
    }


    private void TouchInputController_OnFingerUp()
    {
    }

    private void TouchInputController_OnPinchStop()
    {
    }

    private void TouchInputController_OnPinchStart(Vector3 pinchCenter, float pinchDistance)
    {
    }

    /// <summary>
    /// The touch is recorded even when visiting a neighbor, so long presses still have positions;
    /// in that mode isObjectDraggingMode_ keeps its previous value.
    /// </summary>
    private void TouchInputController_OnFingerDown(Vector3 pos)
    {

        SCMainController mainController = SCMainController.sharedMainController(true);
        GridPoint modelPoint = SCSettings.GetGridPointFromScreenPosition(pos);

        Vector3 clickPosition = pos;


        lastModelPoint = modelPoint;
        lastPixelPoint = clickPosition;

        // No more dragging buildings when visiting a neighbor's farm
        if (SCGameState.sharedGameState(true).getGameMode() == sc_kGameMode.sc_kGameModeVisitingNeighbor)
            return;

        // Whether this touch starts an object drag is decided here, once per touch, from the grid
        // cell and the screen point.
        mainController.isObjectDraggingMode_ =
                mainController.isObjectDraggingMode(new GridPoint(modelPoint.x, modelPoint.y),
                                                    clickPosition);
    }

    /// <summary>
    /// A drag does nothing during tutorial step 22 or while the train moves in a tutorial.
    /// shouldPassTouches is not checked here.
    /// </summary>
    private void TouchInputController_OnDragUpdate(Vector3 dragPosStart, Vector3 dragPosCurrent,
                                                   Vector3 correctionOffset)
    {
        SCGameState gs = SCGameState.sharedGameState(true);
        SCMainController mainController = SCMainController.sharedMainController(true);
        if (gs.getTutorialManager().isTutorialActive())
        {
            int step = gs.getUser().getTutorialStep();
            if (step == 22)
                return;
        }
        if (SCGameState.sharedGameState(true).getTrainOrdersManager().isTrainMovingDuringTutorial())
        {
            return;
        }
        // A drag that starts while an object is selected drops the selection, unless a placement
        // is in progress or the camera is focused on the item.
        if (mainController.proposedObject_ == null && mainController.selectedObject_ != null
            && !mainController.isCamFocucedOnItem)
        {
            mainController.selectedObject_.setObjectTouchState(sc_kObjectTouchState.sc_kObjectTouchStatIdle);
            mainController.hideSelectionBar();
            mainController.selectedObject_ = null;
        }

        if (mainController.isObjectDraggingMode_)
        {
            BitBenderGames.MobileTouchCamera.Instance.OnDragSceneObject();
            GridPoint modelPointCurrent = SCSettings.GetGridPointFromScreenPosition(dragPosCurrent);
            // A grid point with both coordinates at or below zero is treated as off the grid and
            // replaced by the cell where the drag started.
            if (modelPointCurrent.x <= 0 && modelPointCurrent.y <= 0)
            {
                modelPointCurrent = SCSettings.GetGridPointFromScreenPosition(dragPosStart);
            }

            // The controller receives the cell one step lower on both axes: a finger over (5, 7)
            // moves the object to (4, 6).
            mainController.applyCurrentActionOnTouchesMovedAtModelPoint(
                                            new GridPoint(modelPointCurrent.x - 1, modelPointCurrent.y - 1));

            if (CheckInSpriteRenderer(TopBoundery, dragPosCurrent) ||
                CheckInSpriteRenderer(BottomBoundry, dragPosCurrent) ||
                CheckInSpriteRenderer(LeftBoundery, dragPosCurrent) ||
                CheckInSpriteRenderer(RightBoundery, dragPosCurrent))
            {
                // The tween check and cancel use the focus target, which is the moving object.
                if (!LeanTween.isTweening(FocusCameraOnItem.Instance.gameObject))
                {
                    // setSpeed makes LeanTween derive the duration from the distance at 300 units
                    // per second instead of the 1 second given. A tween already running is left
                    // alone, so each frame does not restart it.
                    LeanTween.move(FocusCameraOnItem.Instance.gameObject,
                                   Camera.main.ScreenToWorldPoint(dragPosCurrent),
                                   1.0f).setSpeed(300);
                }
            }
            else
            {
                // Leaving the edge strips stops any camera move in progress.
                LeanTween.cancel(FocusCameraOnItem.Instance.gameObject);
            }                
        }
    }

    /// <summary>
    /// Tests a screen point against a UI rectangle's screen area, using Camera.main.
    /// </summary>
    public bool CheckInSpriteRenderer(RectTransform rect, Vector2 touchLocation){
        return RectTransformUtility.RectangleContainsScreenPoint(rect, touchLocation, Camera.main); 
    }

    /// <summary>
    /// Keeps the grid point in focus during the drag for half a second, then calls
    /// FocusCameraOnTarget on it, and clears isFocusing after another half second, about one second
    /// in all.
    /// </summary>
    IEnumerator KeepFocused(GridPoint pos)
    {
        isFocusing = true;
        FocusCameraOnItem.Instance.KeepInFocusDuringDrag(SCSettings.GetPositionAtGridPoint(pos));
        yield return new WaitForSeconds(0.5f);
        FocusCameraOnItem.Instance.FocusCameraOnTarget(SCSettings.GetPositionAtGridPoint(pos), 400);
        yield return new WaitForSeconds(0.5f);
        isFocusing = false;
    }

    /// <summary>
    /// Ending an object drag resumes posting. A selection is dropped unless the camera is focused
    /// on it, and a placement in progress is finished at the stop cell shifted down by one on both
    /// axes, as in OnDragUpdate.
    /// </summary>
    private void TouchInputController_OnDragStop(Vector3 dragStopPos, Vector3 dragFinalMomentum)
    {
        SCMainController mainController = SCMainController.sharedMainController(true);
        if (mainController.isObjectDraggingMode_)
        {
            SCGameState.sharedGameState(true).resumePosting();
        }
        if (mainController.selectedObject_ != null && mainController.isCamFocucedOnItem == false)
        {
            mainController.hideSelectionBar();
            mainController.selectedObject_ = null;
        }

        if (mainController.proposedObject_ != null)
        {
            Vector2 pos_ = mainController.proposedObject_.transform.position;
            Vector2 pos__ = GridManager.instance.screen_to_map(pos_.x, pos_.y);
            GridPoint mPoint_ = SCSettings.GetGridPointFromScreenPosition(dragStopPos);
            mainController.applyCurrentActionOnTouchesEndAfterMoveAtModelPoint(
                                        new GridPoint(mPoint_.x - 1, mPoint_.y - 1), false);
        }
    }

    private void TouchInputController_OnDragStart(Vector3 pos, bool isLongTap)
    {
    }

    private void TouchInputController_OnInputClick(Vector3 clickPosition, bool isDoubleClick, bool isLongTap)
    {
        // Long presses are left to OnLongTapProgress.
        if (!isLongTap)
        {
            GridPoint touchPoint_ = SCSettings.GetGridPointFromScreenPosition(clickPosition);


            if (shouldPassTouches == true)
            {
                // The main controller always gets the tap first. When isGreenAcresReskin is true
                // and the user has reached the train unlock level, the train orders manager also
                // receives taps until both the NPC and the station intro steps are done.
                SCMainController.sharedMainController(true).singleTouchEventAtModelPoint(touchPoint_, clickPosition);

                bool isNotVisiting = SCGameState.sharedGameState(true).getGameMode() != sc_kGameMode.sc_kGameModeVisitingNeighbor;
                if (isNotVisiting && VGGameConfig.sharedInstance().isGreenAcresReskin())
                {
                    SCTutorialManager tutorialManager = SCGameState.sharedGameState(true).getTutorialManager();
                    int TrainUnlockLevel = SCGameState.sharedGameState(true).getTrainOrdersManager().getTrainUnlockLevel();
                    int currLevel = SCGameState.sharedGameState(true).getUser().getLevel();

                    if (currLevel >= TrainUnlockLevel)
                    {
                        bool isTrainNpcFinished = tutorialManager.isDone(kTutorialStep.kTutorialTrainIntroNPC);
                        bool isTrainStationFinished = tutorialManager.isDone(kTutorialStep.kTutorialTrainIntroStation);
                        GridPoint mPoint_ = SCSettings.GetGridPointFromScreenPosition(clickPosition);
                        if (!isTrainNpcFinished)
                        {
                            SCGameState.sharedGameState(true).getTrainOrdersManager().handleSpecialObjsSingleTouchEvent(touchPoint_, clickPosition);
                            return;
                        }
                        else if (!isTrainStationFinished)
                        {
                            SCGameState.sharedGameState(true).getTrainOrdersManager().handleSpecialObjsSingleTouchEvent(touchPoint_, clickPosition);
                            return;
                        }
                    }
                }    
            }
        }
    }
    #endregion

    /// <summary>
    /// The flag is inverted: passing true blocks taps and long presses, and false lets them through
    /// again.
    /// </summary>
    public void resetTouchState(bool shouldPass)
    {
        shouldPassTouches = !shouldPass;
    }
}
