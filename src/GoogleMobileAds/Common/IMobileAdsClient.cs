/*
 * Contract for global ad SDK settings: initializing with an app id, app volume and mute, and iOS
 * pausing in the background.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // This class serves as an interface for all platform-specific versions
    // of MobileAds.
    //
    // For internal use only.
    public interface IMobileAdsClient
    {
        void Initialize(string appId);

        void SetApplicationVolume(float volume);

        void SetApplicationMuted(bool muted);

        void SetiOSAppPauseOnBackground(bool pause);
    }
}
