/*
 * Tracks the player's daily tasks and saves their progress. Init restores saved progress, or on a
 * new day or first run draws five distinct task configs at random and resets every counter.
 * Entitas group updates (tank deaths, level changes, fire state) and the public Set methods raise
 * counters. Each counter passes its running total to OnTaskUpdate under a fixed task id.
 * OnTaskUpdate turns that total into a reward level from 0 to 3, raises taskUpdateEvent only when
 * the level rises, and marks the task unclaimed. Init must run before any counter method, and
 * OnCloseGame writes everything back under the ES2 keys.
 */
using System.Collections.Generic;
using UnityEngine;
using Entitas;
using UnityEngine.Events;
using HW.UI;
using System;

/// <summary>
/// 每日任务管理器
/// </summary>
public class TaskMgr : Singleton<TaskMgr>
{
    public TaskConfig[] taskInfo
    {
        get
        {
            return _taskInfo;
        }
    }

    /// <summary>
    /// Config for today's weekday, chosen in Init with Sunday mapped to 7.
    /// </summary>
    public TotalTaskConfig totlTaskConfig
    {
        get
        {
            return _totlTaskConfig;
        }
    }

    /// <summary>
    /// The five configs drawn for today, in draw order; saved whole under taskInfoKey.
    /// </summary>
    private TaskConfig[] _taskInfo;
    /// <summary>
    /// Total kills by the player today, reported as task id 0.
    /// </summary>
    [HideInInspector]
    public int killNum;
    //最高打到的关卡
    [HideInInspector]
    public int gameLevel;
    //目标杀死的目标坦克模型
    [HideInInspector]
    public string tankModle;
    //杀死目标坦克的个数
    [HideInInspector]
    public int killTragetTankNum;
    //玩游戏的次数
    [HideInInspector]
    public int playTimes;
    //升级自己坦克的次数
    [HideInInspector]
    public int upgradeTimes;
    //攻击次数
    [HideInInspector]
    public int attackTimes;
    //观看广告超过15秒
    [HideInInspector]
    public int watchadTimes;
    //体验试玩广告的次数
    [HideInInspector]
    public int demoPlayTimes;
    //任务状态(针对每一个任务，是否满足奖励发放的条件)
    private Dictionary<int, int> taskState;
    //未获取奖励的任务id
    public List<int> unGetStateLis;
    //每日任务的id
    private List<int> taskIdLis;

    /// <summary>
    /// ES2 storage keys read by Init and written by OnCloseGame; renaming one makes Init treat its
    /// value as absent, so that value starts fresh.
    /// </summary>
    private string taskInfoKey = "taskInfoKey";
    private string killNumKey = "killNumTaskMgr";
    private string gameLevelKey = "gameLevelTaskMgr";
    private string tankModlekey = "tankModleTaskMgr";
    private string killTragetTankNumKey = "killTragetTankNumTaskMgr";
    private string playTimesKey = "playTimesTaskMgr";
    private string upgradeTimesKey = "upgradeTimesTaskMgr";
    private string attackTimesKey = "attackTimesTaskMgr";
    private string watchadTimesKey = "watchadTimesTaskMgr";
    private string demoPlayTimesKey = "demoPlayTimesTaskMgr";

    private string unGetStateLisKey = "unGetStateLisTaskMgr";
    private string taskIdKey = "taskIdTaskMgr";
    private string taskStateKey = "taskStateTaskMgr";
    private TotalTaskConfig _totlTaskConfig;
    private TaskMgr()
    {

    }

