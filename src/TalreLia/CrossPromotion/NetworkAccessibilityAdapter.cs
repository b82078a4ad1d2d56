using System;
using System.Collections;
using UnityEngine;

namespace TalreLia.CrossPromotion
{
    /// <summary>
    /// Decides whether an ad's tracking can be reached. The pings' responses are not read, so an ad is
    /// accessible when it has a tracking link that was pinged.
    /// </summary>
    public static class NetworkAccessibilityAdapter
    {
        public static IEnumerator CheckAccessibility(CrossPromotionAdSetting setting, Func<IEnumerator> request, Action<bool> onResult)
        {
            bool accessible = !string.IsNullOrEmpty(setting.impressionLink);
            if (accessible) yield return request();
            onResult(accessible);
        }

        /// <summary>
        /// Waits for the setting's first check, then confirms it or fails.
        /// </summary>
        public static IEnumerator CheckAccessibility(CrossPromotionAdSetting setting, Action onConfirmedAction, Action onFailed)
        {
            yield return new WaitWhile(() => CrossPromotionAdManager.GetAvailability(setting) == null);
            if (CrossPromotionAdManager.GetAvailability(setting) == true) onConfirmedAction();
            else onFailed();
        }
    }
}
