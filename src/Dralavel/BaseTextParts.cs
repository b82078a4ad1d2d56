/*
 * Base for text UI parts that fades the text colour between two colours over a set time, with one
 * colour fade running at a time per part. ChangeTextColor stops any running fade, then starts a
 * coroutine through SetCoroutine whose factory stores the start and end colours and hands back a
 * prepared lerp: the plain one, or the curve-driven one when textColorCurve is set. Applying the
 * per-frame colour and setting the text are hooks that subclasses fill in.
 */
using UnityEngine;

namespace Dralavel
{
    public abstract class BaseTextParts : uGUIParts
    {

        [SerializeField]
        protected string languageKey;

        public string LanguageKey { get { return languageKey; } }

        public Color InitColor { get; protected set; }

        protected Color startColor;

        protected Color endColor;

        [SerializeField]
        AnimationCurve textColorCurve;

        /// <summary>
        /// The running colour fade, kept so a new call can stop it first; otherwise two fades would
        /// fight over the same text.
        /// </summary>
        Coroutine colorCor = null;

        /// <summary>
        /// Empty hook given the curve and the current progress rate.
        /// </summary>
        protected virtual void ChangeTextColor(AnimationCurve animationCurve, float currentRate)       { }

        public Coroutine ChangeTextColor(Color _startColor, Color idealColor, float duration)          => ChangeTextColor(_startColor, idealColor, duration, null);

        public Coroutine ChangeTextColor(Color _startColor, Color idealColor, float duration, System.Action onFinish)
        {
            if (colorCor != null)
            {
                StopCoroutine(colorCor);
            }

            // The factory runs when the coroutine starts, so startColor and endColor are set then,
            // and both lerps read them through lambdas.
            colorCor = this.SetCoroutine(-1, duration,
                () =>
                {
                    startColor          = _startColor;
                    endColor            = idealColor;

                    lerpColorCor.floatAct1(() => startColor);
                    lerpColorCor.floatAct2(() => endColor);

                    lerpColorCorWithAnimCurve.animationCurve    = textColorCurve;
                    lerpColorCorWithAnimCurve.floatAct1(() => startColor);
                    lerpColorCorWithAnimCurve.floatAct2(() => endColor);

                    // Picks the plain lerp when no curve is assigned in the inspector.
                    if (textColorCurve == null)
                    {
                        return lerpColorCor;
                    }
                    else
                    {
                        return lerpColorCorWithAnimCurve;
                    }
                }, 
                () => {
                
                    if (onFinish != null)
                    {
                        onFinish.Invoke();
                    }
                }
            );
        
            return colorCor;
        }

        /// <summary>
        /// Starts from InitColor rather than the colour shown now, so a fade begun midway jumps
        /// back to InitColor first.
        /// </summary>
        public virtual Coroutine ChangeTextColor(Color idealColor, float duration)    => ChangeTextColor(InitColor, idealColor, duration, null);

        public virtual void ChangeTextColor(Color color) { }

        /// <summary>
        /// Routes the shared part colour change to the text hook, which does nothing until a
        /// subclass overrides it.
        /// </summary>
        public override void ChangeColor(Color color) {

            ChangeTextColor(color);
        }

        public virtual void ResetText() { }

        public virtual void UpdateText(string newText) { }
    }
}
