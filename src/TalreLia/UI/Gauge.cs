/*
 * Sizes a bar to a fraction of this object's parent width every frame, in edit mode too, and
 * optionally shows a text label. SetRatio and SetValue clamp the fraction that Update reads. The
 * parent used is this component's own transform parent, not the bar's parent, and it is cached and
 * looked up lazily.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TalreLia.UI
{
    [ExecuteInEditMode]
    public class Gauge : MonoBehaviour
    {
        [SerializeField, Range(0.0f, 1.0f)]
        private float ratio;

        [SerializeField]
        private RectTransform bar;

        [SerializeField]
        private Text label;

        private RectTransform _parent;
        /// <summary>
        /// The cache is refreshed only when it is missing or destroyed, so call UpdateParent after
        /// moving this object under another parent.
        /// </summary>
        private RectTransform parent
        {
            get
            {
                if (!_parent)
                {
                    UpdateParent();
                }

                return _parent;
            }
        }

        public void UpdateParent()
        {
            if (!transform.parent)
            {
                return;
            }

            // If the parent has no RectTransform, the cache stays null and Update leaves the bar
            // alone.
            _parent = transform.parent.GetComponent<RectTransform>();
        }

        private void Update()
        {
            // The bar spans the ratio of the parent's width.
            if (parent)
            {
                // Example: parent width 400 and ratio 0.25 give a bar width of 100; the bar's
                // height is kept.
                bar.sizeDelta = new Vector2(parent.rect.width * ratio, bar.sizeDelta.y);
            }
        }

        public float GetRatio()
        {
            return ratio;
        }

        public void SetRatio(float ratio)
        {
            // Example: 1.3 is stored as 1 and -0.2 is stored as 0.
            this.ratio = Mathf.Clamp(ratio, 0.0f, 1.0f);
        }

        public void SetValue(float ratio)
        {
            SetRatio(ratio);
        }

        public void SetLabel(string text)
        {
            // The label is optional; without one, the text is dropped.
            if (!label)
            {
                return;
            }

            label.text = text;
        }
    }
}
