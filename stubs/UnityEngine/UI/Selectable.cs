// Stand-in for UnityEngine.UI.Selectable: a UI control that can be made non-interactable.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Selectable : UIBehaviour
	{
		bool interactable_ = true;

		public bool interactable
		{
			get { return interactable_; }
			set { interactable_ = value; }
		}

		public bool IsInteractable()
		{
			return interactable_ && isActiveAndEnabled;
		}
	}
}