    public void Init()
    {
        // A new day discards saved state, so progress and unclaimed rewards reset daily; a missing
        // key is handled like a first run.
        if (Singleton<GameAnalysticCtrl>.Instance.isSecondDay || !ES2.Exists(taskStateKey))
        {
            taskState = new Dictionary<int, int>();
        }
        else
        {
            taskState = ES2.LoadDictionary<int, int>(taskStateKey);
        }
        if (Singleton<GameAnalysticCtrl>.Instance.isSecondDay || !ES2.Exists(taskIdKey))
        {
            taskIdLis = new List<int>();
        }
        else
        {
            taskIdLis = ES2.LoadList<int>(taskIdKey);
        }
        if (Singleton<GameAnalysticCtrl>.Instance.isSecondDay || !ES2.Exists(unGetStateLisKey))
        {
            unGetStateLis = new List<int>();
        }
        else
        {
            unGetStateLis = ES2.LoadList<int>(unGetStateLisKey);
        }

        // DayOfWeek gives Sunday as 0, so Sunday is mapped to 7 to get a 1 to 7 index with Monday
        // as 1.
        int dayNum = Convert.ToInt32(DateTime.Now.DayOfWeek);
        if (dayNum != 0)
        {
            _totlTaskConfig = MyInfoData.getTotalTaskConfig(dayNum);
        }
        else
        {
            _totlTaskConfig = MyInfoData.getTotalTaskConfig(7);
        }
        if (Singleton<GameAnalysticCtrl>.Instance.isSecondDay || !ES2.Exists(taskInfoKey))
        {
            //generate new config
            List<int> idList = new List<int>();

            _taskInfo = new TaskConfig[5];
            System.Random random = new System.Random();
            // Every config index except 6 is a candidate, so the ad-watching task (id 6) is never
            // drawn and SetWatchadTimes never gets past OnTaskUpdate's membership check.
            for (int i = 0; i < MyInfoData.getTaskConfig().Length; i++)
            {
                if (i != 6)
                {
                    idList.Add(i);
                }
            }
            // Draws five without replacement; removing each picked entry keeps the ids distinct.
            // This needs at least five candidates, meaning six or more configs, or indexing the
            // emptied list throws.
            for (int i = 0; i < 5; i++)
            {
                int rand = random.Next(0, idList.Count);
                taskIdLis.Add(idList[rand]);
                _taskInfo[i] = MyInfoData.getTaskConfig(idList[rand]);
                idList.RemoveAt(rand);//删除已经获取的，防止重复
            }
            killNum = 0;
            gameLevel = 0;
            // Next(1, 7) excludes 7, so the target is one of tank1 to tank6, compared with prefab
            // names in OnTankDied.
            tankModle = "tank" + random.Next(1, 7);
            killTragetTankNum = 0;
            playTimes = 0;
            upgradeTimes = 0;
            attackTimes = 0;
            watchadTimes = 0;
            demoPlayTimes = 0;
        }
        else
        {
            // Keys that are absent fall back to the given defaults, so a partially saved state
            // still loads.
            _taskInfo = ES2.LoadArray<TaskConfig>(taskInfoKey);
            killNum = TjTools.Instance.LoadES2<int>(killNumKey, 0);
            gameLevel = TjTools.Instance.LoadES2<int>(gameLevelKey, 1);
            tankModle = TjTools.Instance.LoadES2<string>(tankModlekey, string.Empty);
            killTragetTankNum = TjTools.Instance.LoadES2<int>(killTragetTankNumKey, 0);
            playTimes = TjTools.Instance.LoadES2<int>(playTimesKey, 0);
            upgradeTimes = TjTools.Instance.LoadES2<int>(upgradeTimesKey, 0);
            attackTimes = TjTools.Instance.LoadES2<int>(attackTimesKey, 0);
            watchadTimes = TjTools.Instance.LoadES2<int>(watchadTimesKey, 0);
            demoPlayTimes = TjTools.Instance.LoadES2<int>(demoPlayTimesKey, 0);
        }
        // Each call to Init adds these subscriptions once more, so repeated calls make each event
        // count several times.
        GameEvent.taskUpdateEvent.AddListener(OnTaskSuccess);

        var game = Contexts.sharedInstance.game;
        // OnEntityUpdated is raised when a component of an entity already in the group is
        // replaced, so these handlers react to changed values of NoHealth, Level and FirePutDown.
        game.GetGroup(GameMatcher.AllOf(GameMatcher.Tank, GameMatcher.NoHealth)).OnEntityUpdated += OnTankDied;
        game.GetGroup(GameMatcher.AllOf(GameMatcher.Tank, GameMatcher.Level)).OnEntityUpdated += OnTankGameUpLevel;
        game.GetGroup(GameMatcher.AllOf(GameMatcher.Tank, GameMatcher.FirePutDown)).OnEntityUpdated += OnAttacked;
    }

