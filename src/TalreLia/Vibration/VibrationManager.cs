/*
 * Keeps a saved on/off switch for vibration plus inspector toggles for each vibration type.
 * Vibrate calls Handheld.Vibrate only when the switch, the type's toggle and device support all
 * allow it. Init must run first because it creates the key-value store that SetEnable writes to.
 * Init then applies the default, loads the saved switch into Enable and removes the
 * "Plugins.Haptic.Enable" entry if present.
 */
using System;
using TalreLia.Storages;
using UnityEngine;

namespace TalreLia.Vibration
{
    public class VibrationManager : SettingsObject<VibrationManager>, IInitializable
    {
        /// <summary>
        /// Each value maps to one inspector toggle in IsSetType; UnityVibrate shares the
        /// impactLight toggle.
        /// </summary>
        public enum VibrationType
        {
            SelectionChange,
            ImpactLight,
            ImpactMedium,
            ImpactHeavy,
            NotificationSuccess,
            NotificationWarning,
            NotificationFailure,
            UnityVibrate,
        }

        private const string VibrationKey = "Vibration";

        /// <summary>
        /// Set only through SetEnable, which also writes the value to the store.
        /// </summary>
        public bool Enable { get; private set; }

        /// <summary>
        /// The saved switch: the store "Vibration" in the folder "Settings".
        /// </summary>
        [NonSerialized]
        private KeyValueStore data;

        [SerializeField]
        private bool enableDefault;

        [Space]
        [SerializeField]
        private bool selectionChange;

        [SerializeField]
        private bool impactLight;

        [SerializeField]
        private bool impactMedium;

        [SerializeField]
        private bool impactHeavy;

        [SerializeField]
        private bool notificationSuccess;

        [SerializeField]
        private bool notificationWarning;

        [SerializeField]
        private bool notificationFailure;

        [Space]
        [SerializeField]
        private bool isNewAndroidVibrator;
        [Space]
        [SerializeField]
        private bool isVibratingOnNonSupportedHapticFeedback;

        private const long DurationForSelectionChange = 15;
        private const long DurationForImpactLight = 20;
        private const long DurationForImpactMedium = 30;
        private const long DurationForImpactHeavy = 40;

        private static readonly long[] PatternForNotificationSuccess = new long[] { 0L, 20L, 60L, 30L };
        private static readonly long[] PatternForNotificationWarning = new long[] { 0L, 30L, 50L, 40L, 60L, 50L };
        private static readonly long[] PatternForNotificationFailure = new long[] { 0L, 40L, 40L, 30L, 30L, 40L, 30L, 50L };

        public void SetEnable(bool enable)
        {
            Enable = enable;
            // Saves immediately, so calling this before Init has created the store fails.
            TrySave(VibrationKey, enable);
        }

        public static bool IsSupported()
        {
            return SystemInfo.supportsVibration;
        }

        private void TrySave(string key, object value)
        {
            // Every change is written out at once, rather than batched.
            data.Set(key, value).Save();
        }

        public void Init()
        {
            // The flag stays true only if it was set in the inspector and the device lacks
            // vibration support. On a supported device it always ends up false.
            isVibratingOnNonSupportedHapticFeedback &= !IsSupported();
            data = KeyValueStoreRepositories.CreateJsonFileRepository("Settings").CreateNewInstance(VibrationKey);

            // The default is written only when no value was saved yet, so a saved false survives.
            if (enableDefault && !data.Has(VibrationKey))
            {
                TrySave(VibrationKey, true);
            }
            // Going through SetEnable also writes the loaded value back to the store.
            SetEnable(data.Get<bool>(VibrationKey));

            if (data.Has("Plugins.Haptic.Enable"))
            {
                data.Delete("Plugins.Haptic.Enable");
            }
        }

        public bool Vibrate(VibrationType type)
        {
            // Both the saved switch and the toggle for this type must be on.
            if (!Enable || !IsSetType(type))
            {
                return false;
            }

            // Without haptic feedback the device vibrates plainly, when set to.
            if (!IsSupported() && !isVibratingOnNonSupportedHapticFeedback)
            {
                return false;
            }

            // Every enabled type ends in the same plain vibration.
            Handheld.Vibrate();
            return true;
        }

        private bool IsSetType(VibrationType type)
        {
            switch (type)
            {
                case VibrationType.SelectionChange:
                    return selectionChange;

                case VibrationType.ImpactLight:
                    return impactLight;

                case VibrationType.ImpactMedium:
                    return impactMedium;

                case VibrationType.ImpactHeavy:
                    return impactHeavy;

                case VibrationType.NotificationSuccess:
                    return notificationSuccess;

                case VibrationType.NotificationWarning:
                    return notificationWarning;

                case VibrationType.NotificationFailure:
                    return notificationFailure;

                case VibrationType.UnityVibrate:
                    return impactLight;
            }

            // Values outside the enum count as not enabled.
            return false;
        }
    }
}
