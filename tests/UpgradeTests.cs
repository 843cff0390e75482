/*
 * Opens the upgrade page through commands, pays with coins, advances simulated time with "wait"
 * and reads widgets as "show" strings or through Scene.Find. TankUpgradeManager keeps
 * dicTankLevel, holding each tank's stored level, and dicTankUpgradeInfo, holding each running
 * timer's start time; both are carried across a restart. The page shows the stored level plus one,
 * so stored level 0 reads "Lv.1". A timer ends 60 s after its start time, so moving the start time
 * back shortens it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tank upgrade page, its timers and TankUpgradeManager, from the host.
public class UpgradeTests
{
    // The seven stat bars' values.
    static string Stats()
    {
        Transform bar = Scene.Find("gridBar").First().transform;
        // Reads percentTxt from the first seven children of gridBar, in child order.
        return string.Join(",", Enumerable.Range(0, 7).Select(i => bar.GetChild(i).Find("percentTxt").GetComponent<Text>().text));
    }

    static Text Get(string name)
    {
        return Scene.Find(name).First().GetComponent<Text>();
    }

    // Pays the unlock (100) and level 1 (200): the page shows level 1's 60 s timer running.
    static void StartTimer()
    {
        GlobalPersistanceData.AddCoin(300);
        Fresh.Cmd("upgrade");
        Fresh.Cmd("click upgradeBt");
        // The first tap pays the unlock at once and the second starts the timer, which leaves the
        // page open on tank 1 with its entry in dicTankUpgradeInfo.
        Fresh.Cmd("click upgradeBt");
    }

    [Fact]
    public void UpgradePageUnlocksAtOnceThenShowsTheNewLevelWhenTheTimerEnds()
    {
        Fresh.Run(save =>
        {
            string errors = "";
            Application.logMessageReceived += (text, stack, type) => errors += text.Contains("Exception") ? text : "";
            Fresh.Start(save);
            Fresh.Cmd("upgrade");
            Assert.Contains("text=Lv.1", Fresh.Cmd("show levelTxt"));
            Assert.Contains("text=100", Fresh.Cmd("show updateBtText"));
            Assert.Equal("0%,0%,0%,0%,0%,0%,+10", Stats());
            // With no coins the 100 unlock cost cannot be paid, so the button is disabled and the
            // point is off.
            Assert.Contains("interactable=False", Fresh.Cmd("show upgradeBt"));
            Assert.False(TankUpgradeManager.isShowPoint.Value);
            // The ad reward (300 coins, as shown below) lands after the one-second wait and turns
            // the point on.
            Fresh.Cmd("click getBt");
            Fresh.Cmd("wait 1");
            Assert.Contains("text=300", Fresh.Cmd("show CoinCountText"));
            Assert.True(TankUpgradeManager.isShowPoint.Value);
            Fresh.Cmd("click upgradeBt");
            // The unlock completes at once: coins go from 300 to 200 and the shown level goes up.
            Assert.Contains("text=Lv.2", Fresh.Cmd("show levelTxt"));
            Assert.Contains("text=200", Fresh.Cmd("show CoinCountText"));
            Fresh.Cmd("click upgradeBt");
            // Paying 200 starts a 60 s timer instead of raising the level, and the button stays
            // disabled while it runs.
            Assert.Contains("text=01:00", Fresh.Cmd("show timmingTxt"));
            Assert.Contains("interactable=False", Fresh.Cmd("show upgradeBt"));
            Fresh.Cmd("wait 5");
            Assert.Contains("text=00:55", Fresh.Cmd("show timmingTxt"));
            Assert.Contains("text=Lv.2", Fresh.Cmd("show levelTxt"));
            Assert.Equal(0f, Get("successTip").color.a);
            // 5 + 57 = 62 s, past the 60 s end, so the level rises and the stats, next cost and
            // success tip all update.
            Fresh.Cmd("wait 57");
            Assert.Contains("text=Lv.3", Fresh.Cmd("show levelTxt"));
            Assert.Equal("8%,10%,6%,2%,4%,4%,+30", Stats());
            Assert.Contains("text=400", Fresh.Cmd("show updateBtText"));
            Assert.Equal("Upgrade complete!", Get("successTip").text);
            Assert.True(Get("successTip").color.a > 0.3f);
            Assert.Contains("active=False", Fresh.Cmd("show reduceTime"));
            Assert.Equal("", errors);
        });
    }

    [Fact]
    public void UpgradeTapWhenCoinsRanShortSinceTheRedrawChangesNothing()
    {
        Fresh.Run(save =>
        {
            Fresh.Start(save);
            GlobalPersistanceData.AddCoin(100);
            Fresh.Cmd("upgrade");
            // Coins drop to 50 after the page was drawn with an enabled button, so the tap must
            // recheck the balance and do nothing.
            GlobalPersistanceData.CostCoin(50);
            Fresh.Cmd("click upgradeBt");
            Assert.Contains("text=Lv.1", Fresh.Cmd("show levelTxt"));
            Assert.Equal(50, GlobalPersistanceData.GetCoinCount());
            // Shown "Lv.1" matches stored level 0.
            Assert.Equal(0, TankUpgradeManager.Instance.dicTankLevel[1]);
        });
    }

    [Fact]
    public void LeftAndRightWrapBetweenOwnedTanksAndTheTimerFollowsItsTank()
    {
        Fresh.Run(save =>
        {
            Fresh.Start(save);
            // Granting skin 2001 gives a second owned tank, so left and right have something to
            // move to.
            MonoSingleton<RewardManager>.Instance.ShowReward(RewardType.WatchAd, RewardGood.tankSkin, 2001);
            StartTimer();
            // Several objects are named tankImg; only the one whose parent is "panel" shows the
            // selected tank.
            Func<string> tank = () => Scene.Find("tankImg").First(g => g.transform.parent.name == "panel").GetComponent<Image>().sprite.name;
            Assert.Equal("1001", tank());
            Fresh.Cmd("click leftBt");
            // With two owned tanks, left from the first wraps to the last.
            Assert.Equal("2001", tank());
            Assert.EndsWith("text=", Fresh.Cmd("show timmingTxt"));
            Assert.Contains("active=False", Fresh.Cmd("show reduceTime"));
            Fresh.Cmd("click rightBt");
            Assert.Equal("1001", tank());
            // The timer is shown again when returning to tank 1; the time spent in frames may
            // already have taken it below 01:00.
            Assert.Matches("text=(01:00|00:5\\d)", Fresh.Cmd("show timmingTxt"));
        });
    }

    [Fact]
    public void CloseButtonAndBackKeyCloseThePageAfterItsTween()
    {
        Fresh.Run(save =>
        {
            Fresh.Start(save);
            Fresh.Cmd("upgrade");
            Fresh.Cmd("click closeBt");
            // The page closes only when its tween ends, so right after the tap it is still active.
            Assert.Contains("active=True", Fresh.Cmd("show levelTxt"));
            Fresh.Cmd("wait 1");
            Assert.Contains("active=False", Fresh.Cmd("show levelTxt"));
            Fresh.Cmd("upgrade");
            Assert.Contains("active=True", Fresh.Cmd("show levelTxt"));
            Fresh.Cmd("back");
            Fresh.Cmd("wait 1");
            Assert.Contains("active=False", Fresh.Cmd("show levelTxt"));
        });
    }

    [Fact]
    public void LevelsAndARunningTimerSurviveQuitAndRestart()
    {
        string save = Fresh.NewSave();
        Fresh.Run(s =>
        {
            Fresh.Start(s);
            StartTimer();
            Fresh.Cmd("quit");
        }, save);
        Fresh.Run(s =>
        {
            Fresh.Start(s);
            Fresh.Cmd("upgrade");
            Assert.Contains("text=Lv.2", Fresh.Cmd("show levelTxt"));
            // The restored timer keeps its start time, so it shows the remaining time and not a
            // fresh 60 s.
            Assert.Matches("text=(01:00|00:5\\d)", Fresh.Cmd("show timmingTxt"));
            Assert.Contains("interactable=False", Fresh.Cmd("show upgradeBt"));
            Fresh.Cmd("wait 62");
            Assert.Contains("text=Lv.3", Fresh.Cmd("show levelTxt"));
        }, save);
    }

    [Fact]
    public void TwoUpgradesThatEndedWhileThePageWasClosedBothFinishWhenItOpens()
    {
        Fresh.Run(save =>
        {
            string errors = "";
            Application.logMessageReceived += (text, stack, type) => errors += text.Contains("Exception") ? text : "";
            Fresh.Start(save);
            MonoSingleton<RewardManager>.Instance.ShowReward(RewardType.WatchAd, RewardGood.tankSkin, 2001);
            StartTimer();
            GlobalPersistanceData.AddCoin(300);
            Fresh.Cmd("click leftBt");
            Fresh.Cmd("click upgradeBt");
            // Tank 2 is paid 100 to unlock and 200 to start its timer, which uses up the 300 coins
            // added above.
            Fresh.Cmd("click upgradeBt");
            Fresh.Cmd("click closeBt");
            Fresh.Cmd("wait 1");
            // An hour passes.
            foreach (int tank in new[] { 1, 2 })
                TankUpgradeManager.Instance.dicTankUpgradeInfo[tank] = DateTime.Now.AddHours(-1);
            // Opening the page finishes every timer that has passed its end: each tank goes from
            // stored level 1 to 2 and both entries are removed.
            Fresh.Cmd("upgrade");
            Assert.Equal((2, 2), (TankUpgradeManager.Instance.dicTankLevel[1], TankUpgradeManager.Instance.dicTankLevel[2]));
            Assert.Empty(TankUpgradeManager.Instance.dicTankUpgradeInfo);
            Assert.Equal("", errors);
        });
    }

    [Fact]
    public void ReduceTimeAdMovesTheTimerOnAndFinishesTheUpgradeOnceItPassesTheEnd()
    {
        Fresh.Run(save =>
        {
            Fresh.Start(save);
            // The reduce percent "0.2" reads the same on a device whose culture uses a decimal comma.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            StartTimer();
            DateTime start = TankUpgradeManager.Instance.dicTankUpgradeInfo[1];
            // The ad cuts 0.2 of the 60 s level time, which is 12 s, shown here as a minute label.
            Assert.Contains("text=-1 min", Fresh.Cmd("show reduceTimeBtText"));
            Fresh.Cmd("click reduceTime");
            // The start time moves back by 12 s, checked to 3 decimal places.
            Assert.Equal(-12, (TankUpgradeManager.Instance.dicTankUpgradeInfo[1] - start).TotalSeconds, 3);
            // 60 − 12 = 48 s are left, or 47 once frame time has run.
            Assert.Matches("text=00:4[78]", Fresh.Cmd("show timmingTxt"));
            for (int i = 0; i < 4; i++)
                Fresh.Cmd("click reduceTime");
            Assert.Contains("text=Lv.3", Fresh.Cmd("show levelTxt"));
            Assert.False(TankUpgradeManager.Instance.dicTankUpgradeInfo.ContainsKey(1));
            Assert.Contains("active=False", Fresh.Cmd("show reduceTime"));
        });
    }
}
