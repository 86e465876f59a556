// Stand-in for UnityEngine.Canvas: the root of a UI tree; holds its camera and sorting, draws nothing.
namespace UnityEngine
{
	[RequireComponent(typeof(RectTransform))]
	public sealed class Canvas : Behaviour
	{
		public Camera worldCamera { get; set; }

		public int sortingOrder { get; set; }

		public string sortingLayerName { get; set; } = "Default";
	}
}
