/*
 * Runs the in-game shop panel with three tabs: coins, gems and buffers. Start wires every purchase
 * button to IAP_Ad.RequestBuy with a product id, and records each paid button's label with its id
 * in the static buyShowInfoList so LocalMoney can refresh the price texts. Free reward-video
 * buttons stay locked for totalTimer seconds after resetTime stores a Unix timestamp. checkTime
 * works out the state at that moment, and coolDownRotine then counts it down once per second. Ad
 * availability arrives through two UniRx subscriptions into canCoinShow and canGemShow, and
 * checkTime applies those flags. The static Show and Hide go through Instance, so Awake must have
 * run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UniRx;
public class BuyTokenUICtrl : MonoBehaviour
{

    /// <summary>
    /// Set in Awake and cleared in OnDestroy. Every static member reaches the live panel through
    /// this reference, so calling Show or Hide with no instance in the scene dereferences null.
    /// </summary>
    public static BuyTokenUICtrl Instance;

    public CanvasGroup CanvasGrp;
    /// <summary>
    /// Static list of price labels paired with product ids. Awake recreates it and Start fills it,
    /// and only the first button of each pair is added. LocalMoney.Refresh receives the list, so a
    /// list read before Start has run is empty.
    /// </summary>
    public static List<BuyShowInfo> buyShowInfoList;
    public Button OpenGemWindowBTN;
    public Button OpenCoinWindowBTN;
    public Button OpenShopUI;
    public Button CloseWindowBTN;
    public Button GemTier1BTN;
    public Button GemTier2BTN;
    public Button GemTier3BTN;
    public Button GemTier4BTN;
    public Button GemTier5BTN;
    public Button GemTier6BTN;
    public Button GemTier1_1BTN;
    public Button GemTier2_1BTN;
    public Button GemTier3_1BTN;
    public Button GemTier4_1BTN;
    public Button GemTier5_1BTN;
    public Button GemTier6_1BTN;

    public Button CoinTier1BTN;
    public Button CoinTier2BTN;
    public Button CoinTier3BTN;
    public Button CoinTier4BTN;
    public Button CoinTier5BTN;
    public Button CoinTier6BTN;
    public Button CoinTier1_1BTN;
    public Button CoinTier2_1BTN;
    public Button CoinTier3_1BTN;
    public Button CoinTier4_1BTN;
    public Button CoinTier5_1BTN;
    public Button CoinTier6_1BTN;


    public Button BufferTier1BTN;
    public Button BufferTier2BTN;
    public Button BufferTier3BTN;
    public Button BufferTier1_1BTN;
    public Button BufferTier2_1BTN;
    public Button BufferTier3_1BTN;

    public Toggle CoinGrpToggle;
    public Toggle GemGrpToggle;
    public Toggle BufferToggle;

    public Button watchAdBt;
    public Text watchAdTxt;

    public CanvasGroup BuyCoinGrp;
    public CanvasGroup BuyGemGrp;
    public CanvasGroup BufferGrp;
    public RectTransform coinRect;
    public RectTransform gemRect;
    public RectTransform bufferRect;

    public Text coinVideoText;
    public Text GemVideoText;

    public GameObject[] AdImage;
    public GemPartical gemAni;
    /// <summary>
    /// When true, closing the shop no longer schedules GiftPackageCtrl.Show.
    /// </summary>
    public static bool isHaveShowGift;
    /// <summary>
    /// Anchored position that the coin, gem and buffer lists snap back to on each Start and Show.
    /// </summary>
    Vector2 initPos = new Vector2(0,-90);
    void Awake()
    {

        Instance = this;
        // Cooldown length in seconds between free videos. It overrides the field's initial 0, so
        // checkTime and the countdown treat 300 seconds as a full wait.
        totalTimer = 300;
        buyShowInfoList = new List<BuyShowInfo>();
    }

    /// <summary>
    /// Disposes both ad-availability subscriptions. Otherwise their callbacks would keep running
    /// against this destroyed component.
    /// </summary>
    void OnDestroy() { Instance = null; gemVideoSubscription?.Dispose(); coinVideoSubscription?.Dispose(); }
    IDisposable gemVideoSubscription, coinVideoSubscription;
    int totalTimer = 0;

    bool canCoinShow = false;
    bool canGemShow = false;
    IEnumerator SetRewardVideoEnable()
    {
        yield return new WaitForSeconds(3);
        yield return new WaitForSeconds(3);
    }
    /// <summary>
    /// Waits 0.6 seconds and then plays the gem effect and the particle system on its first child.
    /// It runs after a watched-ad reward is granted.
    /// </summary>
    IEnumerator GetGem()
    {
        yield return new WaitForSeconds(0.6f);
        this.gemAni.Play();
        this.gemAni.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
    }
    /// <summary>
    /// One cached one-second wait, reused on every countdown tick instead of allocating a new one
    /// per tick.
    /// </summary>
    WaitForSeconds waitSeconds = new WaitForSeconds(1);
    void Start()
    {
        // Replaces any CanvasGroup set in the inspector with the one on this object. Show and Hide
        // fade and lock that group.
        CanvasGrp = GetComponent<CanvasGroup>();
        GemGrpToggle.isOn = false;
        CoinGrpToggle.isOn = false;
        OpenGemWindowBTN.onClick.AddListener(()=> 
        {
            GA_Ctrl.clickgem();
            Show(1);
            SkillUpgradeUICtrl.Hide();
            GemGrpToggle.isOn = true;
            GameAnalysticCtrl.Instance.GA_Shop();
        });
        OpenCoinWindowBTN.onClick.AddListener(()=> {
            GA_Ctrl.clickcoin();
            Show(0);
            SkillUpgradeUICtrl.Hide();
            CoinGrpToggle.isOn = true;
            GameAnalysticCtrl.Instance.GA_Shop();
        });
        OpenShopUI.onClick.AddListener(()=> {
            GA_Ctrl.clickstore();
            Show(1);
            SkillUpgradeUICtrl.Hide();
            GemGrpToggle.isOn = true;
            GameAnalysticCtrl.Instance.GA_Shop();
        });
        CloseWindowBTN.onClick.AddListener(Hide);
        // Each emission stores ad availability and re-runs checkTime so the free buttons follow
        // it. The Unity truthiness check skips the update once the button has been destroyed.
        gemVideoSubscription = IAP_Ad.IsVideoADPlayable.Subscribe(x =>
        {
            if (GemTier1BTN)
            {
                canGemShow = x;
                checkTime();
            }
        });
        coinVideoSubscription = IAP_Ad.IsVideoADPlayable.Subscribe(x =>
        {
            if (CoinTier1BTN)
            {
                canCoinShow = x;
                checkTime();
            }
        });
        GGManager.Log("Buytankui 隐藏视频按钮");
        if (GGManager.wudian == 0)
            watchAdBt.transform.localScale = Vector3.zero;
        // Free gem video. It returns early if video slot 4 is not playable. A positive fivetimes
        // buffer count wins over doubleTimes, and with neither, times stays 1. The reward is 25 *
        // times gems, so with times = 1 the player gets 25. After the reward, AddGemBufffer(times,
        // -1) runs and the gem effect plays.
        watchAdBt.onClick.AddListener(()=>
        {
            GameAnalysticCtrl.Instance.videoId = 4;
            if (!IAP_Ad.GetIsVideoADPlayable(4))
                return;
            var times = 1;
            if (PlayerBufferCtrl.Instance.gemBuffer.Value.ContainsKey(PlayerBufferCtrl.fivetimes)
                && PlayerBufferCtrl.Instance.gemBuffer.Value[PlayerBufferCtrl.fivetimes] > 0)
                times = PlayerBufferCtrl.fivetimes;
            else if (PlayerBufferCtrl.Instance.gemBuffer.Value.ContainsKey(PlayerBufferCtrl.doubleTimes)
            && PlayerBufferCtrl.Instance.gemBuffer.Value[PlayerBufferCtrl.doubleTimes] > 0)
                times = PlayerBufferCtrl.doubleTimes;
            IAP_Ad.ShowAD(new IAP_Ad.AdCallbackGem(0, "Dam_Freevideowatch", () => {
            FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("ga");
            RewardManager.Instance.ShowReward(RewardType.WatchAd, RewardGood.gem, 25 * times, () =>
            {
                PlayerBufferCtrl.Instance.AddGemBufffer(times, -1);
                StartCoroutine(GetGem());
            });
            }));
        });
        // GemTier1BTN and CoinTier1BTN get no purchase listener here. They are the free-video
        // slots that checkTime enables and disables.
        GemTier2BTN.onClick.AddListener(() => { IAP_Ad.RequestBuy("commodity30"); });
        GemTier3BTN.onClick.AddListener(() => { IAP_Ad.RequestBuy("commodity3"); });
        GemTier4BTN.onClick.AddListener(() => { IAP_Ad.RequestBuy("commodity4"); });
        GemTier5BTN.onClick.AddListener(() => { IAP_Ad.RequestBuy("commodity5"); });
        GemTier6BTN.onClick.AddListener(() => { IAP_Ad.RequestBuy("commodity6"); });
        // Takes the Text on each button's first child as its price label, so each paid button
        // needs a Text as child 0.
        buyShowInfoList.Add(new BuyShowInfo(GemTier2BTN.transform.GetChild(0).GetComponent<Text>(), "commodity30"));
        buyShowInfoList.Add(new BuyShowInfo(GemTier3BTN.transform.GetChild(0).GetComponent<Text>(), "commodity3"));
        buyShowInfoList.Add(new BuyShowInfo(GemTier4BTN.transform.GetChild(0).GetComponent<Text>(), "commodity4"));
        buyShowInfoList.Add(new BuyShowInfo(GemTier5BTN.transform.GetChild(0).GetComponent<Text>(), "commodity5"));
        buyShowInfoList.Add(new BuyShowInfo(GemTier6BTN.transform.GetChild(0).GetComponent<Text>(), "commodity6"));

        // The _1 buttons repeat the same product ids as their partners. They are not added to
        // buyShowInfoList, so LocalMoney does not refresh their labels.
        GemTier2_1BTN.onClick.AddListener(() => { IAP_Ad.RequestBuy("commodity30"); });
        GemTier3_1BTN.onClick.AddListener(() => { IAP_Ad.RequestBuy("commodity3"); });
        GemTier4_1BTN.onClick.AddListener(() => { IAP_Ad.RequestBuy("commodity4"); });
        GemTier5_1BTN.onClick.AddListener(() => { IAP_Ad.RequestBuy("commodity5"); });
        GemTier6_1BTN.onClick.AddListener(() => { IAP_Ad.RequestBuy("commodity6"); });


        CoinTier2_1BTN.onClick.AddListener(() => { IAP_Ad.RequestBuy("commodity17"); });
        CoinTier3_1BTN.onClick.AddListener(() => { IAP_Ad.RequestBuy("commodity16"); });
        CoinTier4_1BTN.onClick.AddListener(() => { IAP_Ad.RequestBuy("commodity15"); });
        CoinTier5_1BTN.onClick.AddListener(() => { IAP_Ad.RequestBuy("commodity14"); });
        CoinTier6_1BTN.onClick.AddListener(() => { IAP_Ad.RequestBuy("commodity12"); });
        CoinTier2BTN.onClick.AddListener(() => { IAP_Ad.RequestBuy("commodity17"); });
        CoinTier3BTN.onClick.AddListener(() => { IAP_Ad.RequestBuy("commodity16"); });
        CoinTier4BTN.onClick.AddListener(() => { IAP_Ad.RequestBuy("commodity15"); });
        CoinTier5BTN.onClick.AddListener(() => { IAP_Ad.RequestBuy("commodity14"); });
        CoinTier6BTN.onClick.AddListener(() => { IAP_Ad.RequestBuy("commodity12"); });
        buyShowInfoList.Add(new BuyShowInfo(CoinTier2BTN.transform.GetChild(0).GetComponent<Text>(), "commodity17"));
        buyShowInfoList.Add(new BuyShowInfo(CoinTier3BTN.transform.GetChild(0).GetComponent<Text>(), "commodity16"));
        buyShowInfoList.Add(new BuyShowInfo(CoinTier4BTN.transform.GetChild(0).GetComponent<Text>(), "commodity15"));
        buyShowInfoList.Add(new BuyShowInfo(CoinTier5BTN.transform.GetChild(0).GetComponent<Text>(), "commodity14"));
        buyShowInfoList.Add(new BuyShowInfo(CoinTier6BTN.transform.GetChild(0).GetComponent<Text>(), "commodity12"));
        BufferTier1BTN.onClick.AddListener(() => { IAP_Ad.RequestBuy("commodity1003"); });
        BufferTier2BTN.onClick.AddListener(() => { IAP_Ad.RequestBuy("commodity1001"); });
        BufferTier3BTN.onClick.AddListener(() => { IAP_Ad.RequestBuy("commodity1002"); });
        BufferTier1_1BTN.onClick.AddListener(() => { IAP_Ad.RequestBuy("commodity1003"); });
        BufferTier2_1BTN.onClick.AddListener(() => { IAP_Ad.RequestBuy("commodity1001"); });
        BufferTier3_1BTN.onClick.AddListener(() => { IAP_Ad.RequestBuy("commodity1002"); });

        buyShowInfoList.Add(new BuyShowInfo(BufferTier1BTN.transform.GetChild(0).GetComponent<Text>(), "commodity1003"));
        buyShowInfoList.Add(new BuyShowInfo(BufferTier2BTN.transform.GetChild(0).GetComponent<Text>(), "commodity1001"));
        buyShowInfoList.Add(new BuyShowInfo(BufferTier3BTN.transform.GetChild(0).GetComponent<Text>(), "commodity1002"));

        // The coin tab starts invisible and ignores clicks until its toggle turns on.
        BuyCoinGrp.alpha = 0;
        BuyCoinGrp.interactable = false;
        BuyCoinGrp.blocksRaycasts = false;
        // Each tab toggle reacts only to being switched on. It shows its own group and makes it
        // clickable, and hides the other two groups and makes them unclickable. A group therefore
        // stays visible until another toggle turns on.
        CoinGrpToggle.onValueChanged.AddListener((bool value) =>
        {
            if (value)
            {
                MyLog.DebugLog("coingroup", MyLog.LogColor.blue);
                GA_Ctrl.StoreGold();
                BuyCoinGrp.alpha = 1;
                BuyCoinGrp.interactable = true;
                BuyCoinGrp.blocksRaycasts = true;
                BuyGemGrp.alpha = 0;
                BuyGemGrp.interactable = false;
                BuyGemGrp.blocksRaycasts = false;
                BufferGrp.alpha = 0;
                BufferGrp.interactable = false;
                BufferGrp.blocksRaycasts = false;
            }
        });
        GemGrpToggle.onValueChanged.AddListener((bool value) =>
        {
            if (value)
            {
                MyLog.DebugLog("gemgroup", MyLog.LogColor.blue);
                GA_Ctrl.StoreGem();
                BuyCoinGrp.alpha = 0;
                BuyCoinGrp.interactable = false;
                BuyCoinGrp.blocksRaycasts = false;
                BuyGemGrp.alpha = 1;
                BuyGemGrp.interactable = true;
                BuyGemGrp.blocksRaycasts = true;
                // The gem group alone is also reset to full scale, which undoes any leftover scale
                // from its list animation.
                BuyGemGrp.transform.localScale = Vector3.one;
                BufferGrp.alpha = 0;
                BufferGrp.interactable = false;
                BufferGrp.blocksRaycasts = false;
            }
        });
        BufferToggle.onValueChanged.AddListener((bool value) =>
        {
            if (value)
            {
                MyLog.DebugLog("BufferGroup", MyLog.LogColor.blue);
                // The buffer tab calls the same GA_Ctrl.StoreGem as the gem tab.
                GA_Ctrl.StoreGem();
                BuyCoinGrp.alpha = 0;
                BuyCoinGrp.interactable = false;
                BuyCoinGrp.blocksRaycasts = false;
                BuyGemGrp.alpha = 0;
                BuyGemGrp.interactable = false;
                BuyGemGrp.blocksRaycasts = false;
                BufferGrp.alpha = 1;
                BufferGrp.interactable = true;
                BufferGrp.blocksRaycasts = true;
            }
        });
        // The coroutine is started by its name, so it can also be stopped by its name. Stopping it
        // first keeps a second countdown loop from running.
        Instance.StopCoroutine("coolDownRotine");
        Instance.StartCoroutine("coolDownRotine");
        // Sets the free-video buttons and timer texts from the stored timestamp before the first
        // countdown tick.
        Instance.checkTime();
        if (LocalMoney.instance != null && LocalMoney.instance.isLocalMoney)
        {
            LocalMoney.instance.Refresh(buyShowInfoList);
        }
        // Plays the show tween with the gem list animation and then runs the hide tween at once.
        // It ends with the panel at alpha 0 once the tween completes, with raycasts and
        // interaction off and the lists back at initPos.
        MonoSingleton<UITweenTool>.Instance.UIShow(Instance.transform, () =>
        {
            MonoSingleton<UITweenTool>.Instance.playAnimation(Instance.BuyGemGrp.gameObject.GetComponent<Animation>(), "bao_shi_lie_biao", null, 1);
        }
        );
        Instance.CanvasGrp.interactable = true;
        Instance.CanvasGrp.blocksRaycasts = true;
        Instance.coinRect.anchoredPosition = Instance.initPos;

        Instance.gemRect.anchoredPosition = Instance.initPos;
        Instance.bufferRect.anchoredPosition = Instance.initPos;
        MonoSingleton<UITweenTool>.Instance.UIHide(Instance.transform, () =>
        {
            Instance.CanvasGrp.alpha = 0;
        }
        );
        Instance.CanvasGrp.blocksRaycasts = false;
        Instance.CanvasGrp.interactable = false;

    }


    /// <summary>
    /// Opens the shop. panelId 0 plays the coin list animation and 1 plays the gem list animation.
    /// Any other value only fades the panel in, with no list animation. The panel is pushed on the
    /// Android back stack, so the back key calls Hide.
    /// </summary>
    public static void Show(int panelId = 0)
    {
        GGManager.Log("BuyTokenUICtrl Show");
        GGManager.showAD(2);
        if (panelId == 0)
        {
            MonoSingleton<UITweenTool>.Instance.UIShow(Instance.transform, () =>
            {
                MonoSingleton<UITweenTool>.Instance.playAnimation(Instance.BuyCoinGrp.gameObject.GetComponent<Animation>(), "jin_bi_lie_biao", null, 1);
            }
            , true);
        }
        else if (panelId == 1)
        {
            MonoSingleton<UITweenTool>.Instance.UIShow(Instance.transform, () =>
            {
                MonoSingleton<UITweenTool>.Instance.playAnimation(Instance.BuyGemGrp.gameObject.GetComponent<Animation>(), "bao_shi_lie_biao", null, 1);
            }
            , true);
        }
        // The fade runs over 0.3 seconds, but interaction is turned on at once and does not wait
        // for the fade.
        Instance.CanvasGrp.DOFade(1, 0.3f);
        Instance.CanvasGrp.interactable = true;
        Instance.CanvasGrp.blocksRaycasts = true;
        AndroidBack.instance.PushBackStack(Instance.CanvasGrp, () =>
        {
            Hide();
        });
        Instance.coinRect.anchoredPosition = Instance.initPos;
        Instance.gemRect.anchoredPosition = Instance.initPos;
        Instance.bufferRect.anchoredPosition = Instance.initPos;
    }
    /// <summary>
    /// Raycasts and interaction are turned off right away, while alpha drops to 0 only when
    /// UIHide's tween completes.
    /// </summary>
    public static void Hide()
    {
        MonoSingleton<UITweenTool>.Instance.UIHide(Instance.transform, () =>
        {
            Instance.CanvasGrp.alpha = 0;
            if (!isHaveShowGift)
            {
                // Invoke calls ShowGift by name 0.2 seconds later, so renaming ShowGift breaks
                // this call silently.
                Instance.Invoke("ShowGift", 0.2f);
            }
        }
        , true);
        Instance.CanvasGrp.blocksRaycasts = false;
        Instance.CanvasGrp.interactable = false;
    }
    void ShowGift()
    {
        GiftPackageCtrl.Show();
    }
    /// <summary>
    /// Stores the current Unix time in seconds as the start of the free-video cooldown. checkTime
    /// then locks the buttons for totalTimer seconds.
    /// </summary>
    public void resetTime()
    {
        TimeSpan tms = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        GlobalPersistanceData.Instance.videoCoinTime = Convert.ToInt64(tms.TotalSeconds);
        checkTime();
    }
    /// <summary>
    /// Elapsed time is Unix seconds now minus videoCoinTime. At or over totalTimer, the free
    /// buttons follow ad availability and read "Free".
    /// </summary>
    void checkTime()
    {

        TimeSpan tms = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        if (tms.TotalSeconds - GlobalPersistanceData.Instance.videoCoinTime >= totalTimer)
        {
            CoinTier1BTN.interactable = canCoinShow;
            CoinTier1_1BTN.interactable = canCoinShow;
            coinVideoText.text = "Free";
            GemTier1BTN.interactable = canGemShow;
            GemTier1_1BTN.interactable = canGemShow;
            GemVideoText.text = "Free";
            watchAdBt.interactable = canGemShow;
            watchAdTxt.text = string.Empty;
        }
        else
        {
            CoinTier1BTN.interactable = false;
            CoinTier1_1BTN.interactable = false;
            GemTier1BTN.interactable = false;
            watchAdBt.interactable = false;
            GemTier1_1BTN.interactable = false;
            coolDown = totalTimer - (int)(tms.TotalSeconds - GlobalPersistanceData.Instance.videoCoinTime);
            GemVideoText.text = coolDown / 60 + ":" + coolDown % 60;
            coinVideoText.text = coolDown / 60 + ":" + coolDown % 60;
            watchAdTxt.text = coolDown / 60 + ":" + coolDown % 60;
            canCoolDown = true;
        }
    }
    int coolDown = 0;
    bool canCoolDown = false;
    /// <summary>
    /// Loops for the component's lifetime. While a cooldown is active, it ticks once per second.
    /// When the count reaches 0, the next tick unlocks the free buttons and clears canCoolDown.
    /// </summary>
    IEnumerator coolDownRotine()
    {
        while (true)
        {
            if (canCoolDown)
            {
                if (coolDown > 0)
                {
                    // The text is updated after the decrement, so the first tick shows one second
                    // less than checkTime wrote.
                    coolDown--;
                    GemVideoText.text = coolDown / 60 + ":" + coolDown % 60;
                    coinVideoText.text = coolDown / 60 + ":" + coolDown % 60;
                    watchAdTxt.text = coolDown / 60 + ":" + coolDown % 60;
                }
                else
                {
                    CoinTier1BTN.interactable = canCoinShow;
                    CoinTier1_1BTN.interactable = canCoinShow;
                    coinVideoText.text = "Free";
                    GemTier1BTN.interactable = canGemShow;
                    watchAdBt.interactable = canGemShow;
                    GemTier1_1BTN.interactable = canGemShow;
                    GemVideoText.text = "Free";
                    watchAdTxt.text = string.Empty;
                    canCoolDown = false;
                }
                yield return waitSeconds;
            }
            else
            {
                yield return null;
                yield return null;
                yield return null;
                yield return null;
                yield return null;
            }
        }
    }
}
