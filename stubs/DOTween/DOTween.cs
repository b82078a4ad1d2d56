// Stand-in for DOTween (Demigiant), not the product: tweens run on the engine's frame loop through StandIn.TweenRunner.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening.Plugins.Options
{
    // Only here so that `using DG.Tweening.Plugins.Options` finds its namespace.
    public struct NoOptions { }
}

namespace DG.Tweening
{
    using DG.Tweening.Core;

    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo,
        InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce
    }

    public enum LoopType { Restart, Yoyo, Incremental }

    public enum RotateMode { Fast, FastBeyond360, LocalAxisAdd }

    public abstract class Tween
    {
        internal float duration, delay, waited, pos;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = DOTween.defaultEaseType;
        internal bool active = true, playing = true, started, complete, isRelative, independent;
        internal object target;
        internal GameObject link;
        internal TweenCallback onStart, onStepComplete, onComplete;

        internal Tween() { DOTween.tweens.Add(this); }

        internal const float Eps = 1e-5f;

        internal float Full => loops < 0 ? float.PositiveInfinity : duration * loops;

        internal virtual void Setup() { }

        // f: eased fraction of the current loop; cycle: loop index.
        internal abstract void Apply(float f, int cycle);

        // Moves the tween to p seconds after its delay, firing its callbacks.
        internal void Goto(float p)
        {
            if (!started)
            {
                started = true;
                Setup();
                onStart?.Invoke();
            }
            float full = Full;
            // Frame steps that add up to a loop's end (60 x 1/60 s) reach it despite float rounding.
            float edge = duration > 0 ? MathF.Round(p / duration) * duration : 0f;
            p = Math.Clamp(Math.Abs(edge - p) < Eps ? edge : p, 0f, full);
            bool done = loops > 0 && p >= full;
            if (duration > 0 && p > pos)
            {
                for (int j = (int)(pos / duration) + 1; j * duration <= p && (loops < 0 || j < loops); j++)
                {
                    Render(j - 1, duration);
                    onStepComplete?.Invoke();
                    if (!active) return;
                }
            }
            pos = p;
            int c = done ? loops - 1 : duration > 0 ? (int)(p / duration) : 0;
            Render(c, done ? duration : p - c * duration);
            if (done && !complete)
            {
                complete = true;
                onStepComplete?.Invoke();
                onComplete?.Invoke();
            }
            complete = done;
        }

        void Render(int c, float tau)
        {
            bool back = loopType == LoopType.Yoyo && (c & 1) == 1;
            float x = duration > 0 ? tau / duration : 1f;
            if (back) x = 1f - x;
            Apply(Easing.Eval(ease, x), c);
        }

        internal void DoComplete()
        {
            if (!active || loops < 0) return;
            waited = delay;
            Goto(Full);
            DoKill();
        }

        internal void DoKill() => active = false;
    }

    public class Tweener : Tween
    {
        internal Action<bool> setup;
        internal Action<float> apply;

        internal Tweener() { }

        internal override void Setup() => setup(isRelative);

        internal override void Apply(float f, int cycle) => apply(loopType == LoopType.Incremental ? f + cycle : f);
    }

    // A sequence holds only its intervals: nothing to apply.
    public sealed class Sequence : Tween
    {
        internal Sequence() { }

        internal override void Apply(float f, int cycle) { }
    }

    static class Easing
    {
        internal static float Eval(Ease e, float x)
        {
            if (e == Ease.Unset) e = DOTween.defaultEaseType;
            if (e <= Ease.Linear) return x;
            int fam = ((int)e - 2) / 3, kind = ((int)e - 2) % 3;
            float s = kind == 2 ? 1.70158f * 1.525f : 1.70158f;
            if (kind == 0) return In(fam, x, s);
            if (kind == 1) return 1f - In(fam, 1f - x, s);
            return x < 0.5f ? In(fam, 2f * x, s) / 2f : 1f - In(fam, 2f - 2f * x, s) / 2f;
        }

        // The "In" curve of each family (Sine, Quad, Cubic, Quart, Quint, Expo, Back, Bounce); Out and InOut mirror it.
        static float In(int fam, float x, float s)
        {
            switch (fam)
            {
                case 0: return 1f - MathF.Cos(x * MathF.PI / 2f);
                case 5: return x <= 0f ? 0f : MathF.Pow(2f, 10f * x - 10f);
                case 6: return x * x * ((s + 1f) * x - s);
                case 7: return 1f - OutBounce(1f - x);
                default: return MathF.Pow(x, fam + 1);
            }
        }

        static float OutBounce(float x)
        {
            if (x < 1f / 2.75f) return 7.5625f * x * x;
            if (x < 2f / 2.75f) { x -= 1.5f / 2.75f; return 7.5625f * x * x + 0.75f; }
            if (x < 2.5f / 2.75f) { x -= 2.25f / 2.75f; return 7.5625f * x * x + 0.9375f; }
            x -= 2.625f / 2.75f;
            return 7.5625f * x * x + 0.984375f;
        }
    }

    public static class DOTween
    {
        public static Ease defaultEaseType = Ease.OutQuad;
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) => F(getter, setter, endValue, duration, null);

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) => V3(getter, setter, endValue, duration, null);

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            float v = startValue;
            return F(() => v, x => { v = x; setter(x); }, endValue, duration, null);
        }

        public static Sequence Sequence() => new DG.Tweening.Sequence();

        public static int Kill(object targetOrId, bool complete = false) => Each(targetOrId, t =>
        {
            if (complete) t.DoComplete();
            t.DoKill();
            return true;
        });

        public static int Play(object targetOrId) => Each(targetOrId, t =>
        {
            bool paused = !t.playing;
            t.playing = true;
            return paused;
        });

        internal static int Complete(object target) => Each(target, t =>
        {
            if (t.loops < 0) return false;
            t.DoComplete();
            return true;
        });

        static int Each(object target, Func<Tween, bool> act)
        {
            int n = 0;
            foreach (var t in tweens.ToArray())
                if (t.active && ReferenceEquals(t.target, target) && act(t)) n++;
            return n;
        }

        internal static Tweener Make<T>(DOGetter<T> get, DOSetter<T> set, T end, float duration, object target, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            T s = default, e = default;
            return new Tweener
            {
                duration = duration > 0 ? duration : 0,
                target = target,
                setup = rel => { s = get(); e = rel ? add(s, end) : end; },
                apply = f => set(lerp(s, e, f))
            };
        }

        internal static Tweener F(DOGetter<float> g, DOSetter<float> s, float e, float d, object target) =>
            Make(g, s, e, d, target, (a, b, f) => a + (b - a) * f, (a, b) => a + b);

        internal static Tweener V2(DOGetter<Vector2> g, DOSetter<Vector2> s, Vector2 e, float d, object target) =>
            Make(g, s, e, d, target, (a, b, f) => a + (b - a) * f, (a, b) => a + b);

        internal static Tweener V3(DOGetter<Vector3> g, DOSetter<Vector3> s, Vector3 e, float d, object target) =>
            Make(g, s, e, d, target, (a, b, f) => a + (b - a) * f, (a, b) => a + b);

        internal static Tweener Q(DOGetter<Quaternion> g, DOSetter<Quaternion> s, Quaternion e, float d, object target) =>
            Make(g, s, e, d, target, Slerp, (a, b) => a * b);

        static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            float d = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = 1f;
            if (d < 0f) { d = -d; sign = -1f; }
            float wa = 1f - t, wb = t;
            if (d < 0.9995f)
            {
                float th = MathF.Acos(d), sn = MathF.Sin(th);
                wa = MathF.Sin(wa * th) / sn;
                wb = MathF.Sin(t * th) / sn;
            }
            wb *= sign;
            var q = new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
            float m = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
        }
    }

    public static class DOVirtual
    {
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate) =>
            DOTween.To(x => onVirtualUpdate(x), from, to, duration);

        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true) =>
            DOTween.Sequence().AppendInterval(delay).OnStepComplete(callback).SetUpdate(ignoreTimeScale);
    }

    public class TweenParams
    {
        internal GameObject link;

        public TweenParams SetLink(GameObject gameObject)
        {
            link = gameObject;
            return this;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        /// <summary>
        /// Takes effect even after the tween has started. DOTween ignores SetDelay once a tween has
        /// started.
        /// </summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

        /// <summary>
        /// Changes the loop count even after the tween has started, which DOTween does not allow.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.independent = isIndependentUpdate; return t; }

        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.isRelative = isRelative; return t; }

        public static T SetLink<T>(this T t, GameObject gameObject) where T : Tween
        {
            t.link = gameObject;
            if (t.target == null) t.target = gameObject;
            return t;
        }

        // As in DOTween, every setting is taken from the params: what they do not set goes back to the default.
        public static T SetAs<T>(this T t, TweenParams tweenParams) where T : Tween
        {
            t.delay = 0;
            t.ease = DOTween.defaultEaseType;
            t.loops = 1;
            t.loopType = LoopType.Restart;
            t.isRelative = t.independent = false;
            t.onStart = t.onStepComplete = t.onComplete = null;
            return t.SetLink(tweenParams.link);
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }

        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.duration += interval;
            return s;
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween { t.playing = true; return t; }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (complete) t.DoComplete();
            t.DoKill();
        }

        public static bool IsPlaying(this Tween t) => t.active && t.playing && !t.complete;

        public static CustomYieldInstruction WaitForCompletion(this Tween t) => new TweenWait(t);

        sealed class TweenWait : CustomYieldInstruction
        {
            readonly Tween t;

            public TweenWait(Tween t) { this.t = t; }

            public override bool keepWaiting => t.active && !t.complete;
        }
    }
}

