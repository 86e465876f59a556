// Stand-in for Unity's player loop: the public API through which the player program (stubs/UnityPlayer) and
// tests drive the stand-in engine.
//   Reset()                       forget every object, coroutine, timer, pending scene load, the clock, the quit flag
//                                 and the PlayerPrefs cache (registered scenes and paths are kept).
//   SetPaths(data, persistent)    Application.dataPath / persistentDataPath (streamingAssetsPath = data + "/StreamingAssets").
//   RegisterScene(i, name, build) a scene for SceneManager.LoadScene(i | name); build() creates its objects.
//   RunFrame()                    one frame: pending scene switch (objects not kept by DontDestroyOnLoad are destroyed,
//                                 build() runs, then Awake/OnEnable of everything it made) -> Start of new components ->
//                                 Update -> Invoke timers -> coroutines -> LateUpdate -> end-of-frame coroutines ->
//                                 Destroy queue -> Time advances by FrameStep.
//   QuitRequested                 true once Application.Quit() was called.
//   SendApplicationPause(b) / SendApplicationQuit()   the OnApplicationPause/OnApplicationQuit messages.
//   AddSceneComponent(go, type)   adds a component the way a scene holds it: serialized fields filled (stand-in
//                                 behaviour, see SerializedFields) before Awake.
//   FillSerializedFields(c)       fills the null serialized fields of a component already added.
//   RegisterClipEvent(b, s, f, a) an animation clip's event: a clip started by bool parameter / state b calls f (with the
//                                 state's name when a) on the Animator's object s seconds later.
//   RegisterClipEvent(b, s, f, r) the same, f getting what r reads off the Animator's object then.
//   RegisterClipEvent(p, v, s, f) the same for the clip started by int parameter p set to v: f gets v.
//   RegisterDefaultState(t, b)    the animators inside an object carrying component t enter state b on their first frame
//                                 (their controller's default state); its clip loops, its event coming at each loop's end.
//   FrameStep, SystemLanguage, InternetReachability, Platform   settings of the simulated device.
using System;

namespace UnityEngine
{
	public static class PlayerLoopStandIn
	{
		static bool quitRequested_;

		public static bool QuitRequested
		{
			get { return quitRequested_; }
		}

		internal static void RequestQuit()
		{
			quitRequested_ = true;
		}

		// Seconds of simulated time per frame (default 1/30).
		public static float FrameStep
		{
			get { return Time.step_; }
			set { Time.step_ = value; }
		}

		public static SystemLanguage SystemLanguage
		{
			get { return Application.systemLanguage_; }
			set { Application.systemLanguage_ = value; }
		}

		public static NetworkReachability InternetReachability
		{
			get { return Application.internetReachability_; }
			set { Application.internetReachability_ = value; }
		}

		public static RuntimePlatform Platform
		{
			get { return Application.platform_; }
			set { Application.platform_ = value; }
		}

		public static void Reset()
		{
			Lifecycle.Reset();
			Coroutines.Reset();
			Invokes.Reset();
			SceneManagement.SceneManager.Reset();
			Time.Reset();
			PlayerPrefs.ResetCache();
			Animator.ResetClipEvents();
			quitRequested_ = false;
		}

		public static void SetPaths(string dataPath, string persistentDataPath)
		{
			Application.dataPath_ = dataPath;
			Application.persistentDataPath_ = persistentDataPath;
			PlayerPrefs.ResetCache();
		}

		public static void RegisterScene(int buildIndex, string name, Action build)
		{
			SceneManagement.SceneManager.Register(buildIndex, name, build);
		}

		public static void RunFrame()
		{
			SceneManagement.SceneManager.ProcessPending();
			Lifecycle.RunStarts();
			Lifecycle.RunMessage("Update");
			Invokes.Run();
			Animator.RunClipEvents();
			Coroutines.Resume(false);
			Lifecycle.RunMessage("LateUpdate");
			Coroutines.Resume(true);
			Lifecycle.ProcessDestroyQueue();
			Time.Advance();
		}

		public static void SendApplicationPause(bool paused)
		{
			Lifecycle.Broadcast("OnApplicationPause", paused);
		}

		public static void SendApplicationQuit()
		{
			Lifecycle.Broadcast("OnApplicationQuit", null);
		}

		public static T AddSceneComponent<T>(GameObject go) where T : Component
		{
			return (T)AddSceneComponent(go, typeof(T));
		}

		public static Component AddSceneComponent(GameObject go, Type type)
		{
			return Lifecycle.AddComponent(go, type, c => SerializedFields.Fill(c, SerializedFields.DefaultDepth));
		}

		public static void RegisterClipEvent(string boolOrState, float seconds, string function, bool stateNameArgument)
		{
			Animator.RegisterClipEvent(boolOrState, seconds, function, animated => stateNameArgument ? boolOrState : null);
		}

		public static void RegisterClipEvent(string state, float seconds, string function, Func<GameObject, object> argumentOf)
		{
			Animator.RegisterClipEvent(state, seconds, function, argumentOf);
		}

		public static void RegisterClipEvent(string intParameter, int value, float seconds, string function)
		{
			Animator.RegisterClipEvent(intParameter + "=" + value, seconds, function, animated => value);
		}

		public static void RegisterDefaultState(Type owner, string state)
		{
			Animator.RegisterDefaultState(owner, state);
		}

		public static void FillSerializedFields(Component c)
		{
			SerializedFields.Fill(c, SerializedFields.DefaultDepth);
		}

		// The scene leaves this field of the type empty in every object and prefab: Fill gives it no placeholder.
		public static void LeaveEmpty(Type type, string field)
		{
			SerializedFields.LeftEmpty.Add(type.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic));
		}
	}
}
