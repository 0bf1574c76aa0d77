/*
 * Declares client contracts for native ads: a loader that takes an AdRequest and raises events on
 * failure or on a loaded custom template ad, plus access to that ad's assets.
 */
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // This interface is an handler for uregistered ad formats.
    public interface IAdLoaderClient
    {
        // Occurs when an ad loader fails to receive an ad.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Load ad with request
        void LoadAd(AdRequest request);
    }

    /// <summary>
    /// Reads a loaded custom template ad's text and image assets by key, and reports clicks and
    /// impressions.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        String GetTemplateId();

        Byte[] GetImageByteArray(String key);

        List<String> GetAvailableAssetNames();

        String GetText(String key);

        void PerformClick(String assetName);

        void RecordImpression();
    }
}
