using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Client interface for an AdLoader.
    public interface IAdLoaderClient
    {
        /// <summary>
        /// LoadAd returns nothing, and its outcome arrives through one of these two events, so
        /// handlers must be attached before calling LoadAd.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Load an ad.
        void LoadAd(AdRequest request);
    }

    // Client interface for a customNativeTemplate ad.
    public interface ICustomNativeTemplateClient
    {
        // Returns the name of the template for this ad.
        string GetTemplateId();

        // Returns the image for the given key as byte[].
        byte[] GetImageByteArray(string key);

        // Returns a list of available keys.
        List<string> GetAvailableAssetNames();

        // Returns the text for the given key as string.
        string GetText(string key);

        // Performs a click action on the assets of the given name.
        void PerformClick(string assetName);

        // Records a user impression.
        void RecordImpression();
    }
}
