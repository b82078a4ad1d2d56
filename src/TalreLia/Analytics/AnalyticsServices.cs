using System;
using System.Collections.Generic;
using Facebook.Unity;
using Firebase.Analytics;
using TalreLia.Ads;
using TalreLia.Store.Purchase;
using TalreLia.User;
using UnityEngine;
using Firebase;
using Firebase.Extensions;
using AdRevenue = TalreLia.Ads.AdRevenue;

namespace TalreLia.Analytics
{
    /// <summary>
    /// Used as a settings object for Analytics.
    /// </summary>
    /// <inheritdoc />
    public class AnalyticsServices : SettingsObject<AnalyticsServices>, IInitializable
    {
        public const string DemoBundleId = "com.torravan.demo";
        private string userId;
        const string TenjinAPIKey = "YOUR_TENJIN_API_KEY";
        static readonly TimeSpan IntervalToTreatAsPause;
        const string CampaignIdPropertyName = "campaign_id";
        const string IsFirstSessionPropertyName = "is_first_session";
        const string AdNetworkPropertyName = "ad_network";
        const string AdNetworkPropertyOrganicValue = "organic";
        const string AdvertisingIdPropertyName = "advertising_id";
        const string DeferredDeepLinkUrlPropertyName = "deferred_deeplink_url";
        const string FirstOpenPropertyName = "custom_first_open_time";

        [SerializeField] string adjustAppToken;
        const string DemoAdjustAppToken = "YOUR_DEMO_ADJUST_APP_TOKEN";

        bool isFirebaseAnalyticsIniting;

        public const string DemoFacebookAppId = "YOUR_DEMO_FACEBOOK_APP_ID";

        public static bool IsDemoBundleId()
        {
            return Application.identifier == DemoBundleId;
        }

        public static bool IsChinaBundleId()
        {
            return Application.identifier == "com.ralmevel.grumpyvikings";
        }

        #region Initialization.

        /// <summary>
        /// Starts Adjust, Firebase and Facebook, then lets AnalyticsManager send.
        /// </summary>
        public void Init()
        {
            FirebaseAdapter.Instance.InitEvent += () => IsFirebaseAnalyticsInited = true;
            InitAdjust(true);
            InitFirebaseAnalytics(true);
            InitFacebookAnalytics(true);
            AnalyticsManager.Instance.Activate(true);
        }

        public bool IsInited => IsAdjustInited && IsFirebaseAnalyticsInited;

        #endregion

        public string UserId
        {
            get => userId;
            set
            {
                userId = value;
                FacebookAdapter.Instance.SetUserId(userId);
                SetUnityAnalyticsUserId(userId);
                SetFirebaseAnalyticsUserId(userId);
            }
        }

        public void SendPurchaseEvent(Product product)
        {
            AnalyticsManager.Instance.SendPurchaseEvent(product);
        }

        public void SendAdRevenueEvent(AdRevenue revenue)
        {
            AnalyticsManager.Instance.SendAdRevenueEvent(revenue);
            SendAdRevenueEventToFirebase(revenue);
        }

        public bool UpdateConversionValue(ConversionValueType type, int value)
        {
            AdjustService.UpdateConversionValue(value);
            return AnalyticsManager.Instance.SendEvent(DefaultEventKeys.ConversionValueEventKey, value, type.ToString());
        }

        public AdjustObject AdjustService
        {
            get { return AdjustObject.Instance; }
        }

        public bool IsAdjustInited { get; private set; }

        public void InitAdjust(bool active)
        {
            AdjustService.Init(IsDemoBundleId() ? DemoAdjustAppToken : adjustAppToken);
            AdjustService.SetEnabled(active);
            IsAdjustInited = true;
        }

        public bool IsFirebaseAnalyticsInited { get; private set; }

        public void InitFirebaseAnalytics(bool active) => FirebaseAdapter.Instance.EnableAnalytics(active);

        public void DoAfterFirebaseInited(Action task)
        {
            DoAfterFirebaseInited(_ => task?.Invoke(), float.MaxValue);
        }

