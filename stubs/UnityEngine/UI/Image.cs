// Stand-in for UnityEngine.UI.Image: holds its sprite and fill amount.
namespace UnityEngine.UI
{
	public class Image : MaskableGraphic
	{
		float fillAmount_ = 1f;

		public Sprite sprite { get; set; }

		public float fillAmount
		{
			get { return fillAmount_; }
			set { fillAmount_ = Mathf.Clamp01(value); }
		}

		// Sizes the rectangle to the sprite's pixels.
		public override void SetNativeSize()
		{
			if (sprite != null && rectTransform != null)
			{
				rectTransform.sizeDelta = sprite.rect.size;
			}
		}
	}
}
