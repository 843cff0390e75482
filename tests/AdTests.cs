/*
 * Exercises the game's ad flow through host commands and direct button calls, each test in its own
 * launch through Fresh.Run. A rewarded coin video mutes audio while it plays, then restores audio
 * and pays once. A failed video restores audio and grants nothing. Interstitials skip the first
 * death and stop after the no-ads pack is bought.
 */
using System.Linq;
using Polymer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdTests
{
    static void Die()
    {
        // One death: end the round, wait into the results, continue past them and let a second
        // pass.
        Fresh.Cmd("gameover 1 1 0 10 Bob 6");
        Fresh.Cmd("wait 3");
        Fresh.Cmd("click continueBt");
        Fresh.Cmd("wait 1");
    }

    [Fact]
    public void FreeCoinAdMutesMusicWhileItPlaysThenPaysOnceAndCountsTheAd()
    {
        Fresh.Run(save =>
        {
            Fresh.Start(save);
            Fresh.Cmd("upgrade");
            Scene.Find("getBt").First().GetComponent<Button>().onClick.Invoke();
            Assert.Equal(0f, AudioListener.volume);
            // While the video plays, no other video is offered and nothing has been paid yet.
            Assert.False(IAP_Ad.IsVideoADPlayable.Value);
            Assert.Equal((0, 0), (GlobalPersistanceData.Instance.MyCoin.Value, TaskMgr.Instance.watchadTimes));
            Fresh.Cmd("wait 1");
            Assert.Equal(1f, AudioListener.volume);
            Assert.True(IAP_Ad.IsVideoADPlayable.Value);
            Fresh.Cmd("wait 5");
            // By six seconds in, the reward has arrived once: 300 coins and one counted ad.
            Assert.Equal((300, 1), (GlobalPersistanceData.Instance.MyCoin.Value, TaskMgr.Instance.watchadTimes));
        });
    }

    [Fact]
    public void FailedVideoRunsFailedAndGrantsNothing()
    {
        Fresh.Run(save =>
        {
            Fresh.Start(save);
            // From here on, every video fails.
            PolyBaseApi.failVideos = true;
            Fresh.Cmd("click OpenGemWindowBTN");
            Fresh.Cmd("click watchAdBt");
            Fresh.Cmd("wait 1");
            Assert.Equal(1f, AudioListener.volume);
            Assert.False(AdMgr.Instance.isShowAd);
            // The failed attempt still counts toward today's videos.
            Assert.Equal(1, InterChangeToVedio.Instace.todayWatchVedio);
            Assert.Equal((0, 0), (GlobalPersistanceData.Instance.MyGem.Value, TaskMgr.Instance.watchadTimes));
            // An empty text means no cooldown started; a paid video shows a 4:5x countdown
            // instead.
            Assert.EndsWith("text=", Fresh.Cmd("show watchAdTxt"));
        });
    }

    [Fact]
    public void NoInterstitialOnTheFirstDeathNorAfterTheNoAdsPurchase()
    {
        Fresh.Run(save =>
        {
            Fresh.Start(save);
            Die();
            Assert.True(IAP_Ad.IsFirstDiedNewuser);
            Assert.Equal(0, PolyBaseApi.interstitialsShown);
            Die();
            Assert.Equal(1, PolyBaseApi.interstitialsShown);
            // commodity18 is the pack that writes the no-ads key in ShopTests, so the third death
            // shows no new interstitial.
            Purchaser.Instance.AnswerPaid(true);
            IAP_Ad.RequestBuy("commodity18");
            Die();
            Assert.Equal(1, PolyBaseApi.interstitialsShown);
        });
    }
}
