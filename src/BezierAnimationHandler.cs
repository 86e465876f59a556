/*
 * Launches reward icons that fly from a world position to a HUD target for the barn, silo, coins,
 * gems or XP star. InstantiateBezierObject picks the target transforms for the effect type and
 * converts the world start point to canvas coordinates with ConvertPosition. It then spawns the
 * prefab under this object and hands the target positions to the spawned BezierEffectAnimation,
 * which runs the flight and destroys itself. Callers reach the handler through the static
 * instance.
 */
using UnityEngine;

public class BezierAnimationHandler : MonoBehaviour
{
    /// <summary>
    /// Set in Awake by the first handler to wake; later handlers do not replace it while it is set.
    /// </summary>
    public static BezierAnimationHandler instance;

    [SerializeField]
    private GameObject BezierObjectPrefab;
    [SerializeField]
    private GameObject FlyingItem;
    [SerializeField]
    private GameObject FlyingStarPrefab;
    [SerializeField]
    private Camera MainCameraPos;
    [SerializeField]
    private RectTransform CanvasRect;

    [Header("Barn Curve Points")]
    [SerializeField]
    private Transform Barn_point1;
    [SerializeField]
    private Transform Barn_point2;
    [SerializeField]
    private Transform Barn_endpoint_;

    [Header("Silo Curve Points")]
    [SerializeField]
    private Transform Silo_point1;
    [SerializeField]
    private Transform Silo_point2;
    [SerializeField]
    private Transform Silo_endpoint_;

    [Header("Coins Curve Points")]
    [SerializeField]
    private Transform Coins_point1;
    [SerializeField]
    private Transform Coins_point2;
    [SerializeField]
    private Transform Coins_endpoint_;

    [Header("Gem Curve Points")]
    [SerializeField]
    private Transform Gem_point1;
    [SerializeField]
    private Transform Gem_point2;
    [SerializeField]
    private Transform Gem_endpoint_;

    [Header("XpStar Curve Points")]
    [SerializeField]
    private Transform xpStar_point1;
    [SerializeField]
    private Transform xpStar_point2;
    [SerializeField]
    private Transform xpStar_endpoint_;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// txt is the amount shown on the flying icon. Effect types that assign no points below (deco,
    /// train point, event point, train ticket and any other value) leave all three points null, and
    /// their positions then fall back to the world origin.
    /// </summary>
    public void InstantiateBezierObject(kBezierEffectType bezierType, Vector3 startPos, string ImagePath, int txt = 1)
    {
        Vector3 localPos = ConvertPosition(startPos);
        Transform point1 = null, point2 = null, endPoint = null;
        switch (bezierType)
        {
            case kBezierEffectType.kBezierEffectTypeCoin:
                point1 = Coins_point1;
                point2 = Coins_point2;
                endPoint = Coins_endpoint_;
                break;
            case kBezierEffectType.kBezierEffectTypeBuck:
                point1 = Gem_point1;
                point2 = Gem_point2;
                endPoint = Gem_endpoint_;
                break;
            case kBezierEffectType.kBezierEffectTypeXp:
                point1 = xpStar_point1;
                point2 = xpStar_point2;
                endPoint = xpStar_endpoint_;
                break;
            case kBezierEffectType.kBezierEffectTypeBarn:
                point1 = Barn_point1;
                point2 = Barn_point2; 
                endPoint = Barn_endpoint_;
                break;
            case kBezierEffectType.kBezierEffectTypeSilo:
                point1 = Silo_point1;
                point2 = Silo_point2; 
                endPoint = Silo_endpoint_;
                break;            
            case kBezierEffectType.kBezierEffectTypeDeco:
                break;
            case kBezierEffectType.kBezierEffectTypeTrainPoint:
                break;
            case kBezierEffectType.kBezierEffectTypeEventPoint:
                break;
            case kBezierEffectType.kBezierEffectTypeTrainTicket:
                
                break;
    }
        // Instantiate with a parent places the object at localPos in world space. Its local
        // position under the canvas is read back and reapplied after reparenting, so the object
        // keeps its offset from the canvas as an offset from this object instead of its world
        // position.
        GameObject temp = Instantiate(BezierObjectPrefab, localPos, Quaternion.identity, CanvasRect.transform);
        localPos = temp.transform.localPosition;
        temp.transform.SetParent(gameObject.transform);
        temp.transform.localPosition = localPos;
        // Reparenting keeps the world scale by changing localScale, so the scale is reset to one
        // here.
        temp.transform.localScale = Vector3.one;
        BezierEffectAnimation temScript = temp.GetComponent<BezierEffectAnimation>();
        if (temScript != null)
        {
            Sprite sprite = SCUtil.LoadSprite(ImagePath);
            // Curve points are passed as world positions, and the delay is always zero from this
            // caller.
            temScript.CreateBezierObject(localPos, point1 != null ? point1.position : new Vector3(0, 0, 0), point2 != null ? point2.position : new Vector3(0, 0, 0), endPoint != null ? endPoint.position : new Vector3(0, 0, 0), sprite, txt, 0.0f);
        }
    }

    /// <summary>
    /// Maps a world point into the canvas's space. Viewport coordinates run from 0 to 1, so
    /// multiplying by the canvas size and subtracting half of it centres the result, and then the
    /// canvas position is added. For a 1080 by 1920 canvas at the origin, viewport (0.5, 0.5) gives
    /// (0, 0) and viewport (1, 0) gives (540, -960). The returned z is zero.
    /// </summary>
    public Vector3 ConvertPosition(Vector3 WorldObject)
    {
        Vector2 ViewportPosition = MainCameraPos.WorldToViewportPoint(WorldObject);
        Vector2 WorldObject_ScreenPosition = new Vector2(
       ((ViewportPosition.x * CanvasRect.sizeDelta.x) - (CanvasRect.sizeDelta.x * 0.5f) + CanvasRect.transform.position.x),
       ((ViewportPosition.y * CanvasRect.sizeDelta.y) - (CanvasRect.sizeDelta.y * 0.5f) + CanvasRect.transform.position.y));
        WorldObject = WorldObject_ScreenPosition;
        return WorldObject;
    }

    void createMakerProductItem()
    {
    }
    void createXPStarItem()
    {
    }

}
