// Stand-in for Unity Analytics: each custom event prints "analytics: <name> key=value ...".
using System;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, System.Collections.Generic.IDictionary<string, object> eventData)
        {
            string line = "analytics: " + customEventName;
            foreach (var pair in eventData) line += " " + pair.Key + "=" + pair.Value;
            Console.WriteLine(line);
            // Always Ok in this stub, unlike Unity, which can report failures such as
            // TooManyItems.
            return AnalyticsResult.Ok;
        }
    }
}
