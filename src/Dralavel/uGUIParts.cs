using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Dralavel
{
    /// <summary>
    /// Base of the screen parts: colour, position, scale and rotation changes run as linked
    /// coroutines, one per kind, that a new change of the same kind replaces.
    /// </summary>
    public class uGUIParts : MapObject
    {
        protected bool isInit;

        protected bool isStart;

        protected bool isShowing;

        protected bool isHiding;

        protected bool isValid;

        protected readonly LerpCoroutine<Color> lerpColorCor;

        protected readonly LerpCoroutine<Color> lerpColorCorWithAnimCurve;

        protected readonly LerpCoroutine<Vector3> lerpScaleCor;

        protected readonly LerpCoroutine<Vector2> lerpPosCor;

        protected readonly LerpCoroutine<Vector3> lerpRotationCor;

        private readonly Dictionary<object, Coroutine> linkedCoroutines = new Dictionary<object, Coroutine>();

        public uGUIParts()
        {
            lerpColorCor = new LerpCoroutine<Color>(Color.Lerp, ChangeColor);
            lerpColorCorWithAnimCurve = new LerpCoroutine<Color>(Color.Lerp, ChangeColor);
            lerpScaleCor = new LerpCoroutine<Vector3>(Vector3.Lerp, scale => transform.localScale = scale);
            lerpPosCor = new LerpCoroutine<Vector2>(Vector2.Lerp, pos => ((RectTransform)transform).anchoredPosition = pos);
            lerpRotationCor = new LerpCoroutine<Vector3>(Vector3.Lerp, rotation => transform.localEulerAngles = rotation);
        }

        /// <summary>
        /// The graphic that shows this part's colour.
        /// </summary>
        public Graphic CurrentColor => GetComponent<Graphic>();

        public virtual void ChangeColor(Color color) { }

        /// <summary>
        /// The main colour is the part's own; its shadow is 0.1 darker per channel.
        /// </summary>
        protected void ColorParsing(out Color mainColor, out Color shadowColor)
        {
            mainColor = CurrentColor.color;
            shadowColor = new Color(mainColor.r - 0.1f, mainColor.g - 0.1f, mainColor.b - 0.1f, mainColor.a);
        }

        public Coroutine SetCoroutine(int id, float duration, Func<LerpCoroutine> lerp, Action onFinish)
        {
            return Link(id, CorUtil.ChangeValue(lerp().Begin(), duration, onFinish));
        }

        /// <summary>
        /// Runs the lerp over the duration; steps chained on the result follow it in order.
        /// </summary>
        public CoroutineChain SetCoroutine(CoroutineFrom from, float duration, Func<LerpCoroutine> lerp)
        {
            return Chain(from, duration, lerp);
        }

        /// <summary>
        /// Runs both lerps together over 0.2 s.
        /// </summary>
        public Coroutine SetCoroutine(CoroutineFrom from, Func<LerpCoroutine> lerp1, Func<LerpCoroutine> lerp2)
        {
            Action<float> step1 = lerp1().Begin(), step2 = lerp2().Begin();
            return Link(from, CorUtil.ChangeValue(rate => { step1(rate); step2(rate); }, 0.2f, null));
        }

        /// <summary>
        /// Tilts the part by (from - to) degrees over the duration, then the extension brings it back.
        /// </summary>
        public CoroutineChain SetCoroutine(float from, float to, float duration, UtilCoroutine.ConditionAction.ExtensionCoroutines extension)
        {
            var tilt = new Vector3(from - to, 0f, 0f);
            var back = Chain(extension.Type, duration, () => extension.Lerp.VEC1(() => Vector3.zero).VEC2(() => tilt));
            back.Then(extension.Duration, () => extension.Lerp.VEC1(() => tilt).VEC2(() => Vector3.zero));
            return back;
        }

        private CoroutineChain Chain(object key, float duration, Func<LerpCoroutine> lerp)
        {
            var chain = new CoroutineChain();
            chain.Then(duration, lerp);
            Link(key, chain.Run());
            return chain;
        }

        private Coroutine Link(object key, IEnumerator routine)
        {
            if (linkedCoroutines.TryGetValue(key, out var running) && running != null)
            {
                StopCoroutine(running);
            }
            return linkedCoroutines[key] = StartCoroutine(routine);
        }

        protected void StopAllLinkedCoroutines()
        {
            foreach (var running in linkedCoroutines.Values)
            {
                if (running != null)
                {
                    StopCoroutine(running);
                }
            }
            linkedCoroutines.Clear();
        }

        public void Log(string message, string tag)
        {
            if (Debug.isDebugBuild)
            {
                Debug.Log("[" + tag + "] " + message);
            }
        }

        /// <summary>
        /// Starts the routine; watch decides from the build whether its start is logged.
        /// </summary>
        public Coroutine StartCoroutineWatch(IEnumerator routine, Func<bool, bool> watch)
        {
            if (watch(Debug.isDebugBuild))
            {
                Log("start " + routine, "coroutine");
            }
            return StartCoroutine(routine);
        }
    }
}
