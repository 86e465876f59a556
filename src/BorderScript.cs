using UnityEngine;

/// <summary>
/// Placement border: it has space until another 2D trigger enters and again after one exits.
/// </summary>
public class BorderScript : MonoBehaviour {

    public SpriteRenderer BaseTile;
    public bool haveEnoughSpace;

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
        this.haveEnoughSpace = false;
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        // One exit clears the flag even if other colliders still overlap.
        haveEnoughSpace = true;

    }
}
