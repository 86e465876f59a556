using UnityEngine;

/// <summary>
/// Leaderboard popup with no behaviour yet.
/// </summary>
public class SCLeaderBoardPopUp : SCBasePopUp {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
