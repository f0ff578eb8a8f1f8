// Stand-in for the GameAnalytics service, not the service itself: it sends nothing and says what was asked.
using System;

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		public static void Initialize() => Console.WriteLine("GameAnalytics: Initialize");
		public static void StartSession() => Console.WriteLine("GameAnalytics: StartSession");
		public static void EndSession() => Console.WriteLine("GameAnalytics: EndSession");
	}
}
