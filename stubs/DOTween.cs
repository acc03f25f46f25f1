// Stand-in for DOTween (namespace DG.Tweening): a small working replacement. Tweens start by
// themselves unless paused, are driven every frame by the engine stand-in on scaled time, take
// their start value when they begin (after any delay) and end exactly on their end value.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>The eases that the game names; any other runs linear.</summary>
    public enum Ease
    {
        /// <summary>
        /// A tween with no SetEase, or set to Unset, runs linear here, unlike DOTween, whose
        /// default ease is OutQuad; only the eases named in this enum exist.
        /// </summary>
        Unset,
        Linear,
        OutCubic,
        OutBack,
        InOutBack
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public class Tween
    {
        internal readonly object target;
        readonly float duration;
        readonly Func<bool, Action<float>> begin;
        Action<float> apply;
        float delay, elapsed;
        int loops = 1;
        LoopType loopType;
        Ease ease;
        bool relative, paused;
        TweenCallback onComplete;
        internal bool killed;

        /// <summary>begin takes the start value (relative or not) and returns what sets the value at an eased 0..1.</summary>
        internal Tween(object target, float duration, Func<bool, Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
        }

        public Tween SetEase(Ease value) { ease = value; return this; }
        public Tween SetLoops(int count, LoopType type = LoopType.Restart) { loops = count; loopType = type; return this; }
        public Tween SetDelay(float seconds) { delay = seconds; return this; }
        public Tween SetRelative(bool value = true) { relative = value; return this; }
        public Tween OnComplete(TweenCallback callback) { onComplete = callback; return this; }

        /// <summary>A paused tween, its delay included, stands still until Play.</summary>
        public Tween Pause() { paused = true; return this; }
        public Tween Play() { paused = false; return this; }

        internal void Update(float deltaTime)
        {
            if (target is UnityEngine.Object unityObject && !unityObject) killed = true;
            if (killed || paused) return;
            elapsed += deltaTime;
            if (elapsed < delay) return;
            apply = apply ?? begin(relative);
            float position = elapsed - delay;
            if (loops >= 0 && position >= duration * loops)
            {
                apply(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0 : 1);
                killed = true;
                onComplete?.Invoke();
                return;
            }

            int loop = (int)(position / duration);
            float t = position / duration - loop;
            apply(Evaluate(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - t : t));
        }

        float Evaluate(float t)
        {
            const float back = 1.70158f, inOutBack = back * 1.525f;
            switch (ease)
            {
                case Ease.OutCubic:
                    return 1 - MathF.Pow(1 - t, 3);
                case Ease.OutBack:
                    return 1 + (back + 1) * MathF.Pow(t - 1, 3) + back * MathF.Pow(t - 1, 2);
                case Ease.InOutBack:
                    return t < 0.5f
                        ? MathF.Pow(2 * t, 2) * ((inOutBack + 1) * 2 * t - inOutBack) / 2
                        : (MathF.Pow(2 * t - 2, 2) * ((inOutBack + 1) * (2 * t - 2) + inOutBack) + 2) / 2;
                default:
                    return t;
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static Tween To(object target, float duration, Func<bool, Action<float>> begin)
        {
            var tween = new Tween(target, duration, begin);
            tweens.Add(tween);
            return tween;
        }

        internal static Tween To(object target, float duration, Func<float> getter, Action<float> setter, float endValue) =>
            To(target, duration, relative =>
            {
                float from = getter(), to = relative ? from + endValue : endValue;
                return t => setter(from + (to - from) * t);
            });

        internal static Tween To(object target, float duration, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue) =>
            To(target, duration, relative =>
            {
                Vector3 from = getter(), to = relative ? from + endValue : endValue;
                return t => setter(from + (to - from) * t);
            });

        internal static void Update(float deltaTime)
        {
            foreach (var tween in tweens.ToList()) tween.Update(deltaTime);
            tweens.RemoveAll(tween => tween.killed);
        }

        /// <summary>Kills the target's tweens where they stand, with no OnComplete.</summary>
        internal static void Kill(object target)
        {
            foreach (var tween in tweens.Where(tween => tween.target == target)) tween.killed = true;
        }

        internal static void Clear() => tweens.Clear();
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.To(target, duration, () => target.position, value => target.position = value, endValue);

        public static Tween DOMoveX(this Transform target, float endValue, float duration) =>
            DOTween.To(target, duration, () => target.position.x, value => target.position = new Vector3(value, target.position.y, target.position.z), endValue);

        public static Tween DOMoveY(this Transform target, float endValue, float duration) =>
            DOTween.To(target, duration, () => target.position.y, value => target.position = new Vector3(target.position.x, value, target.position.z), endValue);

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration) =>
            DOTween.To(target, duration, () => target.localScale, value => target.localScale = value, endValue);

        public static Tween DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tween DOFade(this Image target, float endValue, float duration) =>
            DOTween.To(target, duration, () => target.color.a, value => target.color = new Color(target.color.r, target.color.g, target.color.b, value), endValue);

        /// <summary>
        /// Returns nothing, while DOTween's DOKill returns how many tweens it killed and can
        /// complete them first when passed true.
        /// </summary>
        public static void DOKill(this Component target) => DOTween.Kill(target);
    }
}
