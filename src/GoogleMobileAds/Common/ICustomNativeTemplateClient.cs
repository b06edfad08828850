/*
 * Gives access to a loaded custom template ad's assets by key, and reports clicks and impressions
 * back.
 */
using System.Collections.Generic;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        /// <summary>
        /// Image assets are returned as raw bytes.
        /// </summary>
        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
