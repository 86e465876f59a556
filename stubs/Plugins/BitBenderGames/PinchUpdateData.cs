// Stand-in for BitBenderGames' pinch data, passed to OnPinchUpdateExtended.
using UnityEngine;

namespace BitBenderGames
{
	public class PinchUpdateData
	{
		public Vector3 pinchCenter;
		public float pinchDistance;
		public float pinchStartDistance;
	}
}
