// Stand-in for Simple Android Notifications: scheduled notifications are printed with their delay and kept in a list.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
	public enum NotificationIcon { Heart }

	public class NotificationParams
	{
		public int Id;
		public TimeSpan Delay;
		public string Title, Message, Ticker, LargeIcon;
		public bool Sound, Vibrate, Light;
		public NotificationIcon SmallIcon;
		public Color SmallIconColor;
	}

	public static class NotificationManager
	{
		public static readonly List<NotificationParams> Scheduled = new List<NotificationParams>();

		/// <summary>
		/// Nothing is posted to the device. The params are only logged and kept in Scheduled, and
		/// they never fire.
		/// </summary>
		public static void SendCustom(NotificationParams notificationParams)
		{
			Scheduled.Add(notificationParams);
			Debug.Log("Notification in " + notificationParams.Delay + ": " + notificationParams.Title + " - " + notificationParams.Message);
		}

		public static void CancelAll()
		{
			Scheduled.Clear();
			Debug.Log("Notifications cancelled");
		}
	}
}
