// Stand-in for the GameAnalytics SDK: it logs what it is given; nothing is sent.
using UnityEngine;

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		public static void Initialize() { Debug.Log("GameAnalytics: initialized (stand-in, nothing is sent)"); }
		public static void NewDesignEvent(string eventName) { Debug.Log("GameAnalytics: design event " + eventName); }
	}
}
