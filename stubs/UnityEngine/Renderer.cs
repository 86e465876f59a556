// Stand-in for UnityEngine.Renderer, SpriteRenderer and MeshRenderer: hold their values and draw nothing.
namespace UnityEngine
{
	public abstract class Renderer : Component
	{
		bool enabled_ = true;

		public bool enabled
		{
			get { return enabled_; }
			set { enabled_ = value; }
		}

		public string sortingLayerName { get; set; } = "Default";

		public int sortingOrder { get; set; }

		// World-space bounds: a point at the object's position unless the renderer has a size.
		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}

	public class SpriteRenderer : Renderer
	{
		Sprite sprite_;
		Vector2 size_ = Vector2.one;

		public Sprite sprite
		{
			get { return sprite_; }
			set
			{
				sprite_ = value;
				if (value != null)
				{
					size_ = value.bounds.size;
				}
			}
		}

		public Color color { get; set; } = Color.white;

		public Vector2 size
		{
			get { return size_; }
			set { size_ = value; }
		}

		// The sprite's local bounds, scaled and moved by the transform (rotation is not applied).
		public override Bounds bounds
		{
			get
			{
				if (sprite_ == null)
				{
					return base.bounds;
				}
				Bounds local = sprite_.bounds;
				Vector3 scale = transform.lossyScale;
				Vector3 size = local.size;
				Vector3 center = transform.TransformPoint(local.center);
				return new Bounds(center, new Vector3(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y), Mathf.Abs(size.z * scale.z)));
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}
}
