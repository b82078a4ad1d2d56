namespace TalreLia.Ads
{
    /// <summary>
    ///  Positions available for ads.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Members run row by row: three along the top, centre, then three along the bottom.
        /// </summary>
        TopLeft = 0,
        TopCenter = 1,
        TopRight = 2,
        Centered = 3,
        BottomLeft = 4,
        BottomCenter = 5,
        BottomRight = 6
    }
}
