/*
 * Keeps a list of cross-promotion ad settings copied from a serialized preset and hands them to
 * callers, either at random or in turn while skipping any setting whose app identifier equals this
 * app's own. Init fills the list that every getter reads, records a platform string for Android or
 * iPhone, and asks Unity for the advertising identifier, which arrives later through a callback. A
 * separate dictionary holds availability results that callers report through SetAvailability;
 * ApparentlyAvailable reads it, but the in-turn selection does not. The static members all go
 * through the shared Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TalreLia.CrossPromotion
{
    public partial class CrossPromotionAdManager : SettingsObject<CrossPromotionAdManager>, IInitializable
    {
        /// <summary>
        /// Init copies these settings into a new list, so the working list and the preset's
        /// collection are separate objects.
        /// </summary>
        [SerializeField] private CrossPromotionAdSettings presetCrossPromotionAdSettings = default;

        public string AdvertisingId { get; private set; }
        /// <summary>
        /// Stays null on platforms other than Android and iPhone, because LoadPlatform sets it only
        /// for those two.
        /// </summary>
        public string PlatformString { get; private set; }

        private List<CrossPromotionAdSetting> availableCrossPromotionAdSettings = new List<CrossPromotionAdSetting>();
        /// <summary>
        /// Index of the setting last handed out in turn; selection starts one past it, so with
        /// three settings the first call returns index 1 when that entry is not this app.
        /// </summary>
        private int currentCrossPromotionAdIndex = 0;
        private UnityEngine.Coroutine loadAdIdCoroutine;
        /// <summary>
        /// Keyed by setting; a repeated report for the same setting overwrites the earlier one, and
        /// a setting never reported reads as null, which ApparentlyAvailable counts as available.
        /// </summary>
        [NonSerialized] private Dictionary<CrossPromotionAdSetting, bool> availabilities = new Dictionary<CrossPromotionAdSetting, bool>();

        /// <summary>
        /// Debug builds show an ad even when none is available.
        /// </summary>
        public static bool AllowDebug => Debug.isDebugBuild;

        /// <summary>
        /// True while some ad has not been found unavailable.
        /// </summary>
        public static bool ApparentlyAvailable => Instance.availableCrossPromotionAdSettings.Exists(s => GetAvailability(s) != false);

        public static IEnumerator GetRandomSetting(Action<CrossPromotionAdSetting> onGet)
        {
            List<CrossPromotionAdSetting> settings = Instance.availableCrossPromotionAdSettings;
            // Random.Range with int bounds excludes the upper bound, so any index from 0 to Count
            // - 1 can be picked.
            onGet(settings[UnityEngine.Random.Range(0, settings.Count)]);
            yield break;
        }

        /// <summary>
        /// Gives the next ad in turn, or null when none is available.
        /// </summary>
        public static IEnumerator GetAvailableSetting(Action<CrossPromotionAdSetting> onGet)
        {
            onGet(Instance.GetNextAvailableCrossPromotionAdSetting());
            yield break;
        }

        public static void SetAvailability(CrossPromotionAdSetting setting, bool available)
        {
            Instance.availabilities[setting] = available;
        }

        /// <summary>
        /// Null until the setting has been checked.
        /// </summary>
        public static bool? GetAvailability(CrossPromotionAdSetting setting)
        {
            return Instance.availabilities.TryGetValue(setting, out bool available) ? available : (bool?)null;
        }

        public void Init()
        {
            // LoadData fills the list that GetRandomSetting, GetAvailableSetting and
            // ApparentlyAvailable read.
            LoadData();

            LoadAdID();
        }

        private void LoadData()
        {
            availableCrossPromotionAdSettings = new List<CrossPromotionAdSetting>(presetCrossPromotionAdSettings.settings);
            LoadDeviceInformation();
        }

        private void LoadDeviceInformation()
        {
            LoadPlatform();

        }

        private void LoadPlatform()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    PlatformString = "android_app";
                    break;
                case RuntimePlatform.IPhonePlayer:
                    PlatformString = "ios_app";
                    break;
            }
        }
        
        private void LoadAdID()
        {
            // Only the identifier is kept; the tracking flag and error are dropped, and
            // AdvertisingId stays null until this callback runs.
            Application.RequestAdvertisingIdentifierAsync((id, trackingEnabled, error) => AdvertisingId = id);
        }

        public CrossPromotionAdSetting GetNextAvailableCrossPromotionAdSetting()
        {
            var settingCount = availableCrossPromotionAdSettings.Count;
            if (settingCount == 0)
            {
                return null;
            }

            int settingIndex = currentCrossPromotionAdIndex;
            int checkedCount = 0;
            do
            {
                // Stops once every setting has been tried, so a list holding only this app's own
                // setting yields null instead of looping forever.
                if (checkedCount++ >= settingCount)
                {
                    return null;
                }

                // Wraps around: with three settings and current index 2 the next check is index 0,
                // and with a single setting the index stays 0.
                settingIndex = (settingIndex + 1) % settingCount;
            }
            while (IsInstalled(availableCrossPromotionAdSettings[settingIndex]) == true);

            // Stored so the next call resumes after this setting.
            currentCrossPromotionAdIndex = settingIndex;
            return availableCrossPromotionAdSettings[settingIndex];
        }

        /// <summary>
        /// Other apps can only be asked through the device; this app is known to be installed.
        /// </summary>
        private bool IsInstalled(CrossPromotionAdSetting setting)
        {
            // Only this app's own identifier is treated as installed.
            return setting.AppIdentifier == Application.identifier;
        }
    }

}
