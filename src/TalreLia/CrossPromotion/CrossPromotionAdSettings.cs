/*
 * Asset that lists cross-promotion ads; each entry holds an app title, identifier, video clip and
 * tracking type, plus click and impression links for Tenjin, one pair per platform, and for
 * Adjust. Computed properties give the display name, the ad network name and the impression link,
 * chosen by tracking type and then by platform.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;

namespace TalreLia.CrossPromotion
{
    [CreateAssetMenu(menuName = "TalreLia/CrossPromotion/CrossPromotionAdSettings")]
    public class CrossPromotionAdSettings : ScriptableObject
    {
        public List<CrossPromotionAdSetting> settings;
    }
    [Serializable]
    public class CrossPromotionAdSetting
    {
        public string AppTitleText;
        public string AppIdentifier;
        public VideoClip VideoClip;
        public TrackingTypeEnum TrackingType;

        [Header("Tenjin用")] public string IOSClickLink;
        public string IOSImpressionLink;
        public string AndroidClickLink;
        /// <summary>
        /// Any platform other than the iPhone player, the editor included, gets the Android
        /// impression link under Tenjin.
        /// </summary>
        public string AndroidImpressionLink;

        [Header("Adjust用")] public string AdjustClickLink;
        public string AdjustImpressionLink;

        public string displayName => AppTitleText;
        /// <summary>
        /// This is the enum member name, so Adjust gives "Adjust".
        /// </summary>
        public string adNetworkName => TrackingType.ToString();

        /// <summary>
        /// Adjust has one link; Tenjin has one per platform.
        /// </summary>
        public string impressionLink => TrackingType == TrackingTypeEnum.Adjust ? AdjustImpressionLink
            : Application.platform == RuntimePlatform.IPhonePlayer ? IOSImpressionLink : AndroidImpressionLink;

        public enum TrackingTypeEnum
        {
            Tenjin,
            Adjust
        }
    }
}
