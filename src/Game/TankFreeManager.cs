using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 试玩坦克: the demo tanks a player may try for a round, each also sold as a store good.
/// </summary>
public class TankFreeManager : Singleton<TankFreeManager>
{
    public static Action tanFreeBuySuccessEvent;

    public Dictionary<int, DemoGoodInfo> demoGoodInfoDic = new Dictionary<int, DemoGoodInfo>();
    public int demoTankId = 5003;
    public bool isFreePlay;
    public bool isShowStart;
    public bool isShowMain;
    public DateTime startTiming;
    Text priceTxt;

    private TankFreeManager()
    {
        // The demo tanks are the free-play rows of the config tables.
        foreach (FreePlayConfigure row in MyInfoData.gameData._FreePlayConfigure)
        {
            int id = int.Parse(row.tankID);
            demoGoodInfoDic[id] = new DemoGoodInfo { goodId = "demo" + id, localPrice = "$ 1.99", rewardGemCount = 50, rewardCoinCount = 1000 };
        }
    }

    public bool isFreeTank(int tankId)
    {
        TankData tank;
        bool owned = GlobalPersistanceData.Instance.AllTanks.TryGetValue(tankId, out tank) && tank.Owned.Value;
        return demoGoodInfoDic.ContainsKey(tankId) && !owned;
    }

    /// <summary>
    /// A trial lasts one round, so it is over when the round ends.
    /// </summary>
    public bool IsFreePlayFinish()
    {
        return true;
    }

    public void UpdateCurrentDemoTankInfo(int tankId)
    {
        demoTankId = tankId;
        isFreePlay = true;
    }

    public string GetCurrentDemoGoodId()
    {
        return demoGoodInfoDic[demoTankId].goodId;
    }

    public DemoGoodInfo GetCurrentDemoInfo()
    {
        return demoGoodInfoDic[demoTankId];
    }

    public Text GetCurrentPriceTxt()
    {
        if (!priceTxt) priceTxt = new GameObject("demoPrice").AddComponent<Text>();
        priceTxt.text = demoGoodInfoDic[demoTankId].localPrice;
        return priceTxt;
    }

    public void MarkCurrentFreeTank()
    {
        GlobalPersistanceData.setTankFree(demoTankId, 2);
    }

    public void SetIsShowMain(bool show)
    {
        isShowMain = show;
    }
}

public class DemoGoodInfo
{
    public string goodId;
    public string localPrice;
    public int rewardGemCount;
    public int rewardCoinCount;
}
