using UnityEngine;

namespace RPM
{
    /// <summary>
    /// The colours the UI is drawn in.
    /// </summary>
    public static class Theme
    {
        /// <summary>
        /// Flat UI palette.
        /// </summary>
        public static class FlatUIColor
        {
            public static readonly Color Orange = new Color(243f / 255f, 156f / 255f, 18f / 255f);
            /// <summary>
            /// Grey for what is not in use, such as an unlit star.
            /// </summary>
            public static readonly Color NotUsed = new Color(189f / 255f, 195f / 255f, 199f / 255f);
        }
    }
}
