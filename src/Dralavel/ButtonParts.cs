/*
 * Clickable image part with a click callback, an optional single-use mode, a squash-and-stretch
 * press effect, slide-in and slide-out motion, and colour fades for its face and shadow images.
 * OnPointerClick runs the registered callback, then OnClick, then the optional scale animation, in
 * that order. Show and Hide move the part relative to initialUpPos, which Awake records, so Awake
 * must run before either. Ignore and Enable switch input through the CanvasGroup found in Awake.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Dralavel
{
    public class ButtonParts : ImageParts, IPointerClickHandler
    {
        [SerializeField]
        protected ImageParts buttonImage;

        [SerializeField]
        protected ImageParts shadowImage;

        [SerializeField]
        private bool isOnlyOnce;

        [SerializeField]
        private bool useAniamtion;

        System.Action onClickAction;

        CanvasGroup canvas;

        protected override void Awake()
        {
            // Show and Hide may wake the part before the engine does; the position is kept from the first.
            if (isInited)
                return;
            base.Awake();

            // Ignore and Enable use this, so the object needs a CanvasGroup.
            canvas = GetComponent<CanvasGroup>();
            isInited = true;

            // Resting position that Show and Hide offset from.
            initialUpPos = ((RectTransform)transform).anchoredPosition;
        }

        public void OnPointerClick(PointerEventData data)
        {
            // isClicked is set on every click, so calling EnableOnlyOnce after a click blocks all
            // further clicks.
            if (isOnlyOnce && isClicked)
                return;
            isClicked = true;

            onClickAction?.Invoke();

            OnClick();

            if (useAniamtion)
            {
                PlayAnimation();
            }
        }

        /// <summary>
        /// Squash and stretch: the scale is set to (0.7, 1.4) at once, then lerps to (1.4, 0.7)
        /// over 0.1 s, then back to one over another 0.1 s.
        /// </summary>
        protected virtual void PlayAnimation()
        {
            transform.localScale = new Vector3(0.7f, 1.4f, 1);

            this.SetCoroutine(
                 CoroutineFrom.SCALE,
                0.1f,
                () => lerpScaleCor.VEC1(() => new Vector3(0.7f, 1.4f, 1f))
                             .VEC2(() => new Vector3(1.4f, 0.7f, 1))
            )
            .SetCoroutine(
                CoroutineFrom.SCALE,
                0.1f,
                () => lerpScaleCor.VEC1(() => new Vector3(1.4f, 0.7f, 1))
                                .VEC2(() => Vector3.one)
            );
        }

        public void ResistEvent(System.Action onClickCallback)
        {
            onClickAction = onClickCallback;
        }

        protected virtual void OnClick()
        {
            // Stops the part's running linked coroutines before the press rotation begins, so an
            // earlier press animation does not overlap it.
            StopAllLinkedCoroutines();

            this.SetCoroutine(100f, 98f, 0.2f, new UtilCoroutine.ConditionAction.ExtensionCoroutines(UtilCoroutine.ConditionAction.ExtensionType.RotationX, lerpRotationCor, 0.2f));
        }

        public override void ChangeColor(Color color)
        {
            base.ChangeColor(color);

            // Splits the incoming colour into the face colour and the shadow colour that the two
            // fades below aim for.
            ColorParsing(out Color mainColor, out Color shadowColor);

            // Both fades start from each image's current colour and push every frame's value into
            // that image.
            this.SetCoroutine(CoroutineFrom.BTN_COLOR,
                                       () => lerpColorCor.floatAct1(() => buttonImage.CurrentColor.color)
                                                         .floatAct2(() => mainColor)
                                                         .onFrameCallback((cor, currentColor) => buttonImage.ChangeColor(currentColor))
                                          ,
                                       () => lerpColorCor.floatAct1(() => shadowImage.CurrentColor.color)
                                                         .floatAct2(() => shadowColor)
                                                         .onFrameCallback((cor, currentColor) => shadowImage.ChangeColor(currentColor))
                                          );
        }

        /// <summary>
        /// Turns off raycast blocking and interactivity, so the button takes no clicks until
        /// Enable.
        /// </summary>
        public virtual void Ignore()
        {
            canvas.blocksRaycasts = false;
            canvas.interactable = false;
        }

        public virtual void Enable()
        {
            canvas.blocksRaycasts = true;
            canvas.interactable = true;
        }

        /// <summary>
        /// Slides from 30 above the rest position to 100 below it over 0.2 s.
        /// </summary>
        public override void Hide()
        {
            base.Hide();

            this.SetCoroutine(
                CoroutineFrom.POS,
                0.2f,
                () => lerpPosCor.VEC1(() => initialUpPos + new Vector2(0, 30f))
                            .VEC2(() => initialUpPos + new Vector2(0, -100f))
            );
        }

        /// <summary>
        /// Rises from 100 below to 30 above the rest position over 0.2 s, then settles back to it
        /// over 0.15 s.
        /// </summary>
        public override void Show()
        {
            base.Show();

            this.SetCoroutine(
                CoroutineFrom.POS,
                0.2f,
                () => lerpPosCor.VEC1(() => initialUpPos + new Vector2(0, -100f))
                            .VEC2(() => initialUpPos + new Vector2(0, 30f))
            )
            .SetCoroutine(
                CoroutineFrom.POS,
                0.15f,
                () => lerpPosCor.VEC1(() => initialUpPos + new Vector2(0, 30f))
                            .VEC2(() => initialUpPos)
            );
        }

        public void EnableOnlyOnce()
        {
            isOnlyOnce = true;
        }

        bool isInited;

        bool isClicked;

        public void ChangeSentence(string str)
        {
            // Does nothing before Awake has run.
            if (isInited == false)
                return;

            // Each image changes its text only when it has that component among its children.
            buttonImage.GetComponentInChildren<SwitchSentenceLangText>()?.ChangeSentence(str);
            shadowImage.GetComponentInChildren<SwitchSentenceLangText>()?.ChangeSentence(str);
        }

        Vector2 initialUpPos;

        public void ChangeColor(Color mainColor, Color shadowColor)
        {
            // The shadow is the main colour darkened by 0.1 per channel, alpha kept: (0.5, 0.6,
            // 0.7) gives (0.4, 0.5, 0.6).
            Color endShadowColor = new Color(mainColor.r - 0.1f, mainColor.g - 0.1f, mainColor.b - 0.1f, mainColor.a);

            buttonImage.ChangeColor(mainColor);
            shadowImage.ChangeColor(endShadowColor);
        }
    }
}
