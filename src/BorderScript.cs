using UnityEngine;

/// <summary>
/// Placement border: it has space until another 2D trigger enters and again after all have exited.
/// </summary>
public class BorderScript : MonoBehaviour {

    public SpriteRenderer BaseTile;
    public bool haveEnoughSpace;
    private int overlapCount;

	// Use this for initialization
	void Start () {
        haveEnoughSpace = true;
		
	}
	
    public void SetSelected(bool status)
    {
        BaseTile.enabled = status;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        overlapCount++;
        this.haveEnoughSpace = false;
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        // The flag is cleared only once no other colliders overlap.
        overlapCount--;
        if (overlapCount <= 0)
        {
            overlapCount = 0;
            haveEnoughSpace = true;
        }

    }
}
