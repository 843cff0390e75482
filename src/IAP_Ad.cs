/*
 * Handles rewarded-video and interstitial ad requests and store purchase results for the game.
 * _ShowAD keeps one pending AdCallback in callbackList, logs a watch event chosen by
 * GameAnalysticCtrl.Instance.videoId and asks AdMgr to show the reward video. ADPlaySuccess or
 * ADPlayFailed later takes that callback and calls Done or Failed on it. IsVideoADPlayable is a
 * shared reactive flag that OnAdLoaded sets and OnAdPlayed clears. BuySuccess maps a product id to
 * its reward and passes the price to RmInterAds, which persists an ad-removal flag after one large
 * purchase or two small ones. The nested AdCallback subclasses add reward effects on top of the
 * base bookkeeping.
 */
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using System;
using System.Globalization;
using System.Text.RegularExpressions;

public class IAP_Ad {
    #region GamePlane


    public static string IsFirstDiedNewuserKey = "IsFirstDiedNewuserKey";

    /// <summary>
    /// 第一次死亡显示
    /// </summary>
    public static bool IsFirstDiedNewuser = false;

    /// <summary>
    /// Subscribers are notified when Value changes. It starts false and stays false until
    /// OnAdLoaded runs, or, on the upltv channel, until GetIsVideoADPlayable refreshes it.
    /// </summary>
    public static ReactiveProperty<bool> IsVideoADPlayable = new ReactiveProperty<bool>(false);

    /// <summary>
    /// 设置 广告可用
    /// </summary>
    /// <param name="Playable"></param>
    public static void SetIsVideoADPlayable(bool Playable) {
        IsVideoADPlayable.Value = Playable;
    }

    /// <summary>
    /// On the upltv channel the flag is first refreshed from the SDK's ready state. Both GGManager
    /// native flags are then reset, and at most one is set again for the given watchId. The flag's
    /// current value goes to the matching analytics event. Every id except 8 returns true whatever
    /// the flag holds. For example, watchId 1 sets isNative, reports the flag, and returns true
    /// even when no ad is loaded. The default -1, and any unlisted id, reports nothing and returns
    /// true.
    /// </summary>
    public static bool GetIsVideoADPlayable(int watchId = -1) {
        if (AdMgr.adChannel == AdChannel.upltv) {
            SetIsVideoADPlayable(Polymer.PolyBaseApi.isRewardReady ());
        }

        GGManager.Log("GetIsVideoADPlayable :  " + watchId);
        // Both flags are cleared here so a setting from an earlier call does not carry over to
        // this watchId.
        GGManager.isNative = false;
        GGManager.isReviveNative = false;
        if (watchId == 0)//激励视频
        {
            GGManager.isReviveNative = true;
            GameAnalysticCtrl.Instance.GA_ReviveVideoloaded(IsVideoADPlayable.Value);
        }
        else if (watchId == 1)//免费金币
        {
            GGManager.isNative = true;
            GameAnalysticCtrl.Instance.GA_GiftVideoloaded(IsVideoADPlayable.Value);
        }
        else if (watchId == 2)//结算界面播放视频
        {
            GameAnalysticCtrl.Instance.GA_SettlementReviveVideoloaded(IsVideoADPlayable.Value);
        }
        else if (watchId == 3)//坦克试用
        {
            GGManager.isNative = true;
            GameAnalysticCtrl.Instance.GA_DemoVideoloaded(IsVideoADPlayable.Value);
        }
        else if (watchId == 4) {
            GGManager.isNative = true;
            GameAnalysticCtrl.Instance.GA_GemVideoloaded(IsVideoADPlayable.Value);
        }
        else if( watchId == 5) {
            GameAnalysticCtrl.Instance.GA_CoinBufferVideoloaded(IsVideoADPlayable.Value);

        }
        else if (watchId == 6) {
            GameAnalysticCtrl.Instance.GA_GemBufferVideoloaded(IsVideoADPlayable.Value);
        }
        else if (watchId == 7) {
            GameAnalysticCtrl.Instance.GA_ExpBufferVideoloaded(IsVideoADPlayable.Value);

        }
        else if (watchId == 8) {
            // This is the only branch that returns the real availability, and it reports no
            // analytics event.
            return IsVideoADPlayable.Value;
        }
        else if (watchId == 9)//离线奖励翻倍
        {
            GGManager.isNative = true;
            GameAnalysticCtrl.Instance.GA_OfflineVideoloaded(IsVideoADPlayable.Value);
        }
        else if (watchId == 10) {
            GGManager.isNative = true;
            GameAnalysticCtrl.Instance.GA_TankUpgradeVideoloaded(IsVideoADPlayable.Value);
        }
        else if (watchId == 11) {
            GGManager.isNative = true;
            GameAnalysticCtrl.Instance.GA_TankUpgradeReudceTimeVideoloaded(IsVideoADPlayable.Value);
        }
        else if (watchId == 12) {
            GGManager.isNative = true;
            GameAnalysticCtrl.Instance.GA_MainGemWatchAdVideoloaded(IsVideoADPlayable.Value);
        }
        // This is reached for every handled id except 8, so callers of those ids cannot learn
        // availability from the return value.
        return true;
    }

