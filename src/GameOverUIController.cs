/*
 * Runs the end-of-round screen. ShowGameOverUI fills the round's data into one shared instance.
 * setMessage stores kills, rank and gold and may play a rank effect first. initUI then picks
 * either a revive panel or the result page, based on game mode and config thresholds. The result
 * page goes through gameOverShow, an optional chest offer (showBox and ShowBox) and CloseBox into
 * _gameOverShow, which pays the currency reward, adds experience and starts GameOverShowAni.
 * Shared state includes the static instance, killCount and reviveTimes, and the isShowUpgrade flag
 * that the level-up listener sets and the Upgrade coroutine consumes. Rewarded-video offers, a
 * free-play tank purchase panel and sharing hang off the same page.
 */
using DG.Tweening;
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UniRx;

public class GameOverUIController : MonoBehaviour
{

    //HUD ///

    public bool inGameOver;

    public Text GemCountText;

    public Text CoinCountText;

    public Text killTip;

    public Animation aniRevive;

    public GameOverTip gameOverTip;

    /// <summary>
    /// Awake loads this flag, with true as the default when nothing is stored. _gameOverShow clears
    /// it, and OnDestroy writes it back under the key on the next line, so the value carries over
    /// to later sessions.
    /// </summary>
    public static bool isFirstGameOver; //是否为第一次打开的游戏结束UI
    private string isFirstGameOverKey = "isFirstGameOverGameOverUIController";
    /// <summary>
    /// Free-play purchase panel. _ShowFreePlay and HideFreePLay always change its alpha,
    /// interactable and blocksRaycasts together, so the panel is never visible but dead, or hidden
    /// but clickable.
    /// </summary>
    public CanvasGroup freePlayGroup;

    public GameObject demoParticalObj;

    /// 按钮等 /////////
    public Button freeBuyBt;

    public Button freeNoBuyBt;

    /// <summary>
    /// Filled by UPdateLocalMoney with twice the current price, shown next to nowPriceTxt.
    /// </summary>
    public Text lastPriceTxt;

    public Text nowPriceTxt;

    public Text realPriceTxt;

    public Text unitPriceTxt;

    public Text coinCountTxt;

    public Text gemCountTxt;

    public Image tankImg;

    public Sprite gemIcon;

    public Sprite coinIcon;



    public Text lastLevelTxt;//上一等级显示

    public Text nowLevelTxt;//现在等级显示

    public Text firstTxt;//上一等级奖品第一个数量 钻石

    public Text secondTxt;//上一等级奖品第二个数量 金币

    public Image firstIcon; //上一等级奖品第一个图标
    public Image secondIcon; //上一等级奖品第二个图标

    /// <summary>
    /// Assigned in Awake. If it is null, ShowGameOverUI creates a new screen from the "GameOverUI"
    /// resource. The static methods and the lambdas reach the live screen through this field.
    /// </summary>
    public static GameOverUIController instance;
    [HideInInspector]
    public float ReviveTime = 10;
    private float reviveTime = 10;

    public GameObject upgradeObj; //升级页面
    /// <summary>
    /// 是否显示升级提示
    /// </summary>
    private bool isShowUpgrade;

    /// <summary>
    /// 是否获取升级奖励
    /// </summary>
    private bool isGetUpgradeReward;
    /// <summary>
    /// 升级奖励内容
    /// </summary>
    RewardGood levelUpRewardGood;
    /// <summary>
    /// 升级奖励数量
    /// </summary>
    int levelRewardCount;
    //升级奖励钻石
    private int gemCount;
    //升级奖励金币
    private int coinCount;

    public int reviveKillCount = 8;
    public int reviveTask = 100;
    public int reviveLevel = 8;

    /// <summary>
    /// Compared in initUI against AdMgr.reviveCount in Endless mode, and against 1 in third mode,
    /// to decide whether a revive can still be offered. Awake and GameOverShowAni reset it to 0.
    /// </summary>
    public static int reviveTimes;

    /// <summary>
    /// Holds the level passed to UpdateIsShowUpgrade. ShowTip reads it once per settlement and sets
    /// it back to 0.
    /// </summary>
    private int upgradeLevel;
    //宝箱
    private bool isShowBoxAd;
    public GameObject top;
    public Text thirdTipText;
    public Text boxTitleTxt;
    public Image topRewardImg;
    public Button getRewardBt;
    public Button continueBt;
    public Transform goodBar;
    /// <summary>
    /// Static kill count for the current round. ShowGameOverUI writes it, and reviveShow,
    /// OnContinueShow, CloseBox, GameOverShowAni and waitinitUI read it.
    /// </summary>
    public static int killCount;
    private int level;
    private int task;
    private string killByWho;
    /// <summary>
    /// Share link base. ShareBtnClick appends ChartCtrl.MyRanking to it.
    /// </summary>
    private string url = "http://share.game-site.example?rank=";

    [SerializeField]
    public CanvasGroup canvasGroup;
    /// <summary>
    /// True from ShowGameOverUI or the public gameOverShow until HideGameOverUI. It keeps a second
    /// open from replaying the vibration and setMessage, and lets HideGameOverUI return early when
    /// nothing is open.
    /// </summary>
    bool isOpen;

    /// <summary>
    /// Puts the screen into a closed, invisible state. instance is set first so the static entry
    /// points can find this object straight away.
    /// </summary>
    private void Awake()
    {
        instance = this;
        isShowUpgrade = false;
        upgradeLevel = 0;
        isGetUpgradeReward = false;
        // The result page starts at alpha 0, so it only appears when GameOverShowAni raises it.
        gameOverCanvasGroup.alpha = 0;
        // The stored flag is read with true as the default, so on a first run isFirstGameOver
        // starts as true.
        isFirstGameOver = Singleton<TjTools>.Instance.LoadES2<bool>(isFirstGameOverKey, true);
        upgradeObj.SetActive(false);
        top.SetActive(false);
        thirdTipText.gameObject.SetActive(false);
        gameOverTip.gameObject.SetActive(false);
        reviveTimes = 0;

        // UniRx binding: the coin and gem texts follow the reactive values from now on, so later
        // AddCoin and AddGem calls refresh them without extra code here.
        GlobalPersistanceData.Instance.MyCoin.SubscribeToText(CoinCountText);
        GlobalPersistanceData.Instance.MyGem.SubscribeToText(GemCountText);

        // hide() also calls reviveHide and starts a 1 s fade of the main group. The two calls
        // after it close the free-play panel and the result page, so every panel begins hidden and
        // ignores taps.
        hide();
        HideFreePLay();
        gameOverHide();
        // The matching RemoveListener is in OnDestroy. Without it, the event would keep calling
        // into a destroyed screen.
        GameEvent.eventUpgrade.AddListener(UpdateIsShowUpgrade);
        GGManager.Log("游戏结束");
        // When GGManager.wudian is 0, the revive and bonus-reward buttons are scaled to zero.
        // initUI, gameOverShow and SetRewardShow check the same value again to skip the revive
        // panel, the chest and the bonus offer.
        if (GGManager.wudian == 0)
        {
            reviveUIBtnCircle.transform.localScale = Vector3.zero;
            reviveUIBtn.transform.localScale = Vector3.zero;
            rewardBt.transform.localScale = Vector3.zero;
        }
    }

    private void Start()
    {
        // Button listeners are wired once, in Start. Handlers that change every round (chest,
        // bonus card, free-play buy) are rebound later with RemoveAllListeners.
        initBtn();
    }

    /// <summary>
    /// Handler for the level-up event. It records that a level-up notice is due and collects the
    /// rewards of every level crossed. Upgrade reads these fields after the settlement animation
    /// starts.
    /// </summary>
    void UpdateIsShowUpgrade(int level)
    {
        isShowUpgrade = true;
        Debug.LogError("UpdateIsShowUpgrade:" + level);
        FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("k");
        // The lock animation on the main menu is requested only once the new level reaches
        // AdMgr.lockLevel and the animation has not been shown before.
        if (level >= AdMgr.lockLevel)
        {
            if (MainMenuUICtrl.isHaveShowLockAni == false)
                MainMenuUICtrl.isShowLockAni = true;
        }

        upgradeLevel = level;
        // The outer loop goes through config entries and the inner loop goes through each crossed
        // level. For example, lastLevel 3 and level 5 check j = 4 and j = 5 against every entry,
        // and the break stops after the first match for an entry. When several entries match, the
        // gem and coin amounts come from the last matching entry in config order.
        for (int i = 0; i < MyInfoData.getLevelRewardConfigure().Length; i++)
        {
            for (int j = PlayerInfoSystem.lastLevel + 1; j < level + 1; j++)
            {
                if (j.ToString() == MyInfoData.getLevelRewardConfigure()[i].levelId)
                {
                    gemCount = int.Parse(MyInfoData.getLevelRewardConfigure()[i].rewardGem);
                    coinCount = int.Parse(MyInfoData.getLevelRewardConfigure()[i].rewardCoin);
                    // An isAuto value of "0" marks the level's item as obtained and keeps its
                    // reward type and amount for the pop-up in Upgrade. Any other value marks it
                    // as not obtained and shows no pop-up.
                    if (MyInfoData.getLevelRewardConfigure()[i].isAuto == "0")
                    {
                        isGetUpgradeReward = true;
                        // rewardType is parsed as an int and cast straight to RewardGood. A
                        // non-numeric string throws here.
                        levelUpRewardGood = (RewardGood)int.Parse(MyInfoData.getLevelRewardConfigure()[i].rewardType);
                        levelRewardCount = int.Parse(MyInfoData.getLevelRewardConfigure()[i].rewardValue);
                        GameEvent.eventUpdateLevelRewardItemState(j, ItemState.Get);
                    }
                    else
                    {
                        GameEvent.eventUpdateLevelRewardItemState(j, ItemState.unGet);
                    }
                    break;
                }


            }
        }


    }



