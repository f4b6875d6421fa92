// Stand-in for the OneSignal push SDK: the init is printed; no notification ever arrives.
using System.Collections.Generic;
using UnityEngine;

public class OneSignal
{
	public delegate void NotificationReceived(OSNotification notification);
	public delegate void NotificationOpened(OSNotificationOpenedResult result);

	public class UnityBuilder
	{
		internal string appID;

		/// <summary>
		/// Both handler delegates are dropped, so neither is ever called, unlike the SDK, which
		/// calls them on push events.
		/// </summary>
		public UnityBuilder HandleNotificationReceived(NotificationReceived inNotificationReceivedDelegate) { return this; }
		public UnityBuilder HandleNotificationOpened(NotificationOpened inNotificationOpenedDelegate) { return this; }
		public void EndInit() { Debug.Log("OneSignal init: " + appID); }
	}

	public static UnityBuilder StartInit(string appID, string googleProjectNumber = null)
	{
		return new UnityBuilder { appID = appID };
	}
}

public class OSNotification
{
	public OSNotificationPayload payload;
}

public class OSNotificationPayload
{
	public string body;
	public Dictionary<string, string> additionalData;
}

public class OSNotificationAction
{
	public string actionID;
}

public class OSNotificationOpenedResult
{
	public OSNotificationAction action;
	public OSNotification notification;
}
