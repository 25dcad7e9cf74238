namespace GoogleMobileAds.Common
{
	using GoogleMobileAds.Api;
	
    /// <summary>
    /// This is an interface for creating banners.
    /// </summary>
	internal interface IGoogleMobileAdsBannerClient
	{
        /// <summary>
        /// The other calls act on the banner created here, so this comes first.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
	}
}
