// Stand-in for LeanTween's tween description: one running tween with its settings and callbacks.
using System;
using UnityEngine;

public class LTDescr
{
	internal GameObject target;
	internal bool hasTarget;
	internal bool done;
	internal Action init;
	internal Action<float> apply;
	internal Func<float> distance;

	private float time;
	private float delay;
	private float passed;
	private float speed;
	private bool started;
	private Func<float, float> ease = linear;
	private bool pingPong;
	private int pingPongLoops;
	private Action onComplete;
	private Action<float> onUpdate;

	internal LTDescr(GameObject target, float time)
	{
		this.target = target;
		this.hasTarget = target != null;
		this.time = time;
	}

	/// <summary>
	/// Advances the tween; sets done when it has ended or its object is gone.
	/// </summary>
	internal void step(float deltaTime)
	{
		if (hasTarget && target == null)
		{
			done = true;
			return;
		}
		if (delay > 0f)
		{
			delay -= deltaTime;
			if (delay > 0f)
				return;
			deltaTime = -delay;
			delay = 0f;
		}
		if (!started)
		{
			started = true;
			if (init != null)
				init();
			if (speed > 0f && distance != null)
				time = distance() / speed;
		}
		passed += deltaTime;

		float ratio;
		bool finished;
		if (pingPong)
		{
			// Each leg goes there or back; an odd leg runs backwards.
			float legs = time > 0f ? passed / time : float.MaxValue;
			finished = pingPongLoops > 0 && legs >= pingPongLoops * 2;
			if (finished)
			{
				ratio = 0f;
			}
			else
			{
				int leg = (int)Math.Floor(legs);
				float inLeg = legs - leg;
				ratio = leg % 2 == 0 ? inLeg : 1f - inLeg;
			}
		}
		else
		{
			finished = time <= 0f || passed >= time;
			ratio = finished ? 1f : passed / time;
		}

		float value = ease(ratio);
		if (apply != null)
			apply(value);
		if (onUpdate != null)
			onUpdate(value);
		if (finished)
		{
			done = true;
			if (onComplete != null)
				onComplete();
		}
	}

	public LTDescr setDelay(float delay)
	{
		this.delay = delay;
		return this;
	}

	/// <summary>
	/// Sets the speed in units per second; the time becomes the distance over the speed when the
	/// tween starts.
	/// </summary>
	public LTDescr setSpeed(float speed)
	{
		this.speed = speed;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	/// <summary>
	/// Called every frame with the eased progress of the tween.
	/// </summary>
	public LTDescr setOnUpdate(Action<float> onUpdate)
	{
		this.onUpdate = onUpdate;
		return this;
	}

	/// <summary>
	/// Goes to the target and back without end.
	/// </summary>
	public LTDescr setLoopPingPong()
	{
		return setLoopPingPong(0);
	}

	/// <summary>
	/// Goes to the target and back the given number of times (0 or less: without end).
	/// </summary>
	public LTDescr setLoopPingPong(int loops)
	{
		pingPong = true;
		pingPongLoops = loops;
		return this;
	}

	public LTDescr setEase(LeanTweenType easeType)
	{
		ease = easeType == LeanTweenType.easeInOutQuad ? (Func<float, float>)easeInOutQuad : linear;
		return this;
	}

	public LTDescr setEaseInBack()
	{
		ease = easeInBack;
		return this;
	}

	public LTDescr setEaseOutBack()
	{
		ease = easeOutBack;
		return this;
	}

	public LTDescr setEaseOutElastic()
	{
		ease = easeOutElastic;
		return this;
	}

	/// <summary>
	/// Goes out to the target once and comes back to the start.
	/// </summary>
	public LTDescr setEasePunch()
	{
		ease = punch;
		return this;
	}

	/// <summary>
	/// Shakes around the start toward the target, dying out, and ends at the start.
	/// </summary>
	public LTDescr setEaseShake()
	{
		ease = shake;
		return this;
	}

	private const float back = 1.70158f;

	private static float linear(float t)
	{
		return t;
	}

	private static float easeInOutQuad(float t)
	{
		return t < 0.5f ? 2f * t * t : 1f - (2f - 2f * t) * (2f - 2f * t) / 2f;
	}

	private static float easeInBack(float t)
	{
		return (back + 1f) * t * t * t - back * t * t;
	}

	private static float easeOutBack(float t)
	{
		float u = t - 1f;
		return 1f + (back + 1f) * u * u * u + back * u * u;
	}

	private static float easeOutElastic(float t)
	{
		if (t <= 0f || t >= 1f)
			return t <= 0f ? 0f : 1f;
		return (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
	}

	private static float punch(float t)
	{
		return (float)Math.Sin(t * Math.PI);
	}

	private static float shake(float t)
	{
		return (float)(Math.Sin(t * Math.PI * 6) * (1 - t));
	}
}
