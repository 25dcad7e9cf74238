namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The interface of the result of purchasing a product.
    /// </summary>
    public interface IInAppPurchaseResult {
        /// <summary>
        /// Completes the purchase once it has been credited to the user.
        /// </summary>
        void FinishPurchase();

        string ProductId { get; }
    }
}
