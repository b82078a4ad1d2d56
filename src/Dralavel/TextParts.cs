using UnityEngine;
using UnityEngine.UI;

namespace Dralavel
{
    /// <summary>
    /// Unity adds a Text component when this one is added and refuses to remove Text while this
    /// stays attached.
    /// </summary>
    [RequireComponent(typeof(Text))]
    public class TextParts : BaseTextParts
    {
        protected Text text;

        protected override void Awake()
        {
        }

        protected override void OnActivate()
        {
        }

        public override void Show()
        {
        }

        /// <summary>
        /// The parameter named text hides the text field, so inside this overload the field must be
        /// reached as this.text.
        /// </summary>
        public void Show(string text)
        {
        }

        public override void Hide()
        {
        }

        protected override void ChangeTextColor(AnimationCurve animationCurve, float currentRate)
        {
        }

        public override Coroutine ChangeTextColor(Color idealColor, float duration)
        {
            return null;
        }

        public override void ChangeTextColor(Color color)
        {
        }

        public override void ResetText()
        {
        }

        public override void UpdateText(string newText)
        {
        }

        public void UpdateFont(Font newFont)
        {
        }

        public void UpdateTextSize(int newSize)
        {
        }
    }
}