    /// <summary>
    /// Listener of taskUpdateEvent: opens the tip page with the task id and its newly reached level
    /// in a string-keyed dictionary.
    /// </summary>
    void OnTaskSuccess(int id, int level)
    {
        Dictionary<string, int> dic = new Dictionary<string, int>();
        dic.Add("id", id);
        dic.Add("level", level);
        TTUIPage.ShowPage<TaskTipPage>(dic);
    }

    //存储数据
    public void OnCloseGame()
    {
        // The config array is skipped when Init has not built it; every other value is saved
        // without a check.
        if (taskInfo != null)
        {
            ES2.Save(taskInfo, taskInfoKey);
        }
        ES2.Save(killNum, killNumKey);
        ES2.Save(gameLevel, gameLevelKey);
        ES2.Save(tankModle, tankModlekey);
        ES2.Save(killTragetTankNum, killTragetTankNumKey);
        ES2.Save(playTimes, playTimesKey);
        ES2.Save(upgradeTimes, upgradeTimesKey);
        ES2.Save(attackTimes, attackTimesKey);
        ES2.Save(watchadTimes, watchadTimesKey);
        ES2.Save(demoPlayTimes, demoPlayTimesKey);

        ES2.Save(taskState, taskStateKey);
        ES2.Save(taskIdLis, taskIdKey);
        ES2.Save(unGetStateLis, unGetStateLisKey);
    }

    /// <summary>
    /// 修改击杀次数
    /// </summary>
    /// <param name="num"></param>
    void SetKillNum(int num)
    {
        killNum += num;
        OnTaskUpdate(0, killNum);
    }

