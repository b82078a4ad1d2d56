using System;
using UnityEngine;
using UnityEngine.UI;

namespace Dralavel {
    [RequireComponent(typeof(Image))]
    public class ImageParts : uGUIParts {

        /// <summary>
        /// Cached Image component, fetched in Awake; every method that reads or writes color or
        /// sprite goes through it.
        /// </summary>
        protected Image image;
        /// <summary>
        /// Start and end of the running color tween, written by the public ChangeColor and read on
        /// each step by the protected ChangeColor.
        /// </summary>
        protected Color startColor;
        protected Color endColor;
        /// <summary>
        /// Handle of the running color tween, kept so a new tween can stop the old one first.
        /// </summary>
        protected Coroutine imageColorCor;
        [SerializeField] protected AnimationCurve imageColorCurve;

        public Image MyImage => image;
        public Sprite MySprite => image.sprite;

        /// <summary>
        /// Show, Hide and ChangeImage also call Awake, so the Image is fetched even if they run
        /// before Unity does; once isInit is set, later calls return at once.
        /// </summary>
        protected override void Awake() {
            if (isInit) return;
            if (!isStart) {
                image = transform.GetComponent<Image>();
                Initialize();
                isInit = true;
                isStart = true;
            }
        }

        public virtual void Initialize() {

        }
                
        /// <summary>
        /// レイキャストターゲットを切り替える
        /// </summary>
        /// <param name="isTrigger">If set to <c>true</c> is trigger.</param>
        public void UpdateRaycastTarget(bool isTrigger) {
            image.raycastTarget = isTrigger;
        }

        /// <summary>
        /// Only alpha changes, so the RGB tint survives a Hide/Show cycle; the isShowing flag makes
        /// repeated calls do nothing.
        /// </summary>
        public override void Show() {
            if (!isShowing) {
                Awake();
                var col = image.color;
                col.a = 1.0f;
                image.color = col;
                isShowing = true;
                isHiding = false;
            }
        }

        public override void Hide() {
            if (!isHiding) {
                Awake();
                var col = image.color;
                col.a = 0.0f;
                image.color = col;
                isHiding = true;
                isShowing = false;
            }
        }

        public void ChangeImage(Sprite sprite) {
            if (!isValid) {
                Awake();
            }
            image.sprite = sprite;
        }

        /// <summary>
        /// The curve turns the tween rate into the lerp fraction, e.g. a curve value of 0.5 gives
        /// the midpoint of startColor and endColor.
        /// </summary>
        protected virtual void ChangeColor(AnimationCurve animationCurve, float currentRate) {
            image.color = Color.Lerp(startColor, endColor, animationCurve.Evaluate(currentRate));
        }
                
        public void ChangeColor(Color _startColor, Color idealColor, float duration, Action onFinish = null) {
            // On zero or negative duration, or equal colors, the method returns early and onFinish
            // is never called.
            bool isValid = 0.0f < duration && _startColor != idealColor;
            if (!isValid) return;

            startColor = _startColor;
            endColor = idealColor;

            // Stopping the old tween first keeps two coroutines from writing image.color at once.
            if(imageColorCor != null){
                StopCoroutine(imageColorCor);
                imageColorCor = null;
            }

            this.Log("change color : " + image.name + " " + transform.localPosition, "color");

            imageColorCor = this.StartCoroutineWatch(
                CorUtil.ChangeValue(
                    rate => ChangeColor(imageColorCurve, rate),
                    duration,
                    onFinish
                ),
                (bool isOn) => isOn
            );
        }

        /// <summary>
        /// Starting from the current color lets a tween begin from wherever an interrupted one
        /// stopped.
        /// </summary>
        public void ChangeColor(Color idealColor, float duration, Action onFinish = null) {
            ChangeColor(image.color, idealColor, duration, onFinish);
        }

        public override void ChangeColor(Color color) {
            image.color = color;
        }

        /// <summary>
        /// Does nothing here; subclasses that support fill override it.
        /// </summary>
        public virtual void UpdateFillAmount(float rate) {

        }

        public virtual float FillAmount => 0;

    }
}
