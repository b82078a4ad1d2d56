using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace TalreLia.Consent
{
    /// <summary>
    /// Region checks use the device's current region as a two-letter ISO code, matched exactly
    /// against fixed sets.
    /// </summary>
    public static class SensitiveResion
    {
        /// <summary>
        /// A region listed here is treated as privacy-sensitive independently of the other set.
        /// </summary>
        private static readonly HashSet<string> PrivacySensitiveRegions = new HashSet<string>()
        {
            "JP",
        };

        /// <summary>
        /// The EU member states plus the United Kingdom, Iceland, Liechtenstein and Norway.
        /// </summary>
        private static readonly HashSet<string> GoogleSensitiveRegions = new HashSet<string>()
        {
            "AT",	// Austria
		    "BE",	// Belgium
            "BG",	// Bulgaria
            "HR",	// Croatia
            "CY",	// Cyprus
            "CZ",	// Czech Republic
            "DK",   // Denmark
            "EE",   // Estonia
            "FI",   // Finland
            "FR",   // France
            "DE",   // Germany
            "GR",   // Greece
            "HU",   // Hungary
            "IE",   // Ireland
            "IT",   // Italy
            "LV",   // Latvia
            "LT",   // Lithuania
            "LU",   // Luxembourg
            "MT",   // Malta
            "NL",   // Netherlands
            "PL",   // Poland
            "PT",   // Portugal
            "RO",   // Romania
            "SK",   // Slovakia
            "SI",   // Slovenia
            "ES",   // Spain
            "SE",   // Sweden
		    "GB",	// United Kingdom

            "IS",   // Iceland
            "LI",   // Liechtenstein
            "NO",   // Norway
        };

        public static bool IsInPrivacySensitiveRegion()
        {
            // Depends on the OS region setting rather than location; a code missing from the set
            // yields false.
            return PrivacySensitiveRegions.Contains(RegionInfo.CurrentRegion.TwoLetterISORegionName);
        }

        public static bool IsInGoogleSensitiveRegion()
        {
            // Codes in the set are uppercase, so only an uppercase region name matches.
            return GoogleSensitiveRegions.Contains(RegionInfo.CurrentRegion.TwoLetterISORegionName);
        }
    }
}
