/*
 * Empty MonoBehaviour whose explicit constructor does nothing.
 */
using UnityEngine;


public class SCCropUI : MonoBehaviour
{
	public SCCropUI()
	{
		
	}
}
