/*
 * Spins the object each frame around three axes at fixed degrees-per-second rates.
 */
using UnityEngine;

public class RotateFlareHolder : MonoBehaviour {
	void Update () 
	{
		transform.Rotate(Vector3.down * Time.deltaTime * 60.0f);
		transform.Rotate(Vector3.left * Time.deltaTime * 30.0f);
		transform.Rotate(Vector3.back * Time.deltaTime * 12.0f);
    }
}
