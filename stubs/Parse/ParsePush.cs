// Stands in for Parse push (Parse.ParsePush): handlers may subscribe; no notification arrives.
using System;

namespace Parse
{
	public static class ParsePush
	{
		public static event EventHandler<ParsePushNotificationEventArgs> ParsePushNotificationReceived;
	}

	public class ParsePushNotificationEventArgs : EventArgs
	{
		public string StringPayload { get; set; }
	}
}
