// Stand-in for UnityEngine.Rendering.SortingGroup: the sorting layer and order of a subtree, held only.
namespace UnityEngine.Rendering
{
	public sealed class SortingGroup : Behaviour
	{
		public string sortingLayerName { get; set; } = "Default";

		public int sortingOrder { get; set; }
	}
}
