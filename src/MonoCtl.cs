/*
 * A singleton component that runs coroutines for other code. It runs a per-second tank upgrade
 * countdown that updates a clock text and two fill images, then raises the upgrade-success event.
 * It also shows a page after a delay, runs a general countdown that ends in a callback, starts
 * coroutines for static callers, and runs an action after a delay. Each countdown keeps its latest
 * coroutine handle in a field so the matching stop method can cancel it.
 */
using System.Collections;
using System.Collections.Generic;
using HW.UI;
using UnityEngine;
using UnityEngine.UI;

public class MonoCtl : MonoSingleton<MonoCtl> {

    #region 坦克升级功能
    public List<TimingEvent> timingEvents;
    Coroutine TankUpgradePage_Timming_Coroutine;
    /// <summary>
    /// Stops any earlier upgrade countdown before starting a new one, so only one upgrade timer
    /// updates the page at a time.
    /// </summary>
    public void TankUpgradePage_StartTimming(int tankId, Image timingImg,Image timingAdImg,Text timmingTxt, int remainTime,int totaleTime,int reduceTime)
    {
        MonoSingleton<MonoCtl>.Instance.TankUpgradePage_Stop_Timming();
        TankUpgradePage_Timming_Coroutine = StartCoroutine(TankUpgradePage_Timming( tankId,  timingImg,  timingAdImg,  timmingTxt,  remainTime,  totaleTime,reduceTime));
    }
    /// <summary>
    /// One cached wait object is reused on every tick of the upgrade countdown instead of
    /// allocating a new one each second.
    /// </summary>
    WaitForSeconds waitForSeconds = new WaitForSeconds(1.0f);
    private IEnumerator TankUpgradePage_Timming(int tankId, Image timingImg, Image timingAdImg, Text timmingTxt, int remainTime, int totaleTime,int reduceTime)
    {
        // The loop runs remainTime + 1 ticks and shows 00:00 as its last tick. For example, 2
        // shows 00:02, 00:01 and 00:00, and the event fires about three seconds later.
        while (remainTime >= 0)
        {
            timmingTxt.text = string.Format("{0}:{1}", (remainTime / 60).ToString().PadLeft(2, '0'), (remainTime % 60).ToString().PadLeft(2, '0'));
            // The fill is the elapsed fraction. For example, totaleTime 60 and remainTime 45 give
            // 15/60 = 0.25.
            timingImg.fillAmount =(float)(totaleTime-remainTime)/totaleTime;
            // The second image runs ahead by reduceTime. With the numbers above and reduceTime 15,
            // it fills to 30/60 = 0.5.
            timingAdImg.fillAmount = (float)(totaleTime - remainTime + reduceTime) / totaleTime;
            yield return waitForSeconds;
            remainTime -= 1;
        }
        // TankUpgradeManager.UpgradeEvent listens for this event and raises the tank's level.
        GameEvent.eventTankUpgradeSuccess.Invoke(tankId, TankUpgradeState.UpgradeSuccess);
    }
    public void TankUpgradePage_Stop_Timming()
    {
        if (TankUpgradePage_Timming_Coroutine != null)
        {
            StopCoroutine(TankUpgradePage_Timming_Coroutine);
        }
    }
    #endregion


    public void ShowPage<T>(float delayTime) where T:TTUIPage,new()
    {
        StartCoroutine(ShowPage_Cort<T>(delayTime));
    }
    private IEnumerator ShowPage_Cort<T>(float delayTime) where T : TTUIPage, new()
    {
        yield return new WaitForSeconds(delayTime);
        TTUIPage.ShowPage<T>();
    }
    Coroutine timmingCoroutine;
    public void StartTimming(float remainTime, Text timmingTxt,WaitForSeconds waitFor,System.Action callBack)
    {
        timmingCoroutine = StartCoroutine(_Timming( remainTime,  timmingTxt,  waitFor,callBack));
    }
    public void StopTimming()
    {
        if (timmingCoroutine != null)
        {
            StopCoroutine(timmingCoroutine);
        }
    }
    /// <summary>
    /// The time is decremented after each wait, and the countdown ends once it reaches zero, so
    /// 00:00 is never shown. For example, 3 shows 00:03, 00:02 and 00:01, and then the callback
    /// runs. A start value of zero or less still waits one tick before the callback.
    /// </summary>
    private IEnumerator _Timming(float remainTime,Text timmingTxt,WaitForSeconds waitFor, System.Action callBack)
    {
        while (true)
        {
            timmingTxt.text = string.Format("{0}:{1}", ((int)remainTime / 60).ToString().PadLeft(2, '0'),((int)remainTime % 60).ToString().PadLeft(2, '0'));
            yield return waitFor;
            remainTime--;
            if (remainTime <= 0)
            {
                if (callBack != null) callBack();
                yield break;
            }
        }
    }
    #region 演出特效功能
    /// <summary>
    /// Static entry point that runs a coroutine on the singleton instance. A null routine is
    /// ignored.
    /// </summary>
    public static void SendEvent(IEnumerator routine)
    {
        if (routine != null)
        {
            MonoSingleton<MonoCtl>.Instance.StartCoroutine(routine);
        }
    }
    #endregion
    #region 等待一段时间之后再响应
    /// <summary>
    /// 等待一段时间之后再响应
    /// </summary>
    /// <param name="action"></param>
    /// <param name="invokeTime"></param>
    public void InvokeEvent(System.Action action, float invokeTime)
    {
        StartCoroutine(_InvokeEvent(action, invokeTime));
    }
    private IEnumerator _InvokeEvent(System.Action action, float invokeTime)
    {
        yield return new WaitForSeconds(invokeTime);
        // The null check happens after the delay, so a null action only costs the wait.
        if (action != null)
            action();
    }
    #endregion
}
