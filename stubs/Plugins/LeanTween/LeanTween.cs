// Stand-in for LeanTween: starts tweens on transforms, alpha and delayed calls, run by LeanTweenRunner.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class LeanTween
{
	/// <summary>
	/// The live runner, which holds the tweens; a new one when the scene objects were all forgotten.
	/// </summary>
	private static LeanTweenRunner runner(bool create)
	{
		LeanTweenRunner found = UnityEngine.Object.FindObjectOfType<LeanTweenRunner>();
		if (found == null && create)
		{
			GameObject go = new GameObject("~LeanTweenRunner");
			UnityEngine.Object.DontDestroyOnLoad(go);
			found = go.AddComponent<LeanTweenRunner>();
		}
		return found;
	}

	private static LTDescr add(GameObject target, float time)
	{
		LTDescr tween = new LTDescr(target, time);
		runner(true).tweens.Add(tween);
		return tween;
	}

	private static Vector3 lerp(Vector3 from, Vector3 to, float t)
	{
		return from + (to - from) * t;
	}

	private static float lerp(float from, float to, float t)
	{
		return from + (to - from) * t;
	}

	public static bool isTweening(GameObject gameObject)
	{
		LeanTweenRunner live = runner(false);
		if (live == null)
			return false;
		foreach (LTDescr tween in live.tweens)
		{
			if (!tween.done && tween.hasTarget && tween.target == gameObject)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Stops every tween of the object where it is; their complete callbacks are not called.
	/// </summary>
	public static void cancel(GameObject gameObject)
	{
		LeanTweenRunner live = runner(false);
		if (live == null)
			return;
		foreach (LTDescr tween in live.tweens.ToArray())
		{
			if (tween.hasTarget && tween.target == gameObject)
			{
				tween.done = true;
				live.tweens.Remove(tween);
			}
		}
	}

	public static LTDescr delayedCall(float delayTime, Action callback)
	{
		LTDescr tween = add(null, delayTime);
		tween.setOnComplete(callback);
		return tween;
	}

	/// <summary>
	/// A delayed call of the object: it is dropped when the object is gone before the delay ends.
	/// </summary>
	public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback)
	{
		LTDescr tween = add(gameObject, delayTime);
		tween.setOnComplete(callback);
		return tween;
	}

	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		LTDescr tween = add(gameObject, time);
		Vector3 from = Vector3.zero;
		tween.init = () => from = gameObject.transform.position;
		tween.distance = () => Vector3.Distance(from, to);
		tween.apply = t => gameObject.transform.position = lerp(from, to, t);
		return tween;
	}

	/// <summary>
	/// Moves on x and y only; z stays as it is.
	/// </summary>
	public static LTDescr move(GameObject gameObject, Vector2 to, float time)
	{
		LTDescr tween = add(gameObject, time);
		Vector3 from = Vector3.zero;
		Vector3 target = Vector3.zero;
		tween.init = () =>
		{
			from = gameObject.transform.position;
			target = new Vector3(to.x, to.y, from.z);
		};
		tween.distance = () => Vector3.Distance(from, target);
		tween.apply = t => gameObject.transform.position = lerp(from, target, t);
		return tween;
	}

	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
	{
		LTDescr tween = add(gameObject, time);
		Vector3 from = Vector3.zero;
		tween.init = () => from = gameObject.transform.localPosition;
		tween.distance = () => Vector3.Distance(from, to);
		tween.apply = t => gameObject.transform.localPosition = lerp(from, to, t);
		return tween;
	}

	public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
	{
		LTDescr tween = add(gameObject, time);
		float from = 0f;
		tween.init = () => from = gameObject.transform.localPosition.x;
		tween.distance = () => Math.Abs(to - from);
		tween.apply = t =>
		{
			Vector3 p = gameObject.transform.localPosition;
			gameObject.transform.localPosition = new Vector3(lerp(from, to, t), p.y, p.z);
		};
		return tween;
	}

	public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
	{
		LTDescr tween = add(gameObject, time);
		float from = 0f;
		tween.init = () => from = gameObject.transform.localPosition.y;
		tween.distance = () => Math.Abs(to - from);
		tween.apply = t =>
		{
			Vector3 p = gameObject.transform.localPosition;
			gameObject.transform.localPosition = new Vector3(p.x, lerp(from, to, t), p.z);
		};
		return tween;
	}

	public static LTDescr moveY(GameObject gameObject, float to, float time)
	{
		LTDescr tween = add(gameObject, time);
		float from = 0f;
		tween.init = () => from = gameObject.transform.position.y;
		tween.distance = () => Math.Abs(to - from);
		tween.apply = t =>
		{
			Vector3 p = gameObject.transform.position;
			gameObject.transform.position = new Vector3(p.x, lerp(from, to, t), p.z);
		};
		return tween;
	}

	/// <summary>
	/// Moves along a curve through path[1] .. path[n-2]; the first and last points only shape the
	/// ends of the curve.
	/// </summary>
	public static LTDescr moveSpline(GameObject gameObject, Vector3[] path, float time)
	{
		LTDescr tween = add(gameObject, time);
		tween.apply = t => gameObject.transform.position = splinePoint(path, t);
		return tween;
	}

	private static Vector3 splinePoint(Vector3[] p, float t)
	{
		int segments = p.Length - 3;
		if (segments < 1)
			return p[p.Length - 1];
		float f = Math.Max(0f, Math.Min(1f, t)) * segments;
		int i = Math.Min((int)Math.Floor(f), segments - 1);
		float u = f - i;
		Vector3 a = p[i], b = p[i + 1], c = p[i + 2], d = p[i + 3];
		float u2 = u * u, u3 = u2 * u;
		return (b * 2f + (c - a) * u + (a * 2f - b * 5f + c * 4f - d) * u2 + (b * 3f - a - c * 3f + d) * u3) * 0.5f;
	}

	public static LTDescr rotate(GameObject gameObject, Vector3 to, float time)
	{
		LTDescr tween = add(gameObject, time);
		Vector3 from = Vector3.zero;
		tween.init = () => from = gameObject.transform.eulerAngles;
		tween.apply = t => gameObject.transform.eulerAngles = lerp(from, to, t);
		return tween;
	}

	public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
	{
		LTDescr tween = add(gameObject, time);
		Vector3 from = Vector3.zero;
		tween.init = () => from = gameObject.transform.localEulerAngles;
		tween.apply = t => gameObject.transform.localEulerAngles = lerp(from, to, t);
		return tween;
	}

	public static LTDescr rotateZ(GameObject gameObject, float to, float time)
	{
		LTDescr tween = add(gameObject, time);
		float from = 0f;
		tween.init = () => from = gameObject.transform.localEulerAngles.z;
		tween.apply = t =>
		{
			Vector3 e = gameObject.transform.localEulerAngles;
			gameObject.transform.localEulerAngles = new Vector3(e.x, e.y, lerp(from, to, t));
		};
		return tween;
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		LTDescr tween = add(gameObject, time);
		Vector3 from = Vector3.zero;
		tween.init = () => from = gameObject.transform.localScale;
		tween.apply = t => gameObject.transform.localScale = lerp(from, to, t);
		return tween;
	}

	public static LTDescr scaleX(GameObject gameObject, float to, float time)
	{
		LTDescr tween = add(gameObject, time);
		float from = 0f;
		tween.init = () => from = gameObject.transform.localScale.x;
		tween.apply = t =>
		{
			Vector3 s = gameObject.transform.localScale;
			gameObject.transform.localScale = new Vector3(lerp(from, to, t), s.y, s.z);
		};
		return tween;
	}

	public static LTDescr scaleY(GameObject gameObject, float to, float time)
	{
		LTDescr tween = add(gameObject, time);
		float from = 0f;
		tween.init = () => from = gameObject.transform.localScale.y;
		tween.apply = t =>
		{
			Vector3 s = gameObject.transform.localScale;
			gameObject.transform.localScale = new Vector3(s.x, lerp(from, to, t), s.z);
		};
		return tween;
	}

	/// <summary>
	/// Fades the alpha of the object's SpriteRenderer.
	/// </summary>
	public static LTDescr alpha(GameObject gameObject, float to, float time)
	{
		LTDescr tween = add(gameObject, time);
		SpriteRenderer renderer = null;
		float from = 1f;
		tween.init = () =>
		{
			// Only a SpriteRenderer on the object itself is faded in this stub, and an object
			// without one keeps its look. LeanTween's alpha instead fades the material colors of
			// the object's renderers and of its children when the object has no SpriteRenderer.
			renderer = gameObject.GetComponent<SpriteRenderer>();
			if (renderer != null)
				from = renderer.color.a;
		};
		tween.apply = t =>
		{
			if (renderer == null)
				return;
			Color c = renderer.color;
			c.a = lerp(from, to, t);
			renderer.color = c;
		};
		return tween;
	}

	/// <summary>
	/// Fades the alpha of the Text on the given object.
	/// </summary>
	public static LTDescr textAlpha(RectTransform rectTransform, float to, float time)
	{
		LTDescr tween = add(rectTransform.gameObject, time);
		Text text = null;
		float from = 1f;
		tween.init = () =>
		{
			text = rectTransform.GetComponent<Text>();
			if (text != null)
				from = text.color.a;
		};
		tween.apply = t =>
		{
			if (text == null)
				return;
			Color c = text.color;
			c.a = lerp(from, to, t);
			text.color = c;
		};
		return tween;
	}
}
