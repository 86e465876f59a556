// Stand-in for UnityEngine.RuntimeAnimatorController: a named animation controller asset, held only.
namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
		internal RuntimeAnimatorController()
		{
		}
	}
}
