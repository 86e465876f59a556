using UnityEngine;

/// <summary>
/// Leaderboard event popup with no behaviour yet.
/// </summary>
public class SCEventLeaderBoardPopUp : SCBasePopUp {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
