// Stand-in for the GameAnalytics SDK: records each event in Events and prints it.
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		/// <summary>
		/// Every event sent, as "severity: message", in order.
		/// </summary>
		public static List<string> Events = new List<string>();

		public static void NewErrorEvent(GAErrorSeverity severity, string message)
		{
			string entry = severity + ": " + message;
			Events.Add(entry);
			Debug.Log("GameAnalytics error event " + entry);
		}
	}
}
