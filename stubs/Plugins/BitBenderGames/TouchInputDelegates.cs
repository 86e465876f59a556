// Stand-in for the BitBenderGames touch input delegate types, shaped like the handlers src subscribes.
using UnityEngine;

namespace BitBenderGames
{
	public delegate void InputClickDelegate(Vector3 clickPosition, bool isDoubleClick, bool isLongTap);

	public delegate void InputDragStartDelegate(Vector3 pos, bool isLongTap);

	public delegate void InputDragUpdateDelegate(Vector3 dragPosStart, Vector3 dragPosCurrent, Vector3 correctionOffset);

	public delegate void InputDragStopDelegate(Vector3 dragStopPos, Vector3 dragFinalMomentum);

	public delegate void Input1PositionDelegate(Vector3 pos);

	public delegate void InputLongTapProgress(float progress);

	public delegate void InputPinchStartDelegate(Vector3 pinchCenter, float pinchDistance);

	public delegate void InputPinchUpdateDelegate(Vector3 pinchCenter, float pinchDistance, float pinchStartDistance);

	public delegate void PinchUpdateExtendedDelegate(PinchUpdateData pinchUpdateData);
}
