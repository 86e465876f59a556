// Stand-in for UnityEngine.EventSystems.EventSystem: here only the owner named by event data; the player delivers
// pointer events by calling the handlers itself.
namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
	}
}
