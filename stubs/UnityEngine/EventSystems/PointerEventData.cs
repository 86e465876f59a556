// Stand-in for UnityEngine.EventSystems.BaseEventData and PointerEventData: the data of a pointer event, filled by
// whoever delivers it (the player or a test). pressEventCamera can be set here, since no raycaster fills it.
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem)
		{
		}
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
		}

		public Vector2 position { get; set; }

		public Vector2 delta { get; set; }

		public GameObject pointerEnter { get; set; }

		public Camera pressEventCamera { get; set; }
	}
}
