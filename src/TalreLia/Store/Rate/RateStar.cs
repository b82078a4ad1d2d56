/*
 * One star of the rating dialog. It forwards each of the four pointer events with its index
 * through a RateStarEvent, and TurnOn and TurnOff switch its sprite, colour and scale. Unlit stars
 * sit at 0.9 scale, and lighting one either snaps it to full size or eases it up over 0.3 s.
 */
using RPM;
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace TalreLia.Store.Rate {
    public partial class RateStar : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerUpHandler, IPointerExitHandler {
        // 0-4
        [SerializeField] private int index = 0;
        [SerializeField] private Sprite onSprite = null;
        [SerializeField] private Sprite offSprite = null;
        [SerializeField] private Color onColor = Theme.FlatUIColor.Orange;
        [SerializeField] private Color offColor = Theme.FlatUIColor.NotUsed;
        [SerializeField] private Image image = null;
        /// <summary>
        /// Invoked by the matching handler below with the star's index; the dialog adds its
        /// listeners in its own Awake.
        /// </summary>
        [HideInInspector]
        public RateStarEvent onPointerDown;
        [HideInInspector]
        public RateStarEvent onPointerEnter;
        [HideInInspector]
        public RateStarEvent onPointerExit;
        [HideInInspector]
        public RateStarEvent onPointerUp;
        /// <summary>
        /// Hides Component.transform. Read on use, as the dialog turns the stars off before their own
        /// Awake runs.
        /// </summary>
        new private Transform transform => base.transform;

        private bool isOn = false;

        /// <summary>
        /// The dialog sorts stars by this value and maps it to score index+1, so each star needs a
        /// distinct value from 0 to 4.
        /// </summary>
        public int Index {
            get {
                return index;
            }
        }

        public void TurnOn(bool animate = true) {
            isOn = true;
            this.SetSprite(onSprite, onColor);
            float duration = 0.3f;
            if (animate == false) {
                this.transform.localScale = Vector3.one;
                return;
            }
            // The tween is not killed by TurnOff, but it stops scaling once the star is unlit, so
            // a TurnOff during the 0.3 s keeps its 0.9.
            DOVirtual.Float(0, 1, duration, (t) => {
                if (isOn) this.transform.localScale = Vector3.one * Mathf.Lerp(0.9f, 1f, t);
            }).SetEase(Ease.OutSine).Play();
        }
        public void TurnOff() {
            isOn = false;
            this.SetSprite(offSprite, offColor);

            // Unlit stars shrink at once, without a tween.
            this.transform.localScale = Vector3.one * 0.9f;
        }
        private void SetSprite(Sprite sprite, Color color) {
            // Clearing the material makes the Image fall back to its default material before the
            // new colour and sprite apply.
            this.image.material = null;
            this.image.color = color;
            this.image.sprite = sprite;
        }

        /// <summary>
        /// The ?. operator skips a null event instead of throwing.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData) { this.onPointerDown?.Invoke(eventData, this.Index); }
        public void OnPointerEnter(PointerEventData eventData) { this.onPointerEnter?.Invoke(eventData, this.Index); }
        public void OnPointerExit(PointerEventData eventData) { this.onPointerExit?.Invoke(eventData, this.Index); }
        public void OnPointerUp(PointerEventData eventData) { this.onPointerUp?.Invoke(eventData, this.Index); }
    }
}
