// Stand-in for BitBenderGames' TouchInputController: the player raises the touch events through the Raise methods.
using System;
using UnityEngine;

namespace BitBenderGames
{
	public class TouchInputController : MonoBehaviour
	{
		public event InputClickDelegate OnInputClick;
		public event InputDragStartDelegate OnDragStart;
		public event InputDragUpdateDelegate OnDragUpdate;
		public event InputDragStopDelegate OnDragStop;
		public event Input1PositionDelegate OnFingerDown;
		public event Action OnFingerUp;
		public event InputLongTapProgress OnLongTapProgress;
		public event InputPinchStartDelegate OnPinchStart;
		public event InputPinchUpdateDelegate OnPinchUpdate;
		public event PinchUpdateExtendedDelegate OnPinchUpdateExtended;
		public event Action OnPinchStop;

		/// <summary>
		/// Set by the UI when the current touch is on a locked area: that touch raises no click
		/// and does not pan the camera. Cleared when the finger goes up.
		/// </summary>
		public bool IsInputOnLockedArea { get; set; }

		public void RaiseFingerDown(Vector3 pos)
		{
			if (OnFingerDown != null)
				OnFingerDown(pos);
		}

		public void RaiseFingerUp()
		{
			if (OnFingerUp != null)
				OnFingerUp();
			IsInputOnLockedArea = false;
		}

		public void RaiseInputClick(Vector3 clickPosition, bool isDoubleClick, bool isLongTap)
		{
			if (IsInputOnLockedArea)
				return;
			if (OnInputClick != null)
				OnInputClick(clickPosition, isDoubleClick, isLongTap);
		}

		public void RaiseLongTapProgress(float progress)
		{
			if (OnLongTapProgress != null)
				OnLongTapProgress(progress);
		}

		public void RaiseDragStart(Vector3 pos, bool isLongTap)
		{
			if (OnDragStart != null)
				OnDragStart(pos, isLongTap);
		}

		public void RaiseDragUpdate(Vector3 dragPosStart, Vector3 dragPosCurrent, Vector3 correctionOffset)
		{
			if (OnDragUpdate != null)
				OnDragUpdate(dragPosStart, dragPosCurrent, correctionOffset);
		}

		public void RaiseDragStop(Vector3 dragStopPos, Vector3 dragFinalMomentum)
		{
			if (OnDragStop != null)
				OnDragStop(dragStopPos, dragFinalMomentum);
		}

		public void RaisePinchStart(Vector3 pinchCenter, float pinchDistance)
		{
			if (OnPinchStart != null)
				OnPinchStart(pinchCenter, pinchDistance);
		}

		/// <summary>
		/// Raises OnPinchUpdate, then OnPinchUpdateExtended with the same values.
		/// </summary>
		public void RaisePinchUpdate(Vector3 pinchCenter, float pinchDistance, float pinchStartDistance)
		{
			if (OnPinchUpdate != null)
				OnPinchUpdate(pinchCenter, pinchDistance, pinchStartDistance);
			if (OnPinchUpdateExtended != null)
			{
				PinchUpdateData data = new PinchUpdateData();
				data.pinchCenter = pinchCenter;
				data.pinchDistance = pinchDistance;
				data.pinchStartDistance = pinchStartDistance;
				OnPinchUpdateExtended(data);
			}
		}

		public void RaisePinchStop()
		{
			if (OnPinchStop != null)
				OnPinchStop();
		}

		/// <summary>
		/// A short tap at a screen position: finger down, click, finger up.
		/// </summary>
		public void Tap(Vector3 pos)
		{
			RaiseFingerDown(pos);
			RaiseInputClick(pos, false, false);
			RaiseFingerUp();
		}

		/// <summary>
		/// A one-step drag between two screen positions: finger down, drag start, one update,
		/// drag stop, finger up.
		/// </summary>
		public void Drag(Vector3 from, Vector3 to)
		{
			RaiseFingerDown(from);
			RaiseDragStart(from, false);
			RaiseDragUpdate(from, to, Vector3.zero);
			RaiseDragStop(to, Vector3.zero);
			RaiseFingerUp();
		}
	}
}
