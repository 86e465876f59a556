/*
 * Exports obstacles as a JSON array. One second after Start, generateString joins the getASJson
 * output of every direct child, separated by commas, inside brackets. It then logs the text and
 * writes it to a file named ObsString under Application.dataPath.
 */
using UnityEngine;
using System.IO;

public class ObstacleManager_Dummy : MonoBehaviour
{
	public static ObstacleManager_Dummy instance;

	public int _id ;
	#region Public Variables
	public GameObject[] clusters;
	#endregion Public Variables

	#region Private Variables
	private string entireString = "[";
	#endregion Private Variables

	void Awake() {
		// Reassigned on each Awake, so the last manager to wake is the one that instance holds.
		instance = this;
	}

	#region UnityFunctions
	void Start ()
	{
		Invoke("generateString", 1.0f);
	}
	#endregion UnityFunctions

	public string getID(){
		return _id.ToString ();
	}

	#region Private Methods
	void generateString ()
	{
		for (int count = 0; count < transform.childCount; count++) {
			if (count != 0) {
				entireString = entireString + ",";
			}
			// Every direct child needs an ObstacleGridPosition_Dummy component. With no children,
			// the file holds just "[]".
			entireString = entireString + transform.GetChild (count).GetComponent<ObstacleGridPosition_Dummy> ().getASJson ();
		}
		
		entireString = entireString + "]";
		
		Debug.Log (entireString);
		Debug.Log (Application.dataPath + "/ObsString");

		System.IO.File.WriteAllText (Application.dataPath + "/ObsString", entireString);
	}
	#endregion Private Methods
}
