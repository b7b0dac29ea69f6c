// Stand-in for the Google Mobile Ads plugin: the types that src/GoogleMobileAds does not hold. No
// network and no real ads: a banner or an interstitial is only reported.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {

    public static class MobileAds {
        public static void Initialize(string appId) {
        }
    }

    public class AdSize {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest {
        public class Builder {
            public AdRequest Build() {
                return new AdRequest();
            }
        }
    }

    public class BannerView {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
        }

        public void LoadAd(AdRequest request) {
            StandIn.Report("banner shown");
        }

        public void Destroy() {
            StandIn.Report("banner removed");
        }
    }

    public class InterstitialAd {
        bool loaded;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) {
        }

        public void LoadAd(AdRequest request) {
            loaded = true;
        }

        public bool IsLoaded() {
            return loaded;
        }

        /// <summary>Reports the ad, then closes it as a player would.</summary>
        public void Show() {
            StandIn.Report("interstitial shown");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy() {
        }
    }

    public class CustomNativeEventArgs : EventArgs {
    }

    public class AdFailedToLoadEventArgs : EventArgs {
    }
}
