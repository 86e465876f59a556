using UnityEngine;

/// <summary>
/// Scene component with empty Unity lifecycle methods.
/// </summary>
public class ELInAppCManagerDelegate : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

}
