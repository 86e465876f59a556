/*
 * Both methods pass the message to Debug.Log only while the static isDebugModeOn flag, initially
 * false, is set.
 */
using UnityEngine;



public class SC : MonoBehaviour
{
    static bool isDebugModeOn = false;
	public static void Log (string msg)
	{	
		if (isDebugModeOn)	
		{			
			Debug.Log (msg);
		}
	}    
    public static void LogQuery(string msg) {
        if (isDebugModeOn)
        {
            Debug.Log(msg);
        }
    }
}
