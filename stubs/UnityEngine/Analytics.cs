// Stand-in for UnityEngine.Analytics (not the real engine): CustomEvent writes the event and its parameters as one line to standard output.
using System;
using System.Collections.Generic;

namespace UnityEngine.Analytics {
	public enum AnalyticsResult { Ok }

	public static class Analytics {
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			List<string> parts = new List<string>();
			if (eventData != null) foreach (KeyValuePair<string, object> kv in eventData) parts.Add(kv.Key + "=" + kv.Value);
			Console.WriteLine("Analytics: " + customEventName + " {" + string.Join(", ", parts) + "}");
			return AnalyticsResult.Ok;
		}
	}
}
