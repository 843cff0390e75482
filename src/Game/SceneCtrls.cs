using System;
using UnityEngine;

/// <summary>
/// 战斗画布: the in-game canvas, hidden while the results show.
/// </summary>
public class GameCanvasGroupCtrl : MonoBehaviour
{
    public static GameCanvasGroupCtrl instance;

    void Awake()
    {
        instance = this;
    }

    public void Show()
    {
        SetShow(true);
    }

    public void Hide()
    {
        SetShow(false);
    }

    void SetShow(bool show)
    {
        CanvasGroup group = GetComponent<CanvasGroup>();
        group.alpha = show ? 1 : 0;
        group.interactable = show;
        group.blocksRaycasts = show;
    }
}

/// <summary>
/// 测试开关: whether the computer tanks attack and move.
/// </summary>
public class TestCtrl : MonoBehaviour
{
    public static TestCtrl instance;
    public bool ai攻击 = true;
    public bool ai移动 = true;

    void Awake()
    {
        instance = this;
    }
}

/// <summary>
/// 死亡界面: the panel shown when the player's tank dies in battle.
/// </summary>
public class PlayerDiedUICtrl : MonoBehaviour
{
    public static PlayerDiedUICtrl Instance;

    void Awake()
    {
        Instance = this;
    }

    public void DestoryUI()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Flies the award icon from startPos to targetPos.
    /// </summary>
    public void RecieveAwardAnim(AwardTypeEnum type, RectTransform startPos, RectTransform targetPos, RectTransform parentRect, float scale)
    {
        startPos.localScale = Vector3.one * scale;
        startPos.anchoredPosition = targetPos.anchoredPosition;
    }
}

/// <summary>
/// 排行榜: the world ranking and its crown.
/// </summary>
public class ChartCtrl : MonoBehaviour
{
    public static int MyRanking;
    public GameObject crown;

    public void SetIsShowCrown(bool show)
    {
        crown.SetActive(show);
    }
}

/// <summary>
/// 战斗: resets the kill icons for a new round.
/// </summary>
public class BattleMonoCtrl : MonoBehaviour
{
    public static BattleMonoCtrl instance;
    public int killIconCount;

    void Awake()
    {
        instance = this;
    }

    public void resetMat()
    {
        killIconCount = 0;
    }
}

public static class NetWork
{
    /// <summary>
    /// Shows the loading shade while an ad is requested.
    /// </summary>
    public static bool isShowShadow;
}

[Serializable]
public class TimingEvent
{
}

/// <summary>
/// 结算提示: a tip for the results screen from the tip tables.
/// </summary>
public static class GetTip
{
    /// <summary>
    /// A round without kills gets the ordered tip for its rank, if there is one; any other round
    /// a random tip.
    /// </summary>
    public static string GetOGameOverTip(int rank, int killCount)
    {
        TipsByOrder tip = killCount == 0 ? MyInfoData.getTipsByOrder(rank.ToString()) : null;
        if (tip != null)
        {
            return tip.tip;
        }
        return MyInfoData.getTipsByRandom().tip;
    }
}