namespace StandIn
{
    using System;
    using DG.Tweening;

    public static class TweenRunner
    {
        // Called once per frame by the engine, after all Update calls and before LateUpdate.
        public static void Update(float deltaTime, float unscaledDeltaTime)
        {
            var list = DOTween.tweens;
            for (int i = 0, n = list.Count; i < n; i++)
            {
                var t = list[i];
                if (!t.active) continue;
                if ((object)t.link != null && t.link == null)
                {
                    t.DoKill();
                    continue;
                }
                if (!t.playing) continue;
                float dt = t.independent ? unscaledDeltaTime : deltaTime;
                if (t.waited < t.delay)
                {
                    t.waited += dt;
                    if (t.waited < t.delay - Tween.Eps) continue;
                    dt = Math.Max(t.waited - t.delay, 0f);
                }
                // As DOTween's safe mode: an error in a tween's callback is logged and kills that tween.
                try { t.Goto(t.pos + dt); }
                catch (Exception e)
                {
                    Debug.LogWarning($"DOTWEEN: an error inside a tween callback was taken care of ({e.Message}), the tween was killed");
                    t.DoKill();
                }
                if (t.complete) t.DoKill();
            }
            list.RemoveAll(t => !t.active);
        }

        // Kills every tween (used between tests / on host reset).
        public static void Reset()
        {
            foreach (var t in DOTween.tweens) t.DoKill();
            DOTween.tweens.Clear();
        }
    }
}
