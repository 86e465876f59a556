/*
 * Links a grid model object to a sprite on screen and carries it through selection, dragging,
 * placement, rotation and removal. Initialize copies the model's grid location, caches the
 * footprint size with centre and top positions, loads the front-left image and sets the facing.
 * While dragging, proposeMoveModelAndUIObject moves it. confirmMoveModelAndUIObjectToLoction
 * commits a spot, records the change and registers newly created objects with the farm and delta
 * managers. The border outlines are one set of renderers owned by the main controller: addBorders
 * reparents them under this object and removeBorders hands them back, so they can sit under only
 * one object at a time.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class SCUIObject : SCLayer {
    /// <summary>
    /// Footprint cached by Initialize and addBorders; updateBorders and setCentrePosition read this
    /// copy, so they use the size from whichever of those ran last.
    /// </summary>
    private GridSize objSize;

    private Vector2 objSelectStartLoc;
    /// <summary>
    /// Set to Moving on setup and during drags, Idle after a confirmed placement, Highlighted while
    /// highlightObjectOnOverLap is in effect.
    /// </summary>
    private sc_kObjectTouchState objTouchState_;

    [HideInInspector]
    public SpriteRenderer sp_;
    private Vector2 objContentSize_;
    private Sprite sprite;

    [HideInInspector]
    public SCObject modelObject_;
    private bool isTutorialOn = false;
    /// <summary>
    /// Set only by addBorders, so removeBorders takes the shared renderers back only when this
    /// instance was the one that took them.
    /// </summary>
    private bool isBorderAdded = false;
    private bool isDraggingBorderAdded;
    /// <summary>
    /// Grid point used to derive currentCentreLocation_ and currentTopLocation_; updated through
    /// setCurrentLocation during drags.
    /// </summary>
    private GridPoint currentLocation_;
    public Vector3 currentCentreLocation_;
    public Vector3 currentTopLocation_;
    public GridPoint CurrentLocation { get; set; }
    private bool isDeleted_;
    /// <summary>
    /// Set by rotateClockWise so a confirm records the object even when its location did not
    /// change.
    /// </summary>
    private bool isChanged_;
    /// <summary>
    /// Model location when selection began, written by Initialize and selectForMoving; the confirm
    /// step compares it against the model's location to detect a move.
    /// </summary>
    public GridPoint objSelectStartLoc_;
    public bool isCcbi_;
    /// <summary>
    /// Sorting value computed by calculateNewZIndex; it takes effect only when reOrder writes it to
    /// the SortingGroup.
    /// </summary>
    public int zIndex_;
    private Sprite sprite_;
    /// <summary>
    /// Cleared on setup and on the first confirm; while true, confirm registers the object with the
    /// delta and farm managers and opens a follow-up shop.
    /// </summary>
    public bool isNewCreation_;
    public bool isBubbleAnimRunning;

    public SCUIObject() {
    }

    /// <summary>
    /// Sets up the same touch state, location, z index and facing as Initialize, but does not cache
    /// size or positions and does not load a sprite.
    /// </summary>
    public SCUIObject(SCObject pModelObject, Vector2 position, int ZIndexOffset = 5041) {
        modelObject_ = pModelObject;
        sp_ = GetComponent<SpriteRenderer>();

        objTouchState_ = sc_kObjectTouchState.sc_kObjectTouchStateMoving;

        currentLocation_.x = modelObject_.getLocation().x;
        currentLocation_.y = modelObject_.getLocation().y;

        string imagePath = pModelObject.getImagesPath(sc_kObjectOrientation.sc_kObjectOrientationFrontLeft);
        // Position, z index and the flags are set only when a SpriteRenderer is present on this
        // GameObject.
        if (sp_ != null) {
            calculateNewZIndex(ZIndexOffset);
            setLayerPosition(position);
            isNewCreation_ = false;
            isDeleted_ = false;
            isChanged_ = false;
        }

        Debug.LogError(imagePath);

        // updateOrientationOnLoad returns at once without a SpriteRenderer, so the model's
        // orientation is left as it was in that case.
        updateOrientationOnLoad(modelObject_.getOrientation());
    }

    public sc_kObjectType getObjectType() {
        return modelObject_.getObjectType();
    }

    public void setTutorialMode(bool isInTuorial) {
        isTutorialOn = isInTuorial;
    }

    void Start() {
        // Caches the SpriteRenderer from the same GameObject for the touch, highlight and
        // orientation code that checks sp_.
        sp_ = GetComponent<SpriteRenderer>();
    }

    public bool isInTutorialMode() {
        return isTutorialOn;
    }

    public override SCObject getobjectModel() {
        return modelObject_;
    }

    public void showObjectRotateButton() {
    }

    public void hideObjectRotateButton() {
    }

    private void setLayerPosition(Vector2 position) {
        transform.position = position;
    }

    /// <summary>
    /// Order matters here: currentLocation_ and objSize must be set before setCentrePosition and
    /// setTopPosition, because both read those fields.
    /// </summary>
    public virtual void Initialize(SCObject pModelObject, Vector2 position, int ZIndexOffset = 5041) {
        modelObject_ = pModelObject;

        objTouchState_ = sc_kObjectTouchState.sc_kObjectTouchStateMoving;

        CurrentLocation = pModelObject.getLocation();
        // The chained assignment makes the selection start equal to the current model location, so
        // a confirm at the same spot without rotation records nothing.
        currentLocation_.x = objSelectStartLoc_.x = modelObject_.getLocation().x;
        currentLocation_.y = objSelectStartLoc_.y = modelObject_.getLocation().y;

        objSize = getObjectSize();
        setCentrePosition();
        setTopPosition();

        string imagePath = pModelObject.getImagesPath(sc_kObjectOrientation.sc_kObjectOrientationFrontLeft);
        sp_ = GetComponent<SpriteRenderer>();

        if (sp_ != null) {
            // An empty or null image path keeps whatever sprite the renderer already holds.
            if (!string.IsNullOrEmpty(imagePath)) {
                sp_.sprite = SCUtil.LoadSprite(imagePath);
            }

            transform.position = position;
            // Only computes zIndex_; the SortingGroup order is written later by reOrder.
            calculateNewZIndex(ZIndexOffset);
            setLayerPosition(position);
            isNewCreation_ = false;
            isDeleted_ = false;
            isChanged_ = false;
        }

        updateOrientationOnLoad(modelObject_.getOrientation());
    }

    public void setObjectTouchState(sc_kObjectTouchState state) {
        objTouchState_ = state;
    }

    public virtual void speedUpCurrentProcess() {
    }

    public virtual void decreaseCurrentProcessTime() {
        Debug.Log("Decreasing Current Process");
    }

    public virtual void selectObjectFroDraggingAnimation() {
        // Turns on the controller's drag highlight, then stops running iTween animations on this
        // GameObject, including its children.
        SCMainController.sharedMainController().addObjectHighlightOnDrag();
        iTween.Stop(gameObject, true);
    }

    public virtual void confirmObjectPositionAnimation() {
        SCMainController.sharedMainController().removeObjectHighlightOnConfirmPosition();
        iTween.Stop(gameObject, true);
    }

    /// <summary>
    /// Reparents all eight shared border renderers under this transform so they follow it, then
    /// configures one set. Square footprints use the four c renderers, scaled by the footprint. For
    /// width 2, top sits at (0, 2 × cell height), bottom at the origin, right at (128, 64) and left
    /// at (-128, 64). Other footprints enable only btl and bbl, with btl one cell height up and bbl
    /// at (0, (1 − width) × 64); width 3 gives -128. Only the chosen set's enabled flags are
    /// changed here.
    /// </summary>
    public void addBorders(Color color, bool isSelected = false) {
        Debug.Log("adding borders");
        isBorderAdded = true;

        Vector2 cellSize = new Vector2(GridManager.instance.gridCellWidth, GridManager.instance.gridCellHeight);

        // Refreshed so a later updateBorders recolors the same set this call enabled.
        objSize = getObjectSize();
        SCMainController.sharedMainController().btc.transform.SetParent(transform);
        SCMainController.sharedMainController().bbc.transform.SetParent(transform);
        SCMainController.sharedMainController().brc.transform.SetParent(transform);
        SCMainController.sharedMainController().blc.transform.SetParent(transform);
        SCMainController.sharedMainController().btl.transform.SetParent(transform);
        SCMainController.sharedMainController().bbl.transform.SetParent(transform);
        SCMainController.sharedMainController().brl.transform.SetParent(transform);
        SCMainController.sharedMainController().bll.transform.SetParent(transform);

        if (objSize.width == objSize.height) {
            SCMainController.sharedMainController().btc.enabled = true;
            SCMainController.sharedMainController().bbc.enabled = true;
            SCMainController.sharedMainController().brc.enabled = true;
            SCMainController.sharedMainController().blc.enabled = true;

            SCMainController.sharedMainController().btc.color = color;
            SCMainController.sharedMainController().bbc.color = color;
            SCMainController.sharedMainController().brc.color = color;
            SCMainController.sharedMainController().blc.color = color;

            SCMainController.sharedMainController().btc.transform.localScale = new Vector3(objSize.width, objSize.height, 1);
            SCMainController.sharedMainController().bbc.transform.localScale = new Vector3(objSize.width, objSize.height, 1);
            SCMainController.sharedMainController().brc.transform.localScale = new Vector3(objSize.width, objSize.height, 1);
            SCMainController.sharedMainController().blc.transform.localScale = new Vector3(objSize.width, objSize.height, 1);

            SCMainController.sharedMainController().btc.transform.localPosition = new Vector3(0, cellSize.y * objSize.width);
            SCMainController.sharedMainController().bbc.transform.localPosition = new Vector3(0, 0);
            SCMainController.sharedMainController().brc.transform.localPosition = new Vector3(64 * objSize.width, 32 * objSize.width);
            SCMainController.sharedMainController().blc.transform.localPosition = new Vector3(-64 * objSize.width, 32 * objSize.width);
        } else {
            SCMainController.sharedMainController().btl.enabled = true;
            SCMainController.sharedMainController().bbl.enabled = true;
            SCMainController.sharedMainController().brl.enabled = false;
            SCMainController.sharedMainController().bll.enabled = false;

            SCMainController.sharedMainController().btl.color = color;
            SCMainController.sharedMainController().bbl.color = color;
            SCMainController.sharedMainController().brl.color = color;
            SCMainController.sharedMainController().bll.color = color;

            SCMainController.sharedMainController().btl.transform.localScale = new Vector3(objSize.width, objSize.height, 1);
            SCMainController.sharedMainController().bbl.transform.localScale = new Vector3(objSize.width, objSize.height, 1);
            SCMainController.sharedMainController().brl.transform.localScale = new Vector3(objSize.width, objSize.height, 1);
            SCMainController.sharedMainController().bll.transform.localScale = new Vector3(objSize.width, objSize.height, 1);

            SCMainController.sharedMainController().btl.transform.localPosition = new Vector3(0, cellSize.y);
            SCMainController.sharedMainController().bbl.transform.localPosition = new Vector3(0, (1 - objSize.width) * 64);
        }
    }

    /// <summary>
    /// Returns the eight renderers to the controller's Borders container, hides all of them, then
    /// clears the controller's position highlight.
    /// </summary>
    public void removeBorders() {
        if (isBorderAdded == true) {
            Debug.Log("removing borders");
            isBorderAdded = false;
            SCMainController.sharedMainController().btc.transform.SetParent(SCMainController.sharedMainController().Borders.transform);
            SCMainController.sharedMainController().bbc.transform.SetParent(SCMainController.sharedMainController().Borders.transform);
            SCMainController.sharedMainController().brc.transform.SetParent(SCMainController.sharedMainController().Borders.transform);
            SCMainController.sharedMainController().blc.transform.SetParent(SCMainController.sharedMainController().Borders.transform);
            SCMainController.sharedMainController().btl.transform.SetParent(SCMainController.sharedMainController().Borders.transform);
            SCMainController.sharedMainController().bbl.transform.SetParent(SCMainController.sharedMainController().Borders.transform);
            SCMainController.sharedMainController().brl.transform.SetParent(SCMainController.sharedMainController().Borders.transform);
            SCMainController.sharedMainController().bll.transform.SetParent(SCMainController.sharedMainController().Borders.transform);

            SCMainController.sharedMainController().btc.enabled = false;
            SCMainController.sharedMainController().bbc.enabled = false;
            SCMainController.sharedMainController().brc.enabled = false;
            SCMainController.sharedMainController().blc.enabled = false;

            SCMainController.sharedMainController().btl.enabled = false;
            SCMainController.sharedMainController().bbl.enabled = false;
            SCMainController.sharedMainController().brl.enabled = false;
            SCMainController.sharedMainController().bll.enabled = false;
            SCMainController.sharedMainController().removeObjectHighlightOnConfirmPosition();
        }
    }

    public virtual void replaceImagewithCCbi(bool isNewGeneration) {
    }

    public virtual void confirmMoveModelAndUIObjectToLoction(GridPoint loc, Vector2 pixelPoint, bool isInventory) {
        // A negative coordinate leaves everything untouched: position, touch state, borders and
        // flags stay as they were.
        if (loc.x < 0 || loc.y < 0) {
            return;
        }

        setObjectAnUIModelLocation(loc, pixelPoint);
        confirmObjectPositionAnimation();
        setObjectTouchState(sc_kObjectTouchState.sc_kObjectTouchStatIdle);

        if (isNewCreation_) {
            // Cleared before registering, so a second confirm of the same object takes the change
            // branch instead of registering it again.
            isNewCreation_ = false;
            SoundManager.sharedSoundManager().playObjectPlaceEffect();
            replaceImagewithCCbi(true);
            SCDeltaManager.sharedDeltaManager().addObject(modelObject_, getObjectType());
            SCFarmManager farmMgr = SCGameState.sharedGameState().getFarmManager();
            farmMgr.addObject(modelObject_, getObjectType());

            SCTutorialManager tutmr = SCGameState.sharedGameState().getTutorialManager();
            bool flg = tutmr.isDone(kTutorialStep.kTutorialBuyBreadMakerAction);
            // The tutorial step is marked only when it is not yet done and the model's store key
            // equals the bread maker key.
            if (!flg && getobjectModel().getStoreKey() == Constants.KEY_BREAD_MAKER) {
                tutmr.setDone(kTutorialStep.kTutorialBuyBreadMakerAction, 0.5f);
            }

            openShopIfRequired();
        } else if (isChanged_ || (objSelectStartLoc_.x != modelObject_.getLocation().x || objSelectStartLoc_.y != modelObject_.getLocation().y)) {
            SCDeltaManager.sharedDeltaManager().addObject(modelObject_, getObjectType());
        }

        // Runs on every accepted confirm, for new and existing objects alike.
        adjustPolyShapes();
    }

    private void setObjectAnUIModelLocation(GridPoint modelPoint, Vector2 pixelPoint) {
        modelObject_.setLocation(modelPoint);
        transform.position = pixelPoint;
    }

    public virtual void adjustPolyShapes() {
    }

    /// <summary>
    /// Chooses a shop to reopen after placing a new object. Patches reopen the recent shop while
    /// fewer have been used than the user's level allows; for example, 2 used of 3 reopens it and 3
    /// of 3 does not. Pet houses open nothing. Decorations always open the decoration shop.
    /// </summary>
    private void openShopIfRequired() {
        sc_kObjectType objType = getObjectType();
        if (objType == sc_kObjectType.sc_kObjectTypePatch) {
            string uniqueId = modelObject_.getStoreKey();
            SCLevelManager levelMgr = SCLevelManager.sharedSCLevelManager();
            int level = SCGameState.sharedGameState().getUser().getLevel();
            int totalCount = levelMgr.getStoreItemCountForItemAndLevel(uniqueId, level, "storeItems");
            int usedCount = levelMgr.getStoreItemUsedCountForItemAndLevel(uniqueId, (int)getObjectType());
            if (usedCount < totalCount) {
                SCControlLayer.sharedControlLayer().openShop(kGShopsCategoryType.kGRecentlyOpenedShop, string.Empty);
            }
        } else if (objType == sc_kObjectType.sc_kObjectTypeHabitant) {
            // Both casts assume a habitant-type model sits under an SCUIHabitant view.
            SCHabitant habitant = (SCHabitant)modelObject_;
            if (habitant.getAnimalCount() < ((SCUIHabitant)this).getAnimalLimitCount()) {
                // selectedObject_ is set only for the duration of openShop and cleared straight
                // after.
                SCMainController.sharedMainController().selectedObject_ = this;
                SCControlLayer.sharedControlLayer().openShop(kGShopsCategoryType.kGAnimalShop, string.Empty);
                SCMainController.sharedMainController().selectedObject_ = null;
            }
        } else if (objType == sc_kObjectType.sc_kObjectTypePetHouse) {
        } else if (objType == sc_kObjectType.sc_kObjectTypeDecoration) {
            SCControlLayer.sharedControlLayer().openShop(kGShopsCategoryType.kGDecorationsShop, string.Empty);
        }
    }

    public GridPoint getObjectLocation() {
        return modelObject_.getLocation();
    }

    /// <summary>
    /// The result of isTransparentWithSprite is negated, so the method reports a hit exactly when
    /// that call returns false for the point.
    /// </summary>
    public bool isMyTouch(Vector2 pixelPoint) {
        sc_kTouchType touchType = SCMainController.sharedMainController().getTouchDetectionType();
        bool isTouched = true;
        // In this detection mode the renderer's current sprite is always tested, whatever the
        // object type.
        if (touchType == sc_kTouchType.sc_kTouchTypeGLReadPixel) {
            isTouched = SCSettings.isTransparentWithSprite(sp_, pixelPoint);
        } else {
            string staticImage;
            // Makers, trees and patches test against a fixed or patch-supplied image; other types
            // use the model's front-left image.
            if (getObjectType() == sc_kObjectType.sc_kObjectTypeMaker) {
                staticImage = "Makers_Construction_State";
            } else if (getObjectType() == sc_kObjectType.sc_kObjectTypeTree) {
                staticImage = "TreePlace";
            } else if (getObjectType() == sc_kObjectType.sc_kObjectTypePatch) {
                staticImage = ((SCUIPllowPatch)this).getStaticImageForTouchDetection();
            } else {
                staticImage = modelObject_.getImagesPath(sc_kObjectOrientation.sc_kObjectOrientationFrontLeft);
            }

            // With isCcbi_ set, the static image is loaded into a temporary SpriteRenderer on a
            // new GameObject; that object is destroyed after the test.
            if (isCcbi_) {
                GameObject go = new GameObject("For CCBI Touch Dedection");
                SpriteRenderer transparentSprite = (SpriteRenderer)go.AddComponent(typeof(SpriteRenderer));
                transparentSprite.sprite = SCUtil.LoadSprite(staticImage);
                isTouched = SCSettings.isTransparentWithSprite(transparentSprite, pixelPoint);
                Destroy(go);
            } else {
                isTouched = SCSettings.isTransparentWithSprite(sp_, pixelPoint);
            }
        }

        return !isTouched;
    }

    public sc_kObjectTouchState getObjectTouchState() {
        return objTouchState_;
    }

    public void proposeMoveModelAndUIObject(GridPoint loc, Vector2 pixelPoint) {
        // Model location and transform move together, then currentLocation_ and the derived centre
        // and top positions follow.
        setObjectAnUIModelLocation(loc, pixelPoint);
        setCurrentLocation(loc);
        // Both branches add the same yellow border, so animals and pets are outlined just like
        // other objects.
        if (modelObject_.getObjectType() != sc_kObjectType.sc_kObjectTypeAnimal && modelObject_.getObjectType() != sc_kObjectType.sc_kObjectTypePets) {
            addBorders(new Color(1f, 1f, 0f));
        } else {
            addBorders(new Color(1f, 1f, 0f));
        }

        setObjectTouchState(sc_kObjectTouchState.sc_kObjectTouchStateMoving);

        // The drag highlight and animation stop are triggered here only for new creations;
        // existing objects get them from selectForMoving.
        if (isNewCreation_) {
            selectObjectFroDraggingAnimation();
        }
    }

    public virtual bool getIsRotatable() {
        // These three defaults cast the model's product object to SCVGGridProduct; subclasses may
        // override them.
        return ((SCVGGridProduct)modelObject_.getVGObject()).getIsRotatable();
    }

    public virtual bool getIsMovable() {
        return ((SCVGGridProduct)modelObject_.getVGObject()).getIsMovable();
    }

    public virtual bool getIsDeletable() {
        return ((SCVGGridProduct)modelObject_.getVGObject()).getIsDeletable();
    }

    public bool getIsInventoryMovable() {
        // The as-cast makes any non-decoration product return false instead of throwing.
        SCVGDecorationProduct decoration = modelObject_.getVGObject() as SCVGDecorationProduct;
        return decoration != null && decoration.getMovableToInventory();
    }

    public void rotateClockWise() {
        // The grid is cleared with the current size before the orientation changes, then filled
        // with the size read after the change.
        sc_kObjectOrientation updatedOrientation = getNextOrientationForRotation();
        // The grid cells follow the turned footprint: the old ones are cleared, the new ones taken.
        SCGridController.sharedSCGridController().updateObjectAreaGrid(null, getObjectLocation(), getObjectSize());
        updateOrientationOnLoad(updatedOrientation);
        SCGridController.sharedSCGridController().updateObjectAreaGrid(this, getObjectLocation(), getObjectSize());
        // Marks the object so the next confirm records it even without a move.
        isChanged_ = true;
    }

    /// <summary>
    /// Steps one turn clockwise: FrontLeft → RearLeft → RearRight → FrontRight → FrontLeft. Any
    /// other value maps to RearLeft.
    /// </summary>
    private sc_kObjectOrientation getNextOrientationForRotation() {
        sc_kObjectOrientation updatedOrientation = modelObject_.getOrientation();
        switch (modelObject_.getOrientation()) {
            case sc_kObjectOrientation.sc_kObjectOrientationFrontLeft:
            updatedOrientation = sc_kObjectOrientation.sc_kObjectOrientationRearLeft;
            break;

            case sc_kObjectOrientation.sc_kObjectOrientationRearLeft:
            updatedOrientation = sc_kObjectOrientation.sc_kObjectOrientationRearRight;
            break;

            case sc_kObjectOrientation.sc_kObjectOrientationRearRight:
            updatedOrientation = sc_kObjectOrientation.sc_kObjectOrientationFrontRight;
            break;

            case sc_kObjectOrientation.sc_kObjectOrientationFrontRight:
            updatedOrientation = sc_kObjectOrientation.sc_kObjectOrientationFrontLeft;
            break;

            default:
            updatedOrientation = sc_kObjectOrientation.sc_kObjectOrientationRearLeft;
            break;
        }
        return updatedOrientation;
    }

    /// <summary>
    /// Writes the orientation into the model, then mirrors the transform. FrontLeft and RearRight
    /// keep scale 1, while FrontRight and RearLeft flip x to -1. The sprite itself is not swapped
    /// here.
    /// </summary>
    public void updateOrientationOnLoad(sc_kObjectOrientation pOrientation) {
        if (this.sp_ == null) {
            return;
        }
        modelObject_.setOrientation(pOrientation);

        SCObject m_obj = modelObject_;
        if ((m_obj.getOrientation() == sc_kObjectOrientation.sc_kObjectOrientationFrontLeft) || m_obj.getOrientation() == sc_kObjectOrientation.sc_kObjectOrientationFrontRight) {
            if (m_obj.getOrientation() == sc_kObjectOrientation.sc_kObjectOrientationFrontLeft) {
                rotateObject(false);
            } else {
                rotateObject(true);
            }
        } else if (m_obj.getOrientation() == sc_kObjectOrientation.sc_kObjectOrientationRearLeft || m_obj.getOrientation() == sc_kObjectOrientation.sc_kObjectOrientationRearRight) {
            if (m_obj.getOrientation() == sc_kObjectOrientation.sc_kObjectOrientationRearLeft) {
                rotateObject(true);
            } else {
                rotateObject(false);
            }
        }
    }

    private void rotateObject(bool rotate) {
        // The whole localScale is replaced, so any other x, y or z scale is reset to 1.
        if (rotate) {
            transform.localScale = new Vector3(-1, 1, 1);
        } else {
            transform.localScale = new Vector3(1, 1, 1);
        }
    }

    public void highlightObjectOnOverLap() {
        // Skips when already highlighted, so the sorting order and colors are applied only once
        // per overlap.
        if (getObjectTouchState() == sc_kObjectTouchState.sc_kObjectTouchStateHighlighted || this.sp_ == null) {
            return;
        }
        // This raises the object near the top of its sorting layer; resetHighlight leaves this
        // value as it is, and reOrder writes zIndex_ back.
        this.GetComponent<SortingGroup>().sortingOrder = 32766;
        setObjectTouchState(sc_kObjectTouchState.sc_kObjectTouchStateHighlighted);
        updateBorders(new Color(255, 0, 0));
        SCMainController.sharedMainController().changeObjectHighlightColor(true);
    }

    /// <summary>
    /// Picks the border set from the cached objSize, so it must follow addBorders or Initialize for
    /// the same footprint. Square footprints also recolor the controller's dragging border set.
    /// </summary>
    public void updateBorders(Color color) {
        if (objSize.width == objSize.height) {
            SCMainController.sharedMainController().btc.color = color;
            SCMainController.sharedMainController().bbc.color = color;
            SCMainController.sharedMainController().brc.color = color;
            SCMainController.sharedMainController().blc.color = color;

            SCMainController.sharedMainController().btcDragging.color = color;
            SCMainController.sharedMainController().bbcDragging.color = color;
            SCMainController.sharedMainController().brcDragging.color = color;
            SCMainController.sharedMainController().blcDragging.color = color;
        } else {
            SCMainController.sharedMainController().btl.color = color;
            SCMainController.sharedMainController().bbl.color = color;
            SCMainController.sharedMainController().brl.color = color;
            SCMainController.sharedMainController().bll.color = color;
        }
    }

    public virtual string getObjectName() {
        return string.Empty;
    }

    public GridSize getObjectSize() {
        return modelObject_.getSize();
    }

    public virtual void setCentrePosition() {
        // Halves the footprint, rounds up and steps back from the current location. Location
        // (10,8) with size 3×2 gives (10 − 2, 8 − 1) = (8,7).
        GridPoint loc = new GridPoint(currentLocation_.x - Mathf.CeilToInt(objSize.width / 2f), currentLocation_.y - Mathf.CeilToInt(objSize.height / 2f));
        currentCentreLocation_ = SCSettings.GetPositionAtGridPoint(loc);
    }

    public void setTopPosition() {
        // Steps back by the full footprint: location (10,8) with size 3×2 gives (7,6).
        GridPoint loc = new GridPoint(currentLocation_.x - objSize.width, currentLocation_.y - objSize.height);
        currentTopLocation_ = SCSettings.GetPositionAtGridPoint(loc);
    }

    public Vector3 getCentrePosition() {
        return currentCentreLocation_;
    }

    public Vector3 getTopPositon() {
        return currentTopLocation_;
    }

    public virtual void calculateNewZIndex(int ZIndexOffset) {
        GridSize size = modelObject_.getSize();
        GridPoint loc = modelObject_.getLocation();
        // y is moved to the far edge of the footprint. Location (4,6) with height 2 becomes (4,5).
        // With offset 5041 that gives 71·4 + 71·5 + 2·5041 = 10721, so larger x or y sorts higher.
        GridPoint newLoc = new GridPoint(loc.x, loc.y - size.height + 1);
        zIndex_ = 71 * newLoc.x + 71 * newLoc.y + 2 * ZIndexOffset;
    }

    public virtual void reOrder(int ZIndexOffset = 5041) {
        calculateNewZIndex(ZIndexOffset);
        // Needs a SortingGroup on the same GameObject; the order goes on layer "Items".
        this.GetComponent<SortingGroup>().sortingOrder = zIndex_;
        this.GetComponent<SortingGroup>().sortingLayerName = "Items";
    }

    public void resetHighlight() {

        // Animals get red borders and the red controller highlight on every call, before the state
        // check below.
        if (modelObject_ != null && modelObject_.getObjectType() == sc_kObjectType.sc_kObjectTypeAnimal) {
            addBorders(new Color(1, 0, 0));
            SCMainController.sharedMainController().changeObjectHighlightColor(true);
        }

        // Only a highlighted object with a sprite goes back to Moving with yellow borders. A
        // highlighted animal therefore ends up yellow, with the controller highlight set to false.
        if (getObjectTouchState() != sc_kObjectTouchState.sc_kObjectTouchStateHighlighted || this.sp_ == null) {
            return;
        }
        setObjectTouchState(sc_kObjectTouchState.sc_kObjectTouchStateMoving);
        updateBorders(new Color(1f, 1f, 0f));
        SCMainController.sharedMainController().changeObjectHighlightColor(false);
    }

    public void setCurrentLocation(GridPoint loc) {
        // Keeps the derived centre and top positions in step with the new location.
        currentLocation_ = loc;
        setCentrePosition();
        setTopPosition();
    }

    public GridPoint getCurrentLocation() {
        return currentLocation_;
    }

    public void selectForMoving() {
        // Records the start location that confirmMoveModelAndUIObjectToLoction compares against to
        // decide whether to record a move.
        objSelectStartLoc_.x = modelObject_.getLocation().x;
        objSelectStartLoc_.y = modelObject_.getLocation().y;
        addBorders(new Color(1f, 1f, 0f));
        selectObjectFroDraggingAnimation();
    }

    public virtual void applyBubbleEffect() {
    }

    public virtual bool handelClickOnObject() {
        return false;
    }

    public bool getIsDeleted() {
        return isDeleted_;
    }

    public void setIsDeleted(bool flag) {
        isDeleted_ = flag;
    }

    public virtual void removeSelfFromGrid(sc_kRemoveOperationType opType) {
        // Removal is handed to the main controller; the proposed object reference is cleared
        // afterwards.
        SCMainController.sharedMainController().removeObject(this, opType);
        SCMainController.sharedMainController().proposedObject_ = null;
    }

    public virtual Vector2 getObjContentSize() {
        return objContentSize_;
    }
}
