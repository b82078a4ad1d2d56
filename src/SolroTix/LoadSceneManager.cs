/*
 * Changes scenes either directly or behind a full-screen image that fades to a colour, loads the
 * scene, then fades back to transparent. Faded transitions chain through one Fade coroutine at a
 * time, held in fadeCoroutine: the fade-in's end callback loads the scene and starts the fade-out.
 * A faded request made while a fade is running is dropped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace SolroTix {
    public class LoadSceneManager : SingletonMonobehaviour<LoadSceneManager> {
        [SerializeField]
        private Image panel;
        /// <summary>
        /// Handle of the running fade, or null when no fade is in progress; a new faded transition
        /// can start only while it is null.
        /// </summary>
        private Coroutine fadeCoroutine;

        //通常のシーン遷移
        public void LoadScene(string loadSceneName, LoadSceneMode mode = LoadSceneMode.Single) {
            SceneManager.LoadScene(loadSceneName, mode);
        }

        public AsyncOperation LoadSceneAsync(string loadSceneName, LoadSceneMode mode = LoadSceneMode.Single) {
            return SceneManager.LoadSceneAsync(loadSceneName, mode);
        }

        //fadeOutを使用したシーン遷移

        public void LoadScene(string loadSceneName, Color fadeColor, float duration = 1.0f) {
            if (fadeCoroutine == null) {
                // The fade starts from the panel's current colour, so it continues from wherever
                // the panel was left. Passing true keeps the panel covering the screen after the
                // callback.
                fadeCoroutine = StartCoroutine(Fade(panel.color, fadeColor, duration,
                    () => {
                        SceneManager.LoadScene(loadSceneName);
                        FadeOut(duration, fadeColor);
                    }, true));
            }
        }

        public void LoadSceneAsync(string loadSceneName, Color fadeColor, Action<float> loading, float duration = 1.0f) {
            if (fadeCoroutine == null) {
                fadeCoroutine = StartCoroutine(Fade(panel.color, fadeColor, duration, () => {
                    StartCoroutine(LoadAndFadeOut());

                    IEnumerator LoadAndFadeOut() {
                        var asyncOperation = SceneManager.LoadSceneAsync(loadSceneName);
                        while (!asyncOperation.isDone) {
                            // Reports the load's progress once per frame until the load is done;
                            // the callback is optional.
                            loading?.Invoke(asyncOperation.progress);
                            yield return null;
                        }

                        FadeOut(duration, fadeColor);
                    }
                }, true));
            }
        }

        //フェード表記を徐々に行っていくコルーチン
        private IEnumerator Fade(Color startColor, Color endColor, float duration = 1.0f,
            Action endCallback = default, bool finishedPanelActive = false) {
            //次のシーンを表示するフェードパネルを有効にしておく
            panel.gameObject.SetActive(true);

            var t = 0f;

            // For duration 1 at 60 frames a second the loop runs about 61 frames. The line after
            // it snaps to the exact end colour, because t rarely lands on duration.
            while (t <= duration) {
                //フェード表記の経過時間によって更新度を変化させる
                var progress = t / duration;
                panel.color = Color.Lerp(startColor, endColor, progress);
                t += Time.deltaTime;
                yield return null;
            }

            panel.color = endColor;

            // Cleared before the callback, so a fade that the callback starts keeps its handle.
            fadeCoroutine = null;

            endCallback?.Invoke();

            // Runs after the callback, so it settles the panel's visibility for this fade.
            panel.gameObject.SetActive(finishedPanelActive);
        }

        private void FadeIn(float duration, Color fadeColor, Action endCallback = default) {
            if (fadeCoroutine != null) {
                StopCoroutine(fadeCoroutine);
            }

            fadeCoroutine = StartCoroutine(Fade(new Color(fadeColor.r, fadeColor.g, fadeColor.b, 0), fadeColor, duration, endCallback));
        }

        private void FadeOut(float duration, Color fadeColor, Action endCallback = default) {
            if (fadeCoroutine != null) {
                StopCoroutine(fadeCoroutine);
            }

            // Fades from the opaque colour to the same RGB with alpha 0, then hides the panel
            // before the caller's callback runs.
            fadeCoroutine = StartCoroutine(Fade(fadeColor, new Color(fadeColor.r, fadeColor.g, fadeColor.b, 0), duration,
                () => {
                    panel.gameObject.SetActive(false);

                    endCallback?.Invoke();
                }));
        }
    }
}
