// Stand-in for Anima2D's SpriteMeshInstance: the component that holds the SpriteMesh to show.
using UnityEngine;

namespace Anima2D
{
	public class SpriteMeshInstance : MonoBehaviour
	{
		public SpriteMesh spriteMesh;
	}
}