    /// <summary>
    /// 展示插屏广告
    /// </summary>
    public static void ShowInterAd() {
        // While IsFirstDiedNewuser is true, no interstitial is requested.
        if (!IsFirstDiedNewuser) {
            InterChangeToVedio.Instace.ShowInter();
        }
    }

    /// <summary>
    /// 展示视频广告
    /// </summary>
    /// <param name="callback"></param>
    public static void ShowAD(AdCallback callback, Action OnVideoPlaying = null) {
        GGManager.Log("看视频回调");
        // The request is delegated to AdMgr along with the callback and the optional playing
        // action.
        AdMgr.Instance.ShowAD(callback, OnVideoPlaying);
    }

    /// <summary>
    /// Any callback still pending from an earlier request is dropped without its Done or Failed
    /// being called, so only the newest request gets a result. OnVideoPlaying runs synchronously,
    /// before the flow event is logged and before the ad is shown.
    /// </summary>
    public static void _ShowAD(AdCallback callback, Action OnVideoPlaying = null) {
        if (callbackList.Count > 0) {
            Debug.Log("reward移除callback");
            callbackList.Clear();
        }
        if (OnVideoPlaying != null) {
            OnVideoPlaying();
        }
        FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("va"); // video ad
        Debug.Log("激励视频播放");
        // The callback is stored before ShowAD runs, so a result that arrives while the ad is
        // showing still finds it.
        callbackList.Add(callback);
        ShowAD();//这一句真正播放adfeed
    }

    /// <summary>
    /// The watch event is chosen by GameAnalysticCtrl.Instance.videoId, which uses its own
    /// numbering: here 1 logs an interstitial-video event and 2 logs a gift event. Ids 8 and above
    /// 12 log nothing. The reward is then requested whatever the id.
    /// </summary>
    public static void ShowAD() {

        switch (GameAnalysticCtrl.Instance.videoId) {
            case 0:
                GameAnalysticCtrl.Instance.GA_ReviveVideoWatch();
                GameAnalysticCtrl.Instance.GA_ReviveWatchVedio(GameOverUIController.killCount);
                break;
            case 1:
                GameAnalysticCtrl.Instance.GA_InterVideoWatch();
                break;
            case 2:
                GameAnalysticCtrl.Instance.GA_GiftVideoWatch();
                break;
            case 3:
                GameAnalysticCtrl.Instance.GA_DemoVideoWatch(MainMenuUICtrl.Instance.SelectedTankIDView);
                break;
            case 4:
                GameAnalysticCtrl.Instance.GA_GemVideoWatch();
                break;
            case 5:
                GameAnalysticCtrl.Instance.GA_CoinBufferVedioWatch();
                break;
            case 6:
                GameAnalysticCtrl.Instance.GA_GemBufferVedioWatch();
                break;
            case 7:
                GameAnalysticCtrl.Instance.GA_ExpBufferVedioWatch();
                break;
            case 9:
                GameAnalysticCtrl.Instance.GA_OfflineVedioWatch();
                break;
            case 10:
                GameAnalysticCtrl.Instance.GA_UpdateRewardCoinVedioWatch();
                break;
            case 11:
                GameAnalysticCtrl.Instance.GA_UpdateReduceTimeVedioWatch();
                break;
            case 12:
                GameAnalysticCtrl.Instance.GA_MainWatchGemAdVedioWatch();
                break;
        }
        Debug.LogError("显示视频广告");
        // Music is muted only when AdMgr reports a reward video loaded, but ShowReward is called
        // either way. ADPlaySuccess and ADPlayFailed unmute.
        if (AdMgr.Instance.IsRewardVideoAdLoaded) {
            MusicCtrl.Mute();
        }
        AdMgr.Instance.ShowReward();
    }

