/*
 * Drives TaskMgr's daily tasks by creating dying tank entities, issuing UI commands and restarting
 * the same save folder, then checks the counters and the tip. Fresh.Start must run before any
 * Kill, because Kill adds entities to the shared game context that the started game processes.
 * ExpectTip checks the tip only for tasks that are in taskInfo and otherwise checks that the tip
 * stays closed.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TaskTests
{
    // An enemy tank dies; hurtBy is who dealt the last hit.
    static void Kill(int hurtBy, string prefab = "tank7")
    {
        // Adding NoHealth as false and then replacing it with true gives an existing component a
        // changed value, which is the death that the code under test is expected to react to.
        GameEntity tank = Contexts.sharedInstance.game.CreateEntity();
        tank.isTank = true;
        tank.AddPrefab(prefab);
        tank.AddHurtByWho(hurtBy);
        tank.AddNoHealth(false);
        tank.ReplaceNoHealth(true);
    }

    // The tip shows the task's text and icon when the task was drawn today (else it stays closed) and closes after 2 s.
    static void ExpectTip(int id, string text, string icon)
    {
        // Task ids are stored as strings, so the int id is converted before it is compared.
        if (TaskMgr.Instance.taskInfo.Any(t => t.id == id.ToString()))
        {
            Assert.Contains("active=True text=" + text, Scene.Show("tipTxt"));
            Assert.Equal(icon, Scene.Find("tipImg").First().GetComponent<Image>().sprite.name);
            // 1.8 s in, the tip must still be open; the 0.3 s step below takes the total to 2.1 s,
            // past the two-second close.
            FrameDriver.Run(1.8f);
            Assert.Contains("active=True", Scene.Show("tipTxt"));
        }
        FrameDriver.Run(0.3f);
        Assert.DoesNotContain("active=True", Scene.Show("tipTxt"));
    }

    [Fact]
    public void PlayerKillsCountAndADrawnTaskTipShowsItsTextAndIconForTwoSeconds()
    {
        Fresh.Run(save =>
        {
            Fresh.Start(save);
            TaskMgr tasks = TaskMgr.Instance;
            for (int i = 0; i < 4; i++)
            {
                Kill(MyInfoData.ID);
            }
            // A kill credited to a different id must not count, so killNum stays at 4 after five
            // deaths.
            Kill(MyInfoData.ID + 1);
            Assert.Equal(4, tasks.killNum);
            // Four kills do not yet complete task 0, so no tip has opened.
            Assert.DoesNotContain("active=True", Scene.Show("tipTxt"));
            Kill(MyInfoData.ID);
            Assert.Equal(5, tasks.killNum);
            // The default prefab is not the target model, so only killNum moves.
            Assert.Equal(0, tasks.killTragetTankNum);
            ExpectTip(0, "Task: destroy tanks", "击杀坦克总数");
            Kill(MyInfoData.ID, tasks.tankModle);
            Assert.Equal(1, tasks.killTragetTankNum);
            // Substring(4) drops the first four characters of the prefab name before it is put in
            // the tip text.
            ExpectTip(2, "Task: destroy tank model " + tasks.tankModle.Substring(4), "使用不同的皮肤游戏");
        });
    }

    [Fact]
    public void ResultsUpgradeAndFinishedAdEachCount()
    {
        Fresh.Run(save =>
        {
            Fresh.Start(save);
            string errors = "";
            // Any log message containing "Exception" is collected, so errors must still be empty
            // when the test ends.
            Application.logMessageReceived += (text, trace, type) => errors += text.Contains("Exception") ? text : "";
            TaskMgr tasks = TaskMgr.Instance;
            Fresh.Cmd("upgrade");
            // getBt finishes an ad, which is counted in watchadTimes.
            Fresh.Cmd("click getBt");
            Assert.Equal(1, tasks.watchadTimes);
            // Task 6 (ads watched) is never drawn: counted, not announced.
            Assert.DoesNotContain("active=True", Scene.Show("tipTxt"));
            // The one-second wait lets the coins from the ad arrive before upgradeBt is tapped.
            Fresh.Cmd("wait 1");
            Fresh.Cmd("click upgradeBt");
            Assert.Equal(1, tasks.upgradeTimes);
            ExpectTip(4, "Task: upgrade a tank", "升级xx次");
            Fresh.Cmd("gameover 6 3 0 120 Bob 2");
            Fresh.Cmd("wait 3");
            Fresh.Cmd("click continueBt");
            Assert.Equal(1, tasks.playTimes);
            ExpectTip(3, "Task: play rounds", "游戏局数");
            Assert.Equal("", errors);
        });
    }

    [Fact]
    public void CountersAndDrawnTasksSurviveARestartOnTheSameDayAndResetOnTheNext()
    {
        string save = Fresh.NewSave();
        Fresh.Run(s =>
        {
            Fresh.Start(s);
            for (int i = 0; i < 5; i++)
            {
                Kill(MyInfoData.ID);
            }
            TaskMgr.Instance.SetPlayTimes(1);
            // Writes the drawn task ids and unGetStateLis into the save folder, so the next run
            // can compare them after a restart.
            File.WriteAllText(Path.Combine(s, "drawn.txt"), string.Join(",", TaskMgr.Instance.taskInfo.Select(t => t.id)) + ";" + string.Join(",", TaskMgr.Instance.unGetStateLis));
            Fresh.Cmd("quit");
        }, save);
        Fresh.Run(s =>
        {
            Fresh.Start(s);
            TaskMgr tasks = TaskMgr.Instance;
            // On the same day the restart must reload exactly the same draw and the same pending
            // list.
            Assert.Equal(File.ReadAllText(Path.Combine(s, "drawn.txt")), string.Join(",", tasks.taskInfo.Select(t => t.id)) + ";" + string.Join(",", tasks.unGetStateLis));
            Assert.Equal(5, tasks.killNum);
            Assert.Equal(1, tasks.playTimes);
            Kill(MyInfoData.ID);
            // The sixth kill gets no tip, because task 0 was already reached in the previous run.
            Assert.DoesNotContain("active=True", Scene.Show("tipTxt"));
            Fresh.Cmd("quit");
            // Backdating the stored start day after quit makes the next start see a new day.
            ES2.Save(DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"), "lastStartDayGameAnalysticCtrl");
        }, save);
        Fresh.Run(s =>
        {
            Fresh.Start(s);
            TaskMgr tasks = TaskMgr.Instance;
            Assert.Equal(0, tasks.killNum);
            Assert.Equal(0, tasks.playTimes);
            // On a new day the counters and the pending list start again empty, and five tasks are
            // drawn anew.
            Assert.Empty(tasks.unGetStateLis);
            Assert.Equal(5, tasks.taskInfo.Length);
            for (int i = 0; i < 5; i++)
            {
                Kill(MyInfoData.ID);
            }
            ExpectTip(0, "Task: destroy tanks", "击杀坦克总数");
        }, save);
    }
}
