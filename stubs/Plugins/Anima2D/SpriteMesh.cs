// Stand-in for Anima2D's SpriteMesh asset: a plain holder that SpriteMeshInstance shows.
using UnityEngine;

namespace Anima2D
{
	public class SpriteMesh : Object
	{
	}
}
