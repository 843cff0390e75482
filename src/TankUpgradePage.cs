/*
 * Drives the tank upgrade popup: the player pages through owned tanks, sees the selected tank's
 * level, stats and skill, spends coins to start a timed upgrade, and can watch ads to shorten a
 * running upgrade or claim free coins. Refresh picks the tank and calls ShowDescrib, which reads
 * the tank's level and config rows and redraws the page. The arrows, the upgrade button, the ad
 * callbacks and the upgrade-success event all lead back into ShowDescrib. Level, upgrade start
 * times and pending animations belong to TankUpgradeManager and are reached through
 * TankUpgradePageDate, so changes made here are shared with that manager. Active registers the
 * event listeners, and Hide removes them and stops both countdowns.
 */
using DG.Tweening;
using HW.UI;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TankUpgradePage : TTUIPage
{
    /// <summary>
    /// Coins granted by the free-coin ad reward; Awake also writes this amount onto the ad button
    /// label.
    /// </summary>
    int adRewardCoinCount = 300;

    Button closeBt;
    Button turnLeftBt;
    Button turnRightBt;
    Button reduceTimeBt;
    Button freeGetBt;
    Button upgradeBt;
    Image tankImg;
    Image timingImg;
    Image timingAdImg;
    Image skillImg;
    Text upgradeTimmingTxt;
    Text describeTxt;
    Text adRewardCoinTxt;
    Text adTimingTxt;
    Text levelTxt;
    Text reduceTimeBtText;
    Text updateBtText;
    Text upgradeTipText;
    Text skillTipText;
    Transform gridBar;

    /// <summary>
    /// Typed view of uiDate, cast once in the constructor so members can read the tank list and
    /// levels without repeating the cast.
    /// </summary>
    TankUpgradePageDate data;
    public TankUpgradePage()
        : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "坦克升级系统";
        uiDate = new TankUpgradePageDate();
        data = uiDate as TankUpgradePageDate;
    }

    /// <summary>
    /// Looks up each widget by child name once and wires the buttons, so the child names in these
    /// strings must match the page's hierarchy.
    /// </summary>
    public override void Awake(GameObject go)
    {
        base.Awake(go);
        closeBt = Find("closeBt").GetComponent<Button>();
        turnLeftBt = Find("leftBt").GetComponent<Button>();
        turnRightBt = Find("rightBt").GetComponent<Button>();
        reduceTimeBt = Find("reduceTime").GetComponent<Button>();
        freeGetBt = Find("getBt").GetComponent<Button>();
        upgradeBt = Find("upgradeBt").GetComponent<Button>();
        tankImg = Find("tankImg").GetComponent<Image>();
        timingImg = Find("timingImg").GetComponent<Image>();
        timingAdImg = Find("timingAdImg").GetComponent<Image>();
        skillImg = Find("skillIcon").GetComponent<Image>();
        describeTxt = Find("describ").GetComponent<Text>();
        upgradeTimmingTxt = Find("timmingTxt").GetComponent<Text>();
        adRewardCoinTxt = Find("adRewardCoinTxt").GetComponent<Text>();
        adTimingTxt = Find("adTimingTxt").GetComponent<Text>();
        levelTxt = Find("levelTxt").GetComponent<Text>();
        reduceTimeBtText = Find("reduceTimeBtText").GetComponent<Text>();
        updateBtText = Find("updateBtText").GetComponent<Text>();
        upgradeTipText = Find("successTip").GetComponent<Text>();
        skillTipText = Find("skillTipText").GetComponent<Text>();

        gridBar = Find("gridBar").transform;

        adRewardCoinTxt.text = string.Format("{0}", adRewardCoinCount);

        // Close plays the exit animation first: the overlay fades over 0.5 while the panel pops to
        // 1.2 and then shrinks to 0, and the page is closed only after the second tween completes.
        closeBt.onClick.AddListener(delegate ()
        {
            transform.GetComponent<Image>().DOFade(0, 0.5f);
            transform.GetChild(0).DOScale(1.2f, 0.25f).OnComplete(delegate ()
            {
                transform.GetChild(0).DOScale(0f, 0.25f).OnComplete(delegate ()
                {
                    ClosePage<TankUpgradePage>();
                });
            });
        });

        turnLeftBt.onClick.AddListener(OnTurnLeftClick);
        turnRightBt.onClick.AddListener(OnTurnRightClick);
        upgradeBt.onClick.AddListener(OnUpgradeBtClick);
        GGManager.Log("坦克升级页面");

        GGManager.showAD(2);
        GGManager.showBanner();

        // When GGManager.wudian is 0 the ad-based reduce-time and free-coin buttons stay hidden;
        // Timming checks the same flag before it shows the reduce button again.
        if (GGManager.wudian == 0)
        {
            reduceTimeBt.gameObject.SetActive(false);
            freeGetBt.gameObject.SetActive(false);
        }
        reduceTimeBt.onClick.AddListener(OnResumeBtClick);
        freeGetBt.onClick.AddListener(OnFreeGetBtClick);
    }

    public override void Active()
    {
        base.Active();

        // Resets the overlay alpha and the panel scale on every open, because the close animation
        // leaves them faded and at scale 0.
        transform.GetComponent<Image>().color = new Color(0, 0, 0, 0.7f);
        transform.GetChild(0).localScale = Vector3.one * 0.8f;
        transform.GetChild(0).DOScale(1.2f, 0.2f).OnComplete(() =>
        {
            transform.GetChild(0).DOScale(1f, 0.1f);
        });

        FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("o");

        // Registers the Android back action with the same exit animation as the close button.
        AndroidBack.instance.PushBackStack(gameObject.GetComponent<CanvasGroup>(), () =>
        {
            transform.GetComponent<Image>().DOFade(0, 0.5f);
            transform.GetChild(0).DOScale(1.2f, 0.25f).OnComplete(delegate ()
            {
                transform.GetChild(0).DOScale(0f, 0.25f).OnComplete(delegate ()
                {
                    ClosePage<TankUpgradePage>();
                });
            });
        });

        // Hide removes both of these listeners; without that pairing every reopen would add
        // another copy, and each event would run the handlers more than once.
        GameEvent.eventTankUpgradeSuccess.AddListener(TankUpgradeSuccess);
        GameEvent.eventTankUpgradeSuccess.AddListener(Timming);
    }

    public override void Hide()
    {
        GGManager.hideBanner();
        base.Hide();
        GameEvent.eventTankUpgradeSuccess.RemoveListener(TankUpgradeSuccess);
        GameEvent.eventTankUpgradeSuccess.RemoveListener(Timming);
        // Stops the free-coin cooldown countdown and the upgrade countdown so neither keeps
        // writing to this page's widgets while it is hidden.
        MonoSingleton<MonoCtl>.Instance.StopTimming();
        MonoSingleton<MonoCtl>.Instance.TankUpgradePage_Stop_Timming();
    }

    public override void Refresh()
    {
        base.Refresh();
        // When given, _data is a tank id whose text parses as an int; the loop moves the selection
        // to that id's position in ownerTankIdLis, and if the id is absent the index stays as it
        // was.
        if (_data != null)
        {
            int tankId = int.Parse(_data.ToString());
            for (int i = 0; i < data.ownerTankIdLis.Count; i++)
            {
                if (data.ownerTankIdLis[i] == tankId)
                {
                    data.seleteIndex = i;
                }
            }
        }
        // ownerTankIdLis must be non-empty here, because seleteIndex is used directly as an index.
        tankImg.sprite = SimpleLoader.LoadTankIcon(data.ownerTankIdLis[data.seleteIndex].ToString());
        ShowDescrib();
        CheckTimming();
    }

    /// <summary>
    /// Moves the selection one tank left, wrapping from the first tank to the last; with 3 tanks,
    /// index 0 becomes 2.
    /// </summary>
    void OnTurnLeftClick()
    {
        if (data.seleteIndex - 1 >= 0)
        {
            data.seleteIndex--;
            tankImg.sprite = SimpleLoader.LoadTankIcon(data.ownerTankIdLis[data.seleteIndex].ToString());
            ShowDescrib();
        }
        else
        {
            data.seleteIndex = data.ownerTankIdLis.Count - 1;
            tankImg.sprite = SimpleLoader.LoadTankIcon(data.ownerTankIdLis[data.seleteIndex].ToString());
            ShowDescrib();
        }
    }

    /// <summary>
    /// Moves the selection one tank right, wrapping from the last tank back to index 0; with 3
    /// tanks, index 2 becomes 0.
    /// </summary>
    void OnTurnRightClick()
    {
        if (data.seleteIndex + 1 < data.ownerTankIdLis.Count)
        {
            data.seleteIndex++;
            tankImg.sprite = SimpleLoader.LoadTankIcon(data.ownerTankIdLis[data.seleteIndex].ToString());
            ShowDescrib();
        }
        else
        {
            data.seleteIndex = 0;
            tankImg.sprite = SimpleLoader.LoadTankIcon(data.ownerTankIdLis[data.seleteIndex].ToString());
            ShowDescrib();
        }
    }

    /// <summary>
    /// Only a FinishUpgrade event for the selected tank's key (seleteTankId / 1000) redraws the
    /// page and hides the reduce-time button, and only while the page is active in the hierarchy.
    /// </summary>
    void TankUpgradeSuccess(int tankId, TankUpgradeState tankUpgradeState)
    {
        if (tankUpgradeState == TankUpgradeState.FinishUpgrade && tankId == data.seleteTankId / 1000)
        {
            if (gameObject.activeInHierarchy)
            {
                ShowDescrib();
                reduceTimeBt.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Rebuilds the whole page for the selected tank from its current level and config rows, then
    /// resets the timer and button states; every selection change and upgrade step calls it.
    /// </summary>
    void ShowDescrib()
    {
        // Tanks are keyed by seleteTankId / 1000 (integer division, so 3002 gives 3), and a tank
        // never upgraded starts at level 0, so the level lookup below cannot miss.
        if (!data.dicTankLevel.ContainsKey(data.seleteTankId / 1000))
            data.dicTankLevel.Add(data.seleteTankId / 1000, 0);

        data.seleteTankLevel = data.dicTankLevel[data.seleteTankId / 1000];
        TankUpgradeConfig[] tankUpgradeConfigs =
       MyInfoData.getTankUpgradeConfig(data.seleteTankId);
        // The level is used as an index into the config rows, and the last row serves as the
        // maximum that scales the stat bars.
        data.tankUpgradeConfig = tankUpgradeConfigs[data.seleteTankLevel];
        data.tankUpgradeMaxConfig = tankUpgradeConfigs[tankUpgradeConfigs.Length - 1];

        // The displayed level is the config's level plus one, so a config level of 0 shows as
        // Lv.1.
        levelTxt.text = string.Format("Lv.{0}", int.Parse(data.tankUpgradeConfig.level) + 1);
        // Seconds removed by one ad, converted to whole minutes and truncated: reducePercent 0.2
        // with consumeTime 600 gives 120 s, shown as 2. Anything under 60 s truncates to 0 and is
        // raised to 1.
        int time = (int)((float.Parse(data.tankUpgradeConfig.reducePercent, CultureInfo.InvariantCulture) * float.Parse(data.tankUpgradeConfig.consumeTime, CultureInfo.InvariantCulture) / 60));
        time = (time == 0 ? 1 : time);
        reduceTimeBtText.text = "-" + string.Format(MainMenuUICtrl.getContentTxt("241"), time);
        updateBtText.text = data.tankUpgradeConfig.consumeCoin;

        skillTipText.text = string.Format(MainMenuUICtrl.getContentTxt("172"), "?");
        skillImg.sprite = Resources.Load<Sprite>("UI/skill/skill" + data.seleteTankId / 1000);

        // Each gridBar child is one stat row; rows 0 to 6 map to fixed stats, and any further
        // child is looked up but left unchanged.
        for (int i = 0; i < gridBar.childCount; i++)
        {
            Transform child = gridBar.GetChild(i);
            Text propertyTxt = Find(child.gameObject, "propertyTxt").GetComponent<Text>();
            Text percentTxt = Find(child.gameObject, "percentTxt").GetComponent<Text>();
            Image gridImg = Find(child.gameObject, "gridImg").GetComponent<Image>();
            switch (i)
            {
                case 0:
                    // The bar fill is the current value divided by the max-level value; for
                    // example, attack 50 against a max of 200 fills 0.25.
                    ShowProperty(propertyTxt, percentTxt, gridImg,
                        MainMenuUICtrl.getContentTxt("216"),
                        data.tankUpgradeConfig.attack,
                        float.Parse(data.tankUpgradeConfig.attack, CultureInfo.InvariantCulture) / float.Parse(data.tankUpgradeMaxConfig.attack, CultureInfo.InvariantCulture));
                    break;
                case 1:
                    ShowProperty(propertyTxt, percentTxt, gridImg,
                        MainMenuUICtrl.getContentTxt("215"),
                        data.tankUpgradeConfig.hp,
                        float.Parse(data.tankUpgradeConfig.hp, CultureInfo.InvariantCulture) / float.Parse(data.tankUpgradeMaxConfig.hp, CultureInfo.InvariantCulture));
                    break;
                case 2:
                    ShowProperty(propertyTxt, percentTxt, gridImg,
                        MainMenuUICtrl.getContentTxt("218"),
                        data.tankUpgradeConfig.attackSpeed,
                        float.Parse(data.tankUpgradeConfig.attackSpeed, CultureInfo.InvariantCulture) / float.Parse(data.tankUpgradeMaxConfig.attackSpeed, CultureInfo.InvariantCulture));
                    break;
                case 3:
                    ShowProperty(propertyTxt, percentTxt, gridImg,
                        MainMenuUICtrl.getContentTxt("221"),
                        data.tankUpgradeConfig.crit,
                        float.Parse(data.tankUpgradeConfig.crit, CultureInfo.InvariantCulture) / float.Parse(data.tankUpgradeMaxConfig.crit, CultureInfo.InvariantCulture));
                    break;
                case 4:
                    ShowProperty(propertyTxt, percentTxt, gridImg,
                        MainMenuUICtrl.getContentTxt("219"),
                        data.tankUpgradeConfig.shootRange,
                        float.Parse(data.tankUpgradeConfig.shootRange, CultureInfo.InvariantCulture) / float.Parse(data.tankUpgradeMaxConfig.shootRange, CultureInfo.InvariantCulture));
                    break;
                case 5:
                    ShowProperty(propertyTxt, percentTxt, gridImg,
                        MainMenuUICtrl.getContentTxt("217"),
                        data.tankUpgradeConfig.moveSpeed,
                        float.Parse(data.tankUpgradeConfig.moveSpeed, CultureInfo.InvariantCulture) / float.Parse(data.tankUpgradeMaxConfig.moveSpeed, CultureInfo.InvariantCulture));
                    break;
                // The last row shows its value as a plus-prefixed amount instead of a percentage.
                case 6:
                    ShowProperty(propertyTxt, percentTxt, gridImg,
                        MainMenuUICtrl.getContentTxt("251"),
                        data.tankUpgradeConfig.offLineReward,
                        float.Parse(data.tankUpgradeConfig.offLineReward, CultureInfo.InvariantCulture) / float.Parse(data.tankUpgradeMaxConfig.offLineReward, CultureInfo.InvariantCulture),
                        isPercent: false);
                    break;
            }
        }

        // No recorded start time means no upgrade is running, so the countdown text is cleared and
        // both timer bars are shown full.
        if (!data.dicTankUpgradeInfo.ContainsKey(data.seleteTankId / 1000))
        {
            upgradeTimmingTxt.text = string.Empty;
            timingImg.fillAmount = 1f;
            timingAdImg.fillAmount = 1f;
        }
        // Ids strictly between 5000 and 6000 get a larger fit box than other tanks.
        if (data.seleteTankId > 5000 && data.seleteTankId < 6000)
            TjTools.Instance.SetTextureFit(tankImg, new Vector2(225, 225));
        else
            TjTools.Instance.SetTextureFit(tankImg, new Vector2(200, 200));

        // The running countdown may belong to the previously shown tank, so it is stopped and the
        // reduce button hidden. Only Timming, on an Upgrading event for the selected tank, shows
        // the button again.
        MonoSingleton<MonoCtl>.Instance.TankUpgradePage_Stop_Timming();
        reduceTimeBt.gameObject.SetActive(false);
        TankUpgradeManager.Instance.RefleshTankUpgrade();

        PlayUpgradeAni();

        // Upgrading is blocked while the player cannot pay the coin cost, or while this tank
        // already has an upgrade in progress.
        if (GlobalPersistanceData.Instance.MyCoin.Value < int.Parse(data.tankUpgradeConfig.consumeCoin) ||
            data.dicTankUpgradeInfo.ContainsKey(data.seleteTankId / 1000))
        {
            upgradeBt.interactable = false;
        }
        else
        {
            upgradeBt.interactable = true;
        }

        // Level 9 is the cap: at 9 or above the upgrade button is hidden, matching the check in
        // OnUpgradeBtClick.
        if (data.dicTankLevel[data.seleteTankId / 1000] >= 9)
        {
            upgradeBt.gameObject.SetActive(false);
        }
        else
        {
            upgradeBt.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Writes one stat row; percent is the raw config string, shown as "50%" by default or as "+50"
    /// when isPercent is false.
    /// </summary>
    void ShowProperty(Text propertyTxt, Text percentTxt, Image gridImg, string property, string percent, float fillAmount, bool isPercent = true)
    {
        propertyTxt.text = property;
        if (isPercent) percentTxt.text = string.Format("{0}%", percent);
        else percentTxt.text = string.Format("+{0}", percent);
        gridImg.fillAmount = fillAmount;
    }

    /// <summary>
    /// Starts the upgrade countdown when an Upgrading event arrives for the selected tank's key and
    /// ignores other states and other tanks.
    /// </summary>
    void Timming(int tankId, TankUpgradeState tankUpgradeState)
    {
        if (tankUpgradeState != TankUpgradeState.Upgrading) return;
        if (tankId != data.seleteTankId / 1000) return;

        // Remaining seconds are the full duration minus the time elapsed since the recorded start;
        // consumeTime 600 with 100 s elapsed gives 500.
        int needSeconds = int.Parse(data.tankUpgradeConfig.consumeTime)
            - (int)TjTools.Instance.GetSeconds(data.dicTankUpgradeInfo[data.seleteTankId / 1000], DateTime.Now);
        // Hands the widgets to MonoCtl with the remaining time, the total time and the seconds one
        // ad removes (reducePercent times consumeTime, truncated).
        MonoSingleton<MonoCtl>.Instance.TankUpgradePage_StartTimming(
            data.seleteTankId / 1000,
            timingImg,
            timingAdImg,
            upgradeTimmingTxt,
            needSeconds,
            int.Parse(data.tankUpgradeConfig.consumeTime),
            (int)(float.Parse(data.tankUpgradeConfig.reducePercent, CultureInfo.InvariantCulture) *
            float.Parse(data.tankUpgradeConfig.consumeTime, CultureInfo.InvariantCulture)));

        if (GGManager.wudian == 0) return;
        reduceTimeBt.gameObject.SetActive(true);
    }

    /// <summary>
    /// Charges the coin cost first and stops if CostCoin reports failure; on success the start time
    /// is recorded as now, so the countdown begins at this click.
    /// </summary>
    void OnUpgradeBtClick()
    {

        if (!GlobalPersistanceData.CostCoin(int.Parse(data.tankUpgradeConfig.consumeCoin))) return;
        int tankId = data.seleteTankId / 1000;
        // ShowDescrib always adds this key, so after any redraw this branch runs; an existing
        // start time is overwritten, not duplicated.
        if (data.dicTankLevel.ContainsKey(tankId))
        {
            if (data.dicTankLevel[tankId] >= 9)
            {
                Debug.LogError("已经升级到顶了");
                return;
            }
            if (!data.dicTankUpgradeInfo.ContainsKey(tankId))
                data.dicTankUpgradeInfo.Add(tankId, DateTime.Now);
            else data.dicTankUpgradeInfo[tankId] = DateTime.Now;
        }
        TankUpgradeManager.Instance.RefleshTankUpgrade();
        GameAnalysticCtrl.Instance.GA_TankUpgrade(tankId.ToString(), data.dicTankLevel[tankId].ToString());

        // The redraw sees the newly recorded start time, so it disables the upgrade button for
        // this tank.
        ShowDescrib();

        // Flow events are sent only for tank keys 1 to 6; any other key sends nothing.
        switch (tankId)
        {
            case 1:
                FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("oa");
                break;
            case 2:
                FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("ob");
                break;
            case 3:
                FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("oc");
                break;
            case 4:
                FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("od");
                break;
            case 5:
                FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("oe");
                break;
            case 6:
                FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("of");
                break;
            default:
                break;
        }

        TaskMgr.Instance.SetupgradeTimes(1);

        // Reports the level the tank had when this upgrade started.
        Ga_Upgrade_Level(data.dicTankLevel[tankId]);
    }
    /// <summary>
    /// Maps levels 0 to 8 to distinct flow events; level 9 and above send none, in line with the
    /// cap.
    /// </summary>
    void Ga_Upgrade_Level(int level)
    {
        switch (level)
        {
            case 0:
                FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("pa");
                break;
            case 1:
                FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("pb");
                break;
            case 2:
                FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("pc");
                break;
            case 3:
                FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("pd");
                break;
            case 4:
                FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("pe");
                break;
            case 5:
                FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("pf");
                break;
            case 6:
                FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("pg");
                break;
            case 7:
                FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("ph");
                break;
            case 8:
                FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("pi");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Reduce-time ad: once the video completes, the selected tank's start time moves earlier by
    /// reducePercent times consumeTime seconds. With 0.2 of a 600 s upgrade it moves back 120 s,
    /// and the remaining time drops by 120.
    /// </summary>
    void OnResumeBtClick()
    {
        if (IAP_Ad.GetIsVideoADPlayable((int)VideoType.TankUpgradePageSub_1))
        {
            GameAnalysticCtrl.Instance.videoId = (int)VideoType.TankUpgradePageSub_1;
            // When IsVideoADPlayable reports false, the network shadow flag is set before the ad
            // is shown.
            if (IAP_Ad.IsVideoADPlayable.Value == false)
                NetWork.isShowShadow = true;

            IAP_Ad.ShowAD(new IAP_Ad.AdCallBackCommon(() => {
                // The shift applies only while a start time is recorded for the tank; the manager
                // refresh runs either way.
                if (data.dicTankUpgradeInfo.ContainsKey(data.seleteTankId / 1000))
                {
                    data.dicTankUpgradeInfo[data.seleteTankId / 1000] =
                            data.dicTankUpgradeInfo[data.seleteTankId / 1000].
                            AddSeconds(
                                -(double)float.Parse(data.tankUpgradeConfig.reducePercent, CultureInfo.InvariantCulture) *
                                float.Parse(data.tankUpgradeConfig.consumeTime, CultureInfo.InvariantCulture));
                }
                TankUpgradeManager.Instance.RefleshTankUpgrade();
            }, null), null);
        }
    }

    /// <summary>
    /// Free-coin ad: a completed video opens the reward for adRewardCoinCount coins, and claiming
    /// it runs OnGetFreeRewardBtClickSuccess.
    /// </summary>
    void OnFreeGetBtClick()
    {
        if (IAP_Ad.GetIsVideoADPlayable((int)VideoType.TankUpgradePageSub_2))
        {
            GameAnalysticCtrl.Instance.videoId = (int)VideoType.TankUpgradePageSub_2;
            if (IAP_Ad.IsVideoADPlayable.Value == false)
                NetWork.isShowShadow = true;

            IAP_Ad.ShowAD(new IAP_Ad.AdCallbackDoubleCoin(0, () => {
                MonoSingleton<RewardManager>.Instance.ShowReward(RewardType.WatchAd, RewardGood.coin, adRewardCoinCount, OnGetFreeRewardBtClickSuccess);
            }), null);
        }
    }

    /// <summary>
    /// Saves the claim time with ES2 so the cooldown persists across sessions, checks the cooldown
    /// again, and redraws the page after a 0.5 delay.
    /// </summary>
    void OnGetFreeRewardBtClickSuccess()
    {
        data.lastWatchTime = DateTime.Now;
        ES2.Save<DateTime>(data.lastWatchTime, data.lastWatchTime_Key);
        CheckTimming();
        MonoSingleton<MonoCtl>.Instance.InvokeEvent(ShowDescrib, 0.5f);
    }

    /// <summary>
    /// Decides whether the free-coin cooldown is active by comparing the seconds since the saved
    /// watch time with adTimming; with no saved time there is no cooldown.
    /// </summary>
    void CheckTimming()
    {
        if (ES2.Exists(data.lastWatchTime_Key))
        {
            data.lastWatchTime = ES2.Load<DateTime>(data.lastWatchTime_Key);
            Debug.Log("CheckTimming:" + TjTools.Instance.GetSeconds(data.lastWatchTime, DateTime.Now));
            if (TjTools.Instance.GetSeconds(data.lastWatchTime, DateTime.Now) < data.adTimming)
            {
                data.isTimming = true;
            }
            else
            {
                data.isTimming = false;
            }
        }
        else
        {
            data.isTimming = false;
        }

        // During the cooldown, a countdown of the remaining seconds ticks every second on
        // adTimingTxt with CheckTimming as its callback, and the free button is disabled.
        // Otherwise the countdown is hidden and stopped, and the button is enabled.
        if (data.isTimming)
        {
            adTimingTxt.gameObject.SetActive(true);
            MonoSingleton<MonoCtl>.Instance.StartTimming(
               data.adTimming - TjTools.Instance.GetSeconds(data.lastWatchTime, DateTime.Now),
               adTimingTxt,
               new WaitForSeconds(1),
               CheckTimming);
            freeGetBt.interactable = false;
        }
        else
        {
            adTimingTxt.gameObject.SetActive(false);
            MonoSingleton<MonoCtl>.Instance.StopTimming();
            freeGetBt.interactable = true;
        }
    }

    /// <summary>
    /// Removes any particle clone left from an earlier play, then plays the success tip and
    /// particles once for a tank whose key is queued in tankUpgradeAniLis.
    /// </summary>
    void PlayUpgradeAni()
    {
        GameObject ani = Find("p_tank_upgrade_1(Clone)");
        if (ani != null)
            UnityEngine.Object.Destroy(ani);

        if (data.tankUpgradeAniLis.Contains(data.seleteTankId / 1000))
        {
            // After a 0.2 delay the tip text is reset to a yellow label, then floats up to y 240
            // while fading over 2. The key is then removed from the list so the effect does not
            // replay on the next redraw.
            MonoSingleton<MonoCtl>.Instance.InvokeEvent(delegate ()
            {
                upgradeTipText.text = MainMenuUICtrl.getContentTxt("249");
                upgradeTipText.color = new Color(1, 1, 0, 1);
                upgradeTipText.transform.localPosition = new Vector3(5, 85, 0);
                upgradeTipText.transform.DOLocalMoveY(240, 2f);
                upgradeTipText.DOFade(0, 2f);

                MonoSingleton<ParticalManger>.Instance.PlayParticalNoPool((int)ParticleEffectType.UpdateSuccessAni, tankImg.transform, new Vector3(0, -60, 0));
                data.tankUpgradeAniLis.Remove(data.seleteTankId / 1000);
            }, 0.2f);
        }

        TankUpgradeManager.Instance.SetIsShowPoint();
    }

}

/// <summary>
/// Page state for TankUpgradePage; the level, start-time and animation collections are properties
/// that forward to TankUpgradeManager, so reads and writes here act on the manager's shared data.
/// </summary>
public class TankUpgradePageDate : UIDate
{
    /// <summary>
    /// Owned tank ids, in the order the selection arrows cycle through them.
    /// </summary>
    public List<int> ownerTankIdLis;

    public int seleteIndex;

    #region
    /// <summary>
    /// Free-coin cooldown length that CheckTimming compares against elapsed seconds; it returns 0.
    /// </summary>
    public float adTimming
    {
        get
        {
            return 0f;
        }
    }

    /// <summary>
    /// ES2 key under which the time of the last free-coin claim is saved.
    /// </summary>
    public string lastWatchTime_Key
    {
        get
        {
            return "lastWatchTime_TankUpgradePageDate";
        }
    }

    #region 坦克升级
    public Dictionary<int, int> dicTankLevel
    {
        get
        {
            return TankUpgradeManager.Instance.dicTankLevel;
        }

        set
        {
            TankUpgradeManager.Instance.dicTankLevel = value;
        }
    }
    public Dictionary<int, DateTime> dicTankUpgradeInfo
    {
        get
        {
            return TankUpgradeManager.Instance.dicTankUpgradeInfo;
        }

        set
        {
            TankUpgradeManager.Instance.dicTankUpgradeInfo = value;
        }
    }
    public List<int> tankUpgradeAniLis
    {
        get
        {
            return TankUpgradeManager.Instance.tankUpgradeAniLis;
        }

        set
        {
            TankUpgradeManager.Instance.tankUpgradeAniLis = value;
        }
    }
    #endregion
    #endregion

    /// <summary>
    /// Id of the selected owned tank, or 0 when the list has not been created; dividing it by 1000
    /// gives the key used in the manager's dictionaries.
    /// </summary>
    public int seleteTankId
    {
        get
        {
            if (ownerTankIdLis == null) return 0;
            return ownerTankIdLis[seleteIndex];
        }
    }

    /// <summary>
    /// Config rows for the selected tank's current level and its last level, both set by
    /// ShowDescrib.
    /// </summary>
    public TankUpgradeConfig tankUpgradeConfig;
    public TankUpgradeConfig tankUpgradeMaxConfig;
    public int seleteTankLevel;

    public bool isTimming;
    public DateTime lastWatchTime;


    public override void ClearDate()
    {
        if (ownerTankIdLis != null) ownerTankIdLis.Clear();
    }

    /// <summary>
    /// Resets the selection to the first tank and appends each owned tank not already listed; this
    /// method never removes entries, and only ClearDate drops them.
    /// </summary>
    public override void Reflesh()
    {
        if (ownerTankIdLis == null) ownerTankIdLis = new List<int>();
        seleteIndex = 0;
        foreach (var t in GlobalPersistanceData.Instance.AllTanks)
        {
            if (!t.Value.Owned.Value || ownerTankIdLis.Contains(t.Key))
                continue;

            ownerTankIdLis.Add(t.Key);
        }
    }
}
