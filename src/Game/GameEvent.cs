using System;
using UnityEngine.Events;

/// <summary>
/// 游戏事件: UnityEvents where the game adds listeners, delegates where it raises them directly
/// (each starts with an empty handler, so raising it with no listener is safe).
/// </summary>
public static class GameEvent
{
    public static UnityEvent<int, TankUpgradeState> eventTankUpgradeSuccess = new UnityEvent<int, TankUpgradeState>();
    public static UnityEvent<int> eventUpgrade = new UnityEvent<int>();
    public static UnityEvent<int, int> taskUpdateEvent = new UnityEvent<int, int>();
    public static UnityEvent onTaskUnGetEvent = new UnityEvent();
    public static Action eventRemoveAd = delegate { };
    public static Action<SubType> eventSubcrib = delegate { };
    public static Action<int, ItemState> eventUpdateLevelRewardItemState = delegate { };
    public static Action<GameOverOperationType> evtGameOver = delegate { };
}

public enum TankUpgradeState
{
    Upgrading,
    UpgradeSuccess,
    FinishUpgrade,
}

public enum GameOverOperationType
{
    gotoMainUI,
    restart,
    revive,
}

public enum ItemState
{
    unGet,
    Get,
}

public enum SubType
{
    Sub,
}

public enum ReviveType
{
    none,
    normal,
    clickNotDone,
}

public enum RewardType
{
    Shop,
    WatchAd,
    Extra,
    LevelUp,
    UnLock,
}

/// <summary>
/// The values are read from LevelRewardConfig.rewardType, so the order is part of the data.
/// </summary>
public enum RewardGood
{
    coin,
    gem,
    exp,
    tankSkin,
    coinBufferDouble,
    coinBufferfive,
    gemBufferDouble,
    gemBufferfive,
    expBufferDouble,
    expBufferfive,
}

public enum VideoType
{
    TankUpgradePageSub_2 = 10,
    TankUpgradePageSub_1 = 11,
}

public enum AdChannel
{
    upltv,
}

public enum CostType
{
    WatchVideo,
}

public enum AwardTypeEnum
{
    coin,
    gem,
}

public enum FirePutDownEnum
{
    Down,
    Up,
}
