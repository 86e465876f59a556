// Stand-in for UnityEngine.Transform: parent/children and local position, rotation and scale, composed through the parents.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parent_;
		internal List<Transform> children_ = new List<Transform>();
		internal Vector3 localPosition_ = Vector3.zero;
		internal Quaternion localRotation_ = Quaternion.identity;
		internal Vector3 localScale_ = Vector3.one;

		public Transform parent
		{
			get { return parent_; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.parent_ != null)
				{
					t = t.parent_;
				}
				return t;
			}
		}

		public int childCount
		{
			get { return children_.Count; }
		}

		public Transform GetChild(int index)
		{
			return children_[index];
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(children_).GetEnumerator();
		}

		public Transform Find(string n)
		{
			Transform current = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.children_)
				{
					if (child.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				current = next;
			}
			return current;
		}

		public void SetParent(Transform p)
		{
			SetParent(p, true);
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, parent_))
			{
				return;
			}
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			if (parent_ != null)
			{
				parent_.children_.Remove(this);
			}
			parent_ = p;
			if (p != null)
			{
				p.children_.Add(this);
			}
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale_ = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			bool nowActive = gameObject.activeInHierarchy;
			if (wasActive != nowActive)
			{
				Lifecycle.ActivationChanged(gameObject, nowActive);
			}
		}

		static float Div(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		public void SetSiblingIndex(int index)
		{
			// A root transform keeps no sibling order in this stub, so the call does nothing; in
			// Unity it reorders the scene's root objects.
			if (parent_ == null)
			{
				return;
			}
			List<Transform> list = parent_.children_;
			list.Remove(this);
			list.Insert(Mathf.Clamp(index, 0, list.Count), this);
		}

		public void SetAsFirstSibling()
		{
			SetSiblingIndex(0);
		}

		public void SetAsLastSibling()
		{
			SetSiblingIndex(int.MaxValue);
		}

		// ---- Local values

		public Vector3 localPosition
		{
			get { return localPosition_; }
			set { localPosition_ = value; }
		}

		public Quaternion localRotation
		{
			get { return localRotation_; }
			set { localRotation_ = value; }
		}

		public Vector3 localScale
		{
			get { return localScale_; }
			set { localScale_ = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation_.eulerAngles; }
			set { localRotation_ = Quaternion.Euler(value); }
		}

		// ---- World values, composed through the parents

		public Vector3 position
		{
			get { return parent_ == null ? localPosition_ : parent_.TransformPoint(localPosition_); }
			set { localPosition_ = parent_ == null ? value : parent_.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parent_ == null ? localRotation_ : parent_.rotation * localRotation_; }
			set { localRotation_ = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			// The scales are multiplied axis by axis and rotation is ignored. Under a rotated,
			// non-uniformly scaled parent this gives a different result from Unity, whose lossy
			// scale takes the rotation into account.
			get { return parent_ == null ? localScale_ : Vector3.Scale(parent_.lossyScale, localScale_); }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localRotation_ * Vector3.Scale(localScale_, p) + localPosition_;
			return parent_ == null ? local : parent_.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = parent_ == null ? p : parent_.InverseTransformPoint(p);
			q = Quaternion.Inverse(localRotation_) * (q - localPosition_);
			return new Vector3(Div(q.x, localScale_.x), Div(q.y, localScale_.y), Div(q.z, localScale_.z));
		}

		public void Rotate(Vector3 eulers)
		{
			localRotation_ = localRotation_ * Quaternion.Euler(eulers);
		}

		public void Rotate(float x, float y, float z)
		{
			Rotate(new Vector3(x, y, z));
		}

		internal void CopyStateFrom(Transform other)
		{
			localPosition_ = other.localPosition_;
			localRotation_ = other.localRotation_;
			localScale_ = other.localScale_;
		}
	}
}
