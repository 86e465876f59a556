// Stand-in for UnityEngine.Sprite: a rectangle of a texture with a pivot; 100 pixels per world unit.
namespace UnityEngine
{
	public sealed class Sprite : Object
	{
		Texture2D texture_;
		Rect rect_;
		Vector2 pivot_;
		const float PixelsPerUnit = 100f;

		// A placeholder sprite: a 100x100 opaque texture, pivot in the middle.
		internal Sprite() : this(new Texture2D(), new Rect(0f, 0f, 100f, 100f), new Vector2(0.5f, 0.5f))
		{
		}

		Sprite(Texture2D texture, Rect rect, Vector2 pivot)
		{
			texture_ = texture;
			rect_ = rect;
			pivot_ = pivot;
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite(texture, rect, pivot);
		}

		public Texture2D texture
		{
			get { return texture_; }
		}

		public Rect rect
		{
			get { return rect_; }
		}

		// The pivot in pixels from the rectangle's lower-left corner.
		public Vector2 pivot
		{
			get { return new Vector2(pivot_.x * rect_.width, pivot_.y * rect_.height); }
		}

		// Local bounds in world units, around the pivot.
		public Bounds bounds
		{
			get
			{
				Vector3 size = new Vector3(rect_.width / PixelsPerUnit, rect_.height / PixelsPerUnit, 0f);
				Vector3 center = new Vector3((0.5f - pivot_.x) * size.x, (0.5f - pivot_.y) * size.y, 0f);
				return new Bounds(center, size);
			}
		}
	}
}
