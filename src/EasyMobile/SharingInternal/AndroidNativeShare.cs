/*
 * Forwards text, link and image sharing to static methods of one Java class, found by name. Each
 * argument is passed in order through AndroidUtil.CallJavaStaticMethod, and the subject defaults
 * to an empty string.
 */
using UnityEngine;

namespace EasyMobile.SharingInternal
{
    internal static class AndroidNativeShare
    {
        private static readonly string ANDROID_JAVA_UTILITY_CLASS = "org.sampledev.androidnativeshare.AndroidNativeShare";

        internal static void ShareTextOrURL(string textOrURL, string subject = "")
        {
            EasyMobile.Internal.AndroidUtil.CallJavaStaticMethod(ANDROID_JAVA_UTILITY_CLASS, "ShareTextOrURL", textOrURL, subject);
        }

        internal static void ShareImage(string imagePath, string message, string subject = "")
        {
            EasyMobile.Internal.AndroidUtil.CallJavaStaticMethod(ANDROID_JAVA_UTILITY_CLASS, "ShareImage", imagePath, message, subject);
        }
    }
}
