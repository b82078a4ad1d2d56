/*
 * Drives a UI Text component: showing and hiding toggle only the component's enabled flag, and
 * color changes either set the color directly or interpolate it along a curve.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dralavel
{
    [RequireComponent(typeof(Text))]
    public class TextParts : BaseTextParts
    {
        protected Text text;

        protected override void Awake()
        {
            text = GetComponent<Text>();
            // Taken from the component's starting color so that ResetText can restore it.
            InitColor = text.color;
            base.Awake();
        }

        protected override void OnActivate()
        {
            Show();
        }

        public override void Show()
        {
            text.enabled = true;
        }

        public void Show(string text)
        {
            UpdateText(text);
            Show();
        }

        public override void Hide()
        {
            text.enabled = false;
        }

        protected override void ChangeTextColor(AnimationCurve animationCurve, float currentRate)
        {
            // Color.Lerp clamps t to 0..1, so with a linear curve a rate of 0.5 gives the midpoint
            // of startColor and endColor.
            text.color = Color.Lerp(startColor, endColor, animationCurve.Evaluate(currentRate));
        }

        public override Coroutine ChangeTextColor(Color idealColor, float duration)
        {
            // Starts from the color shown now, so a fade begun during another fade continues
            // without a jump.
            return ChangeTextColor(text.color, idealColor, duration);
        }

        public override void ChangeTextColor(Color color)
        {
            text.color = color;
        }

        public override void ResetText()
        {
            text.text = string.Empty;
            text.color = InitColor;
        }

        public override void UpdateText(string newText)
        {
            text.text = newText;
        }

        public void UpdateFont(Font newFont)
        {
            text.font = newFont;
        }

        public void UpdateTextSize(int newSize)
        {
            text.fontSize = newSize;
        }
    }
}
