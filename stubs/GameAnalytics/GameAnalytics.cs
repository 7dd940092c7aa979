// Stands in for GameAnalytics (GameAnalyticsSDK): design events are recorded, nothing is sent.
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
	public class GameAnalytics
	{
		// Every design event, with its value when one was given.
		public static readonly List<KeyValuePair<string, float?>> DesignEvents = new List<KeyValuePair<string, float?>>();

		public static void NewDesignEvent(string eventName) { DesignEvents.Add(new KeyValuePair<string, float?>(eventName, null)); }

		public static void NewDesignEvent(string eventName, float eventValue) { DesignEvents.Add(new KeyValuePair<string, float?>(eventName, eventValue)); }
	}
}
