using System;
using DG.Tweening;
using UnityEngine;

public class UITweenTool : MonoSingleton<UITweenTool>
{
    /// <summary>
    /// Grows a panel to full size, then calls onComplete. With tween false the size is set at once, as when a panel
    /// is set up closed; with tween true it grows over 0.3 s.
    /// </summary>
    public void UIShow(Transform target, Action onComplete = null, bool tween = false)
    {
        Scale(target, 1, onComplete, tween);
    }

    /// <summary>
    /// Shrinks a panel to nothing, then calls onComplete; tween as in UIShow.
    /// </summary>
    public void UIHide(Transform target, Action onComplete = null, bool tween = false)
    {
        Scale(target, 0, onComplete, tween);
    }

    void Scale(Transform target, float scale, Action onComplete, bool tween)
    {
        // A show cuts short a hide still running on the same panel, and the other way round.
        target.DOKill();
        if (tween)
        {
            target.DOScale(scale, 0.3f).OnComplete(() =>
            {
                if (onComplete != null) onComplete();
            });
        }
        else
        {
            target.localScale = Vector3.one * scale;
            if (onComplete != null) onComplete();
        }
    }

    /// <summary>
    /// Plays the clip at speed and calls onComplete when it has run its length.
    /// </summary>
    public void playAnimation(Animation ani, string clipName, Action onComplete = null, float speed = 1)
    {
        AnimationState state = ani[clipName];
        state.speed = speed;
        ani.Play(clipName);
        if (onComplete != null)
        {
            MonoSingleton<MonoCtl>.Instance.InvokeEvent(onComplete, state.length / speed);
        }
    }

    /// <summary>
    /// The panel behind a loading shade has changed, so no ad request waits behind it any more: the shade goes off.
    /// </summary>
    public void UpdateShadow()
    {
        NetWork.isShowShadow = false;
    }
}
