using UnityEngine;

/// <summary>
/// Leaderboard row with no behaviour yet.
/// </summary>
public class SCLeaderBoardCell : MonoBehaviour {

// Use this for initialization
	void Start () {
	
	}

// Update is called once per frame
	void Update () {
	
	}

}
