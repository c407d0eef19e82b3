// Stand-in for the GameAnalytics SDK: design events are kept in a list instead of being sent.
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static readonly List<(string name, float? value)> Events = new List<(string name, float? value)>();

        public static void NewDesignEvent(string eventName)
        {
            Events.Add((eventName, null));
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Events.Add((eventName, eventValue));
        }

        internal static void ResetStandIn()
        {
            Events.Clear();
        }
    }
}
