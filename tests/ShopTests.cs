/*
 * Checks the shop and its purchases. It covers the group the shop opens on, unpaid taps that grant
 * nothing, the goods each paid pack grants, and which purchases remove ads. It also covers prices
 * in other currencies or with decimal commas, the video buttons, and the free gem video's
 * five-minute cooldown. Purchases go through IAP_Ad.RequestBuy with a commodity id or by invoking
 * a button's onClick, after Purchaser.Instance.AnswerPaid(true). Coins, Gems, Charges and Owned
 * read the saved totals that each check compares before and after.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Raised by the eventSubcrib handler. It is static, so each launch starts it at zero.
    /// </summary>
    static int subscriptions;

    static int Coins => GlobalPersistanceData.Instance.MyCoin.Value;

    static int Gems => GlobalPersistanceData.Instance.MyGem.Value;

    static int Charges(UniRx.ReactiveProperty<System.Collections.Generic.Dictionary<int, int>> card)
    {
        // Charges under the doubleTimes key, or 0 when the key is absent.
        return card.Value.TryGetValue(PlayerBufferCtrl.doubleTimes, out int n) ? n : 0;
    }

    static int Owned(int tank)
    {
        return GlobalPersistanceData.Instance.AllTanks[tank].Owned.Value ? 1 : 0;
    }

    [Fact]
    public void ShopOpensOnCoinsSwitchesToGemsRefusesUnpaidPacksAndOffersTheGiftOnceOnClose()
    {
        Fresh.Run(save =>
        {
            Fresh.Start(save);
            Fresh.Cmd("click OpenCoinWindowBTN");
            Fresh.Cmd("wait 1");
            Assert.Contains("alpha=1 interactable=True", Fresh.Cmd("show Shop"));
            Assert.Contains("alpha=1 interactable=True", Fresh.Cmd("show BuyCoinGrp"));
            Assert.Contains("alpha=0 interactable=False", Fresh.Cmd("show BuyGemGrp"));
            // Empty output means the tap went through, yet without a paid answer it grants
            // nothing, as the zero totals show.
            Assert.Equal("", Fresh.Cmd("click CoinTier6BTN"));
            Fresh.Cmd("click GemGrpToggle");
            Assert.Contains("alpha=0 interactable=False", Fresh.Cmd("show BuyCoinGrp"));
            Assert.Contains("alpha=1 interactable=True", Fresh.Cmd("show BuyGemGrp"));
            Assert.Equal("", Fresh.Cmd("click GemTier6BTN"));
            Assert.Equal((0, 0), (Coins, Gems));
            Fresh.Cmd("click CloseWindowBTN");
            Fresh.Cmd("wait 1");
            Assert.Contains("alpha=0 interactable=False", Fresh.Cmd("show Shop"));
            // Closing the shop offers the gift package the first time only; back dismisses it.
            Assert.Contains("alpha=1", Fresh.Cmd("show GiftPackage"));
            Fresh.Cmd("back");
            Fresh.Cmd("click OpenShopUI");
            Fresh.Cmd("wait 1");
            Fresh.Cmd("click CloseWindowBTN");
            Fresh.Cmd("wait 1");
            Assert.Contains("alpha=0", Fresh.Cmd("show GiftPackage"));
        });
    }

    [Fact]
    public void EachPaidPackGrantsItsGoods()
    {
        Fresh.Run(save =>
        {
            Fresh.Start(save);
            GameEvent.eventSubcrib += s => subscriptions++;
            Purchaser.Instance.AnswerPaid(true);
            // Paid tiers start at 2, because the tier-1 buttons are the video buttons of the video
            // test. commodity29 counts one for each of its three tanks.
            var packs = new (string tap, Func<int> read, int gain)[]
            {
                ("commodity18", () => ES2.Exists(AdMgr.noAdKey) ? 1 : 0, 1),
                ("GemTier2BTN", () => Gems, 100), ("GemTier3BTN", () => Gems, 350), ("GemTier4BTN", () => Gems, 800),
                ("GemTier5BTN", () => Gems, 1450), ("GemTier6BTN", () => Gems, 3000),
                ("CoinTier2BTN", () => Coins, 2000), ("CoinTier3BTN", () => Coins, 7000), ("CoinTier4BTN", () => Coins, 15500),
                ("CoinTier5BTN", () => Coins, 29500), ("CoinTier6BTN", () => Coins, 60000),
                ("BufferTier1BTN", () => Charges(PlayerBufferCtrl.Instance.gemBuffer), 30),
                ("BufferTier2BTN", () => Charges(PlayerBufferCtrl.Instance.expBuffer), 30),
                ("BufferTier3BTN", () => Charges(PlayerBufferCtrl.Instance.coinBuffer), 30),
                ("commodity29", () => Owned(2001) + Owned(3001) + Owned(7001), 3),
                ("commodity20001", () => subscriptions, 1),
            };
            // The packs run in order in one launch. Each compares its own reading before and
            // after, so earlier grants do not upset later checks.
            foreach (var pack in packs)
            {
                int before = pack.read();
                // Commodity ids go straight to RequestBuy; tier buttons have their listeners
                // invoked directly.
                if (pack.tap.StartsWith("commodity"))
                    IAP_Ad.RequestBuy(pack.tap);
                else
                    Scene.Find(pack.tap).First().GetComponent<Button>().onClick.Invoke();
                // The message reports the actual gain when it differs.
                Assert.True(pack.read() == before + pack.gain, pack.tap + " gave " + (pack.read() - before));
            }
        });
    }

    [Fact]
    public void TwoSmallPaidPacksOrOneAboveThreeNinetyRemoveAds()
    {
        Fresh.Run(save =>
        {
            Fresh.Start(save);
            Fresh.Cmd("click OpenCoinWindowBTN");
            // This tap comes before any paid answer, so it is not paid and does not count.
            Fresh.Cmd("click CoinTier2BTN");
            Purchaser.Instance.AnswerPaid(true);
            Fresh.Cmd("click CoinTier2BTN");
            // One paid small pack is not enough.
            Assert.False(ES2.Exists(AdMgr.noAdKey));
            Fresh.Cmd("click CoinTier3BTN");
            // A second paid small pack removes ads.
            Assert.True(ES2.Exists(AdMgr.noAdKey));
        });
        Fresh.Run(save =>
        {
            Fresh.Start(save);
            Purchaser.Instance.AnswerPaid(true);
            // This single pack is priced high enough on its own.
            IAP_Ad.RequestBuy("commodity4");
            Assert.True(ES2.Exists(AdMgr.noAdKey));
        });
    }

    [Fact]
    public void DemoTankPriceInAnotherCurrencyAndGiftPriceOnACommaDeviceJudgeAdRemoval()
    {
        Fresh.Run(save =>
        {
            Fresh.Start(save);
            Purchaser.Instance.AnswerPaid(true);
            DemoGoodInfo demo = TankFreeManager.Instance.demoGoodInfoDic.Values.First();
            // A comma decimal with a euro sign must still be read as a price above the limit.
            demo.localPrice = "4,99 €";
            bool unlocked = false;
            // As the trial tank's offer does before its buy button is tapped.
            TankFreeManager.tanFreeBuySuccessEvent = () => unlocked = true;
            // The buy both fires the unlock callback and removes ads.
            IAP_Ad.RequestBuy(demo.goodId);
            Assert.True(unlocked);
            Assert.True(ES2.Exists(AdMgr.noAdKey));
        });
        Fresh.Run(save =>
        {
            Fresh.Start(save);
            // Under a decimal-comma culture the gift is still judged a small purchase: no ad
            // removal, only its 0.99buy key.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            Purchaser.Instance.AnswerPaid(true);
            IAP_Ad.RequestBuy("commodity19");
            Assert.False(ES2.Exists(AdMgr.noAdKey));
            Assert.True(ES2.Exists("0.99buy"));
        });
    }

    [Fact]
    public void VideoButtonsAreOffWhileAVideoPlaysAndOnAgainOnceOneIsReady()
    {
        Fresh.Run(save =>
        {
            Fresh.Start(save);
            Fresh.Cmd("upgrade");
            // Starts a video, as the ad test does.
            Scene.Find("getBt").First().GetComponent<Button>().onClick.Invoke();
            foreach (var button in new[] { "CoinTier1BTN", "GemTier1BTN", "watchAdBt" })
                Assert.Contains("interactable=False", Fresh.Cmd("show " + button));
            // After a second the video has ended and another is ready.
            Fresh.Cmd("wait 1");
            foreach (var button in new[] { "CoinTier1BTN", "GemTier1BTN", "watchAdBt" })
                Assert.Contains("interactable=True", Fresh.Cmd("show " + button));
        });
    }

    [Fact]
    public void FreeGemVideoPays25TimesTheGemCardAndCoolsDownForFiveMinutes()
    {
        Fresh.Run(save =>
        {
            Fresh.Start(save);
            Fresh.Cmd("click OpenGemWindowBTN");
            Fresh.Cmd("click watchAdBt");
            Fresh.Cmd("wait 1");
            // Without a gem card, a free video pays 25.
            Assert.Equal(25, Gems);
            foreach (var text in new[] { "watchAdTxt", "GemVideoText", "coinVideoText" })
                Assert.Matches("text=4:5[0-9]$", Fresh.Cmd("show " + text));
            Assert.Contains("not interactable", Fresh.Cmd("click watchAdBt"));
            // 1 + 297 = 298 s, so under ten seconds remain.
            Fresh.Cmd("wait 297");
            Assert.Matches("text=0:[0-9]$", Fresh.Cmd("show watchAdTxt"));
            // 302 s is past five minutes: the gem button reads Free and the ad text is empty.
            Fresh.Cmd("wait 4");
            Assert.EndsWith("text=Free", Fresh.Cmd("show GemVideoText"));
            Assert.EndsWith("text=", Fresh.Cmd("show watchAdTxt"));
            Purchaser.Instance.AnswerPaid(true);
            IAP_Ad.RequestBuy("commodity1003");
            Fresh.Cmd("click watchAdBt");
            Fresh.Cmd("wait 1");
            // With the card, the next video pays 50, twice the first, and one charge is spent,
            // leaving 29.
            Assert.Equal(25 + 50, Gems);
            Assert.Equal(29, Charges(PlayerBufferCtrl.Instance.gemBuffer));
        });
    }
}
