namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Only custom template native ads are supported.
    /// </summary>
    public enum NativeAdType
    {
        // Custom native formats.
        CustomTemplate,
    }
}
