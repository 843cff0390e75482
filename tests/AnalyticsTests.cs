/*
 * Checks what reaches the analytics server, read back as JSON records matched by their ec and ea
 * fields. Launch, shop, upgrade and results each send exactly one event, and every record carries
 * the saved id and the device fields. Focus changes send usage time after 3 s and a new launch
 * event after five minutes. Events logged while offline wait until the client is ready. Logged
 * exceptions are collected and must stay empty.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using UnityEngine;
using Xunit;

public class AnalyticsTests
{
    // The records the analytics server stand-in received with that category (ec) and action (ea).
    static JsonElement[] Sent(string category, string action = null)
    {
        // A null action matches any ea. GetProperty throws if a record lacks ec or ea.
        return AnalyticsServer.Records().Where(r => r.GetProperty("ec").GetString() == category
            && (action == null || r.GetProperty("ea").GetString() == action)).ToArray();
    }

    [Fact]
    public void StartShopTapUpgradeAndResultsReachTheServerWithTheDeviceFields()
    {
        Fresh.Run(save =>
        {
            Fresh.Start(save);
            string errors = "";
            // Keeps only messages that mention Exception, so the final check fails on any thrown
            // and logged error.
            Application.logMessageReceived += (text, trace, type) => errors += text.Contains("Exception") ? text : "";
            Fresh.Cmd("click OpenShopUI");
            Fresh.Cmd("upgrade");
            Fresh.Cmd("click getBt");
            Fresh.Cmd("wait 1");
            Fresh.Cmd("click upgradeBt");
            Fresh.Cmd("gameover 6 3 0 120 Bob 2");
            Fresh.Cmd("wait 3");
            Fresh.Cmd("click continueBt");
            Fresh.Cmd("wait 3");
            // Single throws unless each event arrived exactly once, so a missing event and a
            // duplicate both fail here.
            JsonElement[] records = new[] { Sent("lanuch"), Sent("GA_Ctrl", "clickstore"), Sent("GameAnalysticCtrl", "GA_Shop"),
                Sent("GameAnalysticCtrl", "GA_TankUpgrade"), Sent("GameAnalysticCtrl", "GA_SettlementScreen") }.Select(r => r.Single()).ToArray();
            Assert.Equal("1_1", records[3].GetProperty("el").GetString());
            Assert.Equal("Endless", records[4].GetProperty("el").GetString());
            // The id saved under HwAnalyticsID must be the cid of every record, not just the ones
            // above.
            string id = PlayerPrefs.GetString("HwAnalyticsID");
            Assert.NotEmpty(id);
            foreach (JsonElement r in AnalyticsServer.Records())
            {
                Assert.Equal(id, r.GetProperty("cid").GetString());
                Assert.Equal(Stores.Config_Android.APP_ID, r.GetProperty("app_id").GetString());
                Assert.Equal("StandIn Phone|Handheld|1080x1920|Android OS 9 / API-28|English|1.0",
                    string.Join("|", new[] { "device_model", "device_type", "device_size", "platform_version", "language", "app_version" }
                        .Select(f => r.GetProperty(f).GetString())));
            }
            Assert.Equal("", errors);
        });
    }

    [Fact]
    public void FocusLogsUsageTimeAfterThreeSecondsAndALaunchWhenNoneWasSentOrAfterFiveMinutes()
    {
        Fresh.Run(save =>
        {
            Fresh.Start(save);
            Fresh.Cmd("focus off");
            // An off/on pair well under 3 s: no usage time, and no second launch event because one
            // was already sent.
            Fresh.Cmd("focus on");
            Fresh.Cmd("wait 1");
            Assert.Empty(Sent("usertime"));
            Assert.Single(Sent("lanuch"));
            // Sleeping past 3 s makes the next off/on pair count as usage.
            Thread.Sleep(3100);
            // On a device whose culture uses a decimal comma the seconds still go with a point.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            Fresh.Cmd("focus off");
            // Moves the private startTime back 300 s, so the next focus-on meets the five-minute
            // rule and sends a second launch event.
            typeof(UserAttribute).GetField("startTime", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(UserAttribute._instance, DateTime.Now.AddSeconds(-300));
            Fresh.Cmd("focus on");
            Fresh.Cmd("wait 1");
            // The 3 to 60 range allows for a slow run. The value must parse with a point even
            // under de-DE.
            Assert.InRange(double.Parse(Sent("usertime").Single().GetProperty("el").GetString(), System.Globalization.CultureInfo.InvariantCulture), 3, 60);
            Assert.Equal(2, Sent("lanuch").Length);
        });
    }

    [Fact]
    public void EventsLoggedBeforeTheClientIsReadyAreSentOnceItIs()
    {
        Fresh.Run(save =>
        {
            // Build without Start, so the event is logged before any frame has run and frames are
            // then driven one at a time.
            Scene.Build(save);
            AnalyzeLogic.LogEvent("early", "before", "start");
            Application.internetReachability = NetworkReachability.NotReachable;
            FrameDriver.Run(1);
            Fresh.Cmd("click OpenShopUI");
            // While offline, both the early event and the shop click stay queued.
            Assert.Empty(AnalyticsServer.Records());
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            FrameDriver.Run(1);
            // Once reachable, a single frame delivers each queued event exactly once.
            Assert.Single(Sent("early", "before"));
            Assert.Single(Sent("GA_Ctrl", "clickstore"));
        });
    }
}
