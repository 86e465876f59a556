// Stand-in for UnityEngine.Resources: a TextAsset comes from <Application.dataPath>/Resources/<path>.json|.txt|.bytes
// (null when absent, as in Unity). Any other asset type (Sprite, AudioClip, RuntimeAnimatorController, prefab
// GameObject, ...) is art that isn't here: a blank placeholder named after the path. Stand-in behaviour: a
// placeholder prefab answers GetComponent<T>() by adding a T, and so do its clones (see ObjectCloner).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] TextExtensions = { ".json", ".txt", ".bytes" };

		public static Object Load(string path)
		{
			return LoadText(path);
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance == typeof(TextAsset) || systemTypeInstance == typeof(Object))
			{
				return LoadText(path);
			}
			if (systemTypeInstance == typeof(GameObject))
			{
				GameObject prefab = new GameObject(Path.GetFileName(path), true);
				prefab.placeholder_ = true;
				return prefab;
			}
			Type concrete = systemTypeInstance == typeof(Texture) ? typeof(Texture2D) : systemTypeInstance;
			if (typeof(Component).IsAssignableFrom(concrete) || concrete.IsAbstract)
			{
				return null;
			}
			Object asset = (Object)Activator.CreateInstance(concrete, true);
			asset.name = Path.GetFileName(path);
			return asset;
		}

		static TextAsset LoadText(string path)
		{
			string basePath = Path.Combine(Path.Combine(Application.dataPath, "Resources"), path);
			foreach (string ext in TextExtensions)
			{
				if (File.Exists(basePath + ext))
				{
					TextAsset asset = new TextAsset(File.ReadAllBytes(basePath + ext));
					asset.name = Path.GetFileName(path);
					return asset;
				}
			}
			return null;
		}
	}
}
