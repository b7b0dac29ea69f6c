using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // Represents a custom native ad created by a native ad network. The ad network defines the 
    // format of the ad, as well as the resource type for each asset.
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Identifies which custom format this ad uses.
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// Raw image bytes for the given asset key.
        /// </summary>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Asset keys that GetText and GetImageByteArray accept.
        /// </summary>
        List<string> GetAvailableAssetNames();

        string GetText(string key);

        // Indicates that the given asset key was clicked.
        void PerformClick(string assetName);

        // Indicates that the CustomNativeAd was shown to the user and impression should be recorded.
        void RecordImpression();
    }
}
