// Stand-in for the Umeng analytics SDK (a plain stand-in: the service is not rebuilt). Each call
// is recorded in Calls and, with logging on, printed as one line.
using System.Collections.Generic;

namespace Umeng
{
	public class Analytics
	{
		public static string AppKey { get; private set; }
		public static string ChannelId { get; private set; }
		public static readonly List<string> Calls = new List<string>();
		static bool logEnabled;

		protected static void Record(string call)
		{
			Calls.Add(call);
			if (logEnabled) System.Console.WriteLine("umeng " + call);
		}

		public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
		{
			AppKey = appKey;
			ChannelId = channelId;
			Record("start " + appKey + " " + channelId);
		}

		public static void SetLogEnabled(bool value) { logEnabled = value; Record("log " + value); }
		public static void onResume(string appKey, string channelId) { Record("resume " + appKey + " " + channelId); }
		public static void onPause() { Record("pause"); }
		public static void onKillProcess() { Record("kill"); }
	}

	public class GA : Analytics
	{
		public static void StartLevel(string level) { Record("startLevel " + level); }
		public static void FinishLevel(string level) { Record("finishLevel " + level); }
	}
}
