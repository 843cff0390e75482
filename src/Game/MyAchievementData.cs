/*
 * Keeps one saved flag, ShareAward, which starts true for a new player. SetShareAward updates the
 * reactive value and writes it to ES2 at once.
 */
using UniRx;

/// <summary>
/// 成就数据: the one-time share award.
/// </summary>
public class MyAchievementData : Singleton<MyAchievementData>
{
    const string shareAwardKey = "MyAchievementData_ShareAward";

    public ReactiveProperty<bool> ShareAward = new ReactiveProperty<bool>(Singleton<TjTools>.Instance.LoadES2<bool>(shareAwardKey, true));

    private MyAchievementData() { }

    public static void SetShareAward(bool value)
    {
        Instance.ShareAward.Value = value;
        ES2.Save(value, shareAwardKey);
    }
}
