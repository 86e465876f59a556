/*
 * Holds one obstacle's export data. Start sets its cid, prefixes meta_id and stores its grid cell
 * minus one on each axis, and getASJson writes these and the x scale as a JSON object.
 */
using UnityEngine;

public class ObstacleGridPosition_Dummy : MonoBehaviour
{
	#region Private Variables
	private string _id;
	#endregion Private Variables
	
	#region Public Variables
	public string meta_id;

	public int x;
	public int y;
	#endregion Public Variables
	
	#region UnityFunctions
	void Start ()
	{
		_id = "1";

		// Example: a meta_id of "12" becomes "1_8_12".
		meta_id = "1_8_" + meta_id;
		GridPoint point = SCSettings.getPointAt(transform.position);
		x = point.x - 1;
		y = point.y - 1;
	}
	#endregion UnityFunctions
	
	#region Public Methods
	public string getASJson ()
	{
		string jsonString = "{\"cid\":\"" + _id + "\",\"meta_id\":\"" + meta_id + "\",\"pos_x\":" + x + ",\"pos_y\":" + y + ",\"size\":" + transform.localScale.x + "}";
		return jsonString;
	}
	#endregion Public Methods
}
