// Stand-in for UnityEngine.PlayerPrefs: key/value pairs kept in <persistentDataPath>/PlayerPrefs.txt,
// loaded on first use and written by Save and by every Set.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		// Each value is stored with its kind: 'i' int, 's' string.
		static Dictionary<string, KeyValuePair<char, string>> values_;

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		internal static void ResetCache()
		{
			values_ = null;
		}

		static Dictionary<string, KeyValuePair<char, string>> Values
		{
			get
			{
				if (values_ == null)
				{
					values_ = new Dictionary<string, KeyValuePair<char, string>>();
					if (File.Exists(FilePath))
					{
						foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
						{
							string[] parts = line.Split('\t');
							if (parts.Length == 3 && parts[0].Length == 1)
							{
								values_[Unescape(parts[1])] = new KeyValuePair<char, string>(parts[0][0], Unescape(parts[2]));
							}
						}
					}
				}
				return values_;
			}
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					i++;
					char c = s[i];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else
				{
					sb.Append(s[i]);
				}
			}
			return sb.ToString();
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, KeyValuePair<char, string>> e in Values)
			{
				sb.Append(e.Value.Key).Append('\t').Append(Escape(e.Key)).Append('\t').Append(Escape(e.Value.Value)).Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
		}

		static void Set(string key, char kind, string value)
		{
			Values[key] = new KeyValuePair<char, string>(kind, value);
			// Unity writes only on Save or on quitting; here each Set rewrites the whole file.
			Save();
		}

		static bool TryGet(string key, char kind, out string value)
		{
			KeyValuePair<char, string> v;
			if (Values.TryGetValue(key, out v) && v.Key == kind)
			{
				value = v.Value;
				return true;
			}
			value = null;
			return false;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			string v;
			return TryGet(key, 'i', out v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Set(key, 's', value ?? "");
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			string v;
			return TryGet(key, 's', out v) ? v : defaultValue;
		}
	}
}
