using GoogleMobileAds.Api;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Possible resolutions of an in-app purchase flow.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// The purchase failed.
        /// </summary>
        Failure = 0,

        /// <summary>
        /// The purchase succeeded.
        /// </summary>
        Success = 1,

        /// <summary>
        /// The purchase was cancelled.
        /// </summary>
        Cancelled = 2,

        /// <summary>
        /// The requested product is not valid.
        /// </summary>
        InvalidProduct = 3
    }
}
