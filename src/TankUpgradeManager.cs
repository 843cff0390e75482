/*
 * Tracks tank levels, upgrade start times and a queue of tanks with pending upgrade animations.
 * Init loads all three from ES2 storage and OnCloseGame saves them. Completion goes through
 * GameEvent.eventTankUpgradeSuccess: UpgradeEvent handles UpgradeSuccess by raising the level,
 * then raises the same event again with FinishUpgrade. RefleshTankUpgrade compares each running
 * upgrade against its elapsed time and reports its state through that event. SetIsShowPoint
 * recomputes the red-dot flag from the coin count and the animation queue. Init must run first,
 * because it creates the collections and the flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using System;
using DG.Tweening;
/// <summary>
/// 坦克升级管理器
/// </summary>
public class TankUpgradeManager : Singleton<TankUpgradeManager>
{
    /// <summary>
    /// 坦克等级字段名字
    /// </summary>
    string dicTankLevel_key = "TankUpgradeManager_dicTankLevel";
    /// <summary>
    /// 坦克升级信息关键字
    /// </summary>
    string dicTankUpgradeInfo_key = "TankUpgradeManager_dicTankUpgradeInfo";
    /// <summary>
    /// 坦克升级特效队列信息
    /// </summary>
    string tankUpgradeAniLis_key = "TankUpgradeManager_tankUpgradeAniLis";

    /// <summary>
    /// Created in Init and written by SetIsShowPoint, so reading it before Init gives null.
    /// </summary>
    public static ReactiveProperty<bool> isShowPoint;

    /// <summary>
    /// 坦克等级信息字典
    /// </summary>
    public Dictionary<int, int> dicTankLevel;
    /// <summary>
    /// 坦克升级信息字典
    /// </summary>
    public Dictionary<int, DateTime> dicTankUpgradeInfo;

    /// <summary>
    /// 坦克升级特效队列信息
    /// </summary>
    public List<int> tankUpgradeAniLis;

    private TankUpgradeManager() { }

    /// <summary>
    /// 启动时调用
    /// </summary>
    public void Init()
    {
        // Created before anything else because the SetIsShowPoint call at the end of Init writes
        // to it.
        isShowPoint = new ReactiveProperty<bool>();
        if (ES2.Exists(dicTankLevel_key))
        {
            dicTankLevel = ES2.LoadDictionary<int, int>(dicTankLevel_key);
        }
        else
        {
            dicTankLevel = new Dictionary<int, int>();
            // With no saved data, tank 1 starts owned at level 0.
            dicTankLevel.Add(1, 0);
        }

        if (ES2.Exists(tankUpgradeAniLis_key))
        {
            tankUpgradeAniLis = ES2.LoadList<int>(tankUpgradeAniLis_key);
        }
        else
        {
            tankUpgradeAniLis = new List<int>();
        }

        if (ES2.Exists(dicTankUpgradeInfo_key))
        {
            dicTankUpgradeInfo = ES2.LoadDictionary<int, DateTime>(dicTankUpgradeInfo_key);
        }
        else
        {
            dicTankUpgradeInfo = new Dictionary<int, DateTime>();
        }

        GameEvent.eventTankUpgradeSuccess.AddListener(UpgradeEvent);

        // The badge is recomputed on every coin emission, so it follows spending and earning.
        GlobalPersistanceData.Instance.MyCoin.Subscribe(coin => {
            SetIsShowPoint();
        });
 
        SetIsShowPoint();
    }
    /// <summary>
    /// 指定坦克ID，获取该坦克的配置信息
    /// </summary>
    /// <param name="tankId"></param>
    public TankUpgradeConfig GetTankUpgradeConfig(int tankId)
    {
        // Ids above 1000 are reduced to their base id by integer division. For example, 3005
        // becomes 3.
        if (tankId > 1000)
            tankId = tankId / 1000;
        if (!dicTankLevel.ContainsKey(tankId)) return null;
        // The tank's current level is used as the index into its config list.
        return MyInfoData.getTankUpgradeConfig(tankId)[dicTankLevel[tankId]];
    }
    /// <summary>
    /// 升级事件分发
    /// </summary>
    /// <param name="tankId"></param>
    /// <param name="tankUpgradeState"></param>
    public void UpgradeEvent(int tankId, TankUpgradeState tankUpgradeState)
    {
        // Any other state is ignored, including the FinishUpgrade this method raises at its end,
        // so that second event causes no second level-up.
        if (tankUpgradeState != TankUpgradeState.UpgradeSuccess) return;
        if (tankId > 1000)
            tankId = tankId / 1000;
        // The start time is dropped before the level check, so it is removed even when the tank is
        // already at the cap.
        dicTankUpgradeInfo.Remove(tankId);

        // The animation queue holds each tank at most once.
        if (!tankUpgradeAniLis.Contains(tankId))
        {
            tankUpgradeAniLis.Add(tankId);
        }
        if (dicTankLevel.ContainsKey(tankId))
        {
            // Level 9 is the cap. Returning here skips the FinishUpgrade event and the badge
            // update, but the tank has already been queued for animation.
            if (dicTankLevel[tankId] >= 9)
            {
                Debug.LogError("已经升级到顶了");
                return;
            }

            dicTankLevel[tankId]++;//升级
			MonoSingleton<AudioController>.Instance.SoundPlay(AudioName.levelup, GlobalPersistanceData.Instance.SFXVolume);
        }
        else
        {
            // A tank not yet owned is unlocked at level 0, without the level-up sound.
            dicTankLevel.Add(tankId, 0);
        }
        SetIsShowPoint();
        GameEvent.eventTankUpgradeSuccess.Invoke(tankId, TankUpgradeState.FinishUpgrade);
    }
    /// <summary>
    /// 界面刷新时调用
    /// </summary>
    public void RefleshTankUpgrade()
    {
        if (dicTankUpgradeInfo == null) return;
        // Iterates a copy because the success events below remove entries from dicTankUpgradeInfo;
        // an entry that a nested refresh (the page's, on FinishUpgrade) has finished is skipped.
        foreach (var item in new Dictionary<int, DateTime>(dicTankUpgradeInfo))
        {
            if (!dicTankUpgradeInfo.ContainsKey(item.Key)) continue;
            // The remaining time is the current level's consumeTime minus the seconds since the
            // recorded start. For example, 600 with 450 seconds elapsed gives 150, which is
            // reported as Upgrading.
            int remainTime = int.Parse(MyInfoData.getTankUpgradeConfig(item.Key)[dicTankLevel[item.Key]].consumeTime) - (int)TjTools.Instance.GetSeconds(dicTankUpgradeInfo[item.Key], DateTime.Now);
            // Level 0 means an unlock, which finishes at once whatever the time.
            if (dicTankLevel[item.Key] == 0)//解锁,无时间
            {
                GameEvent.eventTankUpgradeSuccess.Invoke(item.Key, TankUpgradeState.UpgradeSuccess);
            }
            else if (remainTime <= 0)
            {
                GameEvent.eventTankUpgradeSuccess.Invoke(item.Key, TankUpgradeState.UpgradeSuccess);
            }
            else
            {
                GameEvent.eventTankUpgradeSuccess.Invoke(item.Key, TankUpgradeState.Upgrading);
            }
        }
        SetIsShowPoint();
    }
    /// <summary>
    /// 关闭游戏时调用
    /// </summary>
    public void OnCloseGame()
    {
        // Each save skips a collection that Init has not created.
        if (dicTankLevel != null)
        {
            ES2.Save(dicTankLevel, dicTankLevel_key);
        }
        if (dicTankUpgradeInfo != null)
        {
            ES2.Save(dicTankUpgradeInfo, dicTankUpgradeInfo_key);
        }
        if (tankUpgradeAniLis != null)
        {
            ES2.Save(tankUpgradeAniLis, tankUpgradeAniLis_key);
        }
    }

    /// <summary>
    /// 钱数足够
    /// </summary>
    public void IsMoneyEnough()
    {
        
    }


    /// <summary>
    /// 是否显示小红点
    /// </summary>
    public void SetIsShowPoint()
    {
        bool showPoint=false;
        foreach (var item in dicTankLevel)
        {
            // The badge lights when any owned tank below the cap of 9 has its next level
            // affordable at its current level's coin cost.
            TankUpgradeConfig config= MyInfoData.getTankUpgradeConfig(item.Key)[item.Value];
            // Cost is read from the tank's current-level config. For example, at level 2 with
            // consumeCoin "500", 500 or more coins lights the badge.
            if(item.Value < 9 && GlobalPersistanceData.GetCoinCount()>=int.Parse(config.consumeCoin))
            {
                showPoint = true;
                break;
            }
        }
        // A pending upgrade animation lights the badge even when nothing is affordable.
        if (tankUpgradeAniLis.Count > 0)
        {
            showPoint = true;
        }
        
        // A UniRx ReactiveProperty notifies subscribers only when the value changes.
        isShowPoint.Value= showPoint;
    }

}
