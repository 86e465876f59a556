// Stand-in for UnityEngine.KeyCode (the keys the game asks about).
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		R = 114,
		Menu = 319
	}
}