    /// <summary>
    /// The string argument is ignored. Any load notice marks video ads as playable.
    /// </summary>
    public static void OnAdLoaded(string str) {
        Debug.Log("广告加载好了");
        SetIsVideoADPlayable(true);

    }

    /// <summary>
    /// The flag stays false until the next OnAdLoaded, or until the upltv refresh in
    /// GetIsVideoADPlayable sets it.
    /// </summary>
    public static void OnAdPlayed() {
        SetIsVideoADPlayable(false);
        Debug.Log("广告播放了");
    }

    /// <summary>
    /// _ShowAD is the only method here that adds to this list, and it clears the list first.
    /// Through that path the list holds at most one callback.
    /// </summary>
    private static List<AdCallback> callbackList = new List<AdCallback>();

    /// <summary>
    /// A watched ad is counted for tasks and the music is unmuted even when no callback is pending.
    /// When one is pending, its Done runs before it is removed.
    /// </summary>
    public static void ADPlaySuccess() {
        Debug.Log("play success enter reward");
        TaskMgr.Instance.SetWatchadTimes(1);
        MusicCtrl.UnMute();
        Debug.Log("play success enter reward111111111111");
        if (callbackList.Count > 0)
        {
            Debug.Log("play success enter reward2");
            callbackList[0].Done();
            Debug.Log("reward" + callbackList[0]);
            callbackList.RemoveAt(0);
        }
    }

    /// <summary>
    /// Unlike a success, this does not count a watched ad for tasks. It unmutes and then runs
    /// Failed on the pending callback, if there is one.
    /// </summary>
    public static void ADPlayFailed() {
        MusicCtrl.UnMute();
        if (callbackList.Count > 0) {
            callbackList[0].Failed();
            callbackList.RemoveAt(0);
        }
    }


    /// <summary>
    /// 请求购买
    /// </summary>
    /// <param name="id"></param>
    public static void RequestBuy(string id) {
        // The flow event is logged even when no Purchaser exists. In that case nothing is bought
        // and no failure path is taken here.
        Debug.LogError("请求购买" + id + "号商品");
        FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("s");
        if (Purchaser.Instance != null) {
            Purchaser.Instance.BuyProductID(id);
        }
    }

