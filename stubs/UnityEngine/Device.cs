// Stand-in for the phone the game runs on: Unity's SystemInfo (a stand-in model without haptic feedback), and the
// phone as the SDK stand-ins see it (StandIn.Device, not Unity API): its region is the one of the process's
// culture (LANG), as a phone's follows its settings; its advertising id is made from its data folder, so it stays
// the same from one start to the next. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => "standin-device";
        public static string deviceModel => "StandIn";
        public static string operatingSystem => Environment.OSVersion.ToString();
        public static bool supportsVibration => false;
    }
}

namespace StandIn
{
    public static class Device
    {
        /// <summary>The EU, the other EEA countries and the United Kingdom.</summary>
        private static readonly HashSet<string> GdprRegions = new HashSet<string>
        {
            "AT", "BE", "BG", "HR", "CY", "CZ", "DK", "EE", "FI", "FR", "DE", "GR", "HU", "IE", "IT", "LV", "LT", "LU",
            "MT", "NL", "PL", "PT", "RO", "SK", "SI", "ES", "SE", "GB", "IS", "LI", "NO",
        };

        public static bool IsInGdprRegion => GdprRegions.Contains(RegionInfo.CurrentRegion.TwoLetterISORegionName);

        public static string AdvertisingId =>
            new Guid(MD5.HashData(Encoding.UTF8.GetBytes(UnityEngine.Application.persistentDataPath))).ToString();
    }
}
