using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Interface representing the ad loader.
    public interface IAdLoaderClient
    {
        // AdLoaderClient events:
        // Provides notification when a native ad succeeds to load.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Provides notification when the native ad failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Loads the AdLoader with specified targeting.
        void LoadAd(AdRequest request);
    }
}
