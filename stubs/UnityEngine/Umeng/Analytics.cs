// Stand-in for the Umeng analytics SDK's Umeng.Analytics: no network, every call is recorded in order
// in Calls (one line each: the call's name, then its arguments) for the host and the tests to read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Umeng
{
	public class Analytics
	{
		public static readonly List<string> Calls = new List<string>();

		public static string AppKey { get; private set; }
		public static string ChannelId { get; private set; }

		protected static void Record(params object[] parts)
		{
			lock (Calls)
				Calls.Add(string.Join(" ", parts.Select(p => Convert.ToString(p, CultureInfo.InvariantCulture))));
		}

		public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
		{
			AppKey = appKey;
			ChannelId = channelId;
			Record("Start", appKey, channelId);
		}

		public static void onResume(string appKey, string channelId) { Record("onResume", appKey, channelId); }
		public static void onPause() { Record("onPause"); }
		public static void onKillProcess() { Record("onKillProcess"); }

		public static void Event(string eventId) { Record("Event", eventId); }
		public static void Event(string eventId, string label) { Record("Event", eventId, label); }
		public static void Event(string eventId, Dictionary<string, string> attributes) { Record("Event", eventId, Text(attributes)); }
		public static void Event(string eventId, Dictionary<string, string> attributes, int value) { Record("Event", eventId, Text(attributes), value); }

		static string Text(Dictionary<string, string> attributes)
		{
			return "{" + string.Join(",", attributes.Select(a => a.Key + "=" + a.Value)) + "}";
		}
	}
}
