/*
 * Queues lerp steps and plays them in order from one coroutine. SetCoroutine and Then append a
 * duration with a factory. Run dequeues each step, calls its factory only when the step starts,
 * and yields until CorUtil.ChangeValue finishes it. Run empties the queue as it goes, so a chain
 * plays only once.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Dralavel
{
    /// <summary>
    /// Lerps that one coroutine runs one after another.
    /// </summary>
    public class CoroutineChain
    {
        private readonly Queue<(float duration, Func<LerpCoroutine> lerp)> steps = new Queue<(float, Func<LerpCoroutine>)>();

        public CoroutineChain SetCoroutine(CoroutineFrom from, float duration, Func<LerpCoroutine> lerp)
        {
            return Then(duration, lerp);
        }

        internal CoroutineChain Then(float duration, Func<LerpCoroutine> lerp)
        {
            steps.Enqueue((duration, lerp));
            return this;
        }

        internal IEnumerator Run()
        {
            while (steps.Count > 0)
            {
                var (duration, lerp) = steps.Dequeue();
                yield return CorUtil.ChangeValue(lerp().Begin(), duration, null);
            }
        }
    }
}
