// Stand-in for UnityEngine.UI.Button: a click (delivered by the player or a test) invokes onClick when interactable.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Button : Selectable, IPointerClickHandler
	{
		ButtonClickedEvent onClick_ = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return onClick_; }
			set { onClick_ = value; }
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsInteractable())
			{
				onClick_.Invoke();
			}
		}

		public class ButtonClickedEvent : UnityEvent
		{
		}
	}
}
