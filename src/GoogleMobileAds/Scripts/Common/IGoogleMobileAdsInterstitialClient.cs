/*
 * Contract for a platform interstitial implementation: create it for an ad unit, load a request,
 * report through IsLoaded whether it is ready, show it, and destroy it.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    interface IGoogleMobileAdsInterstitialClient
    {
        void CreateInterstitialAd(string adUnitId);
        void LoadAd(AdRequest request);
        bool IsLoaded();
        void ShowInterstitial();
        void DestroyInterstitial();
    }
}
