/*
 * Routes every tap, long press and drag on the farm grid to the right game object, and builds the
 * scene's UI objects from the current farm's model arrays when a farm loads. Two slots carry most
 * of the shared state: selectedObject_ is a tapped object whose attribute window and camera focus
 * are shown, and proposedObject_ is an object being dragged, placed or bought, with
 * purchaseObjInfo_ holding the shop purchase data for it. A long press turns a movable selection
 * into a proposal, drag moves update it, and a drag end or later tap ends in confirmMove,
 * confirmAnimalAddition or a rejection that destroys it. Game-state posting is paused with
 * stopPosting while a proposal is changed and resumed when the change ends. Awake must run first,
 * because it registers the shared instance and caches the grid controllers that the rest of the
 * class uses.
 */
using BitBenderGames;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Scene-level controller reached through sharedMainController; other classes call its touch,
/// purchase and popup methods rather than calling the grid controllers directly.
/// </summary>
public class SCMainController : MonoBehaviour
{
    [Header("Canvas")]
    public Canvas MainCanvas;
    [HideInInspector]
    public bool showResourceNeedOnCollide;
    [SerializeField]
    private bool canShowStatusLabel = true;
    [Header("Prefabs")]
    public GameObject homePrefabs;
    public GameObject makersPrefab;
    public GameObject animalPrefab;
    public GameObject StoragePrefeb;
    public GameObject habitantprefab;
    public GameObject expansionPrefab;
    public GameObject orderTruckPrefab;
    public GameObject pllowPatchPrefeb;
    public GameObject StorageBarnPrefeb;
    public GameObject ordersBoardPrefab;
    public GameObject decorationsPrefab;
    public GameObject expansionBorderPrefab;
    public GameObject fruitTreePrefab;
    public GameObject obsTreeOnePrefab;
    public GameObject obsTreeTwoPrefab;
    public GameObject obsStoneOnePrefab;
    public GameObject obsStoneTwoPrefab;
    public GameObject petHousePrefab;
    public GameObject petPrefab;
    public GameObject animalStateNotification;
    public SCUIMoleMine sCUIMoleMine;
    public SCUITrain sCUITrain;
    public SCTrainStation trainStation;
    public GameObject dailyLoginBonusRacoonPrefeb;
    public GameObject freeGemsMan;
    public GameObject snoozePrefab;
    /// <summary>
    /// Object tapped for inspection. removeCurrentSelectedObject leaves it in place while the
    /// camera is focused on an item, so it can outlive the tap that set it.
    /// </summary>
    public SCUIObject selectedObject_;
    /// <summary>
    /// Object being dragged or placed. Its isNewCreation_ flag tells a shop item that is not yet
    /// paid for apart from a placed object being moved.
    /// </summary>
    public SCUIObject proposedObject_;
    [HideInInspector]
    public SCOperation selectedOperation_;
    public SCAttributeWindow attributeWindow_;
    /// <summary>
    /// Read only by the maker branch of singleTouchEventAtModelPoint, where it makes a tap show the
    /// attribute window even when the maker has outputs.
    /// </summary>
    public bool isAttWindowOpenInPreviousFrame;
    /// <summary>
    /// Set in Awake and returned by sharedMainController.
    /// </summary>
    private static SCMainController shared_instance;
    private bool ignoreObjectClick_;
    public bool isObjectDraggingMode_;
    /// <summary>
    /// While true, removeCurrentSelectedObject keeps the selection, and handelClickOnObjects makes
    /// storage and barn decorations confirm a move instead of reacting to the tap.
    /// </summary>
    public bool isCamFocucedOnItem;
    /// <summary>
    /// Marks that the last tap went to a truck, mine, train, sea or free-gems character.
    /// confirmMove then keeps the camera focus, and removeAttributeWindow also closes the timer
    /// window.
    /// </summary>
    public bool isSpecialObjectCliked;
    /// <summary>
    /// Set when a long press turns the selection into a proposal. The next single tap with no
    /// proposal clears it and is ignored, so the touch that ends the long press does not also count
    /// as a tap.
    /// </summary>
    private bool wasDraggingInLastFrame;
    [Header("Popups Place")]
    public RectTransform popupPositionIn;
    public RectTransform popupPositionOut;
    [Header("Borders")]
    public SpriteRenderer btc;
    public SpriteRenderer bbc;
    public SpriteRenderer brc;
    public SpriteRenderer blc;
    public SpriteRenderer btl;
    public SpriteRenderer bbl;
    public SpriteRenderer brl;
    public SpriteRenderer bll;
    public GameObject Borders;
    public SpriteRenderer btcDragging;
    public SpriteRenderer bbcDragging;
    public SpriteRenderer brcDragging;
    public SpriteRenderer blcDragging;
    public SpriteRenderer btlDragging;
    public SpriteRenderer bblDragging;
    public SpriteRenderer brlDragging;
    public SpriteRenderer bllDragging;
    [Header("Object Highlight")]
    public GameObject objectHighLightParent;
    /// <summary>
    /// Sprite reparented under the proposal during a drag and returned under objectHighLightParent
    /// when the drag ends; changeObjectHighlightColor switches it between the red and green
    /// sprites.
    /// </summary>
    public GameObject objectHighlight;
    public Sprite highlight_red;
    public Sprite highlight_green;
    [Header("RacoonBubbles")]
    public SpriteRenderer DailyLoginBonusBubble;
    [Header("Long Tap Progress")]
    [SerializeField]
    private GameObject selectionSprite_;
    [SerializeField]
    private Image selectionArrow;
    [SerializeField]
    private Text statusLabel;
    [SerializeField]
    private Transform statusLabelTopPosition;
    public GameObject UIDrop;
    public SCTimerWindow timerWindow_;
    private SCGridController gridController_;
    /// <summary>
    /// Fixed in Awake to the read-pixel type and only read through getTouchDetectionType.
    /// </summary>
    private sc_kTouchType touchDetectionType_;
    private int index = 1;
    private int count = 1;
    private GridPoint touchDiffFromBaseLocation_;
    private SCPetsGridController petsGridController_;
    /// <summary>
    /// Purchase descriptor GameObject for a new shop item. checkObjectPurchased creates it, and
    /// purchaseProposedObject, confirmMove or checkObjectPurchased destroys it once the purchase
    /// succeeds or is rejected.
    /// </summary>
    private SCShopPurchaseObjectDto purchaseObjInfo_;
    private SCExtendedGridController extendedGridController_;
    /// <summary>
    /// While true, both drag animations are skipped. confirmMove sets it back to false after each
    /// confirmed placement.
    /// </summary>
    public bool isCreatingObjectFromShortCut;
    [Header("Color")]
    public Color itemCountLowTextColor;
    public Color itemNormalTextColor;
    /// <summary>
    /// Pairs the lift and drop animations: confirmObjectPositionAnimation runs only after
    /// selectObjectForDraggingAnimation has set this, and removeProposedObject clears it when a
    /// proposal is thrown away.
    /// </summary>
    private bool isObjectDragginAnimation;

    /// <summary>
    /// Registers this component as the shared instance and caches the grid controller singletons
    /// before any Start method can ask for them. A sleepTimeout of -1 is Unity's
    /// SleepTimeout.NeverSleep. Notifications are unscheduled because the app is in the foreground,
    /// which matches the resume branch of OnApplicationPause.
    /// </summary>
    private void Awake()
    {
        SCMainController.shared_instance = this;
        this.gridController_ = SCGridController.sharedSCGridController();
        this.petsGridController_ = SCPetsGridController.sharedSCPetsGridController();
        this.extendedGridController_ = SCExtendedGridController.sharedSCExtendedGridController();
        this.touchDetectionType_ = sc_kTouchType.sc_kTouchTypeGLReadPixel;
        Screen.sleepTimeout = -1;
        SCNotificationManager.sharedNotificationManager().unscheduleAllNotifications();
    }

    /// <summary>
    /// Loads only the mole mine; loadObjects calls it after every farm object has been built.
    /// </summary>
    private void addFarmBoundaries()
    {
        SCGameState.sharedGameState().getMoleMineManager().loadMoleMine();
    }

    /// <summary>
    /// Returns the instance that Awake registered. If none exists and createInstanceIfNull is true,
    /// one is built with new; passing false gives null instead.
    /// </summary>
    public static SCMainController sharedMainController(bool createInstanceIfNull = true)
    {
        if (createInstanceIfNull && SCMainController.shared_instance == null)
            SCMainController.shared_instance = new SCMainController();
        return SCMainController.shared_instance;
    }

    public SCGridController getGridController()
    {
        return this.gridController_;
    }

    /// <summary>
    /// Starts the JSON download with no callback and an empty name, then touches the game loader
    /// singleton; its return value is not kept.
    /// </summary>
    private void Start()
    {
        SCJsonManager.sharedSCJsonManager().downloadJsonFile(null, string.Empty);
        SCGameLoader.sharedSCGameLoader();
    }

    public sc_kTouchType getTouchDetectionType()
    {
        return this.touchDetectionType_;
    }

    /// <summary>
    /// Gives placement to the pet manager, then clears the proposal and the purchase reference. The
    /// reference is dropped without destroying its GameObject. It returns false in every case, so
    /// confirmAnimalAddition never reopens the shop after a pet.
    /// </summary>
    private bool addPetObject(SCUIPet animal, GridPoint GLoc)
    {
        bool reopenShop = false;
        bool petAdded = SCGameState.sharedGameState().getPetManager().checkAndAddPet(animal, GLoc);
        animal.removeBorders();
        if (this.purchaseObjInfo_)
            this.purchaseObjInfo_ = null;
        Debug.Log("null");
        this.proposedObject_ = null;
        return reopenShop;
    }

    /// <summary>
    /// Finishes dropping an animal or pet proposal on modelPoint. Pets go to addPetObject and other
    /// animals to addAnimal. The shop reopens only when the target habitat still has room.
    /// resumePosting runs on every call, even with no animal proposed, to close the stopPosting
    /// that isObjectDraggingMode began.
    /// </summary>
    public void confirmAnimalAddition(GridPoint modelPoint)
    {
        if (this.proposedObject_ && this.proposedObject_ is SCUIAnimal)
        {
            bool reopenShop = false;
            if (this.proposedObject_.getObjectType() == sc_kObjectType.sc_kObjectTypePets)
            {
                reopenShop = this.addPetObject((SCUIPet) this.proposedObject_, modelPoint);
            }
            else
            {
                reopenShop = this.addAnimal((SCUIAnimal) this.proposedObject_, modelPoint);
                SCTutorialManager tutorialManager = SCGameState.sharedGameState().getTutorialManager();
                bool tutorialActive = tutorialManager.isTutorialActive();
                bool chickenPurchaseDone = tutorialManager.isDone(kTutorialStep.kTutorialChickenPurchaseAction);
                // Once the tutorial's chicken purchase step is done, the shop stays closed so it
                // cannot hide the next tutorial target.
                if (tutorialActive && chickenPurchaseDone)
                    reopenShop = false;
            }
            if (reopenShop)
                SCControlLayer.sharedControlLayer().openShop(kGShopsCategoryType.kGRecentlyOpenedShop, string.Empty);
        }
        SCGameState.sharedGameState().resumePosting();
    }

    /// <summary>
    /// The singleton window is repopulated with no condition. The tracked attributeWindow_ is
    /// refreshed and the tutorial arrow moved only when a window is open, because
    /// adjustTutorialArrowPositionOnAttributWindow reads that field.
    /// </summary>
    public void refreshAttributeWindow()
    {
        SCAttributeWindow.Instance.populateUI(Vector3.zero, true);
        if (!this.attributeWindow_)
            return;
        this.showResourceNeedOnCollide = true;
        this.attributeWindow_.populateUI((Vector3) Vector2.zero);
        this.adjustTutorialArrowPositionOnAttributWindow();
    }

    public void updateGridLabelLanguage()
    {
    }

    /// <summary>
    /// Works only during the tutorial after the chicken purchase visual step. The arrow points at
    /// the finish-now option when speeding up is offered and at the window otherwise.
    /// attributeWindow_ must be set before this is called.
    /// </summary>
    public void adjustTutorialArrowPositionOnAttributWindow()
    {
        SCTutorialManager tutorialManager = SCGameState.sharedGameState().getTutorialManager();
        if (!(tutorialManager.isTutorialActive() && tutorialManager.isDone(kTutorialStep.kTutorialChickenPurchaseVisual)))
            return;
        if (this.attributeWindow_.isSpeedUpOptionAvailable())
            tutorialManager.updateArrowPosition(kTutorialArrowContainerType.kContainerAttributeFinishNow);
        else
            tutorialManager.updateArrowPosition(kTutorialArrowContainerType.kContainerAttributeWindow);
    }

