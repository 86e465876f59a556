// Stand-in for UnityEngine.Bounds: an axis-aligned box given by center and size.
namespace UnityEngine
{
	/// <summary>
	/// This has only part of Unity's Bounds: there is no Encapsulate, Intersects or SetMinMax.
	/// </summary>
	public struct Bounds
	{
		Vector3 center_;
		Vector3 extents_;

		public Bounds(Vector3 center, Vector3 size)
		{
			center_ = center;
			extents_ = size * 0.5f;
		}

		public Vector3 center { get { return center_; } set { center_ = value; } }
		public Vector3 size { get { return extents_ * 2f; } set { extents_ = value * 0.5f; } }
		public Vector3 extents { get { return extents_; } set { extents_ = value; } }
		public Vector3 min { get { return center_ - extents_; } }
		public Vector3 max { get { return center_ + extents_; } }

		public bool Contains(Vector3 point)
		{
			Vector3 lo = min;
			Vector3 hi = max;
			return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y && point.z >= lo.z && point.z <= hi.z;
		}

		public override string ToString()
		{
			return "Center: " + center_ + ", Extents: " + extents_;
		}
	}
}
