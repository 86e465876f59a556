// Stand-in for Firebase Analytics: records each logged event in Events and prints it.
using System.Collections.Generic;
using UnityEngine;

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		/// <summary>
		/// Every event logged, as "name" or "name parameter=value", in order.
		/// </summary>
		public static List<string> Events = new List<string>();

		public static void LogEvent(string name)
		{
			Record(name);
		}

		public static void LogEvent(string name, string parameterName, string parameterValue)
		{
			Record(name + " " + parameterName + "=" + parameterValue);
		}

		private static void Record(string entry)
		{
			Events.Add(entry);
			Debug.Log("FirebaseAnalytics event " + entry);
		}
	}
}
