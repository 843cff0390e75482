// Stand-in for DOTween (DG.Tweening), the tween library: only the tweens, settings and shortcuts the game calls.
// Tweens move their value over simulated time: a hidden runner object's Update advances them by Time.deltaTime.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType
    {
        Yoyo
    }

    public abstract class Tween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static TweenRunner runner;

        internal readonly UnityEngine.Object target;
        internal TweenCallback onComplete;
        internal int loops = 1;
        internal bool killed;
        readonly float duration;
        readonly Func<Action<float>> startup;
        Action<float> apply;
        float elapsed;
        int loopsDone;
        bool backwards;

        internal Tween(UnityEngine.Object target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
        }

        // startup runs at the tween's first update: it reads the start value and returns the setter for progress 0..1.
        internal static Tweener Start(UnityEngine.Object target, float duration, Func<Action<float>> startup)
        {
            if (runner == null)
            {
                // No runner yet, or the scene was reset: the tweens of the old scene are gone with it.
                tweens.Clear();
                // Unlike DOTween, whose runner object is kept across scene loads, this runner is a
                // plain scene object, so after a load no tween advances until the next Start makes
                // a new runner.
                runner = new GameObject("[DOTween]").AddComponent<TweenRunner>();
            }
            Tweener tween = new Tweener(target, duration, startup);
            tweens.Add(tween);
            return tween;
        }

        internal static int Kill(UnityEngine.Object target)
        {
            int count = 0;
            foreach (Tween tween in tweens)
            {
                if (!tween.killed && ReferenceEquals(tween.target, target))
                {
                    tween.killed = true;
                    count++;
                }
            }
            return count;
        }

        internal static void UpdateAll(float deltaTime)
        {
            // Tweens started by a callback during this update begin with the next one.
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.killed)
                {
                    tween.Advance(deltaTime);
                }
            }
            tweens.RemoveAll(tween => tween.killed);
        }

        internal static float Lerp(float from, float to, float t)
        {
            return from + (to - from) * t;
        }

        void Advance(float deltaTime)
        {
            if (!target)
            {
                // The target was destroyed: the tween stops without completing.
                killed = true;
                return;
            }
            if (apply == null)
            {
                apply = startup();
            }
            elapsed += deltaTime;
            if (elapsed < duration)
            {
                // Progress here is linear in time; DOTween eases by default (OutQuad), so values
                // partway through differ, though the end values match.
                apply(backwards ? 1 - elapsed / duration : elapsed / duration);
                return;
            }
            apply(backwards ? 0 : 1);
            loopsDone++;
            if (loops < 0 || loopsDone < loops)
            {
                // Yoyo: each loop plays the other way.
                elapsed -= duration;
                backwards = !backwards;
                return;
            }
            killed = true;
            if (onComplete != null)
            {
                onComplete();
            }
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> startup) : base(target, duration, startup)
        {
        }
    }

    class TweenRunner : MonoBehaviour
    {
        void Update()
        {
            Tween.UpdateAll(Time.deltaTime);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        // loops -1 loops forever; Yoyo is the only loop type the game uses.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            // loopType is ignored, so any loop type plays as Yoyo here; in DOTween, Restart jumps
            // back to the start value at each loop instead.
            t.loops = loops;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static int DOKill(this Component target)
        {
            return Tween.Kill(target);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Tween.Start(target, duration, () =>
            {
                float from = target.localPosition.y;
                return t =>
                {
                    Vector3 position = target.localPosition;
                    position.y = Tween.Lerp(from, endValue, t);
                    target.localPosition = position;
                };
            });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return Tween.Start(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return t => target.localScale = new Vector3(Tween.Lerp(from.x, endValue, t), Tween.Lerp(from.y, endValue, t), Tween.Lerp(from.z, endValue, t));
            });
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Tween.Start(target, duration, () =>
            {
                float from = target.alpha;
                return t => target.alpha = Tween.Lerp(from, endValue, t);
            });
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return FadeColor(target, endValue, duration);
        }

        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            return FadeColor(target, endValue, duration);
        }

        static Tweener FadeColor(Graphic target, float endValue, float duration)
        {
            return Tween.Start(target, duration, () =>
            {
                float from = target.color.a;
                return t =>
                {
                    Color color = target.color;
                    color.a = Tween.Lerp(from, endValue, t);
                    target.color = color;
                };
            });
        }
    }
}
