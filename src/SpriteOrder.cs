/*
 * Sets sprite draw order from vertical position, so objects lower on screen get higher orders and
 * are drawn over higher ones, with up to two child sprites stacked just above the parent.
 */
using UnityEngine;

public class SpriteOrder : MonoBehaviour
{

    [SerializeField]
    private SpriteRenderer spriteRendererParent;
    [SerializeField]
    private SpriteRenderer spriteRendererChild1;
    [SerializeField]
    private SpriteRenderer spriteRendererChild2;
    public int offset;
    public bool hasChild;
    // Use this for initialization
    void Start()
    {
        UpdateSortingOrder();
    }
    /// <summary>
    /// Order = 1000 - (round(y*10) - offset). Example: y = 2.34 and offset 5 give 1000 - (23 - 5) =
    /// 982; a larger offset raises the order. It runs once in Start, so an object that moves must
    /// call this again.
    /// </summary>
    public void UpdateSortingOrder()
    {
        if (hasChild)
        {
            spriteRendererParent.sortingOrder = 1000 - (Mathf.RoundToInt(Mathf.RoundToInt(transform.position.y * 10) - offset));
            // Children take the next two orders so they stay in front of the parent; both must be
            // assigned when hasChild is true.
            spriteRendererChild1.sortingOrder = spriteRendererParent.sortingOrder + 1;
            spriteRendererChild2.sortingOrder = spriteRendererParent.sortingOrder + 2;
        }
        else
        {
            spriteRendererParent.sortingOrder = 1000 - (Mathf.RoundToInt(Mathf.RoundToInt(transform.position.y * 10) - offset));
        }

    }
}
