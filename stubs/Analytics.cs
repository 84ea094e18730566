// Stand-in for the analytics service: prints each event it is handed.
using System;

public static class AnalyticsTracker
{
    public static void LogEvent(string category, string action, string label)
    {
        Console.WriteLine("[Analytics] " + category + " | " + action + " | " + label);
    }
}