    /// <summary>
    /// 购买成功跳转界面
    /// </summary>
    /// <param name="id"></param>
    public static void BuySuccess(string id) {
        // The flow event, the purchase analytics and GoodsClick run before the id is looked up, so
        // they are logged even for ids that grant nothing.
        FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("u"); // unlock
        Debug.Log("buysuccess:  " + id + "  ---------------------");
        GameAnalysticCtrl.Instance.GA_Purchase(id);
        GA_Ctrl.GoodsClick(id, true);

        // A demo good is handled only when its goodId matches and tanFreeBuySuccessEvent has
        // subscribers. The return then skips the switch below. With no subscribers, the loop
        // continues and the id falls through to the switch.
        foreach (var demoGood in TankFreeManager.Instance.demoGoodInfoDic) {
            if (demoGood.Value.goodId == id) {
                if (TankFreeManager.tanFreeBuySuccessEvent != null) {
                    TankFreeManager.tanFreeBuySuccessEvent();
                    // The amount is read from the store's localized price text, in any currency
                    // format.
                    float price = LocalPriceValue(demoGood.Value.localPrice);
                    Debug.Log("购买礼包价格：" + price);
                    RmInterAds(price);
                    return;
                }
            }
        }

        // Ids not listed in the switch change nothing beyond the analytics above.
        if (id != null) {
            #region purchase
            switch (id) {

                // Each gem pack shows its reward and passes a fixed price to RmInterAds. Here 0.99
                // is below the 3.90 threshold, so it only counts as a small purchase.
                case "commodity30": {
                        MonoSingleton<RewardManager>.Instance.ShowReward(RewardType.Shop,RewardGood.gem,100);
                        RmInterAds(0.99);
                        break;
                    }
                // At 2.99 this pack is still a small purchase for RmInterAds.
                case "commodity3": {
                        MonoSingleton<RewardManager>.Instance.ShowReward(RewardType.Shop, RewardGood.gem, 350);
                        RmInterAds(2.99);
                        break;
                    }
                // At 5.99, which exceeds 3.90, this purchase sets the ad-removal flag on its own.
                case "commodity4": {
                        RmInterAds(5.99);
                        MonoSingleton<RewardManager>.Instance.ShowReward(RewardType.Shop, RewardGood.gem,800);
                        break;
                    }
                case "commodity5": {
                        RmInterAds(9.99);
                        MonoSingleton<RewardManager>.Instance.ShowReward(RewardType.Shop, RewardGood.gem, 1450);
                        break;
                    }
                case "commodity6": {
                        RmInterAds(19.99);
                        MonoSingleton<RewardManager>.Instance.ShowReward(RewardType.Shop, RewardGood.gem, 3000);
                        break;
                    }
                //coin
                case "commodity17":
                    {
                        RmInterAds(0.99);
                        MonoSingleton<RewardManager>.Instance.ShowReward(RewardType.Shop, RewardGood.coin, 2000);
                        break;
                    }
                case "commodity16":
                    {
                        RmInterAds(2.99);
                        MonoSingleton<RewardManager>.Instance.ShowReward(RewardType.Shop, RewardGood.coin, 7000);
                        break;
                    }
                case "commodity15":
                    {
                        RmInterAds(5.99);
                        MonoSingleton<RewardManager>.Instance.ShowReward(RewardType.Shop, RewardGood.coin, 15500);
                        break;
                    }
                case "commodity14":
                    {
                        RmInterAds(9.99);
                        MonoSingleton<RewardManager>.Instance.ShowReward(RewardType.Shop, RewardGood.coin, 29500);
                        break;
                    }
                case "commodity12":
                    {
                        RmInterAds(19.99);
                        MonoSingleton<RewardManager>.Instance.ShowReward(RewardType.Shop, RewardGood.coin, 60000);
                        break;
                    }
                case "commodity19":
                    {
                        // The gift price comes from config as text with a decimal point, so it is
                        // read in the invariant culture. Here ads are removed before the award; in
                        // the other gift cases the award comes first.
                        RmInterAds(double.Parse(MyInfoData.getGiftPackageConfigure(id).Value, CultureInfo.InvariantCulture));
                        // GA_Ctrl.BuyGift and BuySucceAward run after RmInterAds in this case, so
                        // a Value that fails to parse stops the award too.
                        GA_Ctrl.BuyGift(true);
                        GiftPackageCtrl.instance.BuySucceAward(MyInfoData.getGiftPackageConfigure(id));
                    }
                    break;
                // The gift cases from 20 through 29 all award first and parse the configured Value
                // afterwards. If the Value is not a number, double.Parse throws after the award is
                // given, and RmInterAds is never reached.
                case "commodity20":
                    {
                        GA_Ctrl.BuyGift(true);
                        GiftPackageCtrl.instance.BuySucceAward(MyInfoData.getGiftPackageConfigure(id));
                        RmInterAds(double.Parse(MyInfoData.getGiftPackageConfigure(id).Value, CultureInfo.InvariantCulture));
                    }
                    break;
                case "commodity21":
                    {
                        GA_Ctrl.BuyGift(true);
                        GiftPackageCtrl.instance.BuySucceAward(MyInfoData.getGiftPackageConfigure(id));
                        RmInterAds(double.Parse(MyInfoData.getGiftPackageConfigure(id).Value, CultureInfo.InvariantCulture));
                    }
                    break;
                case "commodity22":
                    {
                        GA_Ctrl.BuyGift(true);
                        GiftPackageCtrl.instance.BuySucceAward(MyInfoData.getGiftPackageConfigure(id));
                        RmInterAds(double.Parse(MyInfoData.getGiftPackageConfigure(id).Value, CultureInfo.InvariantCulture));
                    }
                    break;
                case "commodity23":
                    {
                        GA_Ctrl.BuyGift(true);
                        GiftPackageCtrl.instance.BuySucceAward(MyInfoData.getGiftPackageConfigure(id));
                        RmInterAds(double.Parse(MyInfoData.getGiftPackageConfigure(id).Value, CultureInfo.InvariantCulture));
                    }
                    break;
                case "commodity24":
                    {
                        GA_Ctrl.BuyGift(true);
                        GiftPackageCtrl.instance.BuySucceAward(MyInfoData.getGiftPackageConfigure(id));
                        RmInterAds(double.Parse(MyInfoData.getGiftPackageConfigure(id).Value, CultureInfo.InvariantCulture));
                    }
                    break;
                case "commodity25":
                    {
                        GA_Ctrl.BuyGift(true);
                        GiftPackageCtrl.instance.BuySucceAward(MyInfoData.getGiftPackageConfigure(id));
                        RmInterAds(double.Parse(MyInfoData.getGiftPackageConfigure(id).Value, CultureInfo.InvariantCulture));
                    }
                    break;
                case "commodity26":
                    {
                        GA_Ctrl.BuyGift(true);
                        GiftPackageCtrl.instance.BuySucceAward(MyInfoData.getGiftPackageConfigure(id));
                        RmInterAds(double.Parse(MyInfoData.getGiftPackageConfigure(id).Value, CultureInfo.InvariantCulture));
                    }
                    break;
                case "commodity27":
                    {
                        GA_Ctrl.BuyGift(true);
                        GiftPackageCtrl.instance.BuySucceAward(MyInfoData.getGiftPackageConfigure(id));
                        RmInterAds(double.Parse(MyInfoData.getGiftPackageConfigure(id).Value, CultureInfo.InvariantCulture));
                    }
                    break;
                case "commodity28":
                    {
                        GA_Ctrl.BuyGift(true);
                        GiftPackageCtrl.instance.BuySucceAward(MyInfoData.getGiftPackageConfigure(id));
                        RmInterAds(double.Parse(MyInfoData.getGiftPackageConfigure(id).Value, CultureInfo.InvariantCulture));
                    }
                    break;
                case "commodity29":
                    {
                        GA_Ctrl.BuyGift(true);
                        GiftPackageCtrl.instance.BuySucceAward(MyInfoData.getGiftPackageConfigure(id));
                        RmInterAds(double.Parse(MyInfoData.getGiftPackageConfigure(id).Value, CultureInfo.InvariantCulture));
                    }
                    break;
                // The ad-removal flag is saved directly, bypassing RmInterAds, so the
                // small-purchase key is neither checked nor written.
                case "commodity18": // remove ad 
                    {
                        ES2.Save(true, AdMgr.noAdKey);
                        GameEvent.eventRemoveAd();
                        Debug.Log("purch noad  successful");
                        break;
                    }
                //buff 
                case "commodity1001": // 经验双倍
                    {
                        RmInterAds(1.99f);
                        MonoSingleton<RewardManager>.Instance.ShowReward(RewardType.Shop, RewardGood.expBufferDouble,30);
                        break;
                    }
                case "commodity1002": // 金币双倍
                    {
                        RmInterAds(1.99f);
                        MonoSingleton<RewardManager>.Instance.ShowReward(RewardType.Shop, RewardGood.coinBufferDouble, 30);
                        break;
                    }
                case "commodity1003": // 宝石双倍
                    {
                        RmInterAds(1.99f);
                        MonoSingleton<RewardManager>.Instance.ShowReward(RewardType.Shop, RewardGood.gemBufferDouble, 30);
                        break;
                    }
                    
                // The price 5.99 is above 3.90, so a subscription removes ads unless they were
                // already removed. The subscription event is raised either way.
                case "commodity20001"://订阅
                    Debug.Log("订阅成功");
                    RmInterAds(5.99f);
                    GameEvent.eventSubcrib(SubType.Sub);
                    break;
                default:
                    break;
            }
            #endregion
        }
    }

