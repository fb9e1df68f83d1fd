// Stand-in for the GameAnalytics SDK: GameAnalytics, which records design events.
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        /// <summary>Every design event sent, in order, for the host to print.</summary>
        public static readonly List<string> Events = new List<string>();

        public static void NewDesignEvent(string eventName)
        {
            Events.Add(eventName);
        }
    }
}
