/*
 * Plays a cross-promotion video ad in a UI panel whose visibility is set through its CanvasGroup.
 * Play hides the panel, then asks CrossPromotionAdManager for a setting. In debug mode a random
 * one is shown at once; otherwise one is shown only when the manager reports availability and
 * returns a setting. The normal path also sends tracking GET requests to the setting's impression
 * link before and after the video starts, and either path points the button at that link with
 * click parameters added. Child components are found lazily and cached.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace TalreLia.CrossPromotion
{
    public partial class CrossPromotionAdPlayer : MonoBehaviour
    {
        /// <summary>
        /// Filled on first use by the properties below. GetComponentInChildren also searches this
        /// object itself and returns the first match, so a panel with several Text components gets
        /// the first one as its title.
        /// </summary>
        private Button _crossPromotionAdButton;
        private UIVideoPlayer _uiVideoPlayer;
        private Text _adTitle;
        private CanvasGroup _canvasGroup;
        [SerializeField] private bool playOnStart;

        private Button crossPromotionAdButton
        {
            get
            {
                if (_crossPromotionAdButton == null)
                {
                    _crossPromotionAdButton = GetComponentInChildren<Button>();
                }
                return _crossPromotionAdButton;
            }
        }

        private UIVideoPlayer uiVideoPlayer
        {
            get
            {
                if (_uiVideoPlayer == null)
                {
                    _uiVideoPlayer = GetComponentInChildren<UIVideoPlayer>();
                }
                return _uiVideoPlayer;
            }
        }

        private Text adTitle
        {
            get
            {
                if (_adTitle == null)
                {
                    _adTitle = GetComponentInChildren<Text>();
                }
                return _adTitle;
            }
        }

        private CanvasGroup canvasGroup
        {
            get
            {
                if (_canvasGroup == null)
                {
                    _canvasGroup = GetComponent<CanvasGroup>();
                }
                return _canvasGroup;
            }
        }

        private void Start()
        {
            if (playOnStart == true)
                Play();
        }

        public void Play()
        {
            // Hiding first keeps a previous ad from showing while the next setting is fetched.
            Hide();

            // Dev option: Show even if not available
            if (CrossPromotionAdManager.AllowDebug == true)
            {
                Show();

                // The debug path skips the availability check and sends no tracking requests.
                SafeCoroutine(CrossPromotionAdManager.GetRandomSetting(setting =>
                {
                    adTitle.text = setting.displayName;

                    uiVideoPlayer.Play(setting.VideoClip, () =>
                    {
                        if (CrossPromotionAdManager.ApparentlyAvailable == false)
                        {
                            Hide();
                        }
                    });

                    var clickLinkWithParameter = AddLinkParameters(setting.impressionLink, setting);
                    // The listener of an earlier Play goes, so a click opens only this ad's link.
                    crossPromotionAdButton.onClick.RemoveAllListeners();
                    crossPromotionAdButton.onClick.AddListener(() =>
                    {
                        Application.OpenURL(clickLinkWithParameter);
                    });
                }));

                return;
            }

            // Check apparent availability
            if (CrossPromotionAdManager.ApparentlyAvailable == false)
            {
                Hide();
                return;
            }

            SafeCoroutine(CrossPromotionAdManager.GetAvailableSetting(setting =>
            {
                // A null setting means none is available, so the panel stays hidden.
                if (setting == null)
                {
                    Hide();
                }
                else
                {
                    Show();
                    adTitle.text = setting.displayName;

                    // Sends the play_request hit through CheckAccessibility and hands its result
                    // to SetAvailability for this setting.
                    SafeCoroutine(
                        NetworkAccessibilityAdapter.CheckAccessibility(setting,
                            () => GetRequest(setting.impressionLink + "&v=play_request"),
                            (result) => CrossPromotionAdManager.SetAvailability(setting, result)
                        )
                    );

                    uiVideoPlayer.Play(setting.VideoClip, () =>
                    {
                        // Once the video starts, a second check either sends the play_success hit
                        // or hides the panel.
                        SafeCoroutine(
                            NetworkAccessibilityAdapter.CheckAccessibility(setting,
                                onConfirmedAction: () => SafeCoroutine(GetRequest(setting.impressionLink + "&v=play_success")),
                                onFailed: () => Hide()
                            )
                        );
                    });

                    var clickLinkWithParameter = AddLinkParameters(setting.impressionLink, setting);
                    crossPromotionAdButton.onClick.RemoveAllListeners();
                    crossPromotionAdButton.onClick.AddListener(() =>
                    {
                        Application.OpenURL(clickLinkWithParameter);
                    });
                }
            }));
        }

        /// <summary>
        /// For link L, network N and analytics category C the result is
        /// L&amp;gdid=0&amp;v=click&amp;source=unity_C&amp;advertising_id=0&amp;game_id=0&amp;ad_network=N&amp;advertisingid=0&amp;gameid=0.
        /// </summary>
        private string AddLinkParameters(string link, CrossPromotionAdSetting setting)
        {
            string clickLinkWithParameter = link;
            clickLinkWithParameter += "&gdid={0}&v=click";

            string appId = "0";
            string advId = "0";
            string gameBundleId = "0";
            string adNetwork = setting.adNetworkName;
            string source = "unity_" + QUAVABEX.API.AnalyticsSender.Instance.Category;

            clickLinkWithParameter += ("&source=" + source);

            // Replace changes every "{0}" in the string so far, including any in the link or
            // source.
            clickLinkWithParameter = clickLinkWithParameter.Replace("{0}", appId);
            clickLinkWithParameter += ("&advertising_id=" + advId);
            clickLinkWithParameter += ("&game_id=" + gameBundleId);
            clickLinkWithParameter += ("&ad_network=" + adNetwork);

            // Add old url paramter for backward antity
            clickLinkWithParameter += ("&" + "advertisingid=" + advId);
            clickLinkWithParameter += ("&" + "gameid=" + gameBundleId);

            return clickLinkWithParameter;
        }

        public void Show()
        {
            canvasGroup.alpha = 1;
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;
        }

        /// <summary>
        /// Only hides the panel and blocks input; the object stays active and a playing video is
        /// not stopped.
        /// </summary>
        public void Hide()
        {
            canvasGroup.alpha = 0;
            canvasGroup.interactable = false;
            canvasGroup.blocksRaycasts = false;
        }

        /// <summary>
        /// Starts the routine only while the object is active, as a coroutine cannot run otherwise.
        /// </summary>
        private void SafeCoroutine(IEnumerator routine)
        {
            if (gameObject.activeInHierarchy) StartCoroutine(routine);
        }

        private IEnumerator GetRequest(string uri)
        {
            // The response is never read; using disposes the request after it completes.
            using (UnityWebRequest webRequest = UnityWebRequest.Get(uri))
            {
                // Request and wait for the desired page.
                yield return webRequest.SendWebRequest();
            }
        }
    }
}
