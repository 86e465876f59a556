// Stand-in for Unity's native object registry and message dispatch: keeps the scene's objects and calls
// Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy the way Unity orders them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Lifecycle
	{
		static readonly List<GameObject> objects_ = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours_ = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue_ = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods_ = new Dictionary<string, MethodInfo>();
		// While > 0 (scene building, Instantiate), Awake/OnEnable wait until the whole batch exists.
		static int deferDepth_;
		static readonly List<Component> deferred_ = new List<Component>();

		// Forgets every object; they compare equal to null afterwards. No messages are sent.
		internal static void Reset()
		{
			foreach (GameObject go in objects_)
			{
				foreach (Component c in go.components_)
				{
					c.destroyed_ = true;
				}
				go.destroyed_ = true;
			}
			objects_.Clear();
			behaviours_.Clear();
			destroyQueue_.Clear();
			deferred_.Clear();
			deferDepth_ = 0;
		}

		internal static void Register(GameObject go)
		{
			objects_.Add(go);
		}

		internal static List<GameObject> SceneObjects()
		{
			return new List<GameObject>(objects_);
		}

		internal static List<MonoBehaviour> Behaviours()
		{
			return new List<MonoBehaviour>(behaviours_);
		}

		internal static List<Object> FindAll(Type type, bool includeInactive)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in objects_)
			{
				if (go.destroyed_ || (!includeInactive && !go.activeInHierarchy))
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					found.Add(go);
				}
				foreach (Component c in go.components_)
				{
					if (!c.destroyed_ && type.IsInstanceOfType(c))
					{
						found.Add(c);
					}
				}
			}
			return found;
		}

		// ---- Adding components

		// Unity makes a component without calling a constructor that takes arguments; a class that has only such
		// constructors is made without running one.
		internal static Component NewComponent(Type type)
		{
			if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				return (Component)Activator.CreateInstance(type, true);
			}
			return (Component)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(type);
		}


		internal static Component AddComponent(GameObject go, Type type, Action<Component> beforeAwake)
		{
			// Adding to a destroyed object quietly gives null here, where Unity throws a
			// MissingReferenceException.
			if (go.destroyed_)
			{
				return null;
			}
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(go.transform is RectTransform))
				{
					ReplaceTransform(go);
				}
				return go.transform;
			}
			foreach (object a in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				RequireComponent req = (RequireComponent)a;
				foreach (Type needed in new Type[] { req.m_Type0, req.m_Type1, req.m_Type2 })
				{
					if (needed != null && go.GetComponentNoAdd(needed) == null)
					{
						AddComponent(go, needed, null);
					}
				}
			}
			Component c = NewComponent(type);
			c.gameObject_ = go;
			go.components_.Add(c);
			if (c is MonoBehaviour)
			{
				behaviours_.Add((MonoBehaviour)c);
			}
			if (beforeAwake != null)
			{
				beforeAwake(c);
			}
			if (go.activeInHierarchy && !go.isAsset_)
			{
				Activate(c);
			}
			return c;
		}

		// A component made by Instantiate: attached without life cycle; QueueActivation follows once all fields are set.
		internal static void Attach(GameObject go, Component c)
		{
			c.gameObject_ = go;
			go.components_.Add(c);
			if (c is MonoBehaviour)
			{
				behaviours_.Add((MonoBehaviour)c);
			}
		}

		internal static void QueueActivation(Component c)
		{
			if (!c.gameObject_.isAsset_ && c.gameObject_.activeInHierarchy)
			{
				Activate(c);
			}
		}

		static void ReplaceTransform(GameObject go)
		{
			Transform old = go.transform;
			RectTransform rt = new RectTransform();
			rt.gameObject_ = go;
			rt.CopyStateFrom(old);
			rt.parent_ = old.parent_;
			rt.children_ = old.children_;
			foreach (Transform child in rt.children_)
			{
				child.parent_ = rt;
			}
			if (old.parent_ != null)
			{
				int i = old.parent_.children_.IndexOf(old);
				old.parent_.children_[i] = rt;
			}
			old.destroyed_ = true;
			go.components_[0] = rt;
		}

		// ---- Awake / OnEnable / OnDisable

		internal static void BeginDefer()
		{
			deferDepth_++;
		}

		internal static void EndDefer()
		{
			deferDepth_--;
			if (deferDepth_ > 0)
			{
				return;
			}
			List<Component> batch = new List<Component>(deferred_);
			deferred_.Clear();
			foreach (Component c in batch)
			{
				if (!c.destroyed_ && c.gameObject_.activeInHierarchy)
				{
					Activate(c);
				}
			}
		}

		// Awake once, then OnEnable if enabled; called when the component is (or becomes) active in the scene.
		static void Activate(Component c)
		{
			if (deferDepth_ > 0)
			{
				deferred_.Add(c);
				return;
			}
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null)
			{
				c.awoken_ = true;
				return;
			}
			if (!mb.awoken_)
			{
				mb.awoken_ = true;
				Call(mb, "Awake");
			}
			if (mb.enabled_ && !mb.enableCalled_ && !mb.destroyed_ && mb.gameObject_.activeInHierarchy)
			{
				mb.enableCalled_ = true;
				Call(mb, "OnEnable");
			}
		}

		static void Deactivate(Component c, bool stopCoroutines)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null)
			{
				return;
			}
			if (mb.enableCalled_)
			{
				mb.enableCalled_ = false;
				Call(mb, "OnDisable");
			}
			if (stopCoroutines)
			{
				Coroutines.StopAll(mb);
			}
		}

		internal static void ActivationChanged(GameObject root, bool nowActive)
		{
			if (root.isAsset_)
			{
				return;
			}
			List<GameObject> affected = new List<GameObject>();
			CollectActiveChain(root, affected);
			foreach (GameObject go in affected)
			{
				foreach (Component c in go.components_.ToArray())
				{
					if (c.destroyed_)
					{
						continue;
					}
					if (nowActive)
					{
						if (go.activeInHierarchy)
						{
							Activate(c);
						}
					}
					else
					{
						Deactivate(c, true);
					}
				}
			}
		}

		// The root and every descendant reached through objects whose activeSelf is true.
		static void CollectActiveChain(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform.children_.ToArray())
			{
				if (child.gameObject.activeSelf_)
				{
					CollectActiveChain(child.gameObject, list);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.gameObject_ == null || b.gameObject_.isAsset_ || !b.gameObject_.activeInHierarchy || b.destroyed_)
			{
				return;
			}
			if (b.enabled_)
			{
				Activate(b);
			}
			else
			{
				Deactivate(b, false);
			}
		}

		// ---- Frame phases

		internal static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour mb in Behaviours())
				{
					if (!mb.started_ && mb.awoken_ && mb.isActiveAndEnabled)
					{
						mb.started_ = true;
						any = true;
						object r = Call(mb, "Start");
						if (r is System.Collections.IEnumerator && mb.isActiveAndEnabled)
						{
							mb.StartCoroutine((System.Collections.IEnumerator)r);
						}
					}
				}
			}
		}

		internal static void RunMessage(string message)
		{
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.started_ && mb.isActiveAndEnabled)
				{
					Call(mb, message);
				}
			}
		}

		// Application messages go to every live behaviour of the scene whose object is active.
		internal static void Broadcast(string message, object arg)
		{
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (!mb.destroyed_ && mb.gameObject_.activeInHierarchy)
				{
					SendMessageTo(mb, message, arg);
				}
			}
		}

		// ---- Reflection: messages are found on public and private methods, the most derived first.

		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			string key = type.FullName + ":" + name + ":" + argCount;
			MethodInfo found;
			if (methods_.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == argCount && !m.ContainsGenericParameters)
					{
						found = m;
						break;
					}
				}
				if (found != null)
				{
					break;
				}
			}
			methods_[key] = found;
			return found;
		}

		internal static object Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 0);
			if (m == null)
			{
				return null;
			}
			return Invoke(mb, m, new object[0]);
		}

		internal static bool SendMessageTo(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 1);
			if (m != null)
			{
				Invoke(mb, m, new object[] { arg });
				return true;
			}
			m = FindMethod(mb.GetType(), name, 0);
			if (m != null)
			{
				Invoke(mb, m, new object[0]);
				return true;
			}
			return false;
		}

		// An exception in a message is logged and the frame goes on, as in Unity.
		internal static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(m.IsStatic ? null : mb, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
		}

		// ---- Destruction

		internal static void QueueDestroy(Object obj, float delay)
		{
			destroyQueue_.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void ProcessDestroyQueue()
		{
			List<KeyValuePair<Object, float>> due = new List<KeyValuePair<Object, float>>();
			for (int i = 0; i < destroyQueue_.Count; i++)
			{
				if (destroyQueue_[i].Value <= Time.time)
				{
					due.Add(destroyQueue_[i]);
					destroyQueue_.RemoveAt(i);
					i--;
				}
			}
			foreach (KeyValuePair<Object, float> entry in due)
			{
				DestroyNow(entry.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null)
			{
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (go.transform.parent_ != null)
				{
					go.transform.parent_.children_.Remove(go.transform);
					go.transform.parent_ = null;
				}
				DestroyTree(go);
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				if (c is Transform)
				{
					Debug.LogError("Can't destroy Transform component of '" + c.name + "'.");
					return;
				}
				DestroyComponent(c);
				c.gameObject_.components_.Remove(c);
				return;
			}
			obj.destroyed_ = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.children_.ToArray())
			{
				DestroyTree(child.gameObject);
			}
			foreach (Component c in go.components_.ToArray())
			{
				DestroyComponent(c);
			}
			go.destroyed_ = true;
			objects_.Remove(go);
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed_)
			{
				return;
			}
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				Deactivate(mb, true);
				Invokes.Cancel(mb, null);
				if (mb.awoken_)
				{
					Call(mb, "OnDestroy");
				}
				behaviours_.Remove(mb);
			}
			c.destroyed_ = true;
		}

		// Scene switch: every root object not kept by DontDestroyOnLoad goes at once.
		internal static void DestroySceneObjects()
		{
			foreach (GameObject go in SceneObjects())
			{
				if (!go.destroyed_ && go.transform.parent_ == null && !go.dontDestroyOnLoad_)
				{
					DestroyNow(go);
				}
			}
			destroyQueue_.RemoveAll(e => e.Key == null);
		}
	}
}
