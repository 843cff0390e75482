/// <summary>
/// The play flow steps ("k", "l", "o", "va", ...), each sent as one analytics event.
/// </summary>
public class FlowAnalytics
{
    public static FlowAnalytics Instance = new FlowAnalytics();

    public void GA_EVENT_GAME_FLOW(string step)
    {
        UserAttribute._instance.LogEvent(HwAnalyticEventType.basic, "FlowAnalytics", step);
    }
}
