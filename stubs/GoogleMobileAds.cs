// Stand-in for the Google Mobile Ads plug-in, which no registry serves: no ad service is reached,
// and showing an interstitial writes one line instead.
namespace GoogleMobileAds.Api {
	public class AdSize { }

	public class AdRequest {
		public class Builder {
			public AdRequest Build () => new AdRequest();
		}
	}

	public class InterstitialAd {
		readonly string adUnitId;
		bool loaded;
		public InterstitialAd (string adUnitId) { this.adUnitId = adUnitId; }
		public void LoadAd (AdRequest request) { loaded = true; }
		public bool IsLoaded () => loaded;
		public void Show () { System.Console.WriteLine("Interstitial ad " + adUnitId + " shown"); }
	}
}
