// Stand-in for UnityEngine.Animator: holds its controller, parameters and the state last asked to play; animates nothing.
// The clips' animation events (clip assets are not here) are named by the player (PlayerLoopStandIn.RegisterClipEvent):
// a clip started by a bool parameter set true, or by a state played, calls its function on the Animator's object at its end.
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
			internal bool stateNameArgument;
		}

		sealed class PendingEvent
		{
			internal Animator animator;
			internal float due;
			internal string function;
			internal object argument;
		}

		static readonly Dictionary<string, ClipEvent> clipEvents_ = new Dictionary<string, ClipEvent>();
		static readonly List<PendingEvent> pending_ = new List<PendingEvent>();

		internal static void RegisterClipEvent(string boolOrState, float seconds, string function, bool stateNameArgument)
		{
			clipEvents_[boolOrState] = new ClipEvent { seconds = seconds, function = function, stateNameArgument = stateNameArgument };
		}

		internal static void ResetClipEvents()
		{
			clipEvents_.Clear();
			pending_.Clear();
		}

		void startClip(string boolOrState)
		{
			ClipEvent e;
			if (clipEvents_.TryGetValue(boolOrState, out e))
			{
				pending_.Add(new PendingEvent { animator = this, due = Time.time + e.seconds, function = e.function, argument = e.stateNameArgument ? boolOrState : null });
			}
		}

		// Called once per frame: the events of the clips that have ended.
		internal static void RunClipEvents()
		{
			foreach (PendingEvent p in pending_.ToArray())
			{
				if (Time.time >= p.due)
				{
					pending_.Remove(p);
					if (p.animator != null)
					{
						p.animator.gameObject.SendMessage(p.function, p.argument, SendMessageOptions.DontRequireReceiver);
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

		public void SetInteger(string name, int value)
		{
			ints_[name] = value;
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
