using System;
using Polymer;
using UnityEngine;

/// <summary>
/// 广告管理: shows rewarded videos on the ad network and hands its load, play and close events
/// to IAP_Ad. Created at the start.
/// </summary>
public class AdMgr : MonoBehaviour
{
    public static AdMgr Instance;
    public static AdChannel adChannel = AdChannel.upltv;
    public static string noAdKey = "AdMgr_noAdKey";

    // 设置: the level that shows the lock animation, the revive offers and their thresholds.
    public static int lockLevel = 3;
    public static int reviveCount = 1;
    public static int isInvokeShowGiveup = 1;
    public static float invokeShowGiveUpTime = 3f;
    public static int Bigrevivekill = 10;
    public static int Bigrevivelevel = 5;
    public static int Bigrevivetask = 100;
    public static int settlementrevivekill = 10;
    public static int settlementrevivelevel = 5;
    public static int settlementrevivetask = 100;

    public int interCout;
    public int gameCount;
    public bool isShowAd;

    public bool IsRewardVideoAdLoaded
    {
        get { return PolyBaseApi.isRewardReady(); }
    }

    void Awake()
    {
        Instance = this;
        PolyBaseApi.onRewardLoaded = IAP_Ad.OnAdLoaded;
        PolyBaseApi.onRewardShown = IAP_Ad.OnAdPlayed;
        PolyBaseApi.onRewardClosed = OnRewardClosed;
        PolyBaseApi.loadRewardVideo();
    }

    void OnRewardClosed(bool watched)
    {
        if (watched)
        {
            IAP_Ad.ADPlaySuccess();
        }
        else
        {
            IAP_Ad.ADPlayFailed();
        }
    }

    public void ShowAD(IAP_Ad.AdCallback callback, Action onVideoPlaying)
    {
        isShowAd = true;
        IAP_Ad._ShowAD(callback, onVideoPlaying);
    }

    public void ShowReward()
    {
        PolyBaseApi.showRewardVideo();
    }

    public void setGameCount()
    {
        gameCount++;
    }
}

/// <summary>
/// 插屏广告
/// </summary>
public class InterChangeToVedio
{
    private static InterChangeToVedio instance;
    public static InterChangeToVedio Instace
    {
        get
        {
            if (instance == null)
            {
                instance = new InterChangeToVedio();
            }
            return instance;
        }
    }

    public DateTime lastPlayVedioTime;
    public int todayWatchVedio;

    public void ShowInter()
    {
        // Ads stop for good once their removal was bought.
        if (ES2.Exists(AdMgr.noAdKey)) return;
        PolyBaseApi.showInterstitial();
    }
}
