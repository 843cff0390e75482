using System.Collections;
using HW.UI;
using UnityEngine;

/// <summary>
/// 主界面: the main menu, its texts and what the results screen asks of it.
/// </summary>
public class MainMenuUICtrl : MonoBehaviour
{
    public static MainMenuUICtrl Instance;
    public static bool isHaveShowLockAni;
    public static bool isShowLockAni;
    public static bool isShowUpgradePage;
    public static bool isThirdModle;

    public int SelectedTankIDView = 1001;

    void Awake()
    {
        Instance = this;
        GameEvent.evtGameOver += OnGameOver;
    }

    void OnDestroy()
    {
        GameEvent.evtGameOver -= OnGameOver;
    }

    public static string getContentTxt(string id)
    {
        return MyInfoData.getTextConfigure(id).Content;
    }

    public static void SelectTankIDView(int tankId, bool flag, CostType costType)
    {
        if (Instance != null)
        {
            Instance.SelectedTankIDView = tankId;
        }
    }

    /// <summary>
    /// After the trial video the selected tank is played for one round.
    /// </summary>
    public void FreeCallBack()
    {
        Singleton<TankFreeManager>.Instance.UpdateCurrentDemoTankInfo(SelectedTankIDView);
        GlobalPersistanceData.SetMyCurrentTankID(SelectedTankIDView);
    }

    void OnGameOver(GameOverOperationType type)
    {
        if (type == GameOverOperationType.gotoMainUI)
        {
            StartCoroutine(BackToMainUI());
        }
    }

    /// <summary>
    /// The menu comes back on the next frame, after the results' buttons have set their flags.
    /// </summary>
    IEnumerator BackToMainUI()
    {
        yield return null;
        GameOverUIController.HideGameOverUI();
        CanvasGroup group = GetComponent<CanvasGroup>();
        group.alpha = 1;
        group.interactable = true;
        group.blocksRaycasts = true;
        if (isShowUpgradePage)
        {
            isShowUpgradePage = false;
            TTUIPage.ShowPage<TankUpgradePage>();
        }
    }
}
