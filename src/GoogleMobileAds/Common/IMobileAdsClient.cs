namespace GoogleMobileAds.Common
{
    // Interface allowing global operations for Mobile Ads such as global settings 
    // and initialization.
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Global setup taking the app ID. The setters below apply to all ads.
        /// </summary>
        void Initialize(string appId);

        // The application's current volume.
        void SetApplicationVolume(float volume);

        // Indicates if the applications audio is muted.
        void SetApplicationMuted(bool muted);

        // iOS Only. Indicates whether a game view controler should pause when displaying ad UI.
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
