namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;
	
    /// <summary>
    /// This is an interface that lets the game know that a purchase is made,
    /// and asks it if the purchasing product is a valid one.
    /// </summary>
	internal interface IInAppPurchaseListener
	{
		void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);

		/// <summary>
		/// Returns whether the SKU may be bought; false blocks the purchase.
		/// </summary>
		bool FireIsValidPurchase(string sku);
	}
}