    /// <summary>
    /// DOKill stops a fade-out that hide() may still be running. Without it, the tween would keep
    /// pulling alpha back down after it is set to 1.
    /// </summary>
    public void show()
    {
        canvasGroup.DOKill();
        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = true;
        canvasGroup.interactable = true;
    }
    /// <summary>
    /// Input is turned off at once, while the alpha fades over 1 s, so taps cannot land on the
    /// fading screen.
    /// </summary>
    public void hide()
    {
        reviveHide();
        canvasGroup.DOFade(0, 1f);
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
    }

    /// <summary>
    /// Turns off input on the main group but leaves its alpha alone. OnBackToMainUi uses it so a
    /// second tap cannot fire while the scene changes.
    /// </summary>
    void setCanvasGroupInteractable()
    {
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
    }

    //升级提示
    void ShowUpgrade()
    {
        lastLevelTxt.text = string.Format(MainMenuUICtrl.getContentTxt("175"), PlayerInfoSystem.lastLevel.ToString());
        nowLevelTxt.text = string.Format(MainMenuUICtrl.getContentTxt("175"), PlayerInfoSystem.playerLevel.Value.ToString());
        GlobalPersistanceData.AddCoin(coinCount);
        GlobalPersistanceData.AddGem(gemCount);
        firstTxt.text = gemCount + ""; //gem
        secondTxt.text = coinCount + "";//coin
    }
    /// <summary>
    /// Static entry point at the end of a round. The round fields are always written, but the
    /// vibration, show() and setMessage run only on the first call before HideGameOverUI.
    /// </summary>
    public static void ShowGameOverUI(int _killCount, int level, int task, int goldCount, string killByWho, int rank)
    {
        if (instance == null)
        {
            // Awake runs inside Instantiate when the prefab is active, so instance is already set
            // by then. This assignment stores the same component.
            GameObject ui = Instantiate(Resources.Load<GameObject>("GameOverUI"));
            instance = ui.GetComponent<GameOverUIController>();
        }
        instance.inGameOver = true;
        instance.goldCount = goldCount;
        GameOverUIController.killCount = _killCount;
        instance.level = level;
        instance.task = task;
        instance.killByWho = killByWho;

        // isOpen guards against opening twice. A second call still overwrites the round fields
        // above before returning.
        if (instance.isOpen)
            return;

        // Vibrates once per opening, because the isOpen guard above returns before this on repeat
        // calls.
        VibratorCtrl.instance.playVibrator();
        instance.isOpen = true;

        instance.show();
        // Both branches call setMessage with the same arguments. The first one also clears
        // isFreePlay once a free-play run is reported as finished.
        if (Singleton<TankFreeManager>.Instance.isFreePlay && Singleton<TankFreeManager>.Instance.IsFreePlayFinish())
        {
            Singleton<TankFreeManager>.Instance.isFreePlay = false;
            instance.setMessage(_killCount, level, task, goldCount, killByWho, rank);
        }
        else
        {
            instance.setMessage(_killCount, level, task, goldCount, killByWho, rank);
        }

        //卡榜去皇冠
        if (FindObjectOfType<ChartCtrl>() != null)
            FindObjectOfType<ChartCtrl>().SetIsShowCrown(false);
    }

    /// <summary>
    /// Closes the screen only if it is open. It hides the main group and the result page, and gives
    /// the chart its crown back.
    /// </summary>
    public static void HideGameOverUI()
    {
        if (!instance.isOpen)
            return;
        instance.inGameOver = false;
        instance.isOpen = false;
        instance.hide();
        instance.gameOverHide();
        //卡榜去皇冠
        if (FindObjectOfType<ChartCtrl>() != null)
            FindObjectOfType<ChartCtrl>().SetIsShowCrown(true);
    }

    /// <summary>
    /// Clears the free-play flag right away, then shows the purchase panel after a one-second
    /// delay.
    /// </summary>
    void ShowFreePlay()
    {
        Singleton<TankFreeManager>.Instance.isFreePlay = false;
        StartCoroutine(_ShowFreePlay());
    }

    /// <summary>
    /// Fills and shows the free-play purchase panel. The start time is recorded only the first
    /// time, which isShowStart tracks. The buy button's listeners are removed before rebinding so
    /// repeat shows do not stack purchase requests.
    /// </summary>
    IEnumerator _ShowFreePlay()
    {
        yield return new WaitForSeconds(1f);
        if (!Singleton<TankFreeManager>.Instance.isShowStart)
        {
            Singleton<TankFreeManager>.Instance.startTiming = System.DateTime.Now;
            Singleton<TankFreeManager>.Instance.isShowStart = true;
        }
        freePlayGroup.alpha = 1;
        freePlayGroup.interactable = true;
        freePlayGroup.blocksRaycasts = true;
        demoParticalObj.SetActive(true);
        gemCountTxt.text = Singleton<TankFreeManager>.Instance.GetCurrentDemoInfo().rewardGemCount + "";
        coinCountTxt.text = Singleton<TankFreeManager>.Instance.GetCurrentDemoInfo().rewardCoinCount + "";
        freeBuyBt.onClick.RemoveAllListeners();
        Singleton<TankFreeManager>.Instance.MarkCurrentFreeTank();
        freeBuyBt.onClick.AddListener(() =>
        {
            IAP_Ad.RequestBuy(Singleton<TankFreeManager>.Instance.GetCurrentDemoGoodId());
        });
        // The static success event is nulled before the handler is added. Handlers from earlier
        // shows are dropped, so only one unlock reward runs per purchase.
        TankFreeManager.tanFreeBuySuccessEvent = null;
        // The tank id is copied into a local before the lambda. The unlock reward then uses the
        // tank shown now, even if demoTankId changes before the purchase finishes.
        var tankId = Singleton<TankFreeManager>.Instance.demoTankId;
        TankFreeManager.tanFreeBuySuccessEvent += () =>
        {
            // After the unlock reward closes, this hides the panel, continues to the result page
            // through OnFreeNoBuyBtClick, resets the free-play flags and grants the demo's coin
            // and gem bonus.
            MonoSingleton<RewardManager>.Instance.ShowReward(RewardType.UnLock, RewardGood.tankSkin, tankId, () =>
            {
                OnFreeNoBuyBtClick();
                Singleton<TankFreeManager>.Instance.isShowStart = false;
                Singleton<TankFreeManager>.Instance.isFreePlay = false;
                GlobalPersistanceData.AddCoin(Singleton<TankFreeManager>.Instance.GetCurrentDemoInfo().rewardCoinCount);
                GlobalPersistanceData.AddGem(Singleton<TankFreeManager>.Instance.GetCurrentDemoInfo().rewardGemCount);
            });
            Singleton<TankFreeManager>.Instance.SetIsShowMain(false);
        };

        tankImg.sprite = SimpleLoader.LoadTankIcon(Singleton<TankFreeManager>.Instance.demoTankId + "");
        UPdateLocalMoney();
    }

    /// <summary>
    /// Splits the store price text on spaces. It expects a unit first and a number second. For
    /// example, "$ 1.99" gives unit "$", current price "1.99" and crossed-out price "3.98". Fewer
    /// than two parts throws IndexOutOfRangeException, and a non-numeric second part makes
    /// float.Parse throw.
    /// </summary>
    void UPdateLocalMoney()
    {
        string[] tempPrices = Singleton<TankFreeManager>.Instance.GetCurrentPriceTxt().text.Split(new char[] { ' ' });
        unitPriceTxt.text = tempPrices[0];
        nowPriceTxt.text = tempPrices[1];
        Debug.Log(" tempPrices[0]:" + tempPrices[0] + " tempPrices[1]:" + tempPrices[1]);

        lastPriceTxt.text = (float.Parse(tempPrices[1]) * 2).ToString();
    }

    void HideFreePLay()
    {
        freePlayGroup.alpha = 0;
        freePlayGroup.interactable = false;
        freePlayGroup.blocksRaycasts = false;
        demoParticalObj.SetActive(false);
    }

    /// <summary>
    /// Declining the offer, or finishing the purchase reward, hides the panel and resumes the
    /// normal result flow. It uses the stored round fields and the _rank from setMessage.
    /// </summary>
    void OnFreeNoBuyBtClick()
    {
        HideFreePLay();
        setMessage(killCount, level, task, goldCount, killByWho, _rank);
    }

