// Stand-in for BitBenderGames' MobileTouchCamera: pans its camera when the player drags the map.
using UnityEngine;

namespace BitBenderGames
{
	public class MobileTouchCamera : MonoBehaviour
	{
		public static MobileTouchCamera Instance;

		/// <summary>
		/// The camera on this object.
		/// </summary>
		public Camera main;

		private TouchInputController touchInput;
		private bool dragModeLocked;
		private bool truckTutorialMode;
		private bool draggingSceneObject;
		private Vector3 camPositionAtDragStart;

		void Awake()
		{
			main = GetComponent<Camera>();
			// The scene's touch camera sits on the main camera; a placeholder made for a field
			// (SCAttributeWindow, SCOperation) does not take its place.
			if (Instance == null || gameObject.tag == "MainCamera")
				Instance = this;
			touchInput = GetComponent<TouchInputController>();
			if (touchInput == null)
				touchInput = gameObject.AddComponent<TouchInputController>();
		}

		/// <summary>
		/// Subscribes after every Awake, so the project's drag handlers (which may call
		/// OnDragSceneObject) run before the camera pans.
		/// </summary>
		void Start()
		{
			touchInput.OnDragStart += HandleDragStart;
			touchInput.OnDragUpdate += HandleDragUpdate;
			touchInput.OnDragStop += HandleDragStop;
		}

		/// <summary>
		/// True while a popup is shown: drags no longer pan the camera.
		/// </summary>
		public void setDragMode(bool locked)
		{
			dragModeLocked = locked;
		}

		/// <summary>
		/// True while the truck tutorial moves the camera: drags no longer pan it.
		/// </summary>
		public void setTruckTutorialMode(bool on)
		{
			truckTutorialMode = on;
		}

		/// <summary>
		/// The current drag moves an object on the map, so the camera stays until the drag stops.
		/// </summary>
		public void OnDragSceneObject()
		{
			draggingSceneObject = true;
		}

		private void HandleDragStart(Vector3 pos, bool isLongTap)
		{
			draggingSceneObject = false;
			camPositionAtDragStart = transform.position;
		}

		private void HandleDragUpdate(Vector3 dragPosStart, Vector3 dragPosCurrent, Vector3 correctionOffset)
		{
			if (main == null || dragModeLocked || truckTutorialMode || draggingSceneObject || touchInput.IsInputOnLockedArea)
				return;
			// The world point under the finger at the start stays under the finger.
			Vector3 moved = main.ScreenToWorldPoint(dragPosCurrent) - main.ScreenToWorldPoint(dragPosStart);
			transform.position = new Vector3(camPositionAtDragStart.x - moved.x, camPositionAtDragStart.y - moved.y,
				camPositionAtDragStart.z);
		}

		private void HandleDragStop(Vector3 dragStopPos, Vector3 dragFinalMomentum)
		{
			draggingSceneObject = false;
		}
	}
}
