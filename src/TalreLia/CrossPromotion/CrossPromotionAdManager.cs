using System.Collections.Generic;
using UnityEngine;

namespace TalreLia.CrossPromotion
{
    public partial class CrossPromotionAdManager : SettingsObject<CrossPromotionAdManager>, IInitializable
    {
        [SerializeField] private CrossPromotionAdSettings presetCrossPromotionAdSettings = default;

        public string AdvertisingId { get; private set; }
        public string PlatformString { get; private set; }

        private List<CrossPromotionAdSetting> availableCrossPromotionAdSettings = new List<CrossPromotionAdSetting>();
        private int currentCrossPromotionAdIndex = 0;
        private UnityEngine.Coroutine loadAdIdCoroutine;

        public void Init()
        {
            LoadData();

            LoadAdID();
        }

        private void LoadData()
        {
            LoadDeviceInformation();
        }

        private void LoadDeviceInformation()
        {
            LoadPlatform();

        }

        private void LoadPlatform()
        {
            // Platforms other than Android and iOS leave PlatformString null.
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
            // The id is assigned asynchronously, so AdvertisingId stays null until the callback
            // runs; the tracking flag and error are ignored.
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
            // Starts from the entry after the current index and wraps round, checking each entry
            // at most once; returns null when every entry is installed.
            do
            {
                if (checkedCount++ >= settingCount)
                {
                    return null;
                }

                // The current index itself is checked last, after a full cycle.
                settingIndex = (settingIndex + 1) % settingCount;
            }
            while (IsInstalled(availableCrossPromotionAdSettings[settingIndex]) == true);

            return availableCrossPromotionAdSettings[settingIndex];
        }
    }

}