    /// <summary>
    /// Shows the revive offer in place of the result page. The "tip" text starts fully transparent,
    /// the give-up button is hidden until ShowGiveUpBt runs, and the big revive graphic appears
    /// only after the dead banner finishes its 1.5 s fade.
    /// </summary>
    void reviveShow()
    {

        GGManager.Log("复活页面");
        transform.Find("revive/tip").GetComponent<Text>().color = new Color(1, 1, 1, 0);
        Singleton<GameAnalysticCtrl>.Instance.GA_ReviveShow();
        gameOverHide();
        bigRevive.SetActive(false);
        deadShowCanvaGroup.alpha = 0;

        reviveUIBtn.interactable = true;
        reviveUIBtnCircle.interactable = true;
        contineBtn.interactable = true;
        contineBtn.gameObject.SetActive(false);
        // Invoke takes the method name as a string, so renaming ShowGiveUpBt breaks the delayed
        // path without a compile error. The delay comes from AdMgr.invokeShowGiveUpTime.
        if (AdMgr.isInvokeShowGiveup == 1)
        {
            Invoke("ShowGiveUpBt", AdMgr.invokeShowGiveUpTime);
        }
        else
        {
            ShowGiveUpBt();
        }

        reviveKillText.text = killCount + "";
        reviveCanvasGroup.DOFade(1, 0.5f);
        reviveCanvasGroup.interactable = true;
        reviveCanvasGroup.blocksRaycasts = true;
        // The Android back key is tied to OnContinueShow while this panel is up, so pressing back
        // counts as giving up the revive.
        AndroidBack.instance.PushBackStack(reviveCanvasGroup, OnContinueShow);
        deadShowCanvaGroup.DOFade(1, 1.5f).OnComplete(() =>
        {
            bigRevive.SetActive(true);
            // The banner's alpha is set back to 0 when the fade ends. The banner only flashes
            // before the big revive graphic takes its place.
            deadShowCanvaGroup.alpha = 0;
            MonoSingleton<UITweenTool>.Instance.playAnimation(instance.aniRevive, "Revive");
        });
        MonoSingleton<AudioController>.Instance.SoundPlay(AudioName.fly, 1.5f, GlobalPersistanceData.Instance.SFXVolume);
    }