        public void DoAfterFirebaseInited(Action<bool> task, float timeout)
        {
            Timer timeoutTimer = null;
            Action handlerCallback = null;
            Action<bool> handler = inited =>
            {
                timeoutTimer?.Dispose();
                FirebaseAdapter.Instance.InitEvent -= handlerCallback;
                task(inited);
            };

            handlerCallback = () => handler(true);

            timeoutTimer = Timer.Register(timeout, () => handler(false));
            FirebaseAdapter.Instance.InitEvent += handlerCallback;
            if (IsFirebaseAnalyticsInited) handlerCallback();
        }

        void SetFirebaseAnalyticsUserId(string userId)
        {
            if (userId != null)
                DoAfterFirebaseInited(() => FirebaseAnalytics.SetUserId(userId));
        }

        void SetFirebaseFirstOpenProperty()
        {
            var time = DateTime.UtcNow.ToString("o");

            DoAfterFirebaseInited(() => FirebaseAnalytics.SetUserProperty(FirstOpenPropertyName, time));
        }

        void SetFirebaseUserProperty(string property, string value)
        {
            if (IsFirebaseAnalyticsInited)
                FirebaseAnalytics.SetUserProperty(property, value);
            else
                DoAfterFirebaseInited(() => FirebaseAnalytics.SetUserProperty(property, value));
        }

        public void SetFirebaseUserPropertyAdNetwork(string name)
        {
            SetFirebaseUserProperty(AdNetworkPropertyName, name);
        }

        void SendAdRevenueEventToFirebase(Ads.AdRevenue revenue)
        {
            var network = Enum.GetName(typeof(Ads.AdRevenueNetworkId), revenue.NetworkId);

            var parameters = new Dictionary<string, object>
            {
                {FirebaseAnalytics.ParameterCurrency, revenue.CurrencyCode},
                {FirebaseAnalytics.ParameterValue, revenue.Revenue},
                {FirebaseAnalytics.ParameterLevel, LevelProgress.CurrentLevel.NumberInBundle},
                {FirebaseAnalytics.ParameterLevelName, LevelProgress.CurrentLevel.Id},
                {FirebaseAnalytics.ParameterAdUnitName, revenue.AdUnitIdentifier},
                {FirebaseAnalytics.ParameterAdFormat, revenue.AdFormatName},
                {FirebaseAnalytics.ParameterAdPlatform, AdNetworkPropertyOrganicValue},
                {"ad_placement", network},
            };

            FacebookAdapter.Instance.SendAdRevenueEvent(revenue);
            FirebaseAdapter.Instance.SendEvent(FirebaseAnalytics.EventAdImpression, parameters);
        }

        public void SetFirebaseUserPropertyFirstInstallVersion(string version)
        {
            DoAfterFirebaseInited(() => FirebaseAnalytics.SetUserProperty("first_install_version", version));
        }

        public bool IsFacebookAnalyticsInited => FacebookAdapter.Instance.Initialized;

        public bool IsValidFacebookSettings()
        {
            return FB.IsInitialized;
        }

        public void InitFacebookAnalytics(bool active)
        {
            FB.Init(() => FacebookAdapter.Instance.InitializeFacebook());
            FacebookAdapter.Instance.Activate(active);
        }

        void SetUnityAnalyticsUserId(string userId)
        {
        }

        public bool IsValid()
        {
            return IsInited && IsAdjustInited && IsFacebookAnalyticsInited && IsFirebaseAnalyticsInited;
        }

        [ContextMenu("Set Demo Settings")]
        void SetDemoSettings()
        {
#if UNITY_ANDROID
            adjustAppToken = "YOUR_ANDROID_DEMO_ADJUST_APP_TOKEN";
#elif UNITY_IOS
            FacebookAdapter.Instance.appId = DemoFacebookAppId;
            FacebookAdapter.Instance.appLinkURL = "YOUR_FACEBOOK_APP_LINK_URL";
            adjustAppToken = DemoAdjustAppToken;
#endif
        }

        [ContextMenu("Clear Settings")]
        void ClearSettings()
        {
#if UNITY_ANDROID
            adjustAppToken = string.Empty;
#elif UNITY_IOS
            FacebookAdapter.Instance.appId = string.Empty;
            FacebookAdapter.Instance.appLinkURL = string.Empty;
            adjustAppToken = string.Empty;
#endif
        }
    }
}
