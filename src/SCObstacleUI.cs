/*
 * Drives an obstacle's Animator. changeState logs the flag and copies it into the isRemoving bool
 * parameter.
 */
using UnityEngine;

public class SCObstacleUI : SCLayer 
{
	public Animator anim;

	private SCObstacleUI()
	{	
	}

	public static GameObject getInstance(string path)
	{
		return null;
	}

	public void changeState(bool isCutting)
	{
		Debug.Log ("iscutting " + isCutting);
		anim.SetBool("isRemoving",isCutting);
		print ("todo, change Animator state for Obstacle");
	}
}
