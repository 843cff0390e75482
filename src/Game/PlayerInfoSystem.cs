using UniRx;

/// <summary>
/// 玩家等级: the level follows the saved exp through the LevelExpConfig rows.
/// </summary>
public class PlayerInfoSystem : Singleton<PlayerInfoSystem>
{
    const string expKey = "PlayerInfoSystem_playerExp";

    public static ReactiveProperty<int> playerExp = new ReactiveProperty<int>();
    public static ReactiveProperty<int> playerLevel = new ReactiveProperty<int>(1);
    /// <summary>
    /// The level before the last level rise.
    /// </summary>
    public static int lastLevel = 1;

    /// <summary>
    /// Exp every round gives on top of the kill and rank exp.
    /// </summary>
    public int baseExp = 10;

    private PlayerInfoSystem() { }

    /// <summary>
    /// 启动时调用: loads the saved exp.
    /// </summary>
    public void Init()
    {
        playerExp.Value = Singleton<TjTools>.Instance.LoadES2<int>(expKey, 0);
        playerLevel.Value = GetLevel(playerExp.Value);
        lastLevel = playerLevel.Value;
    }

    public static void SetplayerExp(int exp)
    {
        playerExp.Value = exp;
        ES2.Save(exp, expKey);
        int level = GetLevel(exp);
        if (level > playerLevel.Value)
        {
            lastLevel = playerLevel.Value;
            playerLevel.Value = level;
            GameEvent.eventUpgrade.Invoke(level);
        }
    }

    /// <summary>
    /// Each row holds the exp needed to reach its level from the one before.
    /// </summary>
    static int GetLevel(int exp)
    {
        int level = 1;
        foreach (LevelExpConfig row in MyInfoData.getLevelExpConfig())
        {
            int need = int.Parse(row.exp);
            if (exp < need) break;
            exp -= need;
            level = int.Parse(row.level);
        }
        return level;
    }
}
