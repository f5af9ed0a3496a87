namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Denotes the position where an ad should be placed.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Positions an ad at the top of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// Positions an ad at the bottom of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// Positions an ad at the top left of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Positions an ad at the top right of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// Positions an ad at the bottom left of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Positions an ad at the bottom right of the screen.
        /// </summary>
        BottomRight,

        /// <summary>
        /// Positions an ad at the center of the screen.
        /// </summary>
        Center
    }
}
