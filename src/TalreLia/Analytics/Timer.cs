/*
 * Runs a callback once after a delay measured in unscaled real time. The wait is a coroutine on
 * one hidden GameObject, created on first use and kept across scene loads. Disposing the returned
 * Timer stops its coroutine.
 */
using System;
using System.Collections;
using UnityEngine;

namespace TalreLia.Analytics
{
    /// <summary>
    /// Runs an action once after some real-time seconds, unless disposed before.
    /// </summary>
    public class Timer : IDisposable
    {
        private class Runner : MonoBehaviour
        {
        }

        private static Runner runner;

        private Coroutine coroutine;

        public static Timer Register(float seconds, Action onDone)
        {
            // Unity's null check also treats a destroyed runner as missing, so a new one is
            // created.
            if (runner == null)
            {
                runner = new GameObject("AnalyticsTimer").AddComponent<Runner>();
                UnityEngine.Object.DontDestroyOnLoad(runner.gameObject);
            }
            var timer = new Timer();
            timer.coroutine = runner.StartCoroutine(Wait(seconds, onDone));
            return timer;
        }

        private static IEnumerator Wait(float seconds, Action onDone)
        {
            yield return new WaitForSecondsRealtime(seconds);
            onDone();
        }

        public void Dispose()
        {
            // Once the runner object is destroyed its coroutines have already stopped, so there is
            // nothing left to stop.
            if (runner != null)
                runner.StopCoroutine(coroutine);
        }
    }
}
