// Stand-in for Unity's Instantiate: clones a GameObject tree with its components. Like Unity, the clone gets
// the serialized fields (public or [SerializeField], not [NonSerialized]) of project components and all state of
// the engine's own components; other fields keep their initial values. Copies are shallow, except that arrays
// and lists are new, and references to objects inside the cloned tree point at their clones.
// Stand-in behaviour: the clone of a placeholder prefab is a placeholder too (GetComponent<T>() adds a T)
// and its components get their null serialized fields filled (SerializedFields).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class ObjectCloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3 position, Quaternion rotation, bool setPose)
		{
			if (original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject srcRoot = original as GameObject;
			if (srcRoot == null && original is Component)
			{
				srcRoot = ((Component)original).gameObject;
			}
			if (srcRoot == null)
			{
				return CloneAsset(original);
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> sources = new List<Component>();
			Lifecycle.BeginDefer();
			GameObject root;
			try
			{
				root = CloneTree(srcRoot, map, sources);
				root.name = srcRoot.name + "(Clone)";
				root.placeholder_ = srcRoot.placeholder_;
				foreach (Component src in sources)
				{
					CopyFields(src, (Component)map[src], map);
				}
				Transform t = root.transform;
				Vector3 worldPos = setPose ? position : srcRoot.transform.position;
				Quaternion worldRot = setPose ? rotation : srcRoot.transform.rotation;
				if (parent != null)
				{
					t.parent_ = parent;
					parent.children_.Add(t);
				}
				if (worldSpace || parent == null)
				{
					t.position = worldPos;
					t.rotation = worldRot;
				}
				if (root.placeholder_)
				{
					foreach (Component src in sources)
					{
						SerializedFields.Fill((Component)map[src], SerializedFields.DefaultDepth);
					}
				}
				foreach (Component src in sources)
				{
					Lifecycle.QueueActivation((Component)map[src]);
				}
			}
			finally
			{
				Lifecycle.EndDefer();
			}
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<Component> sources)
		{
			GameObject go = new GameObject(src.name);
			go.activeSelf_ = src.activeSelf_;
			go.tag = src.tag;
			map[src] = go;
			if (src.transform is RectTransform)
			{
				Lifecycle.AddComponent(go, typeof(RectTransform), null);
			}
			map[src.transform] = go.transform;
			sources.Add(src.transform);
			foreach (Component c in src.components_)
			{
				if (c is Transform || c.destroyed_)
				{
					continue;
				}
				Component copy = Lifecycle.NewComponent(c.GetType());
				Lifecycle.Attach(go, copy);
				map[c] = copy;
				sources.Add(c);
			}
			foreach (Transform child in src.transform.children_)
			{
				GameObject childCopy = CloneTree(child.gameObject, map, sources);
				childCopy.transform.parent_ = go.transform;
				go.transform.children_.Add(childCopy.transform);
			}
			return go;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			Behaviour b = src as Behaviour;
			if (b != null)
			{
				((Behaviour)dst).enabled_ = b.enabled_;
			}
			for (Type t = src.GetType(); t != null && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour))
				{
					break;
				}
				bool engineType = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (engineType && (f.Name == "parent_" || f.Name == "children_"))
					{
						continue;
					}
					if (!engineType && !SerializedFields.IsSerialized(f))
					{
						continue;
					}
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : value;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(Remap(array.GetValue(i), map), i);
				}
				return copy;
			}
			if (value != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value)
				{
					list.Add(Remap(item, map));
				}
				return list;
			}
			return value;
		}

		// Assets (Sprite, Material, ...): a new instance with the same field values.
		static Object CloneAsset(Object original)
		{
			Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
			for (Type t = original.GetType(); t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					f.SetValue(copy, f.GetValue(original));
				}
			}
			copy.name = original.name + "(Clone)";
			return copy;
		}
	}
}
