/*
 * Exercises Unity coroutines. On Start, a coroutine logs one frame later. Each left-button release
 * starts a coroutine that waits, through the custom WaitForMouseDown instruction, for the right
 * button to go down. Obstacles is a serializable record of ids and an integer position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class test : MonoBehaviour {

	public void LoadSceneMode(int sceneIndex)
    {
        SceneManager.LoadScene(sceneIndex);
    }

	void Update()
	{
		if (Input.GetMouseButtonUp (0)) {
			Debug.Log ("Left mouse button up");
			// A new coroutine starts on every release, so several can wait at once and all finish
			// on the same right-button press.
			StartCoroutine (waitForMouseDown());
		}
	
		
	}

	public IEnumerator waitForMouseDown()
	{
		yield return new WaitForMouseDown();
		Debug.Log ("Right mouse button pressed");
	}





	// Use this for initialization
	void Start () {
		Sequence();
	}
	
	void Sequence () {
	StartCoroutine (Seq());
	
	}
	
	IEnumerator Seq () {
		// Yielding null resumes on the next frame, so the log appears one frame after Start.
		yield return null;
		Debug.Log ("out sequence");
	}
	
	
	IEnumerator ExplodeCar() {
		Debug.Log ("ExplodeCar Started");
		yield return new WaitForSeconds (15);
		
		Debug.Log ("ExplodeCar Ended After 15 Sec");
	}
	
	IEnumerator CrowdReaction ()
	{
		Debug.Log("CrowdReaction Started");
		yield return new WaitForSeconds (10);
		
		Debug.Log ("CrowdReaction Ended After 10 Sec");
		
	}
	
	IEnumerator WinningCelebration()
	{
		Debug.Log ("WinningCelebration Started");
		yield return new WaitForSeconds(5);
		
		Debug.Log ("WinningCelebration Ended After 5 Sec");
	}
}

[System.Serializable]
public class Obstacles {
    public string cid;
    public string meta_id;
    public int pos_x;
    public int pos_y;
}

public class WaitForMouseDown : CustomYieldInstruction
{
	public WaitForMouseDown()
	{
		Debug.Log ("Waiting for Mouse right button down");
	}

	public override bool keepWaiting
	{
		// GetMouseButtonDown is true only in the frame the button goes down, so a button already
		// held does not end the wait.
		get { return !Input.GetMouseButtonDown(1);
		}
	}
}
