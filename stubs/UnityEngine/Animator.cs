// Stand-in for UnityEngine.Animator: holds its controller, parameters and the state last asked to play; animates nothing.
// The clips' animation events (clip assets are not here) are named by the player (PlayerLoopStandIn.RegisterClipEvent):
// a clip started by a bool parameter set true, by an int parameter set to a value, or by a state played (also the
// default state that an animator enters on its first frame, PlayerLoopStandIn.RegisterDefaultState, whose clip loops)
// calls its function on the Animator's object at its end, with a fixed argument or one read off that object then.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools_ = new Dictionary<string, bool>();
		readonly Dictionary<string, int> ints_ = new Dictionary<string, int>();
		readonly HashSet<string> triggers_ = new HashSet<string>();
		string state_ = "";
		float normalizedTime_;

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		sealed class ClipEvent
		{
			internal float seconds;
			internal string function;
			internal Func<GameObject, object> argument;
		}

		sealed class PendingEvent
		{
			internal Animator animator;
			internal float due;
			internal string clip;
			internal ClipEvent clipEvent;
			internal bool loops;
		}

		static readonly Dictionary<string, ClipEvent> clipEvents_ = new Dictionary<string, ClipEvent>();
		static readonly List<PendingEvent> pending_ = new List<PendingEvent>();
		static readonly List<KeyValuePair<Type, string>> defaultStates_ = new List<KeyValuePair<Type, string>>();
		static readonly List<Animator> entering_ = new List<Animator>();

		public Animator()
		{
			entering_.Add(this);
		}

		// The clip started by boolOrState (a bool parameter, "int parameter=value" or a state) calls function with what
		// argument reads off the Animator's object at the clip's end.
		internal static void RegisterClipEvent(string boolOrState, float seconds, string function, Func<GameObject, object> argument)
		{
			clipEvents_[boolOrState] = new ClipEvent { seconds = seconds, function = function, argument = argument };
		}

		// The animators inside an object that carries a component of the type enter this state on their first frame.
		internal static void RegisterDefaultState(Type owner, string state)
		{
			defaultStates_.Add(new KeyValuePair<Type, string>(owner, state));
		}

		internal static void ResetClipEvents()
		{
			clipEvents_.Clear();
			pending_.Clear();
			defaultStates_.Clear();
			entering_.Clear();
		}

		void startClip(string boolOrState, bool loops = false)
		{
			ClipEvent e;
			if (clipEvents_.TryGetValue(boolOrState, out e))
			{
				pending_.Add(new PendingEvent { animator = this, due = Time.time + e.seconds, clip = boolOrState, clipEvent = e, loops = loops });
			}
		}

		// Called once per frame: the animators new in the scene enter their default state, then the events of the clips
		// that have ended; a looping clip that still plays starts its next loop.
		internal static void RunClipEvents()
		{
			foreach (Animator a in entering_.ToArray())
			{
				if (a == null || a.gameObject_ == null || a.gameObject_.isAsset_)
				{
					entering_.Remove(a);
				}
				else if (a.isActiveAndEnabled)
				{
					entering_.Remove(a);
					foreach (KeyValuePair<Type, string> d in defaultStates_)
					{
						if (a.state_ == "" && a.GetComponentInParent(d.Key) != null)
						{
							a.state_ = d.Value;
							a.startClip(d.Value, true);
						}
					}
				}
			}
			foreach (PendingEvent p in pending_.ToArray())
			{
				if (Time.time >= p.due)
				{
					pending_.Remove(p);
					if (p.animator != null)
					{
						if (p.loops && p.animator.state_ == p.clip)
						{
							pending_.Add(new PendingEvent { animator = p.animator, due = p.due + p.clipEvent.seconds, clip = p.clip, clipEvent = p.clipEvent, loops = true });
						}
						p.animator.gameObject.SendMessage(p.clipEvent.function, p.clipEvent.argument(p.animator.gameObject), SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}

		public void Play(string stateName)
		{
			Play(stateName, -1, 0f);
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			state_ = stateName;
			normalizedTime_ = normalizedTime;
			startClip(stateName);
		}

		public void StopPlayback()
		{
		}

		public void SetBool(string name, bool value)
		{
			bools_[name] = value;
			if (value)
			{
				startClip(name);
			}
		}

		// A value that starts a clip moves the animator into that clip's state; set again there, it restarts nothing.
		public void SetInteger(string name, int value)
		{
			ints_[name] = value;
			string clip = name + "=" + value;
			if (clipEvents_.ContainsKey(clip) && state_ != clip)
			{
				state_ = clip;
				startClip(clip);
			}
		}

		public void SetTrigger(string name)
		{
			triggers_.Add(name);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo(state_, normalizedTime_);
		}
	}

	public struct AnimatorStateInfo
	{
		readonly string name_;
		readonly float normalizedTime_;

		internal AnimatorStateInfo(string name, float normalizedTime)
		{
			name_ = name;
			normalizedTime_ = normalizedTime;
		}

		// The state last asked to play; "Base Layer.X" matches X too.
		public bool IsName(string name)
		{
			return name == name_ || name == "Base Layer." + name_;
		}

	}
}
