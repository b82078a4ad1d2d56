using System;
using UnityEngine;

namespace Dralavel
{
    /// <summary>
    /// A lerp that a part's coroutine runs: Begin reads its ends and gives the step for a rate.
    /// </summary>
    public abstract class LerpCoroutine
    {
        public abstract Action<float> Begin();
    }

    /// <summary>
    /// A lerp between two values read when it begins, shaped by its curve if one is set; each step
    /// goes to the frame callback if one is set, otherwise to the part.
    /// </summary>
    public class LerpCoroutine<T> : LerpCoroutine
    {
        private readonly Func<T, T, float, T> lerp;

        private readonly Action<T> apply;

        private Func<T> start;

        private Func<T> end;

        private Action<LerpCoroutine<T>, T> frameCallback;

        public AnimationCurve animationCurve;

        public LerpCoroutine(Func<T, T, float, T> lerp, Action<T> apply)
        {
            this.lerp = lerp;
            this.apply = apply;
        }

        public LerpCoroutine<T> floatAct1(Func<T> start)
        {
            this.start = start;
            return this;
        }

        public LerpCoroutine<T> floatAct2(Func<T> end)
        {
            this.end = end;
            return this;
        }

        public LerpCoroutine<T> VEC1(Func<T> start) => floatAct1(start);

        public LerpCoroutine<T> VEC2(Func<T> end) => floatAct2(end);

        public LerpCoroutine<T> onFrameCallback(Action<LerpCoroutine<T>, T> callback)
        {
            frameCallback = callback;
            return this;
        }

        public override Action<float> Begin()
        {
            T from = start(), to = end();
            var curve = animationCurve;
            var callback = frameCallback ?? ((_, value) => apply(value));
            frameCallback = null;
            return rate => callback(this, lerp(from, to, curve != null ? curve.Evaluate(rate) : rate));
        }
    }
}
