/*
 * Converts between dp and pixels using fixed metrics for a 750 by 1334 screen rather than the real
 * display. A lazy Init fills the cached values once, and every property and conversion calls it
 * first. DpToPx and PxToDp use the same Density and factor 120, so each one reverses the other.
 */
using UnityEngine;

namespace TalreLia.UI
{
    public static class DisplayMetricsUtil
    {
        private const float Diff = 0.5f;
        private static bool inited = false;
        private static float density;
        private static int heightPixel;
        private static int widthPixels;

        private static void Init()
        {
            if (inited)
            {
                return;
            }

            // 750 * 0.5 / 4.7 gives about 79.79; the same constants are used whatever the device
            // screen is.
            density = 750 * Diff / 4.7f;
            heightPixel = 1334;
            widthPixels = 750;

            inited = true;
        }

        public static float Density
        {
            get
            {
                Init();
                return density;
            }
        }

        public static int HeightPixel
        {
            get
            {
                Init();
                return heightPixel;
            }
        }

        public static int WidthPixels
        {
            get
            {
                Init();
                return widthPixels;
            }
        }

        public static float DpToPx(this int dp)
        {
            Init();
            // Example: 120 dp gives 120 * 79.79 / 120, about 79.79 px.
            return dp * Density / 120f;
        }

        public static float DpToPx(this float dp)
        {
            Init();
            return dp * Density / 120f;
        }

        public static float PxToDp(this int px)
        {
            Init();
            // Example: 79.79 px gives 79.79 * 120 / 79.79 = 120 dp.
            return px * 120.0f / Density;
        }

        public static float PxToDp(this float px)
        {
            Init();
            return px * 120.0f / Density;
        }
    }
}
