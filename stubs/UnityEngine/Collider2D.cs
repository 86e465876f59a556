// Stand-in for UnityEngine.Collider2D and BoxCollider2D: a box around the object; no physics runs. As in Unity, a
// collider that is disabled or on an inactive object is out of the world: its bounds are empty.
namespace UnityEngine
{
	public abstract class Collider2D : Behaviour
	{
		public virtual Bounds bounds
		{
			get { return isActiveAndEnabled ? new Bounds(transform.position, Vector3.zero) : new Bounds(); }
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;

		public Vector2 offset { get; set; }

		public override Bounds bounds
		{
			get
			{
				if (!isActiveAndEnabled)
				{
					return new Bounds();
				}
				Vector3 scale = transform.lossyScale;
				return new Bounds(transform.TransformPoint(offset), new Vector3(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y), 0f));
			}
		}
	}
}
