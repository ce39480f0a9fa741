// Stand-in for DOTween: each tween waits its delay and duration on the engine clock, then sets its end value and calls OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear, InQuad, OutQuad, InBack, OutBack, InOutBack }

    public class Tweener
    {
        internal UnityEngine.Object target;
        internal double start;
        internal float delay, duration;
        internal Action finish, onComplete;
        internal Action<bool> from;
    }

    public static class DOTween
    {
        private static readonly List<Tweener> _tweens = new List<Tweener>();

        /// <summary>
        /// Values never pass through in-between steps here. The target keeps its value until delay
        /// plus duration have passed on the engine clock and then jumps to the end value, unlike
        /// DOTween, which interpolates every frame.
        /// </summary>
        internal static Tweener To<T>(UnityEngine.Object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, T> add = null)
        {
            var t = new Tweener { target = target, start = Engine.Now, duration = duration };
            t.finish = () => set(end);
            t.from = isRelative =>
            {
                var current = get();
                set(isRelative ? add(current, end) : end);
                t.finish = () => set(current);
            };
            _tweens.Add(t);
            return t;
        }

        /// <summary>Called by the engine each frame: ends the tweens whose time is up; a tween on a destroyed target is dropped.</summary>
        internal static void Update()
        {
            foreach (var t in _tweens.ToArray())
            {
                if (t.target == null) _tweens.Remove(t);
                else if (t.start + t.delay + t.duration <= Engine.Now + Engine.Eps)
                {
                    _tweens.Remove(t);
                    t.finish();
                    try { t.onComplete?.Invoke(); }
                    catch (Exception e) { UnityEngine.Debug.LogException(e); }
                }
            }
        }

        internal static void Clear() => _tweens.Clear();
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>Sets the target to the given value (or current + value) at once; the tween then ends at the original value.</summary>
        public static Tweener From(this Tweener t, bool isRelative)
        {
            t.from(isRelative);
            return t;
        }

        public static Tweener OnComplete(this Tweener t, Action action)
        {
            t.onComplete = action;
            return t;
        }

        public static Tweener SetDelay(this Tweener t, float delay)
        {
            t.delay = delay;
            return t;
        }

        /// <summary>Only the end value is kept, so the curve and the update mode change nothing.</summary>
        public static Tweener SetEase(this Tweener t, Ease ease, float overshoot = 0) => t;

        public static Tweener SetUpdate(this Tweener t, bool isIndependentUpdate) => t;
    }

    public static class DOTweenModuleUI
    {
        /// <summary>
        /// snapping is ignored in this stub, while DOTween rounds the tweened position to whole
        /// numbers when it is true.
        /// </summary>
        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false) =>
            DOTween.To(target, () => target.anchoredPosition.x, x => target.anchoredPosition = new Vector2(x, target.anchoredPosition.y), endValue, duration, (a, b) => a + b);

        public static Tweener DOColor(this Graphic target, Color endValue, float duration) =>
            DOTween.To(target, () => target.color, c => target.color = c, endValue, duration);

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            DOTween.To(target, () => target.alpha, a => target.alpha = a, endValue, duration);

        public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
            DOTween.To(target, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration);

        /// <summary>
        /// The whole text appears at once when the tween ends, whereas DOTween types it out
        /// character by character over the duration.
        /// </summary>
        public static Tweener DOText(this Text target, string endValue, float duration) =>
            DOTween.To(target, () => target.text, s => target.text = s, endValue, duration);
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            DOTween.To(target, () => target.localPosition.y, y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z), endValue, duration);

        public static Tweener DOMoveX(this Transform target, float endValue, float duration) =>
            DOTween.To(target, () => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration);

        public static Tweener DOMoveY(this Transform target, float endValue, float duration) =>
            DOTween.To(target, () => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            DOTween.To(target, () => target.localScale, s => target.localScale = s, endValue, duration);

        public static Tweener DOScale(this Transform target, float endValue, float duration) => target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScaleX(this Transform target, float endValue, float duration) =>
            DOTween.To(target, () => target.localScale.x, x => target.localScale = new Vector3(x, target.localScale.y, target.localScale.z), endValue, duration);
    }
}
