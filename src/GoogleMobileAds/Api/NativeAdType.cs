using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// NativeAdType enum.
    public enum NativeAdType
    {
        /// Custom Native Template ads.
        CustomTemplate
    }
}
