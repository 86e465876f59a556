using UnityEngine;

/// <summary>
/// Leaderboard cell with no behaviour yet.
/// </summary>
public class SCEventLeaderBoardCell : MonoBehaviour {
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
