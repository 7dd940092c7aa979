// Stands in for OneSignal push: the set-up calls are recorded; no notification arrives.
using System.Collections.Generic;

public class OneSignal
{
	public enum OSInFocusDisplayOption { Notification }

	public delegate void NotificationOpened(OSNotificationOpenedResult result);

	// Every call made, e.g. "StartInit <appId>", "EndInit".
	public static readonly List<string> Calls = new List<string>();

	public static OSInFocusDisplayOption inFocusDisplayType { get; set; }

	public static UnityBuilder StartInit(string appId, string googleProjectNumber = null)
	{
		Calls.Add("StartInit " + appId);
		return new UnityBuilder();
	}

	public class UnityBuilder
	{
		public UnityBuilder HandleNotificationOpened(NotificationOpened handler)
		{
			Calls.Add("HandleNotificationOpened");
			return this;
		}

		public void EndInit() { Calls.Add("EndInit"); }
	}
}

public class OSNotificationOpenedResult
{
}
