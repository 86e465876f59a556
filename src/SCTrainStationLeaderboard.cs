/*
 * Leaderboard stub attached to the train station. getInstance creates an instance with new on
 * first call and caches it statically. Both touch handlers and isMyTouch return false. The
 * animation, exit and open methods have empty bodies, so nothing visible happens.
 */
using UnityEngine;

public class SCTrainStationLeaderboard : MonoBehaviour
{
	//singleton object
	private static SCTrainStationLeaderboard _instance;
	private SpriteRenderer boardSp_;
	private SpriteRenderer fireAnim_;

	/// <summary>
	/// Both renderer fields start null and are never assigned elsewhere here.
	/// </summary>
	public SCTrainStationLeaderboard()
	{
		fireAnim_ = null;
		boardSp_ = null;
	}

	public	static SCTrainStationLeaderboard getInstance()
	{
		if (_instance == null) 
		{
			_instance = new SCTrainStationLeaderboard();
		}
		
		return _instance;
	}

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public bool handleSingleTouchEvent(GridPoint modelPoint, Vector2 touchLocation)
	{
		return false;
	}

	public void onExit()
	{
		
	}

	public void playAnimation(string animName)
	{
		
	}

	public void completedAnimationSequenceNamed(string name)
	{
		
	}

	public bool handleSingleTouchEvent(GridPoint modelPoint, SCPoint touchLocation)
	{
		return false;
	}

	public void openLeaderBoard()
	{
		
	}

	public bool isMyTouch(SCPoint pixelPoint)
	{
		return false;
	}

	public void removeFireAnim(float dt)
	{
		
	}

	public void showFireAnim(float dt)
	{
		
	}

	public void checkAndDisplayFireAnim()
	{
		
	}
}
