// Stand-in for UnityEngine.RectTransform: a Transform with the UI layout values (held, not laid out).
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		internal Vector2 anchorMin_ = new Vector2(0.5f, 0.5f);
		internal Vector2 anchorMax_ = new Vector2(0.5f, 0.5f);
		internal Vector2 sizeDelta_ = new Vector2(100f, 100f);
		internal Vector2 pivot_ = new Vector2(0.5f, 0.5f);

		public Vector2 sizeDelta
		{
			get { return sizeDelta_; }
			set { sizeDelta_ = value; }
		}

		public Vector2 pivot
		{
			get { return pivot_; }
			set { pivot_ = value; }
		}

		// The anchors are held but no parent layout is computed, so the anchored position is the local position.
		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Vector3 anchoredPosition3D
		{
			get { return localPosition; }
			set { localPosition = value; }
		}

		// The rectangle in local space, from the size and the pivot.
		public Rect rect
		{
			get { return new Rect(-pivot_.x * sizeDelta_.x, -pivot_.y * sizeDelta_.y, sizeDelta_.x, sizeDelta_.y); }
		}

		// offsetMin/offsetMax: the lower-left and upper-right corners relative to the anchors.
		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(sizeDelta_, pivot_); }
			set
			{
				Vector2 offset = value - offsetMin;
				sizeDelta_ -= offset;
				anchoredPosition += Vector2.Scale(offset, Vector2.one - pivot_);
			}
		}

		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(sizeDelta_, Vector2.one - pivot_); }
			set
			{
				Vector2 offset = value - offsetMax;
				sizeDelta_ += offset;
				anchoredPosition += Vector2.Scale(offset, pivot_);
			}
		}

	}
}
