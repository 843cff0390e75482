/*
 * Drives the end-of-round screens through host commands and checks what they show and pay. Covered
 * are the chest and its video, coin double cards, the level-up popup and the input hold it causes,
 * revive offers, sharing, and the return to the menu or a replay. Logs, Show and EndlessResults
 * are shared by the tests. Wait values are picked to land after the 2.5 s before the results and
 * after the 3.5 s level-up hold. Each Fresh.Run starts from a new save unless one is passed, so
 * coins, gems and exp start at zero, as the sums below show.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ResultsTests
{
    /// <summary>
    /// The handler stays attached for the rest of the launch; only the next load context drops it.
    /// </summary>
    static List<string> Logs()
    {
        var logs = new List<string>();
        Application.logMessageReceived += (text, stack, type) => logs.Add(text);
        return logs;
    }

    static string Show(string name)
    {
        return Fresh.Cmd("show " + name);
    }

    // An Endless rank-2 round up to its results, the chest (2) skipped; its level-up blocks input for 3.5 s.
    static void EndlessResults()
    {
        // Skips the chest by continuing, then waits out the hold so the results buttons take
        // clicks.
        Fresh.Cmd("gameover 6 3 0 120 Bob 2");
        Fresh.Cmd("wait 2.5");
        Fresh.Cmd("click continueBt");
        Fresh.Cmd("wait 3.6");
    }

    [Fact]
    public void EndlessRoundOpensTheChestByVideoThenPaysLevelsUpAndUpgradeOpensTheUpgradePage()
    {
        Fresh.Run(save =>
        {
            Fresh.Start(save);
            var logs = Logs();
            Fresh.Cmd("gameover 6 3 0 120 Bob 2");
            // The game-over command vibrates at once, before any wait.
            Assert.Contains("Handheld.Vibrate", logs);
            Fresh.Cmd("wait 2.5");
            Assert.Contains("active=True", Show("top"));
            Fresh.Cmd("click getRewardBt");
            Fresh.Cmd("wait 0.2");
            // top is the chest panel, hidden once the video has opened it.
            Assert.Contains("active=False", Show("top"));
            // Chest 2 (200 coins, 10 gems, 40 exp), then the round: +120 coins, 30 + 40 + 10 exp.
            Assert.Contains("text=+120", Show("goldCountText"));
            Assert.Contains("text=+80", Show("expTxt"));
            // 200 + 120 = 320 coins; exp 40 + 80 = 120.
            Assert.Equal(320, GlobalPersistanceData.GetCoinCount());
            Assert.Equal(10, GlobalPersistanceData.Instance.MyGem.Value);
            Assert.Equal(120, PlayerInfoSystem.playerExp.Value);
            Fresh.Cmd("wait 3.5");
            Assert.Contains("active=True", Show("upgradeObj"));
            Assert.Contains("text=Lv.1", Show("lastLevelTxt"));
            Assert.Contains("text=Lv.2", Show("nowLevelTxt"));
            Assert.Contains("text=10", Show("firstTxt"));
            Assert.Contains("text=200", Show("secondTxt"));
            // The level-up pays the 200 coins and 10 gems it shows: 320 + 200 = 520 and 10 + 10 =
            // 20.
            Assert.Equal(520, GlobalPersistanceData.GetCoinCount());
            Assert.Equal(20, GlobalPersistanceData.Instance.MyGem.Value);
            Fresh.Cmd("click upgradeBtn");
            Fresh.Cmd("wait 0.5");
            Assert.False(GameOverUIController.instance.inGameOver);
            // upgradeBtn leaves game over and opens the upgrade page, whose levelTxt is now
            // active.
            Assert.Contains("levelTxt active=True", Show("levelTxt"));
            Assert.DoesNotContain(logs, l => l.Contains("Exception"));
        });
    }

    [Fact]
    public void ContinueWithACoinDoubleCardPaysDoubleSpendsACharge_HomeShowsTheMenuOnly()
    {
        Fresh.Run(save =>
        {
            Fresh.Start(save);
            Singleton<PlayerBufferCtrl>.Instance.AddCoinBufffer(PlayerBufferCtrl.doubleTimes, 1);
            Fresh.Cmd("gameover 6 3 0 120 Bob 2");
            Fresh.Cmd("wait 2.5");
            Fresh.Cmd("click continueBt");
            // One double charge doubles the round's 120 coins, shown as the base plus a coloured
            // bonus, and is used up.
            Assert.Contains("text=120<color=#FE7A19FF>+120</color>", Show("goldCountText"));
            Assert.Equal(240, GlobalPersistanceData.GetCoinCount());
            Assert.Equal(0, Singleton<PlayerBufferCtrl>.Instance.coinBuffer.Value[PlayerBufferCtrl.doubleTimes]);
            Assert.Equal(80, PlayerInfoSystem.playerExp.Value);
            // Hides the menu so that the later alpha=1 proves going home restored it.
            MainMenuUICtrl.Instance.GetComponent<CanvasGroup>().alpha = 0;
            // The level-up (80 exp: level 2) holds input until its popup shows.
            Assert.Contains("not interactable", Fresh.Cmd("click backtoMainUIBtn"));
            Fresh.Cmd("wait 3.6");
            Fresh.Cmd("click backtoMainUIBtn");
            Fresh.Cmd("wait 0.5");
            Assert.False(GameOverUIController.instance.inGameOver);
            Assert.Contains("alpha=1 interactable=True", Show("MainMenu"));
            // Going home does not open the upgrade page.
            Assert.Contains("not found", Show("levelTxt"));
        });
    }

    [Fact]
    public void EndlessThresholdsOfferTheReviveFirst_GiveUpLeadsToTheChest_VideoRevivesOnce()
    {
        Fresh.Run(save =>
        {
            Fresh.Start(save);
            // With 12 as the first value in place of 6, the revive offer comes before the chest.
            Fresh.Cmd("gameover 12 3 0 120 Bob 2");
            Fresh.Cmd("wait 1");
            Assert.Contains("alpha=1 interactable=True", Show("reviveCanvasGroup"));
            Assert.Contains("active=False", Show("top"));
            Assert.Contains("active=False", Show("contineBtn"));
            Fresh.Cmd("wait 3");
            // contineBtn shows only after the offer's delay. Clicking it gives up the revive and
            // opens the chest.
            Fresh.Cmd("click contineBtn");
            Fresh.Cmd("wait 0.2");
            Assert.Contains("alpha=0", Show("reviveCanvasGroup"));
            Assert.Contains("active=True", Show("top"));
            Fresh.Cmd("click continueBt");
            // No revive was used this round, so the results still offer one.
            Assert.Contains("active=True", Show("reviveBtn"));
            Fresh.Cmd("wait 3.6");
            Fresh.Cmd("click replayBtn");
            // Next round: revive by video, then the same round ends again with no revive left.
            Fresh.Cmd("gameover 12 3 0 120 Bob 2");
            Fresh.Cmd("wait 1");
            // A successful revive video leaves game over and spends the one revive of the round.
            Fresh.Cmd("click reviveUIBtn");
            Fresh.Cmd("wait 0.2");
            Assert.False(GameOverUIController.instance.inGameOver);
            Assert.False(GameCtrl.instance.canRevice);
            Assert.Equal(1, GameOverUIController.reviveTimes);
            Fresh.Cmd("gameover 12 3 0 120 Bob 2");
            Fresh.Cmd("wait 2.5");
            // With no revive left, the offer is skipped and the results show no revive button.
            Assert.Contains("alpha=0", Show("reviveCanvasGroup"));
            Fresh.Cmd("click continueBt");
            Assert.Contains("active=False", Show("reviveBtn"));
            // 160 exp: the launch's second level rise, from 2 to 3.
            Fresh.Cmd("wait 3.6");
            Assert.Contains("text=Lv.2", Show("lastLevelTxt"));
            Assert.Contains("text=Lv.3", Show("nowLevelTxt"));
        });
    }

    [Fact]
    public void FailedReviveVideoLeavesTheResultsShown()
    {
        Fresh.Run(save =>
        {
            Fresh.Start(save);
            // Every video fails, so the revive video never completes.
            Polymer.PolyBaseApi.failVideos = true;
            Fresh.Cmd("gameover 12 3 0 120 Bob 2");
            Fresh.Cmd("wait 1");
            Fresh.Cmd("click reviveUIBtn");
            Fresh.Cmd("wait 1.5");
            // The results stay visible and usable after the failure.
            Assert.Contains("alpha=1 interactable=True", Show("GameOver"));
        });
    }

    /// <summary>
    /// Gem change from a single tap on shareBtn.
    /// </summary>
    static int ShareGems()
    {
        int before = GlobalPersistanceData.Instance.MyGem.Value;
        Fresh.Cmd("click shareBtn");
        return GlobalPersistanceData.Instance.MyGem.Value - before;
    }

    [Fact]
    public void ShareAddsTwentyGemsOnceAndNotWhenCancelled()
    {
        // One save folder for three launches, so a share paid in one launch is remembered by the
        // next.
        string save = Fresh.NewSave();
        // The body takes the folder as s. Fresh.Run reads a non-capturing lambda's target from the
        // <>9 field, so capturing save would break it.
        Fresh.Run(s =>
        {
            Fresh.Start(s);
            // Statics start over in each launch, so only this first launch cancels the share.
            Facebook.Unity.FB.shareCancelled = true;
            EndlessResults();
            Assert.Equal(0, ShareGems());
            // The cancelled share pays nothing and still hides the button.
            Assert.Contains("active=False", Show("shareBtn"));
            Fresh.Cmd("quit");
        }, save);
        Fresh.Run(s =>
        {
            Fresh.Start(s);
            EndlessResults();
            Assert.Equal(20, ShareGems());
            Fresh.Cmd("quit");
        }, save);
        Fresh.Run(s =>
        {
            Fresh.Start(s);
            EndlessResults();
            // The share was paid in the second launch, so this one pays nothing.
            Assert.Equal(0, ShareGems());
        }, save);
    }

    [Fact]
    public void HighLevelRankOneShowsTheFirstPlaceEffectThenChestThreeAndPaysGems_ReplayRestoresTheAi()
    {
        Fresh.Run(save =>
        {
            Fresh.Start(save);
            Fresh.Cmd("gameover 6 3 0 120 Bob 1 HighLevel");
            // Rank 1 on HighLevel spawns the first-place effect at once and keeps the chest hidden
            // until the effect ends.
            Assert.True(Object.FindObjectOfType<BattleFPXCtrl>() != null);
            Assert.Contains("active=False", Show("top"));
            Fresh.Cmd("wait 3.3");
            Assert.True(Object.FindObjectOfType<BattleFPXCtrl>() == null);
            Assert.Contains("active=True", Show("top"));
            // Checks the rank-1 chest by its sprite name.
            Assert.Equal("宝箱3", GameOverUIController.instance.topRewardImg.sprite.name);
            Fresh.Cmd("click continueBt");
            Assert.Contains("text=+3", Show("goldCountText"));
            // This round pays 3 gems and no coins.
            Assert.Equal(3, GlobalPersistanceData.Instance.MyGem.Value);
            Assert.Equal(0, GlobalPersistanceData.GetCoinCount());
            // The AI flags stay off during the results, and a replay turns both back on.
            Assert.False(TestCtrl.instance.ai攻击);
            Fresh.Cmd("wait 3.6");
            Fresh.Cmd("click replayBtn");
            Assert.True(TestCtrl.instance.ai攻击 && TestCtrl.instance.ai移动);
            Assert.False(GameOverUIController.instance.inGameOver);
        });
    }

    [Fact]
    public void MidLevelRoundRunsTheWholeResultsSetUp()
    {
        Fresh.Run(save =>
        {
            Fresh.Start(save);
            var logs = Logs();
            Fresh.Cmd("gameover 6 3 0 120 Bob 2 MidLevel");
            Fresh.Cmd("wait 2.5");
            Fresh.Cmd("click continueBt");
            // The MidLevel round pays its coins, shows the trial reward text and counts one game
            // for ads.
            Assert.Equal(120, GlobalPersistanceData.GetCoinCount());
            Assert.Contains("text=Free trial", Show("rewardTxt"));
            Assert.Equal(1, AdMgr.Instance.gameCount);
            Fresh.Cmd("wait 3.6");
            Assert.Contains("active=True", Show("upgradeObj"));
            Assert.DoesNotContain(logs, l => l.Contains("Exception"));
        });
    }
}
