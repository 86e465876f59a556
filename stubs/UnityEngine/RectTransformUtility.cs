// Stand-in for UnityEngine.RectTransformUtility: screen points into a RectTransform's local rectangle. With a
// camera the point goes through Camera.ScreenToWorldPoint; without one (overlay canvas) screen and world are the same.
namespace UnityEngine
{
	public static class RectTransformUtility
	{
		static Vector2 ToLocal(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			Vector3 world = cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 0f));
			world.z = rect.position.z;
			return rect.InverseTransformPoint(world);
		}

		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			if (rect == null)
			{
				return false;
			}
			Rect r = rect.rect;
			Vector2 p = ToLocal(rect, screenPoint, cam);
			return p.x >= r.xMin && p.x <= r.xMax && p.y >= r.yMin && p.y <= r.yMax;
		}

		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = ToLocal(rect, screenPoint, cam);
			return true;
		}
	}
}
