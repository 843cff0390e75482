using UniRx;

/// <summary>
/// 成就数据: the one-time share award.
/// </summary>
public class MyAchievementData
{
    const string shareAwardKey = "MyAchievementData_ShareAward";

    private static MyAchievementData instance;
    public static MyAchievementData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MyAchievementData();
            }
            return instance;
        }
    }

    public ReactiveProperty<bool> ShareAward = new ReactiveProperty<bool>(Singleton<TjTools>.Instance.LoadES2<bool>(shareAwardKey, true));

    public static void SetShareAward(bool value)
    {
        Instance.ShareAward.Value = value;
        ES2.Save(value, shareAwardKey);
    }
}
