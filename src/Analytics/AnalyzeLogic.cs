/// <summary>
/// Sends one analytics event as given.
/// </summary>
public static class AnalyzeLogic
{
    public static void LogEvent(string category, string action, string label)
    {
        UserAttribute._instance.LogEvent(HwAnalyticEventType.basic, category, action, label);
    }
}
