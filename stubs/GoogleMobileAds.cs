// Stand-in for Google Mobile Ads' Unity plug-in (BannerView, AdSize, AdRequest): no ad is served here; the banner
// prints when it is loaded (and so shown) and when it is hidden.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
		public override string ToString() => "Banner";
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class BannerView
	{
		readonly string banner;
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { banner = adSize + " at " + position; }
		public void LoadAd(AdRequest request) => Debug.Log(banner + ": loaded and shown");
		public void Hide() => Debug.Log(banner + ": hidden");
	}
}
