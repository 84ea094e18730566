/// <summary>
/// Hands each analytics event (category, action, label) to the analytics service.
/// </summary>
public class AnalyticsCtrl
{
    public static void PostEvent(string category, string action, string label)
    {
        AnalyticsTracker.LogEvent(category, action, label);
    }
}
