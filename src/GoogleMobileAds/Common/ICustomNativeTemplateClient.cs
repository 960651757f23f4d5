/*
 * Contract for a loaded custom native template ad: template id, asset names, text or image bytes
 * by asset key, and reporting of clicks and impressions.
 */
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // This class serves as an interface for all platform-specific versions
    // of CustomNativeTemplate.
    //
    // For internal use only.
    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();
    
        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);
        void PerformClick(string assetName);
        void RecordImpression();
    }
}
