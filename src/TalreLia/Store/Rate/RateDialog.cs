/*
 * Drives a five-star rating popup. Awake wires each child RateStar's pointer events to score
 * handlers and resets the display, and Show and Hide toggle the CanvasScaler's object. Pressing or
 * hovering a star lights that many stars. Releasing one reports the score to RateManager and hides
 * the dialog after a short delay, while tapping the background postpones through RateManager
 * instead.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

namespace TalreLia.Store.Rate {
    public class RateDialog : MonoBehaviour {
        /// <summary>
        /// Each lazy getter finds the first matching component among the children, including
        /// inactive ones, and caches it. The first Button found is taken as the background.
        /// </summary>
        private CanvasScaler canvas {
            get {
                if (this._canvas == null) this._canvas = this.GetComponentInChildren<CanvasScaler>(true);
                return this._canvas;
            }
        }
        private Button background {
            get {
                if (this._background == null) this._background = this.GetComponentInChildren<Button>(true);
                return this._background;
            }
        }
        private Text titleLabel {
            get {
                if (this._titleLabel == null) this._titleLabel = this.GetComponentInChildren<Text>(true);
                return this._titleLabel;
            }
        }
        private List<RateStar> stars {
            get {
                // Sorted by the serialized Index so list position matches star order whatever the
                // hierarchy order is. SetRateScore expects at least five entries.
                if (this._stars == null) this._stars = this.GetComponentsInChildren<RateStar>(true).OrderBy(s => s.Index).ToList();
                return this._stars;
            }
        }

        private CanvasScaler _canvas;
        private Button _background;
        private Text _titleLabel;
        private List<RateStar> _stars;
        [SerializeField] private float waitTapDuration = 0.5f;

        protected bool isAvailable = false;
        private bool isSelecting = false;

        public int RateScore { get; private set; }

        private const int MinRateScore = 0;
        private const int MaxRateScore = 5;

        /// <summary>
        /// A positive rate lights stars 0 to rate-1, so rate 3 lights three and dims two, while 0
        /// or less dims all. Lighting any star sets the hide delay to 0.2 s and replaces the title,
        /// including one set by Show.
        /// </summary>
        private void SetRateScore(int rate, bool animate = true) {
            this.RateScore = rate;
            if (MinRateScore < rate) {
                // The stars up to the score are lit, the others unlit.
                for (int i = 0; i < MaxRateScore; i++) {
                    if (i < rate) this.stars[i].TurnOn(animate);
                    else this.stars[i].TurnOff();
                }
                this.waitTapDuration = 0.2f;
                this.titleLabel.text = "Thank you!";
            } else {
                for (int i = 0; i < MaxRateScore; i++) this.stars[i].TurnOff();
                this.waitTapDuration = 0;
                this.titleLabel.text = "set your score!";
            }
        }

        private void Awake() {

            this.UpdateCanvasScaler();

            this.background.onClick.AddListener(this.PostponeToRate);

            foreach (RateStar star in this.stars) {
                star.onPointerDown.AddListener((eventData, index) => this.OnPointerDownAtStar(index));
                star.onPointerEnter.AddListener((eventData, index) => this.OnPointerEnterAtStar(index));
                star.onPointerExit.AddListener((eventData, index) => this.OnPointerExitAtStar(index));
                star.onPointerUp.AddListener((eventData, index) => this.OnPointerUpAtStar(index));
            }

            // Starts with all stars dimmed and no animation, which also sets the hide delay to 0.
            this.SetRateScore(MinRateScore, false);
        }

        public virtual void Show(string title) {
            this.isAvailable = true;
            this.titleLabel.text = title;
            this.canvas.gameObject.SetActive(true);
            // Moves the canvas object to the end of its parent's children so it is ordered after
            // its siblings.
            this.canvas.GetComponent<Transform>().SetAsLastSibling();
        }

        public virtual void Hide() {
            this.isAvailable = false;
            this.canvas.gameObject.SetActive(false);
        }

        /// <summary>
        /// Stretches the reference height for taller screens only. With 1080x1920 and a 1125x2436
        /// screen, 2436/1125 is about 2.165, which exceeds 1.777, so the height becomes about
        /// 2338.6. Wider screens keep the reference.
        /// </summary>
        private void UpdateCanvasScaler() {
            Vector2 canvasSizeF = this.canvas.referenceResolution;
            Vector2 screenSizeF = new Vector2(Screen.width, Screen.height);
            float ratio = screenSizeF.y / screenSizeF.x;
            float canvasRatio = canvasSizeF.y / canvasSizeF.x;
            if (ratio > canvasRatio) {
                canvasSizeF.y = ratio * canvasSizeF.x;
            }
            this.canvas.referenceResolution = canvasSizeF;
        }

        public void PostponeToRate() {
            RateManager.Instance.Postpone();
            this.Hide();
        }

        // A star's index is 0-4; its score is 1-5.
        public void OnPointerDownAtStar(int index) {
            this.SetRateScore(index + 1);
        }

        public void OnPointerEnterAtStar(int index) {
            this.SetRateScore(index + 1);
        }

        public void OnPointerExitAtStar(int index) {
        }

        /// <summary>
        /// Unity sends pointer-up to the star that got the pointer-down, so the score reported is
        /// that star's. The manager records it first, and the dialog then hides after
        /// waitTapDuration through a DOTween sequence.
        /// </summary>
        public void OnPointerUpAtStar(int index) {
            this.isSelecting = true;
            RateManager.Instance.Rate(index + 1);
            DOTween.Sequence()
                .AppendInterval(this.waitTapDuration)
                .OnComplete(() => {
                    this.Hide();
                });
        }
    }
}