    /// <summary>
    /// The amount in a store's localized price text, whatever its currency sign and decimal mark:
    /// "$ 1.99", "US$1.99" and "1,99 €" give 1.99, "¥1,200" gives 1200.
    /// </summary>
    static float LocalPriceValue(string localPrice) {
        // The regex takes the first run that starts with a digit and continues through digits,
        // dots and commas. Trailing marks are then trimmed, so "1.99." becomes "1.99". Text with
        // no digit gives an empty string, which makes double.Parse throw a FormatException.
        string number = Regex.Match(localPrice, @"\d[\d.,]*").Value.TrimEnd('.', ',');
        // This finds the rightmost separator, the only one that can be a decimal mark.
        int mark = number.LastIndexOfAny(new[] { '.', ',' });
        // A mark with one or two digits after it is the decimal mark; any other mark groups thousands.
        int decimals = mark >= 0 && number.Length - mark <= 3 ? number.Length - mark - 1 : 0;
        // Every separator is removed and the digits are scaled back down. For example, "1.234,56"
        // has its mark at index 5 with length 8, so decimals is 2, and 123456 / 100 gives 1234.56.
        return (float)(double.Parse(number.Replace(".", string.Empty).Replace(",", string.Empty), CultureInfo.InvariantCulture) / Math.Pow(10, decimals));
    }

