using UnityEngine;

/// <summary>
/// 游戏入口: sets the game going in order and saves it when the app quits.
/// </summary>
public class GameCtrl : MonoBehaviour
{
    public static GameCtrl instance;
    public bool canRevice = true;

    void Awake()
    {
        instance = this;
        MyInfoData.Init();
        Singleton<PlayerInfoSystem>.Instance.Init();
        Singleton<GameAnalysticCtrl>.Instance.CheckDay();
        TankUpgradeManager.Instance.Init();
        TaskMgr.Instance.Init();
        gameObject.AddComponent<Purchaser>();
        gameObject.AddComponent<AdMgr>();
        // The analytics client creates itself on first use.
        UserAttribute analytics = UserAttribute._instance;
    }

    void OnApplicationQuit()
    {
        TankUpgradeManager.Instance.OnCloseGame();
        TaskMgr.Instance.OnCloseGame();
        GlobalPersistanceData.Instance.Save();
    }
}
