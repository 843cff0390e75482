/*
 * Keeps per-launch analytics state in memory and turns each GA_ call into a single UserAttribute
 * event through Send. CheckDay is the only member that touches storage: it reads the previous
 * start day from ES2, then overwrites it with today. SetRevive and UpdateStartGameTime share
 * isRevive, so a round's revive flag lasts from one UpdateStartGameTime to the next. Apart from
 * the saved day, nothing here outlives the instance.
 */
using System;

/// <summary>
/// The game's analytics state (ad ids, revive, plays, start day) and its GA_ events: each GA_ method
/// sends one event (category "GameAnalysticCtrl", action the method's name, label its arguments joined by "_").
/// </summary>
public class GameAnalysticCtrl : Singleton<GameAnalysticCtrl>
{
    /// <summary>
    /// ES2 key whose value is the last start day as a yyyy-MM-dd string, written only by CheckDay.
    /// </summary>
    const string lastStartDayKey = "lastStartDayGameAnalysticCtrl";

    public int videoId;
    public int interId;
    /// <summary>
    /// True from SetRevive until the next UpdateStartGameTime, so it tells whether the current
    /// round has been revived.
    /// </summary>
    public bool isRevive;
    public bool isSecondDay;
    /// <summary>
    /// Counted in memory only; this class never saves it, so it starts again at 0 with each new
    /// instance.
    /// </summary>
    public int playTimes;
    /// <summary>
    /// The initializer stamps the instance's creation time, so the field holds a usable time even
    /// before the first UpdateStartGameTime.
    /// </summary>
    public DateTime startGameTime = DateTime.Now;

    /// <summary>
    /// Private, so outside code cannot write new GameAnalysticCtrl().
    /// </summary>
    private GameAnalysticCtrl() { }

    /// <summary>
    /// At the start, before TaskMgr.Init(): isSecondDay is true when today is not the last saved start day.
    /// </summary>
    public void CheckDay()
    {
        string today = DateTime.Now.ToString("yyyy-MM-dd");
        // With day D saved and today D, this gives false; today D+1 gives true; with no key yet
        // (first launch) it gives false. Any differing string counts, so a clock set back also
        // gives true.
        isSecondDay = ES2.Exists(lastStartDayKey) && ES2.Load<string>(lastStartDayKey) != today;
        // Saved after the comparison: saving first would make every check compare today with
        // itself and always give false. A second call on the same day gives false.
        ES2.Save(today, lastStartDayKey);
    }

    public void SetRevive()
    {
        isRevive = true;
    }

    public void AddPlayTimes()
    {
        playTimes++;
    }

    /// <summary>
    /// A new round starts: its start time is now and it has not been revived yet.
    /// </summary>
    public void UpdateStartGameTime()
    {
        startGameTime = DateTime.Now;
        isRevive = false;
    }

    public void GA_CoinBufferVedioWatch() => Send("GA_CoinBufferVedioWatch");
    public void GA_CoinBufferVideoloaded(bool loaded) => Send("GA_CoinBufferVideoloaded", loaded);
    public void GA_DemoVideoloaded(bool loaded) => Send("GA_DemoVideoloaded", loaded);
    public void GA_DemoVideoWatch(int tankId) => Send("GA_DemoVideoWatch", tankId);
    public void GA_EndlessTimeRevive(int killCount) => Send("GA_EndlessTimeRevive", killCount);
    public void GA_EndlseeTime(int killCount) => Send("GA_EndlseeTime", killCount);
    public void GA_ExpBufferVedioWatch() => Send("GA_ExpBufferVedioWatch");
    public void GA_ExpBufferVideoloaded(bool loaded) => Send("GA_ExpBufferVideoloaded", loaded);
    public void GA_GemBufferVedioWatch() => Send("GA_GemBufferVedioWatch");
    public void GA_GemBufferVideoloaded(bool loaded) => Send("GA_GemBufferVideoloaded", loaded);
    public void GA_GemVideoloaded(bool loaded) => Send("GA_GemVideoloaded", loaded);
    public void GA_GemVideoWatch() => Send("GA_GemVideoWatch");
    public void GA_GiftVideoloaded(bool loaded) => Send("GA_GiftVideoloaded", loaded);
    public void GA_GiftVideoWatch() => Send("GA_GiftVideoWatch");
    public void GA_HomeBtn() => Send("GA_HomeBtn");
    public void GA_InterVideoWatch() => Send("GA_InterVideoWatch");
    public void GA_MainGemWatchAdVideoloaded(bool loaded) => Send("GA_MainGemWatchAdVideoloaded", loaded);
    public void GA_MainWatchGemAdVedioWatch() => Send("GA_MainWatchGemAdVedioWatch");
    public void GA_NoReviveWatchVedio(int killCount) => Send("GA_NoReviveWatchVedio", killCount);
    public void GA_OfflineVedioWatch() => Send("GA_OfflineVedioWatch");
    public void GA_OfflineVideoloaded(bool loaded) => Send("GA_OfflineVideoloaded", loaded);
    public void GA_Purchase(string id) => Send("GA_Purchase", id);
    public void GA_RestartBtn() => Send("GA_RestartBtn");
    public void GA_ReviveShow() => Send("GA_ReviveShow");
    public void GA_ReviveVideoloaded(bool loaded) => Send("GA_ReviveVideoloaded", loaded);
    public void GA_ReviveVideoWatch() => Send("GA_ReviveVideoWatch");
    public void GA_ReviveWatchVedio(int killCount) => Send("GA_ReviveWatchVedio", killCount);
    public void GA_SettlementReviveVideoloaded(bool loaded) => Send("GA_SettlementReviveVideoloaded", loaded);
    public void GA_SettlementScreen(string mode) => Send("GA_SettlementScreen", mode);
    public void GA_SettlementUpgrade() => Send("GA_SettlementUpgrade");
    public void GA_ShareSettlement(int value) => Send("GA_ShareSettlement", value);
    public void GA_Shop() => Send("GA_Shop");
    /// <summary>
    /// The label joins both values; for example, tank 3 bought gives "3_True", since bool.ToString
    /// writes True or False.
    /// </summary>
    public void GA_SkinBuys(int tankId, bool success) => Send("GA_SkinBuys", tankId + "_" + success);
    public void GA_TankUpgrade(string tankId, string level) => Send("GA_TankUpgrade", tankId + "_" + level);
    public void GA_TankUpgradeReudceTimeVideoloaded(bool loaded) => Send("GA_TankUpgradeReudceTimeVideoloaded", loaded);
    public void GA_TankUpgradeVideoloaded(bool loaded) => Send("GA_TankUpgradeVideoloaded", loaded);
    public void GA_ThirdModleTime(int killCount) => Send("GA_ThirdModleTime", killCount);
    public void GA_TimeLimitTime(int killCount) => Send("GA_TimeLimitTime", killCount);
    public void GA_TimelimitTimeRevive(int killCount) => Send("GA_TimelimitTimeRevive", killCount);
    public void GA_UpdateReduceTimeVedioWatch() => Send("GA_UpdateReduceTimeVedioWatch");
    public void GA_UpdateRewardCoinVedioWatch() => Send("GA_UpdateRewardCoinVedioWatch");

    void Send(string action, object label = null)
    {
        // A null label becomes an empty string; any other goes through ToString, so killCount 12
        // gives "12", and a null id passed to GA_Purchase gives an empty label.
        UserAttribute._instance.LogEvent(HwAnalyticEventType.basic, "GameAnalysticCtrl", action, label == null ? "" : label.ToString());
    }
}
