/*
 * Declares an empty Unity component with no state or behaviour.
 */
using UnityEngine;


public class SCPreConstruction : MonoBehaviour
{
	
}
