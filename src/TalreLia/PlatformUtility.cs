namespace TalreLia
{
    using System;
    using UnityEngine;

    public static class PlatformUtility
    {
        /// <summary>
        /// get OS version
        /// </summary>
        /// <returns>version</returns>
        public static Version GetOSVersion()
        {
            var os  = SystemInfo.operatingSystem;
            var idx = os.IndexOf(" ");
            if (idx < 0)
            {
                return null;
            }

            var versionString = os.Remove(0, idx + 1);
            var parts = versionString.Split('.');

            if (parts.Length == 1)
            {
                versionString += ".0";
            }

            if (parts.Length == 2)
            {
                versionString += ".0";
            }

            if (parts.Length > 1 && !(parts[0].Length == 2 && parts[1].Length == 2))
            {
                versionString = $"0{versionString}";
            }

            return new Version(versionString);
        }

        /// <summary>
        /// check same version or higher
        /// </summary>
        /// <param name="platform">platform name</param>
        /// <param name="versionString">version string</param>
        /// <returns>result as boolean</returns>
        public static bool IsSameVersionOrHigher(RuntimePlatform platform, string versionString)
        {
            return IsSameVersionOrHigher(platform, new Version(versionString));
        }

        /// <summary>
        /// check same version or higher
        /// </summary>
        /// <param name="platform">platform name</param>
        /// <param name="version">version object</param>
        /// <returns>result as boolean</returns>
        public static bool IsSameVersionOrHigher(RuntimePlatform platform, Version version)
        {
            if (!IsTargetPlatform(platform))
            {
                return false;
            }

            var currentOSVersion = GetOSVersion();

            if (currentOSVersion == null)
            {
                return false;
            }

            return currentOSVersion >= version;
        }

        /// <summary>
        /// check platform
        /// </summary>
        /// <param name="targetPlatform">platform</param>
        public static bool IsTargetPlatform(RuntimePlatform targetPlatform)
        {
#if UNITY_EDITOR
            return UnityEditor.EditorUserBuildSettings.activeBuildTarget == UnityEditor.BuildTarget.Android ?
                targetPlatform == RuntimePlatform.Android : targetPlatform == RuntimePlatform.IPhonePlayer;
#else
            return Application.platform == targetPlatform;
#endif
        }
    }
}
