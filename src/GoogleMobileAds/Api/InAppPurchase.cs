using GoogleMobileAds.Api;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An in app purchase whose resolution can be recorded.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>The in app purchase ProductId.</summary>
        string ProductId { get; }

        /// <summary>
        /// Records the desired resolution for the buy flow.
        /// </summary>
        ///  <param name="resolution">
        /// The chosen resolution for the buy flow.
        /// </param>
        void RecordResolution(PurchaseResolutionType resolution);
    }

    /// <summary>
    /// A purchase processor for custom in app purchases.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes the custom in app purchase.
        /// </summary>
        /// <param name="purchase">
        /// The custom in app purchase.
        /// </param>
        void ProcessInAppPurchase (ICustomInAppPurchase purchase);
    }

    /// <summary>
    /// The default processor for in app purchases.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes a completed in app purchase.
        /// </summary>
        /// <param name="result">The in app purchase result.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Determines if the SKU is a valid purchase.
        /// </summary>
        /// <param name="sku">The product SKU.</param>
        /// <returns>
        /// <c>true</c> if this instance is a valid purchase; otherwise, <c>false</c>.
        /// </returns>
        bool IsValidPurchase(string sku);

        /// <summary>Android application public key for signature verification.</summary>
        string AndroidPublicKey { get; }
    }

    /// <summary>
    /// The result of an in app purchase.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>Platform specific product SKU.</summary>
        string ProductId { get; }

        /// <summary>
        /// Finishes the purchase.
        /// </summary>
        void FinishPurchase ();
    }
}
