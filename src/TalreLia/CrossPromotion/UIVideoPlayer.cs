using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

namespace TalreLia.CrossPromotion
{
    [RequireComponent(typeof(RawImage), typeof(VideoPlayer))]
    public partial class UIVideoPlayer : MonoBehaviour
    {
        private RawImage image;
        private VideoPlayer videoPlayer;
        private WaitForSeconds waitTime = new WaitForSeconds(0.1f);
        private Coroutine currentCoroutine = null;

        void Awake()
        {
            image = GetComponent<RawImage>();
            image.enabled = false;

            videoPlayer = GetComponent<VideoPlayer>();
            videoPlayer.playOnAwake = false;
        }

        private void Start()
        {
#if UNITY_ANDROID && !UNITY_EDITOR
            videoPlayer.source = VideoSource.VideoClip;
#endif
        }

        public void Play()
        {
            SafeCoroutine(PlayVideo());
        }

        public void Play(VideoClip clip, Action onPlayStart = null)
        {
            if (clip != null)
            {
                videoPlayer.clip = clip;
            }

            SafeCoroutine(PlayVideo(onPlayStart));
        }

        public void Stop()
        {
            // Video stop
            videoPlayer.Stop();
            image.enabled = false;
        }

        /// <summary>
        /// One video at a time: the previous playback stops first. Runs only while the object is
        /// active.
        /// </summary>
        private void SafeCoroutine(IEnumerator routine)
        {
            if (currentCoroutine != null) StopCoroutine(currentCoroutine);
            currentCoroutine = gameObject.activeInHierarchy ? StartCoroutine(routine) : null;
        }

        private IEnumerator PlayVideo(Action onPlayStart = null)
        {
            // Video play
            videoPlayer.Play();

            yield return waitTime;

            // Show video image
            image.enabled = true;

            onPlayStart?.Invoke();

            // Loop while image is shown
            while (image.enabled)
            {
                yield return waitTime;
            }
        }
    }
}