    /// <summary>
    /// The argument is a purchase price. Once the ad-removal key exists, nothing changes. A price
    /// above 3.90 removes ads at once. A smaller price removes ads only if an earlier small
    /// purchase was recorded, and otherwise records this one. For example, a first 0.99 buy saves
    /// only "0.99buy", and a later 2.99 buy then saves the ad-removal key and raises eventRemoveAd.
    /// </summary>
    public static void RmInterAds(double coins) {
        // Only the key's presence is checked, not the value stored under it.
        if (ES2.Exists(AdMgr.noAdKey)) {
            Debug.Log("purch noad exist");
            return;
        }
        if (coins > 3.90f) {
            ES2.Save(true, AdMgr.noAdKey);
            GameEvent.eventRemoveAd();
            Debug.Log("purch noad success");
        }
        else if (ES2.Exists("0.99buy")) {
            ES2.Save(true, AdMgr.noAdKey);
            GameEvent.eventRemoveAd();
        }
        else {
            // This marks the first small purchase, so the next small purchase crosses into the
            // ad-removal branch.
            ES2.Save(true, "0.99buy");
        }
    }

    /// <summary>
    /// 购买失败跳转界面
    /// </summary>
    /// <param name="id"></param>
    public static void BuyFailed(string id) {
        // A failed purchase is only logged. No reward is given and RmInterAds is not touched.
        FlowAnalytics.Instance.GA_EVENT_GAME_FLOW("t");
        GA_Ctrl.GoodsClick(id, false);
    }
    #endregion

    /// <summary>
    /// Base result handler: Done and Failed run the same bookkeeping. Each subclass override here
    /// calls the matching base method.
    /// </summary>
    public class AdCallback {
        public virtual void Done() {
            // The last-played time and the daily count are updated on success, and Failed below
            // does the same.
            InterChangeToVedio.Instace.lastPlayVedioTime = DateTime.Now;
            InterChangeToVedio.Instace.todayWatchVedio++;
            // isShowAd is cleared and the background music and sounds resume whatever the outcome.
            AdMgr.Instance.isShowAd = false;
            MonoSingleton<AudioController>.Instance.BGMPlay();
            MonoSingleton<AudioController>.Instance.SoundContinue();
        }
        public virtual void Failed() {

            // A failed video also counts toward todayWatchVedio and updates the last-played time.
            InterChangeToVedio.Instace.lastPlayVedioTime = DateTime.Now;
            InterChangeToVedio.Instace.todayWatchVedio++;
            AdMgr.Instance.isShowAd = false;
            MonoSingleton<AudioController>.Instance.BGMPlay();
            MonoSingleton<AudioController>.Instance.SoundContinue();
        }
    }

    /// <summary>
    /// Unlocks a tank skin after a watched video. Failure only records analytics and unlocks
    /// nothing.
    /// </summary>
    public class AdCallbackTank : AdCallback {
        int tankID;