    private void ShowGiveUpBt()
    {
        contineBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the revive panel at once with no tween. An earlier DOFade on the group is not killed
    /// here.
    /// </summary>
    void reviveHide()
    {
        reviveCanvasGroup.alpha = 0;
        reviveCanvasGroup.interactable = false;
        reviveCanvasGroup.blocksRaycasts = false;
    }

    /// <summary>
    /// Moves the replay button to a fixed anchored x of 506. SetReplayLeft uses 230 at the same y.
    /// </summary>
    public void SetReplayMiddle()
    {
        replayBtn.GetComponent<RectTransform>().anchoredPosition = new Vector3(506, -178, 0);
    }

    public void SetReplayLeft()
    {
        replayBtn.GetComponent<RectTransform>().anchoredPosition = new Vector3(230, -178, 0);
    }

    /// <summary>
    /// True starts an endless yoyo scale to 1.4 over 0.7 s. False kills the tween, which leaves the
    /// heart at whatever scale it had reached.
    /// </summary>
    void HeartAnimPlay(bool isPlay)
    {
        if (isPlay)
            Heart.rectTransform.DOScale(1.4f, 0.7f).SetLoops(-1, LoopType.Yoyo);
        else
            Heart.rectTransform.DOKill();
    }

    /// <summary>
    /// Public entry that marks the screen open and runs the result flow with the stored round
    /// fields.
    /// </summary>
    public void gameOverShow(bool isCloseRevive)
    {

        isOpen = true;
        gameOverShow(killCount, level, task, isCloseRevive);
    }

    /// <summary>
    /// When GGManager.wudian is 0, the chest offer is skipped and CloseBox goes straight to
    /// settlement. Otherwise the chest coroutine decides which chest to show.
    /// </summary>
    void gameOverShow(int killCount, int level, int task, bool isCloseRevived)
    {
        GGManager.Log("游戏完成获取奖励页面");
        if (GGManager.wudian == 0)
        {
            CloseBox();
        }
        else
        {
            StartCoroutine(showBox(isCloseRevived));

        }

    }

    /// <summary>
    /// Picks the chest by rank: rank 1 gets box 3, ranks up to 4 get box 2, and any larger rank
    /// gets box 1. For example, rank 3 gives box 2. Outside HighLevel, a two-second tip is shown
    /// first. For ranks other than 1, the tip is skipped when the player gave up a revive.
    /// </summary>
    IEnumerator showBox(bool isCloseRevived)
    {
        // Waits one frame before playing music and changing the tip.
        yield return 0;

        MonoSingleton<AudioController>.Instance.BGMPlay(AudioName.Settlementout, GlobalPersistanceData.Instance.SFXVolume);
        if (_rank == 1)
        {
            if (GlobalPersistanceData.CurrentGameMode != GlobalPersistanceData.GameMode.HighLevel)
            {
                thirdTipText.gameObject.SetActive(true);
                if (MainMenuUICtrl.isThirdModle)
                {
                    thirdTipText.text = MainMenuUICtrl.getContentTxt("310");
                    // GetComponentsInChildren also returns the Text on the tip object itself, so
                    // the tip and every child Text get the same string.
                    foreach (var text in thirdTipText.transform.GetComponentsInChildren<Text>())
                    {
                        text.text = MainMenuUICtrl.getContentTxt("310");
                    }
                }
                else
                {
                    thirdTipText.text = MainMenuUICtrl.getContentTxt("123");
                    foreach (var text in thirdTipText.transform.GetComponentsInChildren<Text>())
                    {
                        text.text = MainMenuUICtrl.getContentTxt("123");
                    }
                }
                yield return new WaitForSeconds(2);
                thirdTipText.gameObject.SetActive(false);

            }
            ShowBox(3);
        }
        else
        {
            if (isCloseRevived == false && GlobalPersistanceData.CurrentGameMode != GlobalPersistanceData.GameMode.HighLevel)
            {
                thirdTipText.gameObject.SetActive(true);
                thirdTipText.text = MainMenuUICtrl.getContentTxt("123");
                var all = thirdTipText.transform.GetComponentsInChildren<Text>();
                for (int i = 0; i < all.Length; i++)
                {
                    all[i].text = MainMenuUICtrl.getContentTxt("123");
                }

                yield return new WaitForSeconds(2);
                thirdTipText.gameObject.SetActive(false);
            }

            if (_rank <= 4)
            {
                ShowBox(2);
            }
            else
            {
                ShowBox(1);
            }


        }
    }


    /// <summary>
    /// Final settlement step, reached through CloseBox. It counts the play, flags a new user's
    /// first death, logs the mode, pays the reward, adds experience, picks the revive button state
    /// and then plays the result animation.
    /// </summary>
    void _gameOverShow(int killCount, int level, int task)
    {

        Singleton<TaskMgr>.Instance.SetPlayTimes(1);
        // The first time this runs on a device, the saved key is missing, so IsFirstDiedNewuser
        // becomes true and the key is saved. Every later settlement sets it to false.
        if (ES2.Exists(IAP_Ad.IsFirstDiedNewuserKey))
        {
            IAP_Ad.IsFirstDiedNewuser = false;
        }
        else
        {
            IAP_Ad.IsFirstDiedNewuser = true;
            ES2.Save(true, IAP_Ad.IsFirstDiedNewuserKey);
        }
        if (GlobalPersistanceData.CurrentGameMode == GlobalPersistanceData.GameMode.Endless) //无尽模式
        {
            AnalyzeLogic.LogEvent("SettlementScreen", "click", "Settlement_EndLess_time");
        }
        else if (GlobalPersistanceData.CurrentGameMode == GlobalPersistanceData.GameMode.HighLevel)  //限时模式
        {
            AnalyzeLogic.LogEvent("SettlementScreen", "click", "Settlement_Time_time");
        }

        else if (GlobalPersistanceData.CurrentGameMode == GlobalPersistanceData.GameMode.MidLevel)  //大乱斗模式
        {
            AnalyzeLogic.LogEvent("SettlementScreen", "click", "Settlement_Battle_time");
        }
        GiftPackageCtrl.playCount++;
        Singleton<GameAnalysticCtrl>.Instance.interId = 0;
        replayBtn.interactable = true;
        reviveBtn.interactable = true;
        doubleBtn.interactable = true;
        shareBtn.interactable = true;
        backtoMainUIBtn.interactable = true;
        // Adds this round's experience and fills expTxt. It uses _killCount and _rank from
        // setMessage, not the method's parameters.
        instance.UpdateExp(_killCount, _rank);
        // The interstitial is skipped when the player already tapped the chest video this round.
        if (!isShowBoxAd)
            IAP_Ad.ShowInterAd();
        // SetReward uses up one multiplier charge if there is one. HighLevel pays the result in
        // gems, and every other mode pays it in coins.
        int reward = SetReward();

        if (GlobalPersistanceData.CurrentGameMode == GlobalPersistanceData.GameMode.HighLevel)
        {
            GlobalPersistanceData.AddGem(reward);
        }
        else
        {
            GlobalPersistanceData.AddCoin(reward);
        }

        if (GlobalPersistanceData.CurrentGameMode == GlobalPersistanceData.GameMode.Endless)
        {

            if (GameCtrl.instance.canRevice)
            {
                MyLog.DebugLog($"结算界面： killCount:{killCount}  {AdMgr.settlementrevivekill},level:{level}  {AdMgr.settlementrevivelevel},task:{task} {AdMgr.settlementrevivetask},canRevice:{GameCtrl.instance.canRevice},Value:{IAP_Ad.IsVideoADPlayable.Value}", MyLog.LogColor.blue);
                // In Endless, the revive button appears if any one threshold is met (kills, level
                // or task) and GameCtrl still allows a revive. Every branch below then plays the
                // same result animation.
                if ((killCount >= AdMgr.settlementrevivekill || level >= AdMgr.settlementrevivelevel || task >= AdMgr.settlementrevivetask) && GameCtrl.instance.canRevice)
                {
                    reviveBtn.gameObject.SetActive(true);
                    GameOverShowAni(1);
                }
                else
                {
                    reviveBtn.gameObject.SetActive(false);
                    GameOverShowAni(1);
                }
            }
            else
            {
                reviveBtn.gameObject.SetActive(false);
                GameOverShowAni(1);
            }
        }
        else if (GlobalPersistanceData.CurrentGameMode == GlobalPersistanceData.GameMode.HighLevel)
        {
            TestCtrl.instance.ai攻击 = false;
            TestCtrl.instance.ai移动 = false;
            reviveBtn.gameObject.SetActive(false);
            GameOverShowAni(1);
        }
        else
        {
            reviveBtn.gameObject.SetActive(false);
            GameOverShowAni(1);
        }
        // Hides the chest sparkle when no rewarded video is ready.
        if (!IAP_Ad.IsVideoADPlayable.Value)
        {
            box_startPartical.SetActive(false);
        }
        gameOverCanvasGroup.interactable = true;
        gameOverCanvasGroup.blocksRaycasts = true;
        // The back key now goes to OnBackToMainUi while the result page is up.
        AndroidBack.instance.PushBackStack(gameOverCanvasGroup, OnBackToMainUi);
        //下一次进入游戏就不是第一次打开游戏结束界面了
        isFirstGameOver = false;
    }


    /// <summary>
    /// Wires the fixed buttons once. The two revive buttons share the same flow: the revive happens
    /// only after a rewarded video, and if no video is ready, tapping them does nothing.
    /// </summary>
    void initBtn()
    {
        reviveUIBtnCircle.onClick.AddListener(() =>
        {
            Singleton<GameAnalysticCtrl>.Instance.videoId = 0;
            GlobalPersistanceData.Instance.reviveVideo = ReviveType.clickNotDone;

            if (GlobalPersistanceData.Instance.reviveVideo == ReviveType.normal) //normal是先复活
            {
                GameCanvasGroupCtrl.instance.Show();
            }
            if (GlobalPersistanceData.Instance.reviveVideo == ReviveType.clickNotDone)  //clickNotDone 是先广告后复活
            {
                if (IAP_Ad.GetIsVideoADPlayable(0))
                    IAP_Ad.ShowAD(new IAP_Ad.AdCallbackRevive(ReviveType.clickNotDone), () =>
                    {
                        reviveUIBtnCircle.interactable = false;
                        GameCtrl.instance.canRevice = false;
                        HideGameOverUI();
                    });
            }
        });
        reviveUIBtn.onClick.AddListener(() =>
        {
            Singleton<GameAnalysticCtrl>.Instance.videoId = 0;
            GlobalPersistanceData.Instance.reviveVideo = ReviveType.clickNotDone;
            if (GlobalPersistanceData.Instance.reviveVideo == ReviveType.normal) //normal是先复活
            {
                GameCanvasGroupCtrl.instance.Show();
            }
            if (GlobalPersistanceData.Instance.reviveVideo == ReviveType.clickNotDone) //clickNotDone 是先广告后复活
            {
                if (IAP_Ad.GetIsVideoADPlayable(0))
                    IAP_Ad.ShowAD(new IAP_Ad.AdCallbackRevive(ReviveType.clickNotDone), () =>
                    {
                        reviveUIBtn.interactable = false;
                        GameCtrl.instance.canRevice = false;
                        HideGameOverUI();
                    });
            }
        });
        contineBtn.onClick.AddListener(OnContinueShow);
        replayBtn.onClick.AddListener(RePlayGame);
        backtoMainUIBtn.onClick.AddListener(OnBackToMainUi);
        // Goes back to the main menu and asks it to open its upgrade page.
        upgradeBtn.onClick.AddListener(() =>
        {
            OnBackToMainUi();
            Singleton<GameAnalysticCtrl>.Instance.GA_SettlementUpgrade();
            MainMenuUICtrl.isShowUpgradePage = true;
        });
        // Sharing is offered once per showing. The button hides itself before the share dialog
        // opens.
        shareBtn.onClick.AddListener(() =>
        {
            Singleton<GameAnalysticCtrl>.Instance.GA_ShareSettlement(100);
            shareBtn.gameObject.SetActive(false);
            shareBtn.interactable = false;
            GA_Ctrl.ShareCount(true);
            ShareBtnClick();
        });
        // A bonus video that grants 25 gems times the active gem multiplier. The five-times charge
        // is checked before the double one. The charge is only read here; SetReward is where it
        // gets used up.
        rewardNativeBt.onClick.AddListener(() =>
        {
            Singleton<GameAnalysticCtrl>.Instance.videoId = 4;
            if (IAP_Ad.GetIsVideoADPlayable(4))
            {
                int times = 1;
                if (Singleton<PlayerBufferCtrl>.Instance.gemBuffer.Value.ContainsKey(PlayerBufferCtrl.fivetimes) && Singleton<PlayerBufferCtrl>.Instance.gemBuffer.Value[PlayerBufferCtrl.fivetimes] > 0)
                {
                    times = PlayerBufferCtrl.fivetimes;
                }
                else if (Singleton<PlayerBufferCtrl>.Instance.gemBuffer.Value.ContainsKey(PlayerBufferCtrl.doubleTimes) && Singleton<PlayerBufferCtrl>.Instance.gemBuffer.Value[PlayerBufferCtrl.doubleTimes] > 0)
                {
                    times = PlayerBufferCtrl.doubleTimes;
                }
                IAP_Ad.ShowAD(new IAP_Ad.AdCallbackGem(0, "Dam_Freevideowatch", () =>
                {
                    MonoSingleton<RewardManager>.Instance.ShowReward(RewardType.WatchAd, RewardGood.gem, 25 * times, () =>
                    {
                        rewardNativeBt.gameObject.SetActive(false);
                    });

                }));
            }
        });
        freeNoBuyBt.onClick.AddListener(OnFreeNoBuyBtClick);

    }

    /// <summary>
    /// Turns off the button and the group's input before firing the event, so a double tap or back
    /// press cannot send gotoMainUI twice.
    /// </summary>
    void OnBackToMainUi()
    {
        Singleton<GameAnalysticCtrl>.Instance.GA_HomeBtn();
        backtoMainUIBtn.interactable = false;
        setCanvasGroupInteractable();
        FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("m");
        GameEvent.evtGameOver(GameOverOperationType.gotoMainUI);
    }

    /// <summary>
    /// Giving up a revive, by button or back key. It hides the revive panel and enters the result
    /// flow with isCloseRevived true, which skips the tip text in showBox for ranks other than 1.
    /// </summary>
    void OnContinueShow()
    {
        Singleton<GameAnalysticCtrl>.Instance.GA_NoReviveWatchVedio(killCount); //无尽模式  残念  (视频用完没续币)
        contineBtn.interactable = false;
        reviveHide();
        gameOverShow(killCount, level, task, true);
    }

    /// <summary>
    /// Changes only the displayed gold to double the stored goldCount. No currency is added here.
    /// </summary>
    public void doubleText()
    {
        goldCountText.text = (goldCount * 2).ToString();
    }

    /// <summary>
    /// Restart path, also used after the tank-trial ad. The restart event fires before the screen
    /// closes and the game canvas is shown. The doubleBtn canvas is switched off so the next round
    /// starts without it.
    /// </summary>
    void RePlayGame()
    {
        Singleton<GameAnalysticCtrl>.Instance.GA_RestartBtn();
        replayBtn.interactable = false;
        TestCtrl.instance.ai攻击 = true;
        TestCtrl.instance.ai移动 = true;
        GameEvent.evtGameOver(GameOverOperationType.restart);
        HideGameOverUI();
        GameCanvasGroupCtrl.instance.Show();

        replayBtn.interactable = true;
        //这里特殊处理一下，但是不知道为什么会报空指针，只能在这种方式下处理了！
        if (BattleMonoCtrl.instance != null)
        {
            //击杀图标重置
            BattleMonoCtrl.instance.resetMat();
        }

        SetGemShow(doubleBtn.gameObject, false);
        box_startPartical.SetActive(false);

        Singleton<GameAnalysticCtrl>.Instance.AddPlayTimes();
        Singleton<GameAnalysticCtrl>.Instance.UpdateStartGameTime();
        FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("l");
    }


    /// <summary>
    /// Decides between the revive panel and the result page. Endless mode without third mode offers
    /// a revive if any threshold is met and all four other conditions hold. Third mode offers at
    /// most one revive, never at rank 1. HighLevel plays a time-over overlay first, and MidLevel
    /// goes straight to results. With third mode off, any other game mode matches no branch.
    /// </summary>
    void initUI(int killCount, int level = 1, int task = 0)
    {
        isShowBoxAd = false;

        if (GlobalPersistanceData.CurrentGameMode == GlobalPersistanceData.GameMode.Endless && MainMenuUICtrl.isThirdModle == false)
        {
            MyLog.DebugLog($"killCount:{killCount}  {AdMgr.Bigrevivekill},level:{level}  {AdMgr.Bigrevivelevel},task:{task} {AdMgr.Bigrevivetask},canRevice:{GameCtrl.instance.canRevice},Value:{IAP_Ad.IsVideoADPlayable.Value},reviveTimes{reviveTimes}  {AdMgr.reviveCount}", MyLog.LogColor.blue);
            // Example: with kills 12 and Bigrevivekill 10, reviveTimes 0 and reviveCount 1, a
            // playable ad and wudian not 0, the revive panel is shown. With reviveTimes at 1, the
            // result page is shown.
            if ((killCount >= AdMgr.Bigrevivekill || level >= AdMgr.Bigrevivelevel || task >= AdMgr.Bigrevivetask) && (reviveTimes < AdMgr.reviveCount && IAP_Ad.GetIsVideoADPlayable(0) && GGManager.wudian != 0))
            {
                MyLog.DebugLog($"显示复活", MyLog.LogColor.blue);
                reviveShow();
                HeartAnimPlay(true);
            }
            else
            {
                MyLog.DebugLog($"不显示复活", MyLog.LogColor.blue);
                reviveHide();
                HeartAnimPlay(false);
                gameOverShow(killCount, level, task, false);
            }

        }
        else if (MainMenuUICtrl.isThirdModle)
        {
            if (reviveTimes < 1 && _rank != 1 && GGManager.wudian != 0)
            {
                reviveShow();
                HeartAnimPlay(true);
            }
            else
            {
                gameOverShow(killCount, level, task, false);

            }
        }
        else if (GlobalPersistanceData.CurrentGameMode == GlobalPersistanceData.GameMode.HighLevel)
        {
            Singleton<GameAnalysticCtrl>.Instance.interId = 1;
            reviveHide();
            // The overlay comes from Resources and fades in over 1 s. Only when that fade
            // completes does the result page start and the overlay get destroyed.
            var timeOver = Instantiate(Resources.Load<GameObject>("timeOver"));
            var timeOverGroup = timeOver.GetComponent<CanvasGroup>();
            timeOverGroup.alpha = 0;
            timeOverGroup.DOFade(1, 1).OnComplete(() =>
            {
                gameOverShow(killCount, level, task, false);
                Destroy(timeOver);
            });
            rankGo.SetActive(true);
        }
        else if (GlobalPersistanceData.CurrentGameMode == GlobalPersistanceData.GameMode.MidLevel)
        {
            reviveHide();
            gameOverShow(killCount, level, task, false);
            rankGo.SetActive(true);
        }
    }

    /// 宝箱相关



    //宝箱显示



    void ShowBox(int boxId)
    {
        top.SetActive(true);
        getRewardBt.gameObject.SetActive(true);
        getRewardBt.GetComponentInChildren<Text>().text = "获取";
        boxTitleTxt.text = MainMenuUICtrl.getContentTxt("300");//开启宝箱可获得额外奖励
        BoxConfig box = MyInfoData.GetBoxConfig(boxId);
        // The goods bar and each of its children are hidden, so nothing from the last chest stays
        // visible.
        goodBar.gameObject.SetActive(false);
        foreach (var item in goodBar)
        {
            (item as Transform).gameObject.SetActive(false);
        }
        var coinCount = int.Parse(box.coin);
        var gemCount = int.Parse(box.gem);
        var expCount = int.Parse(box.exp);

        switch (boxId)
        {
            case 1:
                topRewardImg.sprite = Resources.Load<Sprite>("UI/top/宝箱1");
                break;
            case 2:
                topRewardImg.sprite = Resources.Load<Sprite>("UI/top/宝箱2");
                break;
            case 3:
                topRewardImg.sprite = Resources.Load<Sprite>("UI/top/宝箱3");
                break;

        }




        // ShowBox runs once per round, so listeners are cleared before binding. Otherwise one tap
        // would start several ads. The button and the chest image run the same ad flow with the
        // amounts captured above.
        getRewardBt.onClick.RemoveAllListeners();
        getRewardBt.onClick.AddListener(() =>
        {

            // With no video available, the tap does nothing. The player can still leave through
            // the continue button.
            if (IAP_Ad.GetIsVideoADPlayable(1))
            {
                Debug.LogError("Box ad");
                isShowBoxAd = true;
                Singleton<GameAnalysticCtrl>.Instance.videoId = 2;
                IAP_Ad.ShowAD(new IAP_Ad.AdCallBackCommon(() =>
                {
                    OnBoxAdFinihSuccess(coinCount, gemCount, expCount);
                }, OnBoxAdFinihFailed));
            }

        });
        topRewardImg.GetComponent<Button>().onClick.RemoveAllListeners();
        topRewardImg.GetComponent<Button>().onClick.AddListener(() =>
        {
            if (IAP_Ad.GetIsVideoADPlayable(1))
            {
                Debug.LogError("Box ad");
                isShowBoxAd = true;
                Singleton<GameAnalysticCtrl>.Instance.videoId = 2;
                IAP_Ad.ShowAD(new IAP_Ad.AdCallBackCommon(() =>
                {
                    OnBoxAdFinihSuccess(coinCount, gemCount, expCount);
                }, OnBoxAdFinihFailed));
            }

        });
        continueBt.onClick.RemoveAllListeners();
        continueBt.onClick.AddListener(CloseBox);
        // Plays the chest sound one second after the offer appears. Invoke finds SoundBoxMusic by
        // its name string.
        Invoke("SoundBoxMusic", 1);
    }

    void SoundBoxMusic()
    {
        MonoSingleton<AudioController>.Instance.SoundPlay(AudioName.comeout, GlobalPersistanceData.Instance.SFXVolume);
    }


    /// <summary>
    /// Builds the reward list only from positive amounts. For example, coin 100, gem 0 and exp 50
    /// give two entries. CloseBox runs when the reward window closes, so settlement waits for that.
    /// </summary>
    void OnBoxAdFinihSuccess(int coinCount, int gemCount, int expCount)
    {
        top.SetActive(false);

        List<RewardInfo> rewardInfos = new List<RewardInfo>();
        if (coinCount > 0)
        {
            rewardInfos.Add(new RewardInfo(RewardType.Extra, RewardGood.coin, coinCount));
        }

        if (gemCount > 0)
        {
            rewardInfos.Add(new RewardInfo(RewardType.Extra, RewardGood.gem, gemCount));
        }

        if (expCount > 0)
        {
            rewardInfos.Add(new RewardInfo(RewardType.Extra, RewardGood.exp, expCount));
        }
        MonoSingleton<RewardManager>.Instance.ShowReward(rewardInfos.ToArray(), CloseBox);
        MonoSingleton<AudioController>.Instance.SoundPlay(AudioName.open, GlobalPersistanceData.Instance.SFXVolume);

    }
    /// <summary>
    /// A failed or cancelled ad still closes the chest, so the round always reaches settlement.
    /// </summary>
    void OnBoxAdFinihFailed()
    {
        Debug.LogError("OnBoxAdFinihFailed");
        CloseBox();
    }

    /// <summary>
    /// Leaves the chest offer and runs settlement. It is reached directly when wudian is 0, and
    /// otherwise from the continue button or either ad outcome.
    /// </summary>
    void CloseBox()
    {
        top.SetActive(false);
        _gameOverShow(killCount, level, task);
    }

    ////结算界面

    int _killCount;
    /// <summary>
    /// _killCount, _rank and _goldCount are setMessage's copies of the round data. showBox, initUI,
    /// setNameText and OnFreeNoBuyBtClick read _rank, UpdateExp gets _killCount, and SetReward uses
    /// _goldCount.
    /// </summary>
    int _rank;
    int _goldCount;
    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="killCount">此次击杀数</param>
    /// <param name="level">等级</param>
    /// <param name="task">任务经验</param>
    /// <param name="goldCount">金币数</param>
    /// <param name="killByWho">死于谁</param>
    /// <param name="rank"> 排名</param>
    public void setMessage(int killCount, int level, int task, int goldCount, string killByWho, int rank)
    {
        MyLog.DebugLog("jinbishuliang:  " + goldCount, MyLog.LogColor.yellow);
        AdMgr.Instance.interCout++;
        MyLog.DebugLog("paihang:" + rank, MyLog.LogColor.blue);
        killCountText.text = killCount.ToString();
        rankText.text = rank.ToString();
        _killCount = killCount;
        _rank = rank;
        _goldCount = goldCount;

        if (GlobalPersistanceData.CurrentGameMode == GlobalPersistanceData.GameMode.MidLevel && rank == 1)
        {
            GameObject battle = Instantiate(Resources.Load<GameObject>("BattleNo1"));
            BattleFPXCtrl fpx = battle.GetComponent<BattleFPXCtrl>();
            fpx.init(1);
            // The coroutine is started by its name string, so renaming waitinitUI breaks this
            // without a compile error.
            StartCoroutine("waitinitUI", fpx.holdOnTime);
        }
        else if (GlobalPersistanceData.CurrentGameMode == GlobalPersistanceData.GameMode.HighLevel && rank <= 3)
        {
            FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("h");
            GameObject battle = Instantiate(Resources.Load<GameObject>("BattleNo1"));
            BattleFPXCtrl fpx = battle.GetComponent<BattleFPXCtrl>();
            fpx.init(rank);
            StartCoroutine("waitinitUI", fpx.holdOnTime);

        }
        else
        {
            FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("e");
            initUI(killCount, level, task);
        }
        setNameText();
    }

    /// <summary>
    /// Passes only the static killCount, so level and task take initUI's defaults of 1 and 0.
    /// </summary>
    IEnumerator waitinitUI(float time)
    {
        yield return new WaitForSeconds(time);
        initUI(killCount);
    }

    /// <summary>
    /// Fills the localized labels. It must run after setMessage has written rankText and
    /// killCountText, because the tip is computed by parsing them back to ints.
    /// </summary>
    void setNameText()
    {
        expNameTxt.text = MainMenuUICtrl.getContentTxt("179");   //世界排名
        rankNameText.text = MainMenuUICtrl.getContentTxt("116");   //本次排名
        killNameText.text = MainMenuUICtrl.getContentTxt("117");   //本次得分
        goldNameCountText.text = MainMenuUICtrl.getContentTxt("51");   //金币名字
        replayNameText.text = MainMenuUICtrl.getContentTxt("65");   //重新开始
        reviveNameText.text = MainMenuUICtrl.getContentTxt("62");   //复活名字
        rewardsNameText.text = MainMenuUICtrl.getContentTxt("118");   //奖励名字
        rewardsCountText.text = MainMenuUICtrl.getContentTxt("119");   //称号

        // The "XXX" placeholder becomes hurtMenName in red, padded with one space on each side.
        killTip.text = MainMenuUICtrl.getContentTxt("61").Replace("XXX", string.Format("<color=#FF0000FF>{0}{1}{2}</color>", " ", hurtMenName, " "));
        reviveTxt.text = MainMenuUICtrl.getContentTxt("62");
        MyLog.DebugLog(rankText.text + "   " + killCountText.text, MyLog.LogColor.blue);
        tiptxt.text = GetTip.GetOGameOverTip(int.Parse(rankText.text), int.Parse(killCountText.text));

        // Outside third mode, every Text under "Mid/gameover" gets the same string. In third mode,
        // rank 1 gets its own string, and other ranks get a string followed by the rank number, so
        // rank 4 ends in "4".
        var all = transform.Find("Mid/gameover").GetComponentsInChildren<Text>();
        for (int i = 0; i < all.Length; i++)
        {
            if (!MainMenuUICtrl.isThirdModle)
            {
                all[i].text = MainMenuUICtrl.getContentTxt("123");
            }
            else
            {


                if (_rank == 1)
                {
                    all[i].text = MainMenuUICtrl.getContentTxt("310");
                }
                else
                    all[i].text = MainMenuUICtrl.getContentTxt("311") + _rank;
            }
        }
        var all2 = transform.Find("revive/deadShow/Image").GetComponentsInChildren<Text>();
        for (int i = 0; i < all2.Length; i++)
        {
            all2[i].text = MainMenuUICtrl.getContentTxt("124");
        }
    }
    //分享功能
    void ShareBtnClick()
    {
        // The same ranking URL is passed as both the shared link and the image link. The result
        // goes to ShareRes.
        FB.ShareLink(new Uri(url + ChartCtrl.MyRanking), "Tankr.io", string.Empty,
            new Uri(url + ChartCtrl.MyRanking), ShareRes);
    }

    /// <summary>
    /// A share that was not cancelled grants 20 gems, but only while ShareAward is still set. The
    /// flag is then cleared, so the bonus is paid once.
    /// </summary>
    private void ShareRes(IShareResult result)
    {
        if (!result.Cancelled)
        {
            if (MyAchievementData.Instance.ShareAward.Value)
            {
                GlobalPersistanceData.AddGem(20);
                MyAchievementData.SetShareAward(false);
            }
        }
    }

    /// <summary>
    /// Sets the animator flags the opposite way from GameOverShowAni. The page fades over 1 s but
    /// stops taking input at once.
    /// </summary>
    void gameOverHide()
    {
        gameOverAni.SetBool("isStop", true);
        gameOverAni.SetBool("isStart", false);

        gameOverCanvasGroup.DOFade(0, 1f);
        gameOverCanvasGroup.interactable = false;
        gameOverCanvasGroup.blocksRaycasts = false;
        guangPtclObj.SetActive(false);
        MonoSingleton<UITweenTool>.Instance.UpdateShadow();//修改shadow效果

    }

    /// <summary>
    /// Shows the result page. It sends the analytics event that matches the mode and revive state,
    /// resets reviveTimes to 0 for the next round, raises both groups and starts the animator. Then
    /// it fills the ad and reward offers and starts the level-up and sound coroutines.
    /// </summary>
    void GameOverShowAni(int index)
    {
        GGManager.Log("结算界面");
        GGManager.showAD(6);
        if (Singleton<GameAnalysticCtrl>.Instance.isRevive == false)  //是否复活阵亡
        {
            if (GlobalPersistanceData.CurrentGameMode == GlobalPersistanceData.GameMode.Endless) //无尽
            {
                Singleton<GameAnalysticCtrl>.Instance.GA_EndlseeTime(killCount);
            }
            else if (GlobalPersistanceData.CurrentGameMode == GlobalPersistanceData.GameMode.HighLevel && MainMenuUICtrl.isThirdModle == false) //限时
            {
                Singleton<GameAnalysticCtrl>.Instance.GA_TimeLimitTime(killCount);
            }
        }
        else
        {
            if (GlobalPersistanceData.CurrentGameMode == GlobalPersistanceData.GameMode.Endless) //无尽
            {
                Singleton<GameAnalysticCtrl>.Instance.GA_EndlessTimeRevive(killCount);   //无尽模式  阵亡（复活过）
            }
            else if (GlobalPersistanceData.CurrentGameMode == GlobalPersistanceData.GameMode.HighLevel && MainMenuUICtrl.isThirdModle == false) //限时
            {
                Singleton<GameAnalysticCtrl>.Instance.GA_TimelimitTimeRevive(killCount); //限时模式  阵亡（复活过）
            }
            else if (MainMenuUICtrl.isThirdModle == true)
            {
                Singleton<GameAnalysticCtrl>.Instance.GA_ThirdModleTime(killCount); //三选一
            }
        }
        Singleton<GameAnalysticCtrl>.Instance.GA_SettlementScreen(GlobalPersistanceData.CurrentGameMode.ToString());
        reviveTimes = 0;
        canvasGroup.alpha = 1;
        gameOverCanvasGroup.alpha = 1;

        gameOverCanvasGroup.interactable = true;
        gameOverCanvasGroup.blocksRaycasts = true;
        gameOverAni.SetBool("isStart", true);
        gameOverAni.SetBool("isStop", false);

        ShowNativeAd();
        SetRewardShow();
        //这里多加了一个广告信息。
        AdMgr.Instance.setGameCount();
        ShowTip();
        StartCoroutine(Upgrade());
        StartCoroutine(PlayMusic());
    }

    /// <summary>
    /// With the waits added up, the four fly sounds play at 0.8, 1.0, 1.2 and 1.4 s, and the final
    /// sound at 2.6 s after the page starts.
    /// </summary>
    IEnumerator PlayMusic()
    {
        yield return new WaitForSeconds(0.6f);
        for (int i = 0; i < 4; i++)
        {
            yield return new WaitForSeconds(0.2f);
            MonoSingleton<AudioController>.Instance.SoundPlay(AudioName.fly, GlobalPersistanceData.Instance.SFXVolume);
        }
        yield return new WaitForSeconds(1.2f);
        MonoSingleton<AudioController>.Instance.SoundPlay(AudioName.demo, GlobalPersistanceData.Instance.SFXVolume);
    }

    /// <summary>
    /// The special tip follows only a level-up to exactly 2. upgradeLevel is reset so the tip does
    /// not repeat on the next settlement.
    /// </summary>
    void ShowTip()
    {
        if (upgradeLevel == 2)
        {
            StartCoroutine(ShowTip2());
        }
        upgradeLevel = 0;
    }

    /// <summary>
    /// 升级到2级,显示合作界面
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowTip2()
    {
        // Six seconds is longer than Upgrade's 0.1 s, 3.5 s and 2 s waits (5.6 s in total), so the
        // tip opens after the level-up notice has closed.
        yield return new WaitForSeconds(6);
        gameOverTip.gameObject.SetActive(true);
        gameOverTip.Show2();
        guangPtclObj.SetActive(false);

    }

    /// <summary>
    /// 升级到3级,显示评论界面
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowTip3()
    {
        yield return new WaitForSeconds(6);
        gameOverTip.gameObject.SetActive(true);
        gameOverTip.Show3();
        guangPtclObj.SetActive(false);
    }

    /// <summary>
    /// Runs 0.1 s after the result page starts. During a level-up, taps on the main group are
    /// blocked for 3.5 s. The level-up notice then shows for 2 s, and any pending level reward pops
    /// up afterwards. Both flags are cleared so the next settlement skips this.
    /// </summary>
    IEnumerator Upgrade()
    {
        yield return new WaitForSeconds(0.1f);
        Debug.LogError("isShowUpgrade:" + isShowUpgrade);
        if (isShowUpgrade)
        {
            canvasGroup.blocksRaycasts = false;
            yield return new WaitForSeconds(3.5f);
            canvasGroup.blocksRaycasts = true;
            upgradeObj.SetActive(true);
            ShowUpgrade();
            isShowUpgrade = false;
            yield return new WaitForSeconds(2f);
            upgradeObj.SetActive(false);
            if (isGetUpgradeReward)
            {
                MonoSingleton<RewardManager>.Instance.ShowReward(RewardType.LevelUp, levelUpRewardGood, levelRewardCount);
                isGetUpgradeReward = false;
            }
        }
    }

    /// <summary>
    /// Chooses this round's bonus offer. The candidate tanks are the entries in demoId that are
    /// still free and that TankFreeManager counts as free tanks. One is picked at random, with
    /// "5003" used when none qualify.
    /// </summary>
    void SetRewardShow()
    {
        noadTipCanvasGroup.alpha = 0;
        hasRewardObj.SetActive(false);
        string tempPath = "5003";
        List<int> notFrees = new List<int>();

        foreach (var item in demoId)
        {
            if (GlobalPersistanceData.getTankFree(item).free.Value == 1 && Singleton<TankFreeManager>.Instance.isFreeTank(item))
                notFrees.Add(item);
        }
        if (notFrees.Count > 0)
        {
            // Random.Range with ints excludes the upper bound, so the index runs from 0 to Count -
            // 1.
            tempPath = notFrees[UnityEngine.Random.Range(0, notFrees.Count)].ToString();
        }
        _demoPlayPath = tempPath;
        // HighLevel pays gems and offers the gem card; every other mode offers the coin card.
        string[] texPath = new string[] { };
        if (GlobalPersistanceData.CurrentGameMode != GlobalPersistanceData.GameMode.HighLevel)
        {
            // The fourth slot holds the constant demoPlayPath, not a resource path. The switch
            // below matches it to the tank-trial case, and the actual tank id is kept in
            // _demoPlayPath.
            texPath = new string[4] { "UI/shop/coinCard5", "UI/shop/expCard5", "gameover/gift", demoPlayPath };
        }
        else if (GlobalPersistanceData.CurrentGameMode == GlobalPersistanceData.GameMode.HighLevel)
        {
            texPath = new string[4] { "UI/shop/gemCard5", "UI/shop/expCard5", "gameover/gift", demoPlayPath };

        }
        guangPtclObj.SetActive(true);
        var index = UnityEngine.Random.Range(0, 100);
        if (index < 100)
        {
            index = 3;
        }
        else if (index < 95)
        {
            index = 2;
        }
        else if (index < 97.5f)
        {
            index = 1;
        }
        else
        {
            index = 0;
        }
        // Slots 0–2 load a sprite from Resources by path. Slot 3 loads the chosen tank's icon by
        // id and uses a different button label.
        if (index != 3)
        {
            rewardImg.sprite = Resources.Load<Sprite>(texPath[index]);
            rewardBtTxt.text = MainMenuUICtrl.getContentTxt("196");
        }
        else
        {
            rewardImg.sprite = SimpleLoader.LoadTankIcon(_demoPlayPath);
            rewardBtTxt.text = MainMenuUICtrl.getContentTxt("111");
        }



        // Every offer is fitted to 200×200 first. The gift and tank cases refit to their own sizes
        // below.
        Singleton<TjTools>.Instance.SetTextureFit(rewardImg, new Vector2(200, 200));
        rewardBt.gameObject.SetActive (true);
        if (GGManager.wudian == 0)
        {
            rewardBt.transform.localScale = Vector3.zero;
            rewardBt.gameObject.SetActive(false);
        }
        // SetRewardShow runs every settlement, so old handlers are removed before the one for this
        // offer is added.
        rewardBt.onClick.RemoveAllListeners();
        Debug.Log("随机到的奖励：" + index);
        switch (texPath[index])
        {
            case "UI/shop/coinCard5":
                rewardTxt.text = string.Format(MainMenuUICtrl.getContentTxt("194"), "<color=#FF0000FF>5</color>");
                // Each card offer checks its own video slot. On success it grants a five-round
                // buffer through AdCallBackBuffer and swaps the button for the has-reward marker.
                // Without a video, it flashes the no-ad tip.
                rewardBt.onClick.AddListener(() =>
                {
                    if (IAP_Ad.GetIsVideoADPlayable(5))
                    {
                        Singleton<GameAnalysticCtrl>.Instance.videoId = 5;
                        FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("ga");
                        IAP_Ad.ShowAD(new IAP_Ad.AdCallBackBuffer(RewardGood.coinBufferfive, OnGetRewardSuccess));
                    }
                    else
                    {
                        NoAdTip();
                    }

                });
                break;
            case "UI/shop/expCard5":
                rewardTxt.text = string.Format(MainMenuUICtrl.getContentTxt("193"), "<color=#FF0000FF>5</color>");
                rewardBt.onClick.AddListener(() =>
                {
                    if (IAP_Ad.GetIsVideoADPlayable(7))
                    {
                        Singleton<GameAnalysticCtrl>.Instance.videoId = 7;
                        FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("ga");
                        IAP_Ad.ShowAD(new IAP_Ad.AdCallBackBuffer(RewardGood.expBufferfive, OnGetRewardSuccess));
                    }
                    else
                    {
                        NoAdTip();
                    }
                });
                break;
            case "UI/shop/gemCard5":
                rewardTxt.text = string.Format(MainMenuUICtrl.getContentTxt("195"), "<color=#FF0000FF>5</color>");
                rewardBt.onClick.AddListener(() =>
                {
                    if (IAP_Ad.GetIsVideoADPlayable(6))
                    {
                        Singleton<GameAnalysticCtrl>.Instance.videoId = 6;
                        FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("ga");
                        IAP_Ad.ShowAD(new IAP_Ad.AdCallBackBuffer(RewardGood.gemBufferfive, OnGetRewardSuccess));
                    }
                    else
                    {
                        NoAdTip();
                    }
                });
                break;
            case "gameover/gift":
                rewardTxt.text = MainMenuUICtrl.getContentTxt("198");
                Singleton<TjTools>.Instance.SetTextureFit(rewardImg, new Vector2(350, 300));
                // The gift grants a flat 25 gems. Unlike the bonus video in initBtn, no multiplier
                // is applied here.
                rewardBt.onClick.AddListener(() =>
                {
                    if (IAP_Ad.GetIsVideoADPlayable(1))
                    {
                        Singleton<GameAnalysticCtrl>.Instance.videoId = 2;
                        IAP_Ad.ShowAD(new IAP_Ad.AdCallbackGem(0, "Dam_Freevideowatch", () =>
                        {
                            FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("ga");
                            MonoSingleton<RewardManager>.Instance.ShowReward(RewardType.WatchAd, RewardGood.gem, 25, OnGetRewardSuccess);
                        }));
                    }
                    else
                    {
                        NoAdTip();
                    }
                });
                break;
            case demoPlayPath:
                rewardTxt.text = MainMenuUICtrl.getContentTxt("111");
                Singleton<TjTools>.Instance.SetTextureFit(rewardImg, new Vector2(230, 230));
                // tempPath is a captured local, so the ad callback uses this round's tank. If that
                // tank is still a free-trial tank, it is marked with free state 2 first. Then the
                // tank becomes the current one and the game restarts.
                rewardBt.onClick.AddListener(() =>
                {
                    if (IAP_Ad.GetIsVideoADPlayable(3))
                    {
                        Singleton<GameAnalysticCtrl>.Instance.videoId = 3;
                        IAP_Ad.ShowAD(new IAP_Ad.AdCallBackCommon(() =>
                        {
                            if (Singleton<TankFreeManager>.Instance.isFreeTank(int.Parse(tempPath)))
                            {
                                Singleton<TankFreeManager>.Instance.UpdateCurrentDemoTankInfo(int.Parse(tempPath));
                                GlobalPersistanceData.setTankFree(int.Parse(tempPath), 2);
                            }
                            GlobalPersistanceData.SetMyCurrentTankID(int.Parse(tempPath));
                            RePlayGame();
                        }));
                    }
                    else
                    {
                        NoAdTip();

                    }
                });
                break;
        }
    }

    /// <summary>
    /// Holds the pending fade timer so a later NoAdTip can cancel it.
    /// </summary>
    IDisposable noAdTipTimer;
    void NoAdTip()
    {
        noadTipCanvasGroup.DOKill();
        noadTipCanvasGroup.alpha = 1;
        // The no-ad tip stays fully visible for one second, then fades out over one second. DOKill
        // stops an earlier fade and the earlier timer is disposed, so taps in a row restart the timing.
        noAdTipTimer?.Dispose();
        noAdTipTimer = Observable.Timer(TimeSpan.FromSeconds(1)).Subscribe(_ =>
        {
            noadTipCanvasGroup.DOFade(0, 1);
        });
    }

    /// <summary>
    /// Replaces the offer button with the has-reward marker. The next SetRewardShow hides the
    /// marker again.
    /// </summary>
    void OnGetRewardSuccess()
    {

        rewardBt.gameObject.SetActive(false);
        hasRewardObj.SetActive(true);

    }

    /// <summary>
    /// Turns the raycaster, scaler and canvas on the object on or off, for each of the three it
    /// has. Components the object does not have are skipped.
    /// </summary>
    void SetGemShow(GameObject obj, bool bl)
    {
        if (obj.GetComponent<GraphicRaycaster>() != null)
        {
            obj.GetComponent<GraphicRaycaster>().enabled = bl;
        }
        if (obj.GetComponent<CanvasScaler>() != null)
        {
            obj.GetComponent<CanvasScaler>().enabled = bl;
        }
        if (obj.GetComponent<Canvas>() != null)
        {
            obj.GetComponent<Canvas>().enabled = bl;
        }
    }


    /// <summary>
    /// Works out and displays this round's payout, and uses up one multiplier charge, with
    /// five-times checked before double. HighLevel gems are (_goldCount / 50 + 1) × times with
    /// integer division. For example, 120 gold with a multiplier of 2 gives (2 + 1) × 2 = 6, shown
    /// as "3+3". Coins are _goldCount × times, so 80 with a multiplier of 2 shows "80+80".
    /// </summary>
    int SetReward()
    {
        int reward = 0;
        if (GlobalPersistanceData.CurrentGameMode == GlobalPersistanceData.GameMode.HighLevel)
        {
            int times = 1;
            if (Singleton<PlayerBufferCtrl>.Instance.gemBuffer.Value.ContainsKey(PlayerBufferCtrl.fivetimes) && Singleton<PlayerBufferCtrl>.Instance.gemBuffer.Value[PlayerBufferCtrl.fivetimes] > 0)
            {
                times = PlayerBufferCtrl.fivetimes;
                Singleton<PlayerBufferCtrl>.Instance.AddGemBufffer(PlayerBufferCtrl.fivetimes, -1);
            }
            else if (Singleton<PlayerBufferCtrl>.Instance.gemBuffer.Value.ContainsKey(PlayerBufferCtrl.doubleTimes) && Singleton<PlayerBufferCtrl>.Instance.gemBuffer.Value[PlayerBufferCtrl.doubleTimes] > 0)
            {
                times = PlayerBufferCtrl.doubleTimes;
                Singleton<PlayerBufferCtrl>.Instance.AddGemBufffer(PlayerBufferCtrl.doubleTimes, -1);
            }
            coinImg.sprite = gemsp;
            reward = (_goldCount / 50 + 1) * times;
            if (times == 1)
            {
                goldCountText.text = $"+{reward.ToString()}";
            }
            else
            {
                goldCountText.text = $"{reward / times}<color=#FE7A19FF>+{reward - reward / times}</color>";
            }

            coinTexView.SetCurrentID(0);
        }
        else
        {
            coinImg.sprite = coinsp;
            int times = 1;
            if (Singleton<PlayerBufferCtrl>.Instance.coinBuffer.Value.ContainsKey(PlayerBufferCtrl.fivetimes) && Singleton<PlayerBufferCtrl>.Instance.coinBuffer.Value[PlayerBufferCtrl.fivetimes] > 0)
            {
                times = PlayerBufferCtrl.fivetimes;
                Singleton<PlayerBufferCtrl>.Instance.AddCoinBufffer(PlayerBufferCtrl.fivetimes, -1);
            }
            else if (Singleton<PlayerBufferCtrl>.Instance.coinBuffer.Value.ContainsKey(PlayerBufferCtrl.doubleTimes) && Singleton<PlayerBufferCtrl>.Instance.coinBuffer.Value[PlayerBufferCtrl.doubleTimes] > 0)
            {
                times = PlayerBufferCtrl.doubleTimes;
                Singleton<PlayerBufferCtrl>.Instance.AddCoinBufffer(PlayerBufferCtrl.doubleTimes, -1);
            }
            reward = _goldCount * times;
            if (times == 1)
            {
                goldCountText.text = $"+{reward.ToString()}";
            }
            else
            {
                goldCountText.text = $"{reward / times}<color=#FE7A19FF>+{reward - reward / times}</color>";
            }


            coinTexView.SetCurrentID(1);
        }
        coinImg.SetNativeSize();
        return reward;
    }

    /// <summary>
    /// Adds experience from two config tables plus baseExp, applies any experience multiplier and
    /// writes the new total to PlayerInfoSystem. The tables are assumed to be in ascending order.
    /// For example, 30 from kills, 20 from rank and a base of 10 give 60, shown as "+60". A
    /// multiplier of 2 gives 120, shown as "60+60".
    /// </summary>
    public int UpdateExp(int killCount, int rank)
    {

        int levelExp = 0;
        // Kills below the first entry's threshold get the last entry's experience. Otherwise the
        // loop keeps the experience of the last entry (the final entry excluded) whose threshold
        // is at or below the kill count. With thresholds 0, 5 and 10, seven kills take the entry
        // for 5.
        if (killCount < int.Parse(MyInfoData.getLevelExpSkillConfig()[0].killCount))
        {
            levelExp = int.Parse(MyInfoData.getLevelExpSkillConfig()[MyInfoData.getLevelExpSkillConfig().Length - 1].expCount);
        }
        else
        {
            for (int i = 0; i < MyInfoData.getLevelExpSkillConfig().Length - 1; i++)
            {
                if (killCount >= int.Parse(MyInfoData.getLevelExpSkillConfig()[i].killCount))
                {
                    levelExp = int.Parse(MyInfoData.getLevelExpSkillConfig()[i].expCount);
                }
                else
                {
                    break;
                }
            }
        }
        int rankExp = 0;
        // A rank past the second-to-last entry gets the last entry's experience. Otherwise the
        // loop keeps the last entry whose rank is at or below the player's rank.
        if (rank > int.Parse(MyInfoData.getLevelRankSkillConfig()[MyInfoData.getLevelRankSkillConfig().Length - 2].rank))
        {
            rankExp = int.Parse(MyInfoData.getLevelRankSkillConfig()[MyInfoData.getLevelRankSkillConfig().Length - 1].expCount);
        }
        else
        {
            for (int i = 0; i < MyInfoData.getLevelRankSkillConfig().Length - 1; i++)
            {
                if (rank >= int.Parse(MyInfoData.getLevelRankSkillConfig()[i].rank))
                {
                    rankExp = int.Parse(MyInfoData.getLevelRankSkillConfig()[i].expCount);
                }
                else
                {
                    break;
                }
            }
        }
        int times = 1;

        if (Singleton<PlayerBufferCtrl>.Instance.expBuffer.Value.ContainsKey(PlayerBufferCtrl.fivetimes) && Singleton<PlayerBufferCtrl>.Instance.expBuffer.Value[PlayerBufferCtrl.fivetimes] > 0)
        {
            times = PlayerBufferCtrl.fivetimes;
            Singleton<PlayerBufferCtrl>.Instance.AddExpBuffer(PlayerBufferCtrl.fivetimes, -1);
        }
        else if (Singleton<PlayerBufferCtrl>.Instance.expBuffer.Value.ContainsKey(PlayerBufferCtrl.doubleTimes) && Singleton<PlayerBufferCtrl>.Instance.expBuffer.Value[PlayerBufferCtrl.doubleTimes] > 0)
        {
            times = PlayerBufferCtrl.doubleTimes;
            Singleton<PlayerBufferCtrl>.Instance.AddExpBuffer(PlayerBufferCtrl.doubleTimes, -1);
        }

        //经验公式修改
        int exp = (levelExp + rankExp + Singleton<PlayerInfoSystem>.Instance.baseExp) * times;

        PlayerInfoSystem.SetplayerExp(PlayerInfoSystem.playerExp.Value + exp);
        if (times == 1)
        {
            instance.expTxt.text = $"+{exp}";
        }
        else
        {
            instance.expTxt.text = $"{exp / times}<color=#FE7A19FF>+{exp - exp / times}</color>";
        }
        return exp;//返回值  是 当前战斗  增加的经验值
    }

    /// <summary>
    /// A placeholder value, not a resource path. It marks the tank-trial slot in SetRewardShow's
    /// offer list and its switch.
    /// </summary>
    const string demoPlayPath = "demoPlayPath";
    string _demoPlayPath = string.Empty;
    /// <summary>
    /// Tank ids SetRewardShow can offer as a free trial. Only ids that are still free and
    /// recognized by TankFreeManager are used.
    /// </summary>
    int[] demoId = new int[]
        {
        4001,
        4002,
        4003,
        4004,
        4005,
        4006,
        4007,
        5001,
        5002,
        5003,
        5004,
        5005,
        5006,
        5007,
        6001,
        6002,
        6003,
        6004,
        6005,
        6006,
        6007,
        };

    /// <summary>
    /// Leaves the native ad group hidden and without input, turns the reward-ad group on and
    /// interactive, and hides the bonus-video button.
    /// </summary>
    public void ShowNativeAd()
    {
        //设置canvasGroup.alpha为1
        //设置canvasGroup.alpha为0
        nativeadGroup.alpha = 1;
        nativeadGroup.alpha = 0;
        nativeadGroup.interactable = false;
        nativeadGroup.blocksRaycasts = false;
        rewardAdGroup.alpha = 1;
        rewardAdGroup.interactable = true;
        rewardAdGroup.blocksRaycasts = true;
        rewardAdGroup.gameObject.SetActive(true);
        rewardNativeBt.gameObject.SetActive(false);
    }

    /// <summary>
    /// Saves the first-game-over flag and removes the level-up listener. The event is a static
    /// GameEvent field and would otherwise call into this destroyed object.
    /// </summary>
    private void OnDestroy()
    {
        ES2.Save(isFirstGameOver, isFirstGameOverKey);
        GameEvent.eventUpgrade.RemoveListener(UpdateIsShowUpgrade);
    }
    public GameObject rankGo;
    public GameObject box_startPartical;
    public Button replayBtn;
    public Button reviveBtn;
    public Button doubleBtn;
    public Button backtoMainUIBtn;
    public Button shareBtn;
    public Button upgradeBtn;
    public Text rankText;
    public Text rankNameText;
    public Text killCountText;
    public Text killNameText;
    public Text goldCountText;
    public Text goldNameCountText;
    public Text expTxt;
    public Text replayNameText;
    public Text reviveNameText;
    public Text expNameTxt;
    public Text rewardsNameText;
    public Text tiptxt;
    public Text rewardsCountText;
    public CanvasGroup midGameoverPanel;
    public Text tipTxt;
    public ParticleSystem gemPartical;
    public GemPartical getGemAni;

    public static int propTime = 300;
    public Text reviveKillText;
    public Text reviveTxt;

    public CanvasGroup reviveCanvasGroup;

    public Image Heart;
    public Image reviveTimeSprite;
    public Button reviveUIBtnCircle;
    public Button reviveUIBtn;
    public Button contineBtn;

    public Sprite gemsp;
    public Sprite coinsp;
    public Image coinImg;
    public TextView coinTexView;
    public GameObject bigRevive;
    public CanvasGroup deadShowCanvaGroup;

    public Animator gameOverAni;
    public CanvasGroup rewardAdGroup;
    public CanvasGroup nativeadGroup;
    public Button rewardNativeBt;

    public int gameOverKillCount;
    public int gameOverTask;
    public int gameOverLevel;

    public Image rewardImg;
    public Button rewardBt;
    public Text rewardTxt;
    public Text rewardBtTxt;
    public GameObject guangPtclObj;
    public GameObject hasRewardObj;
    public CanvasGroup noadTipCanvasGroup;
    /// <summary>
    /// Set by ShowGameOverUI and read by doubleText and OnFreeNoBuyBtClick. It is a separate field
    /// from _goldCount, which setMessage sets and SetReward pays from.
    /// </summary>
    private int goldCount;
    /// <summary>
    /// Static name inserted in red into killTip by setNameText.
    /// </summary>
    public static string hurtMenName = string.Empty;


    Tween tween;
    public Image doubleImage;
    private bool doubleBtnShow = false;

    /// <summary>
    /// The result page group. Awake sets its alpha to 0, GameOverShowAni raises it, and
    /// gameOverHide fades it out. While it is up, it is the target of the Android back entry.
    /// </summary>
    public CanvasGroup gameOverCanvasGroup;
}
