// Stand-in for UnityEngine.Component: a part of a GameObject; forwards lookups to its GameObject.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject gameObject_;
		// Life-cycle bookkeeping (see Lifecycle).
		internal bool awoken_;
		internal bool enableCalled_;
		internal bool started_;

		public GameObject gameObject
		{
			get { return gameObject_; }
		}

		public Transform transform
		{
			get { return gameObject_.transform; }
		}

		internal override string GetName()
		{
			return gameObject_.name;
		}

		internal override void SetName(string value)
		{
			gameObject_.name = value;
		}

		/// <summary>
		/// There is no CompareTag here, unlike Unity's Component.
		/// </summary>
		public string tag
		{
			get { return gameObject_.tag; }
			set { gameObject_.tag = value; }
		}

		public Component GetComponent(Type type)
		{
			return gameObject_.GetComponent(type);
		}

		public T GetComponent<T>()
		{
			return gameObject_.GetComponent<T>();
		}

		public Component[] GetComponents(Type type)
		{
			return gameObject_.GetComponents(type);
		}

		public T[] GetComponents<T>()
		{
			return gameObject_.GetComponents<T>();
		}

		public Component GetComponentInChildren(Type type)
		{
			return gameObject_.GetComponentInChildren(type);
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject_.GetComponentInChildren<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return gameObject_.GetComponentInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject_.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return gameObject_.GetComponentsInChildren<T>(includeInactive);
		}

		public Component GetComponentInParent(Type type)
		{
			return gameObject_.GetComponentInParent(type);
		}

		public T GetComponentInParent<T>()
		{
			return gameObject_.GetComponentInParent<T>();
		}

		/// <summary>
		/// There are only these three overloads here; Unity also has SendMessage(name, options),
		/// SendMessageUpwards and BroadcastMessage.
		/// </summary>
		public void SendMessage(string methodName)
		{
			gameObject_.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			gameObject_.SendMessage(methodName, value);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			gameObject_.SendMessage(methodName, value, options);
		}
	}
}
