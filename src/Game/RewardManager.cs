/*
 * Grants rewards at once and then runs an optional callback, which sees the new totals. Both
 * ShowReward overloads send each reward through Grant, which maps the RewardGood to its store:
 * coins and gems to GlobalPersistanceData, exp to PlayerInfoSystem, tank skins to ownership, and
 * cards to PlayerBufferCtrl with multiplier 2 or 5. Each of these stores saves on its own.
 */
using System;
using UnityEngine;

/// <summary>
/// 奖励: grants what a reward popup shows, then runs the callback the popup's close would run.
/// </summary>
public class RewardManager : MonoSingleton<RewardManager>
{
    public void ShowReward(RewardInfo[] infos, Action callback = null)
    {
        // Rewards are granted in array order, and the callback runs once, after all of them.
        foreach (RewardInfo info in infos)
        {
            Grant(info.type, info.good, info.count);
        }
        if (callback != null) callback();
    }

    public void ShowReward(RewardType type, RewardGood good, int count, Action callback = null)
    {
        Grant(type, good, count);
        if (callback != null) callback();
    }

    /// <summary>
    /// For a tank skin the count is the tank id; for a card it is the number of charges.
    /// </summary>
    void Grant(RewardType type, RewardGood good, int count)
    {
        Debug.Log("奖励 " + type + ": " + good + " x" + count);
        PlayerBufferCtrl buffer = Singleton<PlayerBufferCtrl>.Instance;
        switch (good)
        {
            case RewardGood.coin:
                GlobalPersistanceData.AddCoin(count);
                break;
            case RewardGood.gem:
                GlobalPersistanceData.AddGem(count);
                break;
            case RewardGood.exp:
                // Raising exp through SetplayerExp saves it and may raise the level and fire the
                // level-up event.
                PlayerInfoSystem.SetplayerExp(PlayerInfoSystem.playerExp.Value + count);
                break;
            case RewardGood.tankSkin:
                // Here count is a tank id; an id with no skin row is ignored.
                GlobalPersistanceData.SetTankOwned(count);
                break;
            case RewardGood.coinBufferDouble:
                buffer.AddCoinBufffer(PlayerBufferCtrl.doubleTimes, count);
                break;
            case RewardGood.coinBufferfive:
                // Example: coinBufferfive with count 3 adds 3 charges under multiplier 5.
                buffer.AddCoinBufffer(PlayerBufferCtrl.fivetimes, count);
                break;
            case RewardGood.gemBufferDouble:
                buffer.AddGemBufffer(PlayerBufferCtrl.doubleTimes, count);
                break;
            case RewardGood.gemBufferfive:
                buffer.AddGemBufffer(PlayerBufferCtrl.fivetimes, count);
                break;
            case RewardGood.expBufferDouble:
                buffer.AddExpBuffer(PlayerBufferCtrl.doubleTimes, count);
                break;
            case RewardGood.expBufferfive:
                buffer.AddExpBuffer(PlayerBufferCtrl.fivetimes, count);
                break;
        }
    }
}

public class RewardInfo
{
    public RewardType type;
    public RewardGood good;
    public int count;

    public RewardInfo(RewardType type, RewardGood good, int count)
    {
        this.type = type;
        this.good = good;
        this.count = count;
    }
}