    /// <summary>
    /// Adds the animal to the habitant under GLoc only if its habitat type equals the animal's type
    /// and it is below its limit. The return value says whether room is left after the add. With a
    /// limit of 6: a count of 4 adds the animal and returns 4 + 1 &lt; 6, which is true; a count of
    /// 5 adds it and returns false; a count of 6 shows the max-limit bubble and returns false. On
    /// every path the purchase reference and proposedObject_ are cleared before returning.
    /// </summary>
    public bool addAnimal(SCUIAnimal animal, GridPoint GLoc)
    {
        bool roomLeft = false;
        bool dropDestroyed = false;
        SCUIObject atModelPoint = this.getGridController().getUIObjectAtModelPoint(GLoc);
        if (atModelPoint != null && atModelPoint is SCUIHabitant)
        {
            SCUIHabitant scuiHabitant = (SCUIHabitant) atModelPoint;
            if (((SCAnimal) animal.getobjectModel()).getAnimalType() == ((SCHabitant) atModelPoint.getobjectModel()).getHabitatType())
            {
                int animalCount = ((SCHabitant) atModelPoint.getobjectModel()).getAnimalCount();
                int habitLimitCnt = scuiHabitant.getAnimalLimitCount();
                if (animalCount < habitLimitCnt)
                {
                    SCTutorialManager tutorialManager = SCGameState.sharedGameState().getTutorialManager();
                    kTutorialStep step = (kTutorialStep) SCGameState.sharedGameState().getUser().getTutorialStep();
                    SCGameState.sharedGameState().stopPosting();
                    // At the chicken purchase tutorial step, a hen placed in a pen advances the
                    // tutorial counter and stops the guiding hand.
                    if (step == kTutorialStep.kTutorialChickenPurchaseAction && ((SCAnimal) animal.getobjectModel()).getAnimalType() == sc_kAnimalType.sc_kAnimalTypeHen)
                    {
                        tutorialManager.updateCounter(step);
                        SCHand_TutorialActions.instance.disableHandAnimation();
                    }
                    SCGameState.sharedGameState().stopPosting();
                    ((SCUIHabitant) atModelPoint).addAnimalToHabitant(animal);
                    // Charges for the animal only after it has joined the habitant. This must run
                    // before proposedObject_ is cleared below, because purchaseProposedObject
                    // reads it.
                    this.purchaseProposedObject();
                    SCGameState.sharedGameState().resumePosting();
                    roomLeft = animalCount + 1 < habitLimitCnt;
                }
                else
                {
                    SC.Log("Over limit animals can not add in habitant");
                    this.addBubbleLabel(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_ANIMAL_MAX_LIMIT), (Vector2) atModelPoint.transform.position, 0.0f, 350f, false, new Color(), false);
                }
            }
            else
            {
                SC.Log("Habitant can not manage the animal type");
                this.addBubbleLabel(ELLocaleManager.EL_LOCAL_VALUE_CHAR("CAN_NOT_MANAGE") + " " + animal.getAnimalTypeString(), (Vector2) atModelPoint.transform.position, 0.0f, 350f, false, new Color(), false);
            }
        }
        else
        {
            // Any drop not on a habitant destroys the new animal, so a failed drop outside pens is
            // never paid for.
            SC.Log("PLACE ANIMALS IN PENS!");
            Vector2 atGridPoint = SCSettings.GetPositionAtGridPoint(GLoc);
            this.addBubbleLabel(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_PLACE_IN_PENS), atGridPoint, 0.0f, 350f, false, new Color(), false);
            animal.removeBorders();
            this.removeObjectHighlightOnConfirmPosition();
            dropDestroyed = true;
            Debug.Log("DESTROY");
            this.removeProposedObject();
        }
        // The pen cases still show borders and the highlight; the out-of-pen branch has already
        // removed both, so it skips this.
        if (!dropDestroyed)
        {
            animal.removeBorders();
            this.removeObjectHighlightOnConfirmPosition();
            dropDestroyed = false;
        }
        if (this.purchaseObjInfo_)
            this.purchaseObjInfo_ = null;
        Debug.Log("NULL");
        this.proposedObject_ = null;
        return roomLeft;
    }

    /// <summary>
    /// Main single-tap handler. It does nothing while the camera is moving, clears any current
    /// selection, and then either hit-tests the grid (no proposal) or confirms the proposal. Taps
    /// that hit no grid object fall through to the special objects. If those do not take the tap
    /// either, outside the tutorial the camera unfocuses and the attribute window closes.
    /// </summary>
    public void singleTouchEventAtModelPoint(GridPoint modelPoint, Vector2 pixelPoint)
    {
        SCFarm currentFarm = SCGameState.sharedGameState().getFarmManager().getCurrentFarm();
        int camTransitioning = FocusCameraOnItem.Instance.isCamTransitioning() ? 1 : 0;
        if (camTransitioning != 0)
            return;
        if (this.selectedObject_ != null)
        {
            this.hideSelectionBar();
            this.selectedObject_.removeBorders();
            this.removeCurrentSelectedObject();
        }
        SCTrainOrderManager trainOrdersManager = SCGameState.sharedGameState().getTrainOrdersManager();
        // While the train moves during its tutorial, taps are ignored after the selection has been
        // cleared.
        if (trainOrdersManager.isTrainMovingDuringTutorial())
            return;
        bool objectTouched = false;
        // With no proposal, the raccoon gets the first chance to take the tap, and the first tap
        // after a long-press drag is ignored.
        if (this.proposedObject_ == null)
        {
            SCRacoon instance = UnityEngine.Object.FindObjectOfType<SCRacoon>();
            if (instance != null && instance.handleSingleTouchEvent(modelPoint, pixelPoint))
                return;
            if (this.wasDraggingInLastFrame)
            {
                this.wasDraggingInLastFrame = false;
                return;
            }
            else
            {
                // The hit test is done with the pets grid controller using both the model cell and
                // the screen pixel, so a tap near an object's visible area can still hit it.
                SCUIObject pointInGridTouchWindow = this.petsGridController_.findObjectInGridTouchWindowNearModelPointAndTouchPoint(modelPoint, pixelPoint);
                if (pointInGridTouchWindow != null)
                {
                    Debug.Log("single touch event at model point");
                    objectTouched = true;
                    // An obstacle or tree already being removed ignores taps, and
                    // handelClickOnObjects is skipped for it too.
                    if (pointInGridTouchWindow.getObjectType() == sc_kObjectType.sc_kObjectTypeObstacle && ((SCUIObstacle) pointInGridTouchWindow).getCurrentState() == sc_kObstacleState.sc_kObstacleStateRemoving || pointInGridTouchWindow.getObjectType() == sc_kObjectType.sc_kObjectTypeTree && ((SCUITree) pointInGridTouchWindow).getCurrentState() == sc_kTreeState.sc_kTreeStateRemoving)
                        return;
                    SCTutorialManager tutorialManager = SCGameState.sharedGameState().getTutorialManager();
                    // During the tutorial only objects flagged as tutorial targets respond.
                    if (tutorialManager.isTutorialActive() && !pointInGridTouchWindow.isInTutorialMode())
                        return;
                    sc_kObjectType objectType = pointInGridTouchWindow.getObjectType();
                    // Reset here so that a grid object tap, and not an earlier special-object tap,
                    // decides how confirmMove and removeAttributeWindow behave next.
                    this.isSpecialObjectCliked = false;
                    switch (objectType)
                    {
                        case sc_kObjectType.sc_kObjectTypeObstacle:
                        case sc_kObjectType.sc_kObjectTypeAnimal:
                            pointInGridTouchWindow.setObjectTouchState(sc_kObjectTouchState.sc_kObjectTouchStateShowAttribute);
                            this.selectedObject_ = pointInGridTouchWindow;
                            this.focusCameraOnTarget();
                            break;
                        // A maker with nothing to collect, or tapped right after an attribute
                        // window was open, shows its attribute window. When getState() returns 2,
                        // the window is closed again and the camera only keeps focus. A maker with
                        // outputs keeps camera focus without opening a window.
                        case sc_kObjectType.sc_kObjectTypeMaker:
                            int state = ((SCUIMaker) pointInGridTouchWindow).getState();
                            ELArray outPuts = ((SCUIMaker) pointInGridTouchWindow).getMakerOutPuts();
                            this.selectedObject_ = pointInGridTouchWindow;
                            if (outPuts == null || outPuts.count() <= 0 || this.isAttWindowOpenInPreviousFrame)
                            {
                                pointInGridTouchWindow.setObjectTouchState(sc_kObjectTouchState.sc_kObjectTouchStateShowAttribute);
                                if (state != 2)
                                {
                                    this.focusCameraOnTarget();
                                    break;
                                }
                                this.removeAttributeWindow();
                                FocusCameraOnItem.Instance.KeepInFocusDuringDrag(pointInGridTouchWindow.getTopPositon());
                                break;
                            }
                            FocusCameraOnItem.Instance.KeepInFocusDuringDrag(pointInGridTouchWindow.getTopPositon());
                            break;
                        case sc_kObjectType.sc_kObjectTypePatch:
                            pointInGridTouchWindow.setObjectTouchState(sc_kObjectTouchState.sc_kObjectTouchStateShowAttribute);
                            this.selectedObject_ = pointInGridTouchWindow;
                            this.focusCameraOnTarget();
                            break;
                        // Pets handle the tap themselves and do not become the selection.
                        case sc_kObjectType.sc_kObjectTypePets:
                            ((SCUIPet) pointInGridTouchWindow).handleSingleTouchEvent(modelPoint, (Vector3) pixelPoint);
                            break;
                        // Trees focus the camera, which also opens the attribute window, only in
                        // farm mode; in other modes they are selected without a window.
                        case sc_kObjectType.sc_kObjectTypeTree:
                            pointInGridTouchWindow.setObjectTouchState(sc_kObjectTouchState.sc_kObjectTouchStateShowAttribute);
                            this.selectedObject_ = pointInGridTouchWindow;
                            SCTrees objectModel = (SCTrees) pointInGridTouchWindow.getobjectModel();
                            if (SCGameState.sharedGameState().getGameMode() == sc_kGameMode.sc_kGameModeFarm)
                            {
                                this.focusCameraOnTarget();
                                break;
                            }
                            break;
                        // A pet house that is ready to buy opens the animal shop. Otherwise the
                        // camera centres on the house's transform position with a zoom of 400 and
                        // an attribute window opens there.
                        case sc_kObjectType.sc_kObjectTypePetHouse:
                            pointInGridTouchWindow.setObjectTouchState(sc_kObjectTouchState.sc_kObjectTouchStateShowAttribute);
                            this.selectedObject_ = pointInGridTouchWindow;
                            if (((SCUIPetHouse) pointInGridTouchWindow).getCurrentstate() == sc_kHabitantState.sc_kHabitantStateReadyToBuy)
                            {
                                SCControlLayer.sharedControlLayer().openShop(kGShopsCategoryType.kGAnimalShop, string.Empty);
                                break;
                            }
                            Vector3 position = new Vector3(pointInGridTouchWindow.transform.position.x, pointInGridTouchWindow.transform.position.y, pointInGridTouchWindow.transform.position.z);
                            FocusCameraOnItem.Instance.FocusCameraOnTarget(position, 400f);
                            this.createAttributeWindow(position);
                            break;
                        // During the tutorial a pen shows its details only after the chicken
                        // purchase step. A pen that is ready to buy, or whose details are held
                        // back, opens the animal shop instead.
                        case sc_kObjectType.sc_kObjectTypeHabitant:
                            pointInGridTouchWindow.setObjectTouchState(sc_kObjectTouchState.sc_kObjectTouchStateShowAttribute);
                            this.selectedObject_ = pointInGridTouchWindow;
                            bool showPenDetails = true;
                            SCTutorialManager tutorialManager1 = SCGameState.sharedGameState().getTutorialManager();
                            if (tutorialManager1.isTutorialActive())
                                showPenDetails = tutorialManager1.isDone(kTutorialStep.kTutorialChickenPurchaseAction);
                            if (((SCUIHabitant) pointInGridTouchWindow).getCurrentstate() != sc_kHabitantState.sc_kHabitantStateReadyToBuy && showPenDetails)
                            {
                                this.focusCameraOnTarget();
                                break;
                            }
                            SCControlLayer.sharedControlLayer().openShop(kGShopsCategoryType.kGAnimalShop, string.Empty);
                            break;
                    }
                    // Runs for every type that gets past the early returns, pets included, after
                    // the type-specific handling.
                    this.handelClickOnObjects(pointInGridTouchWindow);
                }
                else if (this.proposedObject_ != null && this.proposedObject_ is SCUIAnimal)
                    this.confirmAnimalAddition(this.proposedObject_.getObjectLocation());
                else
                    this.confirmMove();
            }
        }
        else if (this.proposedObject_ != null && this.proposedObject_ is SCUIAnimal)
            this.confirmAnimalAddition(this.proposedObject_.getObjectLocation());
        else
            this.confirmMove();
        // A tap that touched a grid object, or that left a proposal open, never reaches the
        // special objects.
        if (this.proposedObject_ != null || objectTouched)
            return;
        bool specialObjectTouched = this.handleSpecialObjsSingleTouchEvent(modelPoint, pixelPoint);
        if (specialObjectTouched)
        {
            this.isSpecialObjectCliked = true;
        }
        else
        {
            if (SCGameState.sharedGameState().getTutorialManager().isTutorialActive())
                return;
            this.UnfocusCameraFromTarget();
        }
    }

    /// <summary>
    /// Checks objects that do not live in the grid cells. Taps on a valid model point go to the
    /// order truck and then the free-gems character if it is active. Off-grid taps go to the train,
    /// then the sea, then, in farm mode only, the mole mine. The first handler that takes the tap
    /// ends the search with true. During the tutorial the method always returns false.
    /// </summary>
    private bool handleSpecialObjsSingleTouchEvent(GridPoint modelPoint, Vector2 pixelPoint)
    {
        SCGameState scGameState = SCGameState.sharedGameState();
        if (scGameState.getTutorialManager().isTutorialActive())
            return false;
        bool touched = false;
        if (SCSettings.isModelPointValid(modelPoint))
        {
            SCOrderTruck scOrderTruck = SCOrderTruck.sharedInstance();
            if (scOrderTruck != null)
            {
                touched = scOrderTruck.handleSingleTouchEvent(modelPoint, pixelPoint);
                if (touched)
                    return true;
            }
            if (this.freeGemsMan.activeSelf)
            {
                int freeGemsTouched = FreeGems_Character.instance.handleTouch((Vector3) pixelPoint) ? 1 : 0;
                if (freeGemsTouched != 0)
                    return freeGemsTouched != 0;
            }
        }
        else
        {
            bool trainTouched = scGameState.getTrainOrdersManager().handleSpecialObjsSingleTouchEvent(modelPoint, pixelPoint);
            if (trainTouched)
                return trainTouched;
            bool seaTouched = SCUISea.instance.handleTouch((Vector3) pixelPoint);
            if (seaTouched)
                return seaTouched;
            if (scGameState.getGameMode() == sc_kGameMode.sc_kGameModeFarm)
            {
                SCUIMoleMine scuiMoleMine = this.sCUIMoleMine;
                if (scuiMoleMine)
                    touched = scuiMoleMine.confirmToucheOnMine(modelPoint, (Vector3) pixelPoint);
                if (touched)
                {
                    // The mole mine becomes the selection so that the camera-focus rules apply to
                    // it.
                    this.selectedObject_ = (SCUIObject) scuiMoleMine;
                    if (!this.isCamFocucedOnItem && scuiMoleMine.getMineState() == kMoleMineState.kMoleMineStateProcessing)
                    {
                        // While the mine is processing and the camera is not already on an item,
                        // the camera aims at a point 100 units left of and below the mine's
                        // transform, with a zoom of 600.
                        Vector3 position = new Vector3(scuiMoleMine.transform.position.x - 100f, scuiMoleMine.transform.position.y - 100f, 0.0f);
                        FocusCameraOnItem.Instance.FocusCameraOnTarget(position, 600f);
                    }
                    scGameState.getMoleMineManager().handleTouchOnMoleMine((Vector3) pixelPoint);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Shows a coming-soon bubble when the tapped cell has x &gt; 93 and y &gt; 32, or x of 48 or
    /// 49 with y from 33 to 35. For example (95, 40) and (48, 34) show it, while (48, 36) does not.
    /// Visiting a neighbour never shows it.
    /// </summary>
    private void comingSoonClicks(GridPoint modelPoint, Vector3 pos1)
    {
        if (SCGameState.sharedGameState().getGameMode() == sc_kGameMode.sc_kGameModeVisitingNeighbor)
            return;
        int x = (int) modelPoint.x;
        int y = (int) modelPoint.y;
        Vector3 atGridPoint = (Vector3) SCSettings.GetPositionAtGridPoint(modelPoint);
        if (!(x > 93 && y > 32 || (x == 48 || x == 49) && (y > 32 && y < 36)))
            return;
        this.addBubbleLabel(ELLocaleManager.EL_LOCAL_VALUE_CHAR("MESSAGE_COMING_SOON"), (Vector2) atGridPoint, 0.0f, 350f, false, new Color(), false);
    }

    /// <summary>
    /// Long-press handler. It resets the current farm's growing crops first. A movable selection
    /// then becomes the proposal, the attribute window opens at the object's position, and
    /// selectForMoving starts the drag. A long press while a proposal already exists confirms that
    /// proposal instead.
    /// </summary>
    public void objectSelectTouchEventAtModelPoint(GridPoint modelPoint, Vector2 pixelPoint)
    {
        SCGameState.sharedGameState().getFarmManager().getCurrentFarm().resetGrowingCropsArray();
        if (this.proposedObject_ == null)
        {
            if (this.selectedObject_ == null)
                return;
            // A tree being removed cannot be picked up.
            if (this.selectedObject_ && this.selectedObject_.getObjectType() == sc_kObjectType.sc_kObjectTypeTree && ((SCUITree) this.selectedObject_).getCurrentState() == sc_kTreeState.sc_kTreeStateRemoving)
                return;
            if (this.selectedObject_ != null && this.selectedObject_.getIsMovable())
            {
                this.proposedObject_ = this.selectedObject_;
                this.createAttributeWindow(this.proposedObject_.transform.position);
                this.removeCurrentSelectedObject();
                this.proposedObject_.selectForMoving();
                // Makes singleTouchEventAtModelPoint ignore the tap that the long press produces
                // on release.
                this.wasDraggingInLastFrame = true;
            }
        }
        else
        {
            this.confirmMove();
            Debug.Log("NULL");
            this.proposedObject_ = null;
        }
    }

    /// <summary>
    /// While the camera is focused on an item, the selection is kept so that the focused object
    /// still owns the window.
    /// </summary>
    public void removeCurrentSelectedObject()
    {
        if (this.isCamFocucedOnItem)
            return;
        this.selectedObject_ = null;
    }

    /// <summary>
    /// Closes the window and drops the reference so later checks see no window; hideAttributeWindow
    /// closes it but keeps the reference. Borders on the selection go away even when no window is
    /// open. After the tutorial's chicken purchase step the arrow goes back onto the grid.
    /// shouldObjectNull is not read here.
    /// </summary>
    public void removeAttributeWindow(bool shouldObjectNull = false)
    {
        if (this.isSpecialObjectCliked)
            this.removeTimerWindow(true);
        if (this.selectedObject_)
            this.selectedObject_.removeBorders();
        if (!this.attributeWindow_)
            return;
        if (this.proposedObject_)
            this.proposedObject_.removeBorders();
        SCTutorialManager tutorialManager = SCGameState.sharedGameState().getTutorialManager();
        bool chickenPurchaseDone = tutorialManager.isDone(kTutorialStep.kTutorialChickenPurchaseAction);
        if (tutorialManager.isTutorialActive() && chickenPurchaseDone)
            tutorialManager.placeArrowOnGrid();
        this.attributeWindow_.RemoveAttributeWindow();
        this.attributeWindow_ = null;
    }

    /// <summary>
    /// Unlike removeAttributeWindow, this keeps attributeWindow_, so refreshAttributeWindow can
    /// still repopulate the same window later.
    /// </summary>
    public void hideAttributeWindow()
    {
        if (!this.attributeWindow_)
            return;
        if (this.selectedObject_)
            this.selectedObject_.removeBorders();
        if (this.proposedObject_)
            this.proposedObject_.removeBorders();
        this.attributeWindow_.RemoveAttributeWindow();
    }

    /// <summary>
    /// Does nothing when the popup manager refuses new popups. Otherwise it activates the timer
    /// window for the object type and hides the left and main HUDs; removeTimerWindow shows them
    /// again.
    /// </summary>
    public void createTimerWindow(sc_kObjectType objectType)
    {
        if (!SCGameState.sharedGameState().getPopUpManager().canAdd())
            return;
        this.timerWindow_.gameObject.SetActive(true);
        this.timerWindow_.initUI((int) objectType);
        this.showResourceNeedOnCollide = true;
        SCControlLayer.sharedControlLayer().showLeftHud(false);
        SCControlLayer.sharedControlLayer().showMainHud(false);
    }

    /// <summary>
    /// Shows both HUDs again before hiding the window, undoing createTimerWindow. shouldObjectNull
    /// is not read.
    /// </summary>
    public void removeTimerWindow(bool shouldObjectNull)
    {
        if (!this.timerWindow_)
            return;
        SCControlLayer.sharedControlLayer().showLeftHud(true);
        SCControlLayer.sharedControlLayer().showMainHud(true);
        this.timerWindow_.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns false without reacting in two cases: an orders board before the daily-login tutorial
    /// note is done, unless the board is a tutorial target; and a storage or barn decoration while
    /// the camera is focused, which confirms the current move instead. Otherwise the object gets
    /// the bubble effect and its own click result is returned.
    /// </summary>
    public bool handelClickOnObjects(SCUIObject tappedObject)
    {
        if (tappedObject == null)
            return false;
        SCTutorialManager tutorialManager = SCGameState.sharedGameState().getTutorialManager();
        bool isDone = tutorialManager.isDone(kTutorialStep.kTutorialDailyLoginNote);
        if (tappedObject.getObjectType() == sc_kObjectType.sc_kObjectTypeOrdersBoard && !isDone)
        {
            bool inTutorialMode = tappedObject.isInTutorialMode();
            if (!inTutorialMode)
                return false;
        }
        if ((tappedObject.getObjectType() == sc_kObjectType.sc_kObjectTypeDecorationBarn || tappedObject.getObjectType() == sc_kObjectType.sc_kObjectTypeDecorationStorage) && this.isCamFocucedOnItem)
        {
            this.confirmMove();
            return false;
        }
        tappedObject.applyBubbleEffect();
        return tappedObject.handelClickOnObject();
    }

    /// <summary>
    /// Clears the pending operation even when no window opens. Then, only if the popup manager
    /// allows it, it takes the window from the singleton for this position and builds it.
    /// </summary>
    public void createAttributeWindow(Vector3 pixelPoint)
    {
        SCMainController.sharedMainController().selectedOperation_ = null;
        if (!SCGameState.sharedGameState().getPopUpManager().canAdd())
            return;
        this.attributeWindow_ = SCAttributeWindow.Instance.getInstance((Vector2) pixelPoint);
        this.attributeWindow_.CredateAttributeWindow();
        this.showResourceNeedOnCollide = true;
    }

    /// <summary>
    /// Waits one second of scaled game time so that the farm objects built in loadObjects exist
    /// before pending tutorials resume.
    /// </summary>
    private IEnumerator ResumeTutorialAfterDelay(SCTutorialManager _tutorialManager)
    {
        yield return new WaitForSeconds(1f);
        _tutorialManager.resumeTutorialsIfPending();
    }

    /// <summary>
    /// Turns the current farm's model arrays into UI objects in a fixed order: trees, expansions,
    /// decorations, featured items, habitats, pet houses, makers, patches, and then barns and silos
    /// outside neighbour visits, followed by NPCs, the peddler and obstacles. Each object is given
    /// sort order 5041 and has its cells registered with its location and size, so hit tests and
    /// placement checks can see it. After that come the truck, orders, mole mine, tutorial resume,
    /// state posting, startup popups, the train and the daily bonus.
    /// </summary>
    public void loadObjects()
    {
        SC.Log("Application SCMainController.loadObjects");
        Vector2 basePosition1;
        basePosition1.x = 990f;
        basePosition1.y = -2010f;
        SCFarmManager farmManager = SCGameState.sharedGameState().getFarmManager();
        ELArray treesR = farmManager.getCurrentFarm().getTreesR();
        if (treesR != null)
        {
            for (int index = 0; index < treesR.count(); ++index)
            {
                SCObject valueAtIndex = (SCObject) treesR.getValueAtIndex(index);
                if (valueAtIndex != null)
                {
                    SCUIObject objectFromModelR = SCUIObjectFactory.createUIObjectFromModelR(valueAtIndex);
                    if (!(objectFromModelR == null))
                    {
                        // Only trees also replace their image after registration.
                        objectFromModelR.reOrder(5041);
                        this.gridController_.updateObjectAreaGrid(objectFromModelR, objectFromModelR.getObjectLocation(), objectFromModelR.getObjectSize());
                        objectFromModelR.replaceImagewithCCbi(false);
                    }
                }
            }
        }
        ELArray expanionR = farmManager.getCurrentFarm().getExpanionR();
        if (expanionR != null)
        {
            int num = expanionR.count();
            for (int index = 0; index < num; ++index)
            {
                SCObject valueAtIndex = (SCObject) expanionR.getValueAtIndex(index);
                if (valueAtIndex != null)
                {
                    SCUIObject objectFromModelR = SCUIObjectFactory.createUIObjectFromModelR(valueAtIndex);
                    if (!(objectFromModelR == null))
                    {
                        objectFromModelR.reOrder(5041);
                        // Expansions are registered with the extended grid controller, not the
                        // main grid.
                        this.extendedGridController_.updateObjectAreaGrid(objectFromModelR, objectFromModelR.getObjectLocation(), objectFromModelR.getObjectSize());
                    }
                }
            }
        }
        ELArray decorations = farmManager.getCurrentFarm().getDecorations();
        if (decorations != null)
        {
            for (int index = 0; index < decorations.count(); ++index)
            {
                SCObject valueAtIndex = (SCObject) decorations.getValueAtIndex(index);
                if (valueAtIndex != null)
                {
                    SCUIObject objectFromModelR = SCUIObjectFactory.createUIObjectFromModelR(valueAtIndex);
                    if (!(objectFromModelR == null))
                    {
                        objectFromModelR.reOrder(5041);
                        this.gridController_.updateObjectAreaGrid(objectFromModelR, objectFromModelR.getObjectLocation(), objectFromModelR.getObjectSize());
                    }
                }
            }
        }
        ELArray featuredItems = farmManager.getCurrentFarm().getFeaturedItems();
        if (featuredItems != null)
        {
            for (int index = 0; index < featuredItems.count(); ++index)
            {
                SCObject valueAtIndex = (SCObject) featuredItems.getValueAtIndex(index);
                if (valueAtIndex != null)
                {
                    SCUIObject objectFromModelR = SCUIObjectFactory.createUIObjectFromModelR(valueAtIndex);
                    if (!(objectFromModelR == null))
                    {
                        objectFromModelR.reOrder(5041);
                        this.gridController_.updateObjectAreaGrid(objectFromModelR, objectFromModelR.getObjectLocation(), objectFromModelR.getObjectSize());
                    }
                }
            }
            // Refreshes the orders board once, after every featured item exists, and only when the
            // featured-items array is not null.
            SCGameState.sharedGameState().getTruckOrderManager().updateOrdersBoard();
        }
        ELArray habitatsR = farmManager.getCurrentFarm().getHabitatsR();
        if (habitatsR != null)
        {
            for (int index = 0; index < habitatsR.count(); ++index)
            {
                SCObject valueAtIndex = (SCObject) habitatsR.getValueAtIndex(index);
                if (valueAtIndex != null)
                {
                    SCUIObject objectFromModelR = SCUIObjectFactory.createUIObjectFromModelR(valueAtIndex);
                    if (!(objectFromModelR == null))
                    {
                        objectFromModelR.reOrder(5041);
                        this.gridController_.updateObjectAreaGrid(objectFromModelR, objectFromModelR.getObjectLocation(), objectFromModelR.getObjectSize());
                        ((SCUIHabitant) objectFromModelR).populateAnimalsFromServer();
                    }
                }
            }
        }
        ELArray petHousesR = farmManager.getCurrentFarm().getPetHousesR();
        // The null check is in the loop condition, so a null array just skips the loop. Bowls are
        // filled before pets arrive from the server data.
        for (int index = 0; petHousesR != null && index < petHousesR.count(); ++index)
        {
            SCUIPetHouse petHouse = (SCUIPetHouse) SCUIObjectFactory.createUIObjectFromModelR((SCObject) petHousesR.getValueAtIndex(index));
            petHouse.reOrder(5041);
            this.gridController_.updateObjectAreaGrid(petHouse, petHouse.getObjectLocation(), petHouse.getObjectSize());
            petHouse.populatePetBowls();
            petHouse.populatePetsFromServer();
        }
        ELArray makersR = farmManager.getCurrentFarm().getMakersR();
        if (makersR != null)
        {
            for (int index = 0; index < makersR.count(); ++index)
            {
                SCObject valueAtIndex = (SCObject) makersR.getValueAtIndex(index);
                if (valueAtIndex != null)
                {
                    SCUIObject objectFromModelR = SCUIObjectFactory.createUIObjectFromModelR(valueAtIndex);
                    if (!(objectFromModelR == null))
                    {
                        objectFromModelR.reOrder(5041);
                        this.gridController_.updateObjectAreaGrid(objectFromModelR, objectFromModelR.getObjectLocation(), objectFromModelR.getObjectSize());
                        ((SCUIMaker) objectFromModelR).populateSlotsFromServer();
                    }
                }
            }
        }
        // Patches are registered before they are reordered. Their crop display comes from the
        // model's crop key, which is read by casting the model to SCPllowPatch.
        ELArray patches = farmManager.getCurrentFarm().getPatches();
        if (patches != null)
        {
            for (int index = 0; index < patches.count(); ++index)
            {
                SCObject valueAtIndex = (SCObject) patches.getValueAtIndex(index);
                SCUIObject objectFromModelR = SCUIObjectFactory.createUIObjectFromModelR(valueAtIndex);
                if (!(objectFromModelR == null))
                {
                    this.gridController_.updateObjectAreaGrid(objectFromModelR, objectFromModelR.getObjectLocation(), objectFromModelR.getObjectSize());
                    objectFromModelR.reOrder(5041);
                    SCUIPllowPatch scuiPllowPatch = (SCUIPllowPatch) objectFromModelR;
                    SCPllowPatch scPllowPatch = (SCPllowPatch) valueAtIndex;
                    scuiPllowPatch.populteCropState(scPllowPatch.getCropKey());
                }
            }
        }
        // Barns, and silos below, are not loaded when visiting a neighbour.
        ELArray array2 = null;
        if (SCGameState.sharedGameState().getGameMode() != sc_kGameMode.sc_kGameModeVisitingNeighbor)
            array2 = farmManager.getCurrentFarm().getBarns();
        if (array2 != null)
        {
            for (int index = 0; index < array2.count(); ++index)
            {
                SCObject valueAtIndex = (SCObject) array2.getValueAtIndex(index);
                if (valueAtIndex != null)
                {
                    SCUIObject objectFromModelR = SCUIObjectFactory.createUIObjectFromModelR(valueAtIndex);
                    if (!(objectFromModelR == null))
                    {
                        objectFromModelR.reOrder(5041);
                        this.gridController_.updateObjectAreaGrid(objectFromModelR, objectFromModelR.getObjectLocation(), objectFromModelR.getObjectSize());
                    }
                }
            }
        }
        ELArray array3 = null;
        if (SCGameState.sharedGameState().getGameMode() != sc_kGameMode.sc_kGameModeVisitingNeighbor)
            array3 = farmManager.getCurrentFarm().getSilos();
        if (array3 != null)
        {
            for (int index = 0; index < array3.count(); ++index)
            {
                SCObject valueAtIndex = (SCObject) array3.getValueAtIndex(index);
                if (valueAtIndex != null)
                {
                    SCUIObject objectFromModelR = SCUIObjectFactory.createUIObjectFromModelR(valueAtIndex);
                    if (!(objectFromModelR == null))
                    {
                        objectFromModelR.reOrder(5041);
                        this.gridController_.updateObjectAreaGrid(objectFromModelR, objectFromModelR.getObjectLocation(), objectFromModelR.getObjectSize());
                    }
                }
            }
        }
        SCGameState scGameState = SCGameState.sharedGameState();
        if (scGameState.getGameMode() != sc_kGameMode.sc_kGameModeVisitingNeighbor)
            scGameState.getNPCVisitorManager().loadNPCs();
        if (scGameState.getGameMode() != sc_kGameMode.sc_kGameModeVisitingNeighbor)
            SCPeddlerManager.getInstance().loadPeddler();
        ELArray all1 = farmManager.getCurrentFarm().getObstacles();
        if (all1 != null)
        {
            int num = all1.count();
            for (int index = 0; index < num; ++index)
            {
                SCObject obj = (SCObject) all1.getValueAtIndex(index);
                if (obj != null)
                {
                    SCUIObject atModelR = SCUIObjectFactory.createUIObjectFromModelR(obj);
                    if (!(atModelR == null))
                    {
                        atModelR.reOrder(5041);
                        this.gridController_.updateObjectAreaGrid(atModelR, atModelR.getObjectLocation(), atModelR.getObjectSize());
                    }
                }
            }
        }
        SCTutorialManager tutorialManager = scGameState.getTutorialManager();
        // Outside neighbour visits, a player below the featured item's visible level gets the
        // truck state for delivery after turn. At or above that level, the truck takes its default
        // state only once the truck arrival tutorial has started; otherwise it is set as not
        // present.
        if (scGameState.getGameMode() != sc_kGameMode.sc_kGameModeVisitingNeighbor)
        {
            SCOrderTruck scOrderTruck = SCOrderTruck.sharedInstance();
            SCVGFeaturedItemProduct objectForKey = (SCVGFeaturedItemProduct) VGObject.getObjectForKey("1_3_2");
            if (scGameState.getUser().getLevel() >= objectForKey.getVisibleFromLevel())
            {
                if (tutorialManager.isDone(kTutorialStep.kTutorialTruckArrivalStart))
                    scOrderTruck.resetTruckPosition(SCOrderTruck.kTruckStates.kSCTruckDefault);
                else
                    scOrderTruck.resetTruckPosition(SCOrderTruck.kTruckStates.kSCTruckNotPresent);
            }
            else
                scOrderTruck.resetTruckPosition(SCOrderTruck.kTruckStates.kSCTruckDeliverAfterTurn);
        }
        SCTruckOrderManager truckOrderManager = scGameState.getTruckOrderManager();
        ELMap filledPosMapR = truckOrderManager.getFilledPosMapR();
        truckOrderManager.addOrderToMapIfAvailable(filledPosMapR);
        // Loads the mole mine last, after the grid holds every other object.
        this.addFarmBoundaries();
        this.StartCoroutine(this.ResumeTutorialAfterDelay(tutorialManager));
        bool isDone = tutorialManager.isDone(kTutorialStep.kTutorialTrainOrderDone);
        // State posting starts only after every object has been created and registered.
        scGameState.startPostMechanism();
        bool flag1 = tutorialManager.isTutorialActive();
        bool trainOrdersEnabled = SCGameState.sharedGameState().getTrainOrdersManager().isTrainOrdersEnabled();
        bool dailyLoginDone = tutorialManager.isDone(kTutorialStep.kTutorialDailyLoginNote);
        // Startup popups need the daily-login note done and no active tutorial, plus either the
        // train-order tutorial done or train orders turned off, and no startup popup already
        // showing.
        if (dailyLoginDone && !flag1)
        {
            if ((isDone || !trainOrdersEnabled) && !SCGameState.sharedGameState().getPopUpManager().isShowingStartupPopUp())
                SCGameState.sharedGameState().getPopUpManager().showStartUpPopUpIfAvailable();
        }
        SCGameState.sharedGameState().getTrainOrdersManager().loadStation();
        SCGameState.sharedGameState().getTrainOrdersManager().loadUITrain(0.0f);
        SCGameState.sharedGameState().getTrainOrdersManager().showLevelUpIfRequired();
        SCGameState.sharedGameState().getTrainOrdersManager().showLevelUpIfRequired();
        // The free-gems board and the daily bonus check appear only after the daily-login tutorial
        // note, and never while visiting a neighbour.
        if (tutorialManager.isDone(kTutorialStep.kTutorialDailyLoginNote))
        {
            if (SCGameState.sharedGameState().getGameMode() != sc_kGameMode.sc_kGameModeVisitingNeighbor)
            {
                this.addAndShowEarnFreeCurrencyBoard();
                this.checkToAddDailyLoginRaccon();
            }
        }
        SCControlLayer.sharedControlLayer();
    }

    public void addAndShowEarnFreeCurrencyBoard()
    {
        this.freeGemsMan.SetActive(true);
    }

    /// <summary>
    /// While the camera is moving the call does nothing; otherwise the camera unfocuses and the
    /// attribute window closes together.
    /// </summary>
    public void UnfocusCameraFromTarget()
    {
        if (FocusCameraOnItem.Instance.isCamTransitioning())
            return;
        FocusCameraOnItem.Instance.UnfocusCameraFromTarget();
        this.removeAttributeWindow();
    }

    /// <summary>
    /// Needs selectedObject_ to be set. The window opens at the object's transform position, while
    /// the camera aims at its top position with a zoom of 400.
    /// </summary>
    public void focusCameraOnTarget()
    {
        if (FocusCameraOnItem.Instance.isCamTransitioning())
            return;
        this.createAttributeWindow(this.selectedObject_.transform.position);
        FocusCameraOnItem.Instance.FocusCameraOnTarget(this.selectedObject_.getTopPositon(), 400f);
    }

    /// <summary>
    /// Ends the current interaction. With no proposal it deselects and unfocuses, unless a special
    /// object was tapped or the tutorial is active. A proposal still in the Select state only
    /// resumes posting. Any other proposal is either rejected, destroying it and reopening the
    /// shop, or placed. For a new item, placing uses one inventory copy or buys it, and posting
    /// resumes on both paths.
    /// </summary>
    public void confirmMove()
    {
        Debug.Log("confirm move");
        if (this.proposedObject_ == null)
        {
            if (!this.isSpecialObjectCliked && !SCGameState.sharedGameState().getTutorialManager().isTutorialActive())
            {
                if (this.selectedObject_ != null)
                {
                    this.selectedObject_.removeBorders();
                    this.removeCurrentSelectedObject();
                }
                if (!this.isSpecialObjectCliked)
                    this.UnfocusCameraFromTarget();
            }
        }
        else if (this.proposedObject_.getObjectTouchState() != sc_kObjectTouchState.sc_kObjectTouchStateSelect)
        {
            this.hideSelectionBar();
            bool flag1 = false;
            GridPoint objectLocation = this.proposedObject_.getObjectLocation();
            SCGameState.sharedGameState().stopPosting();
            // Rejects the drop when either coordinate equals byte.MaxValue, which marks an object
            // not yet in the grid. It also rejects a pending shop purchase that is still
            // overlapping or is an animal.
            if (objectLocation.x == byte.MaxValue || objectLocation.y == byte.MaxValue || this.purchaseObjInfo_ && (this.proposedObject_.getObjectTouchState() == sc_kObjectTouchState.sc_kObjectTouchStateHighlighted || this.proposedObject_.getObjectType() == sc_kObjectType.sc_kObjectTypeAnimal))
            {
                this.addBubbleLabel(ELLocaleManager.EL_LOCAL_VALUE_CHAR("NOT_ENOUGH_SPACE"), (Vector2) this.proposedObject_.transform.position, 0.0f, 350f, false, new Color(), false);
                this.adjustFenceForModelPoint(this.proposedObject_.getObjectLocation());
                if (this.purchaseObjInfo_ == null)
                {
                    // A moved object that is rejected has its grid cells cleared here; a shop
                    // purchase instead has its descriptor destroyed.
                    this.gridController_.updateObjectAreaGrid((SCUIObject) null, this.proposedObject_.getObjectLocation(), this.proposedObject_.getObjectSize());
                }
                else
                {
                    this.proposedObject_.removeBorders();
                    UnityEngine.Object.Destroy(this.purchaseObjInfo_.gameObject);
                    this.purchaseObjInfo_ = null;
                }
                this.proposedObject_.removeBorders();
                UnityEngine.Object.Destroy(this.proposedObject_);
                this.proposedObject_ = null;
                SCControlLayer.sharedControlLayer().openShop(kGShopsCategoryType.kGRecentlyOpenedShop, string.Empty);
                SCGameState.sharedGameState().resumePosting();
            }
            else
            {
                // A paid shop item that does not overlap is written into the grid now, because
                // before this only its purchase descriptor existed.
                if (this.purchaseObjInfo_ && this.proposedObject_.getObjectTouchState() != sc_kObjectTouchState.sc_kObjectTouchStateHighlighted)
                    this.gridController_.updateObjectAreaGrid(this.proposedObject_, this.proposedObject_.getObjectLocation(), this.proposedObject_.getObjectSize());
                // A new creation uses one inventory copy when one exists; consumed then tells
                // confirmMoveModelAndUIObjectToLoction that the item came from inventory. When
                // consuming fails, or the item is not in inventory, it is bought.
                if (this.proposedObject_.isNewCreation_)
                {
                    string storeKey = this.proposedObject_.modelObject_.getStoreKey();
                    if (SCGameState.sharedGameState().getInventoryManager().isItemExistInInventory(storeKey))
                    {
                        bool flag2 = SCGameState.sharedGameState().getInventoryManager().consumeItemForKey(storeKey, 1);
                        if (!flag2)
                            this.purchaseProposedObject();
                        else
                            flag1 = true;
                    }
                    else
                        this.purchaseProposedObject();
                }
                GridPoint translatedPosition = this.proposedObject_.getObjectLocation();
                this.proposedObject_.resetHighlight();
                Vector2 atGridPoint = SCSettings.GetPositionAtGridPoint(translatedPosition);
                this.proposedObject_.confirmMoveModelAndUIObjectToLoction(translatedPosition, atGridPoint, flag1);
                this.isCreatingObjectFromShortCut = false;
                bool touchedUpdate = false;
                // Moving from (10, 12) to (10, 13) updates the fence at both the start and the end
                // cell and posts deltas. Dropping back on (10, 12) updates only that cell, without
                // posting a delta.
                if ((int) this.proposedObject_.objSelectStartLoc_.x != (int) translatedPosition.x || (int) this.proposedObject_.objSelectStartLoc_.y != (int) translatedPosition.y)
                    touchedUpdate = true;
                if (touchedUpdate)
                    this.adjustFenceForModelPoint(this.proposedObject_.objSelectStartLoc_, touchedUpdate);
                this.adjustFenceForModelPoint(this.proposedObject_.getObjectLocation(), touchedUpdate);
                this.proposedObject_.reOrder(5041);
                this.proposedObject_.removeBorders();
                this.removeAttributeWindow();
                this.proposedObject_ = null;
                SCGameState.sharedGameState().resumePosting();
            }
        }
        else
            SCGameState.sharedGameState().resumePosting();
    }

    /// <summary>
    /// Applies only to decoration proposals. It records the decoration's previous location, sets
    /// the new one, then calls adjustFence for the previous location and after that for the new
    /// one.
    /// </summary>
    private void adjustFenceForModelPoint(GridPoint point, bool postDelta = true)
    {
        if (this.proposedObject_ == null || this.proposedObject_.getObjectType() != sc_kObjectType.sc_kObjectTypeDecoration)
            return;
        SCUIDecoration proposedObject = (SCUIDecoration) this.proposedObject_;
        GridPoint currentLocation = proposedObject.getCurrentLocation();
        this.proposedObject_.setCurrentLocation(point);
        if (currentLocation.x >= (byte) 0 && currentLocation.y >= (byte) 0)
            proposedObject.adjustFence(currentLocation, true, true, postDelta);
        proposedObject.adjustFence(point, true, true, postDelta);
    }

    /// <summary>
    /// Called when a touch begins with a proposal open. A touch outside the proposal returns false:
    /// an existing object goes idle, animals are left as they are, and anything else is confirmed.
    /// A touch on the proposal returns true, makes it ready to move unless it overlaps, and pauses
    /// posting until the move ends.
    /// </summary>
    public bool isObjectDraggingMode(GridPoint modelPoint, Vector2 pixelPoint)
    {
        if (this.proposedObject_ == null)
            return false;
        if (!this.proposedObject_.isMyTouch(pixelPoint))
        {
            if (!this.proposedObject_.isNewCreation_)
                this.proposedObject_.setObjectTouchState(sc_kObjectTouchState.sc_kObjectTouchStatIdle);
            if (this.proposedObject_ is SCUIAnimal)
                return false;
            this.confirmMove();
            return false;
        }
        if (this.proposedObject_.getObjectTouchState() != sc_kObjectTouchState.sc_kObjectTouchStateHighlighted)
            this.proposedObject_.setObjectTouchState(sc_kObjectTouchState.sc_kObjectTouchStateReadyToMove);
        SCGameState.sharedGameState().stopPosting();
        return true;
    }

    /// <summary>
    /// Applies a drag end. Animals are confirmed at once and return true. An overlapping object
    /// returns false. Otherwise the grid cells are inserted when the object is new or unplaced, or
    /// moved from the old location, and the proposal moves there. New creations also return false,
    /// so the caller goes on to confirmMove and the purchase.
    /// </summary>
    public bool setDragTouchEndLocationOfObject(GridPoint modelPoint)
    {
        if (this.proposedObject_ is SCUIAnimal)
        {
            this.confirmAnimalAddition(modelPoint);
            return true;
        }
        if (this.proposedObject_.getObjectTouchState() == sc_kObjectTouchState.sc_kObjectTouchStateHighlighted)
            return false;
        Vector2 atGridPoint = SCSettings.GetPositionAtGridPoint(modelPoint);
        GridPoint objectLocation = this.proposedObject_.getObjectLocation();
        if (objectLocation.x == byte.MaxValue || objectLocation.y == byte.MaxValue || this.proposedObject_.isNewCreation_)
            this.gridController_.updateObjectAreaGrid(this.proposedObject_, modelPoint, this.proposedObject_.getObjectSize());
        else
            this.gridController_.moveSCUIObjectInObjectAreaGrid(this.proposedObject_.getObjectLocation(), modelPoint);
        this.proposedObject_.proposeMoveModelAndUIObject(modelPoint, atGridPoint);
        return !this.proposedObject_.isNewCreation_;
    }

    /// <summary>
    /// Starts placing a shop item at the touch. A previous new item is destroyed unpaid, and a
    /// previous moved object is set idle and confirmed. Any old purchase reference is dropped
    /// before the factory builds the new object. At the chicken or bread-maker tutorial steps the
    /// arrow popup is hidden.
    /// </summary>
    public void createAndProposeUIObject(VGObject vgObject, sc_kObjectType objType, Vector2 pTouch)
    {
        if (this.proposedObject_ != null)
        {
            if (this.proposedObject_.isNewCreation_)
            {
                this.proposedObject_.removeBorders();
                Debug.Log("DESTROY");
                UnityEngine.Object.Destroy(this.proposedObject_.gameObject);
                this.proposedObject_ = null;
            }
            else
            {
                this.proposedObject_.setObjectTouchState(sc_kObjectTouchState.sc_kObjectTouchStatIdle);
                this.confirmMove();
            }
        }
        this.setPurchaseObjInfo((SCShopPurchaseObjectDto) null);
        this.addAndProposeObject(SCUIObjectFactory.createObject(vgObject, SCSettings.GetGridPointFromScreenPosition(pTouch), pTouch, objType));
        this.isObjectDraggingMode_ = true;
        if (!SCGameState.sharedGameState().getTutorialManager().isTutorialActive())
            return;
        int tutorialStep = SCGameState.sharedGameState().getUser().getTutorialStep();
        if (tutorialStep != (int)kTutorialStep.kTutorialChickenPurchaseAction && tutorialStep != (int)kTutorialStep.kTutorialBuyBreadMakerAction)
            return;
        SCTutorialArrow.instance.HidePopUp();
    }

    /// <summary>
    /// A null from the factory shows a coming-soon bubble at the camera position. Otherwise the
    /// object is marked as new and proposed at its own location and position, and at the chicken
    /// purchase tutorial step the guiding hand starts.
    /// </summary>
    private void addAndProposeObject(SCUIObject obj)
    {
        if (obj == null)
        {
            Debug.Log("E Error");
            SCMainController.sharedMainController().addBubbleLabel("Coming Soon. . . !\nJust be patient. Let the game come to you.\n Don't rush. Be quick, but don't hurry.", (Vector2) Camera.main.transform.position, 0.0f, 0.0f, false, new Color(), false);
        }
        else
        {
            obj.isNewCreation_ = true;
            GridPoint objectLocation = obj.getObjectLocation();
            Vector2 vector2 = (Vector2) obj.transform.position;
            if ((double) vector2.x == 0.0)
                Debug.Log("E Error");
            this.proposedObject_ = obj;
            obj.proposeMoveModelAndUIObject(objectLocation, vector2);
            this.isObjectDraggingMode_ = true;
            int tutorialStep = SCGameState.sharedGameState().getUser().getTutorialStep();
            if (tutorialStep != (int)kTutorialStep.kTutorialChickenPurchaseAction)
                return;
            SCHand_TutorialActions.instance.playChickenPurchaseAction();
        }
    }

    /// <summary>
    /// An empty key means no tool was generated. Otherwise, after 1.5 seconds the item is added to
    /// storage at the given position; the lambda keeps pKey and position until then.
    /// </summary>
    public void checkAndGenerateTool(Vector2 position)
    {
        string pKey = new SCToolGenerationController().checkAndGenerateTool();
        if (!(pKey != string.Empty))
            return;
        LeanTween.delayedCall(1.5f, (System.Action) (() => SCCentralStorageWrapper.sharedStorageWrapper().addItem(pKey, 1, position, true, 1.5f)));
    }

    /// <summary>
    /// Passes the change to the user or user-stats method for the currency type. ticketMetaId is
    /// used only for tickets, and any other currency type changes nothing.
    /// </summary>
    public void updateAndLogCurrency(int amount, kGArithmaticOperationType opType, kGPremiumItemType currType, string actionPerformed, string ticketMetaId = "")
    {
        if (currType == kGPremiumItemType.kItemCoin)
            SCGameState.sharedGameState().getUser().updateCoins(opType, amount);
        else if (currType == kGPremiumItemType.kItemGem)
            SCGameState.sharedGameState().getUser().updateBucks(opType, amount);
        else if (currType == kGPremiumItemType.kItemVoucher)
            SCGameState.sharedGameState().getUser().updateVouchers(opType, amount);
        else if (currType == kGPremiumItemType.kItemTrainPoints)
            SCGameState.sharedGameState().getUserStats().addAndUpdateTrainPoints(amount, opType);
        else if (currType == kGPremiumItemType.kItemTickets)
            SCGameState.sharedGameState().getUser().updateTicketsByMetaId(ticketMetaId, opType, amount);
    }

    public void moveLayerToModelPoint(GridPoint modelPoint, float time = 1f, bool shouldTransformCenter = true)
    {
    }

    public void moveLayerToModelPoint(Vector2 modelPoint, float time = 1f, bool shouldTransformCenter = true)
    {
    }

    /// <summary>
    /// A null object returns false; otherwise the storage controller does the upgrade and returns
    /// the result.
    /// </summary>
    public bool upgradeStorage(SCUIObject obj)
    {
        if (obj == null)
            return false;
        return SCStorageController.sharedSCStorageController().upgradeStorage(obj);
    }

    /// <summary>
    /// Charges for the current proposal, so proposedObject_ must be set. The action id is the
    /// object's type string, the product key and "BUY" joined by hyphens. Pets are charged their
    /// ticket cost and nothing if they have none. Other items pay the buy-bucket price for their
    /// currency, and this class awards any positive XP at the proposal's position.
    /// </summary>
    public void purchaseProposedObject()
    {
        SCVGProduct vgObject = (SCVGProduct) this.proposedObject_.modelObject_.getVGObject();
        sc_kObjectType objectType = this.proposedObject_.getObjectType();
        string actionID = SCUtil.getSCUIObjectType(objectType) + "-" + vgObject.getKey() + "-BUY";
        if (objectType == sc_kObjectType.sc_kObjectTypePets)
        {
            ELMap costInTickets = ((SCVGPetProduct) vgObject).getCostInTickets();
            if (costInTickets != null)
            {
                // With a purchase descriptor, the charge goes through it with the flag set to true
                // and the descriptor is then destroyed; without one, the proposal itself is
                // charged with the flag false.
                if (this.purchaseObjInfo_)
                {
                    new SCResourceChecker(this.purchaseObjInfo_).performPurchaseActionWithTicketCost(costInTickets, actionID, true);
                    this.proposedObject_.removeBorders();
                    UnityEngine.Object.Destroy(this.purchaseObjInfo_.gameObject);
                    this.purchaseObjInfo_ = null;
                }
                else
                    new SCResourceChecker(this.proposedObject_).performPurchaseActionWithTicketCost(costInTickets, actionID, false);
            }
        }
        else
        {
            kGPremiumItemType buyCurrencyType = SCUtil.getBuyCurrencyType((SCVGProduct) vgObject);
            int num = (int) vgObject.getBuyBucketForCurrency((int) buyCurrencyType).getValue();
            sc_kObjectType type = vgObject.getType();
            SCLevelManager scLevelManager = SCLevelManager.sharedSCLevelManager();
            int currentStoreItemCount = scLevelManager.getStoreItemUsedCountForItemAndLevel(vgObject.getKey(), (int) type);
            // For items other than animals the count is raised by one, so the cost is for the next
            // copy: a used count of 2 prices copy 3. In the reskin, a positive incremental cost
            // replaces the bucket price.
            if (type != sc_kObjectType.sc_kObjectTypeAnimal)
                ++currentStoreItemCount;
            if (VGGameConfig.sharedInstance().isGreenAcresReskin())
            {
                int incrementalCostForItem = SCUtil.getIncrementalCostForItem(vgObject.getKey(), currentStoreItemCount, buyCurrencyType);
                if (incrementalCostForItem > 0)
                    num = incrementalCostForItem;
            }
            if (this.purchaseObjInfo_)
            {
                new SCResourceChecker(this.purchaseObjInfo_).performPurchaseActionWithPrice(num, buyCurrencyType, actionID, true);
                this.proposedObject_.removeBorders();
                UnityEngine.Object.Destroy(this.purchaseObjInfo_.gameObject);
                this.purchaseObjInfo_ = null;
            }
            else
                new SCResourceChecker(this.proposedObject_).performPurchaseActionWithPrice(num, buyCurrencyType, actionID, false);
        }
        if (vgObject.getXP() <= 0)
            return;
        SCLevelController.sharedSCLevelController().updateExperienceLevel(vgObject.getXP(), this.proposedObject_.transform.position);
    }

    /// <summary>
    /// Non-deletable objects are left alone. Deletable ones are removed from the farm model and the
    /// extended grid.
    /// </summary>
    public void removeExpandadObject(SCUIObject pObject)
    {
        if (!pObject.getIsDeletable())
            return;
        SCGameState.sharedGameState().getFarmManager().removeObject(pObject.modelObject_, pObject.getObjectType());
        SCExtendedGridController.sharedSCExtendedGridController().removeObject(pObject.getobjectModel());
    }

    /// <summary>
    /// Runs on each drag move and snaps the proposal to the cell's position. On a valid cell it
    /// clears the overlap highlight, and it updates fences without posting when the cell changes.
    /// On an invalid cell non-animals and pets turn red. Animals have red borders, switching to
    /// yellow borders with a green highlight over a pen of their type that has room. It returns
    /// true whenever a proposal exists.
    /// </summary>
    public bool applyCurrentActionOnTouchesMovedAtModelPoint(GridPoint modelPoint)
    {
        if (this.proposedObject_ == null)
            return false;
        GridPoint modelPoint1 = new GridPoint(modelPoint.x, modelPoint.y);
        Vector2 atGridPoint = SCSettings.GetPositionAtGridPoint(modelPoint1);
        if (this.extendedGridController_.isValidLocationToMove(modelPoint, (SCUIObject) this.proposedObject_))
        {
            this.proposedObject_.resetHighlight();
            if (this.proposedObject_ is SCUIAnimal)
                SCHand_TutorialActions.instance.playChickenPurchaseAction();
            if ((int) modelPoint.x != (int) this.proposedObject_.getCurrentLocation().x || (int) modelPoint.y != (int) this.proposedObject_.getCurrentLocation().y)
                this.adjustFenceForModelPoint(modelPoint, false);
        }
        else if (!(this.proposedObject_ is SCUIAnimal) || this.proposedObject_.getObjectType() == sc_kObjectType.sc_kObjectTypePets)
        {
            this.proposedObject_.highlightObjectOnOverLap();
            this.changeObjectHighlightColor(true);
        }
        else
        {
            this.proposedObject_.updateBorders(new Color(byte.MaxValue, (byte) 0, (byte) 0));
            this.changeObjectHighlightColor(true);
            SCUIObject atModelPoint = this.gridController_.getUIObjectAtModelPoint(modelPoint);
            if (atModelPoint != null && atModelPoint.getObjectType() == sc_kObjectType.sc_kObjectTypeHabitant && (((SCAnimal) this.proposedObject_.getobjectModel()).getAnimalType() == ((SCHabitant) atModelPoint.getobjectModel()).getHabitatType() && ((SCHabitant) atModelPoint.getobjectModel()).getAnimalCount() < ((SCUIHabitant) atModelPoint).getAnimalLimitCount()))
            {
                this.proposedObject_.updateBorders(new Color(1f, 1f, 0.0f));
                this.changeObjectHighlightColor(false);
                SCHand_TutorialActions.instance.disableHandAnimation();
            }
        }
        this.proposedObject_.transform.position = (Vector3) atGridPoint;
        return true;
    }

    /// <summary>
    /// Drag-end handler; it drops any selection first. A new item must pass checkObjectPurchased
    /// unless this call comes from a callback. When setDragTouchEndLocationOfObject returns false,
    /// existing objects get a not-enough-space bubble, and confirmMove then places, buys or rejects
    /// the proposal.
    /// </summary>
    public bool applyCurrentActionOnTouchesEndAfterMoveAtModelPoint(GridPoint modelPoint, bool callbackCall)
    {
        if (this.selectedObject_ != null)
        {
            this.hideSelectionBar();
            this.removeCurrentSelectedObject();
        }
        if (this.proposedObject_ == null)
            return false;
        if (this.proposedObject_.isNewCreation_ && !callbackCall && !this.checkObjectPurchased(modelPoint))
            return false;
        if (!this.setDragTouchEndLocationOfObject(modelPoint))
        {
            if (!this.proposedObject_.isNewCreation_)
                this.addBubbleLabel(ELLocaleManager.EL_LOCAL_VALUE_CHAR("NOT_ENOUGH_SPACE"), (Vector2) this.proposedObject_.transform.position, 0.0f, 350f, false, new Color(), false);
            this.confirmMove();
            return true;
        }
        return true;
    }

    /// <summary>
    /// Replaces the purchase reference, and passing null just clears it; the previous descriptor's
    /// GameObject is not destroyed here.
    /// </summary>
    public void setPurchaseObjInfo(SCShopPurchaseObjectDto info)
    {
        Debug.Log("setting prurchase info");
        if (this.purchaseObjInfo_)
            this.purchaseObjInfo_ = null;
        if (!(info != null))
            return;
        this.purchaseObjInfo_ = info;
    }

    /// <summary>
    /// Converts the screen touch into the sprite's local space through the touch camera, moves the
    /// sprite there, and shows it. percent becomes the fill amount, so 0.5 draws half the arrow.
    /// </summary>
    public void updateSelectionBar(float percent, Vector2 touchPos)
    {
        Vector2 localPoint;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(this.selectionSprite_.transform as RectTransform, touchPos, MobileTouchCamera.Instance.main, out localPoint);
        this.selectionSprite_.transform.position = this.selectionSprite_.transform.TransformPoint((Vector3) localPoint);
        this.selectionSprite_.SetActive(true);
        this.selectionArrow.fillAmount = percent;
    }

    /// <summary>
    /// A home tap opens the quests popup when the feature is active and the player has reached its
    /// level, and refreshes it 0.2 seconds later. An inactive home shows a maintenance bubble, and
    /// a level too low shows the unlock text plus the level, such as the text followed by 7. An
    /// orders board tap opens the orders popup and refreshes the board.
    /// </summary>
    public void featureObjectsBubbleEffectCallback(sc_kObjectType objType, SCUIObject obj)
    {
        switch (objType)
        {
            case sc_kObjectType.sc_kObjectTypeHome:
                SCObject modelObject = obj.modelObject_;
                if (modelObject == null)
                    break;
                SCVGFeaturedItemProduct vgObject = (SCVGFeaturedItemProduct) modelObject.getVGObject();
                if (vgObject == null)
                    break;
                bool flag = vgObject.isActive();
                int visibleFromLevel = vgObject.getVisibleFromLevel();
                int level = SCGameState.sharedGameState().getUser().getLevel();
                SC.Log("HomeClicked");
                if (flag && level >= visibleFromLevel)
                {
                    SCPopUpManager popUpManager = SCGameState.sharedGameState().getPopUpManager();
                    if (!popUpManager.canAdd())
                        break;
                    SCQuestsPopUp questPopup = SCQuestsPopUp.getInstance();
                    popUpManager.addAndShowPopUp((SCBasePopUp) questPopup);
                    LeanTween.delayedCall(0.2f, (System.Action) (() => questPopup.Refresh()));
                    break;
                }
                if (!flag)
                {
                    this.addBubbleLabel(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_FEATURE_UNDER_MAINTAINANCE), (Vector2) obj.transform.position, 0.0f, 350f, false, new Color(), false);
                    break;
                }
                this.addBubbleLabel(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_FEATURE_UNLOCK_AT_LEVEL) + visibleFromLevel.ToString(), (Vector2) obj.transform.position, 0.0f, 350f, false, new Color(), false);
                break;
            case sc_kObjectType.sc_kObjectTypeOrdersBoard:
                SC.Log("OrdersBoardClicked");
                SCPopUpManager popUpManager1 = SCGameState.sharedGameState().getPopUpManager();
                if (!popUpManager1.canAdd())
                    break;
                SCOrdersPopup orderPopup = SCOrdersPopup.sharedOrderPopup(true);
                popUpManager1.addAndShowPopUp((SCBasePopUp) orderPopup);
                SCGameState.sharedGameState().getTruckOrderManager().updateOrdersBoard();
                break;
        }
    }

    public void hideSelectionBar()
    {
        if (!(this.selectionSprite_ != null))
            return;
        this.selectionSprite_.SetActive(false);
    }

    /// <summary>
    /// Checks a new item's drop before it is confirmed. Animals need a pen of their type with room,
    /// and pets need the pet manager's approval. Non-animals must not overlap. Any failure destroys
    /// and clears the proposal and returns false. An item held in inventory returns true without a
    /// purchase. Otherwise a new purchase descriptor is created at the proposal's position, and the
    /// result is whether the resource checker finds the price affordable.
    /// </summary>
    public bool checkObjectPurchased(GridPoint modelPoint)
    {
        bool flag1 = false;
        if (this.proposedObject_ != null && this.proposedObject_ is SCUIAnimal)
        {
            bool flag2 = false;
            if (this.proposedObject_.getObjectType() == sc_kObjectType.sc_kObjectTypePets)
            {
                flag1 = true;
                flag2 = !SCGameState.sharedGameState().getPetManager().checkPetAnimalPlacment((SCUIPet) this.proposedObject_, modelPoint);
            }
            else
            {
                SCUIObject atModelPoint = this.getGridController().getUIObjectAtModelPoint(modelPoint);
                // At the chicken purchase tutorial step, the camera moves to the hen pen with a
                // zoom of 400 whatever the drop result.
                if (SCGameState.sharedGameState().getUser().getTutorialStep() == (int)kTutorialStep.kTutorialChickenPurchaseAction)
                {
                    SCUIObject habitantForAnimalType = SCGameState.sharedGameState().getFarmManager().getHabitantForAnimalType(sc_kAnimalType.sc_kAnimalTypeHen);
                    FocusCameraOnItem.Instance.FocusCameraOnTarget(habitantForAnimalType.getTopPositon(), 400f);
                }
                if (atModelPoint != null && atModelPoint is SCUIHabitant)
                {
                    SCUIHabitant scuiHabitant = (SCUIHabitant) atModelPoint;
                    if (((SCAnimal) this.proposedObject_.getobjectModel()).getAnimalType() == ((SCHabitant) atModelPoint.getobjectModel()).getHabitatType())
                    {
                        if (((SCHabitant) atModelPoint.getobjectModel()).getAnimalCount() >= scuiHabitant.getAnimalLimitCount())
                        {
                            this.addBubbleLabel(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_ANIMAL_MAX_LIMIT), (Vector2) atModelPoint.transform.position, 0.0f, 350f, false, new Color(), false);
                            flag2 = true;
                        }
                    }
                    else
                    {
                        this.addBubbleLabel(ELLocaleManager.EL_LOCAL_VALUE_CHAR("CAN_NOT_MANAGE") + " " + ((SCUIAnimal) this.proposedObject_).getAnimalTypeString(), (Vector2) atModelPoint.transform.position, 0.0f, 350f, false, new Color(), false);
                        flag2 = true;
                    }
                }
                else
                {
                    Vector2 atGridPoint = SCSettings.GetPositionAtGridPoint(modelPoint);
                    this.addBubbleLabel(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_PLACE_IN_PENS), atGridPoint, 0.0f, 350f, false, new Color(), false);
                    flag2 = true;
                    // A chicken dropped outside a pen during the tutorial brings back the arrow on
                    // the finish-now container.
                    if (SCGameState.sharedGameState().getUser().getTutorialStep() == (int)kTutorialStep.kTutorialChickenPurchaseAction)
                        SCTutorialArrow.instance.ShowUIArrow(kTutorialArrowContainerType.kContainerAttributeFinishNow);
                }
            }
            // Failed animal or pet drops are thrown away, together with any purchase descriptor,
            // so nothing stays half-bought.
            if (flag2)
            {
                this.proposedObject_.removeBorders();
                if (this.purchaseObjInfo_ != null)
                {
                    this.proposedObject_.removeBorders();
                    UnityEngine.Object.Destroy(this.purchaseObjInfo_.gameObject);
                    this.purchaseObjInfo_ = null;
                }
                this.proposedObject_.removeBorders();
                this.removeProposedObject();
                this.proposedObject_ = null;
                return false;
            }
        }
        else if (this.proposedObject_.getObjectTouchState() == sc_kObjectTouchState.sc_kObjectTouchStateHighlighted)
        {
            // An overlapping decoration has its fence updated at its location without posting a
            // delta before it is removed.
            if (this.proposedObject_.getObjectType() == sc_kObjectType.sc_kObjectTypeDecoration)
                this.adjustFenceForModelPoint(this.proposedObject_.getObjectLocation(), false);
            this.addBubbleLabel(ELLocaleManager.EL_LOCAL_VALUE_CHAR("NOT_ENOUGH_SPACE"), (Vector2) this.proposedObject_.transform.position, 0.0f, 350f, false, new Color(), false);
            if (SCGameState.sharedGameState().getUser().getTutorialStep() == (int)kTutorialStep.kTutorialBuyBreadMakerAction)
                SCTutorialArrow.instance.ShowUIArrow(kTutorialArrowContainerType.kContainerAttributeFinishNow);
            this.proposedObject_.removeBorders();
            this.removeObjectHighlightOnConfirmPosition();
            this.removeProposedObject();
            this.proposedObject_ = null;
            return false;
        }
        bool pResult = false;
        string storeKey = this.proposedObject_.modelObject_.getStoreKey();
        int inventoryCountForItem = SCGameState.sharedGameState().getInventoryManager().getInventoryCountForItem(storeKey);
        // Owning at least one inventory copy approves the drop at once, without checking the
        // price.
        if (inventoryCountForItem > 0)
        {
            pResult = true;
        }
        else
        {
            if (this.purchaseObjInfo_)
            {
                Debug.Log("Purchased info");
                this.proposedObject_.removeBorders();
                this.removeProposedObject();
                this.purchaseObjInfo_ = null;
            }
            this.purchaseObjInfo_ = new GameObject().AddComponent(typeof (SCShopPurchaseObjectDto)) as SCShopPurchaseObjectDto;
            this.purchaseObjInfo_.Initialize(this.proposedObject_.modelObject_.getVGObject(), this.proposedObject_.getObjectType(), modelPoint);
            this.purchaseObjInfo_.transform.position = this.proposedObject_.transform.position;
            SCVGProduct vgObject = (SCVGProduct) this.proposedObject_.modelObject_.getVGObject();
            SCResourceChecker scResourceChecker = new SCResourceChecker(this.purchaseObjInfo_);
            // For pets the ticket cost decides, and a pet without a ticket cost is not approved.
            // Other items are priced at the used count plus one in the reskin, with the same
            // bucket fallback as purchaseProposedObject.
            if (flag1)
            {
                SCVGPetProduct scvgPetProduct = (SCVGPetProduct) vgObject;
                ELMap costInTickets = scvgPetProduct.getCostInTickets();
                if (costInTickets != null)
                    pResult = scResourceChecker.canPurchaseItemWithTicketCost(costInTickets, true, true);
            }
            else
            {
                kGPremiumItemType buyCurrencyType = SCUtil.getBuyCurrencyType(vgObject);
                int num = (int) vgObject.getBuyBucketForCurrency((int) buyCurrencyType).getValue();
                SCLevelManager scLevelManager = SCLevelManager.sharedSCLevelManager();
                int currentStoreItemCount = scLevelManager.getStoreItemUsedCountForItemAndLevel(storeKey, (int) vgObject.getType());
                if (VGGameConfig.sharedInstance().isGreenAcresReskin())
                {
                    int incrementalCostForItem = SCUtil.getIncrementalCostForItem(storeKey, currentStoreItemCount + 1, buyCurrencyType);
                    if (incrementalCostForItem > 0)
                        num = incrementalCostForItem;
                }
                pResult = scResourceChecker.canPurchaseItemWithPrice(num, buyCurrencyType, true, true);
            }
        }
        if (!pResult)
            return false;
        return true;
    }

    /// <summary>
    /// Decides whether to show the daily-bonus raccoon. In the reskin, once the train is unlocked
    /// the check waits until both train intro tutorial steps are done. Both times are milliseconds
    /// since the Unix epoch, turned into local dates. Moving from 31 January to 1 February counts
    /// as a new day because the month goes from 1 to 2.
    /// </summary>
    public void checkToAddDailyLoginRaccon()
    {
        if (VGGameConfig.sharedInstance().isGreenAcresReskin())
        {
            SCTutorialManager tutorialManager = SCGameState.sharedGameState().getTutorialManager();
            int unlockLevel = SCGameState.sharedGameState().getTrainOrdersManager().getTrainUnlockLevel();
            if (SCGameState.sharedGameState().getUser().getLevel() >= unlockLevel && (!tutorialManager.isDone(kTutorialStep.kTutorialTrainIntroNPC) || !tutorialManager.isDone(kTutorialStep.kTutorialTrainIntroStation)))
                return;
        }
        long dailyLoginUseTime = (long) SCGameState.sharedGameState().getUserStats().getDailyLoginUseTime();
        Debug.Log(">>> last SaveTime accessed :: " + dailyLoginUseTime);
        DateTime utcDateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        DateTime localDateTime1 = utcDateTime.AddMilliseconds((double) dailyLoginUseTime).ToLocalTime();
        int year1 = localDateTime1.Year;
        int month1 = localDateTime1.Month;
        int day1 = localDateTime1.Day;
        long serverTime = VGGameLoader.sharedInstance().getServerTime();
        utcDateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        DateTime localDateTime2 = utcDateTime.AddMilliseconds((double) serverTime).ToLocalTime();
        int year2 = localDateTime2.Year;
        int month2 = localDateTime2.Month;
        int day2 = localDateTime2.Day;
        double num1 = (double) (serverTime - dailyLoginUseTime) / 86400.0;
        double num2 = num1 * 24.0;
        bool flag = num2 >= 6.0;
        Debug.Log(">>> previouseUse date " + day1 + "," + month1 + "," + year1);
        Debug.Log(">>> previouseUse date " + day2 + "," + month2 + "," + year2);
        int level = SCGameState.sharedGameState().getUser().getLevel();
        int unlockLevel1 = SCGameState.sharedGameState().getTrainOrdersManager().getTrainUnlockLevel();
        // The bonus is offered when the computed span test passes or any of year, month or day of
        // the server date is greater than that of the last use. Offering it resets the daily spin
        // count stored in PlayerPrefs, clears the free-bonus flag when the span value is at least
        // 1, shows the raccoon and turns on its bubble.
        if (flag || year1 < year2 || month1 < month2 || day1 < day2)
        {
            Debug.Log(">>>> Available login Bonus");
            if (num1 >= 1.0)
                SCGameState.sharedGameState().getDailyLoginManager().SetIsFreeBonusAvailed(false);
            PlayerPrefs.SetInt("DAILY_SPIN_COUNT", 0);
            SCRacoon.getInstance().showDailyBonusChar();
            if (this.DailyLoginBonusBubble != null)
                this.DailyLoginBonusBubble.enabled = true;
        }
        else if (VGGameConfig.sharedInstance().isGreenAcresReskin() && level >= unlockLevel1)
        {
            SCTutorialRacoon objectOfType = UnityEngine.Object.FindObjectOfType<SCTutorialRacoon>();
            if (objectOfType.isActiveAndEnabled)
                objectOfType.enabled = false;
            if (SCGameState.sharedGameState().getTutorialManager().isDone(kTutorialStep.kTutorialTrainTutorialDone))
                return;
            if (SCGameState.sharedGameState().getTrainOrdersManager().getTrainRepairStatus() == kGTrainRepairModeType.kgTrainReadyToRepair)
            {
                Debug.Log("1");
                SCControlLayer.Instance.Tutorial_Racoon.showPopUp();
                SCControlLayer.Instance.Tutorial_Racoon.setPositionByCCPoint(new Vector2(1600f, 400f));
                SCControlLayer.Instance.Tutorial_Racoon.setDescription(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_TRAIN_ORDERS_INTRO_RACOON_REPAIR));
            }
            else if (SCGameState.sharedGameState().getTrainOrdersManager().getTrainRepairStatus() == kGTrainRepairModeType.kgTrainRepairing)
            {
                Debug.Log("2");
                SCControlLayer.Instance.Tutorial_Racoon.showPopUp();
                SCControlLayer.Instance.Tutorial_Racoon.setPositionByCCPoint(new Vector2(1600f, 400f));
                SCControlLayer.Instance.Tutorial_Racoon.setDescription(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_TRAIN_ORDERS_INTRO_RACOON_REPAIRING));
            }
            else
            {
                if (SCGameState.sharedGameState().getTrainOrdersManager().getTrainRepairStatus() != kGTrainRepairModeType.kgTrainRepaired)
                    return;
                Debug.Log("3");
                SCControlLayer.Instance.Tutorial_Racoon.showPopUp();
                SCControlLayer.Instance.Tutorial_Racoon.setPositionByCCPoint(new Vector2(1600f, 400f));
                SCControlLayer.Instance.Tutorial_Racoon.setDescription(ELLocaleManager.EL_LOCAL_VALUE_CHAR(Constants.LOCALIZE_KEY_TUTORIAL_TRAIN_ORDERS_INTRO_RACOON_TRAIN_CALLED));
            }
        }
        else
            Debug.Log(">>>> Available login Bonus not available");
    }

    public void HideDailyLoginRacoon()
    {
        this.dailyLoginBonusRacoonPrefeb.SetActive(false);
    }

    /// <summary>
    /// Shows one status label at a time; while a label is animating, new text is dropped. The label
    /// starts at position and rises toward the top marker's y, where setSpeed sets the rate in
    /// place of the 4-second duration. It fades in over 0.5 seconds, then out over 4 seconds, and
    /// only then accepts new text.
    /// </summary>
    public void addBubbleLabel(string text, Vector2 position, float deltaX = 0.0f, float deltaY = 0.0f, bool isControlLayerPoint = false, Color color = default(Color), bool forceShow = false)
    {
        Debug.Log("showing status label");
        if (!this.canShowStatusLabel)
            return;
        this.canShowStatusLabel = false;
        this.statusLabel.text = text;
        this.statusLabel.transform.position = (Vector3) position;
        // Cancels tweens still running on the label so they cannot pull it back toward an older
        // position.
        LeanTween.cancel(this.statusLabel.gameObject);
        LeanTween.move(this.statusLabel.gameObject, new Vector3(position.x, this.statusLabelTopPosition.position.y, 0.0f), 4f).setSpeed(30f);
        LeanTween.textAlpha(this.statusLabel.GetComponent<RectTransform>(), 1f, 0.5f).setOnComplete((System.Action) (() => LeanTween.textAlpha(this.statusLabel.GetComponent<RectTransform>(), 0.0f, 4f).setOnComplete((System.Action) (() => this.canShowStatusLabel = true))));
    }

    public SCTrainStation getTrainStation()
    {
        return this.trainStation;
    }

    /// <summary>
    /// Creates a new drop prefab for each call and passes it the image, the count and the position.
    /// </summary>
    public void UIDropAnimation(string imagePath, int count, Vector3 position)
    {
        GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.UIDrop);
        SCUIDrop component = gameObject.GetComponent<SCUIDrop>();
        component.SetImage(imagePath);
        component.consumedItemsAnimation(count, (Vector2) position);
    }

    /// <summary>
    /// Only objects that can be moved to inventory or deleted are removed. For the inventory
    /// operation the item is added to inventory first, and the model and grid entries are removed
    /// only if that add succeeds. Other operations remove them directly. Returns whether the object
    /// was removed.
    /// </summary>
    public bool removeObject(SCUIObject obj, sc_kRemoveOperationType opType)
    {
        if (obj == null)
            return false;
        bool pResult = false;
        if (obj.getIsInventoryMovable() || obj.getIsDeletable())
        {
            if (opType == sc_kRemoveOperationType.sc_kRemoveOperationTypeInventory)
            {
                pResult = SCGameState.sharedGameState().getInventoryManager().addItemForKey(obj.modelObject_.getStoreKey(), 1, (Vector2) obj.transform.position);
                this.removeAttributeWindow();
            }
            else
                pResult = true;
            if (pResult)
            {
                SCGameState.sharedGameState().getFarmManager().removeObject(obj.modelObject_, obj.getObjectType());
                SCGridController.sharedSCGridController().removeObject(obj.modelObject_);
            }
        }
        return pResult;
    }

    /// <summary>
    /// With a scale of 1, the object squashes to x 0.9 and then stretches to y 1.1, returns to 1 at
    /// 0.25 seconds, and rises one grid cell height over 0.3 seconds. The x scale is used for all
    /// three axes.
    /// </summary>
    public void selectObjectForDraggingAnimation(GameObject obj)
    {
        if (this.isCreatingObjectFromShortCut)
            return;
        float f = obj.transform.localScale.x;
        LeanTween.scaleX(obj, f - 0.1f, 0.15f);
        LeanTween.scaleY(obj, f + 0.1f, 0.15f).setDelay(0.15f);
        LeanTween.scale(obj, new Vector3(f, f, f), 0.1f).setDelay(0.25f);
        LeanTween.moveLocalY(obj, obj.transform.localPosition.y + GridManager.instance.gridCellHeight, 0.3f);
        this.isObjectDragginAnimation = true;
    }

    /// <summary>
    /// Runs only after the lift animation has run. It squashes, restores the scale, drops the
    /// object back by one grid cell height, and plays dust on the proposal, so proposedObject_ must
    /// be set.
    /// </summary>
    public void confirmObjectPositionAnimation(GameObject obj)
    {
        if (!this.isObjectDragginAnimation || this.isCreatingObjectFromShortCut)
            return;
        float f = obj.transform.localScale.x;
        LeanTween.scaleX(obj, f - 0.1f, 0.15f).setDelay(0.1f);
        LeanTween.scaleY(obj, f - 0.1f, 0.15f).setDelay(0.15f);
        LeanTween.scaleX(obj, f, 0.15f).setDelay(0.2f);
        LeanTween.scaleY(obj, f, 0.15f).setDelay(0.25f);
        LeanTween.moveLocalY(obj, obj.transform.localPosition.y - GridManager.instance.gridCellHeight, 0.3f);
        this.isObjectDragginAnimation = false;
        SCParticlesManager.Instance.playDustParticleOnObjectMove(this.proposedObject_.transform);
    }

    /// <summary>
    /// The highlight's local position is (1, 1, 1), and its scale is (width, height, height) of the
    /// object's grid size, so a 2 by 3 object gives (2, 3, 3). It starts green.
    /// </summary>
    public void addObjectHighlightOnDrag()
    {
        if (this.proposedObject_ == null)
            return;
        GridSize objectSize = this.proposedObject_.getObjectSize();
        this.objectHighlight.SetActive(true);
        this.objectHighlight.transform.parent = this.proposedObject_.transform;
        this.objectHighlight.transform.localPosition = Vector3.one;
        this.objectHighlight.transform.localScale = new Vector3((float) objectSize.width, (float) objectSize.height, (float) objectSize.height);
        this.changeObjectHighlightColor(false);
    }

    /// <summary>
    /// Moves the highlight back under its own parent first, so destroying the proposal does not
    /// also destroy the highlight as its child.
    /// </summary>
    public void removeObjectHighlightOnConfirmPosition()
    {
        this.objectHighlight.transform.parent = this.objectHighLightParent.transform;
        this.objectHighlight.SetActive(false);
    }

    public void changeObjectHighlightColor(bool isOverlap)
    {
        if (isOverlap)
            this.objectHighlight.GetComponent<SpriteRenderer>().sprite = this.highlight_red;
        else
            this.objectHighlight.GetComponent<SpriteRenderer>().sprite = this.highlight_green;
    }

    public SCExtendedGridController getExtendedGridController()
    {
        return this.extendedGridController_;
    }

    public void Destroy1(GameObject gameobj)
    {
        UnityEngine.Object.Destroy(gameobj);
    }

    /// <summary>
    /// Destroys the proposal's GameObject but leaves proposedObject_ set, so each caller clears the
    /// field itself. Unity destroys the object at the end of the frame, so the reference can still
    /// be read until then.
    /// </summary>
    public void removeProposedObject()
    {
        Debug.Log("removing proposed obj");
        UnityEngine.Object.Destroy(this.proposedObject_.gameObject);
        this.isObjectDragginAnimation = false;
        if (!SCGameState.sharedGameState().getTutorialManager().isTutorialActive())
            return;
        SCHand_TutorialActions.instance.disableHandAnimation();
    }

    /// <summary>
    /// Strips the dots and parses the rest, so "1.2.3" gives 123 and "1.10.0" gives 1100. int.Parse
    /// throws FormatException when anything other than digits is left.
    /// </summary>
    public int convertVersionNumberToInt(string versionNumber)
    {
        return int.Parse(versionNumber.Replace(".", string.Empty));
    }

    /// <summary>
    /// Projects the world point to screen pixels with the main camera, maps it into the canvas
    /// rectangle using the canvas camera, and returns that local point in the canvas's world space.
    /// </summary>
    public Vector3 worldToUISpace(Vector3 worldPos)
    {
        Vector3 screenPoint = Camera.main.WorldToScreenPoint(worldPos);
        Vector2 localPoint;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(this.MainCanvas.transform as RectTransform, (Vector2) screenPoint, this.MainCanvas.worldCamera, out localPoint);
        return this.MainCanvas.transform.TransformPoint((Vector3) localPoint);
    }

    /// <summary>
    /// Going to the background schedules long-duration notifications, and coming back cancels them.
    /// The game state is force-posted in both cases.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
            SCNotificationManager.sharedNotificationManager().scheduleLongDurationNotifications();
        else
            SCNotificationManager.sharedNotificationManager().unscheduleAllNotifications();
        this.PerformOnApplicationDidEnterBackgroundTasks();
    }

    private void OnApplicationQuit()
    {
        this.PerformOnApplicationDidEnterBackgroundTasks();
    }

    /// <summary>
    /// Force-posts the game state with no callback.
    /// </summary>
    public void PerformOnApplicationDidEnterBackgroundTasks()
    {
        SCGameState.sharedGameState().getGameStateHandler().forcePostGameState((SCPostCallback) null, false);
    }

    /// <summary>
    /// Clears the static loader so that the next sharedSCGameLoader call builds a new one, then
    /// loads the scene with build index 1.
    /// </summary>
    public void Reload()
    {
        SCGameLoader.sharedSCGameLoader_ = null;
        SceneManager.LoadScene(1);
    }
}
