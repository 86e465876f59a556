/*
 * Puts the attached mesh renderer on the Tile Map sorting layer, order 100, at Awake.
 */
using UnityEngine;

public class MeshRendererSortingLayer : MonoBehaviour {
	[ExecuteInEditMode]
	void Awake () 
	{
		GetComponent<MeshRenderer>().sortingLayerName = "Tile Map";
		GetComponent<MeshRenderer>().sortingOrder = 100;
	}
}
