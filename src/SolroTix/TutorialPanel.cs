/*
 * Animates a hand image on a UI panel to show a drag gesture, looping until StopTutorial is
 * called. Targets come either as world transforms, which are converted to screen points through
 * the main camera, or as ready positions. Both paths hold the hand at the start for about two
 * seconds, slide it to the end over about one second, jump back and hold, then repeat. DragFinger
 * carries out each step by lerping the hand's anchoredPosition.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SolroTix {
    public class TutorialPanel : Panel {
        private static readonly string findTag;
        /// <summary>
        /// Set in Awake, so the panel that woke most recently is the one Instance returns.
        /// </summary>
        private static TutorialPanel instance;
        public static TutorialPanel Instance => instance;

        [SerializeField]
        private HandImage handImage;

        private Camera mainCamera;

        protected override void Awake() {
            base.Awake();
            instance = this;
        }

        void Start() {
            mainCamera = Camera.main;
        }

        public void ShowDragTutorial(Transform firstPos, Transform endPos) {
            // StopTutorial sets the hand back to its default type.
            handImage.SetType(HandImageType.Dragging);
            StartCoroutine(DragTutorialAnimation(firstPos, endPos));
        }

        private IEnumerator DragTutorialAnimation(Transform first, Transform end) {
            yield return new WaitForSeconds(0.1f);

            // Screen points are taken only once, here, so moving the transforms later does not
            // move the drag being shown.
            Vector3 firstPos =
                mainCamera.WorldToScreenPoint(first.position);

            var endPos =
                mainCamera.WorldToScreenPoint(end.position);

            // This step and the next both lerp from firstPos to itself, which pins the hand at the
            // start for about two seconds in total.
            yield return StartCoroutine(DragFinger(handImage.GetComponent<RectTransform>(), 1.0f, firstPos, firstPos));

            yield return StartCoroutine(
                DragFinger(
                    handImage.GetComponent<RectTransform>(),
                    1.0f,
                    firstPos,
                    firstPos
                )
            );

            while (true) {
                yield return StartCoroutine(
                    DragFinger(
                        handImage.GetComponent<RectTransform>(),
                        1.0f,
                        firstPos,
                        endPos
                    )
                );

                // The hand jumps back to firstPos on this step's first frame and stays there for
                // about a second before the short pause.
                yield return StartCoroutine(
                    DragFinger(
                        handImage.GetComponent<RectTransform>(),
                        1.0f,
                        firstPos,
                        firstPos
                    )
                );

                yield return new WaitForSeconds(0.1f);
            }
        }

        public void ShowDragTutorial(Vector3 firstPos, Vector3 endPos) {
            // Here the hand type is set inside the coroutine. StartCoroutine runs it up to its
            // first wait immediately, so the switch still happens within this call.
            StartCoroutine(DragTutorialAnimation(firstPos, endPos));
        }

        private IEnumerator DragTutorialAnimation(Vector3 firstPos, Vector3 endPos) {
            handImage.SetType(HandImageType.Dragging);
            yield return new WaitForSeconds(0.1f);

            yield return StartCoroutine(DragFinger(handImage.GetComponent<RectTransform>(), 1.0f, firstPos, firstPos));

            yield return StartCoroutine(
                DragFinger(
                    handImage.GetComponent<RectTransform>(),
                    1.0f,
                    firstPos,
                    firstPos
                )
            );

            while (true) {
                yield return StartCoroutine(
                    DragFinger(
                        handImage.GetComponent<RectTransform>(),
                        1.0f,
                        firstPos,
                        endPos
                    )
                );

                yield return StartCoroutine(
                    DragFinger(
                        handImage.GetComponent<RectTransform>(),
                        1.0f,
                        firstPos,
                        firstPos
                    )
                );

                yield return new WaitForSeconds(0.1f);
            }
        }

        private IEnumerator DragFinger(RectTransform rec, float duration, Vector3 firstPos, Vector3 endPos) {
            var t = 0.0f;

            // For duration 1 the loop covers progress from 0 to just under 1; the assignment after
            // the loop places the hand exactly on endPos.
            while (t <= duration) {
                var progress = t / duration;
                var currentPos = Vector3.Lerp(firstPos, endPos, progress);

                rec.anchoredPosition = currentPos;
                t += Time.deltaTime;
                yield return null;
            }

            rec.anchoredPosition = endPos;
        }

        public void StopTutorial() {
            // Stops every coroutine on this panel, including the endless drag loop and any
            // DragFinger step it is waiting on.
            StopAllCoroutines();

            handImage.SetType(HandImageType.Default);
        }
    }
}
