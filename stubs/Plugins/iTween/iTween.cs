// Stand-in for iTween: each tween is an iTween component on its target that moves, turns or scales it over its time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear = 21
	}

	private string kind;
	private Hashtable args;
	private float time;
	private float delay;
	private float passed;
	private bool isLocal;
	private string loopType;
	private Func<float, float> ease;
	private bool started;
	private bool stopped;
	private Vector3 from;
	private Vector3 to;

	/// <summary>
	/// Pairs the arguments as name, value, name, value...; names are matched without case.
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		}
		return table;
	}

	/// <summary>
	/// Moves to "position" (local if "islocal" is true).
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "moveto");
	}

	/// <summary>
	/// Moves by "x", "y", "z" from where the object is.
	/// </summary>
	public static void MoveBy(GameObject target, Hashtable args)
	{
		Launch(target, args, "moveby");
	}

	/// <summary>
	/// Turns by "x", "y", "z" whole turns (0.25 is a quarter turn).
	/// </summary>
	public static void RotateBy(GameObject target, Hashtable args)
	{
		Launch(target, args, "rotateby");
	}

	/// <summary>
	/// Scales to "scale".
	/// </summary>
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "scaleto");
	}

	/// <summary>
	/// Stops every tween on the object, and on its children when includeChildren is true.
	/// </summary>
	public static void Stop(GameObject target, bool includeChildren)
	{
		foreach (iTween tween in target.GetComponentsInChildren<iTween>())
		{
			if (!includeChildren && tween.gameObject != target)
				continue;
			tween.stopped = true;
			Destroy(tween);
		}
	}

	private static void Launch(GameObject target, Hashtable args, string kind)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		tween.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		tween.loopType = args.ContainsKey("looptype") ? args["looptype"].ToString().ToLowerInvariant() : "none";
		tween.ease = EaseFor(args.ContainsKey("easetype") ? args["easetype"].ToString() : "linear");
	}

	private static Func<float, float> EaseFor(string name)
	{
		switch (name)
		{
			case "easeInOutExpo":
				return t => t <= 0f ? 0f : t >= 1f ? 1f : t < 0.5f
					? (float)Math.Pow(2, 20 * t - 10) / 2f
					: (2f - (float)Math.Pow(2, -20 * t + 10)) / 2f;
			case "easeInOutBack":
				const float c = 1.70158f * 1.525f;
				return t => t < 0.5f
					? (2f * t) * (2f * t) * ((c + 1f) * 2f * t - c) / 2f
					: ((2f * t - 2f) * (2f * t - 2f) * ((c + 1f) * (2f * t - 2f) + c) + 2f) / 2f;
			default:
				return t => t;
		}
	}

	private float Arg(string name)
	{
		return args.ContainsKey(name) ? Convert.ToSingle(args[name]) : 0f;
	}

	private void Begin()
	{
		switch (kind)
		{
			case "moveto":
				from = isLocal ? transform.localPosition : transform.position;
				to = (Vector3)args["position"];
				break;
			case "moveby":
				from = transform.localPosition;
				to = from + new Vector3(Arg("x"), Arg("y"), Arg("z"));
				break;
			case "rotateby":
				from = transform.localEulerAngles;
				to = from + new Vector3(Arg("x"), Arg("y"), Arg("z")) * 360f;
				break;
			case "scaleto":
				from = transform.localScale;
				to = (Vector3)args["scale"];
				break;
		}
	}

	private void Apply(float t)
	{
		Vector3 value = from + (to - from) * ease(t);
		switch (kind)
		{
			case "moveto":
				if (isLocal)
					transform.localPosition = value;
				else
					transform.position = value;
				break;
			case "moveby":
				transform.localPosition = value;
				break;
			case "rotateby":
				transform.localEulerAngles = value;
				break;
			case "scaleto":
				transform.localScale = value;
				break;
		}
	}

	void Update()
	{
		if (stopped)
			return;
		float dt = Time.deltaTime;
		if (delay > 0f)
		{
			delay -= dt;
			if (delay > 0f)
				return;
			dt = -delay;
			delay = 0f;
		}
		if (!started)
		{
			started = true;
			Begin();
		}
		passed += dt;
		if (time <= 0f || passed < time)
		{
			Apply(time <= 0f ? 1f : passed / time);
			return;
		}

		// One run has ended: "loop" starts again, "pingpong" turns back, anything else stops.
		passed -= time;
		if (loopType == "loop")
		{
			Apply(0f);
		}
		else if (loopType == "pingpong")
		{
			Vector3 end = to;
			to = from;
			from = end;
			Apply(0f);
		}
		else
		{
			Apply(1f);
			stopped = true;
			Destroy(this);
		}
	}
}
