// Stand-in for UnityEngine.Animator: holds its controller, parameters and the state last asked to play; animates nothing.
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

		public void Play(string stateName)
		{
			Play(stateName, -1, 0f);
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			state_ = stateName;
			normalizedTime_ = normalizedTime;
		}

		public void StopPlayback()
		{
		}

		public void SetBool(string name, bool value)
		{
			bools_[name] = value;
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
