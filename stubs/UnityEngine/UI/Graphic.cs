// Stand-in for UnityEngine.UI.Graphic and MaskableGraphic: colour and raycast switch of a UI element, drawn by nobody.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		Color color_ = Color.white;
		bool raycastTarget_ = true;
		// The alpha a CrossFadeAlpha goes to (Unity fades the renderer's alpha, not color).
		internal float crossFadeAlpha_ = 1f;

		public virtual Color color
		{
			get { return color_; }
			set { color_ = value; }
		}

		public virtual bool raycastTarget
		{
			get { return raycastTarget_; }
			set { raycastTarget_ = value; }
		}

		public RectTransform rectTransform
		{
			get { return transform as RectTransform; }
		}

		// Nothing is drawn over time, so the fade is at its end at once.
		public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			crossFadeAlpha_ = alpha;
		}

		public virtual void SetNativeSize()
		{
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}
}
