/*
 * Swaps the mesh shown by spriteMeshInstance between two assigned SpriteMesh assets, one for each
 * public method.
 */
using UnityEngine;
using Anima2D;

public class Fajal : MonoBehaviour 
{
	public SpriteMeshInstance spriteMeshInstance;
	public SpriteMesh spriteMesh;
	public SpriteMesh spriteMesh2;


	public void ChangeSpriteMesh()
    {
		spriteMeshInstance.spriteMesh = spriteMesh;
    }


	public void ChangeSpriteMesh2()
    {
		spriteMeshInstance.spriteMesh = spriteMesh2;
    }


}
