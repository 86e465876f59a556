// Stand-in for UnityEngine.GUILayout and GUILayoutOption: immediate-mode GUI calls that draw nothing
// (the stand-in never sends OnGUI, and a button is never pressed).
namespace UnityEngine
{
	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options)
		{
		}

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			return false;
		}

		public static void BeginHorizontal(params GUILayoutOption[] options)
		{
		}

		public static void EndHorizontal()
		{
		}
	}

	public sealed class GUILayoutOption
	{
	}
}
