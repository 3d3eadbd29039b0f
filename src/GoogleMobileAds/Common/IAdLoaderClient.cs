using System;
using UnityEngine;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Client interface for an ad loader that loads custom native template ads.
    internal interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Returns nothing. The outcome arrives through one of the two events above.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
