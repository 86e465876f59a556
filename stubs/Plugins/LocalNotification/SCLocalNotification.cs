// Stand-in for the device's local notification service, which the game (SCNotificationManager) hands its reminders to:
// scheduled notifications are kept in a static in-memory list and printed with Debug.Log, and cancelling or clearing
// removes them from that list.
using System.Collections.Generic;
using UnityEngine;

public class SCLocalNotification
{
	/// <summary>
	/// One scheduled notification as it was handed over.
	/// </summary>
	public class ScheduledNotification
	{
		public int id;
		public long delaySeconds;
		public string title;
		public string message;
		public Color32 bgColor;
		public bool sound;
		public bool vibrate;
		public bool lights;
		public string bigIcon;
	}

	static List<ScheduledNotification> scheduledNotifications = new List<ScheduledNotification>();

	public static List<ScheduledNotification> getScheduledNotifications()
	{
		return scheduledNotifications;
	}

	/// <summary>
	/// Schedules a notification to fire after delaySeconds. A notification with the same id
	/// replaces the earlier one, as the device service does.
	/// </summary>
	public static void SendNotification(int id, long delaySeconds, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon)
	{
		CancelNotification(id);

		ScheduledNotification notification = new ScheduledNotification();
		notification.id = id;
		notification.delaySeconds = delaySeconds;
		notification.title = title;
		notification.message = message;
		notification.bgColor = bgColor;
		notification.sound = sound;
		notification.vibrate = vibrate;
		notification.lights = lights;
		notification.bigIcon = bigIcon;
		scheduledNotifications.Add(notification);

		Debug.Log("Local notification " + id + " scheduled in " + delaySeconds + " s: " + title + " - " + message);
	}

	public static void CancelNotification(int id)
	{
		int removed = scheduledNotifications.RemoveAll(n => n.id == id);
		if (removed > 0)
		{
			Debug.Log("Local notification " + id + " cancelled");
		}
	}

	public static void ClearNotifications()
	{
		scheduledNotifications.Clear();
		Debug.Log("Local notifications cleared");
	}
}