        public AdCallbackTank(int id) {
            tankID = id;
        }

        public override void Done() {
            base.Done();
            GameAnalysticCtrl.Instance.GA_SkinBuys(tankID, true);
            GA_Ctrl.freeVideoForTank(tankID);
            // The tank becomes the current tank before the menu view is selected and the unlock
            // reward is shown.
            GlobalPersistanceData.SetMyCurrentTankID(tankID);
            MainMenuUICtrl.SelectTankIDView(tankID, true, CostType.WatchVideo);
            MonoSingleton<RewardManager>.Instance.ShowReward(RewardType.UnLock, RewardGood.tankSkin, tankID);
        }

        public override void Failed() {
            base.Failed();
            GA_Ctrl.unlocktank(tankID, false);
            GameAnalysticCtrl.Instance.GA_SkinBuys(tankID, false);
        }
    }

    /// <summary>
    /// Done counts a demo play and notifies the main menu when it exists. The optional action runs
    /// only on failure.
    /// </summary>
    public class AdCallbackFreeTank : AdCallback {
        int tankID;
        System.Action callBack;
        public AdCallbackFreeTank(int id, Action _callBack = null) {
            tankID = id;
            callBack = _callBack;
        }

        public override void Done() {
            base.Done();
            TaskMgr.Instance.SetDemoPlayTimes(1);
            if (MainMenuUICtrl.Instance != null) {
                MainMenuUICtrl.Instance.FreeCallBack();
            }
        }

        public override void Failed() {
            base.Failed();
            if (callBack != null) {
                callBack();
            }
        }
    }

    /// <summary>
    /// Adds Count gems after a watched video, then runs the optional action. Failure grants nothing
    /// and skips the action.
    /// </summary>
    public class AdCallbackGem : AdCallback {
        int Count;
        public string GoodName;
        System.Action callBack;

        public AdCallbackGem(int count, string goodName, System.Action _callbBack = null) {
            Count = count;
            GoodName = goodName;
            callBack = _callbBack;
        }

        public override void Done() {
            base.Done();
            // The token timer resets only when GoodName is exactly "Dam_Freevideowatch" and the
            // token UI exists.
            if (BuyTokenUICtrl.Instance != null && GoodName == "Dam_Freevideowatch")
            {
                BuyTokenUICtrl.Instance.resetTime();
            }
            GlobalPersistanceData.AddGem(Count);
            Debug.LogError("看完广告了增加宝石" + Count);
            GA_Ctrl.VideofreeCoin("Gem",true,"watchvideo");
            if (callBack != null) {
                callBack();
            }
        }

        public override void Failed() {
            base.Failed();
            Debug.LogError("看广告失败了，没有宝石");
        }
    }

    /// <summary>
    /// Adds Count coins on success. It takes no completion action.
    /// </summary>
    public class AdCallbackCoin : AdCallback {
        int Count;
        public string GoodName;

        public AdCallbackCoin(int count, string goodName) {
            Count = count;
            GoodName = goodName;
        }

        public override void Done() {
            base.Done();
            GlobalPersistanceData.AddCoin(Count);
            Debug.LogError("看完广告了增加金币" + Count);
            GA_Ctrl.VideofreeCoin("Coin", true, "watchvideo");
        }

        public override void Failed() {
            Debug.LogError("看广告失败了，没有金币");
            base.Failed();
        }
    }

    /// <summary>
    /// Count is added as given, so the caller supplies the extra amount. The game-over text is
    /// updated when that UI exists, and then the optional action runs.
    /// </summary>
    public class AdCallbackDoubleCoin : AdCallback {
        int Count;
        public System.Action callback;

        public AdCallbackDoubleCoin(int count, Action _callBack = null) {
            Count = count;
            callback = _callBack;
        }

        public override void Done() {
            base.Done();
            GlobalPersistanceData.AddCoin(Count);
            if (GameOverUIController.instance != null) {
                GameOverUIController.instance.doubleText();
            }
            Debug.LogError("看完广告了增加双倍金币" + Count);
            if (callback != null) {
                callback();
            }
        }

        public override void Failed() {
            base.Failed();
            Debug.LogError("广告呢？？");
        }
    }

