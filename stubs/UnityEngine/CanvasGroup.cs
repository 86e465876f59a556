// Stand-in for UnityEngine.CanvasGroup: alpha and input switches for a UI subtree, held only.
namespace UnityEngine
{
	public sealed class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;

		public bool interactable { get; set; } = true;

		public bool blocksRaycasts { get; set; } = true;
	}
}