    /// <summary>
    /// 任务进度判定，重点在于判定了是否可以领取奖励
    /// </summary>
    /// <param name="id"></param>
    /// <param name="currentNum"></param>
    void OnTaskUpdate(int id, int currentNum)
    {
        // Progress on tasks not drawn today is still counted but never rewarded.
        if (taskIdLis.Contains(id))
        {
            int level = 0;
            TaskConfig config = MyInfoData.getTaskConfig(id);
            // Thresholds are strings parsed on every call, and a non-numeric value throws
            // FormatException. Example: with level1 to level3 set to 10, 30 and 60, a currentNum
            // of 35 fails the first two tests and passes the third, giving level 2.
            if (currentNum < int.Parse(config.level1))
            {
                level = 0;
            }
            else if (currentNum < int.Parse(config.level2))
            {
                level = 1;
            }
            else if (currentNum < int.Parse(config.level3))
            {
                level = 2;
            }
            else
            {
                level = 3;
            }
            // Level 0 means no tier has been reached, so nothing is recorded.
            if (level > 0)
            {
                // The event fires only when a tier first appears or rises above the stored one, so
                // repeated totals at the same tier stay silent. A jump from 0 straight to 3 gives
                // a single event for level 3.
                if (!taskState.ContainsKey(id))
                {
                    GameEvent.taskUpdateEvent.Invoke(id, level);
                    if (!unGetStateLis.Contains(id))
                    {
                        AddUnGetTask(id);
                    }
                    taskState.Add(id, level);
                }
                else
                {
                    if (level > taskState[id])
                    {
                        GameEvent.taskUpdateEvent.Invoke(id, level);
                        if (!unGetStateLis.Contains(id))
                        {
                            AddUnGetTask(id);
                        }
                        taskState[id] = level;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 将未领取奖励的任务id存起来
    /// </summary>
    /// <param name="taskId"></param>
    public void AddUnGetTask(int taskId)
    {
        // Duplicates are ignored, but onTaskUnGetEvent is raised on every call so listeners can
        // refresh.
        if (!unGetStateLis.Contains(taskId))
        {
            unGetStateLis.Add(taskId);
        }
        GameEvent.onTaskUnGetEvent.Invoke();
    }

    /// <summary>
    /// 移除已经领取过的任务id
    /// </summary>
    /// <param name="taskId"></param>
    public void RemoveUnGetTask(int taskId)
    {
        // Removing an id that is not present does nothing to the list, but the event is still
        // raised.
        if (unGetStateLis.Contains(taskId))
        {
            unGetStateLis.Remove(taskId);
        }
        GameEvent.onTaskUnGetEvent.Invoke();
    }

    /// <summary>
    /// 修改游戏等级
    /// </summary>
    /// <param name="level"></param>
    void SetGameLevel(int level)
    {
        // Keeps the highest level reached; a lower value still re-runs the check with the stored
        // maximum.
        if (level > gameLevel)
        {
            gameLevel = level;
        }
        OnTaskUpdate(1, gameLevel);
    }

    /// <summary>
    /// 击杀某种坦克的总次数
    /// </summary>
    /// <param name="num"></param>
    void SetkillTragetTankNum(int num)
    {
        killTragetTankNum += num;
        OnTaskUpdate(2, killTragetTankNum);
    }

    /// <summary>
    /// 更改游戏的次数
    /// </summary>
    /// <param name="num"></param>
    public void SetPlayTimes(int num)
    {
        playTimes += num;
        OnTaskUpdate(3, playTimes);
    }

    /// <summary>
    /// 升级自己设置的数量
    /// </summary>
    /// <param name="num"></param>
    public void SetupgradeTimes(int num)
    {
        upgradeTimes += num;
        OnTaskUpdate(4, upgradeTimes);
    }

    /// <summary>
    /// 攻击的次数
    /// </summary>
    /// <param name="num"></param>
    void SetAttackTimes(int num)
    {
        attackTimes += num;
        OnTaskUpdate(5, attackTimes);
    }

    /// <summary>
    /// 修改观看广告时间的数量
    /// </summary>
    /// <param name="num"></param>
    public void SetWatchadTimes(int num)
    {
        watchadTimes += num;
        OnTaskUpdate(6, watchadTimes);
    }

    /// <summary>
    /// 体验demo次数
    /// </summary>
    /// <param name="num"></param>
    public void SetDemoPlayTimes(int num)
    {
        demoPlayTimes += num;
        OnTaskUpdate(7, demoPlayTimes);
    }

    void OnTankDied(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
        // Counts a death only when the noHealth flag is set and the damage came from the player's
        // own ID. If the dead tank's prefab name matches tankModle, the kill also counts toward
        // task 2.
        if (entity.noHealth.noHealth && entity.hurtByWho.id == MyInfoData.ID)
        {
            SetKillNum(1);
            if (entity.prefab.prefabName == tankModle)
            {
                SetkillTragetTankNum(1);
            }
        }
    }

    void OnTankGameUpLevel(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
        // Only level changes of the player's own tank count; other tanks levelling up are ignored.
        if (entity.iD.ID == MyInfoData.ID)
        {
            SetGameLevel(entity.level.Level);
        }
    }

    void OnAttacked(IGroup<GameEntity> group, GameEntity entity, int index, IComponent previousComponent, IComponent newComponent)
    {
        // Counts only changes to the Up state, so each press cycle of the fire control adds one
        // attack rather than one per state change.
        if (entity.iD.ID == MyInfoData.ID && entity.firePutDown.putdown == FirePutDownEnum.Up)
        {
            SetAttackTimes(1);
        }
    }


}
