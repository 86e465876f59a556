// Stand-in for UnityEngine.UI.Text: holds its string.
namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		string text_ = "";

		public virtual string text
		{
			get { return text_; }
			set { text_ = value ?? ""; }
		}
	}
}
