// Stand-in for the parts of Chartboost's Unity SDK that are not in src/ (Chartboost, CBLocation, CBExternal).
// There is no ad to show here: a show asks shouldDisplay…, reports didDisplay…, then, as if the person closed it
// at once, didDismiss… and didClose…; a cache reports didCache…. Nothing fails by itself.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
		public override string ToString() => "Default";
	}

	public static class Chartboost
	{
		public static Action<CBLocation, CBImpressionError> didFailToLoadInterstitial, didFailToLoadMoreApps;
		public static Action<CBLocation> didDismissInterstitial, didCloseInterstitial, didClickInterstitial, didCacheInterstitial, didDisplayInterstitial,
			didDismissMoreApps, didCloseMoreApps, didClickMoreApps, didCacheMoreApps, didDisplayMoreApps;
		public static Func<CBLocation, bool> shouldDisplayInterstitial, shouldDisplayMoreApps;

		public static void showInterstitial(CBLocation location) =>
			Show(location, shouldDisplayInterstitial, didDisplayInterstitial, didDismissInterstitial, didCloseInterstitial);
		public static void showMoreApps(CBLocation location) =>
			Show(location, shouldDisplayMoreApps, didDisplayMoreApps, didDismissMoreApps, didCloseMoreApps);

		static void Show(CBLocation location, Func<CBLocation, bool> should, params Action<CBLocation>[] then)
		{
			if (should == null || should(location))
				foreach (var a in then)
					a?.Invoke(location);
		}
	}

	public static class CBExternal
	{
		public static void cacheInterstitial(CBLocation location) => Chartboost.didCacheInterstitial?.Invoke(location);
		public static void cacheMoreApps(CBLocation location) => Chartboost.didCacheMoreApps?.Invoke(location);
	}
}
