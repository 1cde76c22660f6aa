using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Members take implicit values 0, 1, 2 in declaration order, so reordering changes their
    /// numbers.
    /// </summary>
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Top is 0 and Bottom is 1 by declaration order.
    /// </summary>
    public enum AdPosition
    {
        Top,
        Bottom
    }
}
namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Banner operations for one ad unit; CreateBannerView takes the unit id, size and position
    /// that the other calls use.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Creates a new banner ad.
        void LoadAd(AdRequest request);
        // Loads a new banner ad.

        void ShowBannerView();
        // Shows the banner ad.

        void HideBannerView();
        // Hides the banner ad.

        void DestroyBannerView();
        // Destroys the banner ad.
    }
}
namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interstitial operations; IsLoaded lets a caller check for a loaded ad before
    /// ShowInterstitial.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        void CreateInterstitialAd(string adUnitId);
        // Creates a new interstitial ad.

        void LoadAd(AdRequest request);
        // Loads an interstitial ad.

        bool IsLoaded();
        // Returns whether the interstitial is loaded.

        void ShowInterstitial();
        // Shows an interstitial ad.

        void DestroyInterstitial();
        // Destroys an interstitial.
    }
}
namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Ad lifecycle callbacks; only FireAdFailedToLoad carries data, a message string.
    /// </summary>
    internal interface IAdListener
    {
        void FireAdLoaded();
        // Called when an ad is loaded into the view.

        void FireAdFailedToLoad(string message);
        // Called when an ad load has failed with message describing the reason for
        // the failure.

        void FireAdOpened();
        // Called when an ad is opened.

        void FireAdClosing();
        // Called when an ad is closing.

        void FireAdClosed();
        // Called when an ad is closed.

        void FireAdLeftApplication();
        // Called when an ad has left the application as a consequence of user
        // interaction with the ad.
    }
}
