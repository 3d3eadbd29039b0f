/*
 * Exposes a loaded custom native template ad's template id, asset names, text and image bytes, and
 * reports clicks and impressions.
 */
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
