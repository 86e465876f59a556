using UnityEngine;

public class SCMoleMine : MonoBehaviour
{
    /// <summary>
    /// Returns the instance stored by the latest Awake, or null before any Awake has run.
    /// </summary>
    public static SCMoleMine getInstance()
    {
        return moleMine;
    }

    /// <summary>
    /// Plays the animation.
    /// </summary>
    /// <param name="animationSequenceName">Animation sequence name.</param>
    public void playAnimation(kMoleMineState animationSequenceName)
    {
        switch (animationSequenceName)
        {
            case kMoleMineState.kMoleMineStateCompleted:
                SC_MineWorker.instance.playWalkOutsideMine();
                break;
            case kMoleMineState.kMoleMineStateFree:
                SC_MineWorker.instance.playIdleAnimationWithoutReward();
                break;
            case kMoleMineState.kMoleMineStateProcessing:
                // The reward meta is requested before the walk-in animation starts, but its result
                // is not used here.
                SCGameState.sharedGameState(true).getMoleMineManager().getMineModelObject().getRewardMeta();
                SC_MineWorker.instance.playWalkInsideMine();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Gets the type of the object.
    /// </summary>
    /// <returns>The object type.</returns>
    private sc_kObjectType getObjectType()
    {
        return sc_kObjectType.sc_kObjectTypeMoleMine;
    }

    #region UnityMethods

    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake()
    {
        moleMine = this;
    }

    #endregion UnityMethods

    /// <summary>
    /// Schs the MoleMine.
    /// </summary>
    public void scheduleMoleMine(float time)
    {
    }

    /// <summary>
    /// The unscheduled MoleMine.
    /// </summary>
    /// <param name="dt">Dt.</param>
    public void unScheduleMoleMine(float dt = 0f)
    {
    }

    /// <summary>
    /// Determines whether this instance is my touch the specified pixelPoint.
    /// </summary>
    /// <returns><c>true</c> if this instance is my touch the specified pixelPoint; otherwise, <c>false</c>.</returns>
    /// <param name="pixelPoint">Pixel point.</param>
    public bool isMyTouch(Vector3 pixelPoint)
    {
        // The two touch modes test transparency differently: one uses only the sprite, and the
        // other also passes the "mine" key.
        sc_kTouchType touchType = SCMainController.sharedMainController(true).getTouchDetectionType();
        bool isTransparent = true;

        if (touchType == sc_kTouchType.sc_kTouchTypeGLReadPixel)
        {
            isTransparent = SCSettings.isTransparentWithSprite(this.mineImage_, pixelPoint);
            SC.Log("MoleMine Touching Transparent: " + isTransparent);
        }
        else
        {
            string key = "mine";
            isTransparent = SCSettings.isTransparentWithSprite(this.mineImage_, pixelPoint, key);
        }
        // A touch counts only on a non-transparent pixel of the mine sprite.
        return !isTransparent;
    }

    /// <summary>
    /// Displaies the out put icons.
    /// </summary>
    /// <param name="display">if set to <c>true</c> display.</param>
    private void displayOutPutIcons(bool display)
    {
        if(display)
        {

        }
    }

    /// <summary>
    /// Resources the needed callback.
    /// </summary>
    /// <param name="result">If set to <c>true</c> result.</param>
    /// <param name="gemUsed">If set to <c>true</c> gem used.</param>
    private void resourceNeededCallback(bool result, int gemUsed)
    {
    }

    /// <summary>
    /// Handles the single touch event.
    /// </summary>
    /// <returns><c>true</c>, if single touch event was handled, <c>false</c> otherwise.</returns>
    public bool handleSingleTouchEvent(GridPoint modelPoint, Vector3 touchLocation)
    {
        // Unlike isMyTouch, this tests the sprite's rectangular bounds in world space, so
        // transparent corners also count. Depth is dropped after the conversion.
        Vector3 worldPoint = Camera.main.ScreenToWorldPoint(touchLocation);
        Vector2 touchPos = new Vector2(worldPoint.x, worldPoint.y);
        bool state = this.mineImage_.bounds.Contains(touchPos);
        return state;
    }

    /// <summary>
    /// Visit this instance.
    /// </summary>
    private void visit()
    {
    }

    #region Variables Declaration

    /// <summary>
    /// The mine image.
    /// </summary>
    [SerializeField]
    private SpriteRenderer mineImage_;
    private static SCMoleMine moleMine = null;

    #endregion Variable Declaration
}
