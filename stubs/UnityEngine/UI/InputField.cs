// Stand-in for UnityEngine.UI.InputField: holds the text typed into it (set by the player or a test).
namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		string text_ = "";

		public string text
		{
			get { return text_; }
			set { text_ = value ?? ""; }
		}
	}
}
