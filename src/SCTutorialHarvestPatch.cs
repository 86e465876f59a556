/*
 * Component whose methods only write debug log messages; getInstance returns this same component
 * instance.
 */
using UnityEngine;
using UnityEngine.UI;

	public class SCTutorialHarvestPatch : MonoBehaviour {

	public SCTutorialHarvestPatch()
	{
		
	}

	public SCTutorialHarvestPatch getInstance () {
		SCTutorialHarvestPatch retObj = this;
		

		Debug.Log("run Animation here");
			
		return retObj;
	}

	public void changeState(string state)
	{
		Debug.Log("Animation here");
	}

}
