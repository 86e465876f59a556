// Stand-in for BitBenderGames' FocusCameraOnItem: moves and zooms the camera on this object to a target over TransitionDuration.
using UnityEngine;

namespace BitBenderGames
{
	public class FocusCameraOnItem : MonoBehaviour
	{
		public static FocusCameraOnItem Instance;

		/// <summary>
		/// Seconds a focus move takes.
		/// </summary>
		public float TransitionDuration = 0.5f;

		private Camera cam;
		private bool transitioning;
		private float passed;
		private float duration;
		private Vector3 fromPosition;
		private Vector3 toPosition;
		private float fromZoom;
		private float toZoom;
		private bool focused;
		private float zoomBeforeFocus;

		void Awake()
		{
			Instance = this;
			cam = GetComponent<Camera>();
		}

		/// <summary>
		/// Centres the camera on target and zooms it to the given orthographic size; the first
		/// focus remembers the zoom for UnfocusCameraFromTarget.
		/// </summary>
		public void FocusCameraOnTarget(Vector3 target, float zoom)
		{
			if (!focused)
			{
				zoomBeforeFocus = CurrentZoom();
				focused = true;
			}
			StartTransition(target, zoom);
		}

		/// <summary>
		/// Centres the camera on target without changing the zoom.
		/// </summary>
		public void KeepInFocusDuringDrag(Vector3 target)
		{
			StartTransition(target, CurrentZoom());
		}

		/// <summary>
		/// Zooms back to where it was before the focus; the camera stays where it is.
		/// </summary>
		public void UnfocusCameraFromTarget()
		{
			if (!focused)
				return;
			focused = false;
			StartTransition(transform.position, zoomBeforeFocus);
		}

		public bool isCamTransitioning()
		{
			return transitioning;
		}

		/// <summary>
		/// True during a focus move or while a tween moves this object.
		/// </summary>
		public bool isCamTweening()
		{
			return transitioning || LeanTween.isTweening(gameObject);
		}

		private float CurrentZoom()
		{
			return cam != null ? cam.orthographicSize : 0f;
		}

		private void StartTransition(Vector3 target, float zoom)
		{
			fromPosition = transform.position;
			toPosition = new Vector3(target.x, target.y, fromPosition.z);
			fromZoom = CurrentZoom();
			toZoom = zoom;
			duration = TransitionDuration;
			passed = 0f;
			transitioning = true;
			if (duration <= 0f)
				Apply(1f);
		}

		private void Apply(float t)
		{
			float s = t * t * (3f - 2f * t);
			transform.position = fromPosition + (toPosition - fromPosition) * s;
			if (cam != null)
				cam.orthographicSize = fromZoom + (toZoom - fromZoom) * s;
			if (t >= 1f)
				transitioning = false;
		}

		void Update()
		{
			if (!transitioning)
				return;
			passed += Time.deltaTime;
			Apply(passed >= duration ? 1f : passed / duration);
		}
	}
}
