/// <summary>
/// Shop, purchase and ad analytics: each call sends one event (category "GA_Ctrl", action the method's
/// name, label its arguments joined by "_").
/// </summary>
public static class GA_Ctrl
{
    /// <summary>
    /// A bool label goes through ToString, so it arrives as "True" or "False".
    /// </summary>
    public static void BuyGift(bool success) => Send("BuyGift", success);
    public static void clickcoin() => Send("clickcoin");
    public static void clickgem() => Send("clickgem");
    public static void clickstore() => Send("clickstore");
    public static void freeVideoForTank(int tankId) => Send("freeVideoForTank", tankId);
    /// <summary>
    /// The label joins the id and the result, so GoodsClick("g1", true) sends the label "g1_True".
    /// </summary>
    public static void GoodsClick(string id, bool success) => Send("GoodsClick", id + "_" + success);
    public static void ShareCount(bool success) => Send("ShareCount", success);
    public static void StoreGem() => Send("StoreGem");
    public static void StoreGold() => Send("StoreGold");
    public static void unlocktank(int tankId, bool success) => Send("unlocktank", tankId + "_" + success);
    public static void VideofreeCoin(string kind, bool success, string source) => Send("VideofreeCoin", kind + "_" + success + "_" + source);

    /// <summary>
    /// The methods that take no argument leave label null, which sends an empty label instead of
    /// calling ToString on null. Any other value is sent as its ToString text, so 1001 becomes
    /// "1001".
    /// </summary>
    static void Send(string action, object label = null)
    {
        UserAttribute._instance.LogEvent(HwAnalyticEventType.basic, "GA_Ctrl", action, label == null ? "" : label.ToString());
    }
}
