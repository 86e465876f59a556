// Stand-in for UnityEngine.Animation: legacy animation component; remembers the clip asked to play, animates nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states_ = new Dictionary<string, AnimationState>();
		string playing_;

		public bool Play()
		{
			playing_ = "";
			return true;
		}

		public bool Play(string animation)
		{
			playing_ = animation;
			return true;
		}

		public void Stop()
		{
			playing_ = null;
		}

		/// <summary>
		/// An unknown name gets a new state here, where Unity returns null.
		/// </summary>
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states_.TryGetValue(name, out s))
				{
					s = new AnimationState();
					states_[name] = s;
				}
				return s;
			}
		}
	}

	public sealed class AnimationState
	{
		public float speed { get; set; } = 1f;
	}
}
