using System;
using System.Collections;
using UnityEngine;

namespace Dralavel
{
    public static class CorUtil
    {
        /// <summary>
        /// Hands the rate (0 to 1 over the duration) to onRate each frame, ends on 1, then calls onFinish.
        /// </summary>
        public static IEnumerator ChangeValue(Action<float> onRate, float duration, Action onFinish)
        {
            for (float t = 0f; t < duration; t += Time.deltaTime)
            {
                onRate(t / duration);
                yield return null;
            }
            onRate(1f);
            onFinish?.Invoke();
        }
    }
}
