namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Describes the positions where a BannerView may be placed.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Positions the banner ad at the top of the screen.
        /// </summary>
        Top,
        
        /// <summary>
        /// Positions the banner ad at the bottom of the screen.
        /// </summary>
        Bottom,
        
        /// <summary>
        /// Positions the banner ad in the top left corner of the screen.
        /// </summary>
        TopLeft,
        
        /// <summary>
        /// Positions the banner ad in the top right corner of the screen.
        /// </summary>
        TopRight,
        
        /// <summary>
        /// Positions the banner ad in the bottom left corner of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Positions the banner ad in the bottom right corner of the screen.
        /// </summary>
        BottomRight
    }
}
