namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Apps that implement ad mediation can use this interface to handle
    /// in-app-purchase related calls.
    /// </summary>
    public interface IInAppPurchaseHandler {
        /// <summary>
        /// Called when the purchase workflow is completed. In this method, the app can verify
        /// who made the purchase and finish the purchase after crediting the purchase to the user's
        /// account (using the Finish method).
        /// </summary>
        /// <param name="result">Info of the purchased product</param>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Called to check if the SKU a user wants to purchase is a valid product that the
        /// developer intends to offer to buyers within the app.
        /// Developer can allow or block the purchase by returning true or false respectively.
        /// </summary>
        /// <param name="sku">SKU of a product user wants to purchase</param>
        /// <returns>true if the SKU is a valid item to be purchased</returns>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// The public key for purchase verification on the client side.
        /// </summary>
        string AndroidPublicKey { get; }
    }
}
