// Stand-in for UnityEngine.Rect: x, y, width, height.
namespace UnityEngine
{
	public struct Rect
	{
		float x_;
		float y_;
		float width_;
		float height_;

		public Rect(float x, float y, float width, float height)
		{
			x_ = x;
			y_ = y;
			width_ = width;
			height_ = height;
		}

		public float x { get { return x_; } set { x_ = value; } }
		public float y { get { return y_; } set { y_ = value; } }
		public float width { get { return width_; } set { width_ = value; } }
		public float height { get { return height_; } set { height_ = value; } }
		/// <summary>
		/// These are read-only here; in Unity, xMin and yMin can also be set, moving that edge
		/// while the opposite edge stays.
		/// </summary>
		public float xMin { get { return x_; } }
		public float yMin { get { return y_; } }
		public float xMax { get { return x_ + width_; } }
		public float yMax { get { return y_ + height_; } }
		public Vector2 min { get { return new Vector2(xMin, yMin); } }
		public Vector2 max { get { return new Vector2(xMax, yMax); } }

		public Vector2 position
		{
			get { return new Vector2(x_, y_); }
			set { x_ = value.x; y_ = value.y; }
		}

		public Vector2 size
		{
			get { return new Vector2(width_, height_); }
			set { width_ = value.x; height_ = value.y; }
		}

		public Vector2 center
		{
			get { return new Vector2(x_ + width_ / 2f, y_ + height_ / 2f); }
		}

		// The lower edges are inside, the upper edges outside, as in Unity.
		public bool Contains(Vector2 point)
		{
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public bool Contains(Vector3 point)
		{
			return Contains(new Vector2(point.x, point.y));
		}

		public override string ToString()
		{
			return "(x:" + x_.ToString("F2") + ", y:" + y_.ToString("F2") + ", width:" + width_.ToString("F2") + ", height:" + height_.ToString("F2") + ")";
		}
	}
}
