// Stand-in for UnityEngine.SceneManagement.SceneManager: scenes are built by code the player registers
// (PlayerLoopStandIn.RegisterScene); a load happens at the start of the next frame of the loop.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		sealed class Entry
		{
			internal int index;
			internal string name;
			internal Action build;
		}

		static readonly Dictionary<int, Entry> scenes_ = new Dictionary<int, Entry>();
		/// <summary>
		/// Before any load, the active scene has build index -1 and an empty name, whereas in Unity
		/// some scene is always active.
		/// </summary>
		static Scene active_ = new Scene(-1, "");
		static Entry pending_;
		static AsyncOperation pendingOp_;

		internal static void Register(int buildIndex, string name, Action build)
		{
			Entry e = new Entry();
			e.index = buildIndex;
			e.name = name;
			e.build = build;
			scenes_[buildIndex] = e;
		}

		internal static void Reset()
		{
			active_ = new Scene(-1, "");
			pending_ = null;
			pendingOp_ = null;
		}

		public static Scene GetActiveScene()
		{
			return active_;
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			Request(Lookup(sceneBuildIndex, null), null);
		}

		public static void LoadScene(string sceneName)
		{
			Request(Lookup(-1, sceneName), null);
		}

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			Entry e = Lookup(sceneBuildIndex, null);
			if (e == null)
			{
				return null;
			}
			AsyncOperation op = new AsyncOperation();
			Request(e, op);
			return op;
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			Entry e = Lookup(-1, sceneName);
			if (e == null)
			{
				return null;
			}
			AsyncOperation op = new AsyncOperation();
			Request(e, op);
			return op;
		}

		static Entry Lookup(int index, string name)
		{
			foreach (Entry e in scenes_.Values)
			{
				// A name is matched exactly against the registered name only, whereas Unity also
				// accepts a scene's path here.
				if ((name == null && e.index == index) || (name != null && e.name == name))
				{
					return e;
				}
			}
			Debug.LogError("Scene '" + (name ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings");
			return null;
		}

		static void Request(Entry e, AsyncOperation op)
		{
			if (e == null)
			{
				return;
			}
			pending_ = e;
			pendingOp_ = op;
		}

		// Called at the start of a frame: switches to the requested scene unless an async load is held back.
		internal static void ProcessPending()
		{
			if (pending_ == null)
			{
				return;
			}
			AsyncOperation op = pendingOp_;
			if (op != null && !op.allowSceneActivation)
			{
				op.progress_ = 0.9f;
				return;
			}
			Entry e = pending_;
			pending_ = null;
			pendingOp_ = null;
			Lifecycle.DestroySceneObjects();
			active_ = new Scene(e.index, e.name);
			Lifecycle.BeginDefer();
			try
			{
				e.build();
			}
			finally
			{
				Lifecycle.EndDefer();
			}
			if (op != null)
			{
				op.Complete();
			}
		}
	}
}