    /// <summary>
    /// On success, one unit of rewardGood is shown through RewardManager, with successEvent passed
    /// along to it. Failure does only the base bookkeeping.
    /// </summary>
    public class AdCallBackBuffer : AdCallback {
        RewardGood rewardGood;
        Action successEvent;
        public AdCallBackBuffer(RewardGood _rewardGood, Action _successEvent) {
            rewardGood = _rewardGood;
            successEvent = _successEvent;
        }

        public override void Done() {
            base.Done();
            Debug.Log("看视屏获取buffer卡片："+ rewardGood);
            MonoSingleton<RewardManager>.Instance.ShowReward(RewardType.WatchAd, rewardGood,1,successEvent);
        }

        public override void Failed() {
            base.Failed();
        }
    }
    /// <summary>
    /// Done records the revive, increments reviveTimes and closes the died UI when present. Failed
    /// marks the revive as clickNotDone and brings back the game-over screen.
    /// </summary>
    public class AdCallbackRevive : AdCallback {
        public ReviveType type = ReviveType.none;
        public AdCallbackRevive(ReviveType type = ReviveType.none) {
            this.type = type;
        }
        public override void Done() {
            base.Done();

            GameAnalysticCtrl.Instance.SetRevive();
            GameOverUIController.reviveTimes++;
            if(PlayerDiedUICtrl.Instance) {
                PlayerDiedUICtrl.Instance.DestoryUI();
            }
           
            // The game-over revive event is raised and the canvas group shown only for the
            // clickNotDone type. Other types just close the died UI.
            if (type == ReviveType.clickNotDone) {
                GameEvent.evtGameOver(GameOverOperationType.revive);
                if (GameCanvasGroupCtrl.instance != null) {
                    GameCanvasGroupCtrl.instance.Show();
                }
            }
            // This is reset to normal after every successful revive, whatever the type.
            GlobalPersistanceData.Instance.reviveVideo = ReviveType.normal;

        }

        public override void Failed() {
            base.Failed();
            // This is set before the game-over UI is shown, so code reading reviveVideo from there
            // sees clickNotDone.
            GlobalPersistanceData.Instance.reviveVideo = ReviveType.clickNotDone;

            Debug.LogError("IAP_Ad show revive false");
            if (GameOverUIController.instance != null) {
                GameOverUIController.instance.show();
                GameOverUIController.instance.gameOverShow(true);
            }
            if (GameCanvasGroupCtrl.instance != null) {
                GameCanvasGroupCtrl.instance.Hide();
            }

        }
    }

    /// <summary>
    /// Stores the transforms and scale for the award animation. No currency is added here.
    /// </summary>
    public class AdCallbackDoubleCoinAnim : AdCallback {
        AwardTypeEnum type;
        RectTransform startPos;
        RectTransform targetPos;
        RectTransform parentRect;
        float scale;

        public AdCallbackDoubleCoinAnim(AwardTypeEnum type,RectTransform startPos, RectTransform targetPos, RectTransform parentRect, float scale) {
            this.type = type;
            this.startPos = startPos;
            this.targetPos = targetPos;
            this.parentRect = parentRect;
            this.scale = scale;
        }
        public override void Done() {
            base.Done();
            if (PlayerDiedUICtrl.Instance != null) {
                // The animation plays only when PlayerDiedUICtrl exists; otherwise a success has
                // no visible effect beyond the base bookkeeping.
                PlayerDiedUICtrl.Instance.RecieveAwardAnim(type, startPos, targetPos, parentRect, scale);
            }
        }

        public override void Failed() {
            Debug.LogError("广告呢？？");
            base.Failed();
        }
    }

    /// <summary>
    /// Both actions are optional, and each runs after the base bookkeeping.
    /// </summary>
    public class AdCallBackCommon : AdCallback {
        Action doneEnvent;
        Action failedEvent;

        public AdCallBackCommon(Action _doneEvent,Action _failedEvent = null) {
            doneEnvent = _doneEvent;
            failedEvent = _failedEvent;
        }
        public override void Done() {
            base.Done();
            if (doneEnvent != null) {
                doneEnvent();
            }
        }

        public override void Failed() {
            base.Failed();
            if (failedEvent != null) {
                failedEvent();
            }
        }

    }
}
