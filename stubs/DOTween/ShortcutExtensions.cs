// Stand-in for DOTween (Demigiant), not the product: the DO* shortcuts src calls. Start values are read when a tween starts.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static readonly System.Random shakeRandom = new System.Random(0);

        /// <summary>
        /// The snapping argument is ignored here and in DOLocalMove and DOAnchorPos, so values are
        /// never rounded. In DOTween, snapping rounds every value to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            DOTween.V3(() => target.position, v => target.position = v, endValue, duration, target);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            DOTween.V3(() => target.localPosition, v => target.localPosition = v, endValue, duration, target);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            DOTween.V3(() => target.localScale, v => target.localScale = v, endValue, duration, target);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(Vector3.one * endValue, duration);

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(target, false, endValue, duration, mode);

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(target, true, endValue, duration, mode);

        public static Tweener DORotateQuaternion(this Transform target, Quaternion endValue, float duration) =>
            DOTween.Q(() => target.rotation, q => target.rotation = q, endValue, duration, target);

        static Tweener Rotate(Transform target, bool local, Vector3 endValue, float duration, RotateMode mode)
        {
            Func<Quaternion> get = () => local ? target.localRotation : target.rotation;
            Action<Quaternion> set = q => { if (local) target.localRotation = q; else target.rotation = q; };
            if (mode == RotateMode.Fast)
                return DOTween.Q(() => get(), q => set(q), Quaternion.Euler(endValue), duration, target);
            if (mode == RotateMode.FastBeyond360)
                return DOTween.V3(() => local ? target.localEulerAngles : target.eulerAngles,
                    v => { if (local) target.localEulerAngles = v; else target.eulerAngles = v; }, endValue, duration, target);
            // Axis-add modes turn by endValue from the rotation at start, about local or world axes.
            Quaternion start = Quaternion.identity;
            return DOTween.V3(() => { start = get(); return Vector3.zero; },
                v => set(mode == RotateMode.LocalAxisAdd ? start * Quaternion.Euler(v) : Quaternion.Euler(v) * start), endValue, duration, target);
        }

        // The scale jumps vibrato times towards random directions (strength at most), back to the start scale at the end.
        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool fadeOut = true) =>
            Shake(target, () => target.localScale, v => target.localScale = v, duration, strength, vibrato, fadeOut);

        // The local position alike.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true) =>
            Shake(target, () => target.localPosition, v => target.localPosition = v, duration, strength, vibrato, fadeOut);

        /// <summary>
        /// The randomness argument is ignored, and the directions come from a generator with a
        /// fixed seed, so every run repeats the same shakes. DOTween uses randomness to vary each
        /// new direction and draws them from Unity's random generator.
        /// </summary>
        static Tweener Shake(Transform target, Func<Vector3> get, Action<Vector3> set, float duration, float strength, int vibrato, bool fadeOut)
        {
            var dirs = new Vector3[Math.Max(vibrato, 1)];
            for (int i = 0; i < dirs.Length; i++)
                dirs[i] = new Vector3((float)shakeRandom.NextDouble() * 2f - 1f, (float)shakeRandom.NextDouble() * 2f - 1f, (float)shakeRandom.NextDouble() * 2f - 1f).normalized;
            Vector3 start = Vector3.one;
            return new Tweener
            {
                duration = duration > 0 ? duration : 0,
                target = target,
                ease = Ease.Linear,
                setup = rel => start = get(),
                apply = f =>
                {
                    float k = f * dirs.Length;
                    int i = (int)k;
                    set(f <= 0f || f >= 1f ? start
                        : start + dirs[i] * (strength * MathF.Sin((k - i) * MathF.PI) * (fadeOut ? 1f - f : 1f)));
                }
            };
        }

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);

        public static int DOComplete(this Component target, bool withCallbacks = false) => DOTween.Complete(target);
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
            DOTween.V2(() => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, target);

        public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
            DOTween.F(() => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration, target);
    }
}
