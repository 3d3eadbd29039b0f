namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The position of the ad on the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Default numbering gives Top 0 through Center 6, so reordering changes the values.
        /// </summary>
        Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center
    };

    /// <summary>
    /// Gender used for specifying a publisher’s audience gender.
    /// </summary>
    public enum Gender
    {
        Unknown, Male, Female
    };

    public enum NativeAdType
    {
        CustomTemplate
    };
}
