/*
 * Contract for platform ad loaders: LoadAd starts a request, and the result arrives through the
 * failure event or the custom native template loaded event.
 */
using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // This class serves as an interface for all platform-specific versions
    // of AdLoader.
    //
    // For internal use only.
    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(AdRequest request);
    }
}
